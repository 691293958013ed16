namespace Sage.WebHelp
{
  using System;
  using System.Diagnostics.CodeAnalysis;
  using System.Globalization;
  using System.IO;
  using System.Windows.Forms;

  using Microsoft.Win32;
  using Sage.Messaging;
  using DorriVia.Diagnostics;
  using Sage.Platform.EventLogging;

  public static class WebHelpInvoker
  {
    /// <summary>
    /// Invokes the web help, using diagnostics if enabled
    /// </summary>
    /// <param name="topicId">The topicid.</param>
    public static void InvokeWebHelp(int topicId)
    {
      InvokeWebHelp(topicId.ToString(CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Invokes the web help, using diagnostics if enabled
    /// </summary>
    /// <param name="topic">The topic string.</param>
    public static void InvokeWebHelp(string topic)
    {
      // The marker is looked up relative to the current working directory, so its effect depends
      // on where the process was started.
      bool fileExists = File.Exists("TestHelp.DAT");
      string testApplication = string.Empty;
      string testFileMarker = string.Empty;
      string whatTopic = string.Empty;

      // In diagnostics mode the browser is never opened; the dialog only echoes the topic.
      if (fileExists)
      {
        using (WebHelpDiagnosticsForm diagForm = new WebHelpDiagnosticsForm())
        {
          diagForm.TxtFormName.Text = topic;

          diagForm.LblFormNameNote.Text = whatTopic;
          diagForm.LblApplicationNote.Text = testApplication;
          diagForm.LblFileMarkerNote.Text = testFileMarker;

          diagForm.ShowDialog();
        }
      }
      else
      {
        try
        {
          EstimatingWebHelp.InvokeHelpByTopicUri(topic);
        }
        catch (System.ComponentModel.Win32Exception win32Ex)
        {
          EventLogger.WriteException(EstimatingEventSource.WebHelp, win32Ex);
          // The topic is not usually an absolute URI, so the browser dialog is shown only when it is one.
          Uri topicUri;
          if (Uri.TryCreate(topic, UriKind.Absolute, out topicUri))
            HelpFileTaskDialog.ShowWebBrowserFailed(topicUri);
          else
            HelpFileTaskDialog.ShowHelpFailed(topic, topic);
        }
        catch (FileNotFoundException fileNotFoundEx)
        {
          EventLogger.WriteException(EstimatingEventSource.WebHelp, fileNotFoundEx);
          HelpFileTaskDialog.ShowHelpMissing(topic);
        }
        catch (DirectoryNotFoundException dirNotFoundEx)
        {
          EventLogger.WriteException(EstimatingEventSource.WebHelp, dirNotFoundEx);
          HelpFileTaskDialog.ShowHelpMissing(topic);
        }
        catch (UriFormatException uriFormatEx)
        {
          EventLogger.WriteException(EstimatingEventSource.WebHelp, uriFormatEx);
          HelpFileTaskDialog.ShowHelpFailed(topic, topic);
        }
        catch (Exception ex)
        {
          EventLogger.WriteException(EstimatingEventSource.WebHelp, ex);
          // Every exception is logged first, even ones that are then rethrown as uncatchable.
          if (!ExceptionHelper.IsCatchableExceptionType(ex))
            throw;

          HelpFileTaskDialog.ShowHelpFailed(topic, topic);
        }
      }
    }

    /// <summary>
    /// Invokes the web browser.
    /// </summary>
    /// <param name="uri">The URI.</param>
    public static void InvokeWebBrowser(Uri uri)
    {
      if (uri == null)
      {
        throw new ArgumentNullException("uri");
      }

      try
      {
        // The browser executable is started directly, not through the shell's URL handling. An
        // empty path from a registry access failure lands in the general catch below.
        System.Diagnostics.Process.Start(GetDefaultBrowserPath(), uri.AbsoluteUri);
      }
      catch (NullReferenceException)
      {
        // A NullReferenceException is raised when no usable command value is found, because
        // ParseBrowserPath receives null.
        MessageBox.Show(WebHelpProjects.UnableToFindDefaultBrowser,
          WebHelpProjects.OnlineHelp,
          MessageBoxButtons.OK,
          MessageBoxIcon.Warning);
      }
      catch (Exception e) when (ExceptionHelper.IsCatchableExceptionType(e))
      {
        HelpFileTaskDialog.ShowWebBrowserFailed(uri);
      }
    }

    [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope")]
    private static string GetDefaultBrowserPath()
    {
      try
      {
        // The per-user UserChoice key is checked first; when it is absent, the legacy HTTP command
        // association is used.
        RegistryKey urlAssociation = Registry.CurrentUser.OpenSubKey(
          @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice", false);
        string browserPath;

       if (urlAssociation == null)
        {
          // open the key which has the path to the browsers executable
          RegistryKey pathKey = Registry.ClassesRoot.OpenSubKey(
            @"HTTP\shell\open\command", false);
         if (pathKey == null)
           pathKey = Registry.CurrentUser.OpenSubKey(
             @"Software\Microsoft\Windows\Shell\Associations\UrlAssociations\http", false);

          // just in case we didn't get one that exists...
         browserPath = ParseBrowserPath(pathKey?.GetValue(null) as string);
         pathKey?.Close();
         return browserPath;
        }
       
       // A UserChoice key without a ProgId value throws NullReferenceException here, which is
       // rethrown to the caller.
       string progId = urlAssociation.GetValue("ProgId").ToString();
       urlAssociation.Close();
       // For example, ProgId "ChromeHTML" gives "ChromeHTML\shell\open\command" under
       // HKEY_CLASSES_ROOT.
       string key = StringHelper.Replace(@"$BROWSER$\shell\open\command", "$BROWSER$", progId);

       RegistryKey registryKey = Registry.ClassesRoot.OpenSubKey(key, false);
       browserPath = ParseBrowserPath(registryKey?.GetValue(null) as string);
       registryKey?.Close();
     
       return browserPath;
      }
      catch (System.Security.SecurityException)
      {
        // access denied
        return string.Empty;
      }
      catch (UnauthorizedAccessException)
      {
        // access denied
        return string.Empty;
      }
      catch (NullReferenceException)
      {
        // URL handler for HTTP is not defined (it should never happen)
        throw;
      }
    }

    /// <summary>
    /// Parses the browser path.
    /// </summary>
    /// <param name="keyValue">The string value of a registry key.</param>
    private static string ParseBrowserPath(string keyValue)
    {
      // Sample value '"xxx\xxx\xxxx.exe" "%1"' - Find the upto and from positions of the quotes
      string[] serverParts = keyValue.Split(new char[] { '\"' });
      // Element 1 is the text inside the first pair of quotes. An unquoted command yields a
      // one-element array and an IndexOutOfRangeException.
      return serverParts[1];
    }
  }
}
