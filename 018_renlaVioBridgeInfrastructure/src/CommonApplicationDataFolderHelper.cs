/*
 * Creates a company folder and an application folder beneath both the roaming per-user application
 * data root and the machine-wide common application data root, and exposes their paths. The
 * constructor stores the names and then calls CreateFolders, which builds each company folder
 * before its application folder. That order matters: creating the deeper path first would create
 * the company folder implicitly, and it would then be skipped without getting its extra access
 * rule. Each new folder gets an allow-Modify rule for the built-in Users group, added only after
 * CanonicalizeDacl has put the folder's access list in canonical order. Folders that already exist
 * are left alone, and their rules are not changed.
 */
namespace renlaVio.Bridge.Infrastructure
{
    using System;
    using System.IO;
    using System.Security.AccessControl;
    using System.Security.Principal;

    /// <summary>
    /// Class CommonApplicationDataFolderHelper.
    /// </summary>
    public class CommonApplicationDataFolderHelper
    {
        /// <summary>
        /// The _application folder name
        /// </summary>
        private readonly String _applicationFolderName;
        /// <summary>
        /// Company segment placed between each root and the application folder, so paths take the
        /// form Root\Company\Application.
        /// </summary>
        private readonly String _companyFolderName;

        /// <summary>
        /// Both roots are read by field initializers, which run before the constructor body, so
        /// CreateFolders can already use them.
        /// </summary>
        private readonly String _appDataDirectory =
            System.Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);

        private readonly String _programDataDirectory =
            System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

        /// <summary>
        /// Creates folders as a side effect, so construction can throw the I/O and access-control
        /// exceptions of directory creation; allUsers is always true from here.
        /// </summary>
        public CommonApplicationDataFolderHelper(String companyFolder, String applicationFolder)
        {
            this._applicationFolderName = applicationFolder;
            this._companyFolderName = companyFolder;

            this.CreateFolders(true);
        }

        /// <summary>
        /// Computed on each read; for company "C" and application "A" it joins the common
        /// application data root with C\A.
        /// </summary>
        public String ProgramDataFolderPath
        {
            get
            {
                return Path.Combine(this.GetProgramDataCompanyFolderPath(), this._applicationFolderName);
            }
        }

        public String AppDataFolderPath
        {
            get
            {
                return Path.Combine(this.GetAppDataCompanyFolderPath(), this._applicationFolderName);
            }
        }

        public String GetProgramDataCompanyFolderPath()
        {
            return Path.Combine(this._programDataDirectory, this._companyFolderName);
        }

        private String GetAppDataCompanyFolderPath()
        {
            return Path.Combine(this._appDataDirectory, this._companyFolderName);
        }

        private void CreateFolders(Boolean allUsers)
        {
            // Built-in Users group; this well-known SID is not domain-relative, so no domain SID
            // is passed.
            var securityIdentifier = new SecurityIdentifier(WellKnownSidType.BuiltinUsersSid, null);

            // This rule has no inheritance flags, so it applies to the company folder itself only
            // and does not flow down to the application folder or its files.
            if (!Directory.Exists(this.GetProgramDataCompanyFolderPath()))
            {
                var directoryInfo = Directory.CreateDirectory(this.GetProgramDataCompanyFolderPath());
                var accessControl = directoryInfo.GetAccessControl();
                // Canonical order is needed first, because ModifyAccessRule throws
                // InvalidOperationException on a non-canonical access list.
                this.CanonicalizeDacl(accessControl);
                var accessRule = new FileSystemAccessRule(securityIdentifier, FileSystemRights.Modify, AccessControlType.Allow);
                bool modified;
                accessControl.ModifyAccessRule(AccessControlModification.Add, accessRule, out modified);
                // The rule is only in memory until SetAccessControl writes it to the folder.
                directoryInfo.SetAccessControl(accessControl);
            }

            if (!Directory.Exists(this.GetAppDataCompanyFolderPath()))
            {
                var directoryInfo = Directory.CreateDirectory(this.GetAppDataCompanyFolderPath());
                var accessControl = directoryInfo.GetAccessControl();
                this.CanonicalizeDacl(accessControl);
                var accessRule = new FileSystemAccessRule(securityIdentifier, FileSystemRights.Modify, AccessControlType.Allow);
                bool modified;
                accessControl.ModifyAccessRule(AccessControlModification.Add, accessRule, out modified);
                directoryInfo.SetAccessControl(accessControl);
            }

            // Each call acts only when its folder is missing, so later constructions change
            // nothing on disk.
            this.CreateApplicationFolder(this.AppDataFolderPath, allUsers, securityIdentifier);
            this.CreateApplicationFolder(this.ProgramDataFolderPath, allUsers, securityIdentifier);
        }

        /// <summary>
        /// With allUsers false, the folder keeps only the rules it inherits from its parent.
        /// </summary>
        private void CreateApplicationFolder(String path, Boolean allUsers, SecurityIdentifier securityIdentifier)
        {
            if (!Directory.Exists(path))
            {
                var directoryInfo = Directory.CreateDirectory(path);
                if (allUsers)
                {
                    var accessControl = directoryInfo.GetAccessControl();
                    this.CanonicalizeDacl(accessControl);
                    // Container and object inheritance combined with InheritOnly make the rule
                    // apply to subfolders and files created later, not to the application folder
                    // itself.
                    var accessRule = new FileSystemAccessRule(
                        securityIdentifier,
                        FileSystemRights.Modify,
                        InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                        PropagationFlags.InheritOnly,
                        AccessControlType.Allow);
                    bool modified;
                    accessControl.ModifyAccessRule(
                        AccessControlModification.Add,
                        accessRule,
                        out modified);
                    directoryInfo.SetAccessControl(accessControl);
                }
            }
        }

        /// <summary>
        /// If the access list is not canonical, rebuilds it in memory in this order: explicit deny,
        /// explicit object deny, explicit allow, explicit object allow, then inherited entries,
        /// with each group keeping its original relative order. Only the access section's SDDL is
        /// read and rewritten, so the owner, group and audit sections are not touched. An already
        /// canonical list returns at once.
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

            var descriptor = new RawSecurityDescriptor(objectSecurity.GetSecurityDescriptorSddlForm(AccessControlSections.Access));
            var explicitDenied = new System.Collections.Generic.List<CommonAce>();
            var explicitDeniedObject = new System.Collections.Generic.List<CommonAce>();
            var inherited = new System.Collections.Generic.List<CommonAce>();
            var explicitAllowed = new System.Collections.Generic.List<CommonAce>();
            var explicitAllowedObject = new System.Collections.Generic.List<CommonAce>();
            // Inherited entries are grouped whatever their type, so an inherited deny ends up
            // after the explicit allows, as canonical order requires.
            foreach (CommonAce commonAce in (GenericAcl)descriptor.DiscretionaryAcl)
            {
                if ((commonAce.AceFlags & AceFlags.Inherited) == AceFlags.Inherited)
                {
                    inherited.Add(commonAce);
                }
                else
                {
                    switch (commonAce.AceType)
                    {
                        case AceType.AccessAllowed:
                            explicitAllowed.Add(commonAce);
                            continue;
                        case AceType.AccessDenied:
                            explicitDenied.Add(commonAce);
                            continue;
                        case AceType.AccessAllowedObject:
                            explicitAllowedObject.Add(commonAce);
                            continue;
                        case AceType.AccessDeniedObject:
                            explicitDeniedObject.Add(commonAce);
                            continue;
                        // Other explicit entry types are not collected, so they are missing from
                        // the rebuilt list.
                        default:
                            continue;
                    }
                }
            }

            // The lambdas capture aceIndex and advance it on each insert, so the five groups land
            // back to back; for 1 deny, 2 allows and 3 inherited entries it ends at 6.
            var aceIndex = 0;
            var newDacl = new RawAcl(descriptor.DiscretionaryAcl.Revision, descriptor.DiscretionaryAcl.Count);
            explicitDenied.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            explicitDeniedObject.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            explicitAllowed.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            explicitAllowedObject.ForEach(x => newDacl.InsertAce(aceIndex++, x));
            inherited.ForEach(x => newDacl.InsertAce(aceIndex++, x));

            // If any entry was left out, the counts differ and the method returns without writing,
            // so the original list is kept whole.
            if (aceIndex != descriptor.DiscretionaryAcl.Count)
            {
                return;
            }

            descriptor.DiscretionaryAcl = newDacl;
            // Updates only the in-memory security object; the caller persists it with
            // SetAccessControl.
            objectSecurity.SetSecurityDescriptorSddlForm(descriptor.GetSddlForm(AccessControlSections.Access), AccessControlSections.Access);
        }
    }
}
