/*
 * Keeps the document's database version as a single row in a document_version table of the active
 * document's database. Every write uses the fixed VersionInfoEntity.RowId as its key, so
 * SaveUpdateEntity replaces that row instead of adding new ones. The table is created on the first
 * save. Reads check that the table exists and return null when either the table or the row is
 * missing.
 */
using Autodesk.Navisworks.Api;
using Autodesk.Navisworks.Api.DocumentParts;
using renlaVio.CYTEREL.Addin.Models.Entities;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace renlaVio.CYTEREL.Addin.Database
{
	public class VersionInfoDbContext
	{
		private readonly BaseDbContext m_BaseContext;
		private readonly string dbTableName;
		private readonly string rowIdColumnName;
		private readonly string versionColumnName;
		private readonly List<string> columnNames;
		private DocumentDatabase Database => Autodesk.Navisworks.Api.Application.ActiveDocument.Database;
		public VersionInfoDbContext(BaseDbContext baseContext)
		{
			this.m_BaseContext = baseContext;
			this.dbTableName = "document_version";
			this.rowIdColumnName = "row_number";
			this.versionColumnName = "version_value";
			this.columnNames = new List<string> { rowIdColumnName, versionColumnName };
		}

		private void CreateTableIfNotExists()
		{
			var sql = $@"CREATE TABLE IF NOT EXISTS 
                        {this.dbTableName}
                        (
                            {this.rowIdColumnName} integer,
                            {this.versionColumnName} nvarchar(20)
                        )";
			this.m_BaseContext.CreateTable(this.Database, this.dbTableName, sql);
		}

		public void SaveUpdateEntity(VersionInfoEntity entity)
		{
			// Runs before the null check, so even a rejected entity leaves the table created.
			CreateTableIfNotExists();
			if (entity.VersionInfo == null)
			{
				throw new ArgumentException();
			}

			var columnsData = this.columnNames.ToDictionary(x => x, y => (object)null);
			// The key always comes from VersionInfoEntity.RowId, not from the entity that is
			// passed in.
			columnsData[this.rowIdColumnName] = VersionInfoEntity.RowId;
			columnsData[this.versionColumnName] = entity.VersionInfo;

			if (!this.m_BaseContext.RecordExists(this.Database, this.dbTableName, this.rowIdColumnName, VersionInfoEntity.RowId))
			{
				this.m_BaseContext.InsertEntity(this.Database, this.dbTableName, columnsData, false);
			}
			else
			{
				this.m_BaseContext.UpdateEntity(this.Database, this.dbTableName, columnsData, this.rowIdColumnName, VersionInfoEntity.RowId, false);
			}
		}

		public void UpdateEntity(VersionInfoEntity entity)
		{
			// Throws when the single version row does not exist yet.
			if (!this.m_BaseContext.RecordExists(this.Database, this.dbTableName, this.rowIdColumnName, VersionInfoEntity.RowId))
			{
				throw new ArgumentException();
			}

			SaveUpdateEntity(entity);
		}

		public VersionInfoEntity GetEntityById(long rowId)
		{
			var columnsData = this.columnNames.ToDictionary(x => x, y => (object)null);
			// TableExists is checked first, so a document without the table returns null instead
			// of being queried.
			if (TableExists() && this.m_BaseContext.SelectEntity(this.Database, this.dbTableName, this.rowIdColumnName, rowId, DbType.Int64, columnsData))
			{
				// Only the version text is read back; the row number column is not used to build
				// the entity.
				return new VersionInfoEntity(versionInfo: m_BaseContext.ConvertFromObjectType<string>(columnsData[this.versionColumnName]));
			}

			return null;
		}

		public bool TableExists()
		{
			return this.m_BaseContext.TableExists(this.Database, this.dbTableName);
		}


		public void DeleteAllData()
		{
			if (TableExists())
			{
				this.m_BaseContext.DeleteAllData(this.Database, this.dbTableName);
			}
		}
	}
}
