// Host stand-in: the DTM framework's device UI view, which shows a device UI host view model.
namespace uFdiDtm.DeviceUI.View
{
    using System.Windows.Controls;

    /// <summary>
    /// Shows the menu list, the page, Apply and Revert, the status bar and the busy overlay.
    /// </summary>
    public partial class DeviceUiHostView : UserControl
    {
        public DeviceUiHostView()
        {
            InitializeComponent();
        }
    }
}
