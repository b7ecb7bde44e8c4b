/*
 * Keeps four of Form1's static values in a UTF-8 key=value file beside the executable.
 * InitializeIniPath has to run before LoadSettings or SaveSettings, because both use the path it
 * sets. Loading leaves a value as it was when its key is missing or its number does not parse.
 * Saving rewrites the whole file under one section header.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;

using SyomeiNatsuin;

namespace Launcher
{
    /** <summary>
     * 設定ファイル（実行ディレクトリの INI ファイル）を読み書きする。
     * <br />フォーム１の位置、印影ファイルの最終番号、既定の印影名を保持する。
     * </summary>
     */
    public static class IniSettings
    {
        /** <summary>
         * 設定ファイルのセクション名。
         * </summary>
         */
        private const string SECTION = "Settings";

        /** <summary>
         * 設定ファイルのパス。
         * </summary>
         */
        private static string iniPath;

        /** <summary>
         * 設定ファイルのパスを実行ディレクトリに合わせて初期化する。
         * </summary>
         */
        public static void InitializeIniPath()
        {
            iniPath = Path.Combine(Form1.ExeDirectoryName, "SyomeiNatsuin.ini");
        }

        /** <summary>
         * 設定を読み込む。ファイルや値がなければ既定値のままにする。
         * </summary>
         */
        public static void LoadSettings()
        {
            // With no file, every Form1 value keeps its default.
            if (!File.Exists(iniPath))
            {
                return;
            }

            Dictionary<string, string> values = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(iniPath, Encoding.UTF8))
            {
                // Only the first '=' splits a line, so a value may itself hold '='. The section
                // header has no '=' and is skipped, and the section name is never checked.
                int separator = line.IndexOf('=');
                // A position above zero skips both lines without '=' and lines with an empty key;
                // "Form1Left = 120" gives key "Form1Left" and value "120".
                if (separator > 0)
                {
                    // When a key appears twice, the later line wins.
                    values[line.Substring(0, separator).Trim()] = line.Substring(separator + 1).Trim();
                }
            }

            string value;
            int number;
            if (values.TryGetValue("Form1Left", out value) && int.TryParse(value, out number))
            {
                Form1.Form1Left = number;
            }
            if (values.TryGetValue("Form1Top", out value) && int.TryParse(value, out number))
            {
                Form1.Form1Top = number;
            }
            if (values.TryGetValue("StampFileLastNo", out value) && int.TryParse(value, out number))
            {
                Form1.StampFileLastNo = number;
            }
            if (values.TryGetValue("DefaultName", out value))
            {
                // Taken as written, so an empty value clears the default name.
                Form1.DefaultName = value;
            }
        }

        /** <summary>
         * 設定を保存する。
         * </summary>
         */
        public static void SaveSettings()
        {
            string[] lines =
            {
                "[" + SECTION + "]",
                "Form1Left=" + Form1.Form1Left,
                "Form1Top=" + Form1.Form1Top,
                "StampFileLastNo=" + Form1.StampFileLastNo,
                "DefaultName=" + Form1.DefaultName,
            };
            // UTF8Encoding(false) writes the file without a byte-order mark; the old file is
            // replaced in full.
            File.WriteAllLines(iniPath, lines, new UTF8Encoding(false));
        }
    }
}
