/*
 * Declares database-level operations: reading info and names, existence checks, creating,
 * attaching, detaching, renaming, deleting, backup-and-restore, and connected-user queries. Unlike
 * the entity strategies, it does not extend IEntityServiceStrategy.
 */
using System;
using System.Collections.Generic;
using Sage.Platform;

namespace DorriVia.Data
{
    internal interface IDBServiceStrategy
    {
        DBInfo ReadDBInfo(string databaseName);
        IList<string> ReadDBNames();
        bool DBExists(string databaseName, StringCaseComparison caseComparison);
        void DeleteDB(string databaseName, bool ignoreConnections);
        /// <summary>
        /// Attach, rename and backup-and-restore each return a DBConnectionInfo.
        /// </summary>
        DBConnectionInfo AttachDB(AttachDBInfo info);
        void DetachDB(string databaseName);
        DBConnectionInfo RenameDB(string currentDatabaseName, string newDatabaseName);
        /// <summary>
        /// Reports progress through IProgress&lt;string&gt; and can be cancelled through the token.
        /// </summary>
        DBConnectionInfo BackupAndRestore(string databaseName, string restoredDatabaseName, IProgress<string> progress, System.Threading.CancellationToken cancellationToken);
        void CreateEmptyDB(string databaseName, EstimatingDBKind databaseType, string estimateDBName);
        IList<DBConnectedUserInfo> ReadConnectedUsersInfoExcludeUser(string databaseName);
    }
}
