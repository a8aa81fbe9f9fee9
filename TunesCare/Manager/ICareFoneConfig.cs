/*
 * Holds three URL strings read from child elements of ICareFoneInfo; a missing element leaves its
 * property null.
 */
using System.Xml.Serialization;

namespace TunesCare.Manager
{
    public class ICareFoneConfig
    {
        [XmlElement("DownloadUrl")]
        public string DownloadUrl { get; set; }

        [XmlElement("FreeTrialUrl")]
        public string FreeTrialUrl { get; set; }

        [XmlElement("CleanerUrl")]
        public string CleanerUrl { get; set; }
    }
}
