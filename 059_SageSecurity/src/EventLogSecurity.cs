using System;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace Sage.Security
{
    /// <summary>
    /// Grants and revokes access to an event log by editing its CustomSD registry value, an SDDL
    /// string that is read and rewritten whole on every change.
    /// </summary>
    public static class EventLogSecurity
    {
        #region Event Log Security Options
        /// <summary>
        /// Access bits for CustomSD entries. They combine by OR, so 7 = 1 | 2 | 4 grants read,
        /// write and clear.
        /// </summary>
        public const int CustomSecurityDescriptorReadAccess = 1;

        public const int CustomSecurityDescriptorWriteAccess = 2;

        public const int CustomSecurityDescriptorClearAccess = 4;

        public const int CustomSecurityDescriptorAllAccess = 7;
        #endregion

        #region private static fields
        /// <summary>
        /// The log name is appended after the trailing backslash, so "Application" gives
        /// ...\Services\EventLog\Application.
        /// </summary>
        const string EventLogRegPath = @"HKEY_LOCAL_MACHINE\System\CurrentControlSet\Services\EventLog\";
        #endregion

        #region public methods
        public static void AddUserToEventLogCustomSecurityDescriptor(string eventLogName, string domain, string accountName, int mask)
        {
            //Create and get account.
            NTAccount account = new NTAccount(domain, accountName);

            //Get the sid.
            var remoteUserSid = account.Translate(typeof(SecurityIdentifier)) as SecurityIdentifier;

            //Invoke common add method.
            AddUserToEventLogCustomSecurityDescriptor(eventLogName, remoteUserSid, mask);
        }
        public static void AddUserToEventLogCustomSecurityDescriptor(string eventLogName, SecurityIdentifier remoteUserSid, int mask)
        {
            // A log without CustomSD first gets a default descriptor. The load below then finds a
            // value, and Administrators keep full access beside the new entry.
            if (EventLogHasCustomSecurityDescriptor(eventLogName) == false)
            {
                CreateEventLogCustomSecurityDescriptor(eventLogName);
            }

            //Get the security descriptor
            CommonSecurityDescriptor commonSechDescriptor = GetSecurityDescriptorForCurrentCustomSecurityDescriptor(eventLogName);

            //Now add the allowed access for the given user network account
            commonSechDescriptor.DiscretionaryAcl.AddAccess(
                AccessControlType.Allow,            //Access is allowed.
                remoteUserSid,                      //This SID.
                mask,                               //These mask permissions.
                InheritanceFlags.None,              //Do not allow propagation.
                PropagationFlags.None);             //Do not propagate.

            //Write this descriptor to the event log.
            WriteEventLogCustomSecurityDescriptor(eventLogName, commonSechDescriptor);
        }
        public static void RemoveUserFromEventLogCustomSecurityDescriptor(string eventLogName, string domain, string account)
        {
            //Create the sid.
            SecurityIdentifier remoteUserSid = (SecurityIdentifier) new NTAccount(domain, account).Translate(typeof(SecurityIdentifier));

            //Invoke common remove method.
            RemoveUserFromEventLogCustomSecurityDescriptor(eventLogName, remoteUserSid);
        }
        public static void RemoveUserFromEventLogCustomSecurityDescriptor(string eventLogName, SecurityIdentifier remoteUserSid)
        {
            bool foundRemoteUser = false;
            CommonAce remoteUserAce = null;

            // With no CustomSD there is nothing to revoke, and the registry is left untouched.
            if (EventLogHasCustomSecurityDescriptor(eventLogName) == false)
            {
                return;
            }

            //Load custom sheck descriptor and find the given SID.
            CommonSecurityDescriptor commonSechDescriptor = GetSecurityDescriptorForCurrentCustomSecurityDescriptor(eventLogName);
            var aceEnum = commonSechDescriptor.DiscretionaryAcl.GetEnumerator();

            if (aceEnum == null)
            {
                return;
            }

            // Only the first ACE carrying this SID is taken, whatever its type. Later ACEs for the
            // same SID are not examined.
            while (aceEnum.MoveNext())
            {
                remoteUserAce = aceEnum.Current as CommonAce;
                if (remoteUserAce != null && remoteUserAce.SecurityIdentifier.Equals(remoteUserSid))
                {
                    foundRemoteUser = true;
                    break;
                }
            }

            //Remove the remote user, if found.
            if (foundRemoteUser)
            {
                // Removes only an Allow ACE with no inheritance or propagation flags whose mask
                // matches the mask of the ACE found above.
                commonSechDescriptor.DiscretionaryAcl.RemoveAccessSpecific(
                    AccessControlType.Allow,            //Access is allowed.
                    remoteUserSid,                      //This SID.
                    remoteUserAce.AccessMask,           //These mask permissions.
                    InheritanceFlags.None,              //Do not allow propagation.
                    PropagationFlags.None);             //Do not propagate.

                //Write the new security descriptor.
                WriteEventLogCustomSecurityDescriptor(eventLogName, commonSechDescriptor);
            }
        }
        #endregion

        #region private methods
        private static bool EventLogHasCustomSecurityDescriptor(string eventLogName)
        {
            // With a null default, Registry.GetValue returns null both when the key is absent and
            // when the value is absent, so either case counts as "no custom descriptor".
            return Registry.GetValue(EventLogRegPath + eventLogName, "CustomSD", null) != null;
        }
        /// <summary>
        /// Writes a descriptor whose owner and group are Builtin Administrators and whose DACL
        /// grants them 7, all access. Any existing CustomSD would be replaced, so callers check for
        /// one first.
        /// </summary>
        private static void CreateEventLogCustomSecurityDescriptor(string eventLogName)
        {
            //Create an owner SID.
            SecurityIdentifier administratorsSid = new SecurityIdentifier(WellKnownSidType.BuiltinAdministratorsSid, null);

            //Create an DACL
            DiscretionaryAcl dacl = new DiscretionaryAcl(false, false, 1);

            //Add one rule to the DACL allowing builtin administrators all access.
            dacl.AddAccess(AccessControlType.Allow,                 //The access is allowed.
                administratorsSid,                                  //This SID.
                CustomSecurityDescriptorAllAccess,                  //These rights.
                InheritanceFlags.None,                              //Do not inherit.
                PropagationFlags.None);                             //Do not allow propagation.

            //Create the security descriptor.
            CommonSecurityDescriptor sechDescriptor = new CommonSecurityDescriptor(false, false, ControlFlags.DiscretionaryAclPresent, administratorsSid, administratorsSid, null, dacl);

            //Now write this somewhere.
            WriteEventLogCustomSecurityDescriptor(eventLogName, sechDescriptor);
        }
        private static CommonSecurityDescriptor GetSecurityDescriptorForCurrentCustomSecurityDescriptor(string eventLogName)
        {
            string currentSddl;

            //The the previous security descriptor.
            currentSddl = (string) Registry.GetValue(EventLogRegPath + eventLogName, "CustomSD", null);
            // Null only when CustomSD has disappeared since the caller's existence check.
            if (currentSddl == null)
            {
                return null;
            }
            // Parsing throws if the stored value is not valid SDDL.
            return new CommonSecurityDescriptor(false, false, currentSddl);
        }
        /// <summary>
        /// Serializes the owner, group, DACL and SACL sections to SDDL before writing.
        /// </summary>
        private static void WriteEventLogCustomSecurityDescriptor(string eventLogName, GenericSecurityDescriptor securityDescriptor)
        {
            //Basic checks
            if (securityDescriptor == null)
            {
                throw new ArgumentNullException("securityDescriptor");
            }

            //Get the SDDL form and write it.
            WriteEventLogCustomSecurityDescriptor(eventLogName, securityDescriptor.GetSddlForm(AccessControlSections.All));
        }
        /// <summary>
        /// Stored as REG_SZ. SetValue creates the log's key if it does not exist yet.
        /// </summary>
        private static void WriteEventLogCustomSecurityDescriptor(string eventLogName, string sddl)
        {
            //Actually set the registry value.
            Registry.SetValue(EventLogRegPath + eventLogName, "CustomSD", sddl, RegistryValueKind.String);
        }
        #endregion
    }
}
