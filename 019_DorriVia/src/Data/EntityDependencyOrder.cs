/*
 * Holds one fixed list of entity types, built once from the literal below and exposed read-only
 * through the Order property. The list keeps exactly the sequence written in the source, so a
 * type's position is its only ordering information. Adding an entity type means inserting its
 * typeof at the chosen place among the others. The inner List is created inline and never stored
 * anywhere else, so only its read-only wrapper can reach it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace DorriVia.Data
{
    /// <summary>
    /// Static and internal, so the ordering is shared by the whole assembly and cannot be
    /// instantiated or reached from outside it.
    /// </summary>
    internal static class EntityDependencyOrder
    {
        /// <summary>
        /// Typed as IList so callers can index by position, but the ReadOnlyCollection wrapper
        /// makes IsReadOnly true, and Add, Remove, Clear, Insert or setting an index throw
        /// NotSupportedException. Lookups such as IndexOf compare Type references, so a type
        /// missing from the literal gives -1.
        /// </summary>
        internal static IList<Type> Order
        {
            // A get-only auto-property with an initializer is assigned once, when the class is
            // initialized. Every read then returns that same wrapper instance, with the same
            // element order.
            get;
        }
            = new ReadOnlyCollection<Type>(new List<Type>
                // Do not sort! (Assists with more succinct resulting diffs when new entities are added.)
                {
                    typeof(DeletedEstimateAuditEntity),

                    // StandardDB and Estimate database tables

                    // StandardDB database tables only
                    typeof(BranchEntity),

                    // Estimate database tables only
                    typeof(ExternalToolEntity),

                    typeof(EstimateSettingsGroupOrderEntity), typeof(StandardDBSettingsGroupOrderEntity),
                    typeof(EstimateRecommendedFieldEntity),
                    typeof(SecurityUserEntity), typeof(SecurityRoleEntity),
                    typeof(SecurityFeatureEntity),
                    typeof(SecurityRoleFeatureRelationEntity), typeof(SecurityRoleUserRelationEntity),
                    typeof(UnitConversionSystemEntity), typeof(UnitConversionEntity),
                    typeof(ReportLayoutEntity), typeof(ReportLayoutDetailEntity),
                    typeof(SpreadsheetLayoutEntity), typeof(SpreadsheetLayoutDetailEntity),
                    typeof(DefaultSpreadsheetLayoutEntity),
                    typeof(EstimateGridLayoutEntity), typeof(EstimateGridLayoutCurrentEntity),
                    typeof(SpreadsheetFilterEntity),
                    typeof(SecurityEstimateUserPermissionsEntity),
                    typeof(StandardDBDataImportLogEntity),
                    typeof(EstimateInfoEntity),
                    typeof(FormattedFieldEntity), typeof(FormattedFieldListItemEntity),

                    // External Reports Database
                    typeof(ExternalReportDBConfigurationEntity),
                    typeof(ExternalReportDBUserReadAccessEntity),
                    typeof(ExternalReportDBEstimateEntity),
                    typeof(ExternalReportDBErrorEntity),
                    // End External Reports Database

                    typeof(BuildInfoEntity),
                    typeof(AddressEntity), typeof(TradeEntity), typeof(RegionEntity),
                    typeof(CompanyEntity), typeof(PersonEntity), typeof(CompanyTradesEntity),
                    typeof(TradeCompaniesEntity),
                    typeof(ConstructInfoEntity),
                    typeof(CurrencyConversionEntity),
                    typeof(NamedNoteEntity),
                    typeof(SubcontractorEntity),
                    typeof(UnitEntity), typeof(AlternateStatusEntity), typeof(AlternateEntity),
                    typeof(ImageDataEntity),
                    typeof(LocationEntity),
                    typeof(XmlValueEntity),
                    typeof(StandardDBLinkEntity),
                    typeof(SubcategoryEntity),
                    typeof(CrewResourceEntity), typeof(CrewEntity),typeof(CityCostIndexEntity),
                    typeof(UserFieldNamesEntity),
                    typeof(TotalsInfoEntity),
                    typeof(SpreadsheetSequenceEntity),
                    typeof(StandardDBItemSequenceEntity),
                    typeof(ProjectInfoEntity),
                    typeof(GeneralSettingsInfoEntity),
                    typeof(CoverPageInfoEntity),
                    typeof(WbsValueEntity), typeof(WbsDefinitionEntity),
                    typeof(RateTableEntity), typeof(PhaseEntity),
                    typeof(EstimateAddonEntity), typeof(StandardDBAddonEntity),
                    typeof(AddonBondEntity), typeof(AddonBasisEntity),
                    typeof(TotalsPageTemplateEntity), typeof(TotalsPageTemplateDetailEntity),
                    typeof(CrewDetailEntity), typeof(CityCostIndexDetailEntity),
                    typeof(CrewInfoEntity),
                    typeof(RateTableDetailEntity), typeof(RateTableColumnHeadingEntity),
                    typeof(TakeoffAuditEntity),
                    typeof(EstimateAssemblyEntity), typeof(StandardDBAssemblyEntity),
                    typeof(VariableEntity), typeof(FormulaEntity), typeof(FormulaTableEntity),
                    typeof(MaterialClassEntity),
                    typeof(StandardDBItemEntity),
                    typeof(StandardDBModelEntity),
                    typeof(EstimateModelEntity), typeof(ModelFormulaEntity),
                    typeof(ModelImageEntity), typeof(ModelLineEntity), typeof(ModelFieldEntity),
                    typeof(ModelListItemEntity),
                    typeof(ModelVariableEntity), typeof(AssemblyDetailEntity), typeof(BidGroupEntity),
                    typeof(EstimateItemEntity),
                    typeof(ModelTakeoffPassEntity), typeof(ModelFieldValueEntity),
                    typeof(ModelVariablePassEntity), typeof(ModelVariableValueEntity),
                    typeof(SelfPerformEntity), typeof(SubcontractorBidEntity), typeof(BidGroupSelectionEntity),
                    typeof(ItemAttachmentEntity), typeof(AssemblyAttachmentEntity), typeof(ModelAttachmentEntity),
                    typeof(ItemTableEntity), typeof(ItemTableDetailEntity),
                    typeof(TakeoffAuditActionEntity), typeof(TakeoffAuditDimensionEntity),
                    typeof(TakeoffAuditItemEntity),
                    typeof(OverlineEntity),
                    typeof(NextItemSequenceNumberEntity)
                    // End StandardDB and Estimate database tables
                });
    }
}
