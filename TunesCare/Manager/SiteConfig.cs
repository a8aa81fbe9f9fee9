/*
 * Describes one site entry: SiteID and SiteName come from attributes, LanguageInfo from a child
 * element, and each URL string from a child element of the same name. SiteID must parse as an int,
 * and each absent child leaves its property null, so an entry can carry only some of its links.
 * Element names match case-sensitively, so the iCareFoneUrl elements must begin with a lower-case
 * i.
 */
using System.Xml.Serialization;

namespace TunesCare.Manager
{
    public class SiteConfig
    {
        [XmlAttribute("SiteID")]
        public int SiteID { get; set; }

        [XmlAttribute("SiteName")]
        public string SiteName { get; set; }

        [XmlElement("LanguageInfo")]
        public LanguageConfig LanguageInfo { get; set; }

        [XmlElement("HomeURL")]
        public string HomeURL { get; set; }

        [XmlElement("HelpURL")]
        public string HelpURL { get; set; }

        [XmlElement("SupportURL")]
        public string SupportURL { get; set; }

        [XmlElement("ProductURL")]
        public string ProductURL { get; set; }

        [XmlElement("FaceBookURL")]
        public string FaceBookURL { get; set; }

        [XmlElement("DownloadURL")]
        public string DownloadURL { get; set; }

        [XmlElement("PurchaseURL")]
        public string PurchaseURL { get; set; }

        [XmlElement("RegisterURL")]
        public string RegisterURL { get; set; }

        [XmlElement("iCareFoneUrl")]
        public string iCareFoneUrl { get; set; }

        [XmlElement("iCareFoneCleanerUrl")]
        public string iCareFoneCleanerUrl { get; set; }

        [XmlElement("ContactusURL")]
        public string ContactusURL { get; set; }
    }
}
