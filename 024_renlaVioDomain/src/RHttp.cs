using System;
using System.Text;
using System.Net;
using System.IO;

namespace renlaVio.Domain {
    /// <summary>
    /// Apis for HTTP utilities.
    /// </summary>
    public static class RHttp {
        /// <summary>
        /// Replace reserved characters with their HTML-escapes: &lt;,&gt;,&amp;,&quot;.
        /// Optionally replaces single space with &amp;#32;.
        /// Spaces added because it adds clarity to error messages; the control sees
        /// this as a non-terminating space.
        /// </summary>
        /// <param name="htmlSrc">Text containing HTML tags</param>
        /// <param name="encSp">True ==> Encode single embedded spaces as "&amp;#32;"</param>
        /// <returns>String with HTML-escapes</returns>
        public static string HtmlEscapeAmp(string htmlSrc, bool encSp) {
            // Numeric character references are used instead of named entities, so the output is
            // the same in HTML and XML.
            StringBuilder sb = new StringBuilder();
            foreach (char ch in htmlSrc) {
                switch (ch) {
                    case '<':  sb.Append("&#60;");  break;
                    case '>':  sb.Append("&#62;");  break;
                    case '&':  sb.Append("&#38;");  break;
                    case '"':  sb.Append("&#34;");  break;
                    // When encSp is true every space is encoded, not only single ones, so "a  b"
                    // becomes "a&#32;&#32;b".
                    case ' ':  sb.Append(encSp ? "&#32;" : " ");  break;
                    default:  sb.Append(ch);  break;
                }
            }
            return sb.ToString();
        }
        /// <summary>
        /// Return an HttpWebRequest with needed header information for POST.
        /// </summary>
        /// <param name="url">Site being posted to</param>
        /// <param name="postData">Data being posted, zero-length if none</param>
        /// <param name="contentType">eg, "Application/x-www-form-urlencoded"</param>
        /// <returns>fully specified HttpWebRequest</returns>
        public static HttpWebRequest PostInit(string url, string postData,
                string contentType = "")
        {
            // The cast throws for a URL that is not http or https, because WebRequest.Create then
            // returns some other request type.
            HttpWebRequest webReq = (HttpWebRequest) WebRequest.Create(url);
            webReq.Method = "POST";
            // The empty string is the marker for "no content type"; null would be assigned as-is.
            if (contentType != "") {
                webReq.ContentType = contentType;
            }
            // The body is written here, inside PostInit, so the request is already committed when
            // returned and the caller can no longer change its headers.
            if (postData != "") {
                ASCIIEncoding encoding = new ASCIIEncoding();
                // ASCIIEncoding replaces characters above 127 with '?', so postData must already
                // be ASCII, for example URL-escaped.
                byte[] bytes = encoding.GetBytes(postData);
                webReq.ContentLength = bytes.Length;
                Stream postStrm = webReq.GetRequestStream();
                postStrm.Write(bytes, 0, bytes.Length);
                postStrm.Close();
            }
            return webReq;
        }
        /// <summary>
        /// POST data to url and read response into returned string.
        /// </summary>
        /// <param name="url">Site being posted to</param>
        /// <param name="postData">Data being posted, zero-length if none</param>
        /// <returns>string of read data</returns>
        public static string PostToString(string url, string postData) {
            HttpWebRequest webReq = RHttp.PostInit(url, postData);
            return RHttp.PostToString(webReq);
        }
        /// <summary>
        /// Send webReq and return response into a returned string.
        /// </summary>
        /// <param name="webReq">Previously initialized HTTP request</param>
        /// <returns>string of read data</returns>
        public static string PostToString(HttpWebRequest webReq) {
            HttpWebResponse webResp;
            
            try {
                webResp = (HttpWebResponse) webReq.GetResponse();
            } catch {
                webResp = null;
            }
            if (webResp != null) {
                return RHttp.ReadToString(webResp);
            }
            return null;
        }
        /// <summary>
        /// Read from site at url and return read data in returned string.
        /// </summary>
        /// <param name="url">Site to read data from</param>
        /// <returns>string of read data</returns>
        public static string ReadToString(string url) {
            HttpWebRequest webReq =
                (HttpWebRequest) WebRequest.Create(url);
            HttpWebResponse webResp;
            try {
                webResp = (HttpWebResponse) webReq.GetResponse();
            } catch {
                webResp = null;
            }
            if (webResp != null) {
                return RHttp.ReadToString(webResp);
            }
            return null;
        }
        /// <summary>
        /// Read from a WEB response stream into a returned string.
        /// </summary>
        /// <param name="webResp">HTTP Response stream</param>
        /// <returns>string of read data</returns>
        public static string ReadToString(HttpWebResponse webResp) {
            bool ok = false;
            byte[] strmBytes = new byte[8192];
            StringBuilder sb = new StringBuilder();

            // ContentLength is -1 when the server sends no length, so such responses are still
            // read; only a declared length of 0 gives null instead of "".
            if ((webResp != null) && (webResp.ContentLength != 0)) {
                int cntRead = 0;
                string txtRead = null;
                Decoder utf8Dec = Encoding.UTF8.GetDecoder();
                char[] strmChars = new char[Encoding.UTF8.GetMaxCharCount(strmBytes.Length)];
                Stream strmResp = webResp.GetResponseStream();

                do {
                    // The loop reads until Read returns 0, so a response longer than the 8192-byte
                    // buffer is read in several chunks.
                    cntRead = strmResp.Read(strmBytes, 0, strmBytes.Length);
                    if (cntRead != 0) {
                        // Chunks are decoded as UTF-8 by one decoder, so a multi-byte character
                        // split across chunks is kept whole.
                        txtRead = new string(strmChars, 0,
                            utf8Dec.GetChars(strmBytes, 0, cntRead, strmChars, 0));
                        sb.Append(txtRead);
                    }
                } while (cntRead > 0);

                strmResp.Close();
                ok = true;
            }
            if (!ok) {
                return null;
            }
            return sb.ToString();
        }
        /// <summary>
        /// Replace reserved characters with their URL-escapes.
        /// Optionally may specify additional characters to escape if not already
        /// on list.
        /// </summary>
        /// <param name="urlSrc">URL being escaped</param>
        /// <param name="escape">Additional characters to escape</param>
        /// <returns>String with URL-escapes</returns>
        public static string UrlEscape(string urlSrc, string escape="") {
            // Only characters in this list are escaped. The extra characters in escape join the
            // list, but only those that have a case below get a %XX form.
            string specialChrs = "<>#%\" {}|\\^[]" + escape;
            StringBuilder sb = new StringBuilder();
            foreach (char ch in urlSrc) {
                if (0 <= specialChrs.IndexOf(ch)) {
                    switch (ch) {
                        case  ' ':  sb.Append("%20");  break;
                        case  '"':  sb.Append("%22");  break;
                        case  '#':  sb.Append("%23");  break;
                        case  '$':  sb.Append("%24");  break;
                        case  '%':  sb.Append("%25");  break;
                        case  '&':  sb.Append("%26");  break;
                        case  '+':  sb.Append("%2B");  break;
                        case  ',':  sb.Append("%2C");  break;
                        case  '/':  sb.Append("%2F");  break;
                        case  ':':  sb.Append("%3A");  break;
                        case  ';':  sb.Append("%3B");  break;
                        case  '<':  sb.Append("%3C");  break;
                        case  '=':  sb.Append("%3D");  break;
                        case  '>':  sb.Append("%3E");  break;
                        case  '?':  sb.Append("%3F");  break;
                        case  '@':  sb.Append("%40");  break;
                        case  '[':  sb.Append("%5B");  break;
                        case  '\\':  sb.Append("%5C");  break;
                        case  ']':  sb.Append("%5D");  break;
                        case  '^':  sb.Append("%5E");  break;
                        case  '{':  sb.Append("%7B");  break;
                        case  '|':  sb.Append("%7C");  break;
                        case  '}':  sb.Append("%7D");  break;
                        // A character found in specialChrs but with no case here, such as a letter
                        // passed in escape, is silently dropped from the output.
                        default:  break;
                    }
                } else {
                    sb.Append(ch);
                }
            }
            return sb.ToString();
        }
    }
}
