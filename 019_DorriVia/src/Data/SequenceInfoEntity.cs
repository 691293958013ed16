/*
 * Holds the four user-defined sort sequences of an item list as one 40-character string, plus a
 * display name for each. The string is split into four 10-character slots. Each character is a
 * code from the constant tables, and '0' marks an unused position. GetSequenceString and
 * SetSequenceString read and overlay one slot; SetDefault uses them to clear slots that point at
 * unusable WBS levels, close gaps between slots and fall back to a location/phase sort. Setters
 * pass through SetPropertyValue with a lazily captured OriginalValues snapshot, so the first
 * change records the prior state for later comparison.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Resources;

namespace DorriVia.Data
{
	/// <summary>
	/// The entity cannot be deleted, has no related entities and keeps no rollback data, so its
	/// state is only the _SequenceValues record plus the snapshot of original values.
	/// </summary>
	internal sealed class SequenceInfoEntity : Entity
	{
		#region Constants and enums

		/// <summary> The maximum allowable length of the item list sequences buffer. </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumItemListSequencesLength = SortSequenceLength * MaxUserDefinedSortSequences;

		/// <summary>
		/// Upper bound for each of Sequence1Name through Sequence4Name, enforced in
		/// TryValidateProperty.
		/// </summary>
		internal const int MaximumSequenceNameLength = 25;

		/// <summary>
		/// Width of one slot in ItemListSequences; slot n starts at n * 10, so the four slots cover
		/// 0–9, 10–19, 20–29 and 30–39.
		/// </summary>
		internal const int SortSequenceLength = 10;


		/// <summary>
		/// The characters from here down are the codes that can appear in a slot; SequenceMap pairs
		/// them with SequenceDefinition values, and SequenceColumnMap pairs most of them with a
		/// column name.
		/// </summary>
		internal const char AlternateSequenceChar = '+';
		internal const char AlternateStatusSequenceChar = '*';

		/// <summary>
		/// Uppercase 'Z' here is a different code from the lowercase 'z' used for
		/// SEQ_ASSEMBLY_IDENTITY_ONLY, so these comparisons are case-sensitive.
		/// </summary>
		internal const char AssemblySequenceChar = 'Z';
		internal const char CombinedAssemblySequenceChar = '$';

		internal const char GroupPhaseSortSequenceChar = 'G';
		public const char JobCostPhaseSequenceChar = 'J';
		internal const char LocationSortSequenceChar = 'L';
		internal const char MaterialClassSortSequenceChar = 'B';
		internal const char ModelSortSequenceChar = 'M';
		internal const char PhaseSortSequenceChar = 'P';
		internal const char PriceCodeSortSequenceChar = 'U';
		internal const char SubcontractorSortSequenceChar = 'S';
		internal const char TakeoffSortSequenceChar = 'T';
		internal const char VendorSortSequenceChar = '\\';

		/// <summary> The maximum allowable number of user defined sort sequences. </summary>
		public const int MaxUserDefinedSortSequences = 4;

		/// <summary>
		/// The maximum allowable number of provisional levels of estimate (including the "owner level").
		/// </summary>
		internal const int MaxEstimateLevels = 10;

		/// <summary>
		/// Length of the item list sort sequences string (not to be confused with
		/// <see cref="MaximumItemListSequencesLength"/>).
		/// </summary>
		internal const int SequenceStringLength = 40;

		// For the values of the sequence location bytes.
		//
		private const char SEQ_NULL = '0';
		/// <summary>
		/// The private codes below are used only through the maps in this class; SEQ_PHASE_ITEM has
		/// a SequenceDefinition entry but no column entry.
		/// </summary>
		private const char SEQ_ITEM_DESCRIPTION = 'E';
		private const char SEQ_PHASE_ITEM = 'H';
		private const char SEQ_ITEM = 'I';
		private const char SEQ_JCPHASE = 'J';
		private const char SEQ_BOM_POSITION = 'O';
		private const char SEQ_MODEL_SEQUENCE = 'V';

		/// <summary>
		/// Appears in both SequenceMap and SequenceColumnMap, the column being the assembly
		/// ordinality field.
		/// </summary>
		private const char SEQ_ORDINALITY = '#';

		// These are the WBS sequence location bytes, in WBS level order;
		// the bogus one follows them at the end.
		//
		private const char SEQ_WBS01 = 'a';
		/// <summary>
		/// The WBS codes do not form a contiguous character range, and they include the digits '1'
		/// to '9'. A level number therefore cannot be computed from the character by arithmetic;
		/// IsWbs and SeqCharToWbsIndex look it up in WbsSequenceMap instead.
		/// </summary>
		private const char SEQ_WBS02 = 'b';
		private const char SEQ_WBS03 = 'c';
		private const char SEQ_WBS04 = 'd';
		private const char SEQ_WBS05 = 'e';
		private const char SEQ_WBS06 = 'f';
		private const char SEQ_WBS07 = 'g';
		private const char SEQ_WBS08 = 'h';
		private const char SEQ_WBS09 = 'i';
		private const char SEQ_WBS10 = 'j';
		private const char SEQ_WBS11 = 'k';
		private const char SEQ_WBS12 = 'l';
		private const char SEQ_WBS13 = 'm';
		private const char SEQ_WBS14 = 'n';
		private const char SEQ_WBS15 = 'o';
		private const char SEQ_WBS16 = 'p';
		private const char SEQ_WBS17 = 'r';
		private const char SEQ_WBS18 = 's';
		private const char SEQ_WBS19 = 'u';
		private const char SEQ_WBS20 = 'v';
		private const char SEQ_WBS21 = 'w';
		private const char SEQ_WBS22 = 'x';
		private const char SEQ_WBS23 = 'y';
		private const char SEQ_WBS24 = '{';
		private const char SEQ_WBS25 = '|';
		private const char SEQ_WBS26 = '}';
		private const char SEQ_WBS27 = '~';
		/// <summary>
		/// '0' is not among these codes, so the SEQ_NULL filler is never mistaken for a WBS level.
		/// </summary>
		private const char SEQ_WBS28 = '1';
		private const char SEQ_WBS29 = '2';
		private const char SEQ_WBS30 = '3';
		private const char SEQ_WBS31 = '4';
		private const char SEQ_WBS32 = '5';
		private const char SEQ_WBS33 = '6';
		private const char SEQ_WBS34 = '7';
		private const char SEQ_WBS35 = '8';
		private const char SEQ_WBS36 = '9';
		private const char SEQ_WBS37 = ':';
		private const char SEQ_WBS38 = ';';
		private const char SEQ_WBS39 = '<';
		private const char SEQ_WBS40 = '=';
		/// <summary>
		/// Maps to level 41 in WbsSequenceMap, so IsWbs accepts it and SeqCharToWbsIndex returns 40
		/// for it. It has no entry in SequenceColumnMap.
		/// </summary>
		private const char SEQ_BOGUS_WBS41 = '?';

		/// <summary>
		/// SequenceMap, right after this, turns a SequenceDefinition into its slot character.
		/// SequenceColumnMap has no entry for SEQ_NULL, SEQ_PHASE_ITEM or SEQ_BOGUS_WBS41, so
		/// column lookups must tolerate a missing key.
		/// </summary>
		private const char SEQ_ASSEMBLY_IDENTITY_ONLY = 'z';


		/// <summary>
		/// A dictionary to associate the SequenceDefinition constants with the characters.
		/// </summary>
		internal static Dictionary<SequenceDefinition, char> SequenceMap { get; } =
			new Dictionary<SequenceDefinition, char> {
				{SequenceDefinition.Null, SEQ_NULL},
				{SequenceDefinition.MaterialClass, MaterialClassSortSequenceChar},
				{SequenceDefinition.ItemDescription, SEQ_ITEM_DESCRIPTION},
				{SequenceDefinition.GroupPhase, GroupPhaseSortSequenceChar},
				{SequenceDefinition.PhaseItem, SEQ_PHASE_ITEM},
				{SequenceDefinition.Item, SEQ_ITEM},
				{SequenceDefinition.JobCostPhase, JobCostPhaseSequenceChar},
				{SequenceDefinition.Location, LocationSortSequenceChar},
				{SequenceDefinition.Alternate, AlternateSequenceChar},
				{SequenceDefinition.Model, ModelSortSequenceChar},
				{SequenceDefinition.BomPosition, SEQ_BOM_POSITION},
				{SequenceDefinition.Phase, PhaseSortSequenceChar},
				{SequenceDefinition.Subcontractor, SubcontractorSortSequenceChar},
				{SequenceDefinition.Takeoff, TakeoffSortSequenceChar},
				{SequenceDefinition.PriceCode, PriceCodeSortSequenceChar},
				{SequenceDefinition.ModelSequence, SEQ_MODEL_SEQUENCE},
				{SequenceDefinition.Assembly, AssemblySequenceChar},
				{SequenceDefinition.Ordinality, SEQ_ORDINALITY},
				{SequenceDefinition.CombinedAssembly, CombinedAssemblySequenceChar},
				// WBS levels, in order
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
				// And then the bogus one
				{SequenceDefinition.BogusWbs41, SEQ_BOGUS_WBS41},
				{SequenceDefinition.AssemblyIdentityOnly, SEQ_ASSEMBLY_IDENTITY_ONLY},
				{SequenceDefinition.Vendor, VendorSortSequenceChar}
			};

		// Maps a sequence character to the column name, when there is one.
		//
		internal static Dictionary<char, string> SequenceColumnMap { get; } = new Dictionary<char, string> {
				{MaterialClassSortSequenceChar, SEQCOL_MATERIAL_CLASS},
				{SEQ_ITEM_DESCRIPTION, SEQCOL_ITEM_DESCRIPTION},
				{GroupPhaseSortSequenceChar, SEQCOL_GROUP_PHASE},
				{SEQ_ITEM, SEQCOL_ITEM},
				{JobCostPhaseSequenceChar, SEQCOL_JCPHASE},
				{LocationSortSequenceChar, SEQCOL_LOCATION},
				{AlternateSequenceChar, SEQCOL_ALTERNATE},
				{ModelSortSequenceChar, SEQCOL_MODEL},
				{SEQ_BOM_POSITION, SEQCOL_BOM_POSITION},
				{PhaseSortSequenceChar, SEQCOL_PHASE},
				{SubcontractorSortSequenceChar, SEQCOL_SUBCONTRACTOR},
				{TakeoffSortSequenceChar, SEQCOL_TAKEOFF},
				{PriceCodeSortSequenceChar, SEQCOL_PRICE_CODE},
				{SEQ_MODEL_SEQUENCE, SEQCOL_MODEL_SEQUENCE},
				{AssemblySequenceChar, SEQCOL_ASSEMBLY},
				{SEQ_ORDINALITY, SEQCOL_ORDINALITY},
				{CombinedAssemblySequenceChar, SEQCOL_COMBINED_ASSEMBLY},
				// And then the WBS ones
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
				{SEQ_WBS40, SEQCOL_WBS40},
				{SEQ_ASSEMBLY_IDENTITY_ONLY, SEQCOL_ASSEMBLY_IDENTITY_ONLY},
				{VendorSortSequenceChar, SEQCOL_VENDOR}
			};

		// Maps a sequence character to a 1-origin WBS sequence index.
		//
		internal static Dictionary<char, int> WbsSequenceMap { get; } = new Dictionary<char, int> {
				{SEQ_WBS01, 01},
				{SEQ_WBS02, 02},
				{SEQ_WBS03, 03},
				{SEQ_WBS04, 04},
				{SEQ_WBS05, 05},
				{SEQ_WBS06, 06},
				{SEQ_WBS07, 07},
				{SEQ_WBS08, 08},
				{SEQ_WBS09, 09},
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
				{SEQ_BOGUS_WBS41, 41}
			};
		#endregion

		#region Ghost fields
		/// <summary>
		/// Each column name is a field name wrapped in square brackets. It is built with nameof, so
		/// renaming the field constant in the entity it comes from changes the string too.
		/// </summary>
		private const string SEQCOL_MATERIAL_CLASS = "[" + nameof(BomDefinitionEntity.FieldNames.BomClass) + "]";
		private const string SEQCOL_ITEM_DESCRIPTION = "[" + nameof(ItemCommonDefinitionEntity.FieldNames.Description) + "]";
		private const string SEQCOL_GROUP_PHASE = "[" + nameof(GroupDefinitionEntity.FieldNames.GroupPhase) + "]";
		private const string SEQCOL_ITEM = "[" + nameof(ItemMasterEntity.FieldNames.ItemCode) + "]";
		private const string SEQCOL_JCPHASE = "[" + nameof(ItemEntity.FieldNames.CombinedJcCostCode) + "]";
		private const string SEQCOL_LOCATION = "[" + nameof(ItemMasterEntity.FieldNames.Location) + "]";
		/// <summary>
		/// The one column name written as a literal rather than taken from nameof.
		/// </summary>
		private const string SEQCOL_ALTERNATE = "[AlternateId]";
		private const string SEQCOL_MODEL = "[" + nameof(ModelEntity.FieldNames.ModelName) + "]";
		private const string SEQCOL_BOM_POSITION = "[" + nameof(BomCrossRefEntity.FieldNames.BomPosition) + "]";
		private const string SEQCOL_PHASE = "[" + nameof(ItemMasterEntity.FieldNames.PhaseCode) + "]";
		private const string SEQCOL_SUBCONTRACTOR = "[" + nameof(ItemMasterEntity.FieldNames.SubcontractorCompanySortAs) + "]";
		private const string SEQCOL_TAKEOFF = "[" + nameof(ItemEntity.FieldNames.SequenceNumber) + "]";
		private const string SEQCOL_PRICE_CODE = "[" + nameof(ItemEntity.FieldNames.PriceUpdateCode) + "]";
		private const string SEQCOL_MODEL_SEQUENCE = "[" + nameof(ItemEntity.FieldNames.ModelId) + "]";
		private const string SEQCOL_ASSEMBLY = "[" + nameof(AssemblyMasterEntity.FieldNames.AssemblyName) + "]";
		private const string SEQCOL_ORDINALITY = "[" + nameof(ItemEntity.FieldNames.AssemblyOrdinality) + "]";
		private const string SEQCOL_COMBINED_ASSEMBLY = "[" + nameof(AssemblyMasterEntity.FieldNames.CombinedAssemblyId) + "]";
		// And then the WBS ones
		private const string SEQCOL_WBS01 = "[" + nameof(WbsItemEntity.FieldNames.Wbs01) + "]";
		private const string SEQCOL_WBS02 = "[" + nameof(WbsItemEntity.FieldNames.Wbs02) + "]";
		private const string SEQCOL_WBS03 = "[" + nameof(WbsItemEntity.FieldNames.Wbs03) + "]";
		private const string SEQCOL_WBS04 = "[" + nameof(WbsItemEntity.FieldNames.Wbs04) + "]";
		private const string SEQCOL_WBS05 = "[" + nameof(WbsItemEntity.FieldNames.Wbs05) + "]";
		private const string SEQCOL_WBS06 = "[" + nameof(WbsItemEntity.FieldNames.Wbs06) + "]";
		private const string SEQCOL_WBS07 = "[" + nameof(WbsItemEntity.FieldNames.Wbs07) + "]";
		private const string SEQCOL_WBS08 = "[" + nameof(WbsItemEntity.FieldNames.Wbs08) + "]";
		private const string SEQCOL_WBS09 = "[" + nameof(WbsItemEntity.FieldNames.Wbs09) + "]";
		private const string SEQCOL_WBS10 = "[" + nameof(WbsItemEntity.FieldNames.Wbs10) + "]";
		private const string SEQCOL_WBS11 = "[" + nameof(WbsItemEntity.FieldNames.Wbs11) + "]";
		private const string SEQCOL_WBS12 = "[" + nameof(WbsItemEntity.FieldNames.Wbs12) + "]";
		private const string SEQCOL_WBS13 = "[" + nameof(WbsItemEntity.FieldNames.Wbs13) + "]";
		private const string SEQCOL_WBS14 = "[" + nameof(WbsItemEntity.FieldNames.Wbs14) + "]";
		private const string SEQCOL_WBS15 = "[" + nameof(WbsItemEntity.FieldNames.Wbs15) + "]";
		private const string SEQCOL_WBS16 = "[" + nameof(WbsItemEntity.FieldNames.Wbs16) + "]";
		private const string SEQCOL_WBS17 = "[" + nameof(WbsItemEntity.FieldNames.Wbs17) + "]";
		private const string SEQCOL_WBS18 = "[" + nameof(WbsItemEntity.FieldNames.Wbs18) + "]";
		private const string SEQCOL_WBS19 = "[" + nameof(WbsItemEntity.FieldNames.Wbs19) + "]";
		private const string SEQCOL_WBS20 = "[" + nameof(WbsItemEntity.FieldNames.Wbs20) + "]";
		private const string SEQCOL_WBS21 = "[" + nameof(WbsItemEntity.FieldNames.Wbs21) + "]";
		private const string SEQCOL_WBS22 = "[" + nameof(WbsItemEntity.FieldNames.Wbs22) + "]";
		private const string SEQCOL_WBS23 = "[" + nameof(WbsItemEntity.FieldNames.Wbs23) + "]";
		private const string SEQCOL_WBS24 = "[" + nameof(WbsItemEntity.FieldNames.Wbs24) + "]";
		private const string SEQCOL_WBS25 = "[" + nameof(WbsItemEntity.FieldNames.Wbs25) + "]";
		private const string SEQCOL_WBS26 = "[" + nameof(WbsItemEntity.FieldNames.Wbs26) + "]";
		private const string SEQCOL_WBS27 = "[" + nameof(WbsItemEntity.FieldNames.Wbs27) + "]";
		private const string SEQCOL_WBS28 = "[" + nameof(WbsItemEntity.FieldNames.Wbs28) + "]";
		private const string SEQCOL_WBS29 = "[" + nameof(WbsItemEntity.FieldNames.Wbs29) + "]";
		private const string SEQCOL_WBS30 = "[" + nameof(WbsItemEntity.FieldNames.Wbs30) + "]";
		private const string SEQCOL_WBS31 = "[" + nameof(WbsItemEntity.FieldNames.Wbs31) + "]";
		private const string SEQCOL_WBS32 = "[" + nameof(WbsItemEntity.FieldNames.Wbs32) + "]";
		private const string SEQCOL_WBS33 = "[" + nameof(WbsItemEntity.FieldNames.Wbs33) + "]";
		private const string SEQCOL_WBS34 = "[" + nameof(WbsItemEntity.FieldNames.Wbs34) + "]";
		private const string SEQCOL_WBS35 = "[" + nameof(WbsItemEntity.FieldNames.Wbs35) + "]";
		private const string SEQCOL_WBS36 = "[" + nameof(WbsItemEntity.FieldNames.Wbs36) + "]";
		private const string SEQCOL_WBS37 = "[" + nameof(WbsItemEntity.FieldNames.Wbs37) + "]";
		private const string SEQCOL_WBS38 = "[" + nameof(WbsItemEntity.FieldNames.Wbs38) + "]";
		private const string SEQCOL_WBS39 = "[" + nameof(WbsItemEntity.FieldNames.Wbs39) + "]";
		private const string SEQCOL_WBS40 = "[" + nameof(WbsItemEntity.FieldNames.Wbs40) + "]";
		private const string SEQCOL_ASSEMBLY_IDENTITY_ONLY = "[" + nameof(ItemEntity.FieldNames.AssemblyId) + "]";
		private const string SEQCOL_VENDOR = "[" + nameof(ItemMasterEntity.FieldNames.VendorCompanySortAs) + "]";
		#endregion ghost fields

		/// <summary>
		/// Backing field for OriginalValues. Null means no snapshot has been taken since
		/// construction or since SetOriginalValuesToNull.
		/// </summary>
		private _SequenceValues originalValues;

		#region Constructors / static initialization

		/// <summary>
		/// Builds a new, unsaved entity in AddPending state with empty values and a placeholder Id.
		/// </summary>
		internal SequenceInfoEntity()
			: this(new _SequenceValues(), EntityState.AddPending)
		{
			// HasBeenWritten treats only a positive Id as stored, so this Id affects that check
			// only if it is greater than zero.
			CurrentValues.Id = NextPseudoInt32Id;
		}

		/// <summary>
		/// Wraps an existing value record in the given state; the record is stored by reference,
		/// not copied.
		/// </summary>
		internal SequenceInfoEntity(_SequenceValues values, EntityState entityState)
			: base(entityState)
		{
			CurrentValues = values;
		}

		#endregion

		/// <summary> A sequences string with all sort sequences undefined (zero). </summary>
		internal static string UndefinedSequence => new string(SEQ_NULL, MaximumItemListSequencesLength);

		#region Properties


		/// <remarks>
		/// Do not call this in a loop calling GetSequenceString(UserDefinedSequenceNumber.Sequence2), for example,
		/// as that does a Substring() operation internally every time.
		/// </remarks>
		public string ItemListSequences
		{
			// May be null or of the wrong length until SetDefault has run; GetSequenceString
			// relies on it being at least 40 characters.
			get { return CurrentValues.ItemListSequences; }
			// OriginalValues.ItemListSequences is evaluated as an argument before SetPropertyValue
			// runs, so the first set on a clean entity snapshots the values before anything is
			// changed.
			internal set { SetPropertyValue(nameof(this.ItemListSequences), ref CurrentValues.ItemListSequences, value, OriginalValues.ItemListSequences); }
		}

		/// <summary>
		/// The four name properties follow the same snapshot-then-set pattern as ItemListSequences;
		/// names are limited to MaximumSequenceNameLength only by validation, not by the setter.
		/// </summary>
		public string Sequence1Name
		{
			get { return CurrentValues.Sequence1Name; }
			set { SetPropertyValue(nameof(this.Sequence1Name), ref CurrentValues.Sequence1Name, value, OriginalValues.Sequence1Name); }
		}

		public string Sequence2Name
		{
			get { return CurrentValues.Sequence2Name; }
			set { SetPropertyValue(nameof(this.Sequence2Name), ref CurrentValues.Sequence2Name, value, OriginalValues.Sequence2Name); }
		}

		public string Sequence3Name
		{
			get { return CurrentValues.Sequence3Name; }
			set { SetPropertyValue(nameof(this.Sequence3Name), ref CurrentValues.Sequence3Name, value, OriginalValues.Sequence3Name); }
		}

		public string Sequence4Name
		{
			get { return CurrentValues.Sequence4Name; }
			set { SetPropertyValue(nameof(this.Sequence4Name), ref CurrentValues.Sequence4Name, value, OriginalValues.Sequence4Name); }
		}
		#endregion

		#region Internal properties

		/// <summary>
		/// Settable only through the constructor; the setters modify fields of this object in place
		/// through ref arguments.
		/// </summary>
		internal _SequenceValues CurrentValues { get; }

		/// <summary> Contains the original values if the current values were modified. </summary>
		internal _SequenceValues OriginalValues
		{
			// Reading this property creates the snapshot as a shallow copy of the current values
			// if none exists yet, so the snapshot reflects the values at the moment of first
			// access.
			get
			{
				if (originalValues == null)
					OriginalValues = CurrentValues.ShallowCopy();
				return originalValues;
			}
			private set{
                originalValues = value;
            }
		}

		/// <summary>
		/// Reports whether the entity has unsaved changes relative to its snapshot.
		/// </summary>
		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get {
				// Reads the field rather than the property, so the check itself never creates a
				// snapshot; no snapshot means no setter has run, hence no change.
				if (originalValues == null)
					return true;
				// The override in this class is empty, so CurrentValues is already up to date when
				// compared.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual(OriginalValues);
			}
		}

		/// <summary>
		/// The entity exists in both database kinds named by StandardDBAndEstimate.
		/// </summary>
		internal override EntityDBTypes EntityDBTypes => EntityDBTypes.StandardDBAndEstimate;
		#endregion

		#region Protected properties
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override bool HasBeenWritten
		{
			// A positive Id is the only sign of a stored record; zero or negative counts as not
			// yet written.
			get { return (CurrentValues.Id > 0); }
		}
		#endregion

		#region Public methods

		/// <summary>
		/// Maps a slot number to its name property; invalid numbers throw before the switch.
		/// </summary>
		internal string GetSequenceName(UserDefinedSequenceNumber number)
		{
			// Rejects anything outside Sequence1..Sequence4, so the default branch is reached only
			// for values that pass this range check but match no case.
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
		/// Mirror of GetSequenceName; assignment goes through the property setter, so change
		/// tracking and the snapshot apply.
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

		/// <summary>
		/// Returns the 10-character slot for the number, for example Sequence3, taken as 2, gives
		/// characters 20 to 29.
		/// </summary>
		internal string GetSequenceString(UserDefinedSequenceNumber number)
		{
			ValidateSequenceNumber(number);
			// The offset assumes Sequence1..Sequence4 convert to 0..3; a larger value would start
			// past the 40-character string and Substring would throw.
			var start = (int)number * SortSequenceLength;
			// Each call allocates a new substring, which is why the remarks on ItemListSequences
			// warn against calling this repeatedly in a loop.
			return this.ItemListSequences.Substring(start, SortSequenceLength);
		}

		/// <summary>
		/// Replaces exactly one slot; the value must be exactly SortSequenceLength characters.
		/// </summary>
		internal void SetSequenceString(UserDefinedSequenceNumber number, string value)
		{
			ValidateSequenceNumber(number);

			// Null and empty get their own message, which is separate from the wrong-length
			// message below.
			if (string.IsNullOrEmpty(value))
			{
				string message = string.Format(CultureInfo.CurrentCulture, ValidationStrings.UserDefinedSortSequenceValueOutOfRangeMsg, value);
				throw new ArgumentOutOfRangeException("value", value, message);
			}
			// A value of 9 or 11 characters is rejected rather than padded or truncated, so
			// neighbouring slots are never shifted.
			if (value.Length != SortSequenceLength)
			{
				string message = string.Format(CultureInfo.CurrentCulture, ValidationStrings.UserDefinedSortSequenceValueLengthOutOfRangeMsg,
																		value, SortSequenceLength);
				throw new ArgumentOutOfRangeException("value", value, message);
			}

			// Find proper place and overlay value string with the new value
			var startIndex = (int)number * SortSequenceLength;
			// For Sequence2, startIndex 10 and endIndex 20, so characters 10 to 19 are replaced
			// and the other 30 stay as they are.
			var endIndex = startIndex + SortSequenceLength;
			// Strings are immutable, so the whole 40-character string is copied, patched and
			// rebuilt.
			var sequences = this.ItemListSequences.ToCharArray();
			for (var i = startIndex; i < endIndex; i++) {
				sequences[i] = value[i - startIndex];
			}
			// Assigning through the property, not the field, lets SetPropertyValue record the
			// change against the snapshot.
			this.ItemListSequences = new string(sequences);
		}

		/// <summary>
		/// Sets the sort sequence string to this.ItemListSequences, ensuring that it is defined.
		/// (i.e., not the default empty string, which some code might erroneously use in some contexts)
		/// and that it has the correct length.
		///
		/// For all four user-defined sequences, if a sequence refers to a WBS level whose
		/// description string is empty or whose value length is zero, then that sequence is
		/// changed to undefined.
		///
		/// Note that this handles only the user-defined sorts, not the BOM/assembly ones.
		/// </summary>
		internal void SetDefault(WbsDefinitionEntityCollection entities)
		{
			// The collection is indexed by WBS level below, so it must hold a definition (or null)
			// for every level a slot may refer to.
			if (entities == null) throw new ArgumentNullException(nameof(entities));

			// Any string that is missing or not exactly 40 characters is discarded whole and
			// replaced by all '0', so partial data is not kept.
			if (string.IsNullOrEmpty(this.ItemListSequences) || this.ItemListSequences.Length != SequenceStringLength)
			{
				this.ItemListSequences = UndefinedSequence;
			}

			// Enumerates every member of UserDefinedSequenceNumber; each must pass
			// ValidateSequenceNumber, or GetSequenceString throws.
			var udss = Enum.GetValues(typeof (UserDefinedSequenceNumber));
			foreach (UserDefinedSequenceNumber udsn in udss)
			{
				// Each slot is scanned character by character for WBS codes.
				var sequence = GetSequenceString(udsn);
				for (var i = 0; i < SortSequenceLength; i++)
				{
					// Non-WBS codes and '0' fillers are left alone; only WBS references are
					// checked against the definitions.
					var seq = sequence[i];
					if (IsWbs(seq))
					{
						// Converts the code to a 0-based level index, for example 'a' to 0 and '='
						// to 39.
						var index = SeqCharToWbsIndex(seq);
						if (!IsValidWbsDefinition(entities, index))
						{
							// A single unusable WBS level clears the whole slot, not just that
							// character, because the rest of the sort would no longer be
							// meaningful on its own.
							sequence = new string(SEQ_NULL, SortSequenceLength);
							SetSequenceString(udsn, sequence);
							// The slot is now all '0', so scanning the rest of it would find
							// nothing.
							break;
						}
					}
				}
			}

			// Here, walk backwards through sequences 4, 3, and 2, and if the one before it is undefined, just
			// shift this one and the ones after it _up_.
			//
			for (var s = 3; s >= 1; s--)
			{
				// s runs 3, 2, 1 (the fourth, third and second slots), each compared with the slot
				// before it. A slot counts as defined when its first character is not '0'.
				var thisSeqString = GetSequenceString((UserDefinedSequenceNumber)s);
				var priorSeqString = GetSequenceString((UserDefinedSequenceNumber)(s-1));

				// Worked example with slots [A, 0, 0, D]. At s=3, D moves up, giving [A, 0, D, 0].
				// At s=2, D moves again, giving [A, D, 0, 0]. At s=1 nothing changes. Walking
				// backwards is what lets one slot rise through several gaps.
				if (thisSeqString[0] != SEQ_NULL && priorSeqString[0] == SEQ_NULL)
				{
					// Do this in forward order.
					//
					for (var i = s; i < MaxUserDefinedSortSequences; i++)
					{
						// Copying upward from s reads each slot before it is overwritten, so no
						// slot is lost during the shift.
						var refSeq = GetSequenceString((UserDefinedSequenceNumber)i);
						SetSequenceString((UserDefinedSequenceNumber)(i - 1), refSeq);
					}
					// After shifting, the last slot holds a stale copy, so it is cleared.
					SetSequenceString(UserDefinedSequenceNumber.Sequence4, new string(SEQ_NULL, SortSequenceLength));
				}
			}

			// Then, if the first one is still undefined, reset all of them to a location/phase sort,
			// followed by a WBS level 1/phase sort when WBS level 1 is defined.
			//
			if (GetSequenceString(UserDefinedSequenceNumber.Sequence1)[0] == SEQ_NULL)
			{
                // With no usable first slot, all four slots are reset before the default sort is
                // written.
                this.ItemListSequences = new string(SEQ_NULL, MaximumItemListSequencesLength);
                // Slot 1 becomes 'L', 'P' followed by eight '0', that is, location then phase.
                char[] locationPhaseSorting = GetSequenceString(UserDefinedSequenceNumber.Sequence1).ToCharArray();
                locationPhaseSorting[0] = LocationSortSequenceChar;
                locationPhaseSorting[1] = PhaseSortSequenceChar;
                SetSequenceString(UserDefinedSequenceNumber.Sequence1, new string(locationPhaseSorting));

                // Index 0 is WBS level 1; slot 2 becomes 'a', 'P' followed by eight '0' only when
                // that level has a description and a non-zero value length.
                if (IsValidWbsDefinition(entities, 0))
				{
					char[] wbs1Sorting = GetSequenceString(UserDefinedSequenceNumber.Sequence2).ToCharArray();
					wbs1Sorting[0] = SEQ_WBS01;
					wbs1Sorting[1] = PhaseSortSequenceChar;
					SetSequenceString(UserDefinedSequenceNumber.Sequence2, new string(wbs1Sorting));
				}
			}
		}

		/// <summary>
		/// True for the 40 WBS codes and for SEQ_BOGUS_WBS41; false for '0' and every other code.
		/// </summary>
		internal static bool IsWbs(char sequence)
		{
			return WbsSequenceMap.ContainsKey(sequence);
		}

		/// <summary>
		/// Converts a WBS code to a 0-based index into the WBS definitions, from 0 to 40 for the
		/// bogus code.
		/// </summary>
		internal static int SeqCharToWbsIndex(char sequence)
		{
			if (!WbsSequenceMap.ContainsKey(sequence))
			{
				throw new ArgumentOutOfRangeException(
					string.Format(CultureInfo.CurrentCulture, ValidationStrings.SequenceOutOfRangeMsg, sequence));
			}

			// WbsSequenceMap stores 1-origin levels, so subtracting 1 gives a list index; for
			// example 'k' maps to 11 and returns 10.
			return WbsSequenceMap[sequence] - 1;
		}

		// Deleting this entity is not supported.
		public override void Delete()
		{
			// Every call throws; this entity type can be created and edited but not deleted.
			throw CreateDeleteNotSupportedException();
		}

		public override string ToString()
		{
			// Gives only the type name, for example "<SequenceInfoEntity>", and no field values.
			return "<" + this.GetType().Name + ">";
		}
		#endregion

		#region Internal methods

		/// <summary>
		/// Empty because this entity holds no references to other entities to visit.
		/// </summary>
		internal override void VisitRelatedEntities(EntityVisitor visitor)
		{
		}

		/// <summary>
		/// Returning null matches Rollback below, which ignores its argument.
		/// </summary>
		internal override object GetDataForRollback()
		{
			return null; // Nothing to save here
		}

		internal override void Rollback(object rollbackData)
		{
			// Nothing to do here
		}

		/// <summary>
		/// Left empty: this class does nothing when asked to mark its identity invalid.
		/// </summary>
		internal override void SetInvalidIdentity()
		{
		}

		/// <summary>
		/// Left empty because the properties write straight into CurrentValues, so there is nothing
		/// to copy back first.
		/// </summary>
		internal override void SerializeToCurrentValues(){ }

		/// <summary>
		/// Clearing the snapshot makes the entity compare as unchanged, and the next setter takes a
		/// fresh snapshot.
		/// </summary>
		internal override void SetOriginalValuesToNull()
		{
			// Goes through the private setter, which only writes the backing field.
			this.OriginalValues = null;
		}

		#endregion

		#region Private/protected methods

		[EditorBrowsable(EditorBrowsableState.Never)]
		protected override void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			// Each validator is given the property name being checked, and the helpers receive
			// both that name and the one they handle. ItemListSequences must be exactly 40
			// characters, while each name may be at most 25.
			StringValidator.TryValidatePropertyFixedLength(propertyName, nameof(ItemListSequences), SequenceStringLength, this.ItemListSequences, results);

			// The four name checks are identical except for the property they read.
			StringValidator.TryValidatePropertyLength(propertyName, nameof(Sequence1Name), SequenceInfoEntity.MaximumSequenceNameLength, Sequence1Name, results);
			StringValidator.TryValidatePropertyLength(propertyName, nameof(Sequence2Name), SequenceInfoEntity.MaximumSequenceNameLength, Sequence2Name, results);
			StringValidator.TryValidatePropertyLength(propertyName, nameof(Sequence3Name), SequenceInfoEntity.MaximumSequenceNameLength, Sequence3Name, results);
			StringValidator.TryValidatePropertyLength(propertyName, nameof(Sequence4Name), SequenceInfoEntity.MaximumSequenceNameLength, Sequence4Name, results);
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException carrying the numeric value for anything outside the
		/// Sequence1..Sequence4 range.
		/// </summary>
		private static void ValidateSequenceNumber(UserDefinedSequenceNumber number)
		{
			// The range check relies on the four members being ordered, so any value between them
			// passes.
			if(number >= UserDefinedSequenceNumber.Sequence1 && number <= UserDefinedSequenceNumber.Sequence4){
				return;
            }

            string message =
				string.Format(CultureInfo.CurrentCulture, ValidationStrings.UserDefinedSortSequenceNumberOutOfRangeMsg, (int)number);
			throw new ArgumentOutOfRangeException("number", number, message);			
		}

		/// <summary>
		/// A WBS level can be sorted on only if its definition exists, has a non-empty description
		/// and has a non-zero formatted value length.
		/// </summary>
		private static bool IsValidWbsDefinition(IList<WbsDefinitionEntity> definitions, int wbsIndex)
		{
			// The index is used directly on the list, so it must be within the list's count.
			WbsDefinitionEntity definition = definitions[wbsIndex];
            // The null-conditional treats a null definition as having an empty description, so a
            // missing definition makes the method return false rather than throw.
            return !string.IsNullOrEmpty(definition?.Description) && definition.FormattedWbsValueLength != 0;
		}
		#endregion
	}
}
