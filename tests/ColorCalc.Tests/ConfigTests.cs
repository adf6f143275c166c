/*
 * Checks the settings helpers from the caller's side: the data folders derived from assembly
 * facts, INI parsing and saving rules, a Shift_JIS round trip, and XML user settings. The
 * constructor gives each test its own temporary folder. Dispose removes that folder and any
 * user-folder file written under the random name, so runs do not share files.
 */
using System;
using System.IO;
using System.Text;
using Com.Syranex;
using Xunit;

namespace ColorCalc.Tests
{
    /// <summary>
    /// Settings as a caller of Com.Syranex reads and saves them. Files go to a temporary folder,
    /// or under the user data folder with a unique name that is deleted afterwards.
    /// </summary>
    public class ConfigTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps concurrent or repeated runs in separate folders.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        /// <summary>
        /// A random name for files under the real user data folder, so the application's own
        /// settings are never touched.
        /// </summary>
        private readonly string name = Guid.NewGuid().ToString("N") + ".config";

        public ConfigTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes every INI file the tests wrote into the folder.
            Directory.Delete(dir, true);
            string user = Path.Combine(Common.UserDirectory, name);
            if (File.Exists(user)) File.Delete(user);
        }

        [Fact]
        public void AssemblyFactsNameTheDataFolders()
        {
            Assert.Equal("ColorCalc", Common.Title);
            Assert.Equal("Syranex", Common.Company);
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Syranex", "ColorCalc"), Common.UserDirectory);
            Assert.Equal(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Syranex", "ColorCalc"), Common.AllUserDirectory);
        }

        [Fact]
        public void IniSettingsReadWriteAndSave()
        {
            string file = Path.Combine(dir, "a.ini");
            // The line top=1 comes before any header, so it is read back under the empty section
            // name.
            File.WriteAllText(file, "top=1\r\n[view]\r\nsize=10\r\n");
            Config config = Common.GetConfig("ini", file);
            Assert.Equal("1", config.ReadString("", "top", "-"));
            Assert.Equal("10", config.ReadString("view", "size", "-"));
            Assert.Equal("-", config.ReadString("view", "none", "-"));

            config.WriteString("view", "size", "20");
            config.WriteString("new", "k", "v");
            // Save with no argument writes back to the file that was loaded, Save(other) writes
            // the same buffer elsewhere, and the loop below reloads both.
            config.Save();
            string other = Path.Combine(dir, "b.ini");
            config.Save(other);
            foreach (string f in new[] { file, other })
            {
                Config again = Common.GetConfig("ini", f);
                Assert.Equal("1", again.ReadString("", "top", "-"));
                Assert.Equal("20", again.ReadString("view", "size", "-"));
                Assert.Equal("v", again.ReadString("new", "k", "-"));
            }

            // A missing file loads as empty instead of failing, so every read returns the default.
            Assert.Equal("-", Common.GetConfig("ini", Path.Combine(dir, "missing.ini")).ReadString("", "top", "-"));
            Assert.Throws<ArgumentException>(() => Common.GetConfig("json", file));
        }

        [Fact]
        public void IniRulesCommentsSectionsFirstEqualsAndDefaultSection()
        {
            string file = Path.Combine(dir, "rules.ini");
            // In this input a=b=c splits at the first equals sign, v=1;2 keeps its semicolon, the
            // line k;x=y gives section s no key k, and the note after [t] still opens section t.
            File.WriteAllText(file, "; comment\r\na=b=c\r\n[s]\r\nk;x=y\r\nv=1;2\r\n[t] ; note\r\nk=t\r\n");
            Config config = Common.GetConfig("ini", file);
            Assert.Equal("b=c", config.ReadString("", "a", "-"));
            Assert.Equal("1;2", config.ReadString("s", "v", "-"));
            Assert.Equal("-", config.ReadString("s", "k", "-"));
            Assert.Equal("t", config.ReadString("t", "k", "-"));

            // A default key written after a named section still lands before every header.
            Config fresh = Common.GetConfig("ini", Path.Combine(dir, "fresh.ini"));
            fresh.WriteString("s", "k", "1");
            fresh.WriteString("", "d", "2");
            fresh.Save();
            // Each section ends with a blank line, lines end in CRLF, and keys in the empty-named
            // section come first.
            Assert.Equal("d=2\r\n\r\n[s]\r\nk=1\r\n\r\n", File.ReadAllText(fresh.Filename));
        }

        [Fact]
        public void IniShiftJisRoundTrip()
        {
            string file = Path.Combine(dir, "sjis.ini");
            // The one-argument constructor is expected to write Shift_JIS, which the byte-level
            // read below checks.
            ConfigIni config = new ConfigIni(file);
            config.WriteString("色", "名前", "黒");
            config.Save();
            Assert.Equal("[色]\r\n名前=黒\r\n\r\n", File.ReadAllText(file, Encoding.GetEncoding("Shift_JIS")));
            Assert.Equal("黒", new ConfigIni(file).ReadString("色", "名前", "-"));
        }

        [Fact]
        public void XmlUserSettingsSaveAndReadBack()
        {
            Config config = Common.GetUserConfig(name);
            Assert.Equal("-", config.ReadString("", "k", "-"));
            // Spaces around the value must survive saving and reloading.
            config.WriteString("", "k", " v ");
            // The < and = characters in the names must survive the escaping used for XML names.
            config.WriteString("a<b", "x=y", "1");
            config.Save();

            Config again = Common.GetUserConfig(name);
            // GetUserConfig places a bare file name inside the user data folder.
            Assert.Equal(Path.Combine(Common.UserDirectory, name), again.Filename);
            Assert.Equal(" v ", again.ReadString("", "k", "-"));
            Assert.Equal("1", again.ReadString("a<b", "x=y", "-"));
            Assert.Equal("-", again.ReadString("a<b", "none", "-"));

            // Only the file-name part of the argument is used, so the sub folder is dropped from
            // the path.
            Assert.Equal(Path.Combine(Common.AllUserDirectory, name), Common.GetAllUserConfig(Path.Combine("sub", name)).Filename);
        }
    }
}
