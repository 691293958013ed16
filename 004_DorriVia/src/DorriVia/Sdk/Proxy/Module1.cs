/*
 * Decides whether to write each kind of record from the connection's entity database type, and if
 * so runs the matching insert routine twice inside the caller's SQL transaction: first with the
 * Insert operation, then with Update. Each save method looks up the database type itself through
 * Entity.GetEntityDBType and tests it against one of two bit masks, so the choice of mask is all
 * that decides which database types reach the write. The connection info, transaction and both
 * unmanaged pointers are passed on unchanged, and the class keeps no state between calls apart
 * from its two constants. No method here passes the Delete operation.
 */
using DorriVia.Data;
using Sage.Extensibility.Abstractions;
using System.ComponentModel.Composition;
using System.Data.SqlClient;

namespace DorriVia.Sdk.Proxy
{
	internal partial class Module1
	{
		/// <summary>
		/// Mask with only bit value 4 set. A type passes the subset test against it only when it
		/// has no other bit, so only the values 0 and 4 get through. For example, 2 &amp; 4 is 0,
		/// which is not 2, so a type of 2 is skipped.
		/// </summary>
		private const EntityDBTypes baseDBTypes = (EntityDBTypes)4;
		/// <summary>
		/// Mask with bit values 2 and 4 set, a superset of baseDBTypes. The subset test lets
		/// through 0, 2, 4 and 6. A type of 1 fails because 1 &amp; 6 is 0, and 5 fails because 5
		/// &amp; 6 is 4. Methods gated by this mask therefore accept every type that baseDBTypes
		/// accepts, plus 2 and 6.
		/// </summary>
		private const EntityDBTypes baseWithWbsDBTypes = (EntityDBTypes)6;

		/// <summary>
		/// Writes product data only when the database type passes the baseDBTypes test. Otherwise
		/// it returns without calling anything on the transaction. Both pointers are handed on as
		/// received, so the caller must keep them valid until this method returns.
		/// </summary>
		internal static unsafe void saveProductData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			// Looked up fresh on every call rather than cached, so each save method makes its own
			// lookup against connectionInfo, even when several run back to back on one connection.
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			// Subset test: dbType & mask equals dbType only when dbType has no bit outside the
			// mask. With dbType 4, 4 & 4 = 4, so the writes run. With dbType 6, 6 & 4 = 4, which
			// is not 6, so nothing is written. A dbType of 0 always passes, since 0 & anything is
			// 0.
			if ((dbType & baseDBTypes) == dbType)
			{
				// Insert runs before Update with the same transaction, context and
				// valueOperations. If this call throws, the Update pass below never runs and the
				// exception goes to the caller. No rollback happens in this method.
				insertProductData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				// Second pass over the same context, now with the Update operation. It runs in the
				// same transaction and only after the Insert pass has returned.
				insertProductData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Same gate and Insert-then-Update order as saveProductData, applied to
		/// insertMaterialData. Only database types 0 and 4 reach the writes.
		/// </summary>
		internal static unsafe void saveMaterialData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				// The order is Insert then Update here too. Swapping the two lines would change
				// which pass runs first against the shared transaction.
				insertMaterialData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertMaterialData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Gated by baseDBTypes, so a database type of 2 is skipped here even though the WBS-mask
		/// methods accept it.
		/// </summary>
		internal static unsafe void saveLaborOverheadData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertLaborOverheadData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertLaborOverheadData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Equipment counterpart of saveProductData. With dbType 6, 6 &amp; 4 = 4, which is not 6,
		/// so neither insertEquipmentData call runs.
		/// </summary>
		internal static unsafe void saveEquipmentData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertEquipmentData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertEquipmentData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Uses the wider baseWithWbsDBTypes mask, so it writes for types 0, 2, 4 and 6, where
		/// saveProductData writes only for 0 and 4.
		/// </summary>
		internal static unsafe void saveProductWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			// With dbType 2, 2 & 6 = 2, which is equal, so both passes run. With dbType 1, 1 & 6 =
			// 0, so they are skipped.
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertProductWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertProductWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Material counterpart of saveProductWBSData, with the same wider mask and the same two
		/// passes in the same order.
		/// </summary>
		internal static unsafe void saveMaterialWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertMaterialWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertMaterialWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Labor overhead writes through insertLaborOverheadWBSData under the baseWithWbsDBTypes
		/// gate. It accepts type 2, which saveLaborOverheadData rejects.
		/// </summary>
		internal static unsafe void saveLaborOverheadWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertLaborOverheadWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertLaborOverheadWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Despite the numbered name, this is gated by the narrower baseDBTypes mask, the same as
		/// saveEquipmentData. Types 2 and 6 are skipped.
		/// </summary>
		internal static unsafe void saveEquipmentData2(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertEquipmentData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertEquipmentData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Equipment writes under the wider mask. Types 0, 2, 4 and 6 reach insertEquipmentWBSData.
		/// </summary>
		internal static unsafe void saveEquipmentWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertEquipmentWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertEquipmentWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Subcontract writes under baseDBTypes. Only types 0 and 4 pass; for example, dbType 2
		/// fails because 2 &amp; 4 = 0.
		/// </summary>
		internal static unsafe void saveSubcontractData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertSubcontractData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertSubcontractData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// The wider-mask counterpart of saveSubcontractData. Type 2 passes here because 2 &amp; 6
		/// = 2.
		/// </summary>
		internal static unsafe void saveSubcontractWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertSubcontractWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertSubcontractWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Task writes under baseWithWbsDBTypes. Each call makes its own type lookup, so calling
		/// this after saveTaskData means two lookups.
		/// </summary>
		internal static unsafe void saveTaskWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertTaskWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Gated by baseDBTypes. A dbType of 5 fails, because 5 &amp; 4 = 4, which is not 5.
		/// </summary>
		internal static unsafe void saveOtherData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertOtherData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertOtherData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider-mask variant for the same category. A dbType of 5 fails here too, because 5 &amp;
		/// 6 = 4, which is not 5.
		/// </summary>
		internal static unsafe void saveOtherWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertOtherWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertOtherWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Task writes under the narrower gate. Types 0 and 4 get the Insert pass and then the
		/// Update pass.
		/// </summary>
		internal static unsafe void saveTaskData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertTaskData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Gated by baseDBTypes. If the Insert pass throws, the Update pass is not attempted.
		/// </summary>
		internal static unsafe void saveTaskSubcontractor(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertTaskSubcontractor(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskSubcontractor(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider-mask counterpart of saveTaskSubcontractor. Both passes share the caller's
		/// transaction, so committing or rolling back stays with the caller.
		/// </summary>
		internal static unsafe void saveTaskSubcontractorWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertTaskSubcontractorWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskSubcontractorWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Narrower gate. Only types 0 and 4 reach insertTaskLaborOverhead.
		/// </summary>
		internal static unsafe void saveTaskLaborOverhead(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertTaskLaborOverhead(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskLaborOverhead(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. Types 0, 2, 4 and 6 reach insertTaskLaborOverheadWBSData.
		/// </summary>
		internal static unsafe void saveTaskLaborOverheadWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertTaskLaborOverheadWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskLaborOverheadWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Gated by baseDBTypes. The same context and valueOperations pointers go to both passes.
		/// </summary>
		internal static unsafe void saveTaskEquipment(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertTaskEquipment(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskEquipment(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider-mask counterpart of saveTaskEquipment. A type of 6 passes here, because 6 &amp; 6
		/// = 6, but fails in saveTaskEquipment.
		/// </summary>
		internal static unsafe void saveTaskEquipmentWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertTaskEquipmentWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskEquipmentWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Gated by baseWithWbsDBTypes and placed ahead of its narrower sibling saveTaskMaterial.
		/// Nothing here requires the two to be called in any particular order.
		/// </summary>
		internal static unsafe void saveTaskMaterialWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertTaskMaterialWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskMaterialWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Narrower gate. Types 2 and 6 are skipped.
		/// </summary>
		internal static unsafe void saveTaskMaterial(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertTaskMaterial(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskMaterial(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Gated by baseDBTypes, with Insert before Update like every save method here.
		/// </summary>
		internal static unsafe void saveTaskProduct(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertTaskProduct(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskProduct(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider-mask counterpart of saveTaskProduct, so it also accepts types 2 and 6.
		/// </summary>
		internal static unsafe void saveTaskProductWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertTaskProductWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskProductWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Gated by baseWithWbsDBTypes. It calls insertTaskSubcontractWBSData, which is a different
		/// routine from insertTaskSubcontractorWBSData.
		/// </summary>
		internal static unsafe void saveTaskSubcontractWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertTaskSubcontractWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertTaskSubcontractWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. Types 0, 2, 4 and 6 pass.
		/// </summary>
		internal static unsafe void saveWBSSubcontractData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSSubcontractData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSSubcontractData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. A type with bit value 1 set, such as 3, fails because 3 &amp; 6 = 2, which
		/// is not 3.
		/// </summary>
		internal static unsafe void saveWBSOtherData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSOtherData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSOtherData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. Each run leads to two calls of insertWBSTaskData, first with Insert and then
		/// with Update.
		/// </summary>
		internal static unsafe void saveWBSTaskData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSTaskData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSTaskData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Gated by baseWithWbsDBTypes, unlike saveEquipmentData and saveEquipmentData2, which use
		/// baseDBTypes.
		/// </summary>
		internal static unsafe void saveWBSEquipmentData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSEquipmentData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSEquipmentData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate, with the same two passes over the shared context.
		/// </summary>
		internal static unsafe void saveWBSMaterialData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSMaterialData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSMaterialData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. It accepts type 2, which saveLaborOverheadData rejects.
		/// </summary>
		internal static unsafe void saveWBSLaborOverheadData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSLaborOverheadData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSLaborOverheadData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Gated by the wider mask, whereas saveEquipmentData2 uses the narrower one.
		/// </summary>
		internal static unsafe void saveWBSEquipmentData2(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSEquipmentData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSEquipmentData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. A dbType of 0 passes here, as it does everywhere.
		/// </summary>
		internal static unsafe void saveWBSProductData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSProductData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSProductData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Despite its name, this is gated by the narrower baseDBTypes mask. A database type of 2
		/// or 6 writes nothing here.
		/// </summary>
		internal static unsafe void saveWBSData(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			// With dbType 2, 2 & 4 = 0, which is not 2, so insertWBSData is skipped. With dbType
			// 4, both passes run.
			if ((dbType & baseDBTypes) == dbType)
			{
				insertWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSData(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Uses the wider mask, unlike saveWBSData. Types 2 and 6 pass.
		/// </summary>
		internal static unsafe void saveWBSProductData2(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSProductData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSProductData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate, with Insert then Update.
		/// </summary>
		internal static unsafe void saveWBSTaskData2(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSTaskData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSTaskData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Narrower baseDBTypes gate, like saveWBSData. Only types 0 and 4 get through.
		/// </summary>
		internal static unsafe void saveWBSData2(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertWBSData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. It calls insertWBSSubcontractData2 twice in the shared transaction.
		/// </summary>
		internal static unsafe void saveWBSSubcontractData2(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSSubcontractData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSSubcontractData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. It has the same shape as saveWBSSubcontractData2 but calls its own numbered
		/// insert routine.
		/// </summary>
		internal static unsafe void saveWBSSubcontractData3(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSSubcontractData3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSSubcontractData3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. Types 0, 2, 4 and 6 pass.
		/// </summary>
		internal static unsafe void saveWBSProductData3(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSProductData3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSProductData3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Narrower gate. A type of 6 is skipped because 6 &amp; 4 = 4.
		/// </summary>
		internal static unsafe void saveWBSData3(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertWBSData3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSData3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Narrower gate, the same as saveWBSData3.
		/// </summary>
		internal static unsafe void saveWBSData4(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertWBSData4(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSData4(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate, with Insert then Update.
		/// </summary>
		internal static unsafe void saveWBSEquipmentData3(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSEquipmentData3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSEquipmentData3(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider gate. It accepts type 2, which the narrower-gated methods reject.
		/// </summary>
		internal static unsafe void saveWBSLaborOverheadData2(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSLaborOverheadData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSLaborOverheadData2(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Narrower baseDBTypes gate. Only types 0 and 4 reach insertWBSData5.
		/// </summary>
		internal static unsafe void saveWBSData5(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertWBSData5(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSData5(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Narrower gate. An exception from the Insert pass skips the Update pass.
		/// </summary>
		internal static unsafe void saveWBSData6(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertWBSData6(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSData6(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Narrower gate, the last of the numbered saveWBSData methods. All of them use
		/// baseDBTypes.
		/// </summary>
		internal static unsafe void saveWBSData7(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseDBTypes) == dbType)
			{
				insertWBSData7(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSData7(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
		/// <summary>
		/// Wider baseWithWbsDBTypes gate. It runs insertWBSEquipmentData4 with Insert and then
		/// Update when the type is 0, 2, 4 or 6.
		/// </summary>
		internal static unsafe void saveWBSEquipmentData4(DorriVia.ConnectionInfo connectionInfo, System.Data.SqlClient.SqlTransaction transaction, CValueWriteContext* context, CValueOperations* valueOperations)
		{
			EntityDBTypes dbType = Entity.GetEntityDBType(connectionInfo);
			if ((dbType & baseWithWbsDBTypes) == dbType)
			{
				insertWBSEquipmentData4(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Insert, valueOperations);
				insertWBSEquipmentData4(connectionInfo, transaction, context, InsertUpdateDeleteOperation.Update, valueOperations);
			}
		}
	}
}
