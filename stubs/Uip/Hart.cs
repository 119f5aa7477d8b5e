// Host stand-ins for the FDI host's HART communication (uFdiUIP.Core.Communication, uFdiUIP.HART):
// the communication channel with the device behind it, which answers from the raw values in a file
// ("name=value" lines), and the HART data source that reads each parameter through the channel.
namespace uFdiUIP.Core.Communication
{
    using System;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Host stand-in: a channel to one device, which holds the values written in a file.
    /// </summary>
    public class OnlineCommunicationChannel : IOnlineCommunicationChannel
    {
        private readonly string _ValuesFile;
        private readonly int _PollingAddress;

        public OnlineCommunicationChannel(string valuesFile, int pollingAddress)
        {
            _ValuesFile = valuesFile;
            _PollingAddress = pollingAddress;
        }

        public string ReadValue(int pollingAddress, string parameterName)
        {
            if (pollingAddress != _PollingAddress)
            {
                throw new TimeoutException("No device answers at polling address " + pollingAddress);
            }
            // The file is read on every request, so the device answers with what it holds now.
            return File.ReadLines(_ValuesFile)
                .Select(line => line.Split(new[] { '=' }, 2))
                .Where(pair => pair.Length == 2 && pair[0].Trim() == parameterName)
                .Select(pair => pair[1].Trim())
                .FirstOrDefault();
        }
    }
}

namespace uFdiUIP.HART
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Fdi.Dtm;
    using uFdiUIP.Core;
    using uFdiUIP.Core.Communication;
    using uFdiUIP.Core.DataAccess;
    using uFdiUIP.Core.Log;
    using uFdiUIP.DataTypes;
    using uFdiUIP.DataTypes.DataValues;

    /// <summary>
    /// Host stand-in: reads parameters from a HART device through the channel.
    /// </summary>
    public class HartDataSource : IDataSource
    {
        /// <summary>
        /// The HART response code for a command that the device does not implement.
        /// </summary>
        public const int CommandNotImplemented = 64;

        private readonly IOnlineCommunicationChannel _Channel;
        private readonly ILogger _Log;
        private ProtocolConfiguration _ProtocolConfiguration;

        public HartDataSource(IOnlineCommunicationChannel channel, DPIContainer dpiContainer, ILogger log)
        {
            _Channel = channel;
            _Log = log;
        }

        public void Initialize(ProtocolConfiguration protocolConfiguration)
        {
            _ProtocolConfiguration = protocolConfiguration;
        }

        /// <summary>
        /// A parameter that the device lacks fails with its response code; one that gets no answer
        /// fails without diagnostic information.
        /// </summary>
        public List<ReadResult> Read(IEnumerable<string> parameterNames)
        {
            List<ReadResult> results = new List<ReadResult>();
            foreach (string parameterName in parameterNames)
            {
                ReadResult result = new ReadResult { Name = parameterName, StatusCode = StatusCode.Failed };
                try
                {
                    string rawValue = _Channel.ReadValue(_ProtocolConfiguration.PollingAddress, parameterName);
                    if (rawValue == null)
                    {
                        result.DiagnosticInfo = new DiagnosticInfo { SymbolicId = CommandNotImplemented };
                    }
                    else
                    {
                        result.Value = ToDataValue(rawValue);
                        result.StatusCode = StatusCode.OK;
                    }
                }
                catch (Exception ex)
                {
                    _Log.Exception("HartDataSource::Read: no answer for " + parameterName, ex, LogType.FileOnly);
                }
                results.Add(result);
            }
            return results;
        }

        private static DataValue ToDataValue(string rawValue)
        {
            long integer;
            double real;
            DateTime date;
            if (long.TryParse(rawValue, NumberStyles.Integer, CultureInfo.InvariantCulture, out integer))
            {
                return new DataValue(integer, DataValueType.Integer);
            }
            if (double.TryParse(rawValue, NumberStyles.Float, CultureInfo.InvariantCulture, out real))
            {
                return new DataValue(real, DataValueType.Double);
            }
            if (DateTime.TryParseExact(rawValue, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                return new DataValue(date, DataValueType.DateTime);
            }
            return new DataValue(rawValue, DataValueType.String);
        }
    }
}
