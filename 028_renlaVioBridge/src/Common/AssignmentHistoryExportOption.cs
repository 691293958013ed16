/*
 * Export, export-and-delete or delete choices, each labelled with a Description attribute.
 */
using System.ComponentModel;

namespace renlaVio.Bridge.Common
{
    public enum AssignmentHistoryExportOption
    {
        [Description("Export")]
        Export,
        [Description("Export & Delete")]
        ExportAndDelete,
        [Description("Delete")]
        Delete,
    }
}
