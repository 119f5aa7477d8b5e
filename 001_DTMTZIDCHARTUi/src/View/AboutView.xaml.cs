/*
 * Builds a WPF About panel that shows localized labels, DTM and device details, icons taken from
 * the package's resource folder, and a notice for trial licenses. The constructor does all the
 * work in a fixed order: it picks a string table from the DTM language ID, reads and deserializes
 * the package instance info from the UI connector, loads a theme, resolves the device icon, then
 * calls InitializeComponent and fills the named controls in OnLoadDeviceDetail. The view is its
 * own DataContext, so bindings in the markup resolve against its properties. Closing is handed to
 * subscribers of the Close event, and Dispose drops held references.
 */
namespace DTMTZIDCHART.Ui.View
{
    using System;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Resources;
    using System.Runtime.Serialization;
    using System.Security;
    using System.Windows;
    using System.Windows.Controls;
    using DTMTZIDCHART.Ui.ViewModel;
    using uDTM.Common;
    using uDTM.Core2;
    using uDTMBase.Common;
    using uFdiDtm.Common;
    using uFdiDtm.Common.Utility;
    using uFdiDtm.DataContracts;
    using uFdiDtm.DeviceUI;
    using uFdiDtm.DeviceUI.ViewModel;

    /// <summary>
    /// About view showing the DTM and device information.
    /// </summary> 
    public partial class AboutView : UserControl, IDeviceUIView, IDisposable, System.ComponentModel.INotifyPropertyChanged
    {
        #region Private Variables

        /// <summary>
        /// Created in OnLoadDeviceDetail from the DTM name and descriptor, then given icon paths
        /// and the license type when those are available.
        /// </summary>
        private DeviceIdentificationHeaderViewModel _IdentificationHeader;

        /// <summary>
        /// The UDTM UI connector
        /// </summary>
        protected IUDtmUIConnector2 _UDTMUIConnector;

        private string _ManufacturerLogo;
        private string _DeviceLogo;
        private string _DeviceInfoIcon;
        private UiDmsHandler _UiDmsHandler;
        /// <summary>
        /// Readonly, so it is assigned exactly once, in the constructor, from the selected string
        /// table.
        /// </summary>
        private readonly string _CloseText;
        /// <summary>
        /// Chosen in the constructor before anything else, because OnLoadDeviceDetail reads every
        /// label from it.
        /// </summary>
        private ResourceManager _Resources;

        /// <summary>
        /// Gets or sets the identification device name.
        /// </summary>
        /// <value>
        /// The identification device name.
        /// </value>
        private string _IdentificationDeviceName;

        /// <summary>
        /// Gets or sets the identification device name.
        /// </summary>
        /// <value>
        /// The identification device name.
        /// </value>
        public DeviceIdentificationHeaderViewModel IdentificationHeader
        {
            get
            {
                return _IdentificationHeader;
            }
            set
            {
                // Unlike the string properties, this setter raises no PropertyChanged, so a
                // binding that has already read the header will not see a replacement.
                _IdentificationHeader = value;
            }
        }

        /// <summary>
        /// The Device Info Icon.
        /// </summary>
        public string DeviceInfoIcon
        {
            get
            {
                return _DeviceInfoIcon;
            }

            set
            {
                // Assigned in the constructor before InitializeComponent, with no change
                // notification; it stays null when neither Device.png nor Device.jpg exists.
                _DeviceInfoIcon = value;
            }
        }

        /// <summary>
        /// Gets the close text.
        /// </summary>
        /// <value>
        /// The close text.
        /// </value>
        public string CloseText
        {
            get
            {
                return _CloseText;
            }
        }

        /// <summary>
        /// Gets or sets the identification device name.
        /// </summary>
        /// <value>
        /// The identification device name.
        /// </value>
        public string IdentificationDeviceName
        {
            get
            {
                return _IdentificationDeviceName;
            }
            set
            {
                _IdentificationDeviceName = value;
                // Raising the notification lets bound text update even when the value is set after
                // the markup has loaded.
                OnPropertyChanged("IdentificationDeviceName");
            }
        }

        /// <summary>
        /// Gets or sets the identification description.
        /// </summary>
        /// <value>
        /// The identification description.
        /// </value>
        private string _IdentificationDescription;

        /// <summary>
        /// Gets or sets the identification description.
        /// </summary>
        /// <value>
        /// The identification description.
        /// </value>
        public string IdentificationDescription
        {
            get
            {
                return _IdentificationDescription;
            } set
            {
                _IdentificationDescription = value;
                OnPropertyChanged("IdentificationDescription");
            }
        }

        /// <summary>
        /// Occurs when [property changed].
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Called when [property changed].
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the notification is skipped.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Gets or sets the log.
        /// </summary>
        /// <value>
        /// The log.
        /// </value>
        private ILogger _Log;

        /// <summary>
        /// Gets or sets the dtm information.
        /// </summary>
        /// <value>
        /// The dtm information.
        /// </value>
        private DtmInfo _DtmInfo;

        /// <summary>
        /// Occurs when [close].
        /// </summary>
        public event CloseEventDelegate Close
        {
            add
            {
                // The event stores its handlers in _OnClose so that OnCancel can invoke them and
                // Dispose can detach them all by clearing one field.
                _OnClose += value;
            }
            remove
            {
                _OnClose -= value;
            }
        }

        /// <summary>
        /// The Close handler.
        /// </summary>
        private CloseEventDelegate _OnClose;

        #endregion

        #region Constructor
        private string _InvokeId = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="AboutView"/> class.
        /// </summary>
        /// <param name="log">The log.</param>
        /// <param name="dtmInfo">The DTM information.</param>
        /// <param name="dtmUIConnector">The DTM UI connector.</param>
        public AboutView(ILogger log, DtmInfo dtmInfo, IUDtmUIConnector2 dtmUIConnector)
        {
            // The language ID is cast to an int and used as a Windows culture identifier; that
            // culture's name then selects the string table.
            _Resources = GetResourceManager(CultureInfo.GetCultureInfo((int)dtmInfo.LanguageID));
            _CloseText = _Resources.GetString("Res_Close");

            _DtmInfo = dtmInfo;
            _Log = log;

            // The connector returns the package instance info as a serialized string, which is
            // deserialized below.
            string packageInfo = dtmUIConnector.GetPackageInstanceInfo();

            // When the string is empty and a logger exists, the constructor logs and returns
            // before InitializeComponent, leaving the control without content.
            if (string.IsNullOrEmpty(packageInfo) && (_Log != null))
            {
                _Log.Error("DeviceUiHost::BeginLoadDeviceUI:Failed to initialize the view, PackageInstanceInfo is null or invalid");
                return;
            }

            // The resulting PackageInfo supplies CatalogItem.PackageId, which names the folder
            // searched for icons here and in OnLoadDeviceDetail.
            PackageInfo packageDetails = DataContractSerializer<PackageInfo>.Deserialize(packageInfo);
            if (packageDetails == null && (_Log != null))
            {
                _Log.Error("DeviceUiHost::BeginLoadDeviceUI:Failed to initialize the view, unbale to deserialize PackageInstanceInfo");
                return;
            }

            try
            {
                string[] dirContents;
                string stThemePath = string.Empty;
                // Themes are looked up in a Theme folder next to the executing assembly.
                string strPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                if (Directory.Exists(System.IO.Path.Combine(strPath, "Theme")))
                {
                    dirContents = Directory.GetFiles((System.IO.Path.Combine(strPath, @"Theme\")));
                    if (dirContents.Count() != 0)
                    {
                        // Picks the first file whose extension equals ".xaml" exactly, with case
                        // counting, so "Dark.XAML" is not matched. If the folder has files but
                        // none matches, nothing is merged and the built-in theme is not loaded
                        // either.
                        stThemePath = dirContents.Where(file => Path.GetExtension(file).Equals(".xaml")).FirstOrDefault();
                        if (!string.IsNullOrEmpty(stThemePath))
                        {
                            this.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(stThemePath, UriKind.Absolute) });
                        }
                    }
                    else
                    {
                        // An empty Theme folder falls back to the embedded StandardTheme, after
                        // clearing any resources already present.
                        this.Resources.Clear();
                        this.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/DTMTZIDCHART.Ui;Component/Theme/StandardTheme.xaml", UriKind.Absolute) });
                    }
                }
                else
                {
                    this.Resources.Clear();
                    this.Resources.MergedDictionaries.Add(new ResourceDictionary() { Source = new Uri(@"pack://application:,,,/DTMTZIDCHART.Ui;Component/Theme/StandardTheme.xaml", UriKind.Absolute) });
                }

                // Set before InitializeComponent so bindings created from the markup already see
                // this view as their source.
                this.DataContext = this;
                string strPackageAppDataPath = System.IO.Path.Combine(_DtmInfo.AppDataPath, "Package");
                // PNG is checked first and JPG second, so a PNG wins when both exist.
                if (File.Exists(System.IO.Path.Combine(strPackageAppDataPath, packageDetails.CatalogItem.PackageId + "\\\\Resources\\\\Device.png")))
                {
                    this.DeviceInfoIcon = System.IO.Path.Combine(strPackageAppDataPath, packageDetails.CatalogItem.PackageId + "\\\\Resources\\\\Device.png");
                }
                else if (File.Exists(System.IO.Path.Combine(strPackageAppDataPath, packageDetails.CatalogItem.PackageId + "\\\\Resources\\\\Device.jpg")))
                {
                    this.DeviceInfoIcon = System.IO.Path.Combine(strPackageAppDataPath, packageDetails.CatalogItem.PackageId + "\\\\Resources\\\\Device.jpg");
                }

                // InitializeComponent must run before OnLoadDeviceDetail, because that method
                // writes to named controls that only exist once the markup is loaded.
                InitializeComponent();
                OnLoadDeviceDetail(dtmInfo, packageDetails);
            }
            catch (Exception ex)
            {
                // Any exception from theme loading, icon lookup or detail filling is logged here,
                // and construction completes with whatever was set up before the failure.
                _Log.Exception("AboutView::Error in loading Theme File: " + ex.Message + " ", ex);
            }
        }

        /// <summary>
        /// Matches exact culture names against eight tables inside this assembly; any other name
        /// falls back to English. For example, "de-DE" selects the DE table, while "de-AT" or
        /// "en-GB" gets the EN table.
        /// </summary>
        private ResourceManager GetResourceManager(CultureInfo culture)
        {
            if (culture.Name == "en-US")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-EN", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "ru-RU")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-RU", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "zh-CN")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-ZH", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "fr-FR")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-FR", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "de-DE")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-DE", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "es-ES")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-ES", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "it-IT")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-IT", typeof(AboutView).Assembly);
            }
            else if (culture.Name == "ja-JP")
            {
                return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-JA", typeof(AboutView).Assembly);
            }
            return new ResourceManager("DTMTZIDCHART.Ui.Resources.Strings.Resources-EN", typeof(AboutView).Assembly);
        }

        private void OnLoadDeviceDetail(DtmInfo dtmInfo, PackageInfo packageInfo)
        {
            // Group headers and field captions all come from the string table chosen in the
            // constructor.
            grp_DTMInformation.Header = _Resources.GetString("Res_DTM_Information");
            grp_DeviceInformation.Header = _Resources.GetString("Res_Device_Information");

            txt_Vendor.Text = _Resources.GetString("Res_Vendor");
            txt_DtmVersion.Text = _Resources.GetString("Res_DTM_Version");
            txt_Date.Text = _Resources.GetString("Res_Date");
            txt_FDTVersion.Text = _Resources.GetString("Res_FDT_Version");
            txt_DeviceName.Text = _Resources.GetString("Res_Device_Name");
            tb_Version.Text = _Resources.GetString("Res_Version");
            txt_DtmVendor.Text = _Resources.GetString("Res_Vendor");

            IdentificationDeviceName = _Resources.GetString("Res_Device_Name"); 
            IdentificationDescription = _Resources.GetString("Res_Description"); 

            // Device name, device version, DTM version and FDT version are fixed literals. Only
            // the vendor and the date come from dtmInfo.
            tb_DeviceName.Text = "TZIDC";
            tb_Vendor.Text = dtmInfo.VendorName;
            tb_DeviceVersion.Text = "2";
            tb_DtmVendorName.Text = dtmInfo.VendorName;
            // The date is shown as four-digit year, month and day separated by hyphens, whatever
            // the selected language.
            tb_DtmDate.Text = dtmInfo.Date.ToString("yyyy-MM-dd");
            tb_DtmVersion.Text = "07.02.01";
            tb_FdtVersion.Text = "1.2";

            if (dtmInfo != null)
            {
                this.IdentificationHeader = new DeviceIdentificationHeaderViewModel()
                {
                    DeviceName = dtmInfo.Name,
                    Description = dtmInfo.Descriptor
                };

                // The trailing separator lets the format strings below append the package ID
                // directly, producing paths of the form
                // "<AppData>\Package\<id>\Resources\Device.ico".
                string strAppData = System.IO.Path.Combine(_DtmInfo.AppDataPath, "Package\\");
                if (File.Exists(string.Format("{0}{1}\\Resources\\Device.ico", strAppData, packageInfo.CatalogItem.PackageId)))
                {
                    IdentificationHeader.DeviceIcon = string.Format("{0}{1}\\Resources\\Device.ico", strAppData, packageInfo.CatalogItem.PackageId);
                }

                // As with the device icon, a PNG manufacturer logo is preferred over a JPG one. If
                // neither exists, ManufactureIcon is left unset.
                if (File.Exists(string.Format("{0}{1}\\Resources\\Manufacturer.png", strAppData, packageInfo.CatalogItem.PackageId)))
                {
                    IdentificationHeader.ManufactureIcon = string.Format("{0}{1}\\Resources\\Manufacturer.png", strAppData, packageInfo.CatalogItem.PackageId);
                }
                else if (File.Exists(string.Format("{0}{1}\\Resources\\Manufacturer.jpg", strAppData, packageInfo.CatalogItem.PackageId)))
                {
                    IdentificationHeader.ManufactureIcon = string.Format("{0}{1}\\Resources\\Manufacturer.jpg", strAppData, packageInfo.CatalogItem.PackageId);
                }
                // The license type is copied only when the package carries instance info.
                if (packageInfo != null && packageInfo.InstanceInfo != null)
                {
                    IdentificationHeader.LicenseType = packageInfo.InstanceInfo.LicenseType;
                }
                // Only a trial license makes the notice visible; in every other case the stack
                // keeps the visibility defined in the markup.
                if (packageInfo != null && packageInfo.InstanceInfo != null && packageInfo.InstanceInfo.LicenseType == LicenseType.Trial)
                {
                    TrailLicenseStack.Visibility = System.Windows.Visibility.Visible;
                }
            }

            _Log.Info("AboutView (-) OnLoadDeviceDetail");
        }

        #endregion

        #region IDeviceUIView methods
        /// <summary>
        /// Returns true with no further work, because the constructor has already done all the
        /// setup.
        /// </summary>
        public bool Initialize()
        {
            return true;
        }
        /// <summary>
        /// Called when [online state changed].
        /// </summary>
        /// <param name="state">if set to <c>true</c> [state].</param>
        public void OnOnlineStateChanged(bool state)
        {

        }


        /// <summary>
        /// Refreshes this instance.
        /// </summary>
        public void Refresh()
        {

        }

        /// <summary>
        /// Prepares to release.
        /// </summary>
        /// <returns>returns true if the freezed data has been modified by user</returns>
        public bool PrepareToRelease()
        {
            // Returns true unconditionally; no value in this view is editable.
            return true;
        }
        #endregion

        #region IDisposable methods

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            // Follows the standard dispose pattern: managed cleanup runs first, then finalization
            // is suppressed.
            Dispose(true);

            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources.
        /// </summary>
        /// <param name="isDisposable"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
        protected void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                // Clearing the image source before dropping the control reference releases the
                // bitmap the image was holding.
                if (this.Img_Device != null)
                {
                    if (this.Img_Device.Source != null)
                    {
                        this.Img_Device.Source = null;
                    }

                    this.Img_Device = null;
                }

                // Nulling the handler after disposing it means a second Dispose call skips it.
                if (_UiDmsHandler != null)
                {
                    _UiDmsHandler.Dispose();
                    _UiDmsHandler = null;
                }

                // Clearing _OnClose detaches every Close subscriber, so a cancel click after
                // disposal raises nothing.
                _IdentificationHeader = null;
                _UDTMUIConnector = null;
                _DtmInfo = null;
                _OnClose = null;
                _Log = null;
            }
        }
        #endregion

        /// <summary>
        /// Raises Close for the host to act on; the view does not close itself, and with no
        /// subscribers the click does nothing.
        /// </summary>
        private void OnCancel(object sender, RoutedEventArgs e)
        {
            if (this._OnClose != null)
            {
                _OnClose();
            }
        }

        /// <summary>
        /// Builds a fixed path to an English PDF manual under the common application data folder,
        /// using a package folder named by a fixed identifier.
        /// </summary>
        private void HelpButtonClick(object sender, RoutedEventArgs e)
        {
            string manualPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
               "DRAVEVIO\\DTM\\DRAVEVIO DTM700\\DTM TZIDC HART\\Package\\");
            manualPath = Path.Combine(manualPath, "3d101ca3-d2e3-417e-9b13-e3fe25b3dac5");
            manualPath = Path.Combine(manualPath, "fdipackage");
            manualPath = Path.Combine(manualPath, "attachments");
            manualPath = Path.Combine(manualPath, "OI_TZIDC_EN_E.pdf");
            // A missing manual is ignored silently. Otherwise Process.Start hands the path to the
            // operating system, which opens it in the application associated with PDF files.
            if (File.Exists(manualPath))
            {
                Process.Start(manualPath);
            }
        }
    }
}
