/*
 * Bindable model of one login principal, either a user or a group, that raises PropertyChanged
 * whenever a value actually changes. Each setter compares against the current value first, so
 * assigning the same value raises no event. Some setters keep dependent state consistent:
 * IntegratedSecurity also announces the derived AuthenticationKind, and turning off password
 * policy or expiration clears the weaker password flags through their own setters, each of which
 * raises its own event. Equality and hashing depend on the security mode and UserId, and case is
 * ignored only for integrated logins.
 */
using Sage;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace DorriVia.DirectoryServices.AccountManagement
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class UserModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChanged Methods

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion

        #region Public Properties

        private bool integratedSecurity = true;
        public bool IntegratedSecurity
        {
            get 
            { 
                return this.integratedSecurity; 
            }

            set
            {
                if (this.IntegratedSecurity != value)
                {
                    this.integratedSecurity = value;
                    this.OnPropertyChanged("IntegratedSecurity");
                    // AuthenticationKind has no field of its own, so bindings to it are refreshed
                    // here whenever its source flips.
                    this.OnPropertyChanged("AuthenticationKind");
                }
            }
        }

        public string AuthenticationKind
        {
            get 
            { 
                // True gives "Windows" and false gives "SQL Server"; because the field starts as
                // true, a new model reports Windows.
                return this.IntegratedSecurity ? "Windows" : "SQL Server"; 
            }
        }

        private bool isGroup;
        public bool IsGroup
        {
            get { return this.isGroup; }

            set
            {
                if (this.IsGroup != value)
                {
                    this.isGroup = value;
                    this.OnPropertyChanged("IsGroup");
                }
            }
        }

        private string distinguishedName = string.Empty;
        public string DistinguishedName
        {
            get { return this.distinguishedName; }

            set
            {
                if (this.DistinguishedName != value)
                {
                    this.distinguishedName = value;
                    this.OnPropertyChanged("DistinguishedName");
                }
            }
        }

        private string groupName = string.Empty;
        public string GroupName
        {
            get { return this.groupName; }

            set
            {
                // Null is stored as empty, so GroupName never returns null, and assigning null
                // when the value is already empty raises no event.
                value = value ?? string.Empty;
                if (this.GroupName != value)
                {
                    this.groupName = value;
                    this.OnPropertyChanged("GroupName");
                }
            }
        }

        private IList<UserModel> groupMembers;
        public IList<UserModel> GroupMembers
        {
            get { return this.groupMembers; }

            set
            {
                // The comparison is by reference: replacing the list with another instance raises
                // the event even if the contents match, while edits inside the same list raise
                // nothing here.
                if (!ReferenceEquals(this.GroupMembers, value))
                {
                    this.groupMembers = value;
                    this.OnPropertyChanged("GroupMembers");
                }
            }
        }

        private string firstName = string.Empty;
        public string FirstName
        {
            get { return this.firstName; }

            set
            {
                if (this.FirstName != value)
                {
                    this.firstName = value;
                    this.OnPropertyChanged("FirstName");
                }
            }
        }

        private string lastName = string.Empty;
        public string LastName
        {
            get { return this.lastName; }

            set
            {
                if (this.LastName != value)
                {
                    this.lastName = value;
                    this.OnPropertyChanged("LastName");
                }
            }
        }

        private string displayName = string.Empty;
        public string DisplayName
        {
            get { return this.displayName; }

            set
            {
                if (this.DisplayName != value)
                {
                    this.displayName = value;
                    this.OnPropertyChanged("DisplayName");
                }
            }
        }

        private string userId = string.Empty;
        public string UserId
        {
            get { return this.userId; }

            set
            {
                if (this.UserId != value)
                {
                    this.userId = value;
                    this.OnPropertyChanged("UserId");
                }
            }
        }

        private string createdBy = string.Empty;
        public string CreatedBy
        {
            get { return this.createdBy; }

            set
            {
                // As with GroupName, null is normalised to empty before the comparison.
                value = value ?? string.Empty;
                if (this.CreatedBy != value)
                {
                    this.createdBy = value;
                    this.OnPropertyChanged("CreatedBy");
                }
            }
        }

        private DateTime? createdOn;
        public DateTime? CreatedOn
        {
            get { return this.createdOn; }

            set
            {
                // DateTime.MinValue is treated as no date: assigning it stores null, so a model
                // that already holds null sees no change and raises nothing.
                value = (value == DateTime.MinValue) ? null : value;
                if (this.CreatedOn != value)
                {
                    this.createdOn = value;
                    this.OnPropertyChanged("CreatedOn");
                }
            }
        }

        private bool disabled;
        public bool Disabled
        {
            get { return this.disabled; }

            set
            {
                if (this.Disabled != value)
                {
                    this.disabled = value;
                    this.OnPropertyChanged("Disabled");
                }
            }
        }

        private byte[] sid;
        public byte[] Sid
        {
            get { return this.sid; }

            set
            {
                // Array equality here is by reference, so a new array with the same bytes still
                // counts as a change.
                if (this.Sid != value)
                {
                    this.sid = value;
                    this.OnPropertyChanged("Sid");
                }
            }
        }

        private string encryptedPassword = string.Empty;
        public string EncryptedPassword
        {
            get { return this.encryptedPassword; }
            set
            {
                if (this.EncryptedPassword != value)
                {
                    this.encryptedPassword = value;
                    this.OnPropertyChanged("EncryptedPassword");
                }
            }
        }

        private bool enforcePasswordPolicy = true;
        public bool EnforcePasswordPolicy
        {
            get
            {
                return this.enforcePasswordPolicy;
            }

            set
            {
                if (this.EnforcePasswordPolicy != value)
                {
                    this.enforcePasswordPolicy = value;
                    this.OnPropertyChanged("EnforcePasswordPolicy");

                    // Disabling the policy also clears expiration and must-change through their
                    // setters, but enabling it leaves them as they are. Example: with all three
                    // true, setting this to false raises events for EnforcePasswordPolicy, then
                    // EnforcePasswordExpiration, then MustChangePasswordOnNextLogOn, and the
                    // second clear of must-change finds it already false.
                    if (!value)
                    {
                        this.EnforcePasswordExpiration = false;
                        this.MustChangePasswordOnNextLogOn = false;
                    }
                }
            }
        }

        private bool enforcePasswordExpiration = true;
        public bool EnforcePasswordExpiration
        {
            get
            {
                return this.enforcePasswordExpiration;
            }

            set
            {
                if (this.EnforcePasswordExpiration != value)
                {
                    this.enforcePasswordExpiration = value;
                    this.OnPropertyChanged("EnforcePasswordExpiration");

                    // Clearing expiration clears must-change too; the cascade runs only when the
                    // value moves to false.
                    if (!value)
                    {
                        this.MustChangePasswordOnNextLogOn = false;
                    }
                }
            }
        }

        private bool mustChangePasswordOnNextLogOn = true;
        public bool MustChangePasswordOnNextLogOn
        {
            get
            {
                return this.mustChangePasswordOnNextLogOn;
            }

            set
            {
                if (this.MustChangePasswordOnNextLogOn != value)
                {
                    this.mustChangePasswordOnNextLogOn = value;
                    this.OnPropertyChanged("MustChangePasswordOnNextLogOn");
                }
            }
        }

        #endregion

        #region Public Methods

        public override bool Equals(object obj)
        {
            // Anything that is not a UserModel, null included, is compared as a fresh model, which
            // has integrated security and an empty UserId.
            UserModel that = obj as UserModel ?? new UserModel { UserId = string.Empty };
            // Models with different authentication modes are never equal, whatever their UserId.
            if (this.IntegratedSecurity != that.IntegratedSecurity)
            {
                return false;
            }

            // Integrated logins compare UserId ignoring case, and other logins compare it exactly.
            // Example: "Dom\Ann" and "DOM\ann" match when both models are integrated, but not when
            // both use SQL Server authentication.
            StringComparison comparisonType = this.IntegratedSecurity ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            return string.Compare(this.UserId, that.UserId, comparisonType) == 0;
        }

        public override int GetHashCode()
        {
            // The hash follows the same case rule as Equals, so models that are equal by
            // case-insensitive UserId also hash alike. The null check keeps a null UserId away
            // from StringComparer.GetHashCode, which throws on null.
            int userIdHash = (this.IntegratedSecurity && this.UserId != null)
                ? StringComparer.OrdinalIgnoreCase.GetHashCode(this.UserId)
                : StringHelper.GetOrdinalHashCode(this.UserId);
            // The hash of the security flag is mixed in with XOR, matching the mode check in
            // Equals.
            return this.IntegratedSecurity.GetHashCode() ^ userIdHash;
        }

        public override string ToString()
        {
            // Returns UserId unchanged, which may be null because its setter stores null as given.
            return this.UserId;
        }

        #endregion

        #region Private Methods

        private void OnPropertyChanged(string propertyName)
        {
            // The null-conditional call reads the handler once, so having no subscribers means no
            // work and no exception.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
