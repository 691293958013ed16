/*
 * Declares an abstract class with no members, which nothing can instantiate.
 */
using System.Security.Cryptography;
using DorriVia.BusinessObjects;
using DorriVia.BusinessObjects.ImportGroup;
using Sage.Platform;
using Sage.Platform.Data.SQLServer;
using Sage.Platform.Data;
using Sage.Platform.StateManagement;
using Sage.Platform.UserManagement;
using SDKTypedDataSets = DorriVia.Sdk.TypedDataSets;

namespace Sage.EstSqlBusinessObjects
{
    public abstract class SequenceHelper
    {
        /// <summary>
        /// Private, so only types nested inside this class could derive from it.
        /// </summary>
        private SequenceHelper()
        {
        }
    }
}
