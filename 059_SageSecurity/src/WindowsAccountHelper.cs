/*
 * Creates, finds and deletes local user accounts in the machine's account store through a machine
 * PrincipalContext. The shorter creation overloads forward to one full method, defaulting to the
 * Users group with both password flags on. Each lookup or delete method that takes only a user
 * name opens and disposes its own context, then hands it to an overload that accepts the caller's
 * context, so several calls can share one.
 */
using System.DirectoryServices.AccountManagement;

namespace Sage.Security
{
    public static class WindowsAccountHelper
    {
        public static void CreateLocalWindowsAccount(string userName, string password, string displayName, string description)
        {
            CreateLocalWindowsAccount(userName, password, displayName, description, "Users", true, true);
        }

        public static void CreateLocalWindowsAccount(string userName, string password, string displayName, string description, string group)
        {
            CreateLocalWindowsAccount(userName, password, displayName, description, group, true, true);
        }

        /// <summary>
        /// The account is saved before the group lookup, so it already exists in the machine store
        /// when membership is added. If the group step throws or is skipped, the account is kept.
        /// </summary>
        public static void CreateLocalWindowsAccount(string userName, string password, string displayName, string description, 
            string group, bool userCannotChangePassword, bool passwordNeverExpires)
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

                    using (var groupPrincipal = GroupPrincipal.FindByIdentity(context, group))
                    {
                        if (groupPrincipal == null)
                        {
                            // A group name that matches nothing ends the method without an error.
                            // The account saved above stays in place with no membership added
                            // here.
                            return;
                        }
                        groupPrincipal.Members.Add(principal);
                        groupPrincipal.Save();
                    }
                }
            }
        }

        public static bool LocalWindowsAccountExists(string userName)
        {
            using (var context = new PrincipalContext(ContextType.Machine))
            {
                var result = LocalWindowsAccountExists(context, userName);

                return result;
            }
        }

        /// <summary>
        /// Any principal that FindByIdentity matches for the name counts as existing. The caller's
        /// context is not disposed here.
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

            // A name with no match is ignored rather than reported, so deleting the same name
            // twice does nothing the second time.
            user?.Delete();
        }
    }
}
