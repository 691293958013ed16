using renlaVio.Common.Http;
using System;
using System.IO;
using System.Globalization;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web;

namespace renlaVio.Common.Http
{
  public class DataStream
  {
    public bool IgnoreSentinelNotFound = true; // By default, return the raw data when the sentinel strings are not found.
    public bool TrimWhitespace = true; // By default, trim all whitespace from the head and tail of the data string.

    private static readonly Regex m_sRegexData; // Sentinel based data extraction
    private static readonly Regex m_sRegexURL; // Parse for URL
    private static char[] m_saTrimChars;

    /// <summary>
    /// Trim set is every char from 0x00 through 0x20 inclusive, so 33 characters; unlike the
    /// default Trim it leaves 0x85 and 0xA0 in place.
    /// </summary>
    static DataStream()
    {
      // Populate the trimming chars.
      // By default, .Net trims these characters from a string: (Char)0x9, (Char)0xA, (Char)0xB, (Char)0xC, (Char)0xD, (Char)0x20, (Char)0x85, (Char)0xA0
      // We want white space and control, so fill that range from \x00 to \x20.
      System.Collections.Generic.List<char> chars = new System.Collections.Generic.List<char>();
      for (int count = 0; count <= 32; count++) // \x20 is space, \x00 to \x19 are control characters.
        chars.Add((char)count);
      m_saTrimChars = chars.ToArray();

      // Build the regex for pulling renlaVio sentinel strings.
      try
      {
        // Greedy body: with two payloads in one string, the body runs from the first date tag to
        // the last closing tag. '.' skips newlines, so a multi-line body does not match.
        m_sRegexData = new Regex(@"\[ET-(\d{4}\d{2}\d{2})\](.*)\[-ET\]", RegexOptions.Compiled);
      }
      catch (ArgumentException)
      {
        // Syntax error in the regular expression
      }

      // Build the regex for parsing the URL.
      try
      {
        m_sRegexURL = new Regex(@"(?:https?://)(?:www\.)*(.*)", RegexOptions.Compiled);
      }
      catch (ArgumentException)
      {
        // Syntax error in the regular expression
      }
    }

    public DataStream
    (
      string url
    )
    {
      // Clear must run before any request so m_strError is never null when ErrorPending reads its
      // Length.
      m_HTTPStatus = (uint)0;
      Clear();
      bool bReceivedData = false;
      bool bSuccess = false;
      try
      {
        bSuccess = ProxyHelper.Instance.SendRequest(url, string.Empty, ref m_strReceiveData, ref m_HTTPStatus);
        bReceivedData = bSuccess;
      }
      catch (Exception e)
      {
        // Output an error as if it was returned from the webserver.
        m_strReceiveData = string.Format(EtkoFWHLib.HtmlErrorFormat(), e.Message);
      };

      if (!bSuccess)
      {
        // May be because of a failure with the TLS handshake. Try to use the TLSv1.2 web request protocol method instead.
        // Force https.
        url = ("https://" + m_sRegexURL.Replace(url, "$1"));
        // Make a manual DataStream request.
        AutoResetEvent re = new AutoResetEvent(false);
        // These ServicePointManager settings are process-wide and stay changed for every later
        // request in the process.
        ServicePointManager.Expect100Continue = true;
        ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
        HttpWebRequest hWebRequest = (HttpWebRequest)WebRequest.Create(url);
        hWebRequest.UserAgent = "renlaVio DataStream 2.1";
        hWebRequest.Method = "POST";
        // The constructor blocks on the event below until the callback has run, so the fallback is
        // effectively synchronous.
        hWebRequest.BeginGetResponse
        (r =>
        {
          try
          {
            m_strReceiveData = ""; // Start empty.
            // GetResponse is used here instead of EndGetResponse; the response is already
            // available inside the callback.
            HttpWebResponse hWebResponse = (HttpWebResponse)hWebRequest.GetResponse();
            m_HTTPStatus = (uint)hWebResponse.StatusCode;
            using (var strmReceive = new StreamReader(hWebResponse.GetResponseStream()))
            {
              m_strReceiveData = strmReceive.ReadToEnd();
              bReceivedData = true;
            }
          }
          catch (WebException e)
          {
            m_strReceiveData = string.Format(EtkoFWHLib.HtmlErrorFormat(), e.Message);
            // Only a protocol error carries a server response, so only then is a real status code
            // copied over.
            if (e.Status == WebExceptionStatus.ProtocolError)
            {
              HttpWebResponse hErrResponse = e.Response as HttpWebResponse; // Just in case there was a response present.
              if (hErrResponse != null)
                HTTPStatus = (uint)hErrResponse.StatusCode;
            }
          }
          catch (Exception e)
          {
            m_strReceiveData = string.Format(EtkoFWHLib.HtmlErrorFormat(), e.Message);
          }
          re.Set();
        }
        , hWebRequest);
        re.WaitOne();
      }

      // Exception text from the first attempt is kept in the data but not trimmed or extracted,
      // since this flag stays false.
      if (bReceivedData)
      {
        // Trim whitespace from the head and tail of the string.
        if (TrimWhitespace)
          m_strReceiveData = m_strReceiveData.Trim(m_saTrimChars);
        Extract(m_strReceiveData);
      }
    }

    public string DataReceived
    {
      protected set { m_strReceiveData = value; }
      get { return m_strReceiveData; }
    }

    public uint HTTPStatus
    {
      protected set { m_HTTPStatus = value; }
      get { return m_HTTPStatus; }
    }

    public DateTime DateOfReceived
    {
      protected set { m_DateTimeOfReceiveData = value; }
      get { return m_DateTimeOfReceiveData; }
    }

    public bool ErrorPending()
    {
      return m_strError.Length > 0;
    }

    public string ErrorMessage()
    {
      return m_strError;
    }

    protected void Clear()
    {
      m_strError = "";
      m_DateTimeOfReceiveData = new DateTime(0);
    }

    protected string Create(string dataIn)
    {
      // Inverse of Extract: wraps data as [ET-yyyyMMdd]data[-ET], e.g. 5 Mar 2024 gives
      // "[ET-20240305]data[-ET]".
      StringBuilder strdataOut = new StringBuilder("[ET-" + DateOfReceived.ToString("yyyyMMdd")).Append(']').Append(dataIn).Append("[-ET]");
      return strdataOut.ToString();
    }

    protected bool Extract(string dataIn)
    {
      // Clear resets the date to DateTime(0), so it stays at zero ticks whenever no date tag is
      // parsed.
      Clear();
      bool bValidData = false;
      try
      {
        Match mData = DataStream.m_sRegexData.Match(dataIn);
        if
          (
            bValidData = mData.Success
          )
        {
          // The pattern accepts any eight digits; an impossible date such as 20241399 throws and
          // ends up in m_strError.
          DateOfReceived = DateTime.ParseExact
          (
            s: mData.Groups[1].Value,
            format: "yyyyMMdd",
            provider: CultureInfo.InvariantCulture
          );
          DataReceived = mData.Groups[2].Value;
        }
      }
      catch (Exception e)
      {
        m_strError = e.Message;
      }

      // A matched but empty payload also lands here and is replaced by the whole raw string.
      if (this.DataReceived.Length == 0) // Something failed in pulling out the data with sentinel strings.
      {
        // When the sentinel strings are not found, the data can still be used, but with low confidence of actually being renlaVio data.
        if (this.IgnoreSentinelNotFound)
        {
          // Likely caused by HTML for an unknown page, such as Firefox's "Server not found".
          Clear();
          DataReceived = dataIn; // Return the raw data anyway.
        }
        else if (string.IsNullOrEmpty(this.m_strError))
          this.m_strError = "No data available";
      }

      return bValidData; // native renlaVio data is always wrapped in sentinel [ET-yyyymmdd] <data> [-ET]. Return true if interpreted this way, false if in another format.
    }

    private uint m_HTTPStatus;
    private string m_strError;
    private string m_strReceiveData;
    private DateTime m_DateTimeOfReceiveData;
  }
}
