namespace renlaVio.Bridge.DimensionTraceUtility
{
    using System.Waf.Applications;

    public partial class ShellViewModel : ViewModelBase<IShellView>
    {
        /// <summary>
        /// A changed column filter may make clearing the filters possible or pointless.
        /// </summary>
        internal void OnGridFilterChanged(GridFilterChangedEventArgs e)
        {
            ClearFiltersCommand.RaiseCanExecuteChanged();
        }
    }
}
