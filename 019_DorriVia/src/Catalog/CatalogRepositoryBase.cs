using System;
using System.Collections.Generic;
using DorriVia.Data.SqlClient;
using DorriVia.Resources;

namespace DorriVia.Catalog
{
    /// <summary>
    /// The base of the repositories that read and write one kind of catalog record in an estimate
    /// database; kinds that cannot be inserted, updated or deleted leave those operations refused.
    /// </summary>
    internal abstract class CatalogRepositoryBase<TEntity> where TEntity : CatalogEntity
    {
        protected CatalogRepositoryBase(EstimateDBConnectionInfo connectionInfo)
        {
            ConnectionInfo = connectionInfo ?? throw new ArgumentNullException(nameof(connectionInfo));
        }

        internal EstimateDBConnectionInfo ConnectionInfo { get; }

        public abstract IEnumerable<TEntity> All();

        public abstract void Refresh(TEntity entity);

        public virtual void Insert(TEntity entity)
        {
            throw new NotSupportedException(CatalogStrings.SqlInsertOperationNotSupportedMsg);
        }

        public virtual void Update(TEntity entity)
        {
            throw new NotSupportedException(CatalogStrings.SqlUpdateOperationNotSupportedMsg);
        }

        public virtual void Delete(TEntity entity)
        {
            throw new NotSupportedException(CatalogStrings.SqlDeleteOperationNotSupportedMsg);
        }

        /// <summary>
        /// A record that names a parent branch can only be written while that branch exists.
        /// </summary>
        protected void CheckParentBranch(TEntity entity)
        {
            if (entity?.ParentBranchId == null)
                return;
            SqlCrudHelper helper = CreateCrudHelper();
            bool exists = helper.ReadSingleFromStoredProcedure("[Security].[Branch_SELECT_ByID]",
                new[] { helper.CreateParameter("ID", entity.ParentBranchId.Value) }, record => true);
            if (!exists)
                throw CreateRecordDeletedException("branch", entity.ParentBranchId.Value.ToString());
        }

        /// <summary>The login name the catalog's instance knows the current user by.</summary>
        protected string GetLoginName()
        {
            return new DorriVia.Data.InstanceService(ConnectionInfo.InstanceConnectionInfo).ReadLoginName();
        }

        protected SqlCrudHelper CreateCrudHelper()
        {
            return new SqlCrudHelper(ConnectionInfo);
        }

        /// <summary>The record (of the given kind and name) was deleted by someone else since it was read.</summary>
        protected static Exception CreateRecordDeletedException(string recordKind, string name)
        {
            return new CatalogConcurrencyException(CatalogStrings.RecordDeletedExceptionMsg);
        }

        /// <summary>The record (of the given kind and name) was changed by someone else since it was read.</summary>
        protected static Exception CreateConcurrencyException(string recordKind, string name)
        {
            return new CatalogConcurrencyException(CatalogStrings.ConcurrencyExceptionMsg);
        }
    }
}
