/*
 * Caches the plugin's expected database version and the version stored in the document, with 0
 * meaning not cached. A value that cannot be parsed is also cached as 0, so it is read again on
 * the next call; for example, 3.1 fails int.TryParse and gives 0.
 */
using renlaVio.CYTEREL.Addin.Models.Entities;
using renlaVio.Shared.Utils;

namespace renlaVio.CYTEREL.Addin.Database
{
	public class VersionContextCache
	{
		private readonly VersionInfoDbContext m_VersionInfoContext;
		private int versionInfoEntity;
		private int assemblyVersion;

		public VersionContextCache(BaseDbContext baseContext)
		{
			this.m_VersionInfoContext = new VersionInfoDbContext(baseContext);
		}

		internal int GetPluginDbVersion()
		{
			if (this.assemblyVersion == 0)
			{
				this.assemblyVersion = int.TryParse(AppConstants.PluginDbVersion, out int dbVersion) ? dbVersion : 0;
			}

			return this.assemblyVersion;
		}

		internal int GetDocumentDbVersion()
		{
			var docVersionId = VersionInfoEntity.RowId;
			if (this.versionInfoEntity == 0
				&& this.m_VersionInfoContext.GetEntityById(docVersionId) != null)
			{
				var versionValue = this.m_VersionInfoContext.GetEntityById(docVersionId).VersionInfo;

				this.versionInfoEntity = int.TryParse(versionValue, out int dbVersion) ? dbVersion : 0;
			}

			return this.versionInfoEntity;
		}

		internal void SetDocumentVersion(VersionInfoEntity version)
		{
			this.m_VersionInfoContext.SaveUpdateEntity(version);
			// Resets only the document value, so the next GetDocumentDbVersion reloads what was
			// just saved.
			this.versionInfoEntity = 0;
		}

		internal void ClearCache()
		{
			this.versionInfoEntity = 0;
			this.assemblyVersion = 0;
		}

		internal void DeleteVersionInfo()
		{
			// Leaves the cached values as they are; ClearCache resets them.
			this.m_VersionInfoContext.DeleteAllData();
		}

	}
}
