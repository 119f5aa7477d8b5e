using System.Resources;
using uFdiUIP.Core;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.Util;
using uFdiUIP.Service.FDI;

namespace TZIDC_HART_PrintUIP
{
    /// <summary>
    /// The start of the print UIP, which the FDI host calls with what it hands to a UIP.
    /// </summary>
    public class PrintUip
    {
        /// <summary>
        /// The device type of this UIP in DeviceRegistry.xml.
        /// </summary>
        public const string DeviceTypeName = "TZIDC";

        /// <summary>
        /// Enables communication on the host's channel and creates the view with its view model.
        /// </summary>
        public FDIUIControl Start(AssemblyPackageInformation packageInfo, ILogger log, TypeLoader typeLoader, IOnlineCommunicationChannel channel, DeviceModel deviceModel)
        {
            Communication communication = new Communication();
            communication.Initialize(packageInfo, DeviceTypeName, log, typeLoader);
            communication.EnableCommunication(channel);

            deviceModel.ResourceProvider = new ResourceManager("TZIDC_HART_PrintUIP.Resources.Strings", typeof(PrintUip).Assembly);
            FDIUIControl view = new FDIUIControl();
            view.DataContext = new FDIUIControlViewModel(deviceModel, communication.OnlineDataSource, log);
            return view;
        }
    }
}
