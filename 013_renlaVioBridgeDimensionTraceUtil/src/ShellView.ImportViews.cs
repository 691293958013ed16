namespace renlaVio.Bridge.DimensionTraceUtility
{
    public partial class ShellView
    {
        /// <summary>
        /// A .tsx file lists traces, so the ribbon offers traces instead of items and assemblies.
        /// </summary>
        public void ActivateTsxImportView()
        {
            chkTraces.IsVisible = true;
            chkItems.IsVisible = false;
            chkAssemblies.IsVisible = false;
        }

        /// <summary>
        /// A Sage standard database lists items and assemblies.
        /// </summary>
        public void ActivateSageDbImportView()
        {
            chkTraces.IsVisible = false;
            chkItems.IsVisible = true;
            chkAssemblies.IsVisible = true;
        }
    }
}
