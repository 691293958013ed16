using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace renlaVio.Bridge.Presentation.Views
{
    /// <summary>
    /// Interaction logic for TkoProjectConfigurationView.xaml
    /// </summary>
    public partial class TkoProjectConfigurationView : UserControl
    {
        /// <summary>
        ///   Constructor
        /// </summary>
        public TkoProjectConfigurationView()
        {
            InitializeComponent();
        }
    }
}
