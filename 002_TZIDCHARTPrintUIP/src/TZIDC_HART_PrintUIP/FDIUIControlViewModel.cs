/*
 * Turns an embedded XML print layout and one read of the device into grouped report rows. The
 * constructor deserializes the layout and maps each layout parameter to its group header in
 * GroupItemCollection. A read runs on a pool thread: it notes the headers of groups whose
 * condition is not true, reads every distinct parameter name in one call, and
 * BindReadParameterDetail then rebuilds ParameterGroups with one group per header, rescaling,
 * byte-swapping, relabeling or joining many values. Every change to ParameterGroups, its rows and
 * LogLines goes through the WPF dispatcher, and the shared VariableDefinition objects keep the
 * last value and label between reads.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Xml.Serialization;
using TZIDC_HART_PrintUIP.Resources;
using TZIDC_HART_PrintUIP.Resources.UAMs;
using uFdiUIP.Core.Common;
using uFdiUIP.Core.DataAccess;
using uFdiUIP.Core.Log;
using uFdiUIP.DataTypes;
using uFdiUIP.Service.FDI;

namespace TZIDC_HART_PrintUIP
{
    public partial class FDIUIControlViewModel : BaseViewModel
    {
        #region Fields

        /// <summary>
        /// The report layout shipped with the UIP.
        /// </summary>
        private const string PrintLayoutResource = "TZIDC_HART_PrintUIP.Resources.UAMs.PrintLayout.xml";

        /// <summary>
        /// Deserialized once in the constructor. Its Conditions list seeds a fresh condition
        /// validator on every read, and its other tables become the lookup properties below.
        /// </summary>
        private readonly PrintLayout _PrintLayout;
        /// <summary>
        /// Queried once per read with every distinct layout parameter name; the returned list is
        /// what BindReadParameterDetail turns into rows.
        /// </summary>
        private readonly IDataSource _OnlineDataSource;
        /// <summary>
        /// Headers of the groups whose condition did not evaluate to true on the latest read. It is
        /// cleared and refilled on the pool thread before the bind step reads it, so a header stays
        /// excluded only until the next read re-evaluates it.
        /// </summary>
        private readonly List<string> _FailedGroupConditionItems = new List<string>();
        /// <summary>
        /// The failure-logging callbacks queued in BindReadParameterDetail set this to false after
        /// writing their line.
        /// </summary>
        private bool _Parameterfailedtooperate;
        private string _ExportedFilePath;
        private IProgress<ProgressReportModel> progressModel;
        /// <summary>
        /// Backing field of ReadProgressPercentage; assign through the property, because only the
        /// setter notifies the bound view.
        /// </summary>
        private int _ReadProgressPercentage;
        private bool _SaveLogEnable;
        /// <summary>
        /// Backing fields for the device type and tag texts that BindReadParameterDetail picks up
        /// from rows labeled Device Type or Tag.
        /// </summary>
        private string _DeviceTransmTypeData;
        private string _DeviceTagData;

        #endregion

        #region Constructor

        /// <summary>
        /// Loads the report layout and shows its groups with no values loaded.
        /// </summary>
        /// <param name="deviceModel">The FDI host's device model, which serves the UIP's strings.</param>
        /// <param name="onlineDataSource">The data source that reads the device.</param>
        /// <param name="log">The logger.</param>
        public FDIUIControlViewModel(DeviceModel deviceModel, IDataSource onlineDataSource, ILogger log)
        {
            DeviceModel = deviceModel;
            _OnlineDataSource = onlineDataSource;
            Log = log;

            // The resource name must match the embedded layout's manifest name exactly; the using
            // block disposes the stream as soon as deserialization ends.
            using (Stream layoutStream = typeof(FDIUIControlViewModel).Assembly.GetManifestResourceStream(PrintLayoutResource))
            {
                // Deserialization runs inside the constructor, so a layout that does not fit the
                // PrintLayout schema makes XmlSerializer throw InvalidOperationException and no
                // view model is created.
                _PrintLayout = (PrintLayout)new XmlSerializer(typeof(PrintLayout)).Deserialize(layoutStream);
            }
            // ItemCollection and VariableDefinitionCollection are the layout's own instances, not
            // copies, so the Value and Label that the binder writes into the definitions also show
            // up in the layout object until the next read overwrites them.
            ItemCollection = _PrintLayout.ItemCollection;
            VariableDefinitionCollection = _PrintLayout.Variables;
            // ToDictionary throws ArgumentException on a repeated key, so every enumeration and
            // bit enumeration table in the layout needs a unique Name.
            EnumItemCollection = _PrintLayout.Enumerations.ToDictionary(table => table.Name, table => table.Items);
            BitItemCollection = _PrintLayout.BitEnumerations.ToDictionary(table => table.Name, table => table.Items);
            // Keyed by response Id; the binder looks a failed response up by its
            // DiagnosticInfo.SymbolicId converted to string, so the ids in the layout must be
            // written the way that conversion prints them.
            CommandResponseDictionary = _PrintLayout.Responses.ToDictionary(response => response.Id, response => response.Text);

            // ReadCommand runs LoadDeviceConfiguration and ExportCommand runs
            // GenerateReportPreview, each wrapped in a RelayCommand.
            ReadCommand = new RelayCommand(LoadDeviceConfiguration);
            ExportCommand = new RelayCommand(GenerateReportPreview);

            // ItemCollection is assigned above, so the parameter-to-header map can be built here,
            // and UpdateUICollection runs with that map already filled.
            FillGroupItemCollection();
            UpdateUICollection();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Its ResourceProvider supplies the localized strings this class prints, such as the
        /// calibration labels, the undefined-response text and the communication-lost texts.
        /// </summary>
        public DeviceModel DeviceModel { get; }
        /// <summary>
        /// Exceptions from a read are written here with LogType.FileOnly, binding problems with
        /// LogType.DeveloperTask.
        /// </summary>
        public ILogger Log { get; }
        public ICommand ReadCommand { get; }
        public ICommand ExportCommand { get; }

        /// <summary>
        /// The groups of the report, as the grid shows them.
        /// </summary>
        public ObservableCollection<ParameterGroup> ParameterGroups { get; } = new ObservableCollection<ParameterGroup>();

        /// <summary>
        /// Each parameter of the layout with the header of its group.
        /// </summary>
        public Dictionary<Param, string> GroupItemCollection { get; } = new Dictionary<Param, string>();

        /// <summary>
        /// The layout's group tree: GroupItems.Group lists the groups, each with a Header, an
        /// optional Condition and the Params in Items.
        /// </summary>
        public UamItemCollection ItemCollection { get; }
        /// <summary>
        /// Searched by parameter name while binding; the first definition with a matching Name
        /// wins, and a response with no matching definition is logged and left out of the report.
        /// </summary>
        public List<VariableDefinition> VariableDefinitionCollection { get; }
        /// <summary>
        /// Enumeration item lists keyed by table name, built from the layout's Enumerations.
        /// </summary>
        public Dictionary<string, List<EnumerationItem>> EnumItemCollection { get; }
        /// <summary>
        /// Bit enumeration item lists keyed by table name, built from the layout's BitEnumerations.
        /// </summary>
        public Dictionary<string, List<BitEnumerationItem>> BitItemCollection { get; }

        /// <summary>
        /// The response texts of the device, by symbolic id.
        /// </summary>
        public Dictionary<string, string> CommandResponseDictionary { get; }

        /// <summary>
        /// The text of each enumerated value read, by parameter name; a unit is looked up here.
        /// </summary>
        public Dictionary<string, string> UnitCollection { get; } = new Dictionary<string, string>();

        /// <summary>
        /// The lines of the user log.
        /// </summary>
        public ObservableCollection<string> LogLines { get; } = new ObservableCollection<string>();

        /// <summary>
        /// Raises PropertyChanged with the literal property name, so renaming the property means
        /// changing the string too, or bindings stop updating.
        /// </summary>
        public int ReadProgressPercentage
        {
            get { return _ReadProgressPercentage; }
            set
            {
                _ReadProgressPercentage = value;
                OnPropertyChanged("ReadProgressPercentage");
            }
        }

        /// <summary>
        /// Same notification pattern as ReadProgressPercentage; the value is only stored and
        /// announced here.
        /// </summary>
        public bool SaveLogEnable
        {
            get { return _SaveLogEnable; }
            set
            {
                _SaveLogEnable = value;
                OnPropertyChanged("SaveLogEnable");
            }
        }

        /// <summary>
        /// Written from the read task by BindReadParameterDetail when a row's label is Device Type
        /// or Gerätetyp.
        /// </summary>
        public string DeviceTransmTypeData
        {
            get { return _DeviceTransmTypeData; }
            set
            {
                _DeviceTransmTypeData = value;
                OnPropertyChanged("DeviceTransmTypeData");
            }
        }

        /// <summary>
        /// Written from the read task by BindReadParameterDetail when a row's label is Tag or
        /// Stellenbez.
        /// </summary>
        public string DeviceTagData
        {
            get { return _DeviceTagData; }
            set
            {
                _DeviceTagData = value;
                OnPropertyChanged("DeviceTagData");
            }
        }

        #endregion

        #region Read

        /// <summary>
        /// Lists each parameter of the layout with the header of its group.
        /// </summary>
        private void FillGroupItemCollection()
        {
            // Walks every group of the layout and then every Param of that group, in layout order.
            foreach (Group group in ItemCollection.GroupItems.Group)
            {
                foreach (Param param in group.Items.Params)
                {
                    // The key is the Param object and the value its header, so a name listed in
                    // two groups gives two entries, and two groups with the same header text share
                    // that header as a value.
                    GroupItemCollection.Add(param, group.Header);
                }
            }
        }

        /// <summary>
        /// Off the UI thread: leaves out the groups whose condition is false, shows the rows with
        /// progress, reads every parameter of the layout through the online data source and binds
        /// the values read.
        /// </summary>
        private void ReadDeviceParametersFromDevice(IProgress<ProgressReportModel> progress)
        {
            // The task is started but not awaited, so the method returns at once; the whole read,
            // including any exception, is handled inside the task.
            Task.Run(() =>
            {
                try
                {
                    FillGroupItemCollection();

                    // Cleared first so a group excluded on an earlier read comes back when its
                    // condition holds now.
                    _FailedGroupConditionItems.Clear();
                    // A new validator on each read starts from the layout's condition values; the
                    // indexer assignment means a repeated condition Name keeps the last Value.
                    ConditionValidator conditionValidator = new ConditionValidator();
                    foreach (ConditionValue condition in _PrintLayout.Conditions)
                    {
                        conditionValidator.ConditionHandleDictionary[condition.Name] = condition.Value;
                    }
                    // Only groups with a non-empty Condition are tested; a group without a
                    // condition is never excluded.
                    foreach (Group group in ItemCollection.GroupItems.Group.Where(group => !string.IsNullOrEmpty(group.Condition)))
                    {
                        // The text returned by EvaluateCondition is wrapped as a statement, so a
                        // result X is evaluated as return X; by GetExpressionValue.
                        object conditionValue = conditionValidator.GetExpressionValue("return " + conditionValidator.EvaluateCondition(group.Condition) + ";");
                        // true.Equals passes only for a boxed bool true; false, null, or a value
                        // of any other type excludes the group.
                        if (!true.Equals(conditionValue))
                        {
                            // The header text is recorded rather than the Group object, because
                            // the binder matches groups by header text.
                            _FailedGroupConditionItems.Add(group.Header);
                        }
                    }

                    // Runs before the read call, with the progress reporter handed in by the
                    // caller.
                    UpdateUICollectionforProgresscount(progress);
                    // Distinct removes repeated names, so a parameter listed in several groups is
                    // read once; the binder then places that one result in each group whose layout
                    // lists it.
                    List<ReadResult> readParameterList = _OnlineDataSource.Read(GroupItemCollection.Keys.Select(param => param.Name).Distinct());
                    // Runs on the same pool thread; it marshals its own collection changes to the
                    // dispatcher.
                    BindReadParameterDetail(readParameterList);
                }
                catch (Exception ex)
                {
                    // The exception object goes to the developer log with LogType.FileOnly; the
                    // user log below gets only ex.Message.
                    Log.Exception("FDIUIControlViewModel::ReadDeviceParametersFromDevice: reading the device failed", ex, LogType.FileOnly);
                    UpdateLoggerInfo(ex.Message);
                }
            });
        }

        /// <summary>
        /// Adds a line to the user log.
        /// </summary>
        private void UpdateLoggerInfo(string message)
        {
            // Invoke blocks the caller until the line is added, so lines keep the order of the
            // calls; called on the UI thread itself, the action runs inline.
            Application.Current.Dispatcher.Invoke(() =>
            {
                // T is the long time pattern of the current culture; two spaces separate the time
                // from the message.
                LogLines.Add(DateTime.Now.ToString("T") + "  " + message);
            });
        }

        /// <summary>
        /// The unit text cached in UnitCollection under the unit parameter's name; empty when the
        /// parameter has no unit parameter or it has not been read.
        /// </summary>
        private string GetUnitValue(string unitParameterName)
        {
            string unit;
            // A null name skips the lookup, and a missing key also yields the empty string, so
            // callers test the result for emptiness rather than for null.
            return unitParameterName != null && UnitCollection.TryGetValue(unitParameterName, out unit) ? unit : string.Empty;
        }

        /// <summary>
        /// The label of a pipe diameter with the unit that the device read for it, e.g.
        /// "Pipe diameter 1 [mm]".
        /// </summary>
        private string UpdatePipeDiameterLabel(VariableDefinition parameterDetail, List<ReadResult> readParameterList)
        {
            // Takes the Unit of the first layout entry with this parameter's name, searching all
            // groups; the result is null when no entry names a unit.
            string unitParameterName = GroupItemCollection.Keys.Where(param => param.Name == parameterDetail.Name).Select(param => param.Unit).FirstOrDefault();
            // The unit counts only when its own parameter came back in this same read with
            // StatusCode.OK, so a unit text cached by an earlier read is not used after the unit
            // read fails.
            bool unitRead = readParameterList.Any(result => result.Name == unitParameterName && result.StatusCode == StatusCode.OK);
            string unit = GetUnitValue(unitParameterName);
            // Both conditions must hold; otherwise the plain label is returned, for example when
            // the unit parameter failed or its cached text is empty.
            return unitRead && !string.IsNullOrEmpty(unit) ? parameterDetail.Label + " [" + unit + "]" : parameterDetail.Label;
        }

        #endregion

#region BindReadParameter
        /// <summary>
        /// BindReadParameterDetail
        /// </summary>
        private void BindReadParameterDetail(List<ReadResult> readParameterList)
        {
            // Starts true for the whole bind. The failure path is the only place that clears it,
            // and the check at the end of that response then returns at once.
            bool communication = true;
            // The previous report's groups are removed on the UI thread before any new group is
            // added.
            Application.Current.Dispatcher.Invoke(() =>
            {
                ParameterGroups.Clear();
            });
            // Index of the group being filled. It is set inside the dispatcher call that adds a
            // new group and is used by every row added for that group.
            int localIndex = -1;
            // With a null result list nothing is added, so the report stays empty after the clear
            // above.
            if (readParameterList != null)
            {
                // One entry per layout parameter. Only the first entry met for each header builds
                // its group; later entries with that header find the group already present and add
                // nothing.
                foreach (KeyValuePair<Param, string> groupHeader in GroupItemCollection)
                {
                    // An entry whose header was recorded as failing its condition is skipped,
                    // which leaves the whole group out of the report.
                    if (_FailedGroupConditionItems.Any((x) => x.Equals(groupHeader.Value)))
                        continue;
                    // Looks for a group already built under this header during this bind.
                    ParameterGroup localVarGroup = ParameterGroups.Where((x) => x.Header ==
                    groupHeader.Value).FirstOrDefault();
                    // Reached once per header: the group is created and then filled in full from
                    // the read results in the loop below.
                    if (localVarGroup == null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // GetGroupMenuwise supplies the menu text stored in the new group's
                            // Group property.
                            string groupmenuname = GetGroupMenuwise(groupHeader.Value);
                            ParameterGroups.Add(new ParameterGroup() { Header = groupHeader.Value, Group = groupmenuname });
                            // The index is taken after the Add, so localIndex points at the group
                            // just created.
                            localIndex = ParameterGroups.IndexOf(ParameterGroups.Where((X) =>
                                X.Header == groupHeader.Value).FirstOrDefault());
                            // The row collection is created in the same dispatcher call, before
                            // any row is added to it.
                            ParameterGroups[localIndex].PrintParameters = new ObservableCollection<PrintParameter>();
                        });
                        // The four address parts live for one group only, so parts are never
                        // joined across groups; within a group all address families write into the
                        // same four variables.
                        string ip1 = string.Empty, ip2 = string.Empty, ip3 = string.Empty, ip4 = string.Empty;
                        // Holds the formatted coefficient text of the cvd parameters; it starts
                        // empty for each group.
                        string coefficientText = string.Empty;
                        // Fixed at 100: it turns the 4 to 20 mA value into percent and turns the
                        // byte-swapped hundredths into percent.
                        int percentage = 100;
                        CultureInfo ci = CultureInfo.InstalledUICulture;
                        // Rows appear in the order of the read results, not in layout order.
                        foreach (ReadResult response in readParameterList)
                        {
                            // Finds the layout entry that has this response's name and belongs to
                            // the current header; when there is none, the default pair has a null
                            // Value.
                            KeyValuePair<Param, string> grpDetail = GroupItemCollection.Where(x => x.Key.Name == response.Name && x.Value == groupHeader.Value).FirstOrDefault();
                            // A response whose name is not listed under this header fails this
                            // test and adds nothing to this group.
                            if (groupHeader.Value == grpDetail.Value)
                            {
                                // The first definition with the response's name supplies the label
                                // and receives the converted value.
                                VariableDefinition parameterDetail = VariableDefinitionCollection.Where((x) => x.Name == response.Name).FirstOrDefault();
                                if (parameterDetail == null)
                                {
                                    // The response is skipped after this developer log entry, and
                                    // the communication flag stays as it was.
                                    Log.Error("FDIUIControlViewModel :: LoadParametersFromDevice : " + response.Name + " is null", LogType.DeveloperTask);
                                    continue;
                                }
                                // A value counts only together with StatusCode.OK; a non-null
                                // value with any other status takes the failure path.
                                if (response.Value != null && response.StatusCode == StatusCode.OK)
                                {
                                    // GetDeviceValue receives the layout entry's unit parameter
                                    // name. The returned text is stored in the shared definition
                                    // and stays there until a later successful read replaces it,
                                    // so a failed read still prints the earlier text below.
                                    parameterDetail.Value = GetDeviceValue(parameterDetail, response, grpDetail.Key.Unit);
                                    // A successful read counts the connection as present.
                                    communication = true;
                                }
                                else
                                {
                                    // When CheckVisible returns true for a failed parameter it is
                                    // skipped silently: no user log line and no change to the
                                    // communication flag.
                                    if (CheckVisible(response.Name))
                                        continue;
                                    // Only a failure without diagnostic info marks the connection
                                    // as lost. The flag is cleared here in the loop, so the check
                                    // after this response sees it.
                                    if (response.DiagnosticInfo == null)
                                        communication = false;
                                    // BeginInvoke queues the failure logging at Send priority and
                                    // returns without waiting, so the loop goes on before the
                                    // message is written.
                                    Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() =>
                                       {
                                           // A failed response carrying DiagnosticInfo is logged
                                           // with the device's response text for its symbolic id.
                                           if (response?.DiagnosticInfo != null)
                                           {
                                               // The text comes from the table built from the
                                               // layout's Responses, keyed by the symbolic id's
                                               // string form.
                                               string localResponseCode = CommandResponseDictionary[response?.DiagnosticInfo.SymbolicId.ToString()];
                                               // A null text stored for that id logs the parameter
                                               // name with the generic undefined-response text
                                               // instead.
                                               if (localResponseCode == null)
                                               {
                                                   UpdateLoggerInfo(response.Name + " - " + DeviceModel.ResourceProvider.GetString("res_responseUndefined"));
                                                   _Parameterfailedtooperate = false;
                                               }
                                               else
                                               {
                                                   // Builds header>label(name), so the log line names
                                                   // the group, the printed label and the internal
                                                   // name, e.g. Outputs>Max(x) for header Outputs,
                                                   // label Max and name x.
                                                   string shortlabel = grpDetail.Value + ">" + parameterDetail.Label + "(" + parameterDetail.Name + ")";
                                                   UpdateLoggerInfo(shortlabel + " - " + localResponseCode);
                                                   _Parameterfailedtooperate = false;
                                               }
                                           }
                                           else
                                           {
                                               // Without DiagnosticInfo only the name and the
                                               // generic undefined-response text are logged; this
                                               // is the same case that cleared the communication
                                               // flag.
                                               UpdateLoggerInfo(response.Name + " - " + DeviceModel.ResourceProvider.GetString("res_responseUndefined"));
                                               _Parameterfailedtooperate = false;
                                           }
                                       }));
                                }
                                // Checked again after both paths: a parameter for which
                                // CheckVisible returns true never gets a row, even when its read
                                // succeeded.
                                if (CheckVisible(response.Name))
                                    continue;
                                // GetLeftShift returns the prefix put before every row name of
                                // this group; the existing-row lookup below includes that prefix.
                                string leftspace = GetLeftShift(groupHeader.Value);
                                // Looks for a row already named prefix plus label. In a group
                                // whose header contains Internet Layer the predicate is always
                                // false, so there every row is added without this test.
                                var localPara = ParameterGroups[localIndex].PrintParameters.Where((x) => x.Name == leftspace + parameterDetail.Label && !groupHeader.Value.Contains("Internet Layer")).FirstOrDefault();
                                // A row is added only when no row with that name exists yet.
                                if (localPara == null)
                                {
                                    // Invoke waits for the UI thread, so the label changes made
                                    // inside are already in place when the Device Type and Tag
                                    // checks after this block run.
                                    Application.Current.Dispatcher.Invoke(() =>
                                    {
                                        // The exact, case-sensitive text NA is printed as the
                                        // res_NoSelMade text instead of going through the branches
                                        // below.
                                        if (parameterDetail.Value != "NA")
                                        {
                                            #region Data Assign
                                            // The read value is ignored for the manufacturer; the
                                            // row shows a fixed literal.
                                            if (parameterDetail.Name == "manufacturer_id")
                                            {
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = "DRAVEVIO" });
                                            }
                                            else if (parameterDetail.Name == "PhysicalBlockFEB_firstSensorCalDate_Year" ||
                                                parameterDetail.Name == "PhysicalBlockFEB_firstTransmCalDate_Year")
                                            {
                                                // Both first-calibration year parameters share the
                                                // res_FrstCalYear label. Convert.ToInt32 needs plain
                                                // integer text, and the printed year is the stored
                                                // number plus 1900.
                                                string labelname = DeviceModel.ResourceProvider.GetString("res_FrstCalYear");
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + labelname, Value = (Convert.ToInt32(parameterDetail.Value) + 1900).ToString() });
                                            }
                                            else if (parameterDetail.Name == "PhysicalBlockFEB_sensorCalDate_Year" ||
                                                parameterDetail.Name == "PhysicalBlockFEB_transmCalDate_Year")
                                            {
                                                // Both last-calibration year parameters use
                                                // res_LastCalyear with the same plus-1900
                                                // conversion.
                                                string labelname = DeviceModel.ResourceProvider.GetString("res_LastCalyear");
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + labelname, Value = (Convert.ToInt32(parameterDetail.Value) + 1900).ToString() });
                                            }
                                            else if (parameterDetail.Name == "PhysicalBlockFEB_firstSensorCalDate_Month" ||
                                                parameterDetail.Name == "PhysicalBlockFEB_firstTransmCalDate_Month")
                                            {
                                                // Calibration month and day parameters are only
                                                // relabeled with resource strings; their values
                                                // print as converted.
                                                string labelname = DeviceModel.ResourceProvider.GetString("res_FrstCalMonth");
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + labelname, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "PhysicalBlockFEB_sensorCalDate_Month" ||
                                                parameterDetail.Name == "PhysicalBlockFEB_transmCalDate_Month")
                                            {
                                                // Last-calibration month, printed unchanged under
                                                // res_LastCalMonth.
                                                string labelname = DeviceModel.ResourceProvider.GetString("res_LastCalMonth");
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + labelname, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "PhysicalBlockFEB_firstSensorCalDate_Day" ||
                                                parameterDetail.Name == "PhysicalBlockFEB_firstTransmCalDate_Day")
                                            {
                                                // First-calibration day, printed unchanged under
                                                // res_FrstCalDay.
                                                string labelname = DeviceModel.ResourceProvider.GetString("res_FrstCalDay");
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + labelname, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "PhysicalBlockFEB_sensorCalDate_Day" ||
                                                parameterDetail.Name == "PhysicalBlockFEB_transmCalDate_Day")
                                            {
                                                // Last-calibration day, printed unchanged under
                                                // res_LastCalDay.
                                                string labelname = DeviceModel.ResourceProvider.GetString("res_LastCalDay");
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + labelname, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "device_specific_status_0" ||
                                                parameterDetail.Name == "device_specific_status_1" ||
                                                parameterDetail.Name == "device_specific_status_2" ||
                                                parameterDetail.Name == "device_specific_status_3" ||
                                                parameterDetail.Name == "device_specific_status_4" ||
                                                parameterDetail.Name == "device_specific_status_5")
                                            {
                                                // Each of the six status parameters uses its read
                                                // text as the row name with an empty value, so the
                                                // text itself forms the printed line.
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Value, Value = "" });
                                            }
                                            else if (parameterDetail.Name == "PRIMCALCS_IDX_AppPipeDiameterTowardsInsertion1" ||
                                                parameterDetail.Name == "PRIMCALCS_IDX_AppPipeDiameterTowardsInsertion2" ||
                                                parameterDetail.Name == "PRIMCALCS_IDX_AppPipeDiameterTowardsInsertion3" ||
                                                parameterDetail.Name == "PRIMCALCS_IDX_AppPipeDiameterTowardsInsertion4" ||
                                                parameterDetail.Name == "PRIMCALCS_IDX_AppPipeDiameterTowardsInsertion5" ||
                                                parameterDetail.Name == "PRIMCALCS_IDX_AppPipeDiameterTowardsInsertion6" ||
                                                parameterDetail.Name == "PRIMCALCS_IDX_AppPipeDiameterTowardsInsertion7" ||
                                                parameterDetail.Name == "PRIMCALCS_IDX_AppPipeDiameterTowardsInsertion8")
                                            {
                                                // The unit is appended in brackets only when the
                                                // unit parameter was read successfully in this same
                                                // result list.
                                                string labelname = UpdatePipeDiameterLabel(parameterDetail, readParameterList);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + labelname, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "hostAddress1" ||
                                                parameterDetail.Name == "hostAddress2" ||
                                                parameterDetail.Name == "hostAddress3" ||
                                                parameterDetail.Name == "hostAddress4")
                                            {
                                                // A null part 4 adds one row showing a dash; null
                                                // parts 1 to 3 add nothing and leave the stored part
                                                // as it was.
                                                if (parameterDetail.Value == null)
                                                {
                                                    if (parameterDetail.Name == "hostAddress4")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = " - " });
                                                    }
                                                }
                                                else
                                                {
                                                    // Parts 1 to 3 are only stored; no row is added
                                                    // until part 4 is reached.
                                                    if (parameterDetail.Name == "hostAddress1")
                                                    {
                                                        ip1 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "hostAddress2")
                                                    {
                                                        ip2 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "hostAddress3")
                                                    {
                                                        ip3 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "hostAddress4")
                                                    {
                                                        ip4 = parameterDetail.Value;
                                                        // AddIpAddress gets the four parts held when part 4
                                                        // is reached, so parts that come later in the result
                                                        // list are not included.
                                                        string intPara = AddIpAddress(ip1, ip2, ip3, ip4);
                                                        // The row carries part 4's label, which therefore
                                                        // names the whole address.
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = intPara });
                                                    }
                                                }
                                            }
                                            else if (parameterDetail.Name == "subnetMask1" ||
                                                parameterDetail.Name == "subnetMask2" ||
                                                parameterDetail.Name == "subnetMask3" ||
                                                parameterDetail.Name == "subnetMask4")
                                            {
                                                // Subnet mask parts are stored in the same four
                                                // variables as the host address parts; only part 4
                                                // adds a row.
                                                if (parameterDetail.Value == null)
                                                {
                                                    if (parameterDetail.Name == "subnetMask4")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = " - " });
                                                    }
                                                }
                                                else
                                                {
                                                    if (parameterDetail.Name == "subnetMask1")
                                                    {
                                                        ip1 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "subnetMask2")
                                                    {
                                                        ip2 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "subnetMask3")
                                                    {
                                                        ip3 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "subnetMask4")
                                                    {
                                                        ip4 = parameterDetail.Value;
                                                        // Built the same way as the host address, under
                                                        // subnetMask4's label.
                                                        string subPara = AddIpAddress(ip1, ip2, ip3, ip4);
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = subPara });
                                                    }
                                                }
                                            }
                                            else if (parameterDetail.Name == "gatewayAddress1" ||
                                                parameterDetail.Name == "gatewayAddress2" ||
                                                parameterDetail.Name == "gatewayAddress3" ||
                                                parameterDetail.Name == "gatewayAddress4")
                                            {
                                                // Gateway parts follow the host address rules: parts
                                                // 1 to 3 are stored, and part 4 adds either the
                                                // built row or a dash row.
                                                if (parameterDetail.Value == null)
                                                {
                                                    if (parameterDetail.Name == "gatewayAddress4")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = " - " });
                                                    }
                                                }
                                                else
                                                {
                                                    if (parameterDetail.Name == "gatewayAddress1")
                                                    {
                                                        ip1 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "gatewayAddress2")
                                                    {
                                                        ip2 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "gatewayAddress3")
                                                    {
                                                        ip3 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "gatewayAddress4")
                                                    {
                                                        ip4 = parameterDetail.Value;
                                                        // AddIpAddress builds the gateway text from the
                                                        // parts stored so far in this group.
                                                        string gatePara = AddIpAddress(ip1, ip2, ip3, ip4);
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = gatePara });
                                                    }
                                                }
                                            }
                                            else if (parameterDetail.Name == "primary_variable_code")
                                            {
                                                // The label is set on the shared definition, so from
                                                // the next read on the existing-row lookup also
                                                // compares against this new label.
                                                parameterDetail.Label = "Output Value";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "device_type")
                                            {
                                                // The label set here is one of the two texts that
                                                // the check after this block uses to fill
                                                // DeviceTransmTypeData.
                                                parameterDetail.Label = "Device Type";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "device_id")
                                            {
                                                // A fixed English label replaces the layout label;
                                                // the value prints as converted.
                                                parameterDetail.Label = "HART serial number";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "transmitter_revision")
                                            {
                                                // Fixed English label, value unchanged.
                                                parameterDetail.Label = "Device Revision Level";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "universal_revision")
                                            {
                                                // Fixed English label, value unchanged.
                                                parameterDetail.Label = "HART revision";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "descriptor")
                                            {
                                                // Fixed English label, value unchanged.
                                                parameterDetail.Label = "Description";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "message")
                                            {
                                                // Fixed English label, value unchanged.
                                                parameterDetail.Label = "Message";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "final_assembly_number")
                                            {
                                                // Fixed English label, value unchanged.
                                                parameterDetail.Label = "Final assembly no";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "tag")
                                            {
                                                // Tag is the English text matched by the check that
                                                // fills DeviceTagData.
                                                parameterDetail.Label = "Tag";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "DigitalOutput_DO1_PulseWidth_MAX_UIP")
                                            {
                                                // The pulse width maximum and minimum print under
                                                // the short labels Max and Min.
                                                parameterDetail.Label = "Max";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "DigitalOutput_DO1_PulseWidth_MIN_UIP")
                                            {
                                                parameterDetail.Label = "Min";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "DigitalOutput_DO1_PulseFactor_Volume_UIP")
                                            {
                                                // Both pulse factor parameters print under the same
                                                // label, Pulses per Unit.
                                                parameterDetail.Label = "Pulses per Unit";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "DigitalOutput_DO1_PulseFactor_UIP")
                                            {
                                                parameterDetail.Label = "Pulses per Unit";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "FrontendCalcs_MassFlowValuesRangeInUserUnit_max_PC_UIP")
                                            {
                                                // The flow range limits below each print as Max or
                                                // Min with their converted values.
                                                parameterDetail.Label = "Max";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "FrontendCalcs_MassFlowValuesRangeInUserUnit_min_PC_UIP")
                                            {
                                                parameterDetail.Label = "Min";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "FrontendCalcs_VolFlowValuesRangeInUserUnit_max_UIP")
                                            {
                                                parameterDetail.Label = "Max";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "FrontendCalcs_VolFlowValuesRangeInUserUnit_min_UIP")
                                            {
                                                parameterDetail.Label = "Min";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "FrontendCalcs_VolFlowValuesRangeInUserUnit_max_PC_UIP")
                                            {
                                                parameterDetail.Label = "Max";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "FrontendCalcs_VolFlowValuesRangeInUserUnit_min_PC_UIP")
                                            {
                                                parameterDetail.Label = "Min";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "CurrentIn_value")
                                            {
                                                // Only the first space- or tab-separated token is
                                                // parsed; (mA - 4) / 16 * 100 gives percent, so 12
                                                // gives 50.00 %, 4 gives 0.00 % and 20 gives 100.00
                                                // %.
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                double doutput = Convert.ToDouble(str1[0]);
                                                double dvalue = ((doutput - 4) / 16) * percentage;
                                                // The percent row is added first, under the fixed
                                                // name Setpoint.
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Setpoint", Value = dvalue.ToString("0.00") + " %" });
                                                // A second row then shows the value as read, under
                                                // Setpoint[mA].
                                                parameterDetail.Label = "Setpoint[mA]";
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "hardware_revision")
                                            {
                                                // The first token divided by 8 prints with default
                                                // formatting, so 17 gives 2.125.
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                double doutput = Convert.ToDouble(str1[0]);
                                                double dvalue = (doutput / 8);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Hardware Revision", Value = dvalue.ToString() });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_pidParKPupU16toFlt_HrtCmd")
                                            {
                                                // The value is not split here, so it must be plain
                                                // integer text; Convert.ToUInt16 accepts 0 to 65535.
                                                int tempbuff = Convert.ToUInt16(parameterDetail.Value);
                                                int firstbytetemp = (tempbuff & 0x00ff);
                                                int secondbytetemp = (tempbuff & 0xff00);
                                                // Swaps the two bytes: the low byte moves up and the
                                                // high byte down, so 13330 (0x3412) becomes 0x1234,
                                                // which is 4660.
                                                int swapvalue = ((firstbytetemp << 8) | (secondbytetemp >> 8));
                                                // Dividing by 10 gives tenths; 4660 prints as
                                                // 466.00.
                                                double swapdvalue = (Convert.ToDouble(swapvalue) / 10);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "KP value, up", Value = swapdvalue.ToString("0.00") });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_pidParKPdownU16toFlt_HrtCmd")
                                            {
                                                // Same byte swap and tenths as the up value: 256
                                                // (0x0100) becomes 1 and prints 0.10.
                                                int tempbuff = Convert.ToUInt16(parameterDetail.Value);
                                                int firstbytetemp = (tempbuff & 0x00ff);
                                                int secondbytetemp = (tempbuff & 0xff00);
                                                int swapvalue = (firstbytetemp << 8 | secondbytetemp >> 8);
                                                double swapdvalue = (Convert.ToDouble(swapvalue) / 10);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "KP value, down", Value = swapdvalue.ToString("0.00") });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_pidParTVupU16toFlt_HrtCmd")
                                            {
                                                // Only the first space- or tab-separated token is
                                                // parsed, so trailing text after the number is
                                                // ignored.
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                // The swapped number prints as whole milliseconds:
                                                // 2560 (0x0A00) becomes 10 and prints 10 ms.
                                                int combination = (firstbyte << 8 | secondbyte >> 8);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "TV value, up", Value = combination.ToString() + " ms" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_pidParTVdownU16toFlt_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                // Same swap as the up value: 10 (0x000A) becomes
                                                // 2560 and prints 2560 ms.
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "TV value, down", Value = combination.ToString() + " ms" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_pidParToleranceBandU16toFlt_HrtCmd_UIP")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                // The swapped value is in hundredths of a percent:
                                                // 11265 (0x2C01) swaps to 300 and prints 3.00 %.
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                double value = Convert.ToDouble(combination) / percentage;
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Tolerance band", Value = value.ToString("0.00") + " %" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_deadbandU16toFlt_HrtCmd_UIP")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                // Same hundredths scaling: 12801 (0x3201) swaps to
                                                // 306 and prints 3.06 %.
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                double value = Convert.ToDouble(combination) / percentage;
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Deadband", Value = value.ToString("0.00") + " %" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_ipOffsetUpU8toFlt_UIP")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                // No byte swap here: the number is multiplied by
                                                // 0.3937 and rounded, so 127 gives 49.9999 and
                                                // prints 50 %.
                                                double value = Convert.ToDouble(buff) * (0.3937);
                                                double roundvalue = Math.Round(value);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y offset, up", Value = roundvalue.ToString() + " %" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_ipOffsetDnU8toFlt_UIP")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                // Same scaling as the up offset: 254 gives 99.9998
                                                // and prints 100 %.
                                                double value = Convert.ToDouble(buff) * (0.3937);
                                                double roundvalue = Math.Round(value);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y offset, down", Value = roundvalue.ToString() + " %" });
                                            }
                                            else if (parameterDetail.Name == "ValveDiagnosis_valveCycleCounter_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                // Parsed as a 64-bit number, but the masks below
                                                // keep only the low 32 bits.
                                                ulong buff = Convert.ToUInt64(str1[0]);
                                                // Reverses the four low bytes: 1 becomes 16777216
                                                // (0x01000000) and 256 becomes 65536.
                                                ulong value = ((buff & 0x000000ff) << 24 | (buff & 0x0000ff00) << 8 | (buff & 0x00ff0000) >> 8 | (buff & 0xff000000) >> 24);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Movement counter", Value = value.ToString() });
                                            }
                                            else if (parameterDetail.Name == "ValveDiagnosis_valveCycleCounterLimit_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ulong buff = Convert.ToUInt64(str1[0]);
                                                // Same four-byte reversal as the movement counter,
                                                // so 16777216 prints as 1.
                                                ulong value = ((buff & 0x000000ff) << 24 | (buff & 0x0000ff00) << 8 | (buff & 0x00ff0000) >> 8 | (buff & 0xff000000) >> 24);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Movement counter limit", Value = value.ToString() });
                                            }
                                            else if (parameterDetail.Name == "ValveDiagnosis_valveTravelCounter_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ulong buff = Convert.ToUInt64(str1[0]);
                                                // The travel counter uses the same reversal and
                                                // prints as a plain integer.
                                                ulong value = ((buff & 0x000000ff) << 24 | (buff & 0x0000ff00) << 8 | (buff & 0x00ff0000) >> 8 | (buff & 0xff000000) >> 24);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Travel counter", Value = value.ToString() });
                                            }
                                            else if (parameterDetail.Name == "ValveDiagnosis_valveTravelCounterLimit_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ulong buff = Convert.ToUInt64(str1[0]);
                                                // Same reversal for the travel counter limit.
                                                ulong value = ((buff & 0x000000ff) << 24 | (buff & 0x0000ff00) << 8 | (buff & 0x00ff0000) >> 8 | (buff & 0xff000000) >> 24);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Travel counter limit", Value = value.ToString() });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_lowCutOffI16toFlt_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                // Swap, then hundredths of a percent: 256 (0x0100)
                                                // becomes 1 and prints 0.01 %.
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                double value = Convert.ToDouble(combination) / percentage;
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Shut-off value 0%", Value = value.ToString("0.00") + " %" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_highCutOffI16toFlt_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                // 3879 (0x0F27) swaps to 9999 and prints 99.99 %.
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                double value = Convert.ToDouble(combination) / percentage;
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Shut-off value 100%", Value = value.ToString("0.00") + " %" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_operatingRangePercentI16toFlt_0_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                // Printed with one decimal instead of two: 0 prints
                                                // 0.0 %.
                                                double value = Convert.ToDouble(combination) / percentage;
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Valve range min", Value = value.ToString("0.0") + " %" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_operatingRangePercentI16toFlt_1_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                // 4135 (0x1027) swaps to 10000 and prints 100.0 %.
                                                double value = Convert.ToDouble(combination) / percentage;
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Valve range max", Value = value.ToString("0.0") + " %" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_outputScalingUInt16Flt_0_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                // 34835 (0x8813) swaps to 5000 and prints 50.0 %.
                                                double value = Convert.ToDouble(combination) / percentage;
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Working range min", Value = value.ToString("0.0") + " %" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_outputScalingUInt16Flt_1_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                // Same one-decimal percent as the working range
                                                // minimum.
                                                double value = Convert.ToDouble(combination) / percentage;
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Working range max", Value = value.ToString("0.0") + " %" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_outputRangeU16toFlt_0_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                // Adds 2500 to the swapped number and multiplies by
                                                // 0.0016, so a swapped 0 prints 4.00 mA.
                                                double value = (Convert.ToDouble(combination) + 2500) * (0.0016);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Feedback current min.", Value = value.ToString("0.00") + " mA" });
                                            }
                                            else if (parameterDetail.Name == "TzidcMapper_outputRangeU16toFlt_1_HrtCmd")
                                            {
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ', '\t' });
                                                ushort buff = Convert.ToUInt16(str1[0]);
                                                int firstbyte = (buff & 0x00ff);
                                                int secondbyte = (buff & 0xff00);
                                                int combination = ((firstbyte << 8) | (secondbyte >> 8));
                                                // 4135 (0x1027) swaps to 10000, and (10000 + 2500) *
                                                // 0.0016 prints 20.00 mA.
                                                double value = (Convert.ToDouble(combination) + 2500) * (0.0016);
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Feedback current max.", Value = value.ToString("0.00") + " mA" });
                                            }
                                            else if (parameterDetail.Name == "binaryOutConfiguration")
                                            {
                                                // Compared as text, so the value must arrive as a
                                                // plain decimal number without spaces or units.
                                                string localVariable = parameterDetail.Value;
                                                // This list holds only even values and the next list
                                                // only odd ones, so at most one Alarm logic row is
                                                // added; a value in neither list, such as 8, adds no
                                                // row.
                                                if (localVariable == "0" || localVariable == "2" || localVariable == "4" || localVariable == "6" ||
                                                    localVariable == "16" || localVariable == "18" || localVariable == "20" || localVariable == "22" ||
                                                    localVariable == "32" || localVariable == "34" || localVariable == "36" || localVariable == "38" ||
                                                    localVariable == "48" || localVariable == "50" || localVariable == "52" || localVariable == "54" ||
                                                    localVariable == "72" || localVariable == "74" || localVariable == "76" || localVariable == "78" ||
                                                    localVariable == "88" || localVariable == "90" || localVariable == "92" || localVariable == "94" ||
                                                    localVariable == "104" || localVariable == "106" || localVariable == "108" || localVariable == "110" ||
                                                    localVariable == "120" || localVariable == "122" || localVariable == "124" || localVariable == "126" ||
                                                    localVariable == "200" || localVariable == "202" || localVariable == "204" || localVariable == "206" ||
                                                    localVariable == "216" || localVariable == "218" || localVariable == "220" || localVariable == "222" ||
                                                    localVariable == "232" || localVariable == "234" || localVariable == "236" || localVariable == "238" ||
                                                    localVariable == "252" || localVariable == "248" || localVariable == "250" || localVariable == "254")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Alarm logic", Value = "Active High" });
                                                }
                                                // Each value here is one of the values above plus 1,
                                                // so this row and the one above never both appear.
                                                if (localVariable == "1" || localVariable == "3" || localVariable == "5" || localVariable == "7" ||
                                                    localVariable == "17" || localVariable == "19" || localVariable == "21" || localVariable == "23" ||
                                                    localVariable == "33" || localVariable == "35" || localVariable == "37" || localVariable == "39" ||
                                                    localVariable == "49" || localVariable == "51" || localVariable == "53" || localVariable == "55" ||
                                                    localVariable == "73" || localVariable == "75" || localVariable == "77" || localVariable == "79" ||
                                                    localVariable == "89" || localVariable == "91" || localVariable == "93" || localVariable == "95" ||
                                                    localVariable == "105" || localVariable == "107" || localVariable == "109" || localVariable == "111" ||
                                                    localVariable == "121" || localVariable == "123" || localVariable == "125" || localVariable == "127" ||
                                                    localVariable == "201" || localVariable == "203" || localVariable == "205" || localVariable == "207" ||
                                                    localVariable == "217" || localVariable == "219" || localVariable == "221" || localVariable == "223" ||
                                                    localVariable == "233" || localVariable == "235" || localVariable == "237" || localVariable == "239" ||
                                                    localVariable == "249" || localVariable == "251" || localVariable == "253" || localVariable == "255")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Alarm logic", Value = "Active Low" });
                                                }
                                            }
                                            else if (parameterDetail.Name == "binaryOutConfiguration_01")
                                            {
                                                string localVariable = parameterDetail.Value;
                                                // Each value here has the 2 bit clear and the next
                                                // list holds the same values plus 2, so at most one
                                                // Switch 1 logic row is added; 8 is in neither list
                                                // and adds none.
                                                if (localVariable == "0" || localVariable == "1" || localVariable == "4" || localVariable == "5" ||
                                                    localVariable == "16" || localVariable == "17" || localVariable == "20" || localVariable == "21" ||
                                                    localVariable == "32" || localVariable == "33" || localVariable == "36" || localVariable == "37" ||
                                                    localVariable == "48" || localVariable == "49" || localVariable == "52" || localVariable == "53" ||
                                                    localVariable == "72" || localVariable == "73" || localVariable == "76" || localVariable == "77" ||
                                                    localVariable == "88" || localVariable == "89" || localVariable == "92" || localVariable == "93" ||
                                                    localVariable == "104" || localVariable == "105" || localVariable == "108" || localVariable == "109" ||
                                                    localVariable == "120" || localVariable == "121" || localVariable == "124" || localVariable == "125" ||
                                                    localVariable == "200" || localVariable == "201" || localVariable == "204" || localVariable == "205" ||
                                                    localVariable == "216" || localVariable == "217" || localVariable == "220" || localVariable == "221" ||
                                                    localVariable == "232" || localVariable == "233" || localVariable == "236" || localVariable == "237" ||
                                                    localVariable == "248" || localVariable == "249" || localVariable == "252" || localVariable == "253")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Switch 1 logic", Value = "Active High" });
                                                }
                                                // The values of the list above plus 2.
                                                if (localVariable == "2" || localVariable == "3" || localVariable == "6" || localVariable == "7" ||
                                                    localVariable == "18" || localVariable == "19" || localVariable == "22" || localVariable == "23" ||
                                                    localVariable == "34" || localVariable == "35" || localVariable == "38" || localVariable == "39" ||
                                                    localVariable == "50" || localVariable == "51" || localVariable == "54" || localVariable == "55" ||
                                                    localVariable == "74" || localVariable == "75" || localVariable == "78" || localVariable == "79" ||
                                                    localVariable == "90" || localVariable == "91" || localVariable == "94" || localVariable == "95" ||
                                                    localVariable == "106" || localVariable == "107" || localVariable == "110" || localVariable == "111" ||
                                                    localVariable == "122" || localVariable == "123" || localVariable == "126" || localVariable == "127" ||
                                                    localVariable == "202" || localVariable == "203" || localVariable == "206" || localVariable == "207" ||
                                                    localVariable == "218" || localVariable == "219" || localVariable == "222" || localVariable == "223" ||
                                                    localVariable == "234" || localVariable == "235" || localVariable == "238" || localVariable == "239" ||
                                                    localVariable == "250" || localVariable == "251" || localVariable == "254" || localVariable == "255")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Switch 1 logic", Value = "Active Low" });
                                                }
                                            }
                                            else if (parameterDetail.Name == "binaryOutConfiguration_02")
                                            {
                                                string localVariable = parameterDetail.Value;
                                                // Each value here has the 4 bit clear and the next
                                                // list holds the same values plus 4; a value in
                                                // neither list adds no Switch 2 logic row.
                                                if (localVariable == "0" || localVariable == "1" || localVariable == "2" || localVariable == "3" ||
                                                    localVariable == "16" || localVariable == "17" || localVariable == "18" || localVariable == "19" ||
                                                    localVariable == "32" || localVariable == "33" || localVariable == "34" || localVariable == "35" ||
                                                    localVariable == "48" || localVariable == "49" || localVariable == "50" || localVariable == "51" ||
                                                    localVariable == "72" || localVariable == "73" || localVariable == "74" || localVariable == "75" ||
                                                    localVariable == "88" || localVariable == "89" || localVariable == "90" || localVariable == "91" ||
                                                    localVariable == "104" || localVariable == "105" || localVariable == "106" || localVariable == "107" ||
                                                    localVariable == "120" || localVariable == "121" || localVariable == "122" || localVariable == "123" ||
                                                    localVariable == "200" || localVariable == "201" || localVariable == "202" || localVariable == "203" ||
                                                    localVariable == "216" || localVariable == "217" || localVariable == "218" || localVariable == "219" ||
                                                    localVariable == "232" || localVariable == "233" || localVariable == "234" || localVariable == "235" ||
                                                    localVariable == "248" || localVariable == "249" || localVariable == "250" || localVariable == "251")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Switch 2 logic", Value = "Active High" });
                                                }
                                                // The values of the list above plus 4.
                                                if (localVariable == "4" || localVariable == "5" || localVariable == "6" || localVariable == "7" ||
                                                    localVariable == "20" || localVariable == "21" || localVariable == "22" || localVariable == "23" ||
                                                    localVariable == "36" || localVariable == "37" || localVariable == "38" || localVariable == "39" ||
                                                    localVariable == "52" || localVariable == "53" || localVariable == "54" || localVariable == "55" ||
                                                    localVariable == "76" || localVariable == "77" || localVariable == "78" || localVariable == "79" ||
                                                    localVariable == "92" || localVariable == "93" || localVariable == "94" || localVariable == "95" ||
                                                    localVariable == "108" || localVariable == "109" || localVariable == "110" || localVariable == "111" ||
                                                    localVariable == "124" || localVariable == "125" || localVariable == "126" || localVariable == "127" ||
                                                    localVariable == "204" || localVariable == "205" || localVariable == "206" || localVariable == "207" ||
                                                    localVariable == "220" || localVariable == "221" || localVariable == "222" || localVariable == "223" ||
                                                    localVariable == "236" || localVariable == "237" || localVariable == "238" || localVariable == "239" ||
                                                    localVariable == "252" || localVariable == "253" || localVariable == "254" || localVariable == "255")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Switch 2 logic", Value = "Active Low" });
                                                }
                                            }
                                            else if (parameterDetail.Name == "binaryOutConfiguration_03")
                                            {
                                                string localVariable = parameterDetail.Value;
                                                // Each value here has the 16 bit clear and the next
                                                // list holds the same values plus 16, so the two
                                                // rows never both appear.
                                                if (localVariable == "0" || localVariable == "1" || localVariable == "2" || localVariable == "3" ||
                                                    localVariable == "4" || localVariable == "5" || localVariable == "6" || localVariable == "7" ||
                                                    localVariable == "32" || localVariable == "33" || localVariable == "34" || localVariable == "35" ||
                                                    localVariable == "36" || localVariable == "37" || localVariable == "38" || localVariable == "39" ||
                                                    localVariable == "72" || localVariable == "73" || localVariable == "74" || localVariable == "75" ||
                                                    localVariable == "76" || localVariable == "77" || localVariable == "78" || localVariable == "79" ||
                                                    localVariable == "104" || localVariable == "105" || localVariable == "106" || localVariable == "107" ||
                                                    localVariable == "108" || localVariable == "109" || localVariable == "110" || localVariable == "111" ||
                                                    localVariable == "200" || localVariable == "201" || localVariable == "202" || localVariable == "203" ||
                                                    localVariable == "204" || localVariable == "205" || localVariable == "206" || localVariable == "207" ||
                                                    localVariable == "232" || localVariable == "233" || localVariable == "234" || localVariable == "235" ||
                                                    localVariable == "236" || localVariable == "237" || localVariable == "238" || localVariable == "239")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Switch 1 in working range", Value = "Active when rising above" });
                                                }
                                                // The values of the list above plus 16.
                                                if (localVariable == "16" || localVariable == "17" || localVariable == "18" || localVariable == "19" ||
                                                    localVariable == "20" || localVariable == "21" || localVariable == "22" || localVariable == "23" ||
                                                    localVariable == "48" || localVariable == "49" || localVariable == "50" || localVariable == "51" ||
                                                    localVariable == "52" || localVariable == "53" || localVariable == "54" || localVariable == "55" ||
                                                    localVariable == "88" || localVariable == "89" || localVariable == "90" || localVariable == "91" ||
                                                    localVariable == "92" || localVariable == "93" || localVariable == "94" || localVariable == "95" ||
                                                    localVariable == "120" || localVariable == "121" || localVariable == "122" || localVariable == "123" ||
                                                    localVariable == "124" || localVariable == "125" || localVariable == "126" || localVariable == "127" ||
                                                    localVariable == "216" || localVariable == "217" || localVariable == "218" || localVariable == "219" ||
                                                    localVariable == "220" || localVariable == "221" || localVariable == "222" || localVariable == "223" ||
                                                    localVariable == "248" || localVariable == "249" || localVariable == "250" || localVariable == "251" ||
                                                    localVariable == "252" || localVariable == "253" || localVariable == "254" || localVariable == "255")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Switch 1 in working range", Value = "Active when falling below" });
                                                }
                                            }
                                            else if (parameterDetail.Name == "binaryOutConfiguration_04")
                                            {
                                                string localVariable = parameterDetail.Value;
                                                // Each value here has the 32 bit clear and the next
                                                // list holds the same values plus 32; a value in
                                                // neither list, such as 8, adds no row.
                                                if (localVariable == "0" || localVariable == "1" || localVariable == "2" || localVariable == "3" ||
                                                    localVariable == "4" || localVariable == "5" || localVariable == "6" || localVariable == "7" ||
                                                    localVariable == "16" || localVariable == "17" || localVariable == "18" || localVariable == "19" ||
                                                    localVariable == "20" || localVariable == "21" || localVariable == "22" || localVariable == "23" ||
                                                    localVariable == "72" || localVariable == "73" || localVariable == "74" || localVariable == "75" ||
                                                    localVariable == "76" || localVariable == "77" || localVariable == "78" || localVariable == "79" ||
                                                    localVariable == "88" || localVariable == "89" || localVariable == "90" || localVariable == "91" ||
                                                    localVariable == "92" || localVariable == "93" || localVariable == "94" || localVariable == "95" ||
                                                    localVariable == "200" || localVariable == "201" || localVariable == "202" || localVariable == "203" ||
                                                    localVariable == "204" || localVariable == "205" || localVariable == "206" || localVariable == "207" ||
                                                    localVariable == "216" || localVariable == "217" || localVariable == "218" || localVariable == "219" ||
                                                    localVariable == "220" || localVariable == "221" || localVariable == "222" || localVariable == "223")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Switch 2 in working range", Value = "Active when rising above" });
                                                }
                                                // The values of the list above plus 32.
                                                if (localVariable == "32" || localVariable == "33" || localVariable == "34" || localVariable == "35" ||
                                                    localVariable == "36" || localVariable == "37" || localVariable == "38" || localVariable == "39" ||
                                                    localVariable == "48" || localVariable == "49" || localVariable == "50" || localVariable == "51" ||
                                                    localVariable == "52" || localVariable == "53" || localVariable == "54" || localVariable == "55" ||
                                                    localVariable == "104" || localVariable == "105" || localVariable == "106" || localVariable == "107" ||
                                                    localVariable == "108" || localVariable == "109" || localVariable == "110" || localVariable == "111" ||
                                                    localVariable == "120" || localVariable == "121" || localVariable == "122" || localVariable == "123" ||
                                                    localVariable == "124" || localVariable == "125" || localVariable == "126" || localVariable == "127" ||
                                                    localVariable == "232" || localVariable == "233" || localVariable == "234" || localVariable == "235" ||
                                                    localVariable == "236" || localVariable == "237" || localVariable == "238" || localVariable == "239" ||
                                                    localVariable == "248" || localVariable == "249" || localVariable == "250" || localVariable == "251" ||
                                                    localVariable == "252" || localVariable == "253" || localVariable == "254" || localVariable == "255")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Switch 2 in working range", Value = "Active when falling below" });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_1")
                                            {
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                // A value that rounds to 100 or more prints as a
                                                // fixed 100 text: 99.6 rounds to 100 and prints
                                                // 100.0, while 99.4 rounds to 99 and prints as read.
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    // Only the culture names de-DE and de choose the
                                                    // comma; every other installed culture, including
                                                    // other German regions, gets the point.
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X1", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X1", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    // Below 100 the converted text is printed unchanged,
                                                    // with whatever decimal separator it already has.
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X1", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_1")
                                            {
                                                // SPtabY_1 follows the same cap-at-100 rule and
                                                // prints under Y1.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                // 99.5 is a half, rounds to the even 100 and
                                                // therefore prints as the fixed 100 text.
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y1", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y1", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y1", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_2")
                                            {
                                                // Point X2: a value rounding below 100 prints as
                                                // read, so 37.5 rounds to 38 and still prints 37.5.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                // A value beyond the Int16 range makes
                                                // Convert.ToInt16 throw OverflowException.
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X2", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X2", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X2", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_2")
                                            {
                                                // Y2 uses the same rule; a negative value such as -3
                                                // rounds to -3 and prints as read.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y2", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y2", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y2", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_3")
                                            {
                                                // X3: 100.5 is a half that rounds to the even 100,
                                                // so it prints the fixed 100 text.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X3", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X3", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X3", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_3")
                                            {
                                                // Y3: the cap test uses the rounded number, but a
                                                // value below 100 is printed from the original text,
                                                // not rounded.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y3", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y3", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y3", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_4")
                                            {
                                                // X4: the row name is the fixed text X4, not the
                                                // layout label.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X4", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X4", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X4", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_4")
                                            {
                                                // Y4: a read of exactly 100 also prints the fixed
                                                // text with one decimal, whatever decimals it was
                                                // read with.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y4", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y4", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y4", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_5")
                                            {
                                                // X5 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X5", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X5", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X5", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_5")
                                            {
                                                // Y5 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y5", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y5", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y5", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_6")
                                            {
                                                // X6 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X6", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X6", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X6", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_6")
                                            {
                                                // Y6 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y6", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y6", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y6", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_7")
                                            {
                                                // X7 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X7", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X7", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X7", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_7")
                                            {
                                                // Y7 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y7", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y7", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y7", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_8")
                                            {
                                                // X8 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X8", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X8", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X8", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_8")
                                            {
                                                // Y8 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y8", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y8", Value = "100.0" });
                                                    }

                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y8", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_9")
                                            {
                                                // X9 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X9", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X9", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X9", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_9")
                                            {
                                                // Y9 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y9", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y9", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y9", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_10")
                                            {
                                                // X10 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X10", Value = "100,0" });

                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X10", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X10", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_10")
                                            {
                                                // Y10 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y10", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y10", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y10", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_11")
                                            {
                                                // X11 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X11", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X11", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X11", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_11")
                                            {
                                                // Y11 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y11", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y11", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y11", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_12")
                                            {
                                                // X12 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X12", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X12", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X12", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_12")
                                            {
                                                // Y12 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y12", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y12", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y12", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_13")
                                            {
                                                // X13 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X13", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X13", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X13", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_13")
                                            {
                                                // Y13 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y13", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y13", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y13", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_14")
                                            {
                                                // X14 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X14", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X14", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X14", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_14")
                                            {
                                                // Y14 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y14", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y14", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y14", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_15")
                                            {
                                                // X15 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X15", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X15", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X15", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_15")
                                            {
                                                // Y15 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y15", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y15", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y15", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_16")
                                            {
                                                // X16 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X16", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X16", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X16", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_16")
                                            {
                                                // Y16 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y16", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y16", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y16", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_17")
                                            {
                                                // X17 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X17", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X17", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X17", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_17")
                                            {
                                                // Y17 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y17", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y17", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y17", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_18")
                                            {
                                                // X18 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X18", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X18", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X18", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_18")
                                            {
                                                // Y18 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {

                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y18", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y18", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y18", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_19")
                                            {
                                                // X19 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X19", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X19", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X19", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_19")
                                            {
                                                // Y19 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y19", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y19", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y19", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_20")
                                            {
                                                // X20 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X20", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X20", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X20", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_20")
                                            {
                                                // Y20 follows the same cap-at-100 rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y20", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y20", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y20", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabX_21")
                                            {
                                                // X21, the last X point, follows the same cap-at-100
                                                // rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X21", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X21", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "X21", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "SPtabY_21")
                                            {
                                                // Y21, the last Y point, follows the same cap-at-100
                                                // rule.
                                                double dvalue = Convert.ToDouble(parameterDetail.Value);
                                                if (Convert.ToInt16(dvalue) >= 100)
                                                {
                                                    if (ci.Name == "de-DE" || ci.Name == "de")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y21", Value = "100,0" });
                                                    }
                                                    else
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y21", Value = "100.0" });
                                                    }
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + "Y21", Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "ntpServer1Address1" ||
                                               parameterDetail.Name == "ntpServer1Address2" ||
                                               parameterDetail.Name == "ntpServer1Address3" ||
                                               parameterDetail.Name == "ntpServer1Address4")
                                            {
                                                // NTP server 1 parts use the group's four shared
                                                // address variables; only part 4 adds a row, either
                                                // the built text or a dash.
                                                if (parameterDetail.Value == null)
                                                {
                                                    if (parameterDetail.Name == "ntpServer1Address4")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = " - " });
                                                    }
                                                }
                                                else
                                                {
                                                    if (parameterDetail.Name == "ntpServer1Address1")
                                                    {
                                                        ip1 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "ntpServer1Address2")
                                                    {
                                                        ip2 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "ntpServer1Address3")
                                                    {
                                                        ip3 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "ntpServer1Address4")
                                                    {
                                                        ip4 = parameterDetail.Value;
                                                        // The text is built from whatever parts are stored
                                                        // when part 4 is reached in the result list.
                                                        string ntp1Para = AddIpAddress(ip1, ip2, ip3, ip4);
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = ntp1Para });
                                                    }
                                                }
                                            }
                                            else if (parameterDetail.Name == "ntpServer2Address1" ||
                                                parameterDetail.Name == "ntpServer2Address2" ||
                                                parameterDetail.Name == "ntpServer2Address3" ||
                                                parameterDetail.Name == "ntpServer2Address4")
                                            {
                                                // NTP server 2 follows the same four-part rule.
                                                if (parameterDetail.Value == null)
                                                {
                                                    if (parameterDetail.Name == "ntpServer2Address4")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = " - " });
                                                    }
                                                }
                                                else
                                                {
                                                    if (parameterDetail.Name == "ntpServer2Address1")
                                                    {
                                                        ip1 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "ntpServer2Address2")
                                                    {
                                                        ip2 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "ntpServer2Address3")
                                                    {
                                                        ip3 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "ntpServer2Address4")
                                                    {
                                                        ip4 = parameterDetail.Value;
                                                        string ntp2Para = AddIpAddress(ip1, ip2, ip3, ip4);
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = ntp2Para });
                                                    }
                                                }
                                            }
                                            else if (parameterDetail.Name == "dns1Address1" ||
                                                parameterDetail.Name == "dns1Address2" ||
                                                parameterDetail.Name == "dns1Address3" ||
                                                parameterDetail.Name == "dns1Address4")
                                            {
                                                // First DNS server, same four-part rule.
                                                if (parameterDetail.Value == null)
                                                {
                                                    if (parameterDetail.Name == "dns1Address4")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = " - " });
                                                    }
                                                }
                                                else
                                                {
                                                    if (parameterDetail.Name == "dns1Address1")
                                                    {
                                                        ip1 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "dns1Address2")
                                                    {
                                                        ip2 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "dns1Address3")
                                                    {
                                                        ip3 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "dns1Address4")
                                                    {
                                                        ip4 = parameterDetail.Value;
                                                        string dns1Para = AddIpAddress(ip1, ip2, ip3, ip4);
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = dns1Para });
                                                    }
                                                }
                                            }
                                            else if (parameterDetail.Name == "dns2Address1" ||
                                                parameterDetail.Name == "dns2Address2" ||
                                                parameterDetail.Name == "dns2Address3" ||
                                                parameterDetail.Name == "dns2Address4")
                                            {
                                                // Second DNS server, same four-part rule.
                                                if (parameterDetail.Value == null)
                                                {
                                                    if (parameterDetail.Name == "dns2Address4")
                                                    {
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = " - " });
                                                    }
                                                }
                                                else
                                                {
                                                    if (parameterDetail.Name == "dns2Address1")
                                                    {
                                                        ip1 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "dns2Address2")
                                                    {
                                                        ip2 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "dns2Address3")
                                                    {
                                                        ip3 = parameterDetail.Value;
                                                    }
                                                    if (parameterDetail.Name == "dns2Address4")
                                                    {
                                                        ip4 = parameterDetail.Value;
                                                        string dns2Para = AddIpAddress(ip1, ip2, ip3, ip4);
                                                        ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = dns2Para });
                                                    }
                                                }
                                            }
                                            else if (parameterDetail.Name == "hostName" ||
                                           parameterDetail.Name == "domainName")
                                            {
                                                // A name with no stored value prints a dash;
                                                // otherwise the converted text prints as it is.
                                                if (parameterDetail.Value == null)
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = " - " });
                                                }
                                                else
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                                }
                                            }
                                            else if (parameterDetail.Name == "maintenance_alarm_pulse_time" ||
                                               parameterDetail.Name == "maintenance_alarm_pulse_period")
                                            {
                                                // Splits on single spaces and expects at least three
                                                // tokens, or indexing throws
                                                // IndexOutOfRangeException: the first number is
                                                // halved and the third token follows after two
                                                // spaces, so tokens 8, any, s print 4  s.
                                                string[] str1 = parameterDetail.Value.Split(new char[] { ' ' });
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = (Convert.ToDouble(str1[0]) * 0.5).ToString() + "  " + str1[2] });
                                            }
                                            else if (parameterDetail.Name == "cvd_a_s1" ||
                                                parameterDetail.Name == "cvd_b_s1" ||
                                                parameterDetail.Name == "cvd_c_s1" ||
                                                parameterDetail.Name == "cvd_a_s2" ||
                                                parameterDetail.Name == "cvd_b_s2" ||
                                                parameterDetail.Name == "cvd_c_s2" ||
                                                parameterDetail.Name == "cvd_a_s3" ||
                                                parameterDetail.Name == "cvd_b_s3" ||
                                                parameterDetail.Name == "cvd_c_s3" ||
                                                parameterDetail.Name == "cvd_a_s4" ||
                                                parameterDetail.Name == "cvd_b_s4" ||
                                                parameterDetail.Name == "cvd_c_s4" ||
                                                parameterDetail.Name == "cvd_a_s5" ||
                                                parameterDetail.Name == "cvd_b_s5" ||
                                                parameterDetail.Name == "cvd_c_s5")
                                            {
                                                // Text with an upper-case E is split there; the
                                                // mantissa gets six decimals and the exponent text
                                                // is kept, so 3.9083E-03 prints 3.908300E-03.
                                                if (parameterDetail.Value.Contains("E"))
                                                {
                                                    string[] str2 = parameterDetail.Value.Split(new char[] { 'E' });
                                                    double sensorPara = Convert.ToDouble(str2[0]);
                                                    coefficientText = sensorPara.ToString("F6");
                                                    coefficientText = coefficientText + "E" + str2[1];
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = coefficientText });
                                                }
                                                else
                                                {
                                                    // Text without an upper-case E is rounded to six
                                                    // decimals and then printed in E6 notation, so
                                                    // 0.0039083 becomes 0.003908 and prints
                                                    // 3.908000E-003.
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = Convert.ToDouble(Convert.ToDouble(parameterDetail.Value).ToString("F6")).ToString("E6") });
                                                }
                                            }
                                            else if (parameterDetail.Name == "polling_address")
                                            {
                                                // Polling address, configuration change counter and
                                                // sensor upper limit get localized labels from the
                                                // resource provider, stored in the shared
                                                // definition.
                                                parameterDetail.Label = DeviceModel.ResourceProvider.GetString("res_PollAddr");
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "config_change_counter")
                                            {
                                                // Localized label, value unchanged.
                                                parameterDetail.Label = DeviceModel.ResourceProvider.GetString("res_ConfigChangeCnt");
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "sensor1_upper_sensor_limit")
                                            {
                                                // Localized label, value unchanged.
                                                parameterDetail.Label = DeviceModel.ResourceProvider.GetString("res_UpperLimit");
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value });
                                            }
                                            else if (parameterDetail.Name == "date" && response.Value != null)
                                            {
                                                // The date is formatted from the raw response value,
                                                // not from the converted text, so only a response
                                                // that carries a value takes this branch; a failed
                                                // read prints the stored value below. DateTime.Parse
                                                // uses the current thread culture.
                                                parameterDetail.Label = "Date";
                                                // response.Value.Value is the raw read value; its
                                                // string form must parse as a date, or
                                                // DateTime.Parse throws FormatException.
                                                string str1 = response.Value.Value.ToString();
                                                DateTime dt = DateTime.Parse(str1);
                                                // German installs print day, month and year
                                                // separated by dots.
                                                if (ci.Name == "de-DE" || ci.Name == "de")
                                                {
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = dt.ToString("dd.MM.yyyy") });
                                                }
                                                else
                                                {
                                                    // In a custom format the slash is the current
                                                    // culture's date separator, so the printed separator
                                                    // follows the thread culture.
                                                    ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = dt.ToString("MM/dd/yyyy") });
                                                }
                                            }
                                            else
                                            {
                                                // A parameter with no branch of its own prints its
                                                // label and converted value, with null shown as
                                                // empty text.
                                                ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = parameterDetail.Value ?? "" });
                                            }
                                            #endregion
                                        }
                                        else
                                        {
                                            // The label still comes from the definition, so a
                                            // no-selection row keeps the parameter's own label.
                                            ParameterGroups[localIndex].PrintParameters.Add(new PrintParameter { Name = leftspace + parameterDetail.Label, Value = DeviceModel.ResourceProvider.GetString("res_NoSelMade") });
                                        }
                                    });
                                }

                                // Runs for every bound response of the group, even when its row
                                // already existed, so the last matching response decides the
                                // property.
                                if (parameterDetail.Label == "Device Type" || parameterDetail.Label == "Gerätetyp")
                                {
                                    // The setter raises PropertyChanged from the read task.
                                    DeviceTransmTypeData = parameterDetail.Value?.ToString();
                                }

                                // Stellenbez. is the German tag label; either text fills
                                // DeviceTagData.
                                if (parameterDetail.Label == "Tag" || parameterDetail.Label == "Stellenbez.")
                                {
                                    DeviceTagData = parameterDetail.Value?.ToString();
                                }
                            }
                            // This check sits inside the loop over read results, so it runs after
                            // every response, not once per group. It sees a lost connection right
                            // after the failure without diagnostic info that cleared the flag.
                            if (!communication)
                            {
                                // The same resource text goes to the user log, the developer log
                                // and a modal message box.
                                UpdateLoggerInfo(DeviceModel.ResourceProvider.GetString("res_communicationLost"));
                                Log.Error(DeviceModel.ResourceProvider.GetString("res_communicationLost"), LogType.DeveloperTask);
                                // MessageBox.Show returns only after the user presses OK, so the
                                // bind waits here.
                                MessageBox.Show(DeviceModel.ResourceProvider.GetString("res_communicationLost"), DeviceModel.ResourceProvider.GetString("res_communicationLostheader"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                // Returning ends the whole bind: groups not reached yet are never
                                // built, while groups and rows already added stay visible.
                                return;
                            }
                        }
                    }
                }
            }
        }
#endregion
    }
}
