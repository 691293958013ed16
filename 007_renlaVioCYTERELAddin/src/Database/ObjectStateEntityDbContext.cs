/*
 * Stores an assigned flag for each model item in an object_state table inside the active
 * Navisworks document's database, through the shared base context that runs the SQL. The table is
 * created when the document database raises Loaded. Rows are keyed by the model item GUID:
 * SaveUpdateEntity inserts or updates a row, GetEntityById fills a column dictionary and rebuilds
 * the entity, and LoadEntities streams all rows.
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
	public class ObjectStateEntityDbContext
	{
		private readonly BaseDbContext m_BaseContext;
		private readonly string dbTableName;
		private readonly string modelItemIdColumnName;
		private readonly string isAssignedColumnName;
		private readonly List<string> columnNames;
		/// <summary>
		/// Resolved on every access, so calls made after another document becomes active go to that
		/// document's database.
		/// </summary>
		private DocumentDatabase Database => Autodesk.Navisworks.Api.Application.ActiveDocument.Database;

		public ObjectStateEntityDbContext(BaseDbContext baseDbContext)
		{
			this.m_BaseContext = baseDbContext;
			this.dbTableName = "object_state";
			this.modelItemIdColumnName = "model_guid";
			this.isAssignedColumnName = "is_assigned";
			this.columnNames = new List<string> { this.modelItemIdColumnName, this.isAssignedColumnName };
			// The handler is attached to the database of the document that is active at
			// construction, and the table is only created once that database fires Loaded.
			this.Database.Loaded += Database_Loaded;
		}

		private void Database_Loaded(object sender, EventArgs e)
		{
			var sql = $@"CREATE TABLE IF NOT EXISTS 
                        {this.dbTableName}
                        (
                            {this.modelItemIdColumnName} guid,
                            {this.isAssignedColumnName} boolean
                        )";
			this.m_BaseContext.CreateTable(this.Database, this.dbTableName, sql);
		}

		public void SaveUpdateEntity(ObjectStateEntity entity)
		{
			// An empty GUID is rejected because this GUID is the key that decides between insert
			// and update.
			if (entity.ModelItemId == default(Guid))
			{
				throw new ArgumentException();
			}

			// Starts with every known column mapped to null and then fills both, so the base
			// context receives one entry per column.
			var columnsData = this.columnNames.ToDictionary(x => x, y => (object)null);
			columnsData[this.modelItemIdColumnName] = entity.ModelItemId;
			columnsData[this.isAssignedColumnName] = entity.IsAssigned;

			if (!this.m_BaseContext.RecordExists(this.Database, this.dbTableName, this.modelItemIdColumnName, entity.ModelItemId))
			{
				this.m_BaseContext.InsertEntity(this.Database, this.dbTableName, columnsData, true);
			}
			else
			{
				this.m_BaseContext.UpdateEntity(this.Database, this.dbTableName, columnsData, this.modelItemIdColumnName, entity.ModelItemId, true);
			}
		}

		/// <summary>
		/// Throws when no row exists yet; otherwise SaveUpdateEntity checks existence again and
		/// takes its update path.
		/// </summary>
		public void UpdateEntity(ObjectStateEntity entity)
		{
			if (!this.m_BaseContext.RecordExists(this.Database, this.dbTableName, this.modelItemIdColumnName, entity.ModelItemId))
			{
				throw new ArgumentException();
			}

			SaveUpdateEntity(entity);
		}

		public ObjectStateEntity GetEntityById(Guid guid)
		{
			var columnsData = this.columnNames.ToDictionary(x => x, y => (object)null);
			// SelectEntity writes the found values into columnsData, and null is returned when it
			// reports no row. Unlike LoadEntities, this does not first check that the table
			// exists.
			if (this.m_BaseContext.SelectEntity(this.Database, this.dbTableName, this.modelItemIdColumnName, guid, DbType.Guid, columnsData))
			{
				return new ObjectStateEntity
					   (
						   modelItemId: m_BaseContext.ConvertFromObjectType<Guid>(columnsData[this.modelItemIdColumnName]),
						   isAssigned: m_BaseContext.ConvertFromObjectType<bool>(columnsData[this.isAssignedColumnName])
					   );
			}

			return null;
		}

		public IEnumerable<ObjectStateEntity> LoadEntities()
		{
			// Because this is an iterator, the existence check and the read only run when the
			// result is enumerated; a missing table yields an empty sequence.
			if (TableExists())
			{
				var reader = this.m_BaseContext.ReadRows(this.Database, this.dbTableName, this.columnNames);

				foreach (DataRow row in reader)
				{
					var entity = new ObjectStateEntity
					(
						modelItemId: this.m_BaseContext.ConvertFromDbType<Guid>(row, this.modelItemIdColumnName),
						isAssigned: this.m_BaseContext.ConvertFromDbType<bool>(row, this.isAssignedColumnName)
					);

					yield return entity;
				}
			}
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

		public void DeleteEntity(Guid guid)
		{
			if (TableExists())
			{
				this.m_BaseContext.DeleteRow(this.Database, this.dbTableName, this.modelItemIdColumnName, guid, DbType.Guid);
			}
		}

	}
}
