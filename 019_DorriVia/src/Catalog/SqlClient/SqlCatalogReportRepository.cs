namespace DorriVia.Catalog.SqlClient
{
  using System;
  using System.Collections.Generic;
  using System.Data;
  using System.Data.Common;
  using System.Globalization;
  using DorriVia.Catalog.EntityValues;
  using DorriVia.Data;
  using DorriVia.Data.SqlClient;
  using DorriVia.Resources;
  using Sage.Database.SqlClient;

  /// <summary>
  /// Implements the SQL Server methods of <see cref="CatalogReportRepository"/>.
  /// </summary>
  internal sealed class SqlCatalogReportRepository : CatalogRepositoryBase<CatalogReportEntity>
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="SqlCatalogReportRepository" /> class.
    /// </summary>
    /// <param name="connectionInfo">The repository's connection info.</param>
    public SqlCatalogReportRepository(EstimateDBConnectionInfo connectionInfo) : base(connectionInfo)
    {
    }

    /// <summary>
    /// Determines whether a <see cref="CatalogReportEntity" /> with the given id exists in the repository.
    /// </summary>
    /// <param name="id">The id of the <see cref="CatalogReportEntity" />.</param>
    /// <returns>
    /// <see langword="true" /> if a <see cref="CatalogReportEntity" /> with the given id exists
    /// in the repository; otherwise, <see langword="false" />.
    /// </returns>
    public bool Exists(Guid id)
    {
      // Exists issues a by-ID query and also sets the login name on the fetched entity, which is
      // then discarded.
      return this.SelectById(id) != null;
    }

    /// <summary>
    /// Renames the entity and checks the report in afterwards if it wasn't checked out at the time of the call.
    /// </summary>
    /// <param name="entity">The entity to rename.</param>
    public void Rename(CatalogReportEntity entity)
    {
      if (entity == null)
        throw new ArgumentNullException(nameof(entity));

      this.CheckParentBranch(entity);

      // The new name is saved because CheckoutReport refreshes the entity from the store, which
      // would overwrite an unsaved rename.
      string entityName = entity.Name;
      bool checkoutRequested = false;

      // See if we need to do a checkout first
      if (!this.IsReportCheckedOut(entity))
      {
        this.CheckoutReport(entity);
        checkoutRequested = true;
      }

      // Restores the requested name after the checkout's refresh so the rename parameters carry
      // it.
      entity.Name = entityName;

      try
      {
        var crudHelper = this.CreateCrudHelper();
        var spParams = CatalogReportValues.RenameParameters(entity);
        var result = crudHelper.ReadSingleFromStoredProcedure("[Security].[Report_Rename]", spParams, this.ReadReportEntity);
      
        // An empty result means the rename was rejected; the helper works out whether the report was
        // deleted, not checked out, held by another user, or changed concurrently.
        if (result == null)
        {
          throw this.CreateInsertUpdateException(entity);
        }

        this.SetLoginName(result);
        entity.CurrentValues = result.CurrentValues;
        entity.SetStateUnchanged();
      }
      finally
      {
        // A checkout taken here is released whether or not the rename succeeds.
        if (checkoutRequested)
        {
          this.CheckInReport(entity, false);
        }
      }
    }

    /// <summary>
    /// Updates the current values of an existing repository entity with the application's entity.
    /// </summary>
    /// <param name="entity">The entity to be refreshed.</param>
    public override void Refresh(CatalogReportEntity entity)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      var repositoryEntity = this.SelectById(entity.Id);
      if (repositoryEntity == null)
      {
        throw CreateRecordDeletedException("report", entity.Name);
      }

      entity.CurrentValues = repositoryEntity.CurrentValues;
      // Refresh stamps the login name from GetLoginName on the entity rather than reading it from
      // the row.
      entity.LoginName = this.GetLoginName();
      entity.SetStateUnchanged();
    }

    /// <summary>
    /// Selects a <see cref="CatalogReportEntity"/> by its ID.
    /// </summary>
    /// <param name="id">The ID of the report</param>
    /// <returns>
    /// The <see cref="CatalogReportEntity"/> if found, otherwise <see langword="null" />
    /// </returns>
    public CatalogReportEntity SelectById(Guid id)
    {
      var crudHelper = this.CreateCrudHelper();
      var param = new[]
      {
        crudHelper.CreateParameter("ID", id)
      };
      CatalogReportEntity entity = crudHelper.ReadSingleFromStoredProcedure("[Security].[Report_SELECT_ByID]", param, this.ReadReportEntity);
      // SetLoginName ignores null, so a missing report returns null without error.
      this.SetLoginName(entity);
      return entity;
    }

    /// <summary>
    /// Selects a <see cref="CatalogReportEntity"/> by its name.
    /// </summary>
    /// <param name="name">The name of the report</param>
    /// <returns>
    /// The <see cref="CatalogReportEntity"/> if found, otherwise <see langword="null" />
    /// </returns>
    public CatalogReportEntity SelectByName(string name)
    {
      var crudHelper = this.CreateCrudHelper();
      var param = new[]
      {
        crudHelper.CreateParameter("Name", name)
      };
      CatalogReportEntity entity = crudHelper.ReadSingleFromStoredProcedure("[Security].[Report_SELECT_ByName]", param, this.ReadReportEntity);
      this.SetLoginName(entity);
      return entity;
    }

    /// <summary>
    /// Selects all reports in the underlying database.
    /// </summary>
    /// <returns>
    /// A collection of <see cref="CatalogReportEntity" /> records.
    /// </returns>
    public override IEnumerable<CatalogReportEntity> All()
    {
      var crudHelper = this.CreateCrudHelper();
      var collection = new CatalogReportEntityCollection();
      crudHelper.ReadMultipleFromStoredProcedure("[Security].[Report_SELECT]", null, collection, this.ReadReportEntity);
      // Every entity in the list gets the same login name.
      this.SetLoginName(collection);
      return collection;
    }

    /// <summary>
    /// Inserts a <see cref="CatalogReportEntity"/> record.
    /// </summary>
    /// <param name="entity">The entity.</param>
    public override void Insert(CatalogReportEntity entity)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      this.CheckParentBranch(entity);

      var crudHelper = this.CreateCrudHelper();
      var spParams = CatalogReportValues.InsertParameters(entity);
      var result = crudHelper.ReadSingleFromStoredProcedure("[Security].[Report_INSERT]", spParams, this.ReadReportEntity);
      
      // A null result from the insert procedure is turned into the most specific exception the
      // helper can determine.
      if (result == null)
      {
        throw this.CreateInsertUpdateException(entity);
      }

      this.SetLoginName(result);
      // Insert copies the stored values but does not call SetStateUnchanged, unlike Rename and
      // Refresh.
      entity.CurrentValues = result.CurrentValues;
    }

    /// <summary>
    /// Updates a <see cref="CatalogReportEntity"/> record.
    /// </summary>
    /// <param name="entity">The entity.</param>
    public override void Update(CatalogReportEntity entity)
    {
      this.Update(entity, false);
    }

    /// <summary>
    /// Updates a <see cref="CatalogReportEntity"/> record and checks it back in.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <param name="checkInReport">if set to <see langword="true" /> then check the report back in.</param>
    public void Update(CatalogReportEntity entity, bool checkInReport)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      this.CheckParentBranch(entity);

      var crudHelper = this.CreateCrudHelper();
      var spParams = CatalogReportValues.UpdateParameters(entity);
      var result = crudHelper.ReadSingleFromStoredProcedure("[Security].[Report_UPDATE]", spParams, this.ReadReportEntity);

      if (result == null)
      {
        throw this.CreateInsertUpdateException(entity);
      }

      this.SetLoginName(result);
      // Values are stored before the optional check-in, so a failed check-in still leaves the
      // entity holding the updated row.
      entity.CurrentValues = result.CurrentValues;

      if (!checkInReport)
      {
        return;
      }

      // Check-in after update never forces, so it fails when another user holds the report.
      var checkInParams = CatalogReportValues.CheckInReportParameters(entity, false);
      if (crudHelper.ExecuteNonReaderStoredProcedure("[Security].[Report_CheckIn]", checkInParams) < 1)
      {
        throw this.CreateFailedCheckinReportException(entity);
      }

      // Refresh runs only after a successful check-in, to pick up the cleared checkout state and
      // new row version.
      this.Refresh(entity);
    }

    /// <summary>
    /// Updates the current values of an existing repository branch entity with the application's entity on all estimate databases on the server.
    /// </summary>
    /// <param name="entity">The entity to be updated.</param>
    public void UpdateBranchReport(CatalogReportEntity entity)
    {
      // No null check is made here; a null entity fails inside CheckParentBranch.
      this.CheckParentBranch(entity);

      var crudHelper = this.CreateCrudHelper();
      var spParams = CatalogReportValues.BranchReportUpdateParameters(entity);
      crudHelper.ExecuteNonReaderStoredProcedure("[Security].[Branch_Report_UPDATE_SHARED]", spParams);

      this.Refresh(entity);
    }

    /// <summary>
    /// Deletes a <see cref="CatalogReportEntity"/> record.
    /// </summary>
    /// <param name="entity">The entity.</param>
    public override void Delete(CatalogReportEntity entity)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      var crudHelper = this.CreateCrudHelper();
      var spParams = CatalogReportValues.DeleteParameters(entity);
      // A delete that affects no rows throws only when the report is checked out; otherwise the
      // zero-row result is ignored and the call returns normally.
      if (crudHelper.ExecuteNonReaderStoredProcedure("[Security].[Report_DELETE]", spParams) < 1)
      {
        if (this.IsReportCheckedOut(entity))
        {
          string exceptionMessage = string.Format(CultureInfo.CurrentCulture, CatalogStrings.ReportDeleteFailedCheckedOutExceptionMsg, entity.Name);
          throw new CatalogReportCheckoutException(entity, exceptionMessage);
        }
      }
    }

    /// <summary>
    /// Determines whether the repository report is checked out and if it belongs to this user.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <returns>
    ///   <see langword="true" /> if the report is checked out; <see langword="false" /> if not.
    /// </returns>
    public bool IsReportCheckedOut(CatalogReportEntity entity)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      var crudHelper = this.CreateCrudHelper();
      var param = new[]
      {
        crudHelper.CreateNullableParameter("ID", entity.Id)
      };

      var result = crudHelper.ReadScalarFromStoredProcedure("[Security].[Report_GetCheckOutState]", param);
      // A null scalar counts as not checked out; a non-boolean value would fail the cast.
      var checkedOut = result != null && (bool)result;

      // If the report isn't checked out, clear the checkout properties
      if (!checkedOut)
      {
        // Checking the state has a side effect: a report found not checked out has its local
        // checkout info cleared.
        entity.ClearCheckoutInfo();
      }

      return checkedOut;
    }

    /// <summary>
    /// Checks the <see cref="CatalogReportEntity"/> record in if it has not yet been checked back in or another user forced it in previously.
    /// </summary>
    /// <param name="entity">The entity.</param>
    /// <param name="force">if set to <see langword="true" /> then the current user can force another user to check back in.</param>
    public void CheckInReport(CatalogReportEntity entity, bool force)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      var crudHelper = this.CreateCrudHelper();
      var spParams = CatalogReportValues.CheckInReportParameters(entity, force);
      // Zero affected rows means the check-in was refused; the exception tells a deleted report
      // apart from one held elsewhere.
      if (crudHelper.ExecuteNonReaderStoredProcedure("[Security].[Report_CheckIn]", spParams) < 1)
      {
        throw this.CreateFailedCheckinReportException(entity);
      }

      this.Refresh(entity);
    }

    /// <summary>
    /// Checks out the <see cref="CatalogReportEntity"/> record for the current user.
    /// </summary>
    /// <param name="entity">The entity.</param>
    public void CheckoutReport(CatalogReportEntity entity)
    {
      if (entity == null)
      {
        throw new ArgumentNullException(nameof(entity));
      }

      var crudHelper = this.CreateCrudHelper();
      var param = new[]
      {
        crudHelper.CreateParameter("ID", entity.Id),
        crudHelper.CreateParameter("RowVersion", entity.RowVersion),
        crudHelper.CreateParameter("LastCheckedOutMachineName", Environment.MachineName)
      };

      // Zero affected rows means the report is gone, changed, or already checked out by someone
      // else.
      if (crudHelper.ExecuteNonReaderStoredProcedure("[Security].[Report_CheckOut]", param) < 1)
      {
        throw this.CreateFailedCheckOutReportException(entity);
      }

      this.Refresh(entity);
    }

    /// <summary>
    /// Creates a CatalogRecordDeletedException or CatalogReportCheckoutException based on the report's parameters.
    /// </summary>
    /// <param name="entity">The <see cref="CatalogReportEntity"/> that failed the checkin</param>
    /// <returns>
    /// A CatalogRecordDeletedException or CatalogReportCheckoutException.
    /// </returns>
    private Exception CreateFailedCheckinReportException(CatalogReportEntity entity)
    {
      // Existence is tested first so a deleted report is reported as deleted rather than as held
      // by another user.
      if (!this.Exists(entity.Id))
      {
        string notFoundMessage = string.Format(CultureInfo.CurrentCulture, CatalogStrings.ReportCheckinFailedNotFoundExceptionMsg, entity.Name);
        return new CatalogRecordDeletedException(notFoundMessage);
      }

      string exceptionMessage = string.Format(CultureInfo.CurrentCulture, CatalogStrings.ReportCheckinOtherUserExceptionMsg, entity.Name);
      return new CatalogReportCheckoutException(entity, exceptionMessage);
    }

    /// <summary>
    /// Creates a CatalogRecordDeletedException or CatalogReportCheckoutException based on the report's parameters.
    /// </summary>
    /// <param name="entity">The <see cref="CatalogReportEntity"/> that failed the checkout</param>
    /// <returns>
    /// A CatalogRecordDeletedException or CatalogReportCheckoutException.
    /// </returns>
    private Exception CreateFailedCheckOutReportException(CatalogReportEntity entity)
    {
      if (!this.Exists(entity.Id))
      {
        string notFoundMessage = string.Format(CultureInfo.CurrentCulture, CatalogStrings.ReportCheckOutFailedNotFoundExceptionMsg, entity.Name);
        return new CatalogRecordDeletedException(notFoundMessage);
      }

      string exceptionMessage = string.Format(CultureInfo.CurrentCulture, CatalogStrings.ReportCheckOutOtherUserExceptionMsg, entity.Name);
      return new CatalogReportCheckoutException(entity, exceptionMessage);
    }

    /// <summary>
    /// Creates a CatalogRecordDeletedException, CatalogReportCheckoutException or CatalogConcurrencyException based on the entity's parameters.
    /// </summary>
    /// <param name="entity">The <see cref="CatalogReportEntity"/> that failed to insert or update</param>
    /// <returns>
    /// A CatalogRecordDeletedException, CatalogReportCheckoutException or CatalogConcurrencyException appropriate to the situation.
    /// </returns>
    private Exception CreateInsertUpdateException(CatalogReportEntity entity)
    {
      // Order matters: deletion is tested first, then checkout state, and a concurrency conflict
      // is assumed only when neither explains the failure.
      if (!this.Exists(entity.Id))
      {
        return CreateRecordDeletedException("report", entity.Name);
      }

      // IsReportCheckedOut may clear the entity's checkout info, which CanCheckIn below can depend
      // on.
      if (!this.IsReportCheckedOut(entity))
      {
        string exceptionMessage = string.Format(CultureInfo.CurrentCulture, CatalogStrings.WriteFailedNotCheckedOutExceptionMsg, "report", entity.Name);
        return new CatalogReportCheckoutException(entity, exceptionMessage);
      }

      // If report IS checked out, but not by this user (i.e. CanCheckIn == false), then that's the reason for the update failure.
      if (this.IsReportCheckedOut(entity) && !entity.CanCheckIn)
      {
        string exceptionMessage = string.Format(CultureInfo.CurrentCulture, CatalogStrings.WriteFailedCheckedOutByOtherUserExceptionMsg, "report", entity.Name);
        return new CatalogReportCheckoutException(entity, exceptionMessage);
      }

      return CreateConcurrencyException("report", entity.Name);
    }

    /// <summary>
    ///   Reads a catalog report entity from the current data record.
    /// </summary>
    /// <param name="reader">The reader.</param>
    /// <returns>
    ///   The catalog report entity.
    /// </returns>
    private CatalogReportEntity ReadReportEntity(IDataRecord reader)
    {
      var values = CatalogReportValues.EstimateDBRead(reader);
      // Instance is taken from the connection, not the row, so every report read carries this
      // repository's instance name.
      values.Instance = this.ConnectionInfo.InstanceConnectionInfo.Name;
      return new CatalogReportEntity(values, EntityState.Unchanged);
    }

    /// <summary>
    /// Sets the entity's login name to match the value provided by the service.
    /// </summary>
    /// <param name="entity">The entity.</param>
    private void SetLoginName(CatalogReportEntity entity)
    {
      if (entity != null)
      {
        entity.LoginName = this.GetLoginName();
      }
    }

    /// <summary>
    /// Sets the login name to match the value provided by the service.
    /// </summary>
    /// <param name="entities">The entities.</param>
    private void SetLoginName(IEnumerable<CatalogReportEntity> entities)
    {
      foreach (var entity in entities)
      {
        this.SetLoginName(entity);
      }
    }
  }
}
