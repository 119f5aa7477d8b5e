/*
 * Builds the printable parameter report for the device and exports it as an XPS file.
 * GetDeviceValue turns each device read into display text, using the enum and bit label tables,
 * unit lookups and GetDisplayFormat for numeric precision. UpdateUICollection and
 * UpdateUICollectionforProgresscount rebuild ParameterGroups, making one group per distinct
 * menu-path header, each holding indented placeholder rows for its visible variables.
 * GenerateReportPreview binds a fresh grid to ParameterGroups and exports it once;
 * Report_PrintEnded then builds a header and a page-counted footer and exports again to the same
 * file. LoadDeviceConfiguration clears the shared collections and starts the device read, with
 * progress feeding ReadProgressPercentage.
 */
using Fdi.Dtm;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Reporting;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using TZIDC_HART_PrintUIP.Resources.UAMs;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;
using uFdiUIP.DataTypes.DataValues;
using uFdiUIP.HART;
using uFdiUIP.Service;

namespace TZIDC_HART_PrintUIP
{
    /// <summary>
    /// Contains Logic of constructing View for FDI Services using UI generator
    /// </summary>
    public partial class FDIUIControlViewModel : BaseViewModel
    {
        /// <summary>
        /// Add IP address
        /// </summary>
        /// <param name="ip1"></param>
        /// <param name="ip2"></param>
        /// <param name="ip3"></param>
        /// <param name="ip4"></param>
        /// <returns></returns>
        private string AddIpAddress(String ip1, String ip2, String ip3, String ip4)
        {
            // Adding Dot "." b/w IP octets
            string data = ip1 + " . " + ip2 + " . " + ip3 + " . " + ip4;
            // The four parts are joined with a spaced dot and none is parsed or checked, so
            // ("a","b","c","d") gives "a . b . c . d".
            return data;
        }

/// <summary>
/// Get Device Value
/// </summary>
/// <param name="parameterDetail"></param>
/// <param name="response"></param>
/// <param name="parameterUnit"></param>
/// <returns></returns>
private string GetDeviceValue(VariableDefinition parameterDetail, ReadResult response, string parameterUnit)
        {
            // One of three renderings is chosen, and each stores its result in
            // parameterDetail.Value, so the definition carries the last rendered string. Enum or
            // bit lookup is used when there is no display format but an Enum name. Plain or
            // unit-suffixed text is used when neither is set. GetDisplayFormat is used otherwise.
            if (parameterDetail.DisplayFormat == null)
            {
                if (parameterDetail.Enum != null)
                {
                    // Enum names containing "_enum" are single-choice lists: the read value is
                    // matched by its string form against each item's value, and the matching
                    // label, with unit if any, becomes the value.
                    if (parameterDetail.Enum.Contains("_enum"))
                    {
                        // The Value check below skips the lookup when no table is found for this
                        // enum name.
                        var ListCollection = EnumItemCollection.Where(d => d.Key == parameterDetail.Enum).FirstOrDefault();
                        if (ListCollection.Value != null)
                        {
                            foreach (EnumerationItem item in ListCollection.Value)
                            {
                                // Comparison is by string, so "3" matches an item value 3 but "03"
                                // does not; if no item matches, parameterDetail.Value keeps what
                                // it held before.
                                if(item.Value.ToString()==response.Value.Value.ToString())
                                { 
                                    if (parameterDetail.Unit != null)
                                        parameterDetail.Value = item.Label + "  " + parameterDetail.Unit;
                                    else
                                        parameterDetail.Value = item.Label;
                                }
                            }
                            // UnitCollection keeps the first rendered label per parameter name;
                            // later reads of the same name do not replace it.
                            if (!UnitCollection.Keys.Contains(parameterDetail.Name))
                                UnitCollection.Add(parameterDetail.Name, parameterDetail.Value);
                        }
                    }
                    else if (parameterDetail.Enum.Contains("_bit"))
                    {
                        var ListCollection = BitItemCollection.Where(d => d.Key == parameterDetail.Enum).FirstOrDefault();
                        if (ListCollection.Value != null)
                        {
                            string value = string.Empty;
                            foreach (BitEnumerationItem item in ListCollection.Value)
                            {
                                // A null item or label stops the whole lookup: a message is logged
                                // and an empty string is returned without updating
                                // parameterDetail.Value.
                                if (item == null || item.Label==null)
                                {
                                    UpdateLoggerInfo(DeviceModel.ResourceProvider.GetString("res_bitItemnull"));
                                    return String.Empty;
                                }
                                // Both values are parsed as int, so non-numeric text or a value
                                // outside the int range throws here.
                                int itemValue = int.Parse(item.Value.ToString());
                                int resvalue = int.Parse(response.Value.Value.ToString());
                                // Worked example: response 6 with items 2, 4 and 8 gives 6&2=2 and
                                // 6&4=4, which match, and 6&8=0, which does not, so the labels of
                                // 2 and 4 are kept.
                                int tempvalue = resvalue & itemValue;

                                if (item.Value.ToString() == tempvalue.ToString())
                                {
                                    if (parameterDetail.Unit != null)
                                        value = value + item.Label + "  " + parameterDetail.Unit + " ,";
                                    else
                                        value = value + item.Label + ", ";
                                }
                            }
                            // When no flag is set the value becomes "NA" rather than an empty
                            // string.
                            if (string.IsNullOrEmpty(value))
                            {
                                parameterDetail.Value = "NA";
                            }
                            else
                            {
                                parameterDetail.Value = value;
                                // Each separator comma, and any comma inside a label, becomes a
                                // line break, so the flags print one per line followed by a
                                // trailing break.
                                parameterDetail.Value = parameterDetail.Value.Replace(",", Environment.NewLine);
                            }
                        }
                    }
                }
                else
                {
                    // Without an enum, a defined unit is refreshed from GetUnitValue; an empty
                    // result keeps the unit already on the definition, and the chosen unit is
                    // stored back on it for later calls.
                    if (parameterDetail.Unit != null)
                    {
                        var unitval = GetUnitValue(parameterUnit);

                        parameterDetail.Unit = (!string.IsNullOrEmpty(unitval)) ? unitval : parameterDetail.Unit;

                        // The null-conditional access means a missing response value leaves only
                        // the spacing and unit text.
                        parameterDetail.Value = response?.Value?.Value + "  " + parameterDetail.Unit;
                    }
                    else
                    {
                        // Date values are parsed again from their string form using the current
                        // culture and printed as day/month/year with no time part.
                        if (response.Value.DataType.ToString() == "DateTime")
                        {

                            var value = response.Value.Value.ToString();

                            DateTime temp = DateTime.Parse(value);

                            parameterDetail.Value = temp.ToString("dd/MM/yyyy");
                        }
                        else
                        {
                            parameterDetail.Value = response.Value.Value.ToString();
                        }
                    }
                }
            }
            else
            {

                // With a display format, the number is shaped by GetDisplayFormat, and the unit is
                // resolved as above before being appended after two spaces.
                if (parameterDetail.Unit != null)
                {
                    var unitval = GetUnitValue(parameterUnit);

                    parameterDetail.Unit = (!string.IsNullOrEmpty(unitval)) ? unitval : parameterDetail.Unit;

                    parameterDetail.Value = GetDisplayFormat(response?.Value?.Value.ToString(), parameterDetail.DisplayFormat) + "  " + parameterDetail.Unit;
                }
                else
                    parameterDetail.Value = GetDisplayFormat(response.Value.Value.ToString(), parameterDetail.DisplayFormat);
            }

            // Every path that does not return early ends here and returns the string it stored on
            // parameterDetail.
            return parameterDetail.Value; 
        }
        /// <summary>
        /// Build the parameter groups and report the progress
        /// </summary>
        /// <param name="progress"></param>
        private void UpdateUICollectionforProgresscount(IProgress<ProgressReportModel> progress)
        {
            // Dispatcher.Invoke runs synchronously on the UI thread, so ParameterGroups, which the
            // grid binds to, changes only there, and each change finishes before the loop
            // continues.
            Application.Current.Dispatcher.Invoke(() =>
            {
                ParameterGroups.Clear();
            });
            // prcount counts placed rows across all groups and drives the percentage reported
            // below.
            int prcount = 0;
            progressModel = progress;
            int localIndex = -1;
            // GroupItemCollection links each parameter to its menu-path header, so many entries
            // share one header; the paramRoot check builds each header's group only once, on its
            // first entry.
            foreach (KeyValuePair<Param, string> groupHeader in GroupItemCollection)
            {
                var paramRoot = ParameterGroups.Where(x => x.Header == groupHeader.Value).FirstOrDefault();

                if (paramRoot == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        var res = GetGroupMenuwise(groupHeader.Value);

                        ParameterGroups.Add(new ParameterGroup() { Header = groupHeader.Value, Group = res });

                        // The group just added is found again by header to get its index, which
                        // the later lambdas use to add rows to it.
                        localIndex = ParameterGroups.IndexOf(ParameterGroups.Where(X => X.Header == groupHeader.Value).FirstOrDefault());

                        ParameterGroups[localIndex].PrintParameters = new ObservableCollection<PrintParameter>();
                    });

                    foreach (VariableDefinition variableDefinition in VariableDefinitionCollection)
                    {
                        // CheckVisible returns true for parameters marked hidden or not listed in
                        // any group, so those parameters are skipped.
                        if (CheckVisible(variableDefinition.Name))
                        {
                            continue;
                        }

                        // Finds the pair linking this variable to the current header. When none
                        // exists, the default pair has a null Value and the comparison below
                        // fails, so variables of other groups are passed over.
                        var tempres = GroupItemCollection.Where(x => (x.Key.Name == variableDefinition.Name && x.Value == groupHeader.Value)).FirstOrDefault();

                        if (groupHeader.Value == tempres.Value)
                        {
                            // This looks the definition up again by name, so the first definition
                            // with that name supplies the label.
                            var parameterDetail = VariableDefinitionCollection.Where(x => x.Name == variableDefinition.Name).FirstOrDefault();
                            if (parameterDetail == null)
                            {
                                Log.Error("FDIUIControlViewModel :: UpdateCollection : " + variableDefinition.Name + " is null", LogType.FileOnly);
                                continue;
                            }
                            // Rows are prefixed with the indent for the header's depth, so they
                            // line up under the indented levels built by GetGroupMenuwise.
                            var tabShift = GetLeftShift(groupHeader.Value);
                            // A row with the same indented label is added only once per group,
                            // with the not-loaded resource text as its value.
                            var printParam = ParameterGroups[localIndex].PrintParameters.Where(x => x.Name == (tabShift + parameterDetail.Label)).FirstOrDefault();

                            if (printParam == null)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter()
                                {
                                    Name = tabShift + parameterDetail.Label,
                                    Value = DeviceModel.ResourceProvider.GetString("res_valuenotLoaded")
                                });
                                });
                            }

                            ProgressReportModel progressreport = new ProgressReportModel();
                            prcount++;
                            // Integer division against all definitions, including hidden ones and
                            // those of other groups: 3 rows placed out of 40 definitions gives
                            // 300/40 = 7 percent.
                            progressreport.PercentageComplete = (prcount * 100) / VariableDefinitionCollection.Count;
                            // Progress is reported once per placed row, through progressModel.
                            progressModel.Report(progressreport);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Build the parameter groups
        /// </summary>
        private void UpdateUICollection()
        {
            // Builds the same groups and rows as UpdateUICollectionforProgresscount, but reports
            // no progress.
            Application.Current.Dispatcher.Invoke(() =>
            {
                ParameterGroups.Clear();
            });
            int localIndex = -1;

            foreach (KeyValuePair<Param, string> groupHeader in GroupItemCollection)
            {
                var paramRoot = ParameterGroups.Where(x => x.Header == groupHeader.Value).FirstOrDefault();

                if (paramRoot == null)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        var res = GetGroupMenuwise(groupHeader.Value);

                        ParameterGroups.Add(new ParameterGroup() { Header = groupHeader.Value, Group = res});

                        localIndex = ParameterGroups.IndexOf(ParameterGroups.Where(X => X.Header == groupHeader.Value).FirstOrDefault());

                        ParameterGroups[localIndex].PrintParameters = new ObservableCollection<PrintParameter>();
                    });

                    foreach (VariableDefinition variableDefinition in VariableDefinitionCollection)
                    {
                        if (CheckVisible(variableDefinition.Name))
                        {
                            continue;
                        }

                        var tempres = GroupItemCollection.Where(x => (x.Key.Name == variableDefinition.Name 
                                                                    && x.Value == groupHeader.Value)).FirstOrDefault();

                        // As above, a default pair with a null Value means the variable is not in
                        // this group.
                        if (groupHeader.Value == tempres.Value)
                        {
                            var parameterDetail = VariableDefinitionCollection.Where(x => x.Name == variableDefinition.Name).FirstOrDefault();
                            if (parameterDetail == null)
                            {
                                Log.Error("FDIUIControlViewModel :: UpdateCollection : " + variableDefinition.Name + " is null", LogType.FileOnly);
                                continue;
                            }
                            var tabShift = GetLeftShift(groupHeader.Value);
                            var printParam = ParameterGroups[localIndex].PrintParameters.Where(x => x.Name == (tabShift + parameterDetail.Label)).FirstOrDefault();

                            if (printParam == null)
                            {
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter()
                                    {
                                        Name = tabShift + parameterDetail.Label,
                                        Value = DeviceModel.ResourceProvider.GetString("res_valuenotLoaded")
                                    });
                                });
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Get the group header laid out per menu level
        /// </summary>
        /// <param name="value"></param>
        private string GetGroupMenuwise(string value)
        {
            string resValue = string.Empty;

            // Menu levels are split on ">" and stacked on lines with growing indent: "Device >
            // Setup > Output" gives "Device ", then "   Setup", then "      Output"; only the
            // first level is not trimmed.
            string[] menuLevels = Regex.Split(value, ">");

            switch (menuLevels.Count())
            {
                case 3:
                    resValue = menuLevels[0] + Environment.NewLine + "   " + menuLevels[1].Trim() + Environment.NewLine + "      " + menuLevels[2].Trim();
                    break;
                case 2:
                    resValue = menuLevels[0] + Environment.NewLine + "   " + menuLevels[1].Trim();
                    break;
                // Regex.Split returns at least one element, so a header without ">" lands here and
                // comes back unchanged.
                case 1:
                    resValue = menuLevels[0];
                    break;
                default:
                    // Four or more levels put every level from the third onward into one line with
                    // no separator, so "A>B>C>D" gives "A", "   B" and "      CD".
                    if (menuLevels.Count() > 0)
                    {
                        var lastValues = string.Empty;
                        for (int i = 2; i < menuLevels.Count(); i++)
                            lastValues = lastValues + menuLevels[i];

                        resValue = menuLevels[0] + Environment.NewLine + "   " + menuLevels[1].Trim() + Environment.NewLine + "      " + lastValues.Trim();
                    }
                    break;
            }

            return resValue;
        }

        /// <summary>
        /// Gives the row indent for a header's depth: 2, 5 or 8 spaces for 1, 2 or 3 levels, and no
        /// indent for 4 or more levels, since no case matches those.
        /// </summary>
        private string GetLeftShift(string value)
        {
            string resLeftShift = string.Empty;
            string[] menuLevels = Regex.Split(value, ">");
            switch (menuLevels.Count())
            {
                case 3:
                    resLeftShift = "        ";
                    break;
                case 2:
                    resLeftShift = "     ";
                    break;
                case 1:
                    resLeftShift = "  ";
                    break;
            }

            return resLeftShift;
        }

        /// <summary>
        /// To Load Device Configuration 
        /// </summary>
        private void LoadDeviceConfiguration()
        {
            // The shared collections are emptied before a new read, so groups, units and group
            // links from an earlier read are not mixed in.
            ParameterGroups.Clear();
            UnitCollection.Clear();
            GroupItemCollection.Clear();

            ReadProgressPercentage = 0;
            // Progress<T> captures the synchronization context current at its construction, so
            // ReportProgress is raised there, on the UI thread when this runs from it.
            Progress<ProgressReportModel> progress = new Progress<ProgressReportModel>();
            progress.ProgressChanged += ReportProgress;
            ReadDeviceParametersFromDevice(progress);
        }
        /// <summary>
        /// Report ProgressBar
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ReportProgress(object sender, ProgressReportModel e)
        {
            ReadProgressPercentage = e.PercentageComplete;
        }

        /// <summary>
        /// Triggers on InitializeRecord to Expand root Level XamDataGrid
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnInitializeRecord(object sender, InitializeRecordEventArgs e)
        {
            // Toggles each record's expanded state as the grid initializes it, so group records
            // are drawn expanded with their rows in the report.
            var xamDataGrid = (XamDataGrid)sender;
            xamDataGrid.ExecuteCommand(DataPresenterCommands.ToggleRecordIsExpanded, e.Record);
        }
        /// <summary>
        /// Returns true when the named parameter is to be left out: when its first match across the
        /// groups has Visible equal to the exact string "false", or when no group lists it. Any
        /// other Visible text counts as shown.
        /// </summary>
        private bool CheckVisible(string name)
        {
            var group = ItemCollection.GroupItems.Group;
            foreach (var grouplist in group)
            {
                var check = grouplist.Items.Params.Where(x => (x.Name == name)).FirstOrDefault();
                if (check != null)
                {
                    if (check.Visible == "false")
                        return true;
                    else
                        return false;
                }

            }

            return true;
        }
        /// <summary>
        /// Turns a numeric string into text with the number of decimals given by a format such as
        /// ".3f".
        /// </summary>
        private string GetDisplayFormat(string value, string formatType)
        {
            var culture = CultureInfo.CurrentUICulture;

            string returnValue = string.Empty;

            // Except under ".3f", values already in exponent form, and the ".6e" and "7d" formats,
            // are returned untouched.
            if (formatType != ".3f")
            {
                if ((value.Contains("E") || value.Contains("e") || (formatType == ".6e") || (formatType == "7d")))
                {
                    return value;
                }
            }

            // The part after the dot, minus a trailing f, is the decimal count, so ".2f" gives 2.
            string[] allString = formatType.Split('.');
            string type = allString[0];
            string precision = allString[1];
            precision = precision.TrimEnd('f', 'F');
            int precisionDigits = -1;

            // On a failed parse TryParse leaves precisionDigits at 0, so the value is rounded to a
            // whole number.
            if (!int.TryParse(precision, out precisionDigits))
            {
                Log.Error("FDIUIControlViewModel :: GetDisplayFormat : Fail to Convert precision", LogType.FileOnly);
            }
            double numericValue = 0.0;
            // A value that does not parse in the current culture is logged and formatted as 0.
            if (!double.TryParse(value, out numericValue))
            {
                Log.Error("FDIUIControlViewModel :: GetDisplayFormat : Fail to Convert value", LogType.FileOnly);
            }

            // Rounding uses ToEven, so 0.125 to 2 digits gives 0.12 and 2.5 to 0 digits gives 2.
            // The text is produced with DefaultThreadCurrentUICulture; when that is null, the
            // current culture is used.
            returnValue = Math.Round(numericValue, precisionDigits, MidpointRounding.ToEven).ToString(CultureInfo.DefaultThreadCurrentUICulture);

            // Math.Round drops trailing zeros, so the decimals are padded back: 1.5 with ".3f"
            // becomes "1.500".
            if (returnValue.Contains("."))
            {
                string[] doublevalue = returnValue.Split('.');
                int count = doublevalue[1].Length;
                string result = doublevalue[1];
                if (count != precisionDigits)
                {
                    int changeindex = precisionDigits - count;
                    for (int i = 0; i < changeindex; i++)
                    {
                        result = result + "0";
                    }
                }
                returnValue = doublevalue[0] + "." + result;
            }

            else if (returnValue.Contains(","))
            {
                // A comma decimal comes from a culture that writes commas. The padded part is
                // joined with a comma only when the UI culture is de-DE or de, and with a dot
                // otherwise.
                string[] doublevalue = returnValue.Split(',');
                int count = doublevalue[1].Length;
                string result = doublevalue[1];

                if (count != precisionDigits)
                {
                    int changeindex = precisionDigits - count;
                    for (int i = 0; i < changeindex; i++)
                    {
                        result = result + "0";
                    }
                }
                if (culture.ToString() == "de-DE" || culture.ToString() == "de")
                    returnValue = doublevalue[0] + "," + result;
                else
                    returnValue = doublevalue[0] + "." + result;
            }
            else
            {
                // A whole number gets a separator and zeros: 2 with ".2f" becomes "2.00", or
                // "2,00" under de-DE or de.
                if ((formatType.Contains(".")) && (precisionDigits > 0))
                {
                    if (culture.ToString() == "de-DE" || culture.ToString() == "de")
                        returnValue = returnValue + ",";
                    else
                        returnValue = returnValue + ".";
                }

                for (int i = 0; i < precisionDigits; i++)
                {
                    returnValue = returnValue + "0";
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Export to XPS format
        /// </summary>
        private void GenerateReportPreview()
        {
            // A new view instance, not the one shown on screen, hosts the grid that is printed,
            // bound to the same ParameterGroups.
            FDIUIControl fdiView = new FDIUIControl();
            fdiView.xamDataGrid.AutoFit = true;
            fdiView.xamDataGrid.DataSource = ParameterGroups;
            fdiView.xamDataGrid.InitializeRecord += OnInitializeRecord;

            SaveFileDialog saveFileDialog = new SaveFileDialog();
            saveFileDialog.Filter = "XPS documents|*.xps";
            // Cancelling the dialog ends the export before any report is built.
            if (saveFileDialog.ShowDialog() != true)
                return;

            // The chosen path is kept in _ExportedFilePath because Report_PrintEnded exports a
            // second time to the same file.
            _ExportedFilePath = saveFileDialog.FileName;

            Report localreport = new Report();
            //Setting the heading template  
            localreport.PageHeaderTemplate = fdiView.Resources["HeaderTemplate"] as DataTemplate;

            localreport.PageFooterTemplate = fdiView.Resources["footerTemplate"] as DataTemplate;
            localreport.PrintEnded += Report_PrintEnded;

            EmbeddedVisualReportSection localreportsection = new EmbeddedVisualReportSection(fdiView.xamDataGrid);
            localreport.Sections.Add(localreportsection);
            // This first export uses the view's own header and footer templates; its printed page
            // count is needed for the footer built in Report_PrintEnded.
            localreport.Export(OutputFormat.XPS, _ExportedFilePath);
        }

        /// <summary>
        /// Runs after the first export and unhooks itself first, so the second Export does not
        /// bring control back here. The rebuilt footer shows each page number out of the total from
        /// the first pass, and the file at _ExportedFilePath is overwritten.
        /// </summary>
        private void Report_PrintEnded(object sender, Infragistics.Windows.Reporting.Events.PrintEndedEventArgs e)
        {
            Report currentreport = sender as Report;
            currentreport.PrintEnded -= Report_PrintEnded;

            currentreport.PageFooter = "footer";

            currentreport.PageFooterTemplate = GetFooterTemplate(e.TotalPrintedPages);

            currentreport.PageHeaderTemplate = GetHeaderTemplate();
            
            currentreport.Export(OutputFormat.XPS, _ExportedFilePath);

            UpdateLoggerInfo(DeviceModel.ResourceProvider.GetString("res_fileExportedSuccess"));

            // SaveLogEnable becomes true only on this path, after the final export call returns.
            SaveLogEnable = true;
        }


        /// <summary>
        /// Builds the footer in code so the total page count can be fixed in it. It has a top rule,
        /// the date and time on the left, and on the right the bound page number followed by " of "
        /// and the total, for example "2 of 5".
        /// </summary>
        private DataTemplate GetFooterTemplate(int totalPageNumbers)
        {
            DataTemplate localDataTemplate = new DataTemplate();
            FrameworkElementFactory factoryGrid = new FrameworkElementFactory(typeof(System.Windows.Controls.Grid)); // Root element 1       
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(System.Windows.Controls.Border));
            border.SetValue(System.Windows.Controls.Border.BorderBrushProperty, System.Windows.Media.Brushes.Black);
            border.SetValue(System.Windows.Controls.Border.BorderThicknessProperty, new System.Windows.Thickness(0, 1, 0, 0));
            factoryGrid.AppendChild(border);

            FrameworkElementFactory stackpanel = new FrameworkElementFactory(typeof(StackPanel));
            stackpanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            stackpanel.SetValue(StackPanel.HorizontalAlignmentProperty, HorizontalAlignment.Left);
            stackpanel.SetValue(StackPanel.MarginProperty, new Thickness(5));

            FrameworkElementFactory dateTextBox = new FrameworkElementFactory(typeof(System.Windows.Controls.TextBlock));
            // The date and time are taken once, when the template is built, so every page shows
            // the same moment in the current culture's format.
            dateTextBox.SetValue(TextBlock.TextProperty, DateTime.Now.ToString());
            stackpanel.AppendChild(dateTextBox);
            factoryGrid.AppendChild(stackpanel);

            FrameworkElementFactory pageNum = new FrameworkElementFactory(typeof(TextBlock));
            // PhysicalPageNumber is read from the nearest ReportPagePresenter ancestor, so each
            // page shows its own number.
            Binding bind = new Binding("PhysicalPageNumber");
            RelativeSource source = new RelativeSource(RelativeSourceMode.FindAncestor);
            source.AncestorType = typeof(ReportPagePresenter);
            bind.RelativeSource = source;
            pageNum.SetBinding(TextBlock.TextProperty, bind);

            FrameworkElementFactory stackpanel1 = new FrameworkElementFactory(typeof(StackPanel));
            stackpanel1.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            stackpanel1.SetValue(StackPanel.HorizontalAlignmentProperty, HorizontalAlignment.Right);
            stackpanel1.SetValue(StackPanel.MarginProperty, new Thickness(5));

            FrameworkElementFactory of = new FrameworkElementFactory(typeof(TextBlock));
            of.SetValue(TextBlock.TextProperty, " of " + totalPageNumbers);

            stackpanel1.AppendChild(pageNum);
            stackpanel1.AppendChild(of);
            factoryGrid.AppendChild(stackpanel1);

            localDataTemplate.VisualTree = factoryGrid;
            return localDataTemplate;
        }

        /// <summary>
        /// Builds the header with a bottom rule, then the device type in bold and the device tag,
        /// both copied in as fixed text when the template is made.
        /// </summary>
        private DataTemplate GetHeaderTemplate()
        {
            DataTemplate localDataTemplate = new DataTemplate();
            FrameworkElementFactory factoryGrid = new FrameworkElementFactory(typeof(System.Windows.Controls.Grid)); // Root element 1
            FrameworkElementFactory border = new FrameworkElementFactory(typeof(System.Windows.Controls.Border));
            border.SetValue(System.Windows.Controls.Border.BorderBrushProperty, System.Windows.Media.Brushes.Black);
            // Only the bottom edge is drawn, as a rule line below the header.
            border.SetValue(System.Windows.Controls.Border.BorderThicknessProperty, new System.Windows.Thickness(0, 0, 0, 1));
            factoryGrid.AppendChild(border);

            FrameworkElementFactory stackpanel = new FrameworkElementFactory(typeof(StackPanel));
            stackpanel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            stackpanel.SetValue(StackPanel.HorizontalAlignmentProperty, HorizontalAlignment.Left);
            stackpanel.SetValue(StackPanel.MarginProperty, new Thickness(5));

            // The device type and tag read from the device name the report on every page.
            FrameworkElementFactory deviceTypeTextBox = new FrameworkElementFactory(typeof(System.Windows.Controls.TextBlock));
            // Two trailing spaces separate the type from the tag on the same line.
            deviceTypeTextBox.SetValue(TextBlock.TextProperty, DeviceTransmTypeData + "  ");
            deviceTypeTextBox.SetValue(TextBlock.FontWeightProperty, FontWeights.Bold);
            stackpanel.AppendChild(deviceTypeTextBox);

            FrameworkElementFactory tagTextBox = new FrameworkElementFactory(typeof(System.Windows.Controls.TextBlock));
            tagTextBox.SetValue(TextBlock.TextProperty, DeviceTagData);
            stackpanel.AppendChild(tagTextBox);
            factoryGrid.AppendChild(stackpanel);

            localDataTemplate.VisualTree = factoryGrid;
            return localDataTemplate;
        }
    }
}
