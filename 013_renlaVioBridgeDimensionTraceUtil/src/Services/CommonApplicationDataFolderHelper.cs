/*
 * Resolves and creates a company folder with an application folder inside it, under both the
 * current user's application-data root and the machine-wide common application-data root, and
 * grants Modify rights on each folder it creates. The constructor stores the two folder names and
 * immediately calls CreateFolders, so the paths exist as soon as an instance does. CreateFolders
 * calls CanonicalizeDacl on each folder's security object before adding a rule. This keeps the ACL
 * in canonical order before the .NET rule-editing API changes it and the folder's SetAccessControl
 * writes it back. Folders that already exist are left as they are, with no rule added.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;

namespace renlaVio.Bridge.DimensionTraceUtility.Services
{
    public class CommonApplicationDataFolderHelper
    {
        /// <summary>
        /// Both folder names are combined with Path.Combine, so each should be a single relative
        /// segment.
        /// </summary>
        private readonly string _applicationFolderName;
        private readonly string _companyFolderName;
        /// <summary>
        /// Per-user application-data root; the user company and user application paths are built
        /// from it.
        /// </summary>
        private readonly string _userApplicationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        /// <summary>
        /// Machine-wide application-data root shared by all accounts; the common company and common
        /// application paths are built from it.
        /// </summary>
        private readonly string _commonApplicationDirectory = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        public CommonApplicationDataFolderHelper(string companyFolder, string applicationFolder)
        {
            _applicationFolderName = applicationFolder;
            _companyFolderName = companyFolder;

            // Creation runs during construction, so building the helper can throw any I/O or
            // security exception from CreateDirectory or SetAccessControl; true also gives the two
            // application folders their inheritable rules.
            CreateFolders(true);
        }

        public string UserApplicationFolderPath
        {
            // With company "X" and application "Y", this is <user root>\X\Y; the other three
            // properties follow the same root\company[\application] pattern.
            get { return Path.Combine(UserCompanyFolderPath, _applicationFolderName); }
        }

        public string UserCompanyFolderPath
        {
            get { return Path.Combine(_userApplicationDirectory, _companyFolderName); }
        }

        public string CommonApplicationFolderPath
        {
            get { return Path.Combine(CommonCompanyFolderPath, _applicationFolderName); }
        }

        public string CommonCompanyFolderPath
        {
            get { return Path.Combine(_commonApplicationDirectory, _companyFolderName); }
        }

        /// <summary>
        /// Each existence check is made before the matching application folder is created.
        /// CreateDirectory also creates missing parent folders, so checking the application folder
        /// first would leave its company folder without a rule.
        /// </summary>
        private void CreateFolders(bool allUsers)
        {
            DirectoryInfo directoryInfo;
            DirectorySecurity directorySecurity;
            FileSystemAccessRule accessRule;
            var builtinUsersIdentity = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);
            var currentUserIdentity = WindowsIdentity.GetCurrent().User;
            if (!Directory.Exists(CommonCompanyFolderPath))
            {
                directoryInfo = Directory.CreateDirectory(CommonCompanyFolderPath);
                directorySecurity = directoryInfo.GetAccessControl();
                CanonicalizeDacl(directorySecurity);
                // A rule without inheritance flags applies only to this folder, so Builtin Users
                // may modify the common company folder itself but gain nothing on the folders
                // beneath it from this rule.
                accessRule = new FileSystemAccessRule(builtinUsersIdentity, FileSystemRights.Modify, AccessControlType.Allow);
                directorySecurity.ModifyAccessRule(AccessControlModification.Add, accessRule, out bool result);
                directoryInfo.SetAccessControl(directorySecurity);
            }

            if (!Directory.Exists(UserCompanyFolderPath))
            {
                directoryInfo = Directory.CreateDirectory(UserCompanyFolderPath);
                directorySecurity = directoryInfo.GetAccessControl();
                CanonicalizeDacl(directorySecurity);
                // The current account's SID from WindowsIdentity gets the same folder-only Modify
                // right on the user company folder.
                accessRule = new FileSystemAccessRule(currentUserIdentity, FileSystemRights.Modify, AccessControlType.Allow);
                directorySecurity.ModifyAccessRule(AccessControlModification.Add, accessRule, out bool result);
                directoryInfo.SetAccessControl(directorySecurity);
            }

            if (!Directory.Exists(UserApplicationFolderPath))
            {
                directoryInfo = Directory.CreateDirectory(UserApplicationFolderPath);
                if (allUsers)
                {
                    directorySecurity = directoryInfo.GetAccessControl();
                    CanonicalizeDacl(directorySecurity);
                    // ContainerInherit with ObjectInherit plus InheritOnly makes the rule apply to
                    // every subfolder and file created later, but not to this folder itself.
                    accessRule = new FileSystemAccessRule(currentUserIdentity, FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
                    directorySecurity.ModifyAccessRule(AccessControlModification.Add, accessRule, out bool result);
                    directoryInfo.SetAccessControl(directorySecurity);
                }
            }

            if (!Directory.Exists(CommonApplicationFolderPath))
            {
                directoryInfo = Directory.CreateDirectory(CommonApplicationFolderPath);
                if (allUsers)
                {
                    directorySecurity = directoryInfo.GetAccessControl();
                    CanonicalizeDacl(directorySecurity);
                    // Same inherit-only rule as the user application folder, but granted to
                    // Builtin Users, so every local user may modify content later placed in the
                    // common application folder.
                    accessRule = new FileSystemAccessRule(builtinUsersIdentity, FileSystemRights.Modify, InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
                    directorySecurity.ModifyAccessRule(AccessControlModification.Add, accessRule, out bool result);
                    directoryInfo.SetAccessControl(directorySecurity);
                }
            }
        }

        /// <summary>
        /// Reorders explicit ACEs into the canonical order: deny, deny-object, allow, allow-object,
        /// then inherited entries in their original relative order. The result is written back into
        /// the given security object in memory only; the caller's SetAccessControl persists it.
        /// </summary>
        private void CanonicalizeDacl(NativeObjectSecurity objectSecurity)
        {
            if (objectSecurity == null)
            {
                throw new ArgumentNullException("objectSecurity");
            }

            // An ACL that is already canonical is left untouched, which is the usual case for a
            // folder that was just created.
            if (objectSecurity.AreAccessRulesCanonical)
            {
                return;
            }

            // Works on a raw descriptor parsed from the SDDL of the access section, because raw
            // ACLs allow ACEs to be placed at any index.
            RawSecurityDescriptor descriptor = new RawSecurityDescriptor(objectSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));

            List<CommonAce> deniedAces = new List<CommonAce>();
            List<CommonAce> objectAces = new List<CommonAce>();
            List<CommonAce> inheritedAces = new List<CommonAce>();
            List<CommonAce> allowedAces = new List<CommonAce>();
            List<CommonAce> objectAllowedAces = new List<CommonAce>();

            foreach (CommonAce ace in descriptor.DiscretionaryAcl)
            {
                // Inherited entries are collected before type is checked, so an inherited deny
                // still goes last. For example, [inherited allow A, allow B, deny C] becomes [deny
                // C, allow B, inherited allow A].
                if ((ace.AceFlags & AceFlags.Inherited) == AceFlags.Inherited)
                {
                    inheritedAces.Add(ace);
                    continue;
                }

                switch (ace.AceType)
                {
                    case AceType.AccessAllowed:
                        allowedAces.Add(ace);
                        break;
                    case AceType.AccessDenied:
                        deniedAces.Add(ace);
                        break;
                    case AceType.AccessAllowedObject:
                        objectAllowedAces.Add(ace);
                        break;
                    case AceType.AccessDeniedObject:
                        objectAces.Add(ace);
                        break;
                    default:
                        break;
                }
            }

            int aceIndex = 0;
            RawAcl newDacl = new RawAcl(descriptor.DiscretionaryAcl.Revision, descriptor.DiscretionaryAcl.Count);
            deniedAces.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            objectAces.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            allowedAces.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            objectAllowedAces.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            inheritedAces.ForEach(x => newDacl.InsertAce(aceIndex++, x));

            // ACE types other than the four sorted ones fall into the default case and are not
            // copied. The count then falls short, and the method returns without changing the
            // object rather than dropping those entries.
            if (aceIndex != descriptor.DiscretionaryAcl.Count)
            {
                return;
            }

            descriptor.DiscretionaryAcl = newDacl;
            // Only the access section is replaced, so the owner, group and audit sections of the
            // object security are not touched.
            objectSecurity.SetSecurityDescriptorSddlForm(descriptor.GetSddlForm(AccessControlSections.Access), AccessControlSections.Access);
        }

    }
}
