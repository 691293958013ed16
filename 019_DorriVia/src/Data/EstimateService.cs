using DorriVia.Report;
using Sage.Platform.EventLogging;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using DorriVia.Algorithms;
using DorriVia.Licensing;
using DorriVia.Report.Diagnostics;
using DorriVia.Resources;
namespace DorriVia.Data
{
  using System.Globalization;


  /// <summary>
  ///   Service interface for Estimate.  Provides access to the Estimate engine.  This allows reading
  ///   and writing data as described by the <see cref = "Entity">Entities</see> defined by the estimating engine.
  /// </summary>
  /// <remarks>
  ///   <para>This service is obtained by calling one of the <c>CreateEstimate</c>
  ///   methods on the <see cref = "Sage.Platform.Application.IApplication">IApplication</see>
  ///   interface.</para>
  ///   <para>This is just partial data access.  To access the complete amount of
  ///   data available from the estimating engine, the caller will need to use
  ///   some of the methods on this class as well as the <see
  ///     cref = "EstimateDBService" /> 
  ///   to get the complete picture of the domain model.</para>
  ///   <para>This class has a certain number of limitations.  First, it only works
  ///   with the Access version of the data.  Second, the consumer is expected to
  ///   call CreateEstimate and CloseEstimate in each of their calls
  ///   It is the consumers responsibility to consume read only for reads and
  ///   read write for writes.</para>
  /// </remarks>
  public sealed class EstimateService : EstimateServiceBase
  {
    /// <summary>
    ///   Construct the service interface from connection info.
    /// </summary>
    /// <param name = "connectionInfo">used to create the underlying data service.</param>
    public EstimateService(EstimateConnectionInfo connectionInfo)
      : base(connectionInfo)
    {
    }

    /// <summary>
    ///   The connection info that was passed to the constructor of this class.
    /// </summary>
    internal EstimateConnectionInfo ConnectionInfo
    {
      // The constructor hands the base an EstimateConnectionInfo, and this cast relies on that.
      get { return (EstimateConnectionInfo)base.ConnectionInfo; }
    }

    /// <summary>
    ///   Read the Legacy build info for the currently open estimate.
    /// </summary>
    /// <returns>the values of the legacy BuildInfo for the open estimate</returns>
    public BuildInfoEntity ReadBuildInfo()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadBuildInfo();
        });
    }

    /// <summary>
    ///   Reads the fields at the bottom of the builtin city cost index screen.
    /// </summary>
    /// <returns>
    ///   <see cref = "CityCostIndexEntity">CityCostIndexEntity</see>.  Will be null
    ///   if the database type is Using Cost Books
    /// </returns>
    public CityCostIndexEntity ReadCityCostIndex()
    {
      // This uses the city cost index strategy rather than the estimate strategy, so it builds its
      // own factory and cache the way UseStrategy does.
      EntityReadCacheSet readCache = GetNonNullReadCache();
      using (var serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
      {
        CityCostIndexEntityCollection entityCollection = serviceStrategyFactory.CreateCityCostIndexServiceStrategy(
          ConnectionInfo,
          ReadOptions,
          readCache).
          ReadCityCostIndexes();
        // Only the first index is returned. An empty collection gives null, and any further
        // entries are ignored.
        return (entityCollection.Count > 0) ? entityCollection[0] : null;
      }
    }

    /// <summary>
    ///   Read the values for the built in cover page.
    /// </summary>
    /// <returns>The values for the cover page.</returns>
    public CoverPageInfoEntity ReadCoverPageInfo()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadCoverPageInfo();
        });
    }

    /// <summary>
    ///   Read the crew info.
    /// </summary>
    /// <returns>The crew info.</returns>
    public CrewInfoEntity ReadCrewInfo()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadCrewInfo();
        });
    }

    /// <summary>
    ///   Read the global settings for the estimate.
    /// </summary>
    /// <returns>The values for the estimate general settings.</returns>
    public GeneralSettingsInfoEntity ReadGeneralSettingsInfo()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadGeneralSettingsInfo();
        });
    }

    /// <summary>
    ///   Read the estimate project info.  This is the data for the bottom
    ///   of the main estimate screen.
    /// </summary>
    /// <returns>The legacy project info data.</returns>
    public ProjectInfoEntity ReadProjectInfo()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadProjectInfo();
        });
    }

    /// <summary>
    ///   Read the Totals info entity.
    /// </summary>
    /// <returns>The totals info entity.</returns>
    public TotalsInfoEntity ReadTotalsInfo()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadTotalsInfo();
        });
    }

    /// <summary>
    ///   Read various user field for the grid.
    /// </summary>
    /// <returns>A set of strings containing the user field names for the estimate.</returns>
    public UserFieldNamesEntity ReadUserFieldNames()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadUserFieldNames();
        });
    }

    /// <summary>
    /// A read all operation that will load <see cref="SpreadsheetSequenceEntityCollection">
    /// SpreadsheetSequenceEntityCollection</see>.
    /// </summary>
    /// <returns><see cref="SpreadsheetSequenceEntityCollection">SpreadsheetSequenceEntityCollection</see></returns>
    public SpreadsheetSequenceEntityCollection ReadSpreadsheetSequences()
    {
      return UseStrategy(strategy => strategy.ReadSpreadsheetSequences());
    }

    /// <summary>
    /// A read all operation that will load the <see cref="NamedNoteEntityCollection">
    /// NamedNoteEntityCollection</see>.
    /// </summary>
    /// <returns>The NamedNote entities.</returns>
    public NamedNoteEntityCollection ReadNamedNotes()
    {
      return UseStrategy(strategy => strategy.ReadNamedNotes());
    }

    /// <summary>
    ///   Read all the models.
    /// </summary>
    /// <returns>A subset of the total models containing only the name, ID if the database</returns>
    public EstimateModelEntityCollection ReadModels()
    {
      return UseModelStrategy(
        strategy =>
        {
          return strategy.ReadEstimateModels();
        });
    }

    /// <summary>
    ///   Read a model or models by name.
    /// </summary>
    /// <param name = "modelName">If specified, will only read models with the given name.
    ///   Otherwise, reads all models.</param>
    /// <returns>A subset of the total models containing only the name, ID if the database is an access database</returns>
    public EstimateModelEntityCollection ReadModels(string modelName)
    {
      return UseModelStrategy(
        strategy =>
        {
          return strategy.ReadEstimateModelsByName(modelName);
        });
    }

    /// <summary>
    /// Read all models that don't have any assemblies or items.
    /// </summary>
    /// <returns>Matching models.</returns>
    public EstimateModelEntityCollection ReadModelsWithNoAssembliesOrItems()
    {
      return UseModelStrategy(strategy => strategy.ReadEstimateModelsWithNoAssembliesOrItems());
    }

    /// <summary>
    /// Reads all model attachments.
    /// </summary>
    /// <returns>The model attachments.</returns>
    public ModelAttachmentEntityCollection ReadModelAttachments()
    {
      return UseModelStrategy(strategy => strategy.ReadModelAttachments());
    }
    
    /// <summary>
    /// Reads the count of model attachments.
    /// </summary>
    /// <returns>The model attachment count.</returns>
    public int ReadModelAttachmentCount()
    {
      return UseModelStrategy(strategy => strategy.ReadModelAttachmentCount());
    }

    /// <summary>
    /// Deletes the model and model data specified.
    /// </summary>
    /// <param name="models">Models to delete.</param>
    public void DeleteModelsAndModelOnlyData(IEnumerable<EstimateModelEntity> models)
    {
      UseModelStrategy(
        strategy =>
          {
            strategy.DeleteModelsAndModelOnlyData(models);
            // UseModelStrategy only has a Func form, so the 0 is a placeholder that is thrown
            // away.
            return 0;
          });
    }

    /// <summary>
    ///   Read the legacy header entities (#1-4) for the currently open estimate.
    /// </summary>
    /// <returns>The header entities</returns>
    public EstimateHeaderEntities ReadHeaderEntities()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadHeaderEntities();
        });
    }

    /// <summary>
    ///   Read the legacy entities (#1-23) for the currently open estimate.
    /// </summary>
    /// <returns>The legacy entities</returns>
    public EstimateEntities ReadEntities()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadEntities();
        });
    }

    /// <summary>
    ///   Write the legacy header entities (#1-4).
    /// </summary>
    /// <param name = "headerEntities">The header entities</param>
    public void WriteEntities(EstimateHeaderEntities headerEntities)
    {
      // Rejected here so the error names this parameter rather than one inside
      // WriteEntityContainer.
      if (headerEntities == null)
      {
        throw new ArgumentNullException("headerEntities");
      }

      WriteEntityContainer(headerEntities);
    }

    /// <summary>
    ///   Write the legacy entities (#1-23).
    /// </summary>
    /// <param name = "entities">The legacy entities</param>
    public void WriteEntities(EstimateEntities entities)
    {
      if (entities == null)
      {
        throw new ArgumentNullException("entities");
      }

      WriteEntityContainer(entities);
    }

    /// <summary>
    ///   Copies the estimate referred to by this object to a new estimate with the specified name.
    /// </summary>
    /// <param name = "newEstimateName">
    ///   The new estimate name.  This name should be valid as a file name on the file
    ///   system and must be unique within the Estimates folder under the data directory.
    /// </param>
    /// <param name = "copyMode">
    ///   Indicates whether costs, prices or both should be
    ///   included in the new estimate.  If both are copied, one will be designated as
    ///   the primary (for re-calculation, and add-ons).  See remarks.
    /// </param>
    /// <returns>The connection info for the copied estimate.</returns>
    /// <remarks>
    ///   <para>If you open an estimate and call Recalculate, it will calculate the estimate.
    ///   Re-calculation is not automatic on an open, or at appropriate times.  Call this method once you have created
    ///   all of your item and assembly details and/or performed modifications to the estimate.</para>
    /// </remarks>
    public EstimateConnectionInfo CopyEstimate(string newEstimateName, EstimateCopyMode copyMode)
    {
      // View/edit rights are not copied unless a caller picks the three-argument overload.
      return CopyEstimate(newEstimateName, copyMode, EstimateCopyViewEditRightsMode.DoNotCopy);
    }

    /// <summary>
    ///   Copies the estimate referred to by this object to a new estimate with the specified name.
    /// </summary>
    /// <param name = "newEstimateName">
    ///   The new estimate name.  This name should be valid as a file name on the file
    ///   system and must be unique within the Estimates folder under the data directory.
    /// </param>
    /// <param name = "copyMode">
    ///   Indicates whether costs, prices or both should be
    ///   included in the new estimate.  If both are copied, one will be designated as
    ///   the primary (for re-calculation, and add-ons).  See remarks.
    /// </param>
    /// <param name = "copyViewEditRights">Indicates whether or not to copy view/edit rights.</param>
    /// <returns>The connection info for the copied estimate.</returns>
    /// <remarks>
    ///   <para>If you open an estimate and call Recalculate, it will calculate the estimate.
    ///   Re-calculation is not automatic on an open, or at appropriate times.  Call this method once you have created
    ///   all of your item and assembly details and/or performed modifications to the estimate.</para>
    /// </remarks>
    public EstimateConnectionInfo CopyEstimate(string newEstimateName, EstimateCopyMode copyMode, EstimateCopyViewEditRightsMode copyViewEditRights)
    {
      
      // Checked before the name goes into the copy info, because the EstimateCopyInfo overload
      // passes NewEstimateName on unchecked.
      if (newEstimateName == null)
      {
        throw new ArgumentNullException("newEstimateName");
      }
      
      // Transition to new interfaces and classes for data (must be done before below Use Strategy method).
      EstimateCopyInfo copyInfo = new EstimateCopyInfo { NewEstimateName = newEstimateName, CopyMode = copyMode, CopyViewEditRights = copyViewEditRights };
      // Branch, visibility, read-only and audit settings stay at the EstimateCopyInfo defaults.
      return CopyEstimate(copyInfo);
    }

    /// <summary>
    ///   Copies the estimate referred to by this object to a new estimate with the specified name.
    /// </summary>
    /// <param name = "copyInfo">Information to copy, includes new estimate name and copy mode.</param>
    /// <returns>The connection info for the copied estimate.</returns>
    /// <remarks>
    ///   <para>If you open an estimate and call Recalculate, it will calculate the estimate.
    ///   Re-calculation is not automatic on an open, or at appropriate times.  Call this method once you have created
    ///   all of your item and assembly details and/or performed modifications to the estimate.</para>
    /// </remarks>
    public EstimateConnectionInfo CopyEstimate(EstimateCopyInfo copyInfo)
    {
      if (copyInfo == null)
      {
        throw new ArgumentNullException("copyInfo");
      }

      // If a branch entity is pending commit then commit it first so it will be used in the SPROC call below
      // The SPROC will also create a branch entity by default, which is why we have to pass in visibility.
      EstimateDBService.WriteBranchEntityIfPendingWrite(this.ConnectionInfo.DBConnectionInfo, copyInfo.BranchEntity);
      // Only NotVisible hides the copy; every other visibility value leaves it visible to the
      // user.
      var hideFromUser = copyInfo.Visibility == EstimateVisibility.NotVisible;
      
      // The copy runs through the source estimate's strategy. This service stays bound to the
      // source, and the returned info describes the new estimate.
      return UseStrategy(
        strategy =>
        {
          return strategy.CopyEstimate(
            copyInfo.NewEstimateName,
            copyInfo.CopyMode,
            copyInfo.CopyViewEditRights,
            hideFromUser,
            copyInfo.IsReadOnly,
            copyInfo.BranchId,
            copyInfo.SkipAutoAddToExternalReportConfigurations,
            copyInfo.CopyAudits);
        });
    }

    /// <summary>
    ///   Renames the Estimate.
    /// </summary>
    /// <param name = "newEstimateName">The new name of the estimate (without a path). </param>
    public void RenameEstimate(string newEstimateName)
    {
      // The public path always passes false, so the lock check is never skipped here.
      RenameEstimateInternal(newEstimateName, false);
    }

    /// <summary>
    ///   Assigns the given branch to the open estimate, writing the branch first if it is pending.
    /// </summary>
    /// <param name = "branchEntity">The branch to assign.</param>
    public void WriteEstimateBranch(BranchEntity branchEntity)
    {
      // The pending branch is written before its key is taken, so the estimate is never assigned
      // to a branch that has not been stored.
      EstimateDBService.WriteBranchEntityIfPendingWrite(this.ConnectionInfo.DBConnectionInfo, branchEntity);
      Guid branchId = BranchEntity.GetKey(branchEntity);

      UseStrategy(
        strategy =>
        {
          strategy.WriteEstimateBranch(branchId);
        });
    }

    /// <summary>
    ///   Recalculates the open estimate.
    /// </summary>
    /// <remarks>
    ///   This method will recalculate without triggering the Outline Change trigger.
    /// </remarks>
    public void Recalculate()
    {
      UseStrategy(
        strategy =>
        {
          strategy.Recalculate();
        });
    }

    /// <summary>
    ///   Write the specified <see cref = "CityCostIndexEntity" />.  This will replace whatever
    ///   city cost index the legacy estimate had.  To write a custom (user defined) index set Status to UserDefinedIndex
    ///   and include the details.
    /// </summary>
    /// <param name = "entity">The <see cref = "CityCostIndexEntity">CityCostIndexEntity</see> to write.
    ///   If null, will be converted to an index with ID = 0 (default)</param>
    /// <remarks>
    /// To apply the City Cost Index to the estimate <see cref="ApplyCityCostIndex">click here to 
    ///  see all details</see>.
    /// </remarks>
    public void ReplaceCityCostIndex(CityCostIndexEntity entity)
    {
      var cityCostIndexService = new CityCostIndexService(this.ConnectionInfo);

      // Delete the existing indices.
      CityCostIndexEntityCollection existingEntities = cityCostIndexService.ReadCityCostIndexes();
      foreach (CityCostIndexEntity existingEntity in existingEntities)
      {
        // Existing indexes are only marked for deletion here. Nothing is removed until a
        // WriteEntities call below.
        existingEntity.EntityState = EntityState.DeletePending;
      }

      // If there is no index to set, just delete and we're done.
      if (entity == null)
      {
        // With no new index, only the deletions are written and the estimate is left without an
        // index.
        cityCostIndexService.WriteEntities(existingEntities);
        return;
      }

      // The source index must come from a standard database. If it doesn't, the throw happens
      // before any write, so the existing indexes stay in place.
      var opensConnectionInfo = entity.ConnectionInfo as StandardDBConnectionInfo;
      if (opensConnectionInfo == null)
      {
        throw new ArgumentException(Strings.CityCostIndexNotFromStandardDBOrNullErrorMsg, "entity");
      }

      // This factory is built on the source index's connection, not the estimate's, because the
      // reads below come from the source database.
      using (var serviceStrategyFactory = entity.ConnectionInfo.CreateServiceStrategyFactory())
      {
        EntityReadOptions readOptions = new EntityReadOptions { ReadWithAll = true };
        // Related entities such as the details are loaded with ReadWithAll first so that the deep
        // copy carries them.
        Entity.ReadRelatedEntities(serviceStrategyFactory, new[] { entity }, readOptions);
        // One copy cache is used for the whole index copy, so an entity reached by several
        // references is copied once.
        var copyCache = new Dictionary<Type, IDictionary<Entity, Entity>>();
        CityCostIndexEntity cityCostIndex = Entity.DeepCopy(entity, copyCache);
        // The copy is always stored as UserDefinedMeans, whatever status the source index had.
        cityCostIndex.Status = CityCostIndexStatus.UserDefinedMeans;

        // Pull the phase definitions from opens.
        IList<PhaseEntity> phasesToCopy = GetPhasesToCopy(serviceStrategyFactory, entity);

        // Resolve the phases and their WBS definitions to legacy.
        StandardDBLinkEntity standardDBLink = this.ReadStandardDBLink(serviceStrategyFactory, opensConnectionInfo);
        // The copied phases are resolved against the estimate's database through the standard DB
        // link, so their codes and WBS data match what the estimate holds.
        var entityResolver = new EntityResolver(this.ConnectionInfo, opensConnectionInfo, standardDBLink, null);
        entityResolver.ResolveEntities(serviceStrategyFactory, phasesToCopy);

        // Write out the (soon to be) copies.
        var entitiesToWrite = new List<Entity> { cityCostIndex };
        // The new index, its phases and the old indexes marked for deletion all go to a single
        // WriteEntities call.
        entitiesToWrite.AddRange(phasesToCopy);
        entitiesToWrite.AddRange(existingEntities);
        cityCostIndexService.WriteEntities(entitiesToWrite);
      }
    }

    /// <summary>
    ///   Applies the current city cost index to the open estimate.
    /// </summary>
    /// <remarks>
    ///   <para>The city cost index is applied by re-calculating the estimate.  The Re-Calculation that is occurring is not optional.</para>
    ///   <para>If calculation is required for the estimate (assembly curves or any change requires it, then
    ///   it will re-calculate first, then apply the cost index and <b>then</b> re-calculate again.</para>
    ///   <para>Changes applied to the database directly using <see cref="EstimateDBService"></see> will be reflected the next time the estimate is opened.</para>
    /// </remarks>
    public void ApplyCityCostIndex()
    {
      // A null totals entity counts as not needing recalculation.
      bool requiresCalculation = ReadTotalsInfoStoredOnly()?.RequiresRecalculation == true;
      if (requiresCalculation)
      {
        // Must do the Recalculate first:  Recalculate will check for City Cost Index, and switch it back to none
        // and Recalculate again - this is slightly inefficient, but we can't Recalculate *after* we set the Cost Index.
        Recalculate();
      }

      using (var serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
      {
        // The factory is disposed as soon as the cost index is set.
        EstimateDBService.SetCostIndex(serviceStrategyFactory, ConnectionInfo);
      }
      // We don't have to recalculate after, because the global settings are read when the estimate is opened.
    }

    /// <summary>
    /// Sets the totals page template to use on next open of open estimate.  This name is used to perform a lookup on the 
    /// totals page template table for the TotalsPageTemplateName string found in .mde files in your <see cref="Paths.EstimateReportsDirectory"/>
    /// setting from configuration.  During the open the following logic is set:
    /// 1) If there is a template name match:  Use it.
    /// 2) If there is no match, and there is a default template, use the default.
    /// 3) Finally, use the zero item from the table.
    /// </summary>
    /// <param name="totalsPageTemplateName">The totals page template name to use on next estimate open.  
    /// Further steps are taken on open to inspect this variable.</param>
    public void SetTotalsPageTemplateOnNextOpen(string totalsPageTemplateName)
    {
      // Get the Totals Page Template name.
      GeneralSettingsInfoEntity generalSettings = ReadGeneralSettingsInfo();
      generalSettings.TotalsPageTemplateOverridden = true;
      // Null is stored as an empty string so the override field never holds null. The override
      // only takes effect on the next open.
      generalSettings.TotalsPageTemplateNameOverride = totalsPageTemplateName ?? string.Empty;
      WriteEntity(generalSettings);
    }

    /// <summary>
    /// Writes the staged Estimate report data for any External Report Database Configurations that have Auto Generate enabled.
    /// </summary>
    public void WriteStagedEstimateReportDataForAutoGenerateExternalReportDatabases()
    {
      // The public entry point has no native estimate handle, so IntPtr.Zero goes to the internal
      // overload.
      this.WriteStagedEstimateReportDataForAutoGenerateExternalReportDatabasesInternal(IntPtr.Zero);
    }

    /// <summary>
    /// Each of these load failures is wrapped in NativeEstimatingEngineException with the same
    /// message, keeping the cause as the inner exception. Any other exception propagates unchanged.
    /// </summary>
    internal static IEstimateProxy BuildEstimateProxy()
    {
      try
      {
        return NativeObjectHelper.CreateBusinessObjectInstance<IEstimateProxy>(
          "Sage.EstSqlBusinessObjects.EstimateProxy");
      }
      catch (MissingMethodException e)
      {
        throw new NativeEstimatingEngineException(EstBusinessObjectsStrings.LoadNativeAssemblyErrorMsg, e);
      }
      catch (FileNotFoundException e)
      {
        throw new NativeEstimatingEngineException(EstBusinessObjectsStrings.LoadNativeAssemblyErrorMsg, e);
      }
      catch (FileLoadException e)
      {
        throw new NativeEstimatingEngineException(EstBusinessObjectsStrings.LoadNativeAssemblyErrorMsg, e);
      }
      catch (BadImageFormatException e)
      {
        throw new NativeEstimatingEngineException(EstBusinessObjectsStrings.LoadNativeAssemblyErrorMsg, e);
      }
      catch (TypeLoadException e)
      {
        throw new NativeEstimatingEngineException(EstBusinessObjectsStrings.LoadNativeAssemblyErrorMsg, e);
      }
    }

    internal void WriteStagedEstimateReportDataForAutoGenerateExternalReportDatabasesInternal(IntPtr estimatePtr)
    {
      // One set, seeded with this estimate's Id, is shared by every GenerateData call below.
      var reports = new HashSet<Guid> { this.ConnectionInfo.Id };
      // Only configurations flagged AutoGenerateOnEstimateCloseSave are used, and they are
      // materialized before any generation runs. When none are flagged, nothing is generated.
      var autoGenerateReports = ReportingService.ReadExternalReportDBConfigurations(this.ConnectionInfo.DBConnectionInfo).Where(c => c.AutoGenerateOnEstimateCloseSave).ToList();
      // Any error-level log becomes an exception, so the first failing configuration stops the
      // rest.
      var logHelper = new ThrowExceptionExternalReportDBLogHelper();

      foreach (var report in autoGenerateReports)
      {
        EstimateDataGenerator.GenerateData(estimatePtr, logHelper, report, reports, true);
      }
    }

    /// <summary>
    /// A log helper that turns errors into exceptions. Messages of any other type are dropped, and
    /// forceWrite is ignored.
    /// </summary>
    private sealed class ThrowExceptionExternalReportDBLogHelper : ExternalReportDBLogHelper
    {
      public override void Log(EventLogMessageType messageType, bool forceWrite, string format, params object[] args)
      {
        if (messageType != EventLogMessageType.ErrorInfo) return;
        // string.Format throws FormatException if format and args don't match, and that replaces
        // the staging error.
        throw new ReportStagingException(string.Format(CultureInfo.CurrentCulture, format, args));
      }
    }

    internal EstimateAddonEntityCollection ReadAddons()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadAddons();
        });
    }

    internal EstimateAddonEntity ReadAddonByNumber(int number)
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadAddonByNumber(number);
        });
    }

    internal EstimateAddonBasisEntityCollection ReadAddonBases()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadAddonBases();
        });
    }

    internal BidGroupEntityCollection ReadBidGroups()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadBidGroups();
        });
    }

    internal FormattedFieldEntityCollection ReadFormattedFields()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadFormattedFields();
        });
    }

    internal OverlineEntityCollection ReadOverlines()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadOverlines();
        });
    }

    internal SelfPerformEntityCollection ReadSelfPerforms()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadSelfPerforms();
        });
    }

    internal CurrencyConversionEntityCollection ReadCurrencyConversions()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadCurrencyConversions();
        });
    }
    /// <summary>
    ///   Read all the image data for the current estimate.
    /// </summary>
    /// <returns>
    ///   <see cref = "ImageDataEntity">Image Data Entity Collection</see> containing 0 or more image records.
    /// </returns>
    internal ImageDataEntityCollection ReadImageData()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadImageData();
        });
    }

    internal EstimateModelEntity ReadModelById(int modelId)
    {
      return UseModelStrategy(
        strategy =>
        {
          // A model of another entity type makes the cast throw InvalidCastException. A null
          // result passes through as null.
          return (EstimateModelEntity)strategy.ReadModelById(modelId);
        });
    }

    internal NextItemSequenceNumberEntity ReadNextItemSequenceNumber()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadNextItemSequenceNumber();
        });
    }

    /// <summary>
    /// Obtains one <see cref="SpreadsheetSequenceEntity">SpreadsheetSequenceEntity</see> given a spreadsheetSequenceId
    /// </summary>
    /// <param name="spreadsheetSequenceId">The spreadsheet sequence to obtain</param>
    /// <returns>A <see cref="SpreadsheetSequenceEntity">SpreadsheetSequenceEntity</see> or null if not found</returns>
    internal SpreadsheetSequenceEntity ReadSpreadsheetSequence(int spreadsheetSequenceId)
    {
      return UseStrategy(strategy => strategy.ReadSpreadsheetSequenceId(spreadsheetSequenceId));
    }

   /// <summary>
   ///   Read the stored only totals (same as <see cref = "ReadTotalsInfo">ReadTotalsInfo</see> but generates one totals
   ///   report instead of 2
   ///   report instances.
   /// </summary>
   /// <returns><see cref = "TotalsInfoEntity">Totals stored only</see> data</returns>
   /// <remarks>Because this method doesn't have to instantiate two reports (one storeOnly = false and the other storeOnly = true) you
   /// could use this method to return the same data as ReadTotalsInfo with a performance improvement</remarks>
    internal TotalsInfoEntity ReadTotalsInfoStoredOnly()
    {
      return UseStrategy(
        strategy =>
        {
          return strategy.ReadTotalsInfoStoredOnly();
        });
    }

    /// <summary>
    ///   Renames the Estimate.
    /// </summary>
    /// <param name = "newEstimateName">The new name of the estimate (without a path). </param>
    /// <param name = "skipLockCheck">Performs the rename even if the estimate is locked.</param>
    internal void RenameEstimateInternal(string newEstimateName, bool skipLockCheck)
    {
      // When skipLockCheck is true the rename goes ahead even on a locked estimate, so only
      // internal callers can do that.
      UseStrategy(strategy => strategy.RenameEstimate(newEstimateName, skipLockCheck));
    }

    /// <summary>
    ///   Reads the given city cost index for links and phase sorting (not parent or child data) and populates the phases to be copied using only
    ///   the Start and End phase codes of the details as well as active summary report.
    /// </summary>
    /// <param name = "serviceStrategyFactory">If opening a new estimate, will contain the open estimate info.</param>
    /// <param name = "entity">Constrains the number of phases to copy from Opens to the start and end nodes in the detail list</param>
    /// <returns>The phases to copy, deep-copied.</returns>
    private static IList<PhaseEntity> GetPhasesToCopy(IServiceStrategyFactory serviceStrategyFactory, CityCostIndexEntity entity)
    {
      // Collect the codes. If there is no code, then there is no link in opens to copy.
      var codesToCopy = new HashSet<string>();
      // Empty or null codes are skipped, and the set removes codes shared by several details.
      foreach (CityCostIndexDetailEntity detail in entity.Details)
      {
        if (!string.IsNullOrEmpty(detail.StartPhaseCode))
        {
          codesToCopy.Add(detail.StartPhaseCode);
        }

        if (!string.IsNullOrEmpty(detail.EndPhaseCode))
        {
          codesToCopy.Add(detail.EndPhaseCode);
        }
      }

      // With no codes, no phases are read from the source database at all.
      if (codesToCopy.Count == 0)
      {
        // Nothing to do.
        return new List<PhaseEntity>();
      }

      // These are the default options that the Reader itself creates. We need them for the read cache set.
      var readOptions = new EntityReadOptions { ReadWithAll = true };
      // The cache is built on the index's own connection, so the phases come from the source
      // database and not from the estimate.
      var copyOutOfOpensReadCache = new EntityReadCacheSet(entity.ConnectionInfo, readOptions);

      PhaseEntityCollection phases = serviceStrategyFactory.CreatePhaseServiceStrategy(
        entity.ConnectionInfo,
        readOptions,
        copyOutOfOpensReadCache).ReadPhases();
      var phasesToCopy = new Dictionary<string, PhaseEntity>();
      var groups = new SortedDictionary<string, PhaseEntity>(StringComparer.Ordinal);
      foreach (PhaseEntity phase in phases)
      {
        // Collect the details.
        if (codesToCopy.Contains(phase.PhaseCode) && !phasesToCopy.ContainsKey(phase.PhaseCode))
        {
          phasesToCopy.Add(phase.PhaseCode, phase);
        }

        // Collect the groups.
        if (phase.IsGroup && !groups.ContainsKey(phase.PhaseCode))
        {
          // Groups are kept sorted by phase code in ordinal order, the order ComputeGroupEntity compares by.
          groups.Add(phase.PhaseCode, phase);
        }
      }

      // Collect the parents so legacy does not throw an error on the link.
      foreach (string code in phasesToCopy.Keys.ToList())
      {
        // The loop walks a ToList snapshot of the keys because it adds to phasesToCopy, and adding
        // while enumerating Keys would throw. Only one parent per detail code is added, since
        // parents added here are not in the snapshot.
        PhaseEntity group = EntityHelper.ComputeGroupEntity(code, groups);
        // The parent is skipped when it is already a detail code or was added for another code.
        if (group != null && !phasesToCopy.ContainsKey(group.PhaseCode))
        {
          phasesToCopy.Add(group.PhaseCode, group);
        }
      }

      var returnVal = new List<PhaseEntity>(phasesToCopy.Count);
      // The phases share one copy cache, so callers get copies rather than the entities held by
      // the read cache.
      var copyCache = new Dictionary<Type, IDictionary<Entity, Entity>>();
      foreach (PhaseEntity phase in phasesToCopy.Values)
      {
        returnVal.Add(Entity.DeepCopy(phase, copyCache));
      }

      return returnVal;
    }

    /// <summary>
    /// Reads the standard DB link from the <paramref name="standardDBConnectionInfo"/> connection.
    /// If the link could not be found we will use a default one to allow copying pending entities across databases.
    /// </summary>
    /// <param name="serviceStrategyFactory">The <see cref="IServiceStrategyFactory"/> to use.</param>
    /// <param name="standardDBConnectionInfo">The database to read the standard DB link entity from.</param>
    /// <returns>The entity or null if database id is missing.</returns>
    private StandardDBLinkEntity ReadStandardDBLink(IServiceStrategyFactory serviceStrategyFactory, StandardDBConnectionInfo standardDBConnectionInfo)
    {
      // Without a standard connection there is nothing to link, and null is returned.
      if (standardDBConnectionInfo == null)
      {
        return null;
      }

      var readOptions = new EntityReadOptions();
      // Fresh default options and a separate cache are used, independent of this service's
      // ReadOptions.
      var readCache = new EntityReadCacheSet(this.ConnectionInfo, readOptions);

      // Read the database Id from the source database and try to find the link.
      BuildInfoEntity buildInfoEntity = serviceStrategyFactory
        .CreateStandardDBServiceStrategy(standardDBConnectionInfo, readOptions, readCache)
        .ReadBuildInfo();
      // The link is looked up in the estimate's database using the source database's
      // GlobalDataSourceId.
      StandardDBLinkEntity standardDBLink = serviceStrategyFactory
        .CreateStandardDBLinkServiceStrategy(this.ConnectionInfo, readOptions, readCache)
        .ReadStandardDBLink(buildInfoEntity.GlobalDataSourceId);

      // If the link could not be found then the default DB link is assumed to be the same database.
      if (standardDBLink == null)
      {
        // The fallback pairs the source id with the source connection, so pending entities can
        // still be resolved when the estimate has no stored link.
        standardDBLink = new StandardDBLinkEntity(buildInfoEntity.GlobalDataSourceId, standardDBConnectionInfo);
      }

      return standardDBLink;
    }

    /// <summary>
    /// Each call gets its own factory, disposed when func returns. The strategy is only valid
    /// inside func and must not be kept for later use.
    /// </summary>
    private TResult UseStrategy<TResult>(Func<IEstimateServiceStrategy, TResult> func)
    {
      EntityReadCacheSet readCache = GetNonNullReadCache();
      using (var serviceStrategyFactory = ConnectionInfo.CreateServiceStrategyFactory())
      {
        IEstimateServiceStrategy strategy = serviceStrategyFactory.CreateEstimateServiceStrategy(ConnectionInfo, ReadOptions, readCache);
        return func(strategy);
      }
    }

    private void UseStrategy(Action<IEstimateServiceStrategy> action)
    {
      // Actions are routed through the Func overload with a placeholder result so that both share
      // one factory lifetime.
      UseStrategy(
        strategy =>
          {
            action(strategy);
            return 0;
          });
    }

    private TResult UseModelStrategy<TResult>(Func<IModelServiceStrategy, TResult> func)
    {
      // Same pattern as UseStrategy, but for the model strategy. The factory is again disposed
      // once func returns.
      using (var strategy = ConnectionInfo.CreateServiceStrategyFactory())
      {
        EntityReadCacheSet readCache = GetNonNullReadCache();
        IModelServiceStrategy serviceStrategy = strategy.CreateModelServiceStrategy(ConnectionInfo, ReadOptions, readCache);
        return func(serviceStrategy);
      }
    }
  }
}
