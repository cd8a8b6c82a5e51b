/*
 * Holds the digest grid, the thumbnail size, the colours and the save-location options in one
 * shared object that the rest of the program reads through Instance. SetDefault, LoadFromXmlFile
 * and the Instance setter each replace that object rather than change it, so code that kept the
 * old reference keeps the old values. The XML files round-trip every public read/write property
 * through XmlSerializer.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace DigestMaker
{
    /// <summary>
    /// 設定クラス（XMLファイルへの保存と読込）
    /// </summary>
    public class Settings
    {
        // アプリケーションで共有する設定
        private static Settings instance = new Settings();

        /// <summary>
        /// 現在の設定を取得、設定
        /// </summary>
        public static Settings Instance
        {
            get { return instance; }
            set { instance = value; }
        }

        // サムネイル横幅
        public int thumbWidth { get; set; } = 160;

        // サムネイル縦幅
        public int ThumbHeight { get; set; } = 128;

        // ダイジェストサムネイル横枚数
        public int ThumbCol { get; set; } = 6;

        // ダイジェストサムネイル縦枚数
        public int ThumbRow { get; set; } = 6;

        // タイトルフォント（FontConverter の文字列）
        public String FntStrTitle { get; set; } = "ＭＳ Ｐゴシック, 11.25pt, style=Bold";

        // タイトル文字色（ColorConverter の文字列）
        public String ClrStrTitle { get; set; } = "White";

        // 背景色（ColorConverter の文字列）
        public String ClrStrBackground { get; set; } = "Black";

        // ダイジェストファイル保存先
        public String SavePath { get; set; } = "";

        // ムービーと同じ場所に保存するか
        public bool SaveMoviePath { get; set; } = true;

        // ファイル名をタイトルにするか
        public bool TitleFiliname { get; set; } = true;

        /// <summary>
        /// 設定をデフォルトに戻す
        /// </summary>
        public static void SetDefault()
        {
            // A fresh object resets every property to its initializer, for example ThumbCol and
            // ThumbRow both back to 6.
            instance = new Settings();
        }

        /// <summary>
        /// XMLファイルから設定を読み込む
        /// </summary>
        public static void LoadFromXmlFile(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                // XmlSerializer first builds the object with the parameterless constructor, so
                // elements missing from the file keep their initializer values. A missing or
                // invalid file throws before this assignment, which leaves the current instance
                // untouched.
                instance = (Settings)serializer.Deserialize(fs);
            }
        }

        /// <summary>
        /// XMLファイルに設定を保存する
        /// </summary>
        public static void SaveToXmlFile(string path)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            // FileMode.Create truncates an existing file, so a shorter document leaves no old tail
            // behind.
            using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(fs, instance);
            }
        }
    } // end Settings
} // end namespace
