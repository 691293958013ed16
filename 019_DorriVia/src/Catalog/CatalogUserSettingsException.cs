using System;

namespace DorriVia.Catalog
{
    /// <summary>The catalog's per-user settings could not be read or written.</summary>
    [Serializable]
    public class CatalogUserSettingsException : Exception
    {
        public CatalogUserSettingsException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
