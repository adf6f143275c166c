/*
 * Static helpers that read the executing assembly's title and company attributes, build
 * per-application data directories from them under the all-users and current-user application data
 * folders, and open configuration objects in those directories. Static fields are initialized in
 * textual order when the class is first used: Title and Company are computed first, then the two
 * directory paths that combine them. The config getters therefore only join a bare file name onto
 * paths already cached. Every config opened through the directory helpers uses the "xml" adapter
 * and UTF-8.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace Com.Syranex
{
    /// <summary>
    /// 全ソリューション共通処理
    /// </summary>
    class Common
    {
        /// <summary>
        /// その他の共通処理
        /// </summary>

        public static string DefaultConfigName = "app.config";

        /// <summary>
        /// アセンブリ情報を取得する
        /// </summary>
        /// <param name="type">取得したい情報のタイプ</param>
        /// <returns></returns>
        public static string GetAssembly(Type type)
        {
            // Only attributes on the executing assembly, the one containing this class, are read.
            // The entry assembly's attributes are not. Only the first attribute found is used.
            object[] att = Assembly.GetExecutingAssembly().GetCustomAttributes(type, false);
            if (att != null && att.Length > 0)
            {
                // Only title and company are mapped to a string. Any other attribute type falls
                // through to the empty string at the end, even when the attribute is present.
                if (type == typeof(AssemblyTitleAttribute))
                {
                    return (att[0] as AssemblyTitleAttribute).Title;
                }
                else if (type == typeof(AssemblyCompanyAttribute))
                {
                    return (att[0] as AssemblyCompanyAttribute).Company;
                }
            }
            // An absent attribute yields an empty string. Path.Combine with an empty segment
            // leaves the path unchanged, so the resulting directory lacks that level.
            return string.Empty;
        }

        /// <summary>
        /// This must stay above the directory fields, because static initializers run top to
        /// bottom. If it ran after them, Path.Combine would receive null and throw.
        /// </summary>
        public static string Title = GetTitle();
        /// <summary>
        /// タイトルを取得する
        /// </summary>
        /// <returns></returns>
        public static string GetTitle()
        {
            return GetAssembly(typeof(AssemblyTitleAttribute));
        }

        public static string Company = GetCompany();
        /// <summary>
        /// 会社名を取得する
        /// </summary>
        /// <returns></returns>
        public static string GetCompany()
        {
            return GetAssembly(typeof(AssemblyCompanyAttribute));
        }

        /// <summary>
        /// ファイル関連の共通処理
        /// </summary>

        public static string AllUserDirectory = GetAllUserDirectory();
        /// <summary>
        /// 全ユーザ用アプリケーションデータディレクトリを取得する．
        /// </summary>
        /// <returns></returns>
        public static string GetSystemAllUserDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
        }

        /// <summary>
        /// Like the all-users path, this is computed once at type initialization, so later
        /// assignments to Title or Company do not change it.
        /// </summary>
        public static string UserDirectory = GetUserDirectory();
        /// <summary>
        /// カレントユーザ用アプリケーションデータディレクトリを取得する．
        /// </summary>
        /// <returns></returns>
        public static string GetSystemCurrentUserDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
        }

        /// <summary>
        /// 全ユーザ用アプリケーションデータディレクトリを取得する．
        /// 会社用サブディレクトリ，プロジェクト用サブディレクトリも取得する．
        /// </summary>
        /// <returns></returns>
        public static string GetAllUserDirectory()
        {
            // With company C and title T this yields <CommonApplicationData>\C\T. The directory is
            // only composed here, not created.
            string p = GetSystemAllUserDirectory();
            p = Path.Combine(p, Company);
            p = Path.Combine(p, Title);
            return p;
        }

        /// <summary>
        /// カレントユーザ用アプリケーションデータディレクトリを取得する．
        /// 会社用サブディレクトリ，プロジェクト用サブディレクトリも取得する．
        /// </summary>
        /// <returns></returns>
        public static string GetUserDirectory()
        {
            string p = GetSystemCurrentUserDirectory();
            p = Path.Combine(p, Company);
            p = Path.Combine(p, Title);
            return p;
        }

        /// <summary>
        /// マイピクチャディレクトリを取得する．
        /// </summary>
        /// <returns></returns>
        public static string GetMyPictureDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
        }

        /// <summary>
        /// マイドキュメントディレクトリを取得する．
        /// </summary>
        /// <returns></returns>
        public static string GetMyDocumentDirectory()
        {
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        }

        public static Config GetConfig(string adapter, string filename)
        {
            // This overload fixes the encoding to UTF-8.
            return GetConfig(adapter, "UTF-8", filename);
        }

        public static Config GetConfig(string adapter, string encoding, string filename)
        {
            // The keys "filename" and "encoding" are the only options handed to Config.factory
            // along with the adapter name.
            var opts = new Dictionary<string, object>();
            opts["filename"] = filename;
            opts["encoding"] = encoding;
            return Config.factory(adapter, opts);
        }

        public static Config GetAllUserConfig()
        {
            return GetAllUserConfig(DefaultConfigName);
        }

        public static Config GetAllUserConfig(string filename)
        {
            // Path.GetFileName drops any directory part, so "sub\x.xml" or even an absolute path
            // still resolves to x.xml inside the all-users directory.
            string f = Path.Combine(AllUserDirectory, Path.GetFileName(filename));
            return GetConfig("xml", f);
        }

        public static Config GetUserConfig()
        {
            return GetUserConfig(DefaultConfigName);
        }

        public static Config GetUserConfig(string filename)
        {
            // The same file-name stripping applies, so a caller cannot place the file outside the
            // current-user directory.
            string f = Path.Combine(UserDirectory, Path.GetFileName(filename));
            return GetConfig("xml", f);
        }
    }
}
