// Stand-ins for the DTM base framework (uDTM*, uDTMBase*): the logger interface, the DTM UI
// connector, the DTM state types and the DTM information that the engineering frame hands to a DTM.
namespace uDTM.Common
{
    using System;
    using System.Diagnostics;

    /// <summary>
    /// The DTM framework's logger.
    /// </summary>
    public interface ILogger
    {
        void Info(string message);
        void Error(string message);
        void Exception(string message, Exception exception);
    }

    /// <summary>
    /// Host stand-in: a logger that writes to the trace listeners.
    /// </summary>
    public class TraceLogger : ILogger
    {
        public void Info(string message) { Trace.WriteLine("INFO  " + message); }
        public void Error(string message) { Trace.WriteLine("ERROR " + message); }
        public void Exception(string message, Exception exception) { Trace.WriteLine("ERROR " + message + Environment.NewLine + exception); }
    }
}

namespace uDTM.Core2
{
    /// <summary>
    /// The connection from a DTM user interface to its DTM.
    /// </summary>
    public interface IUDtmUIConnector2
    {
        /// <summary>
        /// The package instance information, as data contract XML.
        /// </summary>
        string GetPackageInstanceInfo();
    }

    /// <summary>
    /// Host stand-in: answers with the package instance information that it was given.
    /// </summary>
    public class UDtmUIConnector : IUDtmUIConnector2
    {
        private readonly string _PackageInstanceInfo;

        public UDtmUIConnector(string packageInstanceInfo) { _PackageInstanceInfo = packageInstanceInfo; }

        public string GetPackageInstanceInfo() { return _PackageInstanceInfo; }
    }
}

namespace uDTM.DataTypes
{
    /// <summary>
    /// States of the DTM state machine.
    /// </summary>
    public enum DTMState
    {
        DTM_OPEN,
        DTM_ENTREPRISE,
        DTM_PROJECT,
        DTM_NON_SPECIFIC,
        DTM_SUBNETWORK,
        DTM_CHANNEL,
        DTM_DATASET,
        DTM_AUTHENTICATED,
        DTM_CONNECTED,
        DTM_DISCONNECTING
    }

    /// <summary>
    /// States of the DTM's instance data set.
    /// </summary>
    public static class DtmDataState
    {
        public const string AllDataLoaded = "allDataLoaded";
    }
}

namespace uDTMBase.Common
{
    using System;
    using uDTM.DataTypes;

    /// <summary>
    /// What the frame tells a DTM about itself, its user and its state.
    /// </summary>
    public class DtmInfo
    {
        public int LanguageID { get; set; }
        public string AppDataPath { get; set; }
        public string VendorName { get; set; }
        public DateTime Date { get; set; }
        public string Name { get; set; }
        public string Descriptor { get; set; }
        public UserInfo UserInfo { get; set; }
        public DTMState StateMachine { get; set; }
        public string DtmDataState { get; set; }
    }

    /// <summary>
    /// The frame's user.
    /// </summary>
    public class UserInfo
    {
        public FDTUserInformation FDTUserInformation { get; set; }
    }

    /// <summary>
    /// The FDT user information: the user level is one of observer, operator, maintenance,
    /// planningEngineer and Administrator.
    /// </summary>
    public class FDTUserInformation
    {
        public string UserLevel { get; set; }
    }
}
