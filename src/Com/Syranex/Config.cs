/*
 * Defines the common shape of a settings store: a file name, an encoding name and a buffer, with
 * abstract load, save, read and write operations addressed by section and key. The static factory
 * chooses a concrete store by adapter name and passes both options to its constructor.
 */
using System;
using System.Collections.Generic;

namespace Com.Syranex
{
    /// <summary>
    /// 設定読み書きの基底クラス
    /// </summary>
    abstract class Config
    {
        protected string filename;
        protected string encoding;
        /// <summary>
        /// ConfigXml keeps one inner dictionary of key to value per section name here.
        /// </summary>
        protected Dictionary<string, object> buf;

        public string Filename
        {
            get { return filename; }
        }

        public string Encoding
        {
            get { return encoding; }
        }

        public abstract void Load();
        public abstract void Save();
        public abstract void Save(string filename);
        public abstract string ReadString(string section, string key, string def);
        public abstract void WriteString(string section, string key, string value);

        /// <summary>
        /// アダプタ名から設定クラスを生成する
        /// </summary>
        /// <param name="adapter">"ini" または "xml"</param>
        /// <param name="opts">"filename" と "encoding"</param>
        /// <returns></returns>
        public static Config factory(string adapter, Dictionary<string, object> opts)
        {
            // Both entries must be present, because the dictionary indexer throws on a missing
            // key, and each must be a string, or the cast fails.
            string filename = (string)opts["filename"];
            string encoding = (string)opts["encoding"];
            switch (adapter)
            {
                case "ini":
                    return new ConfigIni(filename, encoding);
                case "xml":
                    return new ConfigXml(filename, encoding);
                default:
                    // The switch compares names case-sensitively, so "INI" or an unknown name such
                    // as "json" ends up here.
                    throw new ArgumentException("Unknown config adapter: " + adapter, "adapter");
            }
        }
    }
}
