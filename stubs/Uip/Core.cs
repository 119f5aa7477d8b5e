// Stand-ins for the FDI UIP framework (uFdiUIP.Core*, uFdiUIP.DataTypes*, Fdi.Dtm): the logger,
// the type loader, the package information, the view model base, the device registry types read
// from DeviceRegistry.xml, the data source contract and the read results; and the FDI host's
// device model (uFdiUIP.Service.FDI), a plain host stand-in.
namespace uFdiUIP.Core
{
    using uFdiUIP.Core.Log;

    /// <summary>
    /// Where the UIP's package lies.
    /// </summary>
    public class AssemblyPackageInformation
    {
        public string Path { get; set; }
    }

    /// <summary>
    /// Scaling information handed to a data source.
    /// </summary>
    public class DPIContainer
    {
        public DPIContainer(ILogger log)
        {
            Log = log;
        }

        public ILogger Log { get; }
    }
}

namespace uFdiUIP.Core.Log
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// Where a log line goes.
    /// </summary>
    public enum LogType
    {
        FileOnly,
        DeveloperTask
    }

    /// <summary>
    /// The UIP framework's logger.
    /// </summary>
    public interface ILogger
    {
        void Error(string message, LogType logType);
        void Exception(string message, Exception exception, LogType logType);
    }

    /// <summary>
    /// Host stand-in: a logger that writes to the trace listeners.
    /// </summary>
    public class TraceLogger : ILogger
    {
        public void Error(string message, LogType logType) { Trace.WriteLine("ERROR " + message); }
        public void Exception(string message, Exception exception, LogType logType) { Trace.WriteLine("ERROR " + message + Environment.NewLine + exception); }
    }
}

namespace uFdiUIP.Core.Util
{
    using System;
    using System.Linq;

    /// <summary>
    /// Loads a type by its name.
    /// </summary>
    public class TypeLoader
    {
        /// <summary>
        /// The type that an assembly-qualified name gives, or that a full name gives in an assembly
        /// already loaded; null when there is none.
        /// </summary>
        public Type LoadType(string typeName)
        {
            return Type.GetType(typeName, false)
                ?? AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(typeName, false)).FirstOrDefault(type => type != null);
        }
    }
}

namespace uFdiUIP.Core.Common
{
    using System.ComponentModel;

    /// <summary>
    /// Base of the UIP view models, with change notification.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}

namespace uFdiUIP.Core.Communication
{
    /// <summary>
    /// The FDI host's communication channel to the device.
    /// </summary>
    public interface IOnlineCommunicationChannel
    {
        /// <summary>
        /// The raw value that the device at the polling address holds for the parameter; null when
        /// it has none. Throws when no device answers.
        /// </summary>
        string ReadValue(int pollingAddress, string parameterName);
    }
}

namespace uFdiUIP.Core.DataAccess
{
    using System.Collections.Generic;
    using uFdiUIP.DataTypes;

    /// <summary>
    /// A source of device parameter values.
    /// </summary>
    public interface IDataSource
    {
        void Initialize(ProtocolConfiguration protocolConfiguration);
        List<ReadResult> Read(IEnumerable<string> parameterNames);
    }
}

namespace uFdiUIP.DataTypes
{
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using Fdi.Dtm;
    using uFdiUIP.DataTypes.DataValues;

    /// <summary>
    /// Root of DeviceRegistry.xml.
    /// </summary>
    [XmlRoot("DeviceTypes")]
    public class DeviceTypes
    {
        [XmlElement("DeviceType")]
        public List<DeviceType> DeviceType { get; set; }
    }

    public class DeviceType
    {
        [XmlAttribute]
        public string Name { get; set; }

        public DataSources DataSources { get; set; }

        public PacakgeInfo PacakgeInfo { get; set; }
    }

    public class DataSources
    {
        [XmlElement("DataSource")]
        public List<DataSourceType> DataSource { get; set; }
    }

    public class DataSourceType
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Type { get; set; }
    }

    public class PacakgeInfo
    {
        public ProtocolConfiguration ProtocolConfiguration { get; set; }
    }

    /// <summary>
    /// How the data source talks to the device.
    /// </summary>
    public class ProtocolConfiguration
    {
        [XmlAttribute]
        public int PollingAddress { get; set; }
    }

    public enum StatusCode
    {
        OK,
        Failed
    }

    /// <summary>
    /// The result of reading one parameter.
    /// </summary>
    public class ReadResult
    {
        public string Name { get; set; }
        public DataValue Value { get; set; }
        public StatusCode StatusCode { get; set; }
        public DiagnosticInfo DiagnosticInfo { get; set; }
    }
}

namespace uFdiUIP.DataTypes.DataValues
{
    /// <summary>
    /// The kinds of value that a device returns.
    /// </summary>
    public enum DataValueType
    {
        String,
        Integer,
        Double,
        DateTime
    }

    /// <summary>
    /// A value read from the device, with its kind.
    /// </summary>
    public class DataValue
    {
        public DataValue(object value, DataValueType dataType)
        {
            Value = value;
            DataType = dataType;
        }

        public object Value { get; }
        public DataValueType DataType { get; }
    }
}

namespace Fdi.Dtm
{
    /// <summary>
    /// Why a read failed: the device's response code.
    /// </summary>
    public class DiagnosticInfo
    {
        public int SymbolicId { get; set; }
    }
}

namespace uFdiUIP.Service.FDI
{
    using System.Resources;

    /// <summary>
    /// Host stand-in of the FDI host's device model: serves the UIP's strings.
    /// </summary>
    public class DeviceModel
    {
        public ResourceManager ResourceProvider { get; set; }
    }
}
