/*
 * Reads the listening port and message encoding from an XML settings file at a fixed path under
 * the common application data folder, and falls back to fixed defaults when the file or either
 * value cannot be read. The constructor does the load, so each new instance rereads the file.
 */
namespace TELRIVIA.MLV5.MLWebAPI
{
    using System;
    using System.Globalization;
    using System.IO;
    using System.Xml;

    public class MLWatchSettings
    {
        private int _port;
        private string _encode;

        public int Port { get { return _port; } }

        public string Encode { get { return _encode; } }

        public MLWatchSettings()
        {
            string commonAppData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            string path = Path.Combine(commonAppData, @"TELRIVIA\MLV5\MLWatchSettings.xml");
            this.Load(path);
        }

        private void Load(string path)
        {
            const string Prefix = "mlws";
            string portPath = string.Format("//{0}:NetworkWatchSettings/{1}:PortNumber",
                                    Prefix, Prefix);
            string encodePath = string.Format("//{0}:NetworkWatchSettings/{1}:MessageEncodingName",
                                    Prefix, Prefix);
            try
            {
                XmlDocument document = new XmlDocument();
                // With no resolver, the load does not fetch external DTDs or entities that the
                // file references.
                document.XmlResolver = null;
                document.Load(path);
                XmlNamespaceManager namespaceManager = new XmlNamespaceManager(document.NameTable);
                // The prefix is bound to whatever namespace the root element uses, so the XPath
                // queries match elements in that namespace, including a default one.
                namespaceManager.AddNamespace(Prefix, document.DocumentElement.NamespaceURI);

                XmlNode portNode = document.SelectSingleNode(portPath, namespaceManager);
                _port = int.Parse(portNode.InnerText, CultureInfo.InvariantCulture);

                XmlNode encodeNode = document.SelectSingleNode(encodePath, namespaceManager);
                _encode = encodeNode.InnerText;
            }
            catch
            {
                // Any failure, such as a missing file, a missing node or a non-numeric port,
                // resets both values, even one that was already parsed.
                _port = 1024;
                _encode = "utf-8";
            }
        }
    }
}
