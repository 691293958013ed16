// Stand-in for Telerik UI for WPF, Telerik.Windows.Data, TreeView, Primitives and Documents namespaces: filter/sort/group descriptors, rich-text format providers and layers, as 047 calls them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition.Primitives;

namespace Telerik.Windows.Data
{
    /// <summary>An observable collection whose change notices can be held back; here they are sent at once.</summary>
    public class RadObservableCollection<T> : ObservableCollection<T>
    {
        public void SuspendNotifications() { }
        public void ResumeNotifications() { }
    }

    public interface IFilterDescriptor { }
    public interface ISortDescriptor { }
    public interface IGroupDescriptor { }

    public class FilterDescriptorCollection : RadObservableCollection<IFilterDescriptor> { }
    public class SortDescriptorCollection : RadObservableCollection<ISortDescriptor> { }
    public class GroupDescriptorCollection : RadObservableCollection<IGroupDescriptor> { }

    public enum FilterCompositionLogicalOperator { And, Or }

    public enum FilterOperator { IsEqualTo }

    public class OperatorValueFilterDescriptor
    {
        public bool IsActive { get; set; }
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
        public bool IsCaseSensitive { get; set; }
    }

    public class FieldFilterDescriptor
    {
        public FilterCompositionLogicalOperator LogicalOperator { get; set; }
        public OperatorValueFilterDescriptor Filter1 { get; } = new OperatorValueFilterDescriptor();
        public OperatorValueFilterDescriptor Filter2 { get; } = new OperatorValueFilterDescriptor();
    }

    public class DistinctValuesFilterDescriptor
    {
        private readonly List<object> values = new List<object>();
        public IEnumerable<object> DistinctValues => values;
        public void AddDistinctValue(object value) => values.Add(value);
        public void Clear() => values.Clear();
    }

    public interface IColumnFilterDescriptor : IFilterDescriptor
    {
        Telerik.Windows.Controls.GridViewColumn Column { get; }
        DistinctValuesFilterDescriptor DistinctFilter { get; }
        FieldFilterDescriptor FieldFilter { get; }
        bool IsActive { get; }
        void Clear();
    }

    public interface IGroup
    {
        ReadOnlyCollection<object> Subgroups { get; }
    }
}

// Namespaces 047 imports without using their types; each holds one internal marker so the using directive resolves.
namespace Telerik.Windows.Controls.TreeView { internal static class NamespaceMarker { } }
namespace Telerik.Windows.Controls.Primitives { internal static class NamespaceMarker { } }

namespace Telerik.Windows.Documents.FormatProviders
{
    public static class DocumentFormatProvidersManager
    {
        public static bool AutomaticallyLoadFormatProviders { get; set; } = true;
    }
}

namespace Telerik.Windows.Documents.UI.Extensibility
{
    public static class RadCompositionInitializer
    {
        public static ComposablePartCatalog Catalog { get; set; }
    }
}

namespace Telerik.Windows.Documents.UI.Layers
{
    public class UILayersBuilder { }
}
