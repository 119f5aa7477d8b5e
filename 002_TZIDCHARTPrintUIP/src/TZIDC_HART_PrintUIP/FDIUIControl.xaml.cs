using System.Windows.Controls;

namespace TZIDC_HART_PrintUIP
{
    /// <summary>
    /// The print UIP's view: Read and Export, the progress of a read, the report grid and the log.
    /// </summary>
    public partial class FDIUIControl : UserControl
    {
        public FDIUIControl()
        {
            InitializeComponent();
        }
    }
}
