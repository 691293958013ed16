/*
 * Holds the single row of item-list sort settings: a 40-character code string made of four
 * 10-character blocks, one per user-defined sort sequence, plus a display name for each block.
 * Each character in a block is a code from SequenceMap; SequenceColumnMap turns codes into
 * bracketed column names for sorting, and WbsSequenceMap marks which codes refer to WBS
 * definitions and gives their 1-based numbers. Property setters go through the base
 * SetPropertyValue, passing a lazily taken snapshot of the values for change tracking. SetDefault
 * repairs the code string against the current WBS definitions: it resets a malformed string,
 * clears blocks that reference unusable definitions, then shifts populated blocks left over empty
 * ones. Deletion is refused and the rollback hooks do nothing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
    /// <remarks>
    /// This entity represents part of the StandardDB database. However, we treat it much like
    /// an own-DB table because this entity is rarely modified and it has only one row. The idea
    /// here is to avoid having to deal with a lot of transaction rollback complexity that we
    /// wouldn't normally have to confront with StandardDB entities.
    /// 
    /// A StandardDBSequenceInfoEntity row contains the state used for item list sorting.
    /// </remarks>
    internal sealed class StandardDBSequenceInfoEntity : Entity
    {
        #region Fields

        /// <summary>
        /// Equals SequenceStringLength (4 × 10 = 40); TryValidateProperty checks ItemListSequences
        /// against this as an exact length, so the two values must change together.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public const int MaximumItemListSequencesLength = 40;

        /// <summary>
        /// Upper limit that TryValidateProperty applies to each of the four sequence names; the
        /// setters themselves do not enforce it.
        /// </summary>
        internal const int MaximumSequenceNameLength = 25;

        /// <summary>
        /// Width of one sort sequence block inside ItemListSequences; GetSequenceString and
        /// SetSequenceString read and write blocks of exactly this many characters.
        /// </summary>
        internal const int SortSequenceLength = 10;

        /// <summary>
        /// Number of blocks in ItemListSequences; ValidateSequenceNumber accepts Sequence1 to
        /// Sequence4, and the shifting loop in SetDefault counts blocks with this value.
        /// </summary>
        public const int MaxUserDefinedSortSequences = 4;

        internal const int MaxEstimateLevels = 4;
        /// <summary>
        /// 4 × 10 = 40 characters: block n occupies indexes n × 10 to n × 10 + 9. UndefinedSequence
        /// and the resets in SetDefault build strings of this length.
        /// </summary>
        internal const int SequenceStringLength = MaxUserDefinedSortSequences * SortSequenceLength;

        // Do NOT change these. They define persisted sort order enum values.
        private const Char SEQ_NULL = '0';
        /// <summary>
        /// Letter codes for fixed item fields; MaterialClass, GroupPhase, JobCostPhase, Phase and
        /// PriceCode use the literals 'B', 'G', 'J', 'P' and 'U' directly in SequenceMap and
        /// SequenceColumnMap, so those letters appear in both maps and must be kept in step by
        /// hand.
        /// </summary>
        private const Char SEQ_ITEM_DESCRIPTION = 'E';
        private const Char SEQ_PHASE_ITEM = 'H';
        private const Char SEQ_ITEM = 'I';
        private const Char SEQ_BOM_POSITION = 'O';
        /// <summary>
        /// Every WBS code is a key of WbsSequenceMap, which is how IsWbs recognises it. The
        /// dictionary initializers add keys one by one, so a code repeated within one map throws
        /// when the type is first used.
        /// </summary>
        private const Char SEQ_WBS01 = 'a';
        private const Char SEQ_WBS02 = 'b';
        private const Char SEQ_WBS03 = 'c';
        private const Char SEQ_WBS04 = 'd';
        private const Char SEQ_WBS05 = 'e';
        private const Char SEQ_WBS06 = 'f';
        private const Char SEQ_WBS07 = 'g';
        private const Char SEQ_WBS08 = 'h';
        private const Char SEQ_WBS09 = 'i';
        private const Char SEQ_WBS10 = 'j';
        private const Char SEQ_WBS11 = 'k';
        private const Char SEQ_WBS12 = 'l';
        private const Char SEQ_WBS13 = 'm';
        private const Char SEQ_WBS14 = 'n';
        private const Char SEQ_WBS15 = 'o';
        private const Char SEQ_WBS16 = 'p';
        private const Char SEQ_WBS17 = 'r';
        private const Char SEQ_WBS18 = 's';
        private const Char SEQ_WBS19 = 'u';
        private const Char SEQ_WBS20 = 'v';
        private const Char SEQ_WBS21 = 'w';
        private const Char SEQ_WBS22 = 'x';
        private const Char SEQ_WBS23 = 'y';
        private const Char SEQ_WBS24 = '{';
        private const Char SEQ_WBS25 = '|';
        private const Char SEQ_WBS26 = '}';
        private const Char SEQ_WBS27 = '~';
        /// <summary>
        /// From WBS28 on the codes are the digits '1' to '9' followed by ':' to '='; '0' is not
        /// among them because it is SEQ_NULL, the empty-slot marker.
        /// </summary>
        private const Char SEQ_WBS28 = '1';
        private const Char SEQ_WBS29 = '2';
        private const Char SEQ_WBS30 = '3';
        private const Char SEQ_WBS31 = '4';
        private const Char SEQ_WBS32 = '5';
        private const Char SEQ_WBS33 = '6';
        private const Char SEQ_WBS34 = '7';
        private const Char SEQ_WBS35 = '8';
        private const Char SEQ_WBS36 = '9';
        private const Char SEQ_WBS37 = ':';
        private const Char SEQ_WBS38 = ';';
        private const Char SEQ_WBS39 = '<';
        private const Char SEQ_WBS40 = '=';
        /// <summary>
        /// Present in SequenceMap and in WbsSequenceMap (as number 41) but not in
        /// SequenceColumnMap, so IsWbs accepts it while a column lookup by indexer for it throws
        /// KeyNotFoundException.
        /// </summary>
        private const Char SEQ_BOGUS_WBS41 = '?';
        
        /// <summary>
        /// Bracketed SQL Server column names that SequenceColumnMap hands out per code; the
        /// brackets quote each identifier so it can go straight into a sort clause. SEQ_NULL has no
        /// column entry either.
        /// </summary>
        private const string SEQCOL_MATERIAL_CLASS = "[BomClass]";
        private const string SEQCOL_ITEM_DESCRIPTION = "[Description]";
        private const string SEQCOL_GROUP_PHASE = "[GroupPhase]";
        private const string SEQCOL_ITEM = "[ItemCode]";
        private const string SEQCOL_JCPHASE = "[CombinedJcCostCode]";
        private const string SEQCOL_BOM_POSITION = "[BomPosition]";
        private const string SEQCOL_PHASE = "[PhaseCode]";
        private const string SEQCOL_PRICE_CODE = "[PriceUpdateCode]";
        private const string SEQCOL_WBS01 = "[Wbs01]";
        private const string SEQCOL_WBS02 = "[Wbs02]";
        private const string SEQCOL_WBS03 = "[Wbs03]";
        private const string SEQCOL_WBS04 = "[Wbs04]";
        private const string SEQCOL_WBS05 = "[Wbs05]";
        private const string SEQCOL_WBS06 = "[Wbs06]";
        private const string SEQCOL_WBS07 = "[Wbs07]";
        private const string SEQCOL_WBS08 = "[Wbs08]";
        private const string SEQCOL_WBS09 = "[Wbs09]";
        private const string SEQCOL_WBS10 = "[Wbs10]";
        private const string SEQCOL_WBS11 = "[Wbs11]";
        private const string SEQCOL_WBS12 = "[Wbs12]";
        private const string SEQCOL_WBS13 = "[Wbs13]";
        private const string SEQCOL_WBS14 = "[Wbs14]";
        private const string SEQCOL_WBS15 = "[Wbs15]";
        private const string SEQCOL_WBS16 = "[Wbs16]";
        private const string SEQCOL_WBS17 = "[Wbs17]";
        private const string SEQCOL_WBS18 = "[Wbs18]";
        private const string SEQCOL_WBS19 = "[Wbs19]";
        private const string SEQCOL_WBS20 = "[Wbs20]";
        private const string SEQCOL_WBS21 = "[Wbs21]";
        private const string SEQCOL_WBS22 = "[Wbs22]";
        private const string SEQCOL_WBS23 = "[Wbs23]";
        private const string SEQCOL_WBS24 = "[Wbs24]";
        private const string SEQCOL_WBS25 = "[Wbs25]";
        private const string SEQCOL_WBS26 = "[Wbs26]";
        private const string SEQCOL_WBS27 = "[Wbs27]";
        private const string SEQCOL_WBS28 = "[Wbs28]";
        private const string SEQCOL_WBS29 = "[Wbs29]";
        private const string SEQCOL_WBS30 = "[Wbs30]";
        private const string SEQCOL_WBS31 = "[Wbs31]";
        private const string SEQCOL_WBS32 = "[Wbs32]";
        private const string SEQCOL_WBS33 = "[Wbs33]";
        private const string SEQCOL_WBS34 = "[Wbs34]";
        private const string SEQCOL_WBS35 = "[Wbs35]";
        private const string SEQCOL_WBS36 = "[Wbs36]";
        private const string SEQCOL_WBS37 = "[Wbs37]";
        private const string SEQCOL_WBS38 = "[Wbs38]";
        private const string SEQCOL_WBS39 = "[Wbs39]";
        private const string SEQCOL_WBS40 = "[Wbs40]";

        /// <summary>
        /// Maps each SequenceDefinition to its single-character persisted code; these characters
        /// are what ItemListSequences stores, so changing a value here changes how existing rows
        /// are read.
        /// </summary>
        internal static Dictionary<SequenceDefinition, Char> SequenceMap { get; } = new Dictionary<SequenceDefinition, char>()
                                                                                    {
                                                                                        {SequenceDefinition.Null, SEQ_NULL},
                                                                                        {SequenceDefinition.MaterialClass, 'B'},
                                                                                        {SequenceDefinition.ItemDescription, SEQ_ITEM_DESCRIPTION},
                                                                                        {SequenceDefinition.GroupPhase, 'G'},
                                                                                        {SequenceDefinition.PhaseItem, SEQ_PHASE_ITEM},
                                                                                        {SequenceDefinition.Item, SEQ_ITEM},
                                                                                        {SequenceDefinition.JobCostPhase, 'J'},
                                                                                        {SequenceDefinition.BomPosition, SEQ_BOM_POSITION},
                                                                                        {SequenceDefinition.Phase, 'P'},
                                                                                        {SequenceDefinition.PriceCode, 'U'},
                                                                                        {SequenceDefinition.Wbs01, SEQ_WBS01},
                                                                                        {SequenceDefinition.Wbs02, SEQ_WBS02},
                                                                                        {SequenceDefinition.Wbs03, SEQ_WBS03},
                                                                                        {SequenceDefinition.Wbs04, SEQ_WBS04},
                                                                                        {SequenceDefinition.Wbs05, SEQ_WBS05},
                                                                                        {SequenceDefinition.Wbs06, SEQ_WBS06},
                                                                                        {SequenceDefinition.Wbs07, SEQ_WBS07},
                                                                                        {SequenceDefinition.Wbs08, SEQ_WBS08},
                                                                                        {SequenceDefinition.Wbs09, SEQ_WBS09},
                                                                                        {SequenceDefinition.Wbs10, SEQ_WBS10},
                                                                                        {SequenceDefinition.Wbs11, SEQ_WBS11},
                                                                                        {SequenceDefinition.Wbs12, SEQ_WBS12},
                                                                                        {SequenceDefinition.Wbs13, SEQ_WBS13},
                                                                                        {SequenceDefinition.Wbs14, SEQ_WBS14},
                                                                                        {SequenceDefinition.Wbs15, SEQ_WBS15},
                                                                                        {SequenceDefinition.Wbs16, SEQ_WBS16},
                                                                                        {SequenceDefinition.Wbs17, SEQ_WBS17},
                                                                                        {SequenceDefinition.Wbs18, SEQ_WBS18},
                                                                                        {SequenceDefinition.Wbs19, SEQ_WBS19},
                                                                                        {SequenceDefinition.Wbs20, SEQ_WBS20},
                                                                                        {SequenceDefinition.Wbs21, SEQ_WBS21},
                                                                                        {SequenceDefinition.Wbs22, SEQ_WBS22},
                                                                                        {SequenceDefinition.Wbs23, SEQ_WBS23},
                                                                                        {SequenceDefinition.Wbs24, SEQ_WBS24},
                                                                                        {SequenceDefinition.Wbs25, SEQ_WBS25},
                                                                                        {SequenceDefinition.Wbs26, SEQ_WBS26},
                                                                                        {SequenceDefinition.Wbs27, SEQ_WBS27},
                                                                                        {SequenceDefinition.Wbs28, SEQ_WBS28},
                                                                                        {SequenceDefinition.Wbs29, SEQ_WBS29},
                                                                                        {SequenceDefinition.Wbs30, SEQ_WBS30},
                                                                                        {SequenceDefinition.Wbs31, SEQ_WBS31},
                                                                                        {SequenceDefinition.Wbs32, SEQ_WBS32},
                                                                                        {SequenceDefinition.Wbs33, SEQ_WBS33},
                                                                                        {SequenceDefinition.Wbs34, SEQ_WBS34},
                                                                                        {SequenceDefinition.Wbs35, SEQ_WBS35},
                                                                                        {SequenceDefinition.Wbs36, SEQ_WBS36},
                                                                                        {SequenceDefinition.Wbs37, SEQ_WBS37},
                                                                                        {SequenceDefinition.Wbs38, SEQ_WBS38},
                                                                                        {SequenceDefinition.Wbs39, SEQ_WBS39},
                                                                                        {SequenceDefinition.Wbs40, SEQ_WBS40},
                                                                                        {SequenceDefinition.BogusWbs41, SEQ_BOGUS_WBS41}
                                                                                    };

        // This value will be thrown at the DB during ItemListView sort.
        internal static Dictionary<char, string> SequenceColumnMap { get; } = new Dictionary<Char, string>()
                                                                              {
                                                                                  {'B', SEQCOL_MATERIAL_CLASS},
                                                                                  {SEQ_ITEM_DESCRIPTION, SEQCOL_ITEM_DESCRIPTION},
                                                                                  {'G', SEQCOL_GROUP_PHASE},
                                                                                  {SEQ_ITEM, SEQCOL_ITEM},
                                                                                  {'J', SEQCOL_JCPHASE},
                                                                                  {SEQ_BOM_POSITION, SEQCOL_BOM_POSITION},
                                                                                  {'P', SEQCOL_PHASE},
                                                                                  {'U', SEQCOL_PRICE_CODE},
                                                                                  {SEQ_WBS01, SEQCOL_WBS01},
                                                                                  {SEQ_WBS02, SEQCOL_WBS02},
                                                                                  {SEQ_WBS03, SEQCOL_WBS03},
                                                                                  {SEQ_WBS04, SEQCOL_WBS04},
                                                                                  {SEQ_WBS05, SEQCOL_WBS05},
                                                                                  {SEQ_WBS06, SEQCOL_WBS06},
                                                                                  {SEQ_WBS07, SEQCOL_WBS07},
                                                                                  {SEQ_WBS08, SEQCOL_WBS08},
                                                                                  {SEQ_WBS09, SEQCOL_WBS09},
                                                                                  {SEQ_WBS10, SEQCOL_WBS10},
                                                                                  {SEQ_WBS11, SEQCOL_WBS11},
                                                                                  {SEQ_WBS12, SEQCOL_WBS12},
                                                                                  {SEQ_WBS13, SEQCOL_WBS13},
                                                                                  {SEQ_WBS14, SEQCOL_WBS14},
                                                                                  {SEQ_WBS15, SEQCOL_WBS15},
                                                                                  {SEQ_WBS16, SEQCOL_WBS16},
                                                                                  {SEQ_WBS17, SEQCOL_WBS17},
                                                                                  {SEQ_WBS18, SEQCOL_WBS18},
                                                                                  {SEQ_WBS19, SEQCOL_WBS19},
                                                                                  {SEQ_WBS20, SEQCOL_WBS20},
                                                                                  {SEQ_WBS21, SEQCOL_WBS21},
                                                                                  {SEQ_WBS22, SEQCOL_WBS22},
                                                                                  {SEQ_WBS23, SEQCOL_WBS23},
                                                                                  {SEQ_WBS24, SEQCOL_WBS24},
                                                                                  {SEQ_WBS25, SEQCOL_WBS25},
                                                                                  {SEQ_WBS26, SEQCOL_WBS26},
                                                                                  {SEQ_WBS27, SEQCOL_WBS27},
                                                                                  {SEQ_WBS28, SEQCOL_WBS28},
                                                                                  {SEQ_WBS29, SEQCOL_WBS29},
                                                                                  {SEQ_WBS30, SEQCOL_WBS30},
                                                                                  {SEQ_WBS31, SEQCOL_WBS31},
                                                                                  {SEQ_WBS32, SEQCOL_WBS32},
                                                                                  {SEQ_WBS33, SEQCOL_WBS33},
                                                                                  {SEQ_WBS34, SEQCOL_WBS34},
                                                                                  {SEQ_WBS35, SEQCOL_WBS35},
                                                                                  {SEQ_WBS36, SEQCOL_WBS36},
                                                                                  {SEQ_WBS37, SEQCOL_WBS37},
                                                                                  {SEQ_WBS38, SEQCOL_WBS38},
                                                                                  {SEQ_WBS39, SEQCOL_WBS39},
                                                                                  {SEQ_WBS40, SEQCOL_WBS40}
                                                                              };

        // This value is used to calculate the sequence internal parse value
        internal static Dictionary<Char, int> WbsSequenceMap { get; } = new Dictionary<Char, int>()
                                                                        {
                                                                            {SEQ_WBS01, 1},
                                                                            {SEQ_WBS02, 2},
                                                                            {SEQ_WBS03, 3},
                                                                            {SEQ_WBS04, 4},
                                                                            {SEQ_WBS05, 5},
                                                                            {SEQ_WBS06, 6},
                                                                            {SEQ_WBS07, 7},
                                                                            {SEQ_WBS08, 8},
                                                                            {SEQ_WBS09, 9},
                                                                            {SEQ_WBS10, 10},
                                                                            {SEQ_WBS11, 11},
                                                                            {SEQ_WBS12, 12},
                                                                            {SEQ_WBS13, 13},
                                                                            {SEQ_WBS14, 14},
                                                                            {SEQ_WBS15, 15},
                                                                            {SEQ_WBS16, 16},
                                                                            {SEQ_WBS17, 17},
                                                                            {SEQ_WBS18, 18},
                                                                            {SEQ_WBS19, 19},
                                                                            {SEQ_WBS20, 20},
                                                                            {SEQ_WBS21, 21},
                                                                            {SEQ_WBS22, 22},
                                                                            {SEQ_WBS23, 23},
                                                                            {SEQ_WBS24, 24},
                                                                            {SEQ_WBS25, 25},
                                                                            {SEQ_WBS26, 26},
                                                                            {SEQ_WBS27, 27},
                                                                            {SEQ_WBS28, 28},
                                                                            {SEQ_WBS29, 29},
                                                                            {SEQ_WBS30, 30},
                                                                            {SEQ_WBS31, 31},
                                                                            {SEQ_WBS32, 32},
                                                                            {SEQ_WBS33, 33},
                                                                            {SEQ_WBS34, 34},
                                                                            {SEQ_WBS35, 35},
                                                                            {SEQ_WBS36, 36},
                                                                            {SEQ_WBS37, 37},
                                                                            {SEQ_WBS38, 38},
                                                                            {SEQ_WBS39, 39},
                                                                            {SEQ_WBS40, 40},
                                                                            {SEQ_BOGUS_WBS41, 41},
                                                                        };

        /// <summary>
        /// Snapshot of the values as they stood before the first tracked change; null until
        /// OriginalValues is first read, and set back to null by SetOriginalValuesToNull.
        /// </summary>
        private _StandardDBSequenceValues originalValues;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Creates a new, unsaved row: fresh values, AddPending state, and a pseudo Id from the
        /// base class in place of a database identity.
        /// </summary>
        internal StandardDBSequenceInfoEntity()
            : this(new _StandardDBSequenceValues(), EntityState.AddPending)
        {
            // Runs after the chained constructor has assigned CurrentValues, so the Id lands on
            // the same values object the entity tracks.
            CurrentValues.Id = NextPseudoInt32Id;
        }

        /// <summary>
        /// Keeps the given values object as CurrentValues without copying it, so the caller and the
        /// entity share one _StandardDBSequenceValues instance.
        /// </summary>
        internal StandardDBSequenceInfoEntity(_StandardDBSequenceValues values, EntityState entityState)
            : base(entityState)
        {
            CurrentValues = values;
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The full 40-character code string; only code in this assembly can set it, here through
        /// SetSequenceString and SetDefault.
        /// </summary>
        public string ItemListSequences
        {
            get { return CurrentValues.ItemListSequences; }
            internal set
            {
                // The OriginalValues argument is evaluated before SetPropertyValue runs, so the
                // first set takes the snapshot while CurrentValues still holds the old value.
                SetPropertyValue(
                    "ItemListSequences",
                    ref CurrentValues.ItemListSequences,
                    value,
                    OriginalValues.ItemListSequences);
            }
        }

        /// <summary>
        /// Gets or sets the name of the first sequence.
        /// </summary>
        /// <value>
        /// The name of the first sequence.
        /// </value>
        public string Sequence1Name
        {
            get { return CurrentValues.Sequence1Name; }
            set
            {
                // Same tracking pattern as ItemListSequences; a name longer than 25 characters is
                // accepted here and only reported by TryValidateProperty.
                SetPropertyValue(
                    "Sequence1Name",
                    ref CurrentValues.Sequence1Name,
                    value,
                    OriginalValues.Sequence1Name);
            }
        }

        /// <summary>
        /// Gets or sets the name of the second sequence.
        /// </summary>
        /// <value>
        /// The name of the second sequence.
        /// </value>
        public string Sequence2Name
        {
            get { return CurrentValues.Sequence2Name; }
            set
            {
                // Tracked the same way as Sequence1Name.
                SetPropertyValue(
                    "Sequence2Name",
                    ref CurrentValues.Sequence2Name,
                    value,
                    OriginalValues.Sequence2Name);
            }
        }

        /// <summary>
        /// Gets or sets the name of the third sequence.
        /// </summary>
        /// <value>
        /// The name of the third sequence.
        /// </value>
        public string Sequence3Name
        {
            get { return CurrentValues.Sequence3Name; }
            set
            {
                // Tracked the same way as Sequence1Name.
                SetPropertyValue(
                    "Sequence3Name",
                    ref CurrentValues.Sequence3Name,
                    value,
                    OriginalValues.Sequence3Name);
            }
        }

        /// <summary>
        /// Gets or sets the name of the fourth sequence.
        /// </summary>
        /// <value>
        /// The name of the fourth sequence.
        /// </value>
        public string Sequence4Name
        {
            get { return CurrentValues.Sequence4Name; }
            set
            {
                // Tracked the same way as Sequence1Name.
                SetPropertyValue(
                    "Sequence4Name",
                    ref CurrentValues.Sequence4Name,
                    value,
                    OriginalValues.Sequence4Name);
            }
        }

        internal static string UndefinedSequence
        {
            // Builds a new 40-character string of SEQ_NULL on each read, meaning all four blocks
            // are empty.
            get { return new String(SEQ_NULL, SequenceStringLength); }
        }

        /// <summary>
        /// The live value bag every property reads and writes; only the constructors replace it.
        /// </summary>
        internal _StandardDBSequenceValues CurrentValues { get; private set; }

        internal _StandardDBSequenceValues OriginalValues
        {
            get
            {
                // Lazy snapshot: the first read copies the current values, so the snapshot
                // reflects the state at that moment, which the setters arrange to be just before
                // their first change.
                if (originalValues == null)
                {
                    OriginalValues = CurrentValues.ShallowCopy();
                }
                return originalValues;
            }
            private set { originalValues = value; }
        }

        internal override bool AreCurrentValuesEqualToOriginalValues
        {
            get
            {
                // Reads the field, not the property, so checking for changes does not itself
                // create a snapshot; with no snapshot nothing has gone through the tracked
                // setters, so the values count as unchanged.
                if (originalValues == null)
                {
                    return true;
                }

                // Called to honour the base contract; in this class it does nothing, so the
                // comparison uses the values exactly as held.
                SerializeToCurrentValues();
                return CurrentValues.ValuesEqual(OriginalValues);
            }
        }

        internal override EntityDBTypes EntityDBTypes
        {
            get { return EntityDBTypes.StandardDB; }
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override bool HasBeenWritten
        {
            // Any Id of zero or below counts as not yet written.
            get { return CurrentValues.Id > 0; }
        }

        #endregion Properties

        #region Methods

        internal string GetSequenceName(UserDefinedSequenceNumber number)
        {
            // Numbers outside Sequence1 to Sequence4 throw here before the switch is reached.
            ValidateSequenceNumber(number);

            switch (number)
            {
                case UserDefinedSequenceNumber.Sequence1:
                    return Sequence1Name;
                case UserDefinedSequenceNumber.Sequence2:
                    return Sequence2Name;
                case UserDefinedSequenceNumber.Sequence3:
                    return Sequence3Name;
                case UserDefinedSequenceNumber.Sequence4:
                    return Sequence4Name;
                default:
                    return Sequence1Name;
            }
        }

        /// <summary>
        /// Assigns through the tracked properties, so the change is recorded as if the property
        /// were set directly; the name is not length-checked until validation.
        /// </summary>
        internal void SetSequenceName(UserDefinedSequenceNumber number, string name)
        {
            ValidateSequenceNumber(number);

            switch (number)
            {
                case UserDefinedSequenceNumber.Sequence1:
                    Sequence1Name = name;
                    break;
                case UserDefinedSequenceNumber.Sequence2:
                    Sequence2Name = name;
                    break;
                case UserDefinedSequenceNumber.Sequence3:
                    Sequence3Name = name;
                    break;
                case UserDefinedSequenceNumber.Sequence4:
                    Sequence4Name = name;
                    break;
                default:
                    Sequence1Name = name;
                    break;
            }
        }

        internal string GetSequenceString(UserDefinedSequenceNumber number)
        {
            ValidateSequenceNumber(number);

            // The block offset is the enum's integer value times SortSequenceLength: a number
            // whose value is 2 reads characters 20 to 29. Substring throws if ItemListSequences is
            // shorter than the block's end, which is why SetDefault normalises the string before
            // reading blocks.
            var startingIndex = (int)number * SortSequenceLength;
            
            return ItemListSequences.Substring(startingIndex, SortSequenceLength);
        }

        internal void SetSequenceString(UserDefinedSequenceNumber number, string value)
        {
            ValidateSequenceNumber(number);

            // A null or empty value is rejected before its length is read, so the length check
            // below never sees null.
            if (String.IsNullOrEmpty(value))
            {
                var msg = String.Format(
                    CultureInfo.CurrentCulture, 
                    ValidationStrings.UserDefinedSortSequenceValueOutOfRangeMsg, 
                    value);
                throw new ArgumentOutOfRangeException("value", value, msg);
            }

            // A block is always replaced whole: the value must be exactly 10 characters, so
            // shorter code lists must be padded by the caller, as SetDefault does with a full run
            // of SEQ_NULL.
            if (value.Length != SortSequenceLength)
            {
                var msg = String.Format(
                    CultureInfo.CurrentCulture, 
                    ValidationStrings.UserDefinedSortSequenceValueLengthOutOfRangeMsg, 
                    value, 
                    SortSequenceLength);
                throw new ArgumentOutOfRangeException("value", value, msg);
            }

            // Copies value over the block in a char array, then assigns the rebuilt string through
            // the tracked setter, so the other three blocks are kept and the change is recorded
            // once. For a number whose value is 1 and the value "aH00000000", characters 10 to 19
            // become those ten characters.
            var startingIndex = (int)number * SortSequenceLength;
            var endingIndex = startingIndex + SortSequenceLength;
            var sequences = ItemListSequences.ToCharArray();
            for (int i = startingIndex; i < endingIndex; i++)
            {
                sequences[i] = value[i - startingIndex];
            }
            ItemListSequences = new string(sequences);
        }

        /// <summary>
        /// Brings ItemListSequences into a consistent state for the given WBS definitions; it may
        /// set the property several times, each going through change tracking.
        /// </summary>
        internal void SetDefault(WbsDefinitionEntityCollection entities)
        {
            if (entities == null) { throw new ArgumentNullException("entities"); }

            // A missing or wrongly sized string is replaced by UndefinedSequence first, because
            // the block reads and writes below need all 40 characters.
            if (String.IsNullOrEmpty(ItemListSequences) ||
                ItemListSequences.Length != SequenceStringLength)
            {
                ItemListSequences = UndefinedSequence;
            }

            // Enum.GetValues returns every defined member, and each must fall within Sequence1 to
            // Sequence4 or GetSequenceString throws.
            foreach (UserDefinedSequenceNumber number in
                    Enum.GetValues(typeof(UserDefinedSequenceNumber)))
            {
                var sequence = GetSequenceString(number);
                // Only the first four characters of each block are inspected here.
                for (int sequenceIndex = 0; sequenceIndex < 4; sequenceIndex++)
                {
                    var index = sequence[sequenceIndex];
                    // Codes that are not WBS codes, including SEQ_NULL, are left as they are.
                    if (IsWbs(index))
                    {
                        // Converts the code to a zero-based position in the definitions list, e.g.
                        // 'a' gives 1 − 1 = 0 and 'c' gives 2.
                        var wbsEntityIndex = SeqCharToWbsIndex(index);    
                        // If any referenced WBS definition is unusable, the whole block is cleared
                        // rather than just that code, and the break skips the rest of the block.
                        if(!IsValidWbsDefinition(entities, wbsEntityIndex))
                        {
                            sequence = new String(SEQ_NULL, SortSequenceLength);
                            SetSequenceString(number, sequence);
                            break;
                        }
                    }
                }
            }

            // Flush the rank lower sequences to the left in the event the user has corrupted (by removing WBS values).
            for (int i = MaxUserDefinedSortSequences - 1; i > 0; i--)
            {
                // Walks from the last block down to the second, comparing each block (seq0) with
                // the one before it (seq1) by first character only; the casts treat Sequence1 to
                // Sequence4 as 0 to 3.
                var seq0 = GetSequenceString((UserDefinedSequenceNumber) i);
                var seq1 = GetSequenceString((UserDefinedSequenceNumber)(i-1));
                // Because blocks are re-read on every pass, several gaps close in one call: first
                // characters [0, 0, C, D] become [0, C, D, 0] at i = 2, then [C, D, 0, 0] at i =
                // 1.
                if (seq0[0] == SEQ_NULL)
                {
                    // Nothing to shift.
                    continue;
                }
                
                // A populated block after an empty one: blocks i to the last move one place left
                // and the last block is cleared. Trace with first characters [A, 0, C, D]: i = 3
                // finds C before D and does nothing, i = 2 finds an empty block before C and gives
                // [A, C, D, 0], i = 1 finds A before C and does nothing.
                if (seq1[0] == SEQ_NULL)
                {
                    // We gotta flush.
                    for (int j = i; j < MaxUserDefinedSortSequences; j++)
                    {
                        var seqShiftLeft = GetSequenceString((UserDefinedSequenceNumber)j);
                        SetSequenceString((UserDefinedSequenceNumber)(j-1), seqShiftLeft);
                    }
                    // After the shift, the last block still holds a copy of the block before it,
                    // so it is cleared; Sequence4 is the last block because
                    // MaxUserDefinedSortSequences is 4.
                    SetSequenceString(UserDefinedSequenceNumber.Sequence4, new String(SEQ_NULL, SortSequenceLength));
                }
            }

            // Flush the entire string if the first sequence is undefined.
            var savvy = GetSequenceString(UserDefinedSequenceNumber.Sequence1);
            // A block counts as empty by its first character alone, so resetting the whole string
            // here also wipes any characters left after a leading SEQ_NULL.
            if (savvy[0] == SEQ_NULL)
            {
                ItemListSequences = new String(SEQ_NULL, SequenceStringLength);
            }
        }

        internal static bool IsWbs(Char sequence)
        {
            // True for every WBS code including '?', and false for SEQ_NULL and the letter codes
            // of the fixed fields.
            return WbsSequenceMap.ContainsKey(sequence);
        }

        internal static int SeqCharToWbsIndex(Char sequence)
        {
            // Codes outside WbsSequenceMap throw, with the message formatted from the offending
            // character.
            if(!WbsSequenceMap.ContainsKey(sequence))
            {
                throw new ArgumentOutOfRangeException(
                    string.Format(
                        CultureInfo.CurrentCulture, 
                        Resources.ValidationStrings.SequenceOutOfRangeMsg, 
                        sequence));                
            }
            // Turns the 1-based WBS number into a 0-based list index: '=' (40) gives 39 and '?'
            // (41) gives 40.
            return WbsSequenceMap[sequence] - 1;
        }

        public override void Delete()
        {
            // The single row is never deleted; the base class supplies the exception that is
            // thrown.
            throw CreateDeleteNotSupportedException();
        }

        public override string ToString()
        {
            // Shows only the type name in angle brackets, e.g. "<StandardDBSequenceInfoEntity>",
            // with no values.
            return "<" + GetType().Name + ">";
        }

        /// <summary>
        /// This row has no related entities, so a visitor sees nothing beyond it.
        /// </summary>
        internal override void VisitRelatedEntities(EntityVisitor visitor)
        {
        }

        internal override object GetDataForRollback()
        {
            // Supplies no rollback data, and Rollback below ignores whatever it receives, so a
            // transaction rollback leaves this entity's values as they are.
            return null;
        }

        internal override void Rollback(object rollbackData)
        {
        }

        internal override void SetInvalidIdentity()
        {
        }

        /// <summary>
        /// The values already live in CurrentValues, so nothing needs to be copied in before a
        /// comparison.
        /// </summary>
        internal override void SerializeToCurrentValues()
        {
        }

        internal override void SetOriginalValuesToNull()
        {
            // Drops the snapshot; the next read of OriginalValues takes a new one from the current
            // values, and until then AreCurrentValuesEqualToOriginalValues reports no changes.
            OriginalValues = null;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
        {
            // ItemListSequences must be exactly 40 characters, and each of the four names must be
            // at most 25 characters.
            StringValidator.TryValidatePropertyFixedLength(propertyName, "ItemListSequences", MaximumItemListSequencesLength, ItemListSequences, results);
            StringValidator.TryValidatePropertyLength(propertyName, "Sequence1Name", MaximumSequenceNameLength, Sequence1Name, results);
            StringValidator.TryValidatePropertyLength(propertyName, "Sequence2Name", MaximumSequenceNameLength, Sequence2Name, results);
            StringValidator.TryValidatePropertyLength(propertyName, "Sequence3Name", MaximumSequenceNameLength, Sequence3Name, results);
            StringValidator.TryValidatePropertyLength(propertyName, "Sequence4Name", MaximumSequenceNameLength, Sequence4Name, results);
        }

        private static void ValidateSequenceNumber(UserDefinedSequenceNumber number)
        {
            // Relies on the enum's ordering: anything below Sequence1 or above Sequence4 is
            // rejected, with the integer value placed in the message.
            if (number >= UserDefinedSequenceNumber.Sequence1 &&
                    number <= UserDefinedSequenceNumber.Sequence4)
            {
                return;
            }
            var msg = String.Format(
                CultureInfo.CurrentCulture,
                ValidationStrings.UserDefinedSortSequenceNumberOutOfRangeMsg,
                (int) number);
            throw new ArgumentOutOfRangeException("number", number, msg);
        }

        private static bool IsValidWbsDefinition(IList<WbsDefinitionEntity> definitions, int wbsIndex)
        {
            // Indexes the collection directly by the zero-based WBS position, so the list must
            // have an entry at that index; the WbsDefinitionEntityCollection is passed in as an
            // IList<WbsDefinitionEntity>.
            var wbsDef = definitions[wbsIndex];
            // A definition counts as usable only if it exists, has a non-empty Description and has
            // a non-zero FormattedWbsValueLength.
            if(wbsDef == null || String.IsNullOrEmpty(wbsDef.Description))
            {
                return false;   
            }
            return wbsDef.FormattedWbsValueLength != 0;
        }

        #endregion Methods
    }
}
