/*
 * Holds the same section-and-key settings as ConfigIni but stores them as XML: a config root,
 * section elements and key elements, each named by a name attribute with the value as text. Load
 * rebuilds the shared buffer through the inherited WriteString, so reads and writes behave as they
 * do for INI files. Save walks the buffer back into a new document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace Com.Syranex
{
    /// <summary>
    /// xml設定読み込み
    /// 節とキーは ConfigIni と同じで，ファイルは
    /// &lt;config&gt;&lt;section name="s"&gt;&lt;key name="k"&gt;v&lt;/key&gt;&lt;/section&gt;&lt;/config&gt; の形
    /// </summary>
    class ConfigXml : ConfigIni
    {
        public ConfigXml(string filename, string encoding) : base(filename, encoding) {}

        public override void Load()
        {
            // A missing file leaves the buffer empty, as in ConfigIni.
            buf = new Dictionary<string, object>();
            if (!File.Exists(Filename)) return;

            XmlDocument doc = new XmlDocument();
            // Keeping whitespace means a value made only of spaces is not discarded as
            // insignificant whitespace when the file is read.
            doc.PreserveWhitespace = true;
            using (StreamReader f = new StreamReader(Filename, System.Text.Encoding.GetEncoding(Encoding)))
            {
                doc.Load(f);
            }
            // Only section elements directly under the root, and key elements directly under each
            // section, are read; any other element is ignored.
            foreach (XmlElement section in doc.DocumentElement.SelectNodes("section"))
            {
                foreach (XmlElement key in section.SelectNodes("key"))
                {
                    // GetAttribute returns an empty string when the attribute is missing, so such
                    // a section or key is stored under the empty name.
                    WriteString(section.GetAttribute("name"), key.GetAttribute("name"), key.InnerText);
                }
            }
        }

        /// <summary>
        /// Each save builds a fresh document from the buffer, so anything else the loaded file
        /// held, such as comments or extra elements, is not written back.
        /// </summary>
        public override void Save(string filename)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = (XmlElement)doc.AppendChild(doc.CreateElement("config"));
            foreach (string section in buf.Keys)
            {
                XmlElement s = (XmlElement)root.AppendChild(doc.CreateElement("section"));
                // SetAttribute escapes characters such as <, so a section named a<b survives the
                // round trip.
                s.SetAttribute("name", section);
                foreach (KeyValuePair<string, object> pair in (Dictionary<string, object>)buf[section])
                {
                    XmlElement k = (XmlElement)s.AppendChild(doc.CreateElement("key"));
                    k.SetAttribute("name", pair.Key);
                    // Values are written through Convert.ToString, so a value that is not a string
                    // comes back as text after the next Load.
                    k.InnerText = Convert.ToString(pair.Value);
                }
            }

            // The per-user data folder does not exist until the first save.
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
            // The existing file is overwritten, not appended to, and the text is encoded with the
            // store's own encoding name.
            using (StreamWriter f = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding(Encoding)))
            {
                doc.Save(f);
            }
        }
    }
}
