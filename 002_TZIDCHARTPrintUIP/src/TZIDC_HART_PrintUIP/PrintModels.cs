using System.Collections.ObjectModel;
using System.ComponentModel;

namespace TZIDC_HART_PrintUIP
{
    /// <summary>
    /// A group of the report: its header, the header laid out per menu level, and its rows.
    /// </summary>
    public class ParameterGroup
    {
        /// <summary>
        /// The header as the layout gives it; the grid shows <see cref="Group"/> instead.
        /// </summary>
        [Browsable(false)]
        public string Header { get; set; }

        public string Group { get; set; }

        public ObservableCollection<PrintParameter> PrintParameters { get; set; }
    }

    /// <summary>
    /// A row of the report: the label and the value printed.
    /// </summary>
    public class PrintParameter
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    /// <summary>
    /// The progress of building the report, in percent.
    /// </summary>
    public class ProgressReportModel
    {
        public int PercentageComplete { get; set; }
    }
}
