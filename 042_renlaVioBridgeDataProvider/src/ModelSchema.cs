/*
 * Builds every keyword map once, in static field initializers, when ModelSchema is first used.
 * Most maps come from Map, which reflects over a property enum, so a new enum member gets its
 * keyword without other edits. AssignmentHistoryKeywordArray is the only map listed by hand, so it
 * alone must be kept in step with its enum manually. The AssignmentHistoryCatalog constants let
 * readers switch on the ids of that catalog map.
 */
using System;
using System.Linq;
using renlaVio.Domain;

namespace renlaVio.Bridge.DataProvider
{
    /// <summary>
    /// Keyword maps of the stored models: each property-enum member paired with its own name as the
    /// keyword. The current arrays take the long names of renlaVio.Bridge.Core; the Old arrays take
    /// the short names that records of earlier versions carry, with the same ids, so a reader tries
    /// the current array first and the old one when it gives -1.
    /// </summary>
    public class ModelSchema
    {
        /// <summary>
        /// Static initializers run in textual order, but Map reads no static state, so the order of
        /// these fields does not matter.
        /// </summary>
        public static RKwdMap BridgeKeywordArray = Map<Core.BridgeProperty>();
        /// <summary>
        /// Unqualified enum names resolve in renlaVio.Bridge.DataProvider and give the short old
        /// keywords; the Core-qualified ones give the current long keywords.
        /// </summary>
        public static RKwdMap BridgeKeywordArrayOld = Map<BridgeProperty>();
        public static RKwdMap BridgeAssignmentKeywordArray = Map<Core.BridgeAssignmentProperty>();
        public static RKwdMap BridgeAssignmentKeywordArrayOld = Map<BridgeAssignmentProperty>();
        public static RKwdMap BridgeAssignmentEstItemKeywordArray = Map<Core.BridgeAssignmentEstItemProperty>();
        /// <summary>
        /// The old enum's name differs from the current one (BridgeAssignEstItemProperty against
        /// BridgeAssignmentEstItemProperty); only the member values must match.
        /// </summary>
        public static RKwdMap BridgeAssignmentEstItemKeywordArrayOld = Map<BridgeAssignEstItemProperty>();
        public static RKwdMap BridgeAssignmentPassKeywordArray = Map<Core.BridgeAssignmentPassProperty>();
        public static RKwdMap BridgeAssignmentPassKeywordArrayOld = Map<BridgeAssignPassProperty>();
        public static RKwdMap BridgeAssignmentResourceKeywordArray = Map<Core.BridgeAssignmentResourceProperty>();
        public static RKwdMap BridgeAssignmentResourceKeywordArrayOld = Map<BridgeAssignResourceProperty>();
        public static RKwdMap BridgeAssignmentTakeoffObjectKeywordArray = Map<Core.BridgeAssignmentTakeoffObjectProperty>();
        public static RKwdMap BridgeAssignmentTakeoffObjectKeywordArrayOld = Map<BridgeAssignTakeoffProperty>();
        public static RKwdMap BridgeEstimateKeywordArray = Map<Core.BridgeEstimateProperty>();
        public static RKwdMap BridgeEstimateKeywordArrayOld = Map<BridgeEstimateProperty>();
        public static RKwdMap BridgePreferenceKeywordArray = Map<Core.BridgePreferenceProperty>();
        public static RKwdMap BridgePreferenceKeywordArrayOld = Map<BridgePreferenceProperty>();
        public static RKwdMap BridgrenlaVioProjectKeywordArray = Map<Core.BridgrenlaVioProjectProperty>();
        public static RKwdMap BridgrenlaVioProjectKeywordArrayOld = Map<BridgrenlaVioProjectProperty>();
        public static RKwdMap VariableAssignmentKeywordArray = Map<Core.VariableAssignmentProperty>();
        public static RKwdMap VariableAssignmentKeywordArrayOld = Map<BridgeAssignVariableAssignProperty>();
        /// <summary>
        /// The old AssignmentHistory keywords come from AssignmentProperty; the current map for the
        /// same records is the hand-written AssignmentHistoryKeywordArray below.
        /// </summary>
        public static RKwdMap AssignmentHistoryKeywordArrayOld = Map<AssignmentProperty>();
        public static RKwdMap AssignmentHistoryCatalogKeywordArray = Map<Core.AssignmentHistoryCatalogProperty>();
        /// <summary>
        /// These six maps have no Old counterpart here.
        /// </summary>
        public static RKwdMap BridgeAssignmentHistoryKeywordArray = Map<Core.BridgeAssignmentHistoryProperty>();
        public static RKwdMap BridgeExportPreferenceKeywordArray = Map<Core.BridgeExportPreferenceProperty>();
        public static RKwdMap HistoryTkoKeywordArray = Map<Core.HistoryTkoProperty>();
        public static RKwdMap HistoryVariableKeywordArray = Map<Core.HistoryVariableProperty>();
        /// <summary>
        /// Ids follow the enum's explicit values, not positions: ColId gives 0 and Value gives 2,
        /// and there is no id 1.
        /// </summary>
        public static RKwdMap ItemDetailColumnPrefKeywordArray = Map<Core.ItemDetailColumnPrefProperty>();
        public static RKwdMap ItemDetailPrefKeywordArray = Map<Core.ItemDetailPrefProperty>();

        /// <summary>
        /// Written out because AssignmentHistoryProperty also carries upper-case names for the same
        /// values and Invalid, which are no keywords.
        /// </summary>
        public static RKwdMap AssignmentHistoryKeywordArray = new RKwdMap(new[] {
                    new RKwd((int)Core.AssignmentHistoryProperty.TakeoffSystemId, nameof(Core.AssignmentHistoryProperty.TakeoffSystemId)),
                    new RKwd((int)Core.AssignmentHistoryProperty.EstSystemId, nameof(Core.AssignmentHistoryProperty.EstSystemId)),
                    new RKwd((int)Core.AssignmentHistoryProperty.TakeoffObjectType, nameof(Core.AssignmentHistoryProperty.TakeoffObjectType)),
                    new RKwd((int)Core.AssignmentHistoryProperty.EstResourceId, nameof(Core.AssignmentHistoryProperty.EstResourceId)),
                    new RKwd((int)Core.AssignmentHistoryProperty.EstResourceType, nameof(Core.AssignmentHistoryProperty.EstResourceType)),
                    new RKwd((int)Core.AssignmentHistoryProperty.EstResourceDesc, nameof(Core.AssignmentHistoryProperty.EstResourceDesc)),
                    new RKwd((int)Core.AssignmentHistoryProperty.AssignList, nameof(Core.AssignmentHistoryProperty.AssignList)),
                    new RKwd((int)Core.AssignmentHistoryProperty.EstItemList, nameof(Core.AssignmentHistoryProperty.EstItemList)),
                    new RKwd((int)Core.AssignmentHistoryProperty.AssignmentHistoryType, nameof(Core.AssignmentHistoryProperty.AssignmentHistoryType)),
                    new RKwd((int)Core.AssignmentHistoryProperty.ItemHeaderDropInfo, nameof(Core.AssignmentHistoryProperty.ItemHeaderDropInfo)),
                    new RKwd((int)Core.AssignmentHistoryProperty.AssignmentHistoryCatalogId, nameof(Core.AssignmentHistoryProperty.AssignmentHistoryCatalogId)),
                    new RKwd((int)Core.AssignmentHistoryProperty.TkoVariableCollection, nameof(Core.AssignmentHistoryProperty.TkoVariableCollection)),
                    new RKwd((int)Core.AssignmentHistoryProperty.ResourceVariableCollection, nameof(Core.AssignmentHistoryProperty.ResourceVariableCollection)),
                    new RKwd((int)Core.AssignmentHistoryProperty.AppendAssemblyDescription, nameof(Core.AssignmentHistoryProperty.AppendAssemblyDescription)),
                    new RKwd((int)Core.AssignmentHistoryProperty.ItemVariableCollection, nameof(Core.AssignmentHistoryProperty.ItemVariableCollection)),
                    new RKwd((int)Core.AssignmentHistoryProperty.TkoCollection, nameof(Core.AssignmentHistoryProperty.TkoCollection)),
                    new RKwd((int)Core.AssignmentHistoryProperty.ItemTableHeaderDropInfo, nameof(Core.AssignmentHistoryProperty.ItemTableHeaderDropInfo)) });

        /// <summary>
        /// The ids of AssignmentHistoryCatalogKeywordArray, as constants for case labels.
        /// </summary>
        public static class AssignmentHistoryCatalog
        {
            /// <summary>
            /// Casting an enum member is a constant expression, so these can serve as case labels.
            /// They are 0, 1 and 2, and they follow the enum if it is reordered.
            /// </summary>
            public const int Id = (int)Core.AssignmentHistoryCatalogProperty.Id;
            public const int Name = (int)Core.AssignmentHistoryCatalogProperty.Name;
            public const int Notes = (int)Core.AssignmentHistoryCatalogProperty.Notes;
        }

        /// <summary>
        /// Pairs every member of the enum with its name, in the order of their values.
        /// </summary>
        private static RKwdMap Map<TProperty>() where TProperty : struct
        {
            // Example: BridgeEstimateProperty gives (0, "EstSystemId") and (1, "EstimateContext").
            // Enum.Parse turns each name back into its member, and Convert.ToInt32 yields its
            // numeric value. The struct constraint admits non-enum types, but GetNames throws
            // ArgumentException for them. Because every call runs in a static initializer, the
            // first use of ModelSchema would then fail with TypeInitializationException.
            return new RKwdMap(Enum.GetNames(typeof(TProperty)).Select(name => new RKwd(Convert.ToInt32(Enum.Parse(typeof(TProperty), name)), name)).ToArray());
        }
    }
}
