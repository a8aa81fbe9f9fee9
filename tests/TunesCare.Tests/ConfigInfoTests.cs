/*
 * Checks how XmlSerializer maps a config document onto ConfigInfo. Elements and attributes fill
 * the site, version and download data, absent ones stay null, and a malformed number fails the
 * whole read.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using TunesCare.Manager;
using Xunit;

namespace TunesCare.Tests
{
    public class ConfigInfoTests
    {
        private static ConfigInfo Read(string xml)
        {
            return (ConfigInfo)new XmlSerializer(typeof(ConfigInfo)).Deserialize(new StringReader(xml));
        }

        [Fact]
        public void DocumentFillsSitesVersionAndCompanionLinks()
        {
            var config = Read(@"<Config>
  <SiteInfoEN SiteID=""1"" SiteName=""English"">
    <LanguageInfo LCID=""1033"" Name=""en"" />
    <HomeURL>https://example.com/</HomeURL>
    <PurchaseURL>https://example.com/buy</PurchaseURL>
  </SiteInfoEN>
  <VersionInfo><Version>1.2.0</Version><ProductID>7</ProductID></VersionInfo>
  <ICareFoneInfo><DownloadUrl>https://example.com/get</DownloadUrl></ICareFoneInfo>
</Config>");

            Assert.Equal(1, config.SiteInfoEN.SiteID);
            Assert.Equal(1033, config.SiteInfoEN.LanguageInfo.LCID);
            Assert.Equal("https://example.com/buy", config.SiteInfoEN.PurchaseURL);
            // HelpURL and SiteInfoDE are missing from the document, so the serializer leaves them
            // null rather than empty.
            Assert.Null(config.SiteInfoEN.HelpURL);
            Assert.Null(config.SiteInfoDE);
            Assert.Equal("1.2.0", config.VersionInfo.Version);
            Assert.Equal(7, config.VersionInfo.ProductID);
            Assert.Equal("https://example.com/get", config.ICareFoneInfo.DownloadUrl);
        }

        [Fact]
        public void NonIntegerLcidThrows()
        {
            // The serializer wraps the error from parsing "en-US" as a number in an
            // InvalidOperationException, so that is the type expected.
            Assert.Throws<InvalidOperationException>(() =>
                Read(@"<Config><SiteInfoEN SiteID=""1""><LanguageInfo LCID=""en-US"" /></SiteInfoEN></Config>"));
        }
    }
}
