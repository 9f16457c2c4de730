/*
 * Reads the port number and the message encoding name used to reach MLWatch from a fixed XML file
 * under the common application data folder. The file is read once, in the constructor, and the
 * values are read-only after that.
 */
using System;
using System.IO;
using System.Globalization;
using System.Xml;

namespace TELRIVIA.MLV6.MLWebAPI
{
    public class MLWatchSettings
    {
        private int _port;
        private string _encode;

        public int Port
        {
            get { return _port; }
        }

        public string Encode
        {
            get { return _encode; }
        }

        public MLWatchSettings()
        {
            var path = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                @"TELRIVIA\MLV6\MLWatchSettings.xml"
            );

            Load(path);
        }

        private void Load(string path)
        {
            string prefix = "mlws";

            string portPath = string.Format("//{0}:NetworkWatchSettings/{1}:PortNumber", prefix, prefix);
            string encodePath = string.Format("//{0}:NetworkWatchSettings/{1}:MessageEncodingName", prefix, prefix);

            try
            {
                var xmlDocument = new XmlDocument();
                xmlDocument.Load(path);

                var nsmgr = new XmlNamespaceManager(xmlDocument.NameTable);
                // Binding the prefix to the root element's namespace URI lets the XPath queries
                // match elements in that namespace, whatever its URI is.
                nsmgr.AddNamespace(prefix, xmlDocument.DocumentElement.NamespaceURI);

                var portElement = xmlDocument.SelectSingleNode(portPath, nsmgr);
                _port = int.Parse(portElement.InnerText, CultureInfo.InvariantCulture);

                var encodeElement = xmlDocument.SelectSingleNode(encodePath, nsmgr);
                _encode = encodeElement.InnerText;
            }
            catch
            {
                // Any failure resets both values: a missing file, a missing element (null node) or
                // a non-numeric port. So a valid port with a missing encoding still falls back to
                // 1024 and utf-8.
                _port = 1024;
                _encode = "utf-8";
            }
        }
    }
}
