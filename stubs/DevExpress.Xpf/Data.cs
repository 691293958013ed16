// Stand-in for DevExpress v14.1 shared libraries: DevExpress.Data, .Utils, .XtraGrid, DevExpress.Mvvm.Native (With) and DevExpress.Mvvm(.UI, .UI.Interactivity: behaviours, EventToCommand), as the Bridge's WPF parts use them.
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False }

    public static class AssemblyHelper
    {
        /// <summary>Pack URI of a resource compiled into the given assembly, e.g. component/Images/x.png.</summary>
        public static System.Uri GetResourceUri(System.Reflection.Assembly assembly, string path)
            => new System.Uri("pack://application:,,,/" + assembly.GetName().Name + ";component/" + path.TrimStart('/'), System.UriKind.Absolute);
    }
}

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Boolean }
}

namespace DevExpress.Mvvm.UI.Interactivity
{
    public abstract class Behavior : Freezable
    {
        protected override Freezable CreateInstanceCore() => (Freezable)System.Activator.CreateInstance(GetType());
    }

    public abstract class Behavior<T> : Behavior where T : DependencyObject
    {
        public T AssociatedObject { get; private set; }
        public void Attach(T associatedObject) { AssociatedObject = associatedObject; OnAttached(); }
        public void Attach(DependencyObject associatedObject) => Attach((T)associatedObject);
        protected virtual void OnAttached() { }
        /// <summary>
        /// Nothing calls OnDetaching, and there is no Detach method, unlike DevExpress behaviors,
        /// which can be detached.
        /// </summary>
        protected virtual void OnDetaching() { }
    }

    public class BehaviorCollection : FreezableCollection<Behavior> { }

    public static class Interaction
    {
        public static readonly DependencyProperty BehaviorsProperty =
            DependencyProperty.RegisterAttached("BehaviorsInternal", typeof(BehaviorCollection), typeof(Interaction), new PropertyMetadata(null));

        /// <summary>
        /// Behaviors added to the returned collection are not attached to d here, unlike
        /// DevExpress, which attaches each one.
        /// </summary>
        public static BehaviorCollection GetBehaviors(DependencyObject d)
        {
            var behaviors = (BehaviorCollection)d.GetValue(BehaviorsProperty);
            if (behaviors == null) d.SetValue(BehaviorsProperty, behaviors = new BehaviorCollection());
            return behaviors;
        }
    }
}

namespace DevExpress.Mvvm.UI
{
    public class EventToCommand : Interactivity.Behavior
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(EventToCommand), new PropertyMetadata(null));
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        /// <summary>
        /// The stub never subscribes to the event named in EventName and never executes Command.
        /// </summary>
        public string EventName { get; set; }
    }
}

namespace DevExpress.XtraGrid
{
    public enum ColumnSortMode { Default, DisplayText }
}

namespace DevExpress.Mvvm.Native
{
    public static class MayBe
    {
        public static TResult With<TInput, TResult>(this TInput o, System.Func<TInput, TResult> evaluator) where TInput : class where TResult : class
            => o == null ? null : evaluator(o);
    }
}

namespace DevExpress.Data
{
    public static class CurrencyDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
}
