/*
 * Immutable record of one directory lookup: the context type and name, plus the identity type and
 * value used to find a principal.
 */
using System;
using System.DirectoryServices.AccountManagement;

namespace DorriVia.DirectoryServices.AccountManagement
{
    internal sealed class ActiveDirectorySearchInfo
    {
        internal ActiveDirectorySearchInfo(ContextType contextType, string contextName, IdentityType idType, string idValue)
        {
            ContextType = contextType;
            // Both strings are required, so a null context name or identity value throws here and
            // readers never see null.
            ContextName = contextName ?? throw new ArgumentNullException(nameof(contextName));
            IdType = idType;
            IdValue = idValue ?? throw new ArgumentNullException(nameof(idValue));
        }

        internal ContextType ContextType { get; }

        internal string ContextName { get; }

        internal IdentityType IdType { get; }

        internal string IdValue { get; }
    }
}
