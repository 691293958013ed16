/*
 * Logs a user on with a name, domain and password to get either a raw Windows access token or a
 * WindowsIdentity built from it. The class also creates, checks and deletes local machine
 * accounts. GetWindowsIdentity calls GetLoginToken and closes the raw token itself, while a direct
 * caller of GetLoginToken owns the returned handle. The account methods follow the
 * WindowsAccountHelper steps, except that creation always uses the Users group.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.DirectoryServices.AccountManagement;

namespace Sage.Security
{
    public static class WindowsLoginHelper
    {
        #region public methods
        public static IntPtr GetLoginToken(string username, string domain, string password)
        {
            IntPtr token = IntPtr.Zero;
            // Logon type 2 is an interactive logon, the same value the impersonation constructor
            // passes. Provider 0 selects the default logon provider.
            const int LogonType = 2;
            const int LOGON32_PROVIDER_DEFAULT = 0;

            int loggedOn = SafeNativeMethods.LogonUser(username, domain, password, LogonType, LOGON32_PROVIDER_DEFAULT, ref token);
            // LogonUser signals failure by returning zero. The last Win32 error is read at once,
            // before another call can overwrite it, and is carried in the thrown Win32Exception.
            if (loggedOn == 0)
            {
                //error case
                int lastError = Marshal.GetLastWin32Error();
                throw new Win32Exception(lastError);
            }
            // The handle is returned unwrapped, so the caller must close it when done.
            return token;
        }
        public static WindowsIdentity GetWindowsIdentity(string domain, string username, string password)
        {
            WindowsIdentity wid = null;
            // Call LogonUser to obtain a handle to an access token.
            IntPtr userToken = GetLoginToken(username, domain, password);
            if (userToken != IntPtr.Zero)
            {
                try
                {
                    // WindowsIdentity keeps its own duplicate of the token. That lets the logon
                    // handle be closed in finally whether construction succeeds or throws.
                    wid = new WindowsIdentity(userToken);
                }
                finally
                {
                    SafeNativeMethods.CloseHandle(userToken);
                }
            }
            // Null only when the token came back as zero without an exception. Failed logons
            // surface instead as a Win32Exception from GetLoginToken.
            return wid;
        }
        public static void CreateLocalWindowsAccount(string userName, string password, string displayName, string description)
        {
            CreateLocalWindowsAccount(userName, password, displayName, description, true, true);
        }
        public static void CreateLocalWindowsAccount(string userName, string password, string displayName, string description,
                                                     bool userCannotChangePassword, bool passwordNeverExpires)
        {
            using (var context = new PrincipalContext(ContextType.Machine))
            {
                using (var principal = new UserPrincipal(context))
                {
                    principal.Name = userName;
                    principal.SetPassword(password);
                    principal.DisplayName = displayName;
                    principal.Description = description;
                    principal.UserCannotChangePassword = userCannotChangePassword;
                    principal.PasswordNeverExpires = passwordNeverExpires;
                    principal.Save();

                    // The group name is fixed here. If Users is not found, the already saved
                    // account is kept without any membership.
                    using (var groupPrincipal = GroupPrincipal.FindByIdentity(context, "Users"))
                    {
                        if (groupPrincipal == null)
                        {
                            return;
                        }
                        groupPrincipal.Members.Add(principal);
                        groupPrincipal.Save();
                    }
                }
            }
        }
        /// <summary>
        /// Unlike WindowsAccountHelper, this class has no existence overload that opens its own
        /// context. The caller supplies and disposes it.
        /// </summary>
        public static bool LocalWindowsAccountExists(PrincipalContext context, string userName)
        {
            // find a user
            var user = UserPrincipal.FindByIdentity(context, userName);
            return user != null;
        }
        public static void DeleteLocalWindowsAccount(string userName)
        {
            using (var context = new PrincipalContext(ContextType.Machine))
            {
                DeleteLocalWindowsAccount(context, userName);
            }
        }
        public static void DeleteLocalWindowsAccount(PrincipalContext context, string userName)
        {
            // find a user
            var user = UserPrincipal.FindByIdentity(context, userName);
            // An unknown name is skipped silently, and the caller's context stays open.
            user?.Delete();
        }
        #endregion
    }
}
