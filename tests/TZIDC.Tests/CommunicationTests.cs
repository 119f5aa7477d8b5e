/*
 * Tests check how Communication reads a DeviceRegistry.xml from a package folder and creates the
 * online data source when communication is enabled. xUnit builds a new instance for each test, so
 * each test gets its own temporary folder, created in the constructor and deleted with its
 * contents in Dispose. CreateCommunication writes a small registry, and the failure tests each
 * change one input: the data source name, the type, or the channel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using TZIDC_HART_PrintUIP;
using uFdiUIP.Core;
using uFdiUIP.Core.Communication;
using uFdiUIP.Core.DataAccess;
using uFdiUIP.Core.Log;
using uFdiUIP.Core.Util;
using uFdiUIP.DataTypes;
using Xunit;

namespace TZIDC.Tests
{
    public class CommunicationTests : IDisposable
    {
        private readonly string _PackagePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public CommunicationTests()
        {
            Directory.CreateDirectory(_PackagePath);
        }

        public void Dispose()
        {
            Directory.Delete(_PackagePath, true);
        }

        [Fact]
        public void EnableCommunication_CreatesAndInitializesTheOnlineDataSource()
        {
            Communication communication = CreateCommunication("Online", typeof(RecordingDataSource).AssemblyQualifiedName);

            Assert.True(communication.EnableCommunication(new Channel()));

            RecordingDataSource dataSource = Assert.IsType<RecordingDataSource>(communication.OnlineDataSource);
            Assert.Equal(3, dataSource.ProtocolConfiguration.PollingAddress);
        }

        /// <summary>
        /// Copies the registry built with the tests from the output directory, so this test checks
        /// that the shipped file names a data source type that loads.
        /// </summary>
        [Fact]
        public void EnableCommunication_CreatesTheDataSourceThatTheShippedRegistryNames()
        {
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DeviceRegistry.xml"), Path.Combine(_PackagePath, "DeviceRegistry.xml"));
            Communication communication = new Communication();
            communication.Initialize(new AssemblyPackageInformation { Path = _PackagePath }, PrintUip.DeviceTypeName, new TraceLogger(), new TypeLoader());

            Assert.True(communication.EnableCommunication(new Channel()));
            Assert.NotNull(communication.OnlineDataSource);
        }

        [Fact]
        public void EnableCommunication_FailsWithoutChannel()
        {
            Assert.False(CreateCommunication("Online", typeof(RecordingDataSource).AssemblyQualifiedName).EnableCommunication(null));
        }

        [Fact]
        public void EnableCommunication_FailsWithoutOnlineDataSource()
        {
            Assert.False(CreateCommunication("Offline", typeof(RecordingDataSource).AssemblyQualifiedName).EnableCommunication(new Channel()));
        }

        [Fact]
        public void EnableCommunication_FailsWhenTheTypeDoesNotLoad()
        {
            // The name is not the assembly-qualified name of any loadable type, so enabling must
            // return false instead of throwing.
            Assert.False(CreateCommunication("Online", "No.Such.DataSource").EnableCommunication(new Channel()));
        }

        private Communication CreateCommunication(string dataSourceName, string dataSourceType)
        {
            // The Other entry comes first and has no data sources. The polling address test
            // therefore passes only if Communication picks the entry named by
            // PrintUip.DeviceTypeName rather than the first entry. Its ProtocolConfiguration sets
            // PollingAddress to 3, the value that test expects.
            File.WriteAllText(Path.Combine(_PackagePath, "DeviceRegistry.xml"),
                "<DeviceTypes><DeviceType Name=\"Other\" /><DeviceType Name=\"TZIDC\"><DataSources>" +
                "<DataSource Name=\"" + dataSourceName + "\" Type=\"" + dataSourceType + "\" /></DataSources>" +
                "<PacakgeInfo><ProtocolConfiguration PollingAddress=\"3\" /></PacakgeInfo></DeviceType></DeviceTypes>");
            Communication communication = new Communication();
            communication.Initialize(new AssemblyPackageInformation { Path = _PackagePath }, PrintUip.DeviceTypeName, new TraceLogger(), new TypeLoader());
            return communication;
        }

        /// <summary>
        /// Returns null for every parameter; these tests need only a non-null channel.
        /// </summary>
        private class Channel : IOnlineCommunicationChannel
        {
            public string ReadValue(int pollingAddress, string parameterName)
            {
                return null;
            }
        }

        /// <summary>
        /// Public so it can be found by its assembly-qualified name. It takes the same constructor
        /// parameters as HartDataSource. It keeps the configuration passed to Initialize so a test
        /// can check it.
        /// </summary>
        public class RecordingDataSource : IDataSource
        {
            public RecordingDataSource(IOnlineCommunicationChannel channel, DPIContainer dpiContainer, ILogger log)
            {
            }

            public ProtocolConfiguration ProtocolConfiguration { get; private set; }

            public void Initialize(ProtocolConfiguration protocolConfiguration)
            {
                ProtocolConfiguration = protocolConfiguration;
            }

            public List<ReadResult> Read(IEnumerable<string> parameterNames)
            {
                return new List<ReadResult>();
            }
        }
    }
}
