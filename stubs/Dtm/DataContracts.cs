// Stand-ins for the FDI DTM data contracts (uFdiDtm.DataContracts*, uFdiDtm.Common.Utility): the
// package instance information that the DTM hands to its user interface as data contract XML.
namespace uFdiDtm.DataContracts
{
    using System.Runtime.Serialization;
    using uFdiDtm.DataContracts.PackageInstanceManagement;

    /// <summary>
    /// Licence of a package instance. A missing value reads as Trial.
    /// </summary>
    [DataContract]
    public enum LicenseType
    {
        [EnumMember] Trial,
        [EnumMember] FullPurchased
    }

    /// <summary>
    /// Which parameter set an edit context works on.
    /// </summary>
    public enum EditContextReference
    {
        OnlineParameters,
        OfflineParameters
    }

    /// <summary>
    /// The package of a device instance: its catalog entry and the instance.
    /// </summary>
    [DataContract(Namespace = "")]
    public class PackageInfo
    {
        [DataMember(Order = 0)]
        public CatalogItem CatalogItem { get; set; }

        [DataMember(Order = 1)]
        public InstanceInfo InstanceInfo { get; set; }
    }
}

namespace uFdiDtm.DataContracts.PackageInstanceManagement
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The catalog entry of a package.
    /// </summary>
    [DataContract(Namespace = "")]
    public class CatalogItem
    {
        [DataMember(Order = 0)]
        public string PackageId { get; set; }

        [DataMember(Order = 1)]
        public string DeviceName { get; set; }

        [DataMember(Order = 2)]
        public string ManufacturerName { get; set; }

        [DataMember(Order = 3)]
        public string Version { get; set; }

        /// <summary>
        /// The device name that the catalog gives for the package.
        /// </summary>
        public string GetDeviceName()
        {
            return DeviceName ?? string.Empty;
        }
    }

    /// <summary>
    /// One device instance of a package and its licence.
    /// </summary>
    [DataContract(Namespace = "")]
    public class InstanceInfo
    {
        [DataMember(Order = 0)]
        public string InstanceId { get; set; }

        [DataMember(Order = 1)]
        public uFdiDtm.DataContracts.LicenseType LicenseType { get; set; }
    }
}

namespace uFdiDtm.Common.Utility
{
    using System.IO;
    using System.Runtime.Serialization;
    using System.Xml;

    /// <summary>
    /// Reads data contract XML into an object.
    /// </summary>
    public static class DataContractSerializer<T> where T : class
    {
        /// <summary>
        /// Deserializes the XML; null when it is not a valid <typeparamref name="T"/>.
        /// </summary>
        public static T Deserialize(string xml)
        {
            try
            {
                using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
                {
                    return new System.Runtime.Serialization.DataContractSerializer(typeof(T)).ReadObject(reader) as T;
                }
            }
            catch (SerializationException)
            {
                return null;
            }
            catch (XmlException)
            {
                return null;
            }
        }
    }
}
