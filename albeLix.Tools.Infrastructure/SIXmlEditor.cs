using System.IO;
using System.Xml;

namespace albeLix.Tools.Infrastructure
{
    /// <summary>
    /// 配置XML读写：根节点configuration下的 section/key 节点
    /// </summary>
    public static class SIXmlEditor
    {
        /// <summary>
        /// One lock covers both reads and writes for every file, so a read in this process never
        /// sees a half-saved file.
        /// </summary>
        private static readonly object locker = new object();

        public static string GetXmlNode(string file, string section, string key, string defaultValue)
        {
            lock (locker)
            {
                // A missing file yields the default and is not created.
                if (!File.Exists(file))
                    return defaultValue;
                var doc = new XmlDocument();
                doc.Load(file);
                // section and key form an XPath under the root element, so each must be a valid
                // element name; the root's own name is not checked.
                var node = doc.DocumentElement.SelectSingleNode(section + "/" + key);
                return node == null ? defaultValue : node.InnerText;
            }
        }

        public static void SetXmlNode(string file, string section, string key, string value)
        {
            lock (locker)
            {
                var doc = new XmlDocument();
                if (File.Exists(file))
                    doc.Load(file);
                else
                    doc.AppendChild(doc.CreateElement("configuration"));
                // A missing section or key element is created, so setting a value never fails for
                // lack of a node.
                var sec = doc.DocumentElement.SelectSingleNode(section) ?? doc.DocumentElement.AppendChild(doc.CreateElement(section));
                var node = sec.SelectSingleNode(key) ?? sec.AppendChild(doc.CreateElement(key));
                node.InnerText = value;
                // Every set reloads and rewrites the whole file.
                doc.Save(file);
            }
        }
    }
}
