using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using uFdiUIP.Core;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.DataAccess;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.Util;
using uFdiUIP.DataTypes;
namespace TZIDC_HART_PrintUIP
{
    /// <summary>
    /// Loads DeviceRegistry.xml from the package folder, picks the DeviceType whose name matches,
    /// and creates the online IDataSource for a channel. Initialize must be called before
    /// EnableCommunication, because that method uses _Log and _TypeLoader.
    /// </summary>
    public class Communication
    {
        private ILogger _Log = null;
        private TypeLoader _TypeLoader = null;
        private DeviceType _DeviceType = null;
        private DeviceTypes _DeviceTypes = null;
        private IDataSource _OnlineDataSource = null;
        AssemblyPackageInformation _PackageInformation = null;

        /// <summary>
        /// The online data source that EnableCommunication created.
        /// </summary>
        public IDataSource OnlineDataSource => _OnlineDataSource;

        /// <summary>
        /// Initializes the specified package information.
        /// </summary>
        /// <param name="packageInfo">package Info.</param>
        /// <param name="deviceTypeName">device type name.</param>
        /// <param name="log">logger.</param>
        /// <param name="typeLoader">typeLoader</param>
        public void Initialize(AssemblyPackageInformation packageInfo, string deviceTypeName, ILogger log, TypeLoader typeLoader)
        {
            _Log = log;
            _TypeLoader = typeLoader;
            _PackageInformation = packageInfo;

            //Prepare device registry path
            string registryPath = System.IO.Path.Combine(_PackageInformation.Path, "DeviceRegistry.xml");

            // Path.Combine never returns an empty string when given a non-empty file name, so this
            // branch does not run; a null package path throws in Combine before this point.
            if (string.IsNullOrEmpty(registryPath))
            {
                _Log.Error("Communication::Initialize:Failed to get the device registry content from the configuration, return null", LogType.FileOnly);
                return;
            }

            //Deserialize DeviceRegistry file to _DeviceTypes variable
            Deserialize(registryPath);

            //Retrive DeviceType for particular Device
            if (_DeviceTypes.DeviceType.Count != 0)
                _DeviceType = _DeviceTypes.DeviceType.Where(x => x.Name == deviceTypeName).FirstOrDefault();

            //validation
            if (_DeviceType == null)
                _Log.Error(string.Format("DeviceFactory::CreateDevice:No device type definition found in Device Registry for DTM {0}, returning false", deviceTypeName), LogType.FileOnly);
        }

        /// <summary>
        /// Enables the communication.
        /// </summary>
        /// <param name="communicationChannel">Channel.</param>
        /// <returns></returns>
        public bool EnableCommunication(IOnlineCommunicationChannel communicationChannel)
        {
            if (communicationChannel == null)
            {
                _Log.Error("Communication::EnableCommunication:Failed to initialize the online dataSource, input arguments are invalid or null", LogType.FileOnly);
                return false;
            }

            DataSources dataSources = _DeviceType?.DataSources;

            //validation
            if (dataSources == null || dataSources.DataSource == null)
            {
                _Log.Error("Communication::EnableCommunication:Failed to initialize the online dataSource, unable to retrive dataSources from device Registry", LogType.FileOnly);
                return false;
            }

            //Find online data source
            DataSourceType onlineDataSource = dataSources.DataSource.Find(D => D.Name.ToLower().Equals("online"));

            //validation
            if (onlineDataSource == null)
            {
                _Log.Error("Communication::EnableCommunication:Failed to initialize the online dataSource, could not find the online dataSource definitions", LogType.FileOnly);
                return false;
            }

            //Get datasource Type
            Type datasourceType = _TypeLoader.LoadType(onlineDataSource.Type);

            if (datasourceType == null)
            {
                _Log.Error(string.Format("Communication::EnableCommunication:Failed to initialize online datasource - {0}, failed to load DatasSource Type {1}", onlineDataSource.Name, onlineDataSource.Type), LogType.FileOnly);
                return false;
            }

            //Online dataSource Instance
            try
            {
                // The loaded type needs a public constructor taking (channel, DPIContainer,
                // ILogger) in that order. If it has none, an exception is raised and caught below.
                // If the type does not implement IDataSource, the result is null without an
                // exception, and that null would reach the Initialize call further down.
                _OnlineDataSource = Activator.CreateInstance(datasourceType, communicationChannel, new DPIContainer(_Log), _Log) as IDataSource;
            }
            catch (Exception ex)
            {
                _Log.Exception(string.Format("Communication::EnableCommunication:Failed to create DataSource Type instance for the type {0}", datasourceType), ex, LogType.FileOnly);
                return false;
            }

            // This check runs after the instance is created, so on failure _OnlineDataSource stays
            // set even though the method returns false.
            if (_DeviceType == null || _DeviceType.PacakgeInfo == null || _DeviceType.PacakgeInfo.ProtocolConfiguration == null)
            {
                _Log.Error("Communication::EnableCommunication:Failed to initialize DataSource, could not find the protocol configuration in deviceType", LogType.FileOnly);
                return false;
            }

            _OnlineDataSource.Initialize(_DeviceType.PacakgeInfo.ProtocolConfiguration);

            return true;
        }

        /// <summary>
        /// Reads the registry file and deserializes it into _DeviceTypes.
        /// </summary>
        public void Deserialize(string path)
        {
            XmlSerializer deviceSerializer = new XmlSerializer(typeof(DeviceTypes));
            using StreamReader streamReader = new StreamReader(path);

            _DeviceTypes = (DeviceTypes)deviceSerializer.Deserialize(streamReader);
        }
    }
}
