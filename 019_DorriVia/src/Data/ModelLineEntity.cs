using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using DorriVia.Windows.Media;

namespace DorriVia.Data
{
	/// <summary>
	/// Estimating model line entity class
	/// </summary>
	[EntityCollectionType(typeof(ModelLineEntityCollection))]
	[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "This is a simple data object for all line types")]
	public sealed class ModelLineEntity : Entity, IEquatable<ModelLineEntity>
	{
		#region Constant Fields
		/// <summary>
		/// Limit obtained from: AssemblyLine.AsnLw
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public const int MaximumQuestionAnswerLength = 256;

		/// <summary>
		/// AssemblyLine.TxtText
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		internal const int MaximumTextLength = 420;

		/// <summary>
		/// AssemblyLine.VarBody
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		internal const int MaximumQuestionDefaultLength = 420;

		/// <summary>
		/// Model.RelatedHelpLet
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		internal const int MaximumQuestionHelpLength = 420;

		/// <summary>
		/// AssemblyLine.VarMax
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		internal const int MaximumQuestionMaximumValueLength = 50;

		/// <summary>
		/// AssemblyLine.VarMin
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		internal const int MaximumQuestionMinimumValueLength = 50;

		/// <summary>
		/// AssemblyLine.VarName
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		internal const int MaximumQuestionNameLength = 20;
		#endregion

		#region Fields
		private ModelEntity parentEntity;
		private ModelFontInfo fontInfo;
		private ModelLineValues originalValues;
		#endregion

		#region Constructors
		internal ModelLineEntity()
			: this( new ModelLineValues(), EntityState.AddPending )
		{
			// A new line gets a pseudo id until it is written. HasBeenWritten, Equals and the lazy
			// reads treat only positive ids as stored.
			Id = NextPseudoInt32Id;
		}

		/// <summary>
		/// internal construction
		/// </summary>
		internal ModelLineEntity( ModelLineKind kind )
			: this()
		{
			// This runs after the parameterless constructor, so the line already has its pseudo id
			// and AddPending state when the kind is recorded.
			LineKind = kind;
		}

		/// <summary>
		/// internal construction
		/// </summary>
		[SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Consolidating entity states into one class" )]
		internal ModelLineEntity( ModelLineValues values, EntityState entityState )
			: base( entityState )
		{
			// No baseline exists yet. It is created on first use of OriginalValues.
			CurrentValues = values;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the kind of this model line. Note: this is readonly after construction.
		/// </summary>
		public ModelLineKind LineKind
		{
			get => (ModelLineKind) CurrentValues.LineType;
			internal set => SetPropertyValue( nameof( LineKind ), ref CurrentValues.LineType, (int) value, OriginalValues.LineType );
		}

		/// <summary>
		/// Gets the kind of answers to questions that this line offers.
		/// </summary>
		public ModelLineQuestionAnswerKind QuestionAnswerKind
		{
			get
			{
				// QuestionFile answers are treated as text, and the drop-down kinds follow their
				// value type. Lines that are not questions give None.
				switch ( LineKind )
				{
					case ModelLineKind.QuestionNumber:
					case ModelLineKind.QuestionDropDownNumber:
						return ModelLineQuestionAnswerKind.Number;
					case ModelLineKind.QuestionFile:
					case ModelLineKind.QuestionString:
					case ModelLineKind.QuestionDropDownText:
						return ModelLineQuestionAnswerKind.Text;
					case ModelLineKind.QuestionCheckbox:
						return ModelLineQuestionAnswerKind.Checkbox;
					default:
						return ModelLineQuestionAnswerKind.None;
				}
			}
		}

		/// <summary>
		/// Gets or internally sets whether the description is used.
		/// </summary>
		public bool UseLine
		{
			get => CurrentValues.UseLine;
			internal set => SetPropertyValue( nameof( UseLine ), ref CurrentValues.UseLine, value, OriginalValues.UseLine );
		}

		/// <summary>
		/// Gets or internally sets the display line number relative to the model.
		/// </summary>
		public int DisplaySequence
		{
			get => CurrentValues.DisplaySequence;
			internal set => SetPropertyValue( nameof( DisplaySequence ), ref CurrentValues.DisplaySequence, value, OriginalValues.DisplaySequence );
		}

		/// <summary>
		/// Gets or internally sets the separator line thickness, when LineKind is Separator.
		/// </summary>
		public int SeparatorThickness
		{
			get => CurrentValues.SeparatorThickness;
			internal set => SetPropertyValue( nameof( SeparatorThickness ), ref CurrentValues.SeparatorThickness, value, OriginalValues.SeparatorThickness );
		}

		/// <summary>
		/// Gets or internally sets the maximum permitted number of decimal places when answering a question.
		/// </summary>
		public int QuestionDecimalPlaces
		{
			get => CurrentValues.QuestionDecimalPlaces;
			internal set => SetPropertyValue( nameof( QuestionDecimalPlaces ), ref CurrentValues.QuestionDecimalPlaces, value, OriginalValues.QuestionDecimalPlaces );
		}

		/// <summary>
		/// Gets or internally sets the maximum characters allowed in text when answering a question having an answer of Text.
		/// </summary>
		public int QuestionStringMaximumCharacters
		{
			get => CurrentValues.MaxChars;
			internal set => SetPropertyValue( nameof( QuestionStringMaximumCharacters ), ref CurrentValues.MaxChars, value, OriginalValues.MaxChars );
		}

		/// <summary>
		/// Gets or internally sets the text's alignment justification, when drawn.
		/// </summary>
		public System.Drawing.StringAlignment TextJustification
		{
			get => (System.Drawing.StringAlignment) CurrentValues.TextJustification;
			internal set => SetPropertyValue( nameof( TextJustification ), ref CurrentValues.TextJustification, (int) value, OriginalValues.TextJustification );
		}

		/// <summary>
		/// Gets or internally sets the alignment justification of the QuestionDefault when answering a question.
		/// </summary>
		public System.Drawing.StringAlignment QuestionJustification
		{
			get => (System.Drawing.StringAlignment) CurrentValues.QuestionJustification;
			internal set => SetPropertyValue( nameof( QuestionJustification ), ref CurrentValues.QuestionJustification, (int) value, OriginalValues.QuestionJustification );
		}

		/// <summary>
		/// Gets or internally sets whether the answer to this question is to be manual, including during resolve.
		/// </summary>
		public bool IsQuestionAnswerManual
		{
			get => CurrentValues.ManualAnswerToQuest;
			internal set => SetPropertyValue( nameof( IsQuestionAnswerManual ), ref CurrentValues.ManualAnswerToQuest, value, OriginalValues.ManualAnswerToQuest );
		}

		/// <summary>
		/// Gets or internally sets the color of the line's text.
		/// </summary>
		public RgbColor TextColor
		{
			get => RgbColor.FromRgb( CurrentValues.TextColor );
			internal set
			{
				var colorValue = value.ToRgb();
				SetPropertyValue( nameof( TextColor ), ref CurrentValues.TextColor, colorValue, OriginalValues.TextColor );
			}
		}

		/// <summary>
		/// Gets or internally sets the QuestionDefault during a solve, i.e. the answer result of a QuestionAnswer.
		/// </summary>
		public string QuestionAnswer
		{
			get => CurrentValues.QuestionAnswer;
			internal set => SetPropertyValue( nameof( QuestionAnswer ), ref CurrentValues.QuestionAnswer, value, OriginalValues.QuestionAnswer );
		}

		/// <summary>
		/// Gets or internally sets the help string, when answering a question.
		/// </summary>
		public string QuestionHelp
		{
			get => CurrentValues.QuestionHelp;
			internal set => SetPropertyValue( nameof( QuestionHelp ), ref CurrentValues.QuestionHelp, value, OriginalValues.QuestionHelp );
		}

		/// <summary>
		/// Gets or internally sets the maximum permitted string when answering a question.
		/// </summary>
		public string QuestionMaximumValue
		{
			get => CurrentValues.QuestionMaxValue;
			internal set => SetPropertyValue( nameof( QuestionMaximumValue ), ref CurrentValues.QuestionMaxValue, value, OriginalValues.QuestionMaxValue );
		}

		/// <summary>
		/// Gets a value indicating whether QuestionMinimumValue has been defined.
		/// </summary>
		public bool HasMinimumValue
		{
			get
			{
				var lineAnswerKind = QuestionAnswerKind;
				// Minimum and maximum bounds count only for Number and Text answers. A bound
				// string stored on a checkbox or non-question line is ignored.
				return ( lineAnswerKind == ModelLineQuestionAnswerKind.Number || lineAnswerKind == ModelLineQuestionAnswerKind.Text )
					&& !string.IsNullOrEmpty( QuestionMinimumValue );
			}
		}

		/// <summary>
		/// Gets or internally sets the minimum permitted string when answering a question.
		/// </summary>
		public string QuestionMinimumValue
		{
			get => CurrentValues.QuestionMinValue;
			internal set => SetPropertyValue( nameof( QuestionMinimumValue ), ref CurrentValues.QuestionMinValue, value, OriginalValues.QuestionMinValue );
		}

		/// <summary>
		/// Gets a value indicating whether QuestionMaximumValue has been defined.
		/// </summary>
		public bool HasMaximumValue
		{
			get
			{
				var lineAnswerKind = QuestionAnswerKind;
				// Same rule as HasMinimumValue, applied to the maximum string.
				return ( lineAnswerKind == ModelLineQuestionAnswerKind.Number || lineAnswerKind == ModelLineQuestionAnswerKind.Text )
					&& !string.IsNullOrEmpty( QuestionMaximumValue );
			}
		}

		/// <summary>
		/// Gets or internally sets the name of the answer as a variable name.
		/// </summary>
		public string QuestionName
		{
			get => CurrentValues.QuestionName;
			internal set => SetPropertyValue( nameof( QuestionName ), ref CurrentValues.QuestionName, value, OriginalValues.QuestionName );
		}

		/// <summary>
		/// Gets the font to use when displaying this line if <see cref="ModelLineEntity.UseLine"/> is true.
		/// </summary>
		public ModelFontInfo FontInfo
		{
			get
			{
				// The parse is cached. If it still leaves fontInfo null, the next read tries
				// again. A null, empty or whitespace encoding gives a null FontInfo.
				if ( fontInfo == null
					&& !string.IsNullOrWhiteSpace( EncodedFont ) )
				{
					fontInfo = ModelFontInfo.TryParse( EncodedFont );
				}

				return fontInfo;
			}
		}

		/// <summary>
		/// Gets or internally sets the column to sort drop down items on.
		/// </summary>
		public ModelQuestionColumn SortColumn
		{
			get => (ModelQuestionColumn) CurrentValues.ColumnToSortOn;
			internal set => SetPropertyValue( nameof( SortColumn ), ref CurrentValues.ColumnToSortOn, (int) value, OriginalValues.ColumnToSortOn );
		}

		/// <summary>
		/// Gets or internally sets the column sort direction when sorting drop down items.
		/// </summary>
		public ModelQuestionColumnSortOrder ColumnSortDirection
		{
			get => (ModelQuestionColumnSortOrder) CurrentValues.DirectionOfSort;
			internal set => SetPropertyValue( nameof( ColumnSortDirection ), ref CurrentValues.DirectionOfSort, (int) value, OriginalValues.DirectionOfSort );
		}

		/// <summary>
		/// Gets or internally sets the drop down item selected by default.
		/// </summary>
		public string ListItemDefault
		{
			get => CurrentValues.ListItemDefault;
			internal set => SetPropertyValue( nameof( ListItemDefault ), ref CurrentValues.ListItemDefault, value, OriginalValues.ListItemDefault );
		}

		/// <summary>
		/// Gets the drop down item answer obtained.
		/// </summary>
		public string ListItemAnswer
		{
			get => CurrentValues.ListItemAnswer;
			internal set => SetPropertyValue( nameof( ListItemAnswer ), ref CurrentValues.ListItemAnswer, value, OriginalValues.ListItemAnswer );
		}

		/// <summary>
		/// Gets or internally sets the image displayed on this line (if lazy read pending then it is read from the database before returning).
		/// </summary>
		public ModelImageEntity LineImage
		{
			get
			{
				LineImageNoLazyLoad = CheckEntityDeleted( LineImageNoLazyLoad );
				if ( IsLineImageReadPending )
				{
					// This assigns through the setter rather than the backing property, so the
					// image key column and change tracking stay in step with the loaded image.
					LineImage = UseStrategy<ModelImageEntity>( strategy =>
						strategy.ReadModelLineImageById( CurrentValues.ModelLineImageId ) );
				}

				return LineImageNoLazyLoad;
			}

			internal set
			{
				// C# cannot pass a property by ref, so the backing property goes through a local
				// and is written back after SetPropertyValue. The same key is also written into
				// ModelLineImageId.
				var lineImageValue = LineImageNoLazyLoad;
				SetPropertyValue<ModelImageEntity, int>( nameof( LineImage ), ref lineImageValue, value,
					ref CurrentValues.ModelLineImageId,
					() => OriginalValues.ModelLineImageId,
					ModelImageEntity.GetKey( value ) );
				LineImageNoLazyLoad = lineImageValue;
			}
		}

		/// <summary>
		/// Gets a value indicating whether read of LineImage has not yet been processed due to lazy loading.
		/// </summary>
		public bool IsLineImageReadPending
		{
			get
			{
				// Only a positive image key triggers a read, so zero means no image.
				return LineImageId > 0 && LineImageNoLazyLoad == null && IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// Gets a collection of fields in which assembly values may interact. 
		/// Fields can be instantiated as a new list if necessary, though it will happen at the parent model level.
		/// It may never be null.
		/// </summary>
		/// <remarks>
		/// Required due to special way field lines are attached to assembly lines
		/// </remarks>
		public ModelFieldEntityCollection Fields
		{
			get
			{
				if ( IsFieldsReadPending )
				{
					Fields = UseStrategy<ModelFieldEntityCollection>( strategy =>
						strategy.ReadModelFieldsByModelLineId( ParentId, Id ) );
				}

				// Fields is never null. When the lazy read does not apply (Id not positive, lazy
				// reading off), or it leaves the collection null, an empty collection is created
				// instead.
				EnsureFieldsExist();
				return FieldsNoLazyLoad;
			}

			internal set
			{
				FieldsNoLazyLoad = value;
				if ( FieldsNoLazyLoad != null )
				{
					// Every collection attached here, whether read, created or copied, is marked
					// internally read-only and parented to this line.
					FieldsNoLazyLoad.IsReadOnlyInternal = true;
					FieldsNoLazyLoad.ParentEntity = this;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether read of Fields has not yet been processed due to lazy loading.
		/// </summary>
		public bool IsFieldsReadPending
		{
			get
			{
				return Id > 0 && FieldsNoLazyLoad == null && IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// Gets a collection of list items (i.e. choices) for this line
		/// </summary>
		public ModelListItemEntityCollection ListItems
		{
			get
			{
				if ( IsListItemsReadPending )
				{
					ListItems = UseStrategy<ModelListItemEntityCollection>( strategy =>
						strategy.ReadModelListItemsByModelLineId( ParentId, Id ) );
				}

				EnsureListItemsExist();
				return ListItemsNoLazyLoad;
			}

			internal set
			{
				ListItemsNoLazyLoad = value;
				if ( ListItemsNoLazyLoad != null )
				{
					ListItemsNoLazyLoad.IsReadOnlyInternal = true;
					ListItemsNoLazyLoad.ParentEntity = this;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether read of ListItems has not yet been processed due to lazy loading.
		/// </summary>
		public bool IsListItemsReadPending
		{
			get
			{
				return Id > 0 && ListItemsNoLazyLoad == null && IsLazyReadingEnabled;
			}
		}

		/// <summary>
		/// Gets a collection of variables used by this line
		/// </summary>
		public ModelVariableEntityCollection Variables
		{
			get
			{
				if ( IsVariablesReadPending )
				{
					Variables = UseStrategy<ModelVariableEntityCollection>( strategy =>
						strategy.ReadModelVariablesByModelLineId( ParentId, Id ) );
				}

				EnsureVariablesExist();
				return VariablesNoLazyLoad;
			}

			internal set
			{
				VariablesNoLazyLoad = value;
				if ( VariablesNoLazyLoad != null )
				{
					VariablesNoLazyLoad.IsReadOnlyInternal = true;
					VariablesNoLazyLoad.ParentEntity = this;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether read of Variables has not yet been processed due to lazy loading.
		/// </summary>
		public bool IsVariablesReadPending
		{
			get
			{
				return Id > 0 && VariablesNoLazyLoad == null && IsLazyReadingEnabled;
			}
		}


		/// <summary>
		/// Gets a collection of takeoff quantities.
		/// </summary>
		public ModelTakeoffPassEntityCollection TakeoffPasses
		{
			get
			{
				if ( IsTakeoffPassesReadPending )
				{
					TakeoffPasses = UseStrategy<ModelTakeoffPassEntityCollection>( strategy =>
						strategy.ReadModelTakeoffPassesByModelLineId( ParentId, Id ) );
				}

				EnsurrenlaVioPassesExist();
				return TakeoffPassesNoLazyLoad;
			}

			internal set
			{
				TakeoffPassesNoLazyLoad = value;
				if ( TakeoffPassesNoLazyLoad != null )
				{
					TakeoffPassesNoLazyLoad.IsReadOnlyInternal = true;
					TakeoffPassesNoLazyLoad.ParentEntity = this;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether read of TakeoffPasses has not yet been processed due to lazy loading.
		/// </summary>
		public bool IsTakeoffPassesReadPending
		{
			get
			{
				return Id > 0 && TakeoffPassesNoLazyLoad == null && IsLazyReadingEnabled
					&& ConnectionInfo is EstimateConnectionInfo; // other connection kinds create their own takeoff pass entities
			}
		}

		/// <summary>
		/// Gets the assembly referenced assembly code (if any) (if lazy read pending then it is read from the database before returning).
		/// </summary>
		public StandardDBAssemblyEntity Assembly
		{
			get
			{
				if ( IsAssemblyReadPending )
				{
					// The cast holds because IsAssemblyReadPending requires a
					// StandardDBConnectionInfo.
					var service = new StandardDBAssemblyService( (StandardDBConnectionInfo) ConnectionInfo );
					Assembly = service.ReadAssembly( AssemblyName );
				}

				return AssemblyNoLazyLoad;
			}

			internal set
			{
				var assemblyValue = AssemblyNoLazyLoad;
				SetPropertyValue( nameof( Assembly ), ref assemblyValue, value,
					ref CurrentValues.AssemblyName,
					() => OriginalValues.AssemblyName,
					StandardDBAssemblyEntity.GetNameKey( value ) );
				AssemblyNoLazyLoad = assemblyValue;
			}
		}

		/// <summary>
		/// Gets a value indicating whether read of Assembly has not yet been processed due to lazy loading.
		/// </summary>
		public bool IsAssemblyReadPending
		{
			get
			{
				return !string.IsNullOrEmpty( AssemblyName ) && AssemblyNoLazyLoad == null && IsLazyReadingEnabled && ConnectionInfo is StandardDBConnectionInfo;
			}
		}

		/// <summary>
		/// Gets or internally sets the name of the assembly in a standard database referenced by this line
		/// </summary>
		public string AssemblyName
		{
			get
			{
				// Reading the name has a side effect. It copies the loaded assembly's name into
				// CurrentValues, or empty when that assembly is deleted or pending delete, which
				// clears the reference.
				if ( AssemblyNoLazyLoad != null )
				{
					CurrentValues.AssemblyName = AssemblyNoLazyLoad.IsEntityStateDeletedOrDeletePending
						? string.Empty : AssemblyNoLazyLoad.Name;
				}

				return CurrentValues.AssemblyName;
			}
			internal set => SetPropertyValue( nameof( AssemblyName ), ref CurrentValues.AssemblyName, value, OriginalValues.AssemblyName );
		}

		/// <summary>
		/// Gets the item associated with this line (if lazy read pending then it is read from the database before returning).
		/// </summary>
		public StandardDBItemEntity ItemEntity
		{
			get
			{
				if ( IsItemEntityReadPending )
				{
					// The cast holds because IsItemEntityReadPending requires a
					// StandardDBConnectionInfo.
					var service = new StandardDBItemService( (StandardDBConnectionInfo) ConnectionInfo );
					ItemEntity = service.ReadItem( PhaseCode, ItemCode );
				}

				return ItemEntityNoLazyLoad;
			}
			internal set
			{
				var itemValue = ItemEntityNoLazyLoad;
				// An item is keyed by two columns, so both the phase code and the item code are
				// tracked against their originals.
				SetPropertyValue( nameof( ItemEntity ), ref itemValue, value,
					ref CurrentValues.PhaseCode,
					ref CurrentValues.ItemCode,
					() => OriginalValues.PhaseCode,
					() => OriginalValues.ItemCode );
				ItemEntityNoLazyLoad = itemValue;
			}
		}

		/// <summary>
		/// Gets a value indicating whether read of Item has not yet been processed due to lazy loading.
		/// </summary>
		public bool IsItemEntityReadPending
		{
			get
			{
				// Both codes must be non-empty. A line with only one of them never triggers an
				// item read.
				return !string.IsNullOrEmpty( PhaseCode ) && !string.IsNullOrEmpty( ItemCode ) && ItemEntityNoLazyLoad == null && IsLazyReadingEnabled && ConnectionInfo is StandardDBConnectionInfo;
			}
		}

		/// <summary>
		/// These are values used for phase code and item code of the item attached to this line
		/// </summary>
		public string PhaseCode
		{
			get
			{
				// As with AssemblyName, a loaded item overrides the stored code, and a deleted
				// item blanks it.
				if ( ItemEntityNoLazyLoad != null )
				{
					CurrentValues.PhaseCode = ItemEntityNoLazyLoad.IsEntityStateDeletedOrDeletePending
																			 ? string.Empty : ItemEntityNoLazyLoad.PhaseCode;
				}

				return CurrentValues.PhaseCode;
			}
			internal set => SetPropertyValue( nameof( PhaseCode ), ref CurrentValues.PhaseCode, value, OriginalValues.PhaseCode );
		}

		/// <summary>
		/// These are values used for phase code and item code of the item attached to this line
		/// </summary>
		public string ItemCode
		{
			get
			{
				if ( ItemEntityNoLazyLoad != null )
				{
					CurrentValues.ItemCode = ItemEntityNoLazyLoad.IsEntityStateDeletedOrDeletePending
																			 ? string.Empty : ItemEntityNoLazyLoad.ItemCode;
				}

				return CurrentValues.ItemCode;
			}
			internal set => SetPropertyValue( nameof( ItemCode ), ref CurrentValues.ItemCode, value, OriginalValues.ItemCode );
		}

		/// <summary>
		/// Gets or internally sets the note (text) add as a note using the Note SpeedBid command.
		/// </summary>
		public string Note
		{
			get => CurrentValues.Note;
			internal set => SetPropertyValue( nameof( Note ), ref CurrentValues.Note, value, OriginalValues.Note );
		}

		/// <summary>
		/// Gets or internally sets the line number relative to the assembly it comes from.
		/// </summary>
		public int Number
		{
			get => CurrentValues.Number;
			internal set => SetPropertyValue( nameof( Number ), ref CurrentValues.Number, value, OriginalValues.Number );
		}

		/// <summary>
		/// Gets or internally sets the text (description typically) of this line.
		/// </summary>
		public string Text
		{
			get => CurrentValues.Text;
			internal set => SetPropertyValue( nameof( Text ), ref CurrentValues.Text, value, OriginalValues.Text );
		}

		/// <summary>
		/// Gets a value indicating whether the QuestionDefault is a formula.
		/// </summary>
		public bool IsQuestionDefaultAFormula
		{
			get => CurrentValues.IsQuestionDefaultAFormula;
			internal set => SetPropertyValue( nameof( IsQuestionDefaultAFormula ), ref CurrentValues.IsQuestionDefaultAFormula, value, OriginalValues.IsQuestionDefaultAFormula );
		}

		/// <summary>
		/// Gets a string value used at edit/entry time to find the answer to the question, whether manual or a literal string.
		/// </summary>
		public string QuestionDefault
		{
			get => CurrentValues.QuestionDefault;
			internal set => SetPropertyValue( nameof( QuestionDefault ), ref CurrentValues.QuestionDefault, value, OriginalValues.QuestionDefault );
		}

		/// <summary>
		/// Gets or internally sets the parent model entity.
		/// </summary>
		public ModelEntity ParentEntity
		{
			get => parentEntity;
			internal set
			{
				// This captures the key before the new parent is applied, so the two can be
				// compared afterwards.
				var oldParentId = ParentId;
				this.ParentId = ModelEntity.GetKey( value );
				bool parentIdChanged = ( ModelEntity.GetKey( value ) != oldParentId );

				parentEntity = value;

				// A parent change marks only an Unchanged line as Modified. Lines in any other
				// state keep their state.
				if ( parentIdChanged
					&& this.EntityStateNoUpdate == EntityState.Unchanged )
				{
					this.EntityState = EntityState.Modified;
				}
			}
		}

		/// <summary>
		/// Gets or sets whether this line starts a new page.
		/// </summary>
		internal bool StartNewPage
		{
			get => CurrentValues.StartNewPage;
			set => SetPropertyValue( nameof( StartNewPage ), ref CurrentValues.StartNewPage, value, OriginalValues.StartNewPage );
		}

		/// <summary>
		/// Gets or sets the formula deciding whether this line is used.
		/// </summary>
		internal string UseLineFormula
		{
			get => CurrentValues.UseLineFormula;
			set => SetPropertyValue( nameof( UseLineFormula ), ref CurrentValues.UseLineFormula, value, OriginalValues.UseLineFormula );
		}

		internal ModelImageEntity LineImageNoLazyLoad { get; private set; }

		internal StandardDBAssemblyEntity AssemblyNoLazyLoad { get; private set; }

		internal StandardDBItemEntity ItemEntityNoLazyLoad { get; private set; }

		internal ModelFieldEntityCollection FieldsNoLazyLoad { get; private set; }

		internal ModelListItemEntityCollection ListItemsNoLazyLoad { get; private set; }

		internal ModelVariableEntityCollection VariablesNoLazyLoad { get; private set; }

		internal ModelTakeoffPassEntityCollection TakeoffPassesNoLazyLoad { get; private set; }

		internal string AssemblyDescription
		{
				get => CurrentValues.AssemblyDescription;
				set => SetPropertyValue( nameof( AssemblyDescription ), ref CurrentValues.AssemblyDescription, value, OriginalValues.AssemblyDescription );
		}

		internal string PhaseDescription
		{
			get => CurrentValues.PhaseDescription;
			set => SetPropertyValue( nameof( PhaseDescription ), ref CurrentValues.PhaseDescription, value, OriginalValues.PhaseDescription );
		}

		internal string ItemDescription
		{
			get => CurrentValues.ItemDescription;
			set => SetPropertyValue( nameof( ItemDescription ), ref CurrentValues.ItemDescription, value, OriginalValues.ItemDescription );
		}

		/// <summary>
		/// Internally hex-encoded font
		/// </summary>
		internal string EncodedFont
		{
			get => CurrentValues.Font;
			set
			{
				// SetPropertyValue always runs first. The font is parsed again when the encoded
				// value changed or nothing has been parsed yet, and listeners are told that
				// FontInfo may differ.
				if ( SetPropertyValue( nameof( EncodedFont ), ref CurrentValues.Font, value, OriginalValues.Font )
					|| fontInfo == null )
				{
					fontInfo = ModelFontInfo.TryParse( value );
					OnPropertyChanged( this, nameof( FontInfo ) );
				}
			}
		}

		internal bool IsTextAFormula
		{
			get => CurrentValues.IsTextAFormula;
			set => SetPropertyValue( nameof( IsTextAFormula ), ref CurrentValues.IsTextAFormula, value, OriginalValues.IsTextAFormula );
		}
		#endregion

		#region Internal Properties
		/// <summary>
		/// Gets whether this entity is represented in Estimate or StandardDB or both.
		/// </summary>
		internal override EntityDBTypes EntityDBTypes
		{
			get { return EntityDBTypes.StandardDBAndEstimate; }
		}

		internal override bool AreCurrentValuesEqualToOriginalValues
		{
			get
			{
				// With no baseline there is nothing to compare. Release builds skip Debug.Fail and
				// report the entity as unchanged.
				if ( AreOriginalValuesNull )
				{
					Debug.Fail( "Original values are null. Nothing is equal per se." );
					return true;
				}

				// Loaded related entities are written back into their key columns first, so a
				// newly attached image, assembly or item counts as a change.
				SerializeToCurrentValues();
				return CurrentValues.ValuesEqual( OriginalValues );
			}
		}

		internal bool AreOriginalValuesNull
		{
			// This reads the field, not OriginalValues, because the getter would create a snapshot
			// from CurrentValues and so make the check meaningless.
			get { return originalValues == null; }
		}

		internal int Id
		{
			get => CurrentValues.Id;
			set => CurrentValues.Id = value;
		}

		internal int ParentId
		{
			get
			{
				// When a parent is attached, its key always overrides the stored ModelId.
				if ( ParentEntity != null )
				{
					CurrentValues.ModelId = ModelEntity.GetKey( ParentEntity );
				}
				return CurrentValues.ModelId;
			}
			set => CurrentValues.ModelId = value;
		}

		internal ModelLineValues CurrentValues
		{
			get; set;
		}

		internal ModelLineValues OriginalValues
		{
			get
			{
				if ( originalValues == null )
				{
					// The snapshot is taken lazily, on the first read of OriginalValues. Each
					// property setter reads OriginalValues as an argument after the current value,
					// so the first edit snapshots the values as they were before that edit.
					// Setting this to null (see SetOriginalValuesToNull and DeepCopy) makes the
					// next read adopt the current values as the new baseline.
					OriginalValues = CurrentValues.ShallowCopy();
				}
				return originalValues;
			}
			set { originalValues = value; }
		}

		internal int LineImageId
		{
			get
			{
				// When an image is loaded, its key overrides the stored ModelLineImageId.
				if ( LineImageNoLazyLoad != null )
				{
					CurrentValues.ModelLineImageId = ModelImageEntity.GetKey( LineImageNoLazyLoad );
				}
				return CurrentValues.ModelLineImageId;
			}
			set => CurrentValues.ModelLineImageId = value;
		}

		#endregion

		#region Protected Internal Methods
		/// <summary>
		/// Gets a value indicating whether the backing store has a record of this object
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		protected override bool HasBeenWritten
		{
			get { return Id > 0; } // I only have positive, unique ids
		}
		#endregion

		/// <summary>
		/// Marks this entity as deleted.
		/// <exception cref="NotSupportedException">ModelLineEntities should only be deleted by their parent entity, <see cref="ModelEntity"/>.</exception>
		/// </summary>
		public override void Delete()
		{
			throw Entity.CreateDeleteNotSupportedException();
		}

		#region IEquatable<ModelLineEntity> Members
		/// <summary>
		/// Performs a type-safe equality comparison.
		/// </summary>
		/// <param name="other">
		/// The object to test for equality.
		/// </param>
		/// <returns>
		/// True if this is equal to <paramref name="other"/>; otherwise, false.
		/// </returns>
		public bool Equals( ModelLineEntity other )
		{
			if ( other == null )
			{
				return false;
			}

			if ( ReferenceEquals( this, other ) )
			{
				return true;
			}

			// Two distinct instances are equal only when they share a positive Id and compatible
			// connections. Unsaved lines compare equal only to themselves, even when their ids
			// match.
			return IsCompatibleConnectionInfo( other.ConnectionInfo )
				&& Id == other.Id
				&& Id > 0;
		}
		#endregion

		#region Object Members
		/// <summary>
		/// Determines if this instance is equal to the object specified.
		/// </summary>
		/// <param name="obj">The object to compare to this instance.</param>
		/// <returns>True if this instance is equal to the object specified; false, otherwise.</returns>
		public override bool Equals( object obj )
		{
			var other = obj as ModelLineEntity;
			return other != null && this.Equals( other );
		}

		/// <summary>
		/// Gets a hash code, suitable for use in hashtables, etc.
		/// </summary>
		/// <returns>A value useful for indexing.</returns>
		public override int GetHashCode()
		{
			// The hash follows Id, so it changes when an id is assigned on save, replaced by
			// SetInvalidIdentity or restored by Rollback.
			return ComputeHashCode( Id );
		}

		public override string ToString()
		{
			return $"<{GetType().Name}> LineType={LineKind}";
		}

		internal static int GetKey( ModelLineEntity entity )
		{
			// A null, deleted or delete-pending line yields key 0, which matches the "no key"
			// meaning of the positive-id checks.
			return ( entity != null && !entity.IsEntityStateDeletedOrDeletePending )
				? entity.Id : 0;
		}

		internal static bool IsQuestionLineKind( ModelLineKind kind )
		{
			switch ( kind )
			{
				case ModelLineKind.QuestionNumber:
				case ModelLineKind.QuestionFile:
				case ModelLineKind.QuestionString:
				case ModelLineKind.QuestionCheckbox:
				case ModelLineKind.QuestionDropDownNumber:
				case ModelLineKind.QuestionDropDownText:
					return true;
				default:
					return false;
			}
		}
		#endregion

		internal override Entity DeepCopy( IDictionary<Type, IDictionary<Entity, Entity>> map )
		{
			ModelLineEntity result = CreateDeepCopy<ModelLineEntity>( map );
			result.ConnectionInfo = null; // will be set by parent
			// The copy takes its own values object, and its null OriginalValues makes these copied
			// values its baseline. SetInvalidIdentity then gives it a fresh pseudo id, so it never
			// shares the source's database identity.
			result.CurrentValues = CurrentValues.ShallowCopy();
			result.OriginalValues = null; // null means original values will be obtained from CurrentValues
			result.SetInvalidIdentity();

			// Read entities
			result.AssemblyNoLazyLoad = null; // read lazily, if needed
			// The assembly and item are dropped, but their name and code columns stay in
			// CurrentValues, so the copy can read them again lazily.
			result.ItemEntityNoLazyLoad = null; // read lazily, if needed
			// These getters may run a lazy read on the source first, and they never return null,
			// so each collection can be deep-copied directly.
			result.Fields = Fields.DeepCopy( map );
			result.LineImage = DeepCopy( LineImage, map );
			result.ListItems = ListItems.DeepCopy( map );
			result.TakeoffPasses = TakeoffPasses.DeepCopy( map );
			result.Variables = Variables.DeepCopy( map );
			return result;
		}

		[SuppressMessage( "Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1" )]
		internal override void VisitRelatedEntities( EntityVisitor visitor )
		{
			// Each replacement goes through the public setters, so key columns and change tracking
			// follow the swapped entity.
			visitor.VisitEntity( parentEntity, e => ParentEntity = e );
			visitor.VisitEntity( LineImageNoLazyLoad, e => LineImage = e );

			// Only collections already loaded are visited. This never triggers a lazy read.
			visitor.VisitEntities( FieldsNoLazyLoad );
			visitor.VisitEntities( ListItemsNoLazyLoad );
			visitor.VisitEntities( VariablesNoLazyLoad );
			visitor.VisitEntities( TakeoffPassesNoLazyLoad );

			visitor.VisitEntity( AssemblyNoLazyLoad, e => Assembly = e );
			visitor.VisitEntity( ItemEntityNoLazyLoad, e => ItemEntity = e );
		}

		internal override object GetDataForRollback()
		{
			// Only the Id is saved and restored, so a rollback returns the line to the id it had
			// before the write.
			return Id;
		}

		internal override void Rollback( object rollbackData )
		{
			Id = (int) rollbackData;
		}

		internal override void SetInvalidIdentity()
		{
			Id = NextPseudoInt32Id;
		}

		internal override void SerializeToCurrentValues()
		{
			// Each related entity is assigned back through its setter so that its key columns
			// reflect the entity now held. Related entities that are not loaded keep their stored
			// keys.
			CurrentValues.ModelId = ParentId;
			ExecuteIfNotNull( LineImageNoLazyLoad, () =>
			{
				LineImage = LineImageNoLazyLoad;
			} );
			ExecuteIfNotNull( AssemblyNoLazyLoad, () =>
			{
				Assembly = AssemblyNoLazyLoad;
			} );
			ExecuteIfNotNull( ItemEntityNoLazyLoad, () =>
			{
				ItemEntity = ItemEntityNoLazyLoad;
			} );
		}

		internal override void SetOriginalValuesToNull()
		{
			OriginalValues = null;
		}

		[SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "I'm refactoring where possible, but I don't want to heed rule 1502." )]
		internal override void OnBeforeInsertOrUpdate( EntityWriteContext context )
		{
			base.OnBeforeInsertOrUpdate( context );

			// The four collections are created empty only when the state equals the enum's default
			// value, so they exist before the write continues.
			if ( EntityStateNoUpdate == default( EntityState ) )
			{
				EnsureFieldsExist();
				EnsureListItemsExist();
				EnsureVariablesExist();
				EnsurrenlaVioPassesExist();
			}
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected override void OnEntityStateChanged()
		{
			base.OnEntityStateChanged();

			// The unloaded collections are passed as null.
			SetDeletedAndClearIfNeeded( FieldsNoLazyLoad );
			SetDeletedAndClearIfNeeded( ListItemsNoLazyLoad );
			SetDeletedAndClearIfNeeded( VariablesNoLazyLoad );
			SetDeletedAndClearIfNeeded( TakeoffPassesNoLazyLoad );
		}

		[EditorBrowsable( EditorBrowsableState.Never )]
		protected override void TryValidateProperty( string propertyName, ICollection<ValidationResult> results )
		{
			ValueValidator.TryValidatePropertyParentEntity( propertyName, nameof( ParentEntity ), ParentEntity, ParentId, results );
		}

		[SuppressMessage( "Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "By design" )]
		private TResult UseStrategy<TResult>( Func<IModelServiceStrategy, TResult> func )
		{
			// The factory is disposed as soon as func returns, so func must finish all reading
			// inside this call. Each lazy read also builds a new cache set, so no cache is shared
			// between reads.
			using ( var factory = ConnectionInfo.CreateServiceStrategyFactory() )
			{
				var cacheSet = new EntityReadCacheSet( ConnectionInfo, ReadOptions );
				var strategy = factory.CreateModelServiceStrategy( ConnectionInfo, ReadOptions, cacheSet );
				return func( strategy );
			}
		}
		#region Private sub ensure methods
		private void EnsureFieldsExist()
		{
			if ( FieldsNoLazyLoad == null )
			{
				// Each created collection goes through the setter, so it gets the same read-only
				// flag and parent as a loaded one.
				Fields = new ModelFieldEntityCollection();
			}
		}

		private void EnsureListItemsExist()
		{
			if ( ListItemsNoLazyLoad == null )
			{
				ListItems = new ModelListItemEntityCollection();
			}
		}

		private void EnsureVariablesExist()
		{
			if ( VariablesNoLazyLoad == null )
			{
				Variables = new ModelVariableEntityCollection();
			}
		}
		private void EnsurrenlaVioPassesExist()
		{
			if ( TakeoffPassesNoLazyLoad == null )
			{
				TakeoffPasses = new ModelTakeoffPassEntityCollection();
			}
		}
		#endregion
		#region ShouldRead static methods
		/// <summary>
		/// Should these entities be read with each other
		/// </summary>
		internal static bool ShouldReadWithAssembly( EntityReadOptions readOptions )
		{
			// Each ShouldReadWith helper returns false when readOptions is null.
			return readOptions != null && readOptions.ShouldReadWith( typeof( ModelLineEntity ), typeof( StandardDBAssemblyEntity ), "Assembly" );
		}
		/// <summary>
		/// Should these entities be read with each other
		/// </summary>
		internal static bool ShouldReadWithFields( EntityReadOptions readOptions )
		{
			return readOptions != null && readOptions.ShouldReadWith( typeof( ModelLineEntity ), typeof( ModelFieldEntityCollection ), "Fields" );
		}
		/// <summary>
		/// Should these entities be read with each other
		/// </summary>
		internal static bool ShouldReadWithItemEntity( EntityReadOptions readOptions )
		{
			return readOptions != null && readOptions.ShouldReadWith( typeof( ModelLineEntity ), typeof( StandardDBItemEntity ), "ItemEntity" );
		}
		/// <summary>
		/// Should these entities be read with each other
		/// </summary>
		internal static bool ShouldReadWithLineImage( EntityReadOptions readOptions )
		{
			return readOptions != null && readOptions.ShouldReadWith( typeof( ModelLineEntity ), typeof( ModelImageEntity ), "LineImage" );
		}
		/// <summary>
		/// Should these entities be read with each other
		/// </summary>
		internal static bool ShouldReadWithListItems( EntityReadOptions readOptions )
		{
			return readOptions != null && readOptions.ShouldReadWith( typeof( ModelLineEntity ), typeof( ModelListItemEntityCollection ), "ListItems" );
		}
		/// <summary>
		/// Should these entities be read with each other
		/// </summary>
		internal static bool ShouldReadWithParentEntity( EntityReadOptions readOptions )
		{
			return readOptions != null && readOptions.ShouldReadWith( typeof( ModelLineEntity ), typeof( ModelEntity ), "ParentEntity" );
		}
		/// <summary>
		/// Should these entities be read with each other
		/// </summary>
		internal static bool ShouldReadWithTakeoffPasses( EntityReadOptions readOptions )
		{
			return readOptions != null && readOptions.ShouldReadWith( typeof( ModelLineEntity ), typeof( ModelTakeoffPassEntityCollection ), "TakeoffPasses" );
		}
		/// <summary>
		/// Should these entities be read with each other
		/// </summary>
		internal static bool ShouldReadWithVariables( EntityReadOptions readOptions )
		{
			return readOptions != null && readOptions.ShouldReadWith( typeof( ModelLineEntity ), typeof( ModelVariableEntityCollection ), "Variables" );
		}
		#endregion
	}
}
