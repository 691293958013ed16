using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using DorriVia.Data.EntityValues;
using DorriVia.Data.Validation;
using Sage.Linq;
using Sage.Preferences;

namespace DorriVia.Data
{
	/// <summary>
	/// Provides information necessary to create a number entities in a new StandardDB database
	/// </summary>
	public sealed class StandardDBCreationInfo : IDataErrorInfo
	{
		#region Fields

		private string databaseName = string.Empty;
		private string estimateDBName = string.Empty;

		#endregion

		#region Constructors

		/// <summary>
		/// Instantiates a new instance of the StandardDBCreationInfo class.
		/// </summary>
		public StandardDBCreationInfo()
		{
		}

		/// <summary>
		/// Instantiates a new instance of the StandardDBCreationInfo class, with the provided database name.
		/// </summary>
		/// <param name="databaseName">The database name.</param>
		public StandardDBCreationInfo(string databaseName)
		{
			// Null is stored as an empty string by the setter. The three-argument constructor
			// chains here first, so DBName is set before any WBS read.
			DBName = databaseName;
		}

		/// <summary>
		/// Instantiates a new instance of the StandardDBCreationInfo class, with the provided database name and source standard database information.
		/// </summary>
		/// <param name="databaseName">The database name.</param>
		/// <param name="wbsStandardDBConnectionInfo">The standard database information to use in reading WBS information.</param>
		public StandardDBCreationInfo(string databaseName, StandardDBConnectionInfo wbsStandardDBConnectionInfo)
			: this(databaseName, wbsStandardDBConnectionInfo, false)
		{
		}

		/// <summary>
		/// Instantiates a new instance of the StandardDBCreationInfo class, with the provided database name, source standard database information, and indicator of whether to copy WBS values.
		/// </summary>
		/// <param name="databaseName">The database name.</param>
		/// <param name="wbsStandardDBConnectionInfo">The standard database information to use in reading WBS information.</param>
		/// <param name="copyWbsValues">A value indicating whether to copy WBS values. If false, the WBS values will be reset.</param>
		public StandardDBCreationInfo(string databaseName, StandardDBConnectionInfo wbsStandardDBConnectionInfo, bool copyWbsValues)
			: this(databaseName)
		{
			// With null connection info, WbsDefinitions keeps its default entities. Otherwise the
			// default entities are replaced by the definitions read from that database.
			if (wbsStandardDBConnectionInfo != null)
			{
				EntityReadOptions readOptions = new EntityReadOptions { ReadWithAll = true };
				var wbsService = new WbsService(wbsStandardDBConnectionInfo) { ReadOptions = readOptions };
				// The getter-only property can be assigned only in a constructor, which is why the
				// read happens here.
				WbsDefinitions = wbsService.ReadWbsDefinitions();
				// Only each definition's Values list is emptied. The definitions themselves are
				// kept.
				if (!copyWbsValues)
				{
					foreach (var w in WbsDefinitions)
					{
						w.Values.Clear();
					}
				}
			}
		}

		#endregion

		#region IDataErrorInfo Members

		/// <summary>
		/// Gets the message of the first validation error, or an empty string if there is none.
		/// </summary>
		public string Error
		{
			get
			{
				// A null property name validates every property. Only the first message is
				// returned.
				var validationResults = TryValidatePropertyPrivate(null);
				return validationResults != null && validationResults.Count > 0 ? validationResults[0].ErrorMessage : string.Empty;
			}
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// The maximum allowed database name length, not including the automatically appended standard database suffix .StandardDB3, in characters.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public const int MaximumDBNameLength = 123;

		/// <summary>
		/// Gets or sets the database name.
		/// </summary>
		public string DBName
		{
			get { return databaseName; }
			// Null is stored as an empty string, so validators and callers never see a null name.
			set { databaseName = value ?? string.Empty; }
		}

		/// <summary>
		/// Gets or sets the estimate database name.
		/// </summary>
		public string EstimateDBName
		{
			get { return estimateDBName; }
			// Null is stored as an empty string, so callers never see a null name.
			set { estimateDBName = value ?? string.Empty; }
		}

		/// <summary>
		/// Gets or sets the phase suffix.
		/// </summary>
		public int PhaseSuffix
		{
			// After SetNonEssentialEntitiesNull, GeneralSettingsInfo is null, and the getter falls
			// back to the preference value read at type load. Validation also reads through this
			// getter.
			get { return GeneralSettingsInfo?.PhaseSuffix ?? PEWindowsPhaseSuffix; }
			set
			{
				// Setting the phase suffix recreates GeneralSettingsInfo if it was nulled. Calling
				// SetNonEssentialEntitiesNull and then setting PhaseSuffix brings that entity
				// back.
				if (GeneralSettingsInfo == null)
				{
					GeneralSettingsInfo = CreateGeneralSettingsInfoEntity();
				}
				GeneralSettingsInfo.PhaseSuffix = value;
			}
		}

		/// <summary>
		/// Gets or sets the standard database build information.
		/// </summary>
		public BuildInfoEntity BuildInfo { get; set; } = new BuildInfoEntity { GlobalDataSourceId = Guid.NewGuid(), BuildDate = DateTime.Now };

		/// <summary>
		/// Gets or sets crew information.
		/// </summary>
		public CrewInfoEntity CrewInfo { get; set; } = new CrewInfoEntity();

		/// <summary>
		/// Gets or sets general settings information.
		/// </summary>
		public GeneralSettingsInfoEntity GeneralSettingsInfo { get; set; } = CreateGeneralSettingsInfoEntity();

		/// <summary>
		/// Gets or sets user field names information.
		/// </summary>
		public UserFieldNamesEntity UserFieldNames { get; set; } = new UserFieldNamesEntity();

		/// <summary>
		/// Gets the measurement units to include in the new standard database.
		/// </summary>
		public UnitEntityCollection Units { get; } = UnitEntity.DefaultEntities;

		/// <summary>
		/// Gets the Work Breakdown Structure (WBS) definitions to include in the new standard database.
		/// </summary>
		public WbsDefinitionEntityCollection WbsDefinitions { get; } = WbsDefinitionEntity.DefaultEntities;

		/// <summary>
		/// Gets the spreadsheet sequences to include in the new standard database.
		/// </summary>
		public SpreadsheetSequenceEntityCollection SpreadsheetSequences { get; private set; } = SpreadsheetSequenceEntity.CreateDefaultEntities();

		/// <summary>
		/// Gets the standard database item type sequences to include in the new standard database.
		/// </summary>
		public StandardDBItemSequenceEntityCollection StandardDBItemSequences { get; private set; } = StandardDBItemSequenceEntity.CreateDefaultEntities();

		#endregion

		#region Internal Properties

		/// <summary>
		/// Gets or sets the construct information.
		/// </summary>
		internal ConstructInfoEntity ConstructInfo { get; set; } = new ConstructInfoEntity();

		/// <summary>
		/// Gets or sets a value indicating whether sample formulas and variables are included.
		/// </summary>
		internal bool IncludeSampleFormulasAndVariables { get; set; }

		#endregion

		#region IDataErrorInfo Members

		/// <summary>
		/// Gets an error message indicating what is wrong with the indexer.
		/// </summary>
		/// <param name="columnName">The name of a column or property.</param>
		/// <returns>An error message indicating what is wrong with the indexer.</returns>
		public string this[string columnName]
		{
			get
			{
				// A null or empty column name returns an empty string. It does not validate
				// everything, unlike Error.
				if (string.IsNullOrEmpty(columnName))
				{
					return string.Empty;
				}
				// A named column validates only that property; the other checks are passed the
				// name and skip themselves.
				var validationResults = TryValidatePropertyPrivate(columnName);
				return validationResults != null && validationResults.Count > 0 ? validationResults[0].ErrorMessage : string.Empty;
			}
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Returns a value indicating whether the properties for the current instance of the StandardDBCreationInfo class are valid.
		/// </summary>
		/// <param name="validationResults">If validation fails, is populated with one more ValidationResult instances that describe each validation error.</param>
		/// <returns>true if the properties for the current instance of the StandardDBCreationInfo class are valid; otherwise, false.</returns>
		public bool TryValidate(ICollection<ValidationResult> validationResults)
		{
			if (validationResults == null)
			{
				throw new ArgumentNullException(nameof(validationResults));
			}

			// The caller's collection may already hold results, so only the ones added by this
			// call are counted. For example, 2 existing results plus 1 new one gives 3 - 2 = 1,
			// which returns false.
			int count = validationResults.Count;

			TryValidateProperty(null, validationResults);

			return validationResults.Count - count == 0;
		}

		/// <summary>
		/// Validates the properties of the StandardDBCreationInfo class.
		/// </summary>
		public void Validate()
		{
			// Validation runs over all properties with a null property name.
			var validationResults = TryValidatePropertyPrivate(null);
			if (validationResults == null || validationResults.Count == 0)
			{
				return;
			}
			// Only the first validation result is carried by the exception, even when there are
			// several.
			throw new ValidationException(validationResults[0], null, this);
		}

		#endregion

		#region Internal Methods

		internal IList<Entity> GetEntities(IServiceStrategyFactory serviceStrategyFactory)
		{
			// Select a default sequence
			if (GeneralSettingsInfo != null && GeneralSettingsInfo.LastUsedSpreadsheetSequence == null && SpreadsheetSequences != null && SpreadsheetSequences.Count > 0)
			{
				// Min would throw on an empty collection, which is why the guard checks Count > 0.
				// If several sequences share the lowest DisplayOrder, First takes the earliest one
				// in collection order. For example, orders 3, 1, 1 select the second item.
				int minOrder = SpreadsheetSequences.Min(e => e.DisplayOrder);

				GeneralSettingsInfo.LastUsedSpreadsheetSequence = SpreadsheetSequences.First(e => e.DisplayOrder == minOrder);
			}

			// Go out and read the current LastUsedSpreadsheetSequence for this new database to make sure we have the right one before we create our entities to write
			// NOTE: If we used the passed standard db, we would expect the last used sequence to be something valid from there, but we are using our own default sequences and don't have all of them from the other database.
			if (GeneralSettingsInfo?.LastUsedSpreadsheetSequence != null)
			{
				// This swaps in the instance from SpreadsheetSequences that Equals the current
				// value, so the settings point at the same object that is written with the new
				// database. If nothing matches, the existing value is kept.
				var matchingSequence = SpreadsheetSequences?.FirstOrDefault(e => e.Equals(GeneralSettingsInfo?.LastUsedSpreadsheetSequence));
				if (matchingSequence != null)
				{
					GeneralSettingsInfo.LastUsedSpreadsheetSequence = matchingSequence;
				}
			}

			// Both methods return empty collections, never null, when samples are off, so the
			// capacity sum and AddRange need no null checks.
			var sampleFormulas = CreateSampleFormulas();
			var sampleVariables = CreateSampleVariables();

			// Select a capacity for the entity list.
			var capacity = WbsDefinitions.Count + Units.Count + sampleFormulas.Count + sampleVariables.Count + 10;
			// WbsDefinitions and Units are get-only and only ever cleared, so they are never null.
			// The two sequence collections can be nulled by SetNonEssentialEntitiesNull and need
			// the check.
			if (SpreadsheetSequences != null)
			{
				capacity += SpreadsheetSequences.Count;
			}
			if (StandardDBItemSequences != null)
			{
				capacity += StandardDBItemSequences.Count;
			}
			// The extra 10 covers the five single entities added below, with headroom. Capacity is
			// only a hint, so going over it just reallocates.
			var entities = new List<Entity>(capacity);

			// Units are not added here. They are inserted at index 0 after everything else is
			// added, so they end up first in the list.
			entities.AddRange(WbsDefinitions);
			if (SpreadsheetSequences != null)
			{
				entities.AddRange(SpreadsheetSequences);
			}

			if (StandardDBItemSequences != null)
			{
				entities.AddRange(StandardDBItemSequences);
			}

			// Each instance gets its own build info, with a new GUID and the time the instance was
			// created, unless a caller replaces it.
			entities.Add(BuildInfo);
			entities.Add(ConstructInfo);
			entities.Add(CrewInfo);
			entities.Add(GeneralSettingsInfo);
			entities.Add(UserFieldNames);
			entities.AddRange(sampleFormulas);
			entities.AddRange(sampleVariables);

			// Do Units last so that none of the other entities have been written before them. By default, all measurement tools created in the new 
			// database come from the takeoff unit set. If the unit entities were written before GeneralSettingsInfo, it would change the default takeoff unit set.
			entities.InsertRange(0, Units);

			// This runs on the final list, after Units have been moved to the front, so it sees
			// entities in the order they will be written.
			Entity.PrepareForWriteInNewDataStore(serviceStrategyFactory, entities);

			return entities;
		}

		/// <summary>
		/// Sets all non-essential entities to null.
		/// </summary>
		internal void SetNonEssentialEntitiesNull()
		{
			// WbsDefinitions and Units have no setter, so they are emptied in place instead of set
			// to null.
			WbsDefinitions.Clear();
			Units.Clear();
			CrewInfo = null;
			ConstructInfo = null;
			GeneralSettingsInfo = null;
			UserFieldNames = null;
			SpreadsheetSequences = null;
			StandardDBItemSequences = null;
			// Turning this off makes CreateSampleFormulas and CreateSampleVariables return empty
			// collections.
			IncludeSampleFormulasAndVariables = false;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// This is shared by the property initializer and the PhaseSuffix setter, so a recreated
		/// settings entity starts with the same preference default.
		/// </summary>
		private static GeneralSettingsInfoEntity CreateGeneralSettingsInfoEntity()
		{
			return new GeneralSettingsInfoEntity { PhaseSuffix = PEWindowsPhaseSuffix };
		}

		private FormulaEntityCollection CreateSampleFormulas()
		{
			// An empty collection is returned so callers can add and count without a null check.
			if (!IncludeSampleFormulasAndVariables)
			{
				return new FormulaEntityCollection();
			}

			// The translated formula text needs to match the base language.
			FormulaValues[] sampleFormulas = {
				new FormulaValues {
					Name = "CY - Volume from area",
					FormulaText = " Area (sf) *( Depth (inches) /12)/27",
					NamePointers = "0,11,0,13,16,0,",
					UnitName = "cy",
					Note = "This formula calculates volume from an area.\r\nExample: Concrete Slab, Crushed Rock and Bark Mulch."
					},
				new FormulaValues
				{
					Name = "CY - Continuous footing",
					FormulaText = "( Length of footing (feet) * Width of footing (feet) *( Depth of footing (inches) /12))/27",
					NamePointers = "1,26,0,28,25,0,55,27,0,",
					UnitName = "cy",
					Note = "This formula calculates the volume of concrete in a continuous footing."
					},
				new FormulaValues
				{
					Name = "CY - Concrete wall",
					FormulaText = "( Length of concrete wall (feet) * Height of concrete wall (feet) *( Thickness of concrete wall (inches) /12))/27",
					NamePointers = "1,32,0,34,32,0,68,37,0,",
					UnitName = "cy",
					Note = "This formula calculates the volume of concrete in a wall."
					},
				new FormulaValues
				{
					Name = "CY - Footing pier pad",
					FormulaText = "( Area (sf) *( Depth of footing pier pad (inches) /12))/27* # of pads ",
					NamePointers = "1,11,0,14,36,0,59,11,0,",
					UnitName = "cy",
					Note = "This formula calculates the volume of a footing pier pad."
					},
				new FormulaValues
				{
					Name = "CY - Round pier/column",
					FormulaText = "PI*POWER((  Column diameter (inches)  /12/2),2)*  Height (feet) /27",
					NamePointers = "11,26,0,49,15,0,",
					UnitName = "cy",
					Note = "This formula calculates the volume of a round column, pier, pile, and so on."
					},
				new FormulaValues
				{
					Name = "CY - Trench volume",
					FormulaText = "( Length (feet) * Width (feet) *AVG( Trench depth - deep (feet) , Trench depth - shallow (feet) ))/27",
					NamePointers = "1,15,0,17,14,0,36,28,0,65,31,0,",
					UnitName = "cy",
					Note = "This formula calculates trench volume in cubic yards."
					},
				new FormulaValues
				{
					Name = "SY - Convert sf to sy",
					FormulaText = " Area (sf) /9",
					NamePointers = "0,11,0,",
					UnitName = "sy",
					Note = "This formula converts takeoff area from square feet to square yards."
					},
				new FormulaValues
				{
					Name = "SF - Vertical surfaces",
					FormulaText = " Length (feet) * Height (feet) * # of sides ",
					NamePointers = "0,15,0,16,15,0,32,12,0,",
					UnitName = "sf",
					Note = "This formula calculates a vertical area for a surface, like walls.\r\nNote: The formula contains a variable to include the number of sides of the wall."
					},
				new FormulaValues
				{
					Name = "Gallons - Paint on vertical surface",
					FormulaText = "ROUNDTO(( Length (feet) * Height (feet) / Spread coverage (sf) * # of sides ),1,1)",
					NamePointers = "9,15,0,25,15,0,41,22,0,64,12,0,",
					UnitName = "Gal",
					Note = "This formula calculates the gallons of material needed to cover a vertical surface. \r\nThe result is rounded up to the nearest gallon."
					},
				new FormulaValues
				{
					Name = "Gallons - Paint on horizontal surface",
					FormulaText = "ROUNDTO(( Area (sf) / Spread coverage (sf) ),1,1)",
					NamePointers = "9,11,0,21,22,0,",
					UnitName = "Gal",
					Note = "This formula calculates the number of gallons of material needed to cover a horizontal surface.\r\nThe result is rounded up to the nearest gallon."
					},
				new FormulaValues
				{
					Name = "Count - Drywall horizontal",
					FormulaText = "ROUNDTO(( Area (sf) / Sheet size (sf) ),1,1)",
					NamePointers = "9,11,0,21,17,0,",
					UnitName = "Shts",
					Note = "This formula calculates the number of sheet goods needed on a horizontal surface, like a ceiling."
					},
				new FormulaValues
				{
					Name = "Count - Drywall vertical",
					FormulaText = "ROUNDTO(( Length (feet) * Height (feet) * # of sides / Sheet size (sf) ),1,1)",
					NamePointers = "9,15,0,25,15,0,41,12,0,54,17,0,",
					UnitName = "Shts",
					Note = "This formula calculates the number of sheet goods needed on a vertical surface, like walls."
					},
				new FormulaValues
				{
					Name = "SF - Sloped surface",
					FormulaText = " Area (sf) *(SQRT(( Roof slope (#:12) * Roof slope (#:12) )+144))/12",
					NamePointers = "0,11,0,19,19,0,39,19,0,",
					UnitName = "sf",
					Note = "This formula calculates the true square feet of a sloped surface, like a roof."
					},
				new FormulaValues
				{
					Name = "SQ - Sloped surface",
					FormulaText = " SF - Sloped surface /100",
					NamePointers = "0,21,1,",
					UnitName = "sq",
					Note = "This formula converts a flat area takeoff in square feet into a true square foot area after applying the slope factor, like a true square foot roof area of a sloped roof."
					},
				new FormulaValues
				{
					Name = "Count - Units on a sloped surface",
					FormulaText = "ROUNDTO(( SF - Sloped surface /  Unit coverage (sf) ) ,1,1)",
					NamePointers = "9,21,1,32,20,0,",
					UnitName = "ea",
					Note = "This formula converts a square foot sloped area to sloped surface and then calculates the number of units needed to cover the area. \r\nExample: Calculating the number of rolls of felt or the number of shingle bundles needed to cover a roof.\r\nThis formula rounds up to the nearest unit."
					},
				new FormulaValues
				{
					Name = "Count - SF to pieces horizontal",
					FormulaText = "ROUNDTO(( Area (sf)  /( Piece size length (inches) *  Piece size width (inches)  /144)),1,1)",
					NamePointers = "9,11,0,23,28,0,53,27,0,",
					UnitName = "ea",
					Note = "This formula calculates the number of pieces of an item to cover a horizontal surface.\r\nExample: Floor tile or pavers." },
				new FormulaValues
				{
					Name = "Count - SF to pieces vertical",
					FormulaText = "ROUNDTO(( Length (feet) * Height (feet) )/( Piece size length (inches) * Piece size width (inches) /144),1,1)",
					NamePointers = "9,15,0,25,15,0,43,28,0,72,27,0,",
					UnitName = "ea",
					Note = "This formula calculates the number of pieces needed to cover a vertical surface.\r\nExample: Wall tile, bricks, and blocks."
					},
				new FormulaValues
				{
					Name = "Count - Pieces based on O.C. spacing in inches",
					FormulaText = "ROUNDTO(( Length (feet) /( Spacing (inches) /12)),1,1)+1",
					NamePointers = "9,15,0,26,18,0,",
					UnitName = "ea",
					Note = "This formula calculates the number of studs in a length of wall or the number of floor joists in a run of flooring, for example."
					},
				new FormulaValues
				{
					Name = "Count - Pieces based on O.C. spacing in feet",
					FormulaText = "ROUNDTO(( Length (feet) / Spacing (feet) ) ,1,1)+1",
					NamePointers = "9,15,0,25,16,0,",
					UnitName = "ea",
					Note = "This formula calculates the number of posts in a length of fencing or deck railing, for example."
					},
				new FormulaValues
				{
					Name = "LF - Linear feet multiplied by piece count",
					FormulaText = " Length (feet) * # of pieces ",
					NamePointers = "0,15,0,16,13,0,",
					UnitName = "lf",
					Note = "This formula calculates the lineal feet required for wall plate, rebar, and so on.  \r\nExample: Calculating the total lineal feet of wall plate in a 100 foot wall with 1 bottom plate and 2 top plates would result in 300 lineal feet of plate.   \r\nUse this same formula to calculate long rebar in a footing."
					},
				new FormulaValues
				{
					Name = "LF - Material on a sloped surface",
					FormulaText = "ROUNDTO( Length (feet)  *SQRT(( Roof slope (#:12)  /12* Roof slope (#:12)  /12)+1),1,1)",
					NamePointers = "8,15,0,31,19,0,55,19,0,",
					UnitName = "lf",
					Note = "This formula calculates the length of an item on a sloped surface. \r\nExample: Calculate the true length of flashing on a sloped roof valley. This formula rounds up to the nearest foot."
				    },
			};

			// The capacity is an upper bound, because entries without a unit name are skipped.
			var entities = new FormulaEntityCollection { Capacity = sampleFormulas.Length };

			// This lookup is a local copy keyed by unit name. A unit created below is added to the
			// lookup only, not to Units, and it is reused by later formulas with the same name in
			// this call.
			var units = Units.ToDictionarySetCapacity(u => u.Name);
			foreach (var sampleFormula in sampleFormulas)
			{
				var formulaEntity = new FormulaEntity(sampleFormula, EntityState.AddPending);
				// An entry is added to the result only when it has a unit name. An entry with a
				// null or empty UnitName is left out entirely, not added without a unit.
				if (!string.IsNullOrEmpty(formulaEntity.UnitName))
				{
					UnitEntity unit;
					if (!units.TryGetValue(formulaEntity.UnitName, out unit))
					{
						unit = new UnitEntity(formulaEntity.UnitName);
						units.Add(unit.Name, unit);
					}
					// The formula keeps a reference to the matched or new UnitEntity, not just its
					// name.
					formulaEntity.Unit = unit;
					entities.Add(formulaEntity);
				}
			}

			return entities;
		}

		private VariableEntityCollection CreateSampleVariables()
		{
			// An empty collection is returned so callers can add and count without a null check.
			if (!IncludeSampleFormulasAndVariables)
			{
				return new VariableEntityCollection();
			}

			// Don't need to be localized since it's stored in the database and read out in the correct language.
			// The translated variable names, text, and help text need to match the base language.
			VariableValues[] sampleVariables = {
				new VariableValues {Name = "Area (sf)", VariableHelp = "Area in square feet.", UnitName = "sf"},
				new VariableValues {Name = "Length (feet)", VariableHelp = "Length in feet.", UnitName = "lf"},
				new VariableValues {Name = "Height (feet)", VariableHelp = "Height in feet.", UnitName = "lf" },
				new VariableValues
				{
					Name = "Item Spacing (feet)", VariableHelp = "Enter the spacing of the item you are taking off in feet.\r\nExample:\r\nIf you take off a run of fence and the posts are placed every 8 feet, you would enter 8.",
					UnitName = "ft"
				},
				new VariableValues { Name = "Depth (inches)", VariableHelp = "Depth in inches." , UnitName = "in" },
				new VariableValues { Name = "Depth (feet)" , VariableHelp = "Depth in feet" , UnitName = "ft" },
				new VariableValues { Name = "Diameter (feet)", VariableHelp = "Diameter in feet." , UnitName = "ft" },
				new VariableValues { Name = "Diameter (inches)", VariableHelp = "Diameter in inches." , UnitName = "in" },
				new VariableValues { Name = "Width (inches)", VariableHelp = "Width in inches." , UnitName = "in" },
				new VariableValues { Name = "Width (feet)", VariableHelp = "Width in feet." , UnitName = "ft" },
				new VariableValues
				{
					Name = "# of pieces", VariableHelp = "Number of pieces on a run.\r\nExample:\r\nFor a wall with a single bottom plate and a double top plate, enter 3.",
					UnitName = "ea"
				},
				new VariableValues
				{
					Name = "Gallon coverage (sf)", VariableHelp = "Coverage in square feet for a one gallon can of paint.\r\nExample:\r\nIf a gallon of paint covers 395 square feet of surface area, you would enter 395 as the gallon coverage.",
					UnitName = "sf"
				},
				new VariableValues
				{
					Name = "Roll coverage (sf)", VariableHelp = "Roll coverage size for any roll product.\r\nExample:\r\nIf you want to calculate the number of rolls of roofing felt and the coverage of a single roll is 450 square feet, you would enter 450.",
					UnitName = "sf"
				},
				new VariableValues
				{
					Name = "Bundle coverage (sf)", VariableHelp = "Square feet a bundle will cover.\r\nExample:\r\nIf a bundle of shingles covers 100 square feet, you would enter 100 as the bundle coverage.",
					UnitName = "sf"
				},
				new VariableValues { Name = "Length of footing (feet)", VariableHelp = "Total length of the footing in feet.", UnitName = "lf" },
				new VariableValues {Name = "Depth of footing (inches)", VariableHelp = "Depth of footing in inches.", UnitName = "in"},
				new VariableValues {Name = "Length of concrete wall (feet)", VariableHelp = "Length of the concrete wall in feet.", UnitName = "lf"},
				new VariableValues
				{
					Name = "Height of concrete wall (feet)", VariableHelp = "Height of the concrete wall in feet.\r\nExample:\r\nIf the wall is 2-1/2 feet tall, enter 2.5.",
					UnitName = "ft"
				},
				new VariableValues {Name = "Thickness of concrete wall (inches)", VariableHelp = "Thickness of the concrete wall in inches.\r\nExample:\r\nIf the wall is 8\" thick, enter 8.", UnitName = "in"},
				new VariableValues
				{
					Name = "Width of footing (feet)", VariableHelp = "Footing width in feet.\r\nExample:\r\nIf the footing is 18\" wide, enter 1.5.", UnitName = "ft"
				},
				new VariableValues {Name = "Length of footing pier pad (feet)", VariableHelp = "Total length of footing pier pad in feet.\r\nExample:\r\nIf the footing pier pad is 2-1/2 feet long, you would enter 2.5.", UnitName = "lf"},
				new VariableValues
				{
					Name = "Width of footing pier pad (feet)", VariableHelp = "Width of the footing pier pad in feet.\r\nExample:\r\nIf the footing width is 18\" wide, you would enter 1.5.", UnitName = "ft"
				},
				new VariableValues {Name = "Depth of footing pier pad (inches)", VariableHelp = "Enter the depth of footing pier pad in inches.", UnitName = "in"},
				new VariableValues {Name = "Column diameter (inches)", VariableHelp = "Diameter in inches.", UnitName = "in"},
				new VariableValues
				{
					Name = "# of sides" , VariableHelp = "Number of sides to the vertical surface.\r\nExample:\r\nFor a wall with two sides, enter 2.", UnitName = "sides"
				},
				new VariableValues {Name = "Spread coverage (sf)", VariableHelp = "Area in square feet that one gallon will cover.", UnitName = "sf"},
				new VariableValues
				{
					Name = "Sheet size (sf)", VariableHelp = "Area of sheet material in square feet. \r\nExample:\r\nFor a 4x8 sheet, enter 32; for a 4x10, enter 40.",
					UnitName = "sf"
				},
				new VariableValues
				{
					Name = "Roof slope (#:12)", VariableHelp = "Example: For a 4:12 pitch roof, enter 4."
				},
				new VariableValues
				{
					Name = "Piece size length (inches)", VariableHelp = "Enter the length of the piece of material in inches.\r\nExample:\r\nFor an 8x10 tile, you would enter 10.", UnitName = "in"
				},
				new VariableValues
				{
					Name = "Piece size width (inches)", VariableHelp = "Width of the piece of material in inches.\r\nExample:\r\nFor an 8x10 tile, you would enter 8.", UnitName = "in"
				},
				new VariableValues
				{
					Name = "Spacing (inches)", VariableHelp = "Enter the spacing of the item in inches.\r\nExample:\r\nA wall with studs at 16\" on center, you would enter 16. If it was 24\" on center, you would enter 24.", UnitName = "in"
				},
				new VariableValues
				{
					Name = "Spacing (feet)", VariableHelp = "Item spacing.\r\nExample:\r\nIf the post spacing in a line of fence is 10'-0\" on center, enter 10. If the spacing is 8'6\", enter 8.5.", UnitName = "ft"
				},
				new VariableValues
				{
					Name = "Unit coverage (sf)", VariableHelp = "Square feet that a single unit covers.\r\nExample: \r\nIf a bundle of shingles covers 100 square feet, enter 100.", UnitName = "sf"
				},
				new VariableValues {Name = "Trench depth - deep (feet)", VariableHelp = "Deepest part of trench in feet.", UnitName = "ft"},
				new VariableValues {Name = "Trench depth - shallow (feet)", VariableHelp = "Shallowest part of trench in feet.", UnitName = "ft"},
				new VariableValues {Name = "# of pads", VariableHelp = "Number of footing pads.", UnitName = "ea" },
			};

			var entities = new VariableEntityCollection { Capacity = sampleVariables.Length };
			// This lookup is built separately from the one in CreateSampleFormulas. A unit name
			// missing from Units therefore gets a different UnitEntity here than it got there.
			var units = Units.ToDictionarySetCapacity(u => u.Name);
			foreach (var sampleVariable in sampleVariables)
			{
				var variableEntity = new VariableEntity(sampleVariable, EntityState.AddPending);
				// Every variable is added, as the sloped-surface formulas use the roof slope, which
				// has no unit name. Only a variable with a unit name is given a unit.
				if (!string.IsNullOrEmpty(variableEntity.UnitName))
				{
					UnitEntity unit;
					if (!units.TryGetValue(variableEntity.UnitName, out unit))
					{
						unit = new UnitEntity(variableEntity.UnitName);
						units.Add(unit.Name, unit);
					}
					// The variable keeps a reference to the matched or new UnitEntity, not just
					// its name.
					variableEntity.Unit = unit;
				}
				entities.Add(variableEntity);
			}

			return entities;
		}

		private void TryValidateProperty(string propertyName, ICollection<ValidationResult> results)
		{
			DBNameValidator.TryValidateProperty(propertyName, nameof(DBName), DBName, results);
			// PhaseSuffix is checked against the bounds 0 and 3. A null GeneralSettingsInfo means
			// the preference fallback value is what gets validated.
			ValueValidator.TryValidatePropertyInRange(propertyName, nameof(PhaseSuffix), 0, 3, PhaseSuffix, results);
		}

		/// <summary>
		/// A fresh list is used, so the result holds only the errors from this call.
		/// </summary>
		private IList<ValidationResult> TryValidatePropertyPrivate(string propertyName)
		{
			var validationResults = new List<ValidationResult>();

			TryValidateProperty(propertyName, validationResults);

			return validationResults;
		}

		#endregion

		#region Internal Static Properties

		/// <summary>
		/// This is read once, when the type is initialized. Later changes to the preference are not
		/// seen by any instance.
		/// </summary>
		internal static int PEWindowsPhaseSuffix { get; } = EstimatingPreferences.Default.PhaseSuffix;

		#endregion
	}
}
