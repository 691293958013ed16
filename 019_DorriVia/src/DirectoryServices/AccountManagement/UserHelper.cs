using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Security.Principal;
using DorriVia.Resources;
using DorriVia.Windows.Forms.ActiveDirectoryObjectPicker;
using System.DirectoryServices.AccountManagement;
using System.Collections.ObjectModel;

namespace DorriVia.DirectoryServices.AccountManagement
{
    /// <summary>
    /// Used to get Users from search text (using DS Account Management) or from an Active Directory layer. 
    /// </summary>
    internal sealed class UserHelper
    {
        /// <summary>Backing field for the <see cref="HasJoinedDomain"/> property.</summary>
        private static bool? hasJoinedDomain;

        /// <summary>
        /// Splits the name of the current Windows identity into its domain (or machine) part and its user part.
        /// </summary>
        /// <returns>String array with two items. First item is the machine name, second item is the user name.</returns>
        internal static string[] CurrentDomainUser()
        {
            string currentUser = WindowsIdentity.GetCurrent().Name;
            string[] split = currentUser.Split('\\');
            string machineName = string.Empty;
            // Only an exact two-part split is taken apart; a name with no backslash or with
            // several keeps the full text as the user name.
            if (split.Length == 2)
            {
                machineName = split[0];
                currentUser = split[1];
            }
            return new[] { machineName, currentUser };
        }

        /// <summary>
        /// Gets the name of the current user after in the form Domain\Username after determining if various environment
        /// varaibles are set this can be used to determine what username we should pass along to the db
        /// to determine is the user can log in.
        /// </summary>
        internal static string GetWindowsAuthenticationUserName()
        {
            string domainName = string.IsNullOrEmpty(Environment.UserDomainName) ? Environment.MachineName : Environment.UserDomainName;
            if (!string.IsNullOrEmpty(domainName))
                domainName = domainName + "\\";
            // if not then we want to use the username associated with this account.
            return domainName + Environment.UserName;
        }

        /// <summary>
        /// Gets whether the machine is in a domain or not.
        /// </summary>
        /// <remarks>
        /// This method should be used rather than checking the <see cref="P:System.Environment.UserDomainName"/>
        /// property because UserDomainName can return valid values even if the machine is not currently on the domain.
        /// In those cases, "authentication" is performed using cached information.
        /// </remarks>
        /// <exception cref="ComponentModel.Win32Exception">
        /// Unexpected error getting join information.
        /// </exception>
        internal static bool HasJoinedDomain()
        {
            // The join status is looked up once per process and cached; a failed lookup caches
            // false, so later calls return false without throwing.
            if (hasJoinedDomain != null)
                return (bool)hasJoinedDomain;
            try
            {
                IntPtr info = IntPtr.Zero;
                SafeNativeMethods.NetJoinStatus status = default(SafeNativeMethods.NetJoinStatus);
                // The buffer returned by NetGetJoinInformation must be freed even when the call
                // fails, so the free runs before either result is checked.
                int nativeMethodsSafeResult = SafeNativeMethods.NetGetJoinInformation(null, out info, out status);
                int nativeMethodsUnsafeResult = 0;
                if (info != IntPtr.Zero)
                    nativeMethodsUnsafeResult = SafeNativeMethods.NetApiBufferFree(info);
                // The lookup error is reported ahead of the free error, because the free error
                // matters less when the lookup itself failed.
                if (nativeMethodsSafeResult != 0)
                    throw new Win32Exception(nativeMethodsSafeResult);
                if (nativeMethodsUnsafeResult != 0)
                    throw new Win32Exception(nativeMethodsUnsafeResult);
                // Only NetSetupDomainName counts as joined; workgroup or unjoined states give
                // false.
                hasJoinedDomain = status == SafeNativeMethods.NetJoinStatus.NetSetupDomainName;
                return (bool)hasJoinedDomain;
            }
            catch
            {
                // Caching false before rethrowing means only the first caller sees the
                // Win32Exception.
                hasJoinedDomain = false;
                throw;
            }
        }

        /// <summary>
        /// Creates a <see cref="DirectoryObjectPickerDialog"/> with common user settings.
        /// </summary>
        /// <returns>
        /// A <see cref="DirectoryObjectPickerDialog"/> configured for user settings.
        /// </returns>
        internal static DirectoryObjectPickerDialog CreateUserPickerDialog()
        {
            // The order of these attributes fixes the FetchedAttributes indexes read later: 0 is
            // objectSid, 1 displayName, 2 sAMAccountName, 3 givenName, 4 sn, 5 distinguishedName.
            // Reordering here breaks ToUserModel and GetSearchParametersFromGroup.
            var attributesToFetch = new Collection<string>(new[] {
                "objectSid",
                "displayName",
                "sAMAccountName",
                "givenName",
                "sn",
                "distinguishedName"
            });
            // HasJoinedDomain can throw the first time it is called, which makes creating the
            // dialog fail.
            var defaultLocations = HasJoinedDomain() ? Locations.JoinedDomain : Locations.LocalComputer;

            return new DirectoryObjectPickerDialog
            {
                AttributesToFetch = attributesToFetch,
                DefaultLocations = defaultLocations,
                AllowedObjectTypes = ObjectTypes.Users | ObjectTypes.Groups
            };
        }

        /// <summary>
        /// Gets the <see cref="UserModel"/> objects from a <see cref="DirectoryObject"/> returned from the picker.
        /// </summary>
        /// <remarks>If "obj" is not a user, this property be a group and all users retrieved will be added to the GroupMembers property.</remarks>
        /// <param name="obj">The directory object selected from using the object picker.</param>
        /// <returns>A list of users or failed attribute gathering warnings.</returns>
        internal static GetUsersReturnValue GetUsersFromObject(DirectoryObject obj)
        {
            try
            {
                // With no fetched attributes there is no SID at index 0, so the object cannot be
                // resolved and only a warning comes back.
                if (obj.FetchedAttributes == null || obj.FetchedAttributes.Length < 1)
                    return new GetUsersReturnValue(string.Format(CultureInfo.CurrentCulture, Strings.FailedRetrieveAttributesDirectoryObjectMessage, DirectoryObjectHelper.GetDirectoryObjInfo(obj)));

                if (DirectoryObjectHelper.IsUserObject(obj))
                {
                    UserModel userModel;
                    string warning;
                    return ToUserModel(obj, out userModel, out warning) ? new GetUsersReturnValue(new[] { userModel }) : new GetUsersReturnValue(warning);
                }
                
                ContextType contextType;
                string contextName, securityId;
                // Groups are resolved again through AccountManagement by SID, so that members can
                // be listed; the picker's attributes do not include membership.
                var searchError = GetSearchParametersFromGroup(obj, out contextType, out contextName, out securityId);
                if (!string.IsNullOrEmpty(searchError))
                    return new GetUsersReturnValue(searchError);

                var users = new List<UserModel>();
                var warnings = new List<string>();
                // A fresh visited set is used for each picker selection, so nested groups are
                // expanded only once within that call.
                AddUsers(new HashSet<SecurityIdentifier>(), contextType, contextName, IdentityType.Sid, securityId, users, warnings);
                // GatherUsers flattens the group tree, drops duplicate user ids and sorts the
                // result, so the returned list never holds groups.
                return new GetUsersReturnValue(GatherUsers(users)) { Warnings = warnings };
            }
            catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
            {
                return new GetUsersReturnValue(ex);
            }
        }

        /// <summary>
        /// Gets the <see cref="UserModel"/> objects from a <paramref name="searchText"/>.
        /// </summary>
        /// <param name="searchText">
        /// A search string used to find a user or group.
        /// </param>
        /// <returns>A list of users or failed attribute gathering warnings.</returns>
        internal static GetUsersReturnValue GetUsersFromSearchText(string searchText)
        {
            var warnings = new List<string>();
            var users = new List<UserModel>();
            try
            {
                AddUsersFromSearchText(searchText, users, warnings);
                return new GetUsersReturnValue(GatherUsers(users)) { Warnings = warnings };
            }
            catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
            {
                return new GetUsersReturnValue(ex);
            }
        }

        /// <summary>
        /// Sets <paramref name="userModel"/> from a <paramref name="directoryObj"/> returned from the picker.
        /// </summary>
        /// <param name="directoryObj">The directory object selected from using the object picker.</param>
        /// <param name="userModel">A user model constructed from the attributes present on a <see cref="DirectoryObject"/>; or null if the attributes are missing.</param>
        /// <param name="warning">A warning if the attributes are missing.</param>
        /// <returns>True if attributes exist and the user model is populated; false otherwise.</returns>
        private static bool ToUserModel(DirectoryObject directoryObj, out UserModel userModel, out string warning)
        {
            userModel = null;
            warning = string.Empty;
            // Index 0 is objectSid because of the attribute order set in CreateUserPickerDialog.
            var sid = directoryObj.FetchedAttributes[0] as byte[];
            string userId, warn;
            if (!GetUserIdFromSid(DirectoryObjectHelper.TryParseSecurityId(sid), out userId, out warn))
            {
                warning = string.Format(CultureInfo.CurrentCulture, Strings.NoUserIdFromDirectoryEntryWarning, DirectoryObjectHelper.GetDirectoryObjInfo(directoryObj), Environment.NewLine, warn);
                return false;
            }

            // Attribute indexes follow the order of the attributes fetched by the picker dialog.
            var displayName = DirectoryObjectHelper.GetStringAttribute(directoryObj, 1);
            // Accounts with no display name fall back to the sAMAccountName at index 2.
            if (string.IsNullOrEmpty(displayName))
                displayName = DirectoryObjectHelper.GetStringAttribute(directoryObj, 2);
            
            userModel = new UserModel
            {
                UserId = userId,
                DisplayName = displayName,
                FirstName = DirectoryObjectHelper.GetStringAttribute(directoryObj, 3),
                LastName = DirectoryObjectHelper.GetStringAttribute(directoryObj, 4),
                DistinguishedName = DirectoryObjectHelper.GetStringAttribute(directoryObj, 5),
                Sid = sid
            };
            return true;
        }

        /// <summary>
        /// Determines the user Id (NT account name) from a security identifier.
        /// </summary>
        /// <param name="sid">User security Id.</param>
        /// <param name="userId">User Id or string.empty if a user Id could not be determined.</param>
        /// <param name="warning">Warning or string.empty if the user Id is determined.</param>
        /// <returns>True if the user Id could be determined; otherwise, false.</returns>
        private static bool GetUserIdFromSid(IdentityReference sid, out string userId, out string warning)
        {
            userId = string.Empty;
            warning = string.Empty;
            try
            {
                // Translate throws for SIDs that cannot be mapped; both a null result and an
                // exception end up as a warning, never as an exception.
                userId = sid?.Translate(typeof(NTAccount))?.ToString() ?? string.Empty;
                if (string.IsNullOrEmpty(userId))
                    warning = GetFailedDetermineUserIdFromSecurityIdMessage(sid);
            }
            catch (Exception tryWithStaticUserInitEx) when (ExceptionHelper.IsCatchableExceptionType(tryWithStaticUserInitEx))
            {
                warning = GetFailedDetermineUserIdFromSecurityIdMessage(sid) + " " + tryWithStaticUserInitEx.Message;
            }

            // Success depends only on whether a warning was set, so an empty userId always gives
            // false.
            return string.IsNullOrEmpty(warning);
        }
        
        /// <summary>
        /// Used to parse the URI information contained on a <see cref="DirectoryObject"/>.
        /// </summary>
        /// <param name="groupObj">A <see cref="DirectoryObject"/> representing a group.</param>
        /// <param name="contextType">Based on the URI in the <paramref name="groupObj"/>; either Domain or Machine.</param>
        /// <param name="contextName">Based on the URI in the <paramref name="groupObj"/>; either a domain name or a domain/machine name combination.</param>
        /// <param name="securityId">The user security identifier or empty string if not present.</param>
        /// <returns>Any search error; string.Empty if the search parameters valid.</returns>
        private static string GetSearchParametersFromGroup(DirectoryObject groupObj, out ContextType contextType,
            out string contextName, out string securityId)
        {
            contextType = ContextType.Domain;
            contextName = string.Empty;
            securityId = string.Empty;
            Uri uri;
            if (!Uri.TryCreate(groupObj.Path, UriKind.Absolute, out uri))
                return string.Format(CultureInfo.CurrentCulture, Strings.ParseGroupDirectoryObjectUriErrorMsg, groupObj.Name, groupObj.Path);
            if (string.IsNullOrEmpty(uri.Authority))
                return string.Format(CultureInfo.CurrentCulture, Strings.ParseGroupDirectoryObjectAuthorityErrorMsg, groupObj.Name, groupObj.Path);
            var sidVal = groupObj.FetchedAttributes[0];
            securityId = DirectoryObjectHelper.TryParseSecurityId(sidVal)?.ToString();
            if (string.IsNullOrEmpty(securityId))
                return string.Format(CultureInfo.CurrentCulture, Strings.ParseGroupDirectoryObjectUriErrorMsg, groupObj.Name, sidVal, groupObj.Path);
            // Directory paths (GC, LDAP, LDAPS) search the domain named by the URI authority. With
            // a Global Catalog the host may be a different server, so the authority is taken
            // rather than the host name.
            if (uri.Scheme == "gc" || uri.Scheme == "ldap" || uri.Scheme == "ldaps")
            {
                //Becase of context switching limitations 
                //the AD Domain Path is used to determine
                // the Domain we have to take Authority rather than hostName because
                //a Global Catelog can also be involved in the creation of the search results
                //which causes problems with using IsDomain or StoreCtxIsLocal  
                contextType = ContextType.Domain;
                contextName = uri.Authority;
                return string.Empty;
            }
            // Any scheme other than the directory ones and "winnt" is rejected, naming the scheme.
            if (uri.Scheme != "winnt")
                return string.Format(CultureInfo.CurrentCulture, Strings.ParseGroupDirectoryObjectSchemeErrorMsg, groupObj.Name, uri.Scheme, groupObj.Path);
            if (uri.Segments.Length <= 1 || string.IsNullOrEmpty(uri.Segments[1]))
                return string.Format(CultureInfo.CurrentCulture, Strings.ParseGroupDirectoryObjectMachineNameErrorMsg, groupObj.Name, groupObj.Path);
            var hostName = uri.Segments[1].Trim('/');
            // "localhost" is replaced with the real machine name so that the machine context
            // matches the local store.
            if (string.Compare(hostName, "localhost", StringComparison.OrdinalIgnoreCase) == 0)
                hostName = Environment.MachineName;
            contextType = ContextType.Machine;
            // The machine context name has the form "authority/host", e.g. "DOMAIN/PC01".
            contextName = uri.Authority.TrimEnd('/') + "/" + hostName;
            return string.Empty;
        }

        /// <summary>
        /// Adds users based on an <see cref="Principal"/> or to a list of warnings if users
        /// cannot be found or users have no security identifier.
        /// </summary>
        /// <param name="visitedSids">A list of users that have already been processed.</param>
        /// <param name="contextType">Used to create a <see cref="PrincipalContext"/>; either Domain or Machine.</param>
        /// <param name="contextName">Used to create a <see cref="PrincipalContext"/>; either a domain name or a machine/domain name; for example MachineName/DomainName.</param>
        /// <param name="idType">Used by <see cref="Principal.FindByIdentity(PrincipalContext, IdentityType, string)"/> to find users;
        /// typically a <see cref="IdentityType.Sid"/> but could also be <see cref="IdentityType.SamAccountName"/>.</param>
        /// <param name="idValue">Value of an identity based on <see cref="IdentityType"/>.</param>
        /// <param name="users">A list of users to add.</param>
        /// <param name="warnings">A list of warnings.</param>
        private static void AddUsers(ISet<SecurityIdentifier> visitedSids, ContextType contextType, string contextName,
            IdentityType idType, string idValue, ICollection<UserModel> users, ICollection<string> warnings)
        {
            // The context and the principal found are both disposed at the end of this call, so
            // only the copied UserModel data outlives it.
            using (var storeCtx = new PrincipalContext(contextType, contextName))
            using (var user = Principal.FindByIdentity(storeCtx, idType, idValue))
            {
                // An identity that is not found is skipped without a warning; callers try several
                // identity types and contexts in turn.
                if (user == null)
                    return;
                var userModel = ToUserModel(user, string.Empty);
                // A null model only happens for users whose SID cannot be translated. Only those
                // give a warning; groups always get a model.
                if (userModel == null)
                {
                    var userPrincipal = user as UserPrincipal;
                    if (userPrincipal != null)
                    {
                        var warning = string.Format(CultureInfo.CurrentCulture, Strings.FailedRetrieveUserIdDirectoryObjectErrorMsg, idValue);
                        warnings.Add(warning);
                    }
                    return;
                }
                // A group's own model is added as well, and its expanded members hang off
                // GroupMembers; GatherUsers later keeps only the members.
                users.Add(userModel);
                var group = user as GroupPrincipal;
                if (group == null)
                    return;
                var groupMembers = new List<UserModel>();
                // The shared visited set stops nested and cyclic groups from being expanded more
                // than once.
                AddGroupUsers(group, visitedSids, groupMembers);
                userModel.GroupMembers = groupMembers;
            }
        }

        /// <summary>
        /// Converts a <see cref="Principal"/> into a <see cref="UserModel"/> or returns null if the user id (NT account name)
        /// cannot be determined from the principal's SID.
        /// </summary>
        /// <param name="principal">Contains information about a security principal.</param>
        /// <param name="groupName">Used to set the <see cref="UserModel.GroupName"/> property.</param>
        /// <returns>User model or null.</returns>
        private static UserModel ToUserModel(Principal principal, string groupName)
        {
            string userId = string.Empty;
            var userPrincipal = principal as UserPrincipal;
            // A UserModel with string.Empty UserId is created for Group objects.
            if (userPrincipal != null)
                if (!GetUserIdFromSid(principal.Sid, out userId, out string warning))
                    return null;

            // AD AM does not parse attributes so use ByteStreaming to retrieve SID
            var streamSid = new byte[principal.Sid.BinaryLength];
            // The raw SID bytes are copied so the model keeps the same byte[] form as models built
            // from the picker.
            principal.Sid.GetBinaryForm(streamSid, 0);
            var displayName = !string.IsNullOrEmpty(principal.DisplayName) ? principal.DisplayName : principal.SamAccountName;
            return new UserModel
            {
                IsGroup = principal is GroupPrincipal,
                GroupName = groupName,
                UserId = userId,
                DisplayName = displayName,
                FirstName = userPrincipal?.GivenName ?? string.Empty,
                LastName = userPrincipal?.Surname ?? string.Empty,
                DistinguishedName = principal.DistinguishedName,
                Sid = streamSid
            };
        }

        /// <summary>
        /// Adds the users of a <paramref name="groupPrincipal"/> whose security identifiers have not been visited yet.
        /// </summary>
        /// <param name="groupPrincipal">A group with possible users included in the group.</param>
        /// <param name="visitedSids">A list of users safe identifiers that have been visited;
        /// </param>
        /// <param name="users">A list of users to add to.</param>
        /// <remarks>This method makes a recursive iteration over the members of a group in order to add nested groups
        /// in order to fully explore active directory objects.</remarks>
        private static void AddGroupUsers(GroupPrincipal groupPrincipal, ISet<SecurityIdentifier> visitedSids, ICollection<UserModel> users)
        {
            foreach (var storePrinc in groupPrincipal.Members)
            {
                // A member seen before is skipped, which ends cycles. Members with a null SID are
                // never recorded, so they can be processed again.
                if (storePrinc.Sid != null && !visitedSids.Add(storePrinc.Sid))
                    continue;
                var storeUser = storePrinc as UserPrincipal;
                if (storeUser != null)
                {
                    // A member's GroupName is the group it was reached through, which for nested
                    // groups is the inner group.
                    var userModel = ToUserModel(storeUser, groupPrincipal.Name);
                    if (userModel != null)
                        users.Add(userModel);
                }
                else
                {
                    var storeGroup = storePrinc as GroupPrincipal;
                    if (storeGroup != null)
                        AddGroupUsers(storeGroup, visitedSids, users);
                }
            }
        }

        /// <summary>
        /// Used to add users from search text.
        /// </summary>
        /// <remarks>This method should be used in instances when the user does not "pick" from
        /// an active directory object like when the user enters text and clicks next to verify that the user exists.</remarks>
        /// <param name="text">Text in the form of &quot;id&quot; or &quot;{domain} name(or {machine}) / id&quot;.</param>
        /// <param name="users">A list of users to add to.</param>
        /// <param name="warnings">A list of error messages.</param>
        private static void AddUsersFromSearchText(string text, ICollection<UserModel> users, ICollection<string> warnings)
        {
            var searches = GetSearchParametersFromText(text);
            if (searches.Count == 0)
                return;

            var visited = new HashSet<SecurityIdentifier>();
            foreach (var search in searches)
            {
                // The searches run in order and stop at the first one that adds anything, so the
                // earlier, more specific candidates win.
                if (users.Count > 0)
                    return;
                try
                {
                    AddUsers(visited, search.ContextType, search.ContextName, search.IdType, search.IdValue, users, warnings);
                }
                catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
                {
                    // A failed candidate search is kept as a warning so the remaining candidates
                    // are still tried.
                    warnings.Add(ex.ToString());
                }
            }
        }
        
        /// <summary>
        /// Used to get the search properties from a <paramref name="text"/> which could represent have the scenarios:
        /// Id
        /// Name/Id
        /// DomName/MachineName/Id - where "..." can represent the GC prefix.
        /// </summary>
        /// <param name="text">Non-null (but it could be string.Empty) that contains the search information.</param>
        /// <returns>List of search values with a size on 0, 1, or 2 or possibly more when
        /// ambiguous identifiers exist.</returns>
        private static ICollection<ActiveDirectorySearchInfo> GetSearchParametersFromText(string text)
        {
            text = text ?? string.Empty;
            var split = new List<string>(text.Split('/', '\\'));
            split = split.Where(p => !string.IsNullOrWhiteSpace(p))
                .Select(p => string.Compare(p, "localhost", StringComparison.OrdinalIgnoreCase) == 0 ? Environment.MachineName : p)
                .ToList();
            // More than three parts, or text with no parts at all, gives no searches, and the
            // caller then returns no users and no warnings.
            if (split.Count == 0 || split.Count > 3)
                return new List<ActiveDirectorySearchInfo>();
            var idTypes = GetCandidateIdTypes(split.Last());
            var searches = new List<ActiveDirectorySearchInfo>();
            if (split.Count == 3)
            {
                // Scenarios -
                // {MyMachineName/MyGroupName/MyAccount}
                // {MyDomainName(or GC)/MyGroupName/MyAccount}
                foreach (var idType in idTypes)
                {
                    // Three parts are ambiguous. Each id type is tried first as a machine context
                    // "p0/p1" with id p2, then as a domain p0 with id "p1/p2". For "CORP/PC01/bob"
                    // this adds two searches per id type.
                    searches.Add(new ActiveDirectorySearchInfo(ContextType.Machine, split[0] + "/" + split[1], idType, split[2]));
                    searches.Add(new ActiveDirectorySearchInfo(ContextType.Domain, split[0], idType, split[1] + "/" + split[2]));
                }
                return searches;
            }
            var currentDomain = CurrentDomainUser()[0];
            // The domain context is used only when the machine is joined and the current identity
            // has a domain part.
            var contextType = HasJoinedDomain() && !string.IsNullOrEmpty(currentDomain) ? ContextType.Domain : ContextType.Machine;
            if (split.Count == 2)
            {
                // Scenarios (all provide HOSTNAME/Id, DOMAIN/Id):
                // Domain to search against.
                // Current domain (is not GC).
                var inputtedDomain = split[0];
                // Naming the local machine forces a machine context even on a joined machine.
                if (string.Compare(inputtedDomain, Environment.MachineName, StringComparison.OrdinalIgnoreCase) == 0)
                    contextType = ContextType.Machine;
                searches = CreateSearchInfos(contextType, inputtedDomain, idTypes, split.Last());
                // For a domain, a machine context "currentDomain/input" is also tried after the
                // domain searches.
                if (contextType == ContextType.Domain)
                {
                    // Scenario - in case GC did not include machine name permutation.
                    var machineDomainSearches = CreateSearchInfos(ContextType.Machine, currentDomain + "/" + inputtedDomain, idTypes, split.Last());
                    searches.AddRange(machineDomainSearches);
                }
                return searches;
            }
            {
                // Scenario: Id only; search the current domain (or the local machine when not on a domain),
                // then also the local machine when a domain is searched.
                var domainContextName = contextType == ContextType.Domain ? currentDomain : Environment.MachineName;
                searches = CreateSearchInfos(contextType, domainContextName, idTypes, split.Last());
                if (contextType == ContextType.Domain)
                {
                    // An id alone on a joined machine is tried against the domain first and then
                    // the local machine, so a domain account with the same name wins.
                    var machineDomainSearches = CreateSearchInfos(ContextType.Machine, Environment.MachineName, idTypes, split.Last());
                    searches.AddRange(machineDomainSearches);
                }
            }
            return searches;
        }

        /// <summary>
        /// Detemines the identity types based on an id value or name.
        /// </summary>
        /// <param name="idValue">Security Identifier, NT account, guid, distinguished name, email, etc.</param>
        /// <returns>The most likely identifier types.</returns>
        private static IList<IdentityType> GetCandidateIdTypes(string idValue)
        {
            var results = new List<IdentityType>();
            // Text that looks like a SID is added as Sid only if SecurityIdentifier accepts it;
            // any other text starting with "S-1-" still goes on to the other checks.
            if (idValue.StartsWith("S-1-"))
            {
                try
                {
                    new SecurityIdentifier(idValue);
                    results.Add(IdentityType.Sid);
                }
                // Chomp, chomp - just an FYI but means the text entered is not an SID.
                catch (Exception ex) when (ExceptionHelper.IsCatchableExceptionType(ex))
                {
                }
            }
            if (Guid.TryParse(idValue, out var _))
                results.Add(IdentityType.Guid);
            // An '=' suggests a distinguished name. Such text is not tried as a sAMAccountName or
            // Name, since those types are skipped when '=' is present.
            var hasEqualSign = idValue.Contains('=');
            if (hasEqualSign)
                results.Add(IdentityType.DistinguishedName);
            var hasAtSign = idValue.Contains('@');
            // An '@' adds UserPrincipalName, but SamAccountName and Name are still tried as well.
            if (hasAtSign)
                results.Add(IdentityType.UserPrincipalName);
            // A Dn, Name, sAMAccountName can contain an "@".
            if (!hasEqualSign)
            {
                results.Add(IdentityType.SamAccountName);
                results.Add(IdentityType.Name);
            }
            return results;
        }

        /// <summary>
        /// Creates a list of <see cref="ActiveDirectorySearchInfo"/>.
        /// </summary>
        /// <param name="contextType">Context type to search against.</param>
        /// <param name="contextName">Context name to search against.</param>
        /// <param name="idTypes">The types of identifiers to search for.</param>
        /// <param name="idValue">The name or value of the identifier to search for.</param>
        /// <returns>List of searches.</returns>
        private static List<ActiveDirectorySearchInfo> CreateSearchInfos(ContextType contextType, string contextName, ICollection<IdentityType> idTypes, string idValue)
        {
            return idTypes.Select(t => new ActiveDirectorySearchInfo(contextType, contextName, t, idValue)).ToList();
        }

        /// <summary>
        /// Extracts users from a list of <paramref name="usersAndGroups"/>.
        /// </summary>
        /// <param name="usersAndGroups">A list of user-groups and/or users</param>
        /// <returns>List of users.</returns>
        private static List<UserModel> GatherUsers(IEnumerable<UserModel> usersAndGroups)
        {
            var users = new List<UserModel>();
            GatherUsersRecursive(usersAndGroups, users);
            users = users
                // Ensure that the same user from multiple groups is not enumerated multiple times.
                .GroupBy(u => u.UserId.ToUpperInvariant()).Select(g => g.First())
                .ToList();
            // The order is by display name using the current culture, ignoring case; users with
            // equal names keep no set order.
            users.Sort((u1, u2) => string.Compare(u1.DisplayName, u2.DisplayName, StringComparison.CurrentCultureIgnoreCase));
            return users;
        }

        /// <summary>
        /// Recurses into a list of <paramref name="usersAndGroups"/>.
        /// </summary>
        /// <param name="usersAndGroups">List of groups and/or users.</param>
        /// <param name="destinationUsers">Destination of users gathered from <paramref name="usersAndGroups"/>.</param>
        private static void GatherUsersRecursive(IEnumerable<UserModel> usersAndGroups, ICollection<UserModel> destinationUsers)
        {
            foreach (var userOrGroupModel in usersAndGroups)
            {
                if (userOrGroupModel == null)
                    continue;
                // Groups add nothing of their own; only their GroupMembers are walked, and a group
                // with null members adds nothing.
                if (!userOrGroupModel.IsGroup)
                    destinationUsers.Add(userOrGroupModel);
                else if (userOrGroupModel.GroupMembers != null)
                    GatherUsersRecursive(userOrGroupModel.GroupMembers, destinationUsers);
            }
        }

        /// <summary>Builds a message for a failed translation of secure user identifier to User Id.</summary>
        /// <param name="sid">The principal security identifier.</param>
        /// <returns>A message for a failed translation of secure user identifier to User Id.</returns>
        private static string GetFailedDetermineUserIdFromSecurityIdMessage(IdentityReference sid)
        {
            // A null SID is shown as the literal text "{null}" in the message.
            return string.Format(CultureInfo.CurrentCulture, Strings.FailedDetermineUserIdFromSecurityIdMessage, sid?.ToString() ?? "{null}");
        }
    }

    /// <summary>
    /// Represents the return value from <see cref="UserHelper.GetUsersFromObject(DirectoryObject)"/> or
    /// <see cref="UserHelper.GetUsersFromSearchText(string)"/>.
    /// </summary>
    internal sealed class GetUsersReturnValue
    {
        /// <summary>
        /// Message provided if an exception is encountered when trying to locate a user or group.
        /// </summary>
        internal string Message { get; } = string.Empty;

        /// <summary>
        /// Detailed message provided (typically an exception message) if an exception is encountered
        /// when trying to locate a user or group.
        /// </summary>
        internal string DetailedMessage { get; } = string.Empty;

        /// <summary>
        /// A list of users contained in either a group or a single user representing a user.
        /// </summary>
        internal IList<UserModel> Result { get; } = new List<UserModel>();

        /// <summary>
        /// Warnings that should occur if some users are found, but not all, or some users 
        /// are found but are otherwise unusable.
        /// </summary>
        internal List<string> Warnings { get; set; } = new List<string>();

        /// <summary>
        /// Constructor when users and possibly warnings exist.
        /// </summary>
        /// <param name="result">The list of users found.</param>
        internal GetUsersReturnValue(IList<UserModel> result)
        {
            // Success means the lookup ran; the list may still be empty and there may be warnings.
            Result = result ?? new List<UserModel>();
            ReturnValue = true;
        }

        /// <summary>
        /// Constructor when no users exist and one or multiple warnings exists.
        /// </summary>
        /// <param name="warnings">The warnings.</param>
        internal GetUsersReturnValue(string warnings)
        {
            // In this constructor and the exception one, Result stays an empty list and is never
            // null.
            Warnings = new List<string> { warnings };
            ReturnValue = false;
        }

        /// <summary>
        /// Constructor when there is one exception and no warnings or results exist.
        /// </summary>
        /// <param name="exception">The LDAP exception.</param>
        internal GetUsersReturnValue(Exception exception)
        {
            Message = Strings.LdapErrorMessage;
            DetailedMessage = exception?.ToString() ?? string.Empty;
            ReturnValue = false;
        }

        internal bool ReturnValue { get; }
    }
}
