// The hosts' part for both parts, with the stand-ins from stubs/: the engineering frame and its DTM
// framework show the About view and the device UI host, and the FDI host starts the print UIP.
namespace TZIDC.Example
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Windows;
    using System.Windows.Threading;
    using DTMTZIDCHART.Ui.View;
    using DTMTZIDCHART.Ui.ViewModel;
    using TZIDC_HART_PrintUIP;
    using uDTM.Core2;
    using uDTM.DataTypes;
    using uDTMBase.Common;
    using uFDI.Infrastructure;
    using uFdiDtm.DataContracts;
    using uFdiDtm.DataContracts.PackageInstanceManagement;
    using uFdiDtm.DeviceUI;
    using uFdiDtm.DeviceUI.View;
    using uFdiUIP.Core;
    using uFdiUIP.Core.Communication;
    using uFdiUIP.Core.Util;
    using uFdiUIP.Service.FDI;

    /// <summary>
    /// Starts the three views as their hosts do.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application application = new Application();
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            PackageInfo packageInfo = new PackageInfo
            {
                CatalogItem = new CatalogItem { PackageId = "TZIDC-HART", DeviceName = "TZIDC", ManufacturerName = "Example vendor", Version = "2" },
                InstanceInfo = new InstanceInfo { InstanceId = "TZIDC-01", LicenseType = LicenseType.Trial }
            };
            DtmInfo dtmInfo = new DtmInfo
            {
                LanguageID = CultureInfo.CurrentUICulture.LCID,
                AppDataPath = baseDirectory,
                VendorName = "Example vendor",
                Date = DateTime.Today,
                Name = "TZIDC",
                Descriptor = "Feed valve",
                StateMachine = DTMState.DTM_CONNECTED,
                DtmDataState = DtmDataState.AllDataLoaded,
                UserInfo = new UserInfo { FDTUserInformation = new FDTUserInformation { UserLevel = "maintenance" } }
            };

            // The About view reads the package instance information as data contract XML.
            StringWriter packageInstanceInfo = new StringWriter();
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(packageInstanceInfo))
            {
                new DataContractSerializer(typeof(PackageInfo)).WriteObject(writer, packageInfo);
            }
            AboutView aboutView = new AboutView(new uDTM.Common.TraceLogger(), dtmInfo, new UDtmUIConnector(packageInstanceInfo.ToString()));
            Window aboutWindow = new Window { Title = "About", Width = 400, Height = 400, Content = aboutView };
            aboutView.Close += aboutWindow.Close;
            aboutWindow.Show();

            // The device UI host: the device and the data set hold a few values.
            Dictionary<string, string> deviceValues = new Dictionary<string, string> { { "tag", "TZIDC-01" }, { "descriptor", "Feed valve" }, { "message", "Commissioned" } };
            UiDmsHandler uiDmsHandler = new UiDmsHandler(deviceValues, new Dictionary<string, string>(deviceValues));
            List<EntryPoint> rootMenuList = new List<EntryPoint>
            {
                new EntryPoint { NodePath = "device_root_menu", Label = "Device" },
                new EntryPoint { NodePath = "offline_root_menu", Label = "Offline parameters" }
            };
            DeviceUiHostViewModel deviceUiHostViewModel = new DeviceUiHostViewModel(uiDmsHandler, packageInfo, dtmInfo, Dispatcher.CurrentDispatcher, rootMenuList, new uDTM.Common.TraceLogger());
            Window deviceWindow = new Window { Title = "TZIDC HART", Width = 900, Height = 600, Content = new DeviceUiHostView { DataContext = deviceUiHostViewModel } };
            deviceWindow.Closing += (sender, e) =>
            {
                deviceUiHostViewModel.ShutdownUips();
                deviceUiHostViewModel.Dispose();
            };
            deviceWindow.Show();

            // The FDI host starts the print UIP on its channel to the device and reports it to the
            // device UI host, which shuts it down when it closes.
            FDIUIControl printView = new PrintUip().Start(
                new AssemblyPackageInformation { Path = baseDirectory },
                new uFdiUIP.Core.Log.TraceLogger(),
                new TypeLoader(),
                new OnlineCommunicationChannel(Path.Combine(baseDirectory, "device-values.txt"), 0),
                new DeviceModel());
            Window printWindow = new Window { Title = "Print", Width = 700, Height = 700, Content = printView };
            UipInfo printUip = ((UipManager)uiDmsHandler.UipManager).StartUip("print", printWindow.Close);
            printWindow.Closed += (sender, e) => printUip.OnClosed();
            printWindow.Show();

            application.Run(deviceWindow);
        }
    }
}
