// Stand-in for the historian access layer's configuration types: published attributes and
// folders read from historian.xml, and the configuration store's exceptions.
namespace Citect.Historian.HistorianAccessLayer.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml.Linq;

    public enum DataFormat
    {
        HistorianData,
        HistorianAlarm
    }

    public enum DataSourceType
    {
        Historian,
        Citect
    }

    /// <summary>
    /// A published attribute: one attribute element of historian.xml.
    /// </summary>
    public class Attribute
    {
        private readonly XElement _element;

        internal Attribute(XElement element)
        {
            _element = element;
        }

        public string Name { get { return (string)_element.Attribute("name"); } }

        public string Description { get { return (string)_element.Attribute("description"); } }

        public DataFormat DataFormat { get { return (DataFormat)Enum.Parse(typeof(DataFormat), (string)_element.Attribute("format")); } }

        public string DataSource { get { return (string)_element.Attribute("dataSource"); } }

        public DataSourceType DataSourceType { get { return (DataSourceType)Enum.Parse(typeof(DataSourceType), (string)_element.Attribute("sourceType")); } }

        public int SourceDataSourceID { get { return (int)DataSourceType; } }

        public int DataTypeId { get { return (int)_element.Attribute("dataTypeId"); } }

        /// <summary>
        /// The tag whose samples belong to this attribute.
        /// </summary>
        public string Source { get { return (string)_element.Attribute("source"); } }

        public string TagItem { get { return (string)_element.Attribute("tagItem"); } }

        public string EquipmentPath { get { return (string)_element.Attribute("equipmentPath"); } }

        /// <summary>
        /// Folder and attribute names from the root, without the root's own name.
        /// </summary>
        public string FullPath
        {
            get { return String.Join("/", _element.AncestorsAndSelf().Reverse().Skip(2).Select(e => (string)e.Attribute("name"))); }
        }

        public Dictionary<string, string> RetrieveProperties()
        {
            return _element.Elements("properties").Attributes().ToDictionary(a => a.Name.LocalName, a => a.Value);
        }
    }

    public class AttributeFolder
    {
        public string Name { get; set; }

        public string Description { get; set; }

        public Attribute[] Attributes { get; set; }

        public AttributeFolder[] AttributeFolders { get; set; }
    }

    public class ConfigurationStoreException : Exception
    {
        public ConfigurationStoreException(string message)
            : base(message)
        {
        }
    }

    public class ConfigurationStoreElementNotFoundException : ConfigurationStoreException
    {
        public ConfigurationStoreElementNotFoundException()
            : base("The element was not found in the configuration store.")
        {
        }

        public ConfigurationStoreElementNotFoundException(string message)
            : base(message)
        {
        }
    }

    public class ConfigurationStorePermissionDeniedException : ConfigurationStoreException
    {
        public ConfigurationStorePermissionDeniedException(string message)
            : base(message)
        {
        }
    }
}
