namespace SnagitCommonDotNet.Outputs.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using SnagitCommonDotNet.Utilities;

    /// <summary>
    /// Parses the output manifest xml file.
    /// </summary>
    internal class OutputManifestParser
    {
        private readonly XmlDocument _xmlDocument = new XmlDocument();

        /// <summary>
        /// Constructor to load a manifest from a string.
        /// </summary>
        /// <param name="manifestXml">String of xml.</param>
        public OutputManifestParser(string manifestXml)
        {
            // The hardening must be applied before LoadXml so that it affects parsing. LoadXml
            // throws XmlException on bad input, and the caller catches that.
            PreventXXEUtils.PreventXXE(this._xmlDocument);
            this._xmlDocument.LoadXml(manifestXml);
        }

        /// <summary>
        /// Returns OutputManifestEntries contained in the xml content.
        /// </summary>
        /// <returns>IEnumerable of OutputManifestEntries.</returns>
        public IEnumerable<OutputManifestEntry> GetManifestEntries()
        {
            var entries = new List<OutputManifestEntry>();

            // Each child of the document's root element is treated as one plugin entry.
            foreach (XmlNode node in this._xmlDocument.DocumentElement.ChildNodes)
            {
                // A missing id attribute, a missing element, or a version that Version.Parse
                // rejects (it needs two to four numeric parts, for example "2.1") throws. That
                // entry is then dropped silently and the other entries are still returned.
                try
                {
                    IEnumerable<XmlNode> properties = node.ChildNodes.OfType<XmlNode>();

                    var outputManifestEntry = new OutputManifestEntry
                    {
                        Id = node.Attributes["id"].InnerText,
                        Version = Version.Parse(properties.FirstOrDefault(x => x.Name == "version").InnerText),
                        ArchitectureVersion = Version.Parse(properties.FirstOrDefault(x => x.Name == "architectureVersion").InnerText),
                        PackageUrl = properties.FirstOrDefault(x => x.Name == "packageUrl").InnerText,
                    };

                    entries.Add(outputManifestEntry);
                }
                catch
                {
                }
            }

            return entries;
        }
    }
}
