/*
 * Reads an INI-style text file into a two-level dictionary that maps section name to key to string
 * value, and writes that dictionary back out. Load parses line by line: comment text is stripped,
 * a bracketed line switches the current section, and a key=value line is stored under that
 * section. Lines before any header go to the "default" section. ReadString and WriteString work
 * only on the in-memory buffer, so edits reach disk only through Save. Save rewrites the whole
 * file and drops any comments or unrecognized lines the original had.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Com.Syranex
{
    /// <summary>
    /// ini設定読み込み
    /// </summary>
    class ConfigIni : Config
    {
        private const string DEF_SECTION = "default";

        /// <summary>
        /// Load runs inside the constructor, so filename and encoding must be assigned before it. A
        /// missing file leaves an empty buffer rather than failing.
        /// </summary>
        public ConfigIni(string filename, string encoding) : base()
        {
            this.encoding = encoding;
            this.filename = filename;
            buf = new Dictionary<string, object>();
            Load();
        }
        /// <summary>
        /// Without an explicit encoding the file is read as Shift_JIS, whereas Common.GetConfig
        /// defaults to UTF-8.
        /// </summary>
        public ConfigIni(string filename) : this(filename, "Shift_JIS") {}

        public override void Load()
        {
            // The buffer is replaced, not merged, so calling Load again discards unsaved
            // WriteString changes.
            buf = new Dictionary<string, object>();
            List<string> lines = new List<string>();
            if (File.Exists(Filename))
            {
                StreamReader f = new StreamReader(Filename, System.Text.Encoding.GetEncoding(Encoding));
                try
                {
                    string line = string.Empty;
                    while ((line = f.ReadLine()) != null)
                    {
                        lines.Add(line);
                    }
                }
                finally
                {
                    f.Close();
                }
            }
            string section = DEF_SECTION;
            foreach (string line in lines)
            {
                string l = RemoveComment(line);
                // Lines that are blank, or become blank once the comment is removed, are skipped.
                if (l == string.Empty || l.Substring(0, 1) == ";") continue;

                string s;
                if (GetSection(l, out s))
                {
                    section = s;
                }
                else
                {
                    string key, value;
                    if (GetKeyValue(l, out key, out value))
                    {
                        // A repeated section header reuses the existing dictionary, so its keys
                        // merge. A repeated key keeps the last value read.
                        if (!buf.ContainsKey(section))
                        {
                            buf[section] = new Dictionary<string, object>();
                        }
                        else if (!(buf[section] is Dictionary<string, object>))
                        {
                            buf[section] = new Dictionary<string, object>();
                        }
                        (buf[section] as Dictionary<string, object>)[key] = value;
                    }
                }
            }
        }

        public override void Save()
        {
            Save(Filename);
        }

        public override void Save(string filename)
        {
            List<string> lines = new List<string>();
            // The default section is written first, since it has no header to find it by.
            foreach (string section in buf.Keys.OrderBy(s => string.Compare(s, DEF_SECTION, true) != 0))
            {
                // The comparison is case-insensitive, so a section named "Default" is also written
                // without a header and reloads under "default".
                if (string.Compare(section, DEF_SECTION, true) != 0)
                {
                    lines.Add("[" + section + "]");
                }
                // Entries that are not dictionaries get a header line but no keys and no trailing
                // blank line.
                if (buf[section] is Dictionary<string, object>)
                {
                    foreach (string key in (buf[section] as Dictionary<string, object>).Keys)
                    {
                        // Values are written raw with no escaping. A value containing ';' survives
                        // a reload because comment stripping does not apply after an '='.
                        lines.Add(key + "=" + Convert.ToString((buf[section] as Dictionary<string, object>)[key]));
                    }
                    lines.Add(string.Empty);
                }
            }

            // With append false the file is overwritten. Lines end with CRLF on every platform.
            StreamWriter f = new StreamWriter(filename, false, System.Text.Encoding.GetEncoding(Encoding));
            try
            {
                foreach (string line in lines)
                {
                    f.Write(line + "\r\n");
                }
            }
            finally
            {
                f.Close();
            }
        }

        protected virtual string RemoveComment(string line)
        {
            string l = line.Trim();
            // The text before ';' may not contain '='. For example, "name ; note" becomes "name",
            // but "path=a;b" does not match and keeps ";b" as part of the value.
            string p = "^(?<line>[^\\=]*?)\\;(?<comment>.*?)$";

            Regex re = new Regex(p, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            Match m = re.Match(line);
            if (m.Success)
            {
                l = m.Groups["line"].Value.Trim();
            }
            return l;
        }

        protected virtual bool GetSection(string line, out string section)
        {
            section = string.Empty;
            // The pattern is applied to the trimmed line, so the brackets must be the first and
            // last characters. "[ main ]" yields the section " main " with its spaces kept.
            string p = "^\\[(?<section>.*?)\\]$";

            Regex re = new Regex(p, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            Match m = re.Match(line);
            if (m.Success)
            {
                section = m.Groups["section"].Value;
                return true;
            }
            return false;
        }

        protected virtual bool GetKeyValue(string line, out string key, out string value)
        {
            key = string.Empty;
            value = string.Empty;
            // The key ends at the first '=' and nothing is trimmed: "a = b" gives key "a " and
            // value " b". A line without '=' fails here and is ignored by Load.
            string p = "^(?<key>[^=]*?)=(?<value>.*?)$";

            Regex re = new Regex(p, RegexOptions.IgnoreCase | RegexOptions.Singleline);

            Match m = re.Match(line);
            if (m.Success)
            {
                key = m.Groups["key"].Value;
                value = m.Groups["value"].Value;
                return true;
            }
            return false;
        }

        public override string ReadString(string section, string key, string def)
        {
            // An empty section name addresses the headerless default section. Section and key
            // lookups are case-sensitive.
            if (section == string.Empty) section = DEF_SECTION;
            if (buf.ContainsKey(section) && buf[section] is Dictionary<string, object> && (buf[section] as Dictionary<string, object>).ContainsKey(key))
            {
                // A missing section, a non-dictionary section or a missing key all return def.
                return Convert.ToString((buf[section] as Dictionary<string, object>)[key]);
            }
            else
            {
                return def;
            }
        }

        public override void WriteString(string section, string key, string value)
        {
            // The section is created on demand. The change stays in memory until Save is called.
            if (section == string.Empty) section = DEF_SECTION;
            if (!buf.ContainsKey(section))
            {
                buf[section] = new Dictionary<string, object>();
            }
            else if (!(buf[section] is Dictionary<string, object>))
            {
                buf[section] = new Dictionary<string, object>();
            }
            (buf[section] as Dictionary<string, object>)[key] = value;
        }
    }
}
