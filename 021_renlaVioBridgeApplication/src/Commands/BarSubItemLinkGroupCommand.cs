/*
 * Groups child bar sub-item entries under one BarSubItemLinkModel. It exposes them as a WPF
 * dependency property so a menu entry can carry its nested entries as a bindable, observable
 * collection.
 */
using System.Collections.ObjectModel;
using System.Windows;
using renlaVio.Bridge.Core.Model;

namespace renlaVio.Bridge.Application.Commands
{
    public class BarSubItemLinkGroupCommand : BarSubItemLinkModel
    {
        #region Attributes

        public static readonly DependencyProperty CommandsProperty = DependencyProperty.Register(
           "Commands", typeof(ObservableCollection<BarSubItemLinkModel>), typeof(BarSubItemLinkGroupCommand), new PropertyMetadata(null));

        #endregion Attributes

        #region Constructors

        public BarSubItemLinkGroupCommand()
        {
            // Each instance gets its own collection here because the registered default is null,
            // and a collection given as metadata default would be shared by all instances.
            this.Commands = new ObservableCollection<BarSubItemLinkModel>();
        }

        #endregion Constructors
         
        #region Properties

        public ObservableCollection<BarSubItemLinkModel> Commands
        {
            get { return (ObservableCollection<BarSubItemLinkModel>)GetValue(CommandsProperty); } 
            set { SetValue(CommandsProperty, value); }
        }

        #endregion Properties

    }
}
