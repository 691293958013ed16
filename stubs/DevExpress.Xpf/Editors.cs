// Stand-in for DevExpress WPF v14.1, DevExpress.Xpf.Editors(.Settings): text, check, combo, date and progress editors and their settings, as the Bridge's WPF parts use them.
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Editors
{
    public class EditValueChangedEventArgs : RoutedEventArgs
    {
        public EditValueChangedEventArgs(object oldValue, object newValue) { OldValue = oldValue; NewValue = newValue; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class EditValueChangingEventArgs : EditValueChangedEventArgs
    {
        public EditValueChangingEventArgs(object oldValue, object newValue) : base(oldValue, newValue) { }
        public bool IsCancel { get; set; }
    }

    public delegate void EditValueChangedEventHandler(object sender, EditValueChangedEventArgs e);
    public delegate void EditValueChangingEventHandler(object sender, EditValueChangingEventArgs e);

    public class ProcessNewValueEventArgs : RoutedEventArgs
    {
        public ProcessNewValueEventArgs(string displayText) { DisplayText = displayText; }
        public string DisplayText { get; }
    }

    public delegate void ProcessNewValueEventHandler(DependencyObject sender, ProcessNewValueEventArgs e);

    public class OpenPopupEventArgs : RoutedEventArgs
    {
        public bool Cancel { get; set; }
    }

    public delegate void OpenPopupEventHandler(object sender, OpenPopupEventArgs e);

    public class ClosePopupEventArgs : RoutedEventArgs { }

    public delegate void ClosePopupEventHandler(object sender, ClosePopupEventArgs e);

    public enum PopupFooterButtons { None, OkCancel }

    public class BaseEdit : Control
    {
        public static readonly DependencyProperty EditValueProperty =
            DependencyProperty.Register("EditValue", typeof(object), typeof(BaseEdit), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnEditValueChanged));

        public static readonly RoutedEvent EditValueChangedEvent =
            EventManager.RegisterRoutedEvent("EditValueChanged", RoutingStrategy.Direct, typeof(EditValueChangedEventHandler), typeof(BaseEdit));

        public object EditValue
        {
            get => GetValue(EditValueProperty);
            set => SetValue(EditValueProperty, value);
        }

        public event EditValueChangedEventHandler EditValueChanged
        {
            add => AddHandler(EditValueChangedEvent, value);
            remove => RemoveHandler(EditValueChangedEvent, value);
        }

        /// <summary>
        /// EditValueChanging is never raised, so IsCancel cannot block a change here, unlike
        /// DevExpress, which raises it before EditValue changes.
        /// </summary>
        public event EditValueChangingEventHandler EditValueChanging;

        /// <summary>
        /// A plain property in this stub with no effect on editing, unlike DevExpress, where
        /// IsReadOnly is a dependency property that blocks user edits.
        /// </summary>
        public bool IsReadOnly { get; set; }
        public virtual void SelectAll() { }
        public FrameworkElement EditCore { get; protected set; }
        public BaseEditStyleSettings StyleSettings { get; set; }
        /// <summary>
        /// Only EditValue.ToString() here, with no display formatting, unlike DevExpress.
        /// </summary>
        public string DisplayText => EditValue?.ToString();

        protected virtual BaseEditSettings CreateEditorSettings() => null;
        protected virtual bool NeedsKey(Key key, ModifierKeys modifiers) => false;

        private static void OnEditValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var edit = (BaseEdit)d;
            edit.RaiseEvent(new EditValueChangedEventArgs(e.OldValue, e.NewValue) { RoutedEvent = EditValueChangedEvent });
        }
    }

    public class TextEditBase : BaseEdit
    {
        public string Text { get => EditValue?.ToString(); set => EditValue = value; }
        public int CaretIndex { get; set; }
        public int MaxLength { get; set; }
        public int SelectionLength { get; set; }
        /// <summary>
        /// Only sets SelectionLength; SelectedText and CaretIndex are left unchanged.
        /// </summary>
        public override void SelectAll() => SelectionLength = DisplayText?.Length ?? 0;

        public string SelectedText { get; set; }
    }

    public class TextEdit : TextEditBase { }

    public class ButtonEdit : TextEdit
    {
        public bool IsTextEditable { get; set; } = true;
    }

    public class PopupBaseEdit : ButtonEdit
    {
        public event OpenPopupEventHandler PopupOpening;
        public event RoutedEventHandler PopupOpened;
        public event ClosePopupEventHandler PopupClosing;
        public event ClosePopupEventHandler PopupClosed;

        public bool IsPopupOpen { get; set; }
        public PopupFooterButtons PopupFooterButtons { get; set; }
        /// <summary>
        /// Only flips IsPopupOpen; no popup is shown, and PopupOpening, PopupOpened, PopupClosing
        /// and PopupClosed are never raised.
        /// </summary>
        public void ShowPopup() => IsPopupOpen = true;
        public void ClosePopup() => IsPopupOpen = false;
    }

    public class LookUpEditBase : PopupBaseEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(LookUpEditBase), new PropertyMetadata(null));
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register("SelectedItem", typeof(object), typeof(LookUpEditBase), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly RoutedEvent SelectedIndexChangedEvent =
            EventManager.RegisterRoutedEvent("SelectedIndexChanged", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(LookUpEditBase));

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public System.Collections.ObjectModel.ObservableCollection<object> Items { get; } = new System.Collections.ObjectModel.ObservableCollection<object>();

        public event RoutedEventHandler SelectedIndexChanged
        {
            add => AddHandler(SelectedIndexChangedEvent, value);
            remove => RemoveHandler(SelectedIndexChangedEvent, value);
        }

        /// <summary>
        /// ProcessNewValue is never raised in this stub, unlike DevExpress, which raises it when
        /// typed text matches no item.
        /// </summary>
        public event ProcessNewValueEventHandler ProcessNewValue;
    }

    public class ComboBoxEdit : LookUpEditBase { }

    public class DateEdit : PopupBaseEdit { }

    public class CheckEdit : BaseEdit
    {
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register("IsChecked", typeof(bool?), typeof(CheckEdit), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public object Content { get; set; }
    }

    public class RangeBaseEdit : BaseEdit
    {
        public double Maximum { get; set; } = 100;
        public double Value { get; set; }
    }

    public class ProgressBarEdit : RangeBaseEdit { }

    public class BaseEditStyleSettings : DependencyObject { }
    public class ProgressBarMarqueeStyleSettings : BaseEditStyleSettings { }
}

namespace DevExpress.Xpf.Editors.Settings
{
    public class BaseEditSettings : DependencyObject { }

    public class TextEditSettings : BaseEditSettings
    {
        public int MaxLength { get; set; }
    }

    public class ButtonEditSettings : TextEditSettings
    {
        public bool? IsTextEditable { get; set; }
    }

    public class LookUpEditSettingsBase : ButtonEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(object), typeof(LookUpEditSettingsBase), new PropertyMetadata(null));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string DisplayMember { get; set; }
    }

    public class ComboBoxEditSettings : LookUpEditSettingsBase { }

    public class CheckEditSettings : BaseEditSettings { }

    public class ProgressBarEditSettings : BaseEditSettings
    {
        public double Minimum { get; set; }
        public double Maximum { get; set; } = 100;
    }
}

namespace DevExpress.Xpf.Editors.Helpers
{
    public static class PopupBaseEditHelper
    {
        /// <summary>
        /// Both return null in this stub, unlike DevExpress, which returns the popup footer's
        /// buttons when they exist.
        /// </summary>
        public static Button GetOkButton(PopupBaseEdit editor) => null;
        public static Button GetCancelButton(PopupBaseEdit editor) => null;
    }
}
