/*
 * Turns stored takeoff object records into two shapes: a TakeoffObjectItem with a description,
 * active-document details and an ordered list of variables, and an ObjectEntityView that offers
 * candidate descriptions for selection screens. Map looks up the model item through a cache. It
 * keeps only number, boolean and text variables and formats each one twice, as a plain quantity
 * string and as a display string. It then adds the synthetic Status and WBS variables, sorts the
 * list with CustomOrderSchema and numbers it. Descriptions are built from portions whose values
 * come from the one DatabaseProvider passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Autodesk.Navisworks.Api;
using renlaVio.CYTEREL.Addin.Models;
using renlaVio.CYTEREL.Addin.Utils;
using renlaVio.CYTEREL.Models;
using renlaVio.Shared.Models;
using renlaVio.Shared.Utils;
using TakeoffVariable = Autodesk.Navisworks.Api.Takeoff.TakeoffVariable;
using TakeoffVariableCollection = Autodesk.Navisworks.Api.Takeoff.TakeoffVariableCollection;
using TakeoffUnits = Autodesk.Navisworks.Api.Takeoff.TakeoffUnits;
using VariableType = Autodesk.Navisworks.Api.Takeoff.VariableType;

namespace renlaVio.CYTEREL.Addin.Mapper
{
	internal class TakeoffObjectMapper
	{
		#region [INTERFACE]

		public TakeoffObjectMapper(DatabaseProvider databaseProvider)
		{
			m_Database = databaseProvider;
		}

		/// <summary>
		/// Returns null for a null entity and for an entity whose model item the cache cannot
		/// resolve, so callers must expect null. It reads Application.ActiveDocument, so a document
		/// must be open.
		/// </summary>
		public TakeoffObjectItem Map(ObjectEntity entity)
		{
			if (entity == null)
			{
				return null;
			}

			//METRIC: Speed up the process of getting model item
			ModelItem modelItem = ModelItemsCache.GetRootItemDescendantsAndSelf(entity.ModelItemId);
			if (modelItem == null)
			{
				return null;
			}

			TakeoffObjectItem takeoffObject = new TakeoffObjectItem(entity.ModelItemId)
			{
				Description = FormDisplayDescription(entity),
				ProjectName = Application.ActiveDocument.Title,
				ProjectId = Application.ActiveDocument.FileName,
				TypeId = modelItem.ClassDisplayName
			};

			var variableList = MapTakeoffVariableCollection(entity.Variables)
							.ToList();
			// Status and WBS do not come from the Navisworks variable collection. They are added
			// after the type filter, so every result carries them whatever the entity's own
			// variables are.
			variableList.Add(CreateStatusVariable(entity));
			variableList.Add(CreateWBSVariable(entity));

			// LINQ OrderBy is stable. Regular variables all get key 0 and keep their order, and
			// the named ones move to the end in ascending key order: Status, Object, WBS,
			// Description1, Description2.
			var orderedVariables = variableList.OrderBy(CustomOrderSchema).ToList();
			// Index is the item's position in the sorted list, found with IndexOf, so n variables
			// mean n scans of the list.
			orderedVariables.ForEach(x => { x.Index = orderedVariables.IndexOf(x); });

			takeoffObject.TakeoffVariableCollection = orderedVariables;

			return takeoffObject;
		}

		/// <summary>
		/// Returns null only for a null entity. The description source holds one fully resolved
		/// description per configured option, so each call makes several database lookups.
		/// </summary>
		public ObjectEntityView MapView(ObjectEntity entity)
		{
			if (entity == null)
			{
				return null;
			}

			var descriptionSource = LoadDescriptionSource(entity.RowId);

			var objectView = new ObjectEntityView(entity.ModelItemId, descriptionSource, entity.DescriptionCode);
			objectView.QuantityId = entity.RowId;
			objectView.ParentId = entity.Parent;
			objectView.ParentGroupName = m_Database.GetParentItemName(entity.RowId);
			objectView.AppendedDescription = entity.GetVarStrRepresentation(AppConstants.ObjectVariableDescription1);

			return objectView;
		}

		/// <summary>
		/// Creates the description from its code, then fills every portion's Value from the
		/// database for the given row.
		/// </summary>
		private DescriptionEntityView BuildComplexDescription(long entityId, string descriptionCode)
		{
			DescriptionEntityView descriptionObject = new DescriptionEntityView(descriptionCode);
			PopulatePortionsValue(descriptionObject, entityId);

			return descriptionObject;
		}

		private void PopulatePortionsValue(DescriptionEntityView descriptionEntity, long entityId)
		{
			foreach (PortionEntityView x in descriptionEntity.DescriptionPortions)
			{
				x.Value = GetDescriptionValue(x.PortionType, entityId);
			}
		}

		/// <summary>
		/// Each portion type picks its own source: the parent item name, the object's custom
		/// description, or the object's Name variable. The GetObject result is used without a null
		/// check, so entityId must refer to an existing object.
		/// </summary>
		private string GetDescriptionValue(DescriptionPortionType descriptionPortionType, long entityId)
		{
			string result = string.Empty;

			switch (descriptionPortionType)
			{
				case (DescriptionPortionType.FirstTreeLevel):
					result = m_Database.GetParentItemName(entityId);
					break;
				case (DescriptionPortionType.CustomUserDescription):
					result = m_Database.GetObject(entityId)
										.CustomDescription;
					break;
				case (DescriptionPortionType.NativeObjectName):
				// Unknown portion types fall back to the object name, as NativeObjectName does.
				default:
					result = m_Database.GetObject(entityId)
										.GetVarStrRepresentation(AppConstants.ObjectVariableName);
					break;
			}

			return result;
		}

		/// <summary>
		/// Builds one description per entry in SettedDescriptionOptions.Values, creating each code
		/// again from its portion list.
		/// </summary>
		private IList<DescriptionEntityView> LoadDescriptionSource(long entityId)
		{
			return DescriptionEntityView.SettedDescriptionOptions
									.Values
									.Select(portionList => BuildComplexDescription(entityId, DescriptionEntityView.CreateDescriptionCode(portionList)))
									.ToList();
		}

		/// <summary>
		/// When any object ids are given, item and group ids are ignored. Example: no object ids,
		/// groups give {5,7} and items give {7,9}, so ids become [5,7,7,9] and Distinct leaves
		/// [5,7,9]. Null views are dropped, then ObjectEntityViewComparer removes views it treats
		/// as equal.
		/// </summary>
		public IList<ObjectEntityView> MapSelectedItems(IEnumerable<long> objectIds, IEnumerable<long> itemIds,
														IEnumerable<long> itemGroupIds)
		{
			List<long> ids = objectIds.ToList();

			if (!ids.Any())
			{
				List<long> groupObjectIds = itemGroupIds.SelectMany(m_Database.GetObjectsIdsFromGroup)
												.ToList();
				List<long> itemObjectIds = itemIds.SelectMany(m_Database.GetObjectsIdsFromItem)
											.ToList();
				ids.AddRange(groupObjectIds);
				ids.AddRange(itemObjectIds);
			}

			return ids.Distinct()
						.Select(x => MapView(m_Database.GetObject(x)))
						.Where(x => x != null)
						.Distinct(new ObjectEntityViewComparer())
						.ToList();
		}
		#endregion[INTERFACE]

		#region [IMPLEMENTATION]

		/// <summary>
		/// ToArray runs the filter and the mapping once, so later enumeration does not repeat the
		/// Navisworks calls.
		/// </summary>
		private IEnumerable<TakeoffVariableItem> MapTakeoffVariableCollection(
			TakeoffVariableCollection collection)
		{
			return collection
					.Where(IsTakeoffVariableHaveValidValue)
					.Select(MapTakeoffVariable)
					.ToArray();
		}

		/// <summary>
		/// The definition name serves as both Name and Description. Quantity holds the rounded
		/// value and DisplayString the formatted one.
		/// </summary>
		private TakeoffVariableItem MapTakeoffVariable(TakeoffVariable tkoVariable)
		{
			string variableName = tkoVariable.Definition.Name;

			return new TakeoffVariableItem
			{
				Name = variableName,
				Quantity = ToStringDataValue(tkoVariable),
				Description = variableName,
				DisplayString = ToDisplayString(tkoVariable),
				UnitOfMeasure = TakeoffUnitsHelper.GetStrUnits(tkoVariable.ActiveUnits)
			};
		}

		/// <summary>
		/// The Int64 status is formatted as text, and the unit string comes from the default
		/// TakeoffUnits value because the status has no real unit.
		/// </summary>
		private TakeoffVariableItem CreateStatusVariable(ObjectEntity entity)
		{
			string variableName = Database.BaseDbContext.Takeoff.Objects.Status.Name;
			string statusValue = FormatStrUtility.Int64ToFormatString(entity.Status);

			return new TakeoffVariableItem
			{
				Name = variableName,
				Quantity = statusValue,
				Description = variableName,
				DisplayString = statusValue,
				UnitOfMeasure = TakeoffUnitsHelper.GetStrUnits(default(TakeoffUnits))
			};
		}

		private TakeoffVariableItem CreateWBSVariable(ObjectEntity entity)
		{
			string variableName = Database.BaseDbContext.Takeoff.Objects.WBS.Name;
			// The WBS is read from the entity's parent item, not from the object itself.
			string wbsValue = m_Database.GetFullItemWBS(entity.Parent);

			return new TakeoffVariableItem
			{
				Name = variableName,
				Quantity = wbsValue,
				Description = variableName,
				DisplayString = wbsValue,
				UnitOfMeasure = TakeoffUnitsHelper.GetStrUnits(default(TakeoffUnits))
			};
		}

		/// <summary>
		/// Type checks run in the order double, boolean, Int32, display string. A value matching
		/// none of them falls back to a zero of the definition's DbType: a Double definition with
		/// no value gives DoubleToRoundedString(0), and an unlisted DbType gives an empty string.
		/// </summary>
		private string ToStringDataValue(TakeoffVariable tkoVariable)
		{
			VariantData value = tkoVariable.ActiveValue;

			if (value.IsAnyDouble)
			{
				return FormatStrUtility.DoubleToRoundedString(value.ToAnyDouble());
			}

			if (value.IsBoolean)
			{
				return FormatStrUtility.BooleanToBitString(value.ToBoolean());
			}

			if (value.IsInt32)
			{
				return FormatStrUtility.Int32ToString(value.ToInt32());
			}

			if (value.IsDisplayString)
			{
				return value.ToDisplayString();
			}

			return GetDefaultStringDataValue(tkoVariable);
		}

		private string GetDefaultStringDataValue(TakeoffVariable tkoVariable)
		{
			DbType valueDbType = tkoVariable.Definition.ValueDbType;

			if (valueDbType == DbType.Double)
			{
				return FormatStrUtility.DoubleToRoundedString(0);
			}

			if (valueDbType == DbType.Boolean)
			{
				return FormatStrUtility.BooleanToBitString(false);
			}

			if (valueDbType == DbType.Int32)
			{
				return FormatStrUtility.Int32ToString(0);
			}

			return string.Empty;
		}

		/// <summary>
		/// Uses the same check order as ToStringDataValue but with display formatting. Booleans
		/// become the localized Yes or No resource, and an empty boolean shows No.
		/// </summary>
		private string ToDisplayString(TakeoffVariable tkoVariable)
		{
			VariantData value = tkoVariable.ActiveValue;

			if (value.IsAnyDouble)
			{
				return FormatStrUtility.DoubleToFormatString(value.ToAnyDouble());
			}

			if (value.IsBoolean)
			{
				return value.ToBoolean() ? Resources.Yes : Resources.No;
			}

			if (value.IsInt32)
			{
				return FormatStrUtility.Int32ToFormatString(value.ToInt32());
			}

			if (value.IsDisplayString)
			{
				return value.ToDisplayString();
			}

			return GetDefaultDisplayString(tkoVariable);
		}

		private string GetDefaultDisplayString(TakeoffVariable tkoVariable)
		{
			DbType valueDbType = tkoVariable.Definition.ValueDbType;
			if (valueDbType == DbType.Double)
			{
				return FormatStrUtility.DoubleToFormatString(0);
			}

			if (valueDbType == DbType.Boolean)
			{
				return Resources.No;
			}

			if (valueDbType == DbType.Int32)
			{
				return FormatStrUtility.Int32ToFormatString(0);
			}

			return string.Empty;
		}

		/// <summary>
		/// Variables of any other VariableType are dropped before mapping and never appear in the
		/// output.
		/// </summary>
		private bool IsTakeoffVariableHaveValidValue(TakeoffVariable variable)
		{
			return variable.Definition.VariableType == VariableType.Number
					|| variable.Definition.VariableType == VariableType.Boolean
					|| variable.Definition.VariableType == VariableType.Text;
		}

		/// <summary>
		/// Keys sit just below uint.MaxValue so that the named variables sort after every regular
		/// one. Example: Length, Status and WBS get keys 0, 4294967290 and 4294967292 and come out
		/// in that order.
		/// </summary>
		private uint CustomOrderSchema(TakeoffVariableItem variable)
		{
			switch (variable.Name)
			{
				case "Description2":
					return 4294967294;
				case "Description1":
					return 4294967293;
				case "WBS":
					return 4294967292;
				case "Object":
					return 4294967291;
				case "Status":
					return 4294967290;
				default:
					return 0;
			}
		}

		/// <summary>
		/// The display text uses the entity's stored description code, with the Description1
		/// variable passed in as the appended part.
		/// </summary>
		private string FormDisplayDescription(ObjectEntity entity)
		{
			var descriptionObject = BuildComplexDescription(entity.RowId, entity.DescriptionCode);
			var append = entity.GetVarStrRepresentation(AppConstants.ObjectVariableDescription1);
			return DescriptionEntityView.CreateDisplayDescription(descriptionObject, append);
		}

		/// <summary>
		/// Every database lookup in this mapper goes through this provider.
		/// </summary>
		private readonly DatabaseProvider m_Database;
		#endregion[IMPLEMENTATION]
	}
}
