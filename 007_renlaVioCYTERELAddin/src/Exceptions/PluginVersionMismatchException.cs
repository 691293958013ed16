using System;

namespace renlaVio.CYTEREL.Addin.Exceptions
{
    /// <summary>
    /// The document's database version is newer than the add-in's.
    /// </summary>
    public class PluginVersionMismatchException : Exception
    {
        public PluginVersionMismatchException() : base(Resources.VersionMismatchMsg)
        {
        }
    }

    /// <summary>
    /// The document holds several takeoff objects for one model item.
    /// </summary>
    public class TakeoffObjectDuplicateException : Exception
    {
        public TakeoffObjectDuplicateException() : base(Resources.DuplicateObjects)
        {
        }
    }
}
