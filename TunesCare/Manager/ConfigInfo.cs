/*
 * Maps the root element Config for XmlSerializer: seven SiteConfig elements, one for each language
 * suffix, plus one VersionConfig and one ICareFoneConfig element. An element missing from the XML
 * leaves its member null. ICareFoneInfo is a public field, not a property, and is serialized the
 * same way.
 */
using System.Xml.Serialization;

namespace TunesCare.Manager
{
    [XmlRoot("Config")]
    public class ConfigInfo
    {
        [XmlElement("SiteInfoDE")]
        public SiteConfig SiteInfoDE { get; set; }

        [XmlElement("SiteInfoEN")]
        public SiteConfig SiteInfoEN { get; set; }

        [XmlElement("SiteInfoES")]
        public SiteConfig SiteInfoES { get; set; }

        [XmlElement("SiteInfoFR")]
        public SiteConfig SiteInfoFR { get; set; }

        [XmlElement("SiteInfoJP")]
        public SiteConfig SiteInfoJP { get; set; }

        [XmlElement("SiteInfoRU")]
        public SiteConfig SiteInfoRU { get; set; }

        [XmlElement("SiteInfoCN")]
        public SiteConfig SiteInfoCN { get; set; }

        [XmlElement("VersionInfo")]
        public VersionConfig VersionInfo { get; set; }

        [XmlElement("ICareFoneInfo")]
        public ICareFoneConfig ICareFoneInfo;
    }
}
