/*
 * Compares the database version stored with the document against the plugin's version, reading
 * both through a VersionContextCache built over the given context. The constructor subscribes
 * SetDocumentDbVersion to the context's insertion and updating events. As a result, the first
 * write stamps the document with the plugin version when none is stored. NotSetVersionOrSuitable
 * is true when no document version is stored, or when the plugin's version is at least the
 * document's. A read failure is shown in a message box and makes the property it occurred in
 * return false.
 */
using renlaVio.Shared.Utils;
using renlaVio.CYTEREL.Addin.Database;
using renlaVio.CYTEREL.Addin.Models.Entities;
using System;
using System.Windows.Forms;

namespace renlaVio.CYTEREL.Addin.Utils
{
    public class VersionController
    {
        private readonly VersionContextCache m_VersionContextCache;

        public VersionController(BaseDbContext baseContext)
        {
            m_VersionContextCache = new VersionContextCache(baseContext);
            baseContext.RecordInsertion += SetDocumentDbVersion;
            baseContext.RecordUpdating += SetDocumentDbVersion;
        }

        /// <summary>
        /// A stored document version of 0 counts as not set.
        /// </summary>
        private bool IsDbVersionSet
        {
            get
            {
                try
                {
                    return m_VersionContextCache.GetDocumentDbVersion() != 0;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, AppConstants.ErrorHeader);
                    return false;
                }
            }
        }

        private bool IsDocumentDbVersionSuitable
        {
            get
            {
                try
                {
                    int documentDbVersion = m_VersionContextCache.GetDocumentDbVersion();
                    int pluginDbVersion = m_VersionContextCache.GetPluginDbVersion();
                    if (pluginDbVersion == documentDbVersion)
                    {
                        return true;
                    }
                    // This also covers the equal case above. For example, plugin 3 and document 2
                    // give true, while plugin 2 and document 3 give false.
                    if (pluginDbVersion >= documentDbVersion)
                    {
                        return true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, AppConstants.ErrorHeader);
                    return false;
                }
            }
        }

        public bool NotSetVersionOrSuitable
        {
            get
            {
                // When IsDbVersionSet fails, it returns false, so this property becomes true
                // without consulting the suitability check.
                return !IsDbVersionSet || IsDocumentDbVersionSuitable;
            }
        }

        public int GetDocumentDbVersion()
        {
            return m_VersionContextCache.GetDocumentDbVersion();
        }

        public int GetPluginDbVersion()
        {
            return m_VersionContextCache.GetPluginDbVersion();
        }

        /// <summary>
        /// The argument is ignored. This runs on every insert and update, but it writes a version
        /// only while none is stored.
        /// </summary>
        public void SetDocumentDbVersion(object obj)
        {
            if (!IsDbVersionSet)
            {
                // Stores the plugin's version as text, formatted by FormatStrUtility.
                var versionInfoEntity = new VersionInfoEntity(FormatStrUtility.Int32ToString(m_VersionContextCache.GetPluginDbVersion()));
                m_VersionContextCache.SetDocumentVersion(versionInfoEntity);
            }
        }

        public void ClearCache()
        {
            m_VersionContextCache.ClearCache();
        }

        public void DeleteVersionInfo()
        {
            m_VersionContextCache.DeleteVersionInfo();
        }
    }
}
