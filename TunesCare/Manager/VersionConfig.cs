/*
 * Holds Version as raw text and ProductID, which must parse as an int, from child elements.
 */
using System.Xml.Serialization;

namespace TunesCare.Manager
{
    public class VersionConfig
    {
        [XmlElement("Version")]
        public string Version { get; set; }

        [XmlElement("ProductID")]
        public int ProductID { get; set; }
    }
}
