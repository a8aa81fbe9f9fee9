/*
 * Maps the LCID and Name attributes; an LCID that is not an integer makes deserialization fail.
 */
using System.Xml.Serialization;

namespace TunesCare.Manager
{
    public class LanguageConfig
    {
        [XmlAttribute("LCID")]
        public int LCID { get; set; }

        [XmlAttribute("Name")]
        public string Name { get; set; }
    }
}
