// Stands in for Sage.Security.ACL.SimpleFileACL, the maker's platform helper (not in the tree) that reads and sets one folder's access rules for one well-known account.
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace Sage.Security.ACL
{
    public class SimpleFileACL
    {
        private string path;
        private SecurityIdentifier sid;

        public void SetupACL(string path, WellKnownSidType sidType)
        {
            this.path = path;
            sid = new SecurityIdentifier(sidType, null);
        }

        /// <summary>True when the account is allowed all the given rights on the folder and denied none of them.</summary>
        public bool HasRight(FileSystemRights rights)
        {
            FileSystemRights allowed = 0, denied = 0;
            DirectorySecurity security = Directory.GetAccessControl(path);
            foreach (FileSystemAccessRule rule in security.GetAccessRules(true, true, typeof(SecurityIdentifier)))
            {
                if (!sid.Equals(rule.IdentityReference))
                    continue;
                if (rule.AccessControlType == AccessControlType.Allow)
                    allowed |= rule.FileSystemRights;
                else
                    denied |= rule.FileSystemRights;
            }
            return (allowed & rights) == rights && (denied & rights) == 0;
        }

        public void SetFolderAccessRights(FileSystemRights rights, InheritanceFlags inheritanceFlags, PropagationFlags propagationFlags,
            AccessControlType controlType, bool isProtected, bool preserveInheritance)
        {
            DirectorySecurity security = Directory.GetAccessControl(path);
            security.SetAccessRuleProtection(isProtected, preserveInheritance);
            security.AddAccessRule(new FileSystemAccessRule(sid, rights, inheritanceFlags, propagationFlags, controlType));
            Directory.SetAccessControl(path, security);
        }
    }
}
