using System.Collections.Generic;
using System.Xml.Serialization;

namespace TZIDC_HART_PrintUIP.Resources.UAMs
{
    /// <summary>
    /// The report layout shipped with the UIP (PrintLayout.xml): the groups and their parameters,
    /// the parameter definitions, the enumeration and bit tables, the device's response texts and
    /// the named conditions that a group may depend on.
    /// </summary>
    [XmlRoot("PrintLayout")]
    public class PrintLayout
    {
        public UamItemCollection ItemCollection { get; set; }

        [XmlArrayItem("Variable")]
        public List<VariableDefinition> Variables { get; set; }

        [XmlArrayItem("Enum")]
        public List<EnumerationTable<EnumerationItem>> Enumerations { get; set; }

        [XmlArrayItem("BitEnum")]
        public List<EnumerationTable<BitEnumerationItem>> BitEnumerations { get; set; }

        [XmlArrayItem("Response")]
        public List<ResponseText> Responses { get; set; }

        [XmlArrayItem("Condition")]
        public List<ConditionValue> Conditions { get; set; }
    }

    /// <summary>
    /// The groups of the report.
    /// </summary>
    public class UamItemCollection
    {
        public GroupItems GroupItems { get; set; }
    }

    public class GroupItems
    {
        [XmlElement("Group")]
        public List<Group> Group { get; set; }
    }

    /// <summary>
    /// A group of the report. Its header gives the menu levels, separated by ">"; a group with a
    /// condition is left out of the report when the condition is false.
    /// </summary>
    public class Group
    {
        [XmlAttribute]
        public string Header { get; set; }

        [XmlAttribute]
        public string Condition { get; set; }

        public Items Items { get; set; }
    }

    public class Items
    {
        [XmlElement("Param")]
        public List<Param> Params { get; set; }
    }

    /// <summary>
    /// A parameter of a group: its name, the parameter that holds its unit, and "false" in Visible
    /// to read it without printing it.
    /// </summary>
    public class Param
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        [XmlAttribute]
        public string Visible { get; set; }
    }

    /// <summary>
    /// The definition of a parameter and the text of its last value.
    /// </summary>
    public class VariableDefinition
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Label { get; set; }

        [XmlAttribute]
        public string Unit { get; set; }

        /// <summary>
        /// The name of the parameter's enumeration ("..._enum") or bit table ("..._bit").
        /// </summary>
        [XmlAttribute]
        public string Enum { get; set; }

        /// <summary>
        /// A display format such as ".3f".
        /// </summary>
        [XmlAttribute]
        public string DisplayFormat { get; set; }

        [XmlIgnore]
        public string Value { get; set; }
    }

    /// <summary>
    /// An enumeration or bit table: its name and its items.
    /// </summary>
    public class EnumerationTable<TItem>
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlElement("Item")]
        public List<TItem> Items { get; set; }
    }

    public class EnumerationItem
    {
        [XmlAttribute]
        public int Value { get; set; }

        [XmlAttribute]
        public string Label { get; set; }
    }

    /// <summary>
    /// An item of a bit table, whose value is the mask of its bits.
    /// </summary>
    public class BitEnumerationItem : EnumerationItem
    {
    }

    /// <summary>
    /// The text of a device response, by its symbolic id.
    /// </summary>
    public class ResponseText
    {
        [XmlAttribute]
        public string Id { get; set; }

        [XmlText]
        public string Text { get; set; }
    }

    public class ConditionValue
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public bool Value { get; set; }
    }
}
