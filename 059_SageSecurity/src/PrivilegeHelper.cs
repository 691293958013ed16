using System;
using System.Diagnostics;
using System.Security;
using System.Security.Principal;

namespace Sage.Security
{
    public static class PrivilegeHelper
    {
        #region public
        public static bool DoesUserHaveRights(string domainName, string userName, string password, WindowsBuiltInRole role)
        {
            bool hasRights = false;
            WindowsIdentity wIdentity = null;
            try
            {
                wIdentity = WindowsLoginHelper.GetWindowsIdentity(domainName, userName, password);
                if (wIdentity != null)
                {
                    hasRights = CheckIdentityRights(wIdentity, role);
                }
            }
            catch (UnauthorizedAccessException)
            {
                hasRights = false;
                Trace.TraceError("Windows user '{0}' does not have permissions to run as this user.", userName);
            }
            catch (SecurityException)
            {
                hasRights = false;
                Trace.TraceError("Windows user '{0}' does not have permissions to run as this user.", userName);
            }
            catch (System.ComponentModel.Win32Exception)
            {
                hasRights = false;
                Trace.TraceError("Windows user '{0}' could not be authenticated to run as the user.", userName);
            }
            return hasRights;
        }
        public static bool DoesCurrentUserHaveRights(WindowsBuiltInRole role)
        {
            WindowsIdentity wIdentity = WindowsIdentity.GetCurrent();

            if (CheckIdentityRights(wIdentity, role))
            {
                return true;
            }
            DumpRights(wIdentity);
            return false;
        }
        public static void DumpRights(WindowsIdentity identity)
        {
            Array vals = Enum.GetValues(typeof(WindowsBuiltInRole));

            foreach (WindowsBuiltInRole role in vals)
            {
                if (CheckIdentityRights(identity, role))
                {
                    DumpRole(identity, role, true);
                }
                else
                {
                    DumpRole(identity, role, false);
                }
            }
        }
        private static void DumpRole(WindowsIdentity identity, WindowsBuiltInRole role, bool hasRights)
        {
            if (identity != null)
            {
                if (hasRights)
                {
                    string positiveMessage = string.Format("User '{0}' has rights for the '{1}' role.", identity.Name, role);
#if DEBUG
                    Trace.TraceInformation(positiveMessage);
#endif
                }
                else
                {
                    string negativeMessage = string.Format("User '{0}' does not have rights for the '{1}' role.", identity.Name, role);
#if DEBUG
                    Trace.TraceWarning(negativeMessage);
#endif
                }
            }
        }
        public static bool DoesCurrentUserHaveAdminRights()
        {
            return DoesCurrentUserHaveRights(WindowsBuiltInRole.Administrator);
        }
        #endregion

        #region private
        private static bool CheckIdentityRights(WindowsIdentity identity, WindowsBuiltInRole role)
        {
            bool rights = false;
            try
            {
                WindowsPrincipal windowsPrincipal = new WindowsPrincipal(identity);
                rights = windowsPrincipal.IsInRole(role);
            }
            catch (SecurityException securityException)
            {
                string message = string.Format("Could not check security rights for user '{0}': {1}.",
                    identity.Name,
                    securityException);
                Trace.TraceError(message);
                return false;
            }
            catch (Exception exception)
            {
                string logMessage = string.Format("Could not check security rights for user {0}: {1}",
                    identity.Name,
                    exception);
                Trace.TraceError(logMessage);
                return false;
            }
            return rights;
        }
        #endregion
    }
}
