using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.IO;
using Sage.Diagnostics;
using DorriVia;
using DorriVia.Sdk;
using Sage.Extensibility;
using Sage.Extensibility.Extensions;
using Sage.Extensibility.Services;
using Sage.Platform.RecordSource;
using Sage.Platform.SchemaProvider;

namespace DorriVia.Sdk.Extensions.Concrete
{
	// Token: 0x02000010 RID: 16
	public class SDKProxy
	{
		// Token: 0x0600063F RID: 1599 RVA: 0x00040F8C File Offset: 0x0003F18C
		public static Availability IsModuleAvailable(string moduleName, out List<CModuleInformationValues> moduleInfoValues)
		{
			// moduleInfoValues is filled by CModuleInformation and is returned alongside the
			// availability result.
			return CModuleInformation.IsModuleAvailable(moduleName, out moduleInfoValues);
		}

		// Token: 0x06000640 RID: 1600 RVA: 0x00040FA8 File Offset: 0x0003F1A8
		public static bool IsSchedulingInterfaceAvailable()
		{
			// Compares against the single running application type. So at most one of the three
			// Is...InterfaceAvailable checks can be true at a time.
			return SDKUtilities.ApplicationCurrentlyRunningType.Equals(ApplicationType.EstimatingScheduling);
		}

		// Token: 0x06000641 RID: 1601 RVA: 0x00040FB4 File Offset: 0x0003F1B4
		public static bool IsSubcontractsInterfaceAvailable()
		{
			return SDKUtilities.ApplicationCurrentlyRunningType.Equals(ApplicationType.EstimatingSubcontract);
		}

		// Token: 0x06000642 RID: 1602 RVA: 0x00040FC0 File Offset: 0x0003F1C0
		public static bool IsEstimatingInterfaceAvailable()
		{
			return SDKUtilities.ApplicationCurrentlyRunningType == ApplicationType.Estimating;
		}

		// Token: 0x06000643 RID: 1603 RVA: 0x00040FCC File Offset: 0x0003F1CC
		public static List<ApplicationType> ListAvaiableInterfaces()
		{
			// The list is built in a fixed order: Estimating, Scheduling, Subcontract. It can be
			// empty when the running type is none of these.
			List<ApplicationType> list = new List<ApplicationType>();
			if (SDKProxy.IsEstimatingInterfaceAvailable())
			{
				list.Add(ApplicationType.Estimating);
			}
			if (SDKProxy.IsSchedulingInterfaceAvailable())
			{
				list.Add(ApplicationType.EstimatingScheduling);
			}
			if (SDKProxy.IsSubcontractsInterfaceAvailable())
			{
				list.Add(ApplicationType.EstimatingSubcontract);
			}
			return list;
		}

		// Token: 0x06000644 RID: 1604 RVA: 0x00040FFC File Offset: 0x0003F1FC
		public static int GetNextSequenceValue(string sequenceName)
		{
			return SDKUtilities.GetNextSequenceValue(sequenceName);
		}

		// Token: 0x06000645 RID: 1605 RVA: 0x00041018 File Offset: 0x0003F218
		public static List<EntityDescription> GetSchemaDescriptionOrdered()
		{
			List<EntityDescription> schemaConstraints = SDKUtilities.GetSchemaConstraints(true, false);
			List<EntityDescription> list = new List<EntityDescription>();
			foreach (EntityDescription entityDescription in schemaConstraints)
			{
				bool flag = list.Contains(entityDescription);
				if (!flag)
				{
					// Tables already placed are skipped, so each description appears at most once,
					// even when several tables reference it.
					SDKProxy.InsertSchemaDescriptionByOrdinal(entityDescription, ref list);
				}
			}
			// Before this call each table comes ahead of the tables that reference it. Reversing
			// puts referencing tables first. Example: if Orders references Customers, the list is
			// built as Customers, Orders and returned as Orders, Customers.
			list.Reverse();
			return list;
		}

		// Token: 0x06000646 RID: 1606 RVA: 0x00041090 File Offset: 0x0003F290
		private static void InsertSchemaDescriptionByOrdinal(EntityDescription item, ref List<EntityDescription> list)
		{
			// The item is added before its referencing tables, so every table reached through it
			// lands later in the list. GetSchemaDescriptionOrdered later reverses that order.
			list.Add(item);
			List<EntityDescription> referencingTables = item.ReferencingTables;
			// ReferencingTables may be null and is checked first. ReferencedTables below is used
			// without a check.
			if (referencingTables != null)
			{
				foreach (EntityDescription entityDescription in referencingTables)
				{
					bool flag = list.Contains(entityDescription);
					if (!flag)
					{
						// Recursion follows referencing tables depth first. The Contains check
						// stops it on cycles and shared children.
						SDKProxy.InsertSchemaDescriptionByOrdinal(entityDescription, ref list);
					}
				}
			}
			// The lambda captures the list through this local, because a ref parameter cannot be
			// used inside an anonymous method.
			List<EntityDescription> target = list;
			// Tables this item references are taken back out of the list. The outer loop adds them
			// again only if it reaches them later while they are absent.
			item.ReferencedTables.ForEach(delegate(EntityDescription entity)
			{
				bool flag2 = target.Contains(entity);
				if (flag2)
				{
					target.Remove(entity);
				}
			});
		}

		// Token: 0x06000647 RID: 1607 RVA: 0x00041154 File Offset: 0x0003F354
		public static List<string> ListAllowedStoredProceduresForWrite()
		{
			// The write list uses WriteNoDetails mode. Parameter lists for writes must be
			// requested with the same mode.
			return SDKUtilities.GetRawListOfStoredProcedures(StoredProcedureCommandMode.WriteNoDetails);
		}

		// Token: 0x06000648 RID: 1608 RVA: 0x0004116C File Offset: 0x0003F36C
		public static bool ExecuteAllowedStoredProceduresForWrite(string storedProcedureName, IDataCommandParameterList parameterList)
		{
			return SDKUtilities.ExecuteAllowedStoredProceduresForWrite(storedProcedureName, parameterList);
		}

		// Token: 0x06000649 RID: 1609 RVA: 0x00041188 File Offset: 0x0003F388
		public static List<string> ListAllowedStoredProceduresForRead()
		{
			return SDKUtilities.GetRawListOfStoredProcedures(StoredProcedureCommandMode.Read);
		}

		// Token: 0x0600064A RID: 1610 RVA: 0x000411A0 File Offset: 0x0003F3A0
		public static DataSet ExecuteAllowedStoredProceduresForRead(string storedProcedureName)
		{
			// Runs with no parameters. The result is cast to DataSet, so a different return type
			// throws InvalidCastException.
			return (DataSet)SDKUtilities.ExecuteAllowedStoredProcedure(storedProcedureName, null);
		}

		// Token: 0x0600064B RID: 1611 RVA: 0x000411BC File Offset: 0x0003F3BC
		public static DataSet ExecuteAllowedStoredProceduresForRead(string storedProcedureName, IDataCommandParameterList parameterList)
		{
			return (DataSet)SDKUtilities.ExecuteAllowedStoredProcedure(storedProcedureName, parameterList);
		}

		// Token: 0x0600064C RID: 1612 RVA: 0x000411D8 File Offset: 0x0003F3D8
		public static IDataCommandParameterList GetStoredProcedureParameterListForRead(string storedProcedureName)
		{
			// Fetch this list, fill it, then pass it to ExecuteAllowedStoredProceduresForRead.
			return SDKUtilities.GetStoredProcedureParameterList(StoredProcedureCommandMode.Read, storedProcedureName);
		}

		// Token: 0x0600064D RID: 1613 RVA: 0x000411F0 File Offset: 0x0003F3F0
		public static IDataCommandParameterList GetStoredProcedureParameterListForWrite(string storedProcedureName)
		{
			return SDKUtilities.GetStoredProcedureParameterList(StoredProcedureCommandMode.WriteNoDetails, storedProcedureName);
		}

		// Token: 0x0600064E RID: 1614 RVA: 0x00041208 File Offset: 0x0003F408
		public static JobCostIntegrationCategoryCodeValues GetJobCostIntegrationCategoryCode(WBSCategory category, string wbsCode)
		{
			return SDKUtilities.GetJobCostIntegrationCategoryCode(category, wbsCode);
		}

		// Token: 0x0600064F RID: 1615 RVA: 0x00041224 File Offset: 0x0003F424
		public static IEnumerable<JobCostIntegrationCategoryCodeValues> GetJobCostIntegrationCategoryCodes(WBSCategory category, bool allEstimatingMasters)
		{
			return SDKUtilities.GetJobCostIntegrationCategoryCodes(category, allEstimatingMasters);
		}

		// Token: 0x06000650 RID: 1616 RVA: 0x00041240 File Offset: 0x0003F440
		public static DataSet ExecuteCatalogQuery(string connectionString, long key, CatalogElements seedTable, List<SourceFileDescriptionValues> customCatalogs)
		{
			DataSet result;
			try
			{
				// The catalog information is built from the application's own database connection
				// string, not from the connectionString argument. That argument is passed
				// separately to the query.
				CatalogInformation catalogInfo = new CatalogInformation(CatalogLibrary.Real, Application.Database.ConnectionString, true);
				DataSet dataSet = SDKUtilities.ExecuteCatalogQuery(connectionString, key, seedTable, customCatalogs, catalogInfo);
				result = dataSet;
			}
			catch
			{
				result = null;
			}
			return result;
		}

		// Token: 0x06000651 RID: 1617 RVA: 0x00041290 File Offset: 0x0003F490
		public static DataSet ExecuteHistoryQuery(string connectionString, long key, HistoryElements seedTable, List<SourceFileDescriptionValues> customCatalogs)
		{
			DataSet result;
			try
			{
				// Uses the History library, where the other catalog queries use Real.
				CatalogInformation catalogInfo = new CatalogInformation(CatalogLibrary.History, Application.Database.ConnectionString, true);
				DataSet dataSet = SDKUtilities.ExecuteCatalogQuery(connectionString, key, seedTable, customCatalogs, catalogInfo);
				result = dataSet;
			}
			catch
			{
				result = null;
			}
			return result;
		}

		// Token: 0x06000652 RID: 1618 RVA: 0x000412E0 File Offset: 0x0003F4E0
		public static DataSet ExecuteCatalogSubItemQuery(string connectionString, Guid key, CatalogSubItemElements seedTable, List<SourceFileDescriptionValues> customCatalogs)
		{
			DataSet result;
			try
			{
				CatalogInformation catalogInfo = new CatalogInformation(CatalogLibrary.Real, Application.Database.ConnectionString, true);
				DataSet dataSet = SDKUtilities.ExecuteCatalogQuery(connectionString, key, seedTable, customCatalogs, catalogInfo);
				result = dataSet;
			}
			catch
			{
				result = null;
			}
			return result;
		}

		// Token: 0x06000653 RID: 1619 RVA: 0x00041330 File Offset: 0x0003F530
		public static DataSet ExecuteCatalogItemCosts(string connectionString, Guid key, CatalogItemCostElements seedTable, List<SourceFileDescriptionValues> customCatalogs)
		{
			DataSet result;
			try
			{
				CatalogInformation catalogInfo = new CatalogInformation(CatalogLibrary.Real, Application.Database.ConnectionString, true);
				DataSet dataSet = SDKUtilities.ExecuteCatalogQuery(connectionString, key, seedTable, customCatalogs, catalogInfo);
				result = dataSet;
			}
			catch
			{
				result = null;
			}
			return result;
		}

		// Token: 0x06000654 RID: 1620 RVA: 0x00041380 File Offset: 0x0003F580
		public static DataSet ExecuteCatalogItemSubItemQuery(string connectionString, Guid key, string itemNumber, CatalogItemSubItemElements seedTable, List<SourceFileDescriptionValues> customCatalogs)
		{
			DataSet result;
			try
			{
				CatalogInformation catalogInfo = new CatalogInformation(CatalogLibrary.Real, Application.Database.ConnectionString, true);
				// This overload also passes itemNumber to narrow the query within the item
				// identified by key.
				DataSet dataSet = SDKUtilities.ExecuteCatalogQuery(connectionString, key, itemNumber, seedTable, customCatalogs, catalogInfo);
				result = dataSet;
			}
			catch
			{
				result = null;
			}
			return result;
		}

		// Token: 0x06000655 RID: 1621 RVA: 0x000413D0 File Offset: 0x0003F5D0
		public static DataSet ExecuteCatalogQuery(string connectionString, Guid key, CatalogElements seedTable, List<SourceFileDescriptionValues> customCatalogs)
		{
			DataSet result;
			try
			{
				CatalogInformation catalogInfo = new CatalogInformation(CatalogLibrary.Real, Application.Database.ConnectionString, true);
				DataSet dataSet = SDKUtilities.ExecuteCatalogQuery(connectionString, key, seedTable, customCatalogs, catalogInfo);
				result = dataSet;
			}
			catch
			{
				result = null;
			}
			return result;
		}

		// Token: 0x06000656 RID: 1622 RVA: 0x00041420 File Offset: 0x0003F620
		public static bool ValidateCatalogQueryParameters(string connectionString, long key, CatalogElements seedTable, List<SourceFileDescriptionValues> customCatalogs)
		{
			// Only checks the inputs and does not run the query. There are long and Guid key
			// overloads, matching the query overloads.
			return SDKUtilities.ValidateCatalogQueryInputData(connectionString, key, seedTable, customCatalogs);
		}

		// Token: 0x06000657 RID: 1623 RVA: 0x0004143C File Offset: 0x0003F63C
		public static bool ValidateCatalogQueryParameters(string connectionString, Guid key, CatalogElements seedTable, List<SourceFileDescriptionValues> customCatalogs)
		{
			return SDKUtilities.ValidateCatalogQueryInputData(connectionString, key, seedTable, customCatalogs);
		}
	}
}
