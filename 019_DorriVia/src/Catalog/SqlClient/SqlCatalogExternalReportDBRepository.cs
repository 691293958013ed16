/*
 * Catalog entities for external report database configurations are built by joining configurations
 * from ReportingService with branch associations read from a stored procedure. Associations are
 * loaded into a dictionary keyed by each configuration's integer ID, and every configuration
 * becomes one entity whose public Id is its UniqueId. A configuration with no association still
 * produces an entity, with a null parent branch and association ID. UpdateBranch writes the
 * association and then reloads the entity through Refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using DorriVia.Catalog.EntityValues;
using DorriVia.Data;
using DorriVia.Data.SqlClient;
using DorriVia.Resources;
using Sage.Linq;

namespace DorriVia.Catalog.SqlClient
{
   internal sealed class SqlCatalogExternalReportDBRepository : CatalogRepositoryBase<CatalogExternalReportDBEntity>
   {
      public SqlCatalogExternalReportDBRepository(EstimateDBConnectionInfo connectionInfo) : base(connectionInfo)
      {
      }

      public override IEnumerable<CatalogExternalReportDBEntity> All()
      {
         // Associations are read once before the loop, so each configuration is matched by a
         // dictionary lookup instead of its own query.
         IDictionary<int, BranchConfigurationAssociation> configurationAssociations = ReadBranchConfigurationAssociations();

         CatalogExternalReportDBEntityCollection results = new CatalogExternalReportDBEntityCollection();
         foreach (ExternalReportDBConfigurationEntity configurationEntity in ReportingService.ReadExternalReportDBConfigurations(ConnectionInfo))
         {
            results.Add(CreateCatalogEntity(configurationEntity, configurationAssociations));
         }

         return results; 
      }

      public override void Refresh(CatalogExternalReportDBEntity entity)
      {
         if (entity == null)
         {
            throw new ArgumentNullException("entity");
         }

         // Get the latest entity to refresh from.
         CatalogExternalReportDBEntity latestEntity = SelectById(entity.Id);
         if (latestEntity == null)
         {
            // The entity's Id string stands in for a name in the message.
            throw CreateRecordDeletedException(CatalogStrings.ExternalReportDBBranchTypeName, entity.Id.ToString());
         }

         entity.CurrentValues = latestEntity.CurrentValues;
         entity.SetStateUnchanged();
      }

      public CatalogExternalReportDBEntity SelectById(Guid id)
      {
         ExternalReportDBConfigurationEntity configurationEntity = ReportingService.ReadExternalReportDBConfigurationByUniqueId(ConnectionInfo, id);
         if (configurationEntity == null)
         {
            // Returning early skips the association query when the configuration does not exist.
            return null;
         }

         IDictionary<int, BranchConfigurationAssociation> configurationAssociations = ReadBranchConfigurationAssociations();

         return CreateCatalogEntity(configurationEntity, configurationAssociations);
      }

      public void UpdateBranch(CatalogExternalReportDBEntity entity)
      {
         CheckParentBranch(entity);

         IEnumerable<DbParameter> parameters = CatalogExternalReportDBValues.BranchUpdateParameters(entity);
         // After this write, Refresh reloads both the configuration and its association, and it
         // throws a record-deleted exception if the configuration is gone.
         CreateCrudHelper().ExecuteNonReaderStoredProcedure("[Security].[Branch_ExternalReportDBConfiguration_UPDATE_SHARED]", parameters);

         Refresh(entity);
      }

      private static BranchConfigurationAssociation ReadBranchConfigurationAssociation(IDataRecord reader)
      {
         // Columns are read by position: 0 is the association ID, 3 the parent branch, and 4 the
         // configuration ID, while columns 1 and 2 are not read, so reordering the procedure's
         // result columns breaks this mapping.
         return new BranchConfigurationAssociation(reader.GetGuid(0), reader.GetGuid(3), reader.GetInt32(4));
      }

      private static CatalogExternalReportDBEntity CreateCatalogEntity(ExternalReportDBConfigurationEntity configurationEntity, IDictionary<int, BranchConfigurationAssociation> associations)
      {
         // When no association exists, association stays null, and both nullable IDs below become
         // null.
         associations.TryGetValue(configurationEntity.Id, out BranchConfigurationAssociation association);

         // Id and GlobalRowIdentifier are both the configuration's UniqueId, and its integer Id is
         // used only for the association lookup.
         return new CatalogExternalReportDBEntity
         {
            Id = configurationEntity.UniqueId,
            GlobalRowIdentifier = configurationEntity.UniqueId,
            BranchExternalReportDBAssociationId = association?.AssociationId,
            ParentBranchId = association?.ParentBranchId,
            ConfigurationEntity = configurationEntity,
            EntityState = EntityState.Unchanged
         };
      }

      private IDictionary<int, BranchConfigurationAssociation> ReadBranchConfigurationAssociations()
      {
         SqlCrudHelper crudHelper = CreateCrudHelper();

         var results = new List<BranchConfigurationAssociation>();
         crudHelper.ReadMultipleFromStoredProcedure("[Security].[Branch_ExternalReportDBConfiguration_SELECT]", null, 
            results, ReadBranchConfigurationAssociation);

         // The key is the integer configuration ID that CreateCatalogEntity looks up.
         return results.ToDictionarySetCapacity(b => b.ConfigurationId);
      }

      /// <summary>
      /// Each instance holds one row of the association procedure and cannot be changed after it is
      /// built.
      /// </summary>
      private sealed class BranchConfigurationAssociation
      {
         internal BranchConfigurationAssociation(Guid associationId, Guid parentBranchId, int configurationId)
         {
            AssociationId = associationId;
            ParentBranchId = parentBranchId;
            ConfigurationId = configurationId;
         }

         internal Guid AssociationId { get; }

         internal Guid ParentBranchId { get; }

         internal int ConfigurationId { get; }
      }
   }
}
