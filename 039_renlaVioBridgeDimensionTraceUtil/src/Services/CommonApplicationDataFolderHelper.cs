/*
 * Creates a company folder with an application folder inside it, under both the per-user roaming
 * data root and the machine-wide data root. Each folder that does not yet exist is created, its
 * access list is put into canonical order by CanonicalizeDacl, and a Modify allow rule is added
 * and written back. Folders that already exist are left as they are. The path properties combine
 * the stored roots and names on every call, so nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;

namespace renlaVio.Bridge.DimensionTraceUtility.Core.Services
{
    /// <summary>
    /// Builds the per-user and all-users company and application folders and grants Modify rights:
    /// the built-in Users group on the all-users folders, so non-admin users can write shared data,
    /// and the current user on the per-user folders. The folders are created by the constructor.
    /// </summary>
    public class CommonApplicationDataFolderHelper
    {
        /// <summary>
        /// Field initializers run before the constructor body, so both roots are resolved before
        /// CreateFolders builds paths from them.
        /// </summary>
        private readonly string _userApplicationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        private readonly string _commonApplicationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        private readonly string _applicationFolderName;
        private readonly string _companyFolderName;

        public CommonApplicationDataFolderHelper(string companyFolder,string applicationFolder)
        {
            _applicationFolderName = applicationFolder;
            _companyFolderName = companyFolder;
            // Runs only after both names are assigned, because every path property reads them; any
            // IO or access-control exception escapes the constructor.
            CreateFolders(true);
        }

        public string UserApplicationFolderPath => Path.Combine(UserCompanyFolderPath, _applicationFolderName);

        public string UserCompanyFolderPath => Path.Combine(_userApplicationDirectory, _companyFolderName);

        public string CommonApplicationFolderPath => Path.Combine(CommonCompanyFolderPath, _applicationFolderName);

        public string CommonCompanyFolderPath => Path.Combine(_commonApplicationDirectory, _companyFolderName);


        /// <summary>
        /// Company folders are handled before application folders. Directory.CreateDirectory also
        /// creates missing parents, so creating an application folder first would make its company
        /// folder exist already, and that folder would not get its rule.
        /// </summary>
        private void CreateFolders(bool allUsers)
        {
            DirectoryInfo dInfo;
            DirectorySecurity dSecurity;
            FileSystemAccessRule fileSystemAccessRule;
            var builtInUserSid = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

            if (!Directory.Exists(CommonCompanyFolderPath))
            {
                dInfo = Directory.CreateDirectory(CommonCompanyFolderPath);
                dSecurity = dInfo.GetAccessControl();

                CanonicalizeDacl(dSecurity);

                // With no inheritance flags, this rule covers the company folder itself and is not
                // passed on to anything created inside it.
                fileSystemAccessRule = new FileSystemAccessRule(builtInUserSid, FileSystemRights.Modify, AccessControlType.Allow);
                bool modified;
                dSecurity.ModifyAccessRule(AccessControlModification.Add, fileSystemAccessRule, out modified);
                dInfo.SetAccessControl(dSecurity);
            }

            if (!Directory.Exists(UserCompanyFolderPath))
            {
                dInfo = Directory.CreateDirectory(UserCompanyFolderPath);
                dSecurity = dInfo.GetAccessControl();

                CanonicalizeDacl(dSecurity);

                // Grants the account the process is running under, read at this moment.
                fileSystemAccessRule = new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, FileSystemRights.Modify, AccessControlType.Allow);
                bool modified;
                dSecurity.ModifyAccessRule(AccessControlModification.Add, fileSystemAccessRule, out modified);
                dInfo.SetAccessControl(dSecurity);
            }

            if (!Directory.Exists(UserApplicationFolderPath))
            {
                dInfo = Directory.CreateDirectory(UserApplicationFolderPath);
                if (allUsers)
                {
                    dSecurity = dInfo.GetAccessControl();

                    CanonicalizeDacl(dSecurity);

                    // With InheritOnly, the rule does not apply to the folder itself. Container
                    // and object inheritance pass it on to subfolders and files created inside.
                    fileSystemAccessRule = new FileSystemAccessRule(WindowsIdentity.GetCurrent().User, FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
                    bool modified;
                    dSecurity.ModifyAccessRule(AccessControlModification.Add, fileSystemAccessRule, out modified);
                    dInfo.SetAccessControl(dSecurity);
                }
            }

            if (!Directory.Exists(CommonApplicationFolderPath))
            {
                dInfo = Directory.CreateDirectory(CommonApplicationFolderPath);
                if (allUsers)
                {
                    dSecurity = dInfo.GetAccessControl();

                    CanonicalizeDacl(dSecurity);

                    // Same shape as the per-user rule, but for the Users group, so items later
                    // created in the shared application folder are modifiable by its members.
                    fileSystemAccessRule = new FileSystemAccessRule(builtInUserSid, FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
                    bool modified;
                    dSecurity.ModifyAccessRule(AccessControlModification.Add, fileSystemAccessRule, out modified);
                    dInfo.SetAccessControl(dSecurity);
                }
            }
        }

        /// <summary>
        /// Reorders the access list as explicit deny, explicit object deny, explicit allow,
        /// explicit object allow, then inherited. The result goes only into the passed object, so
        /// callers still need SetAccessControl to persist it.
        /// </summary>
        private void CanonicalizeDacl(NativeObjectSecurity objectSecurity)
        {
            if (objectSecurity == null)
            {
                throw new ArgumentNullException("objectSecurity");
            }
            if (objectSecurity.AreAccessRulesCanonical)
            {
                return;
            }

            // Works only on the SDDL of the access section, so owner, group and audit parts are
            // neither read nor replaced.
            var rawSecurityDescriptor = new RawSecurityDescriptor(objectSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));

            var implictDenyDacl = new List<CommonAce>();
            var implicitDenyObjectDacl = new List<CommonAce>();
            var inherited = new List<CommonAce>();
            var implicitAllow = new List<CommonAce>();
            var implicitAllowObject = new List<CommonAce>();

            var enumerator = rawSecurityDescriptor.DiscretionaryAcl.GetEnumerator();
            while (enumerator.MoveNext())
            {
                var commonAce = (CommonAce)enumerator.Current;
                // Inherited entries keep their relative order and all go last, whether they allow
                // or deny.
                if ((commonAce.AceFlags & AceFlags.Inherited) == AceFlags.Inherited)
                {
                    inherited.Add(commonAce);

                    continue;
                }

                switch (commonAce.AceType)
                {
                    case AceType.AccessDenied:
                        implictDenyDacl.Add(commonAce);
                        break;
                    case AceType.AccessDeniedObject:
                        implicitDenyObjectDacl.Add(commonAce);
                        break;
                    case AceType.AccessAllowed:
                        implicitAllow.Add(commonAce);
                        break;
                    case AceType.AccessAllowedObject:
                        implicitAllowObject.Add(commonAce);
                        break;
                }
            }

            int aceIndex = 0;
            var newDacl = new RawAcl(rawSecurityDescriptor.DiscretionaryAcl.Revision, rawSecurityDescriptor.DiscretionaryAcl.Count);

            implictDenyDacl.ForEach((x) => newDacl.InsertAce(aceIndex++, x));
            implicitDenyObjectDacl.ForEach((x) => newDacl.InsertAce(aceIndex++, x));
            implicitAllow.ForEach((x) => newDacl.InsertAce(aceIndex++, x));
            implicitAllowObject.ForEach((x) => newDacl.InsertAce(aceIndex++, x));
            inherited.ForEach((x) => newDacl.InsertAce(aceIndex++, x));

            // Entries whose type matches none of the four cases were not copied. If any were
            // skipped, the counts differ and the descriptor is left unchanged rather than losing
            // them.
            if (aceIndex != rawSecurityDescriptor.DiscretionaryAcl.Count)
            {
                return;
            }

            rawSecurityDescriptor.DiscretionaryAcl = newDacl;
            objectSecurity.SetSecurityDescriptorSddlForm(rawSecurityDescriptor.GetSddlForm(AccessControlSections.Access),
                AccessControlSections.Access);
        }
    }
}
