/*
 * Main window that shows one signature stamp image and copies it to the clipboard. On Load it
 * shows the assembly version, records the startup path, calls IniSettings.InitializeIniPath and
 * then LoadSettings, and only after that restores the window position and picks the stamp, because
 * both steps read the static fields. The stamp comes either from a file under the executable
 * directory or from the embedded declareOrg.png resource; it is sized into pictureBoxDeclare and
 * centred in panel, and SetNewStamp repeats this for a name passed in later. The paste button puts
 * that image on the clipboard twice: once as a bitmap with fully transparent pixels made white,
 * and once as a PNG stream that keeps transparency. Static fields behind public static properties
 * hold the window position, the highest stamp number and the stamp names, and FormClosing copies
 * the window position into them before IniSettings.SaveSettings runs.
 */
using System;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;

// 設定ファイルを使用可能にする。
using Launcher;
using de;

using System.Linq;
using System.Resources;


namespace SyomeiNatsuin
{
    /** <summary>
     * アプリケーションを起動するとき最初に表示するフォーム。
     * </summary>
     */
    public class Form1 : Form
    {
        #region メンバ変数とプロパティ

        /** <summary>
         * [F]読み込んだビットマップ。
         * </summary>
         */
        private Bitmap fileBitmap;

        /** <summary>
         * [R]リソースから読み込んだビットマップ。
         * </summary>
         */
        private Bitmap resourceBitmap;

        /** <summary>
         * [R]ビットマップのサイズ。
         *   <br />[F]selectedBitmapのサイズ。
         * </summary>
         */
        private Size stampSize;

        /** <summary>
         * [S]フォーム１のLeftプロパティ
         * </summary>
         */
        private static int form1Left = 0;

        /// <summary>
        /// [S]フォーム１のLeftプロパティ。
        /// </summary>
        public static int Form1Left
        { get { return form1Left; } set { form1Left = value; } }

        /** <summary>
         * [S]フォーム１のTopプロパティ。
         * </summary>
         */
        private static int form1Top = 0;

        /// <summary>
        /// [S]フォーム１のTopプロパティ。
        /// </summary>
        public static int Form1Top
        { get { return form1Top; } set { form1Top = value; } }

        /** <summary>
         * [S]印影ファイルの最終番号。
         * </summary>
         */
        private static int stampFileLastNo = 0;

        /// <summary>
        /// [S]印影ファイルの最終番号。
        /// </summary>
        public static int StampFileLastNo
        { get { return stampFileLastNo; } set { stampFileLastNo = value; } }

        /** <summary>
         * [S]既定の印影名。
         * </summary>
         */
        private static string defaultName;

        /// <summary>
        /// [S]既定の印影名。
        /// </summary>
        public static string DefaultName
        { get { return defaultName; } set { defaultName = value; } }

        /** <summary>
         * [S]印影ファイル名。
         * </summary>
         */
        private static string stampFileName;

        /// <summary>
        /// [S]印影ファイル名。
        /// </summary>
        public static string StampFileName
        { get { return stampFileName; } set { stampFileName = value; } }

        /** <summary>
         * [S]実行ディレクトリのパス。
         * </summary>
         */
        private static string exeDirectoryName = Strings.o();

        /// <summary>
        /// [S]実行ディレクトリのパス。
        /// </summary>
        public static string ExeDirectoryName
        { get { return exeDirectoryName; } set { exeDirectoryName = value; } }

        /** <summary>
         * [I]印影画面を起動するフォーム２のobject。
         * </summary>
         */
        private Form2 Form2Object;

        /** <summary>
         * [I]案内を表示するフォーム３のobject。
         * </summary>
         */
        private Form3 Form3Object;

        /** <summary>
         * 必要なデザイナ変数です。
         * </summary>
         */
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Menu strip holding btnSetNewStamp and btnInformation; it is also the form's
        /// MainMenuStrip.
        /// </summary>
        private System.Windows.Forms.MenuStrip menuBase;
        private System.Windows.Forms.ToolStripMenuItem btnSetNewStamp;
        private System.Windows.Forms.ToolStripMenuItem btnInformation;
        private System.Windows.Forms.OpenFileDialog openFileDialogAnyFile;
        /// <summary>
        /// Filled on Load with "Ver. " followed by the executing assembly's version.
        /// </summary>
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Button btnPaste;
        private System.Windows.Forms.Button btnExit;
        /// <summary>
        /// Fixed 256x256 area in which pictureBoxDeclare is centred after every stamp change.
        /// </summary>
        private System.Windows.Forms.Panel panel;
        /// <summary>
        /// Resized to the stamp bitmap's own size and holds it as Image; BtnPaste_Click copies from
        /// this Image, so whatever it shows is what reaches the clipboard.
        /// </summary>
        private System.Windows.Forms.PictureBox pictureBoxDeclare;
        /// <summary>
        /// Shown by SetStampFile only while StampCount finds at least one matching file in the
        /// executable directory.
        /// </summary>
        internal System.Windows.Forms.Button helpButton;
        /// <summary>
        /// Its text is replaced on Load by InitControls or InitControls2, depending on defaultName.
        /// </summary>
        private System.Windows.Forms.Label labelReadMe;

        #endregion
        #region コンストラクタ

        /** <summary>
         * コンストラクタ。
         * </summary>
         */
        public Form1()
        {
            // Windows フォーム デザイナ サポートに必要です。
            InitializeComponent();
        }

        #endregion
        #region コントロールを初期化するメソッド

        /** <summary>
         * コントロールを初期化する。
         * </summary>
         */
        private void InitControls()
        {
            #region labelReadMe

            // Builds the guidance text by concatenation with explicit CRLF breaks; Load uses this
            // version when defaultName equals Strings.O() after SetStampFile.
            string strReadMe;
            strReadMe =           "◆概要";
            strReadMe = strReadMe + "\r\n";
            strReadMe = strReadMe + "署名のようなものを用意します。";
            strReadMe = strReadMe + "\r\n";
            strReadMe = strReadMe + "用紙に据判をおこなった後、";
            strReadMe = strReadMe + "\r\n";
            strReadMe = strReadMe + "作成した捺印を上からペーストします。";
            strReadMe = strReadMe + "\r\n";
            strReadMe = strReadMe + "・既定の印影\r\n【入力印刷用】\r\n";
            strReadMe = strReadMe + "・独自の印影\r\n【手書き用】";

            // 注意書き
            labelReadMe.Text = strReadMe;

            #endregion
        }

        /** <summary>
         * コントロールを初期化する。
         * </summary>
         */
        private void InitControls2()
        {
            #region labelReadMe

            // Alternative guidance text used when defaultName differs from Strings.O() after
            // SetStampFile, meaning a stamp file was loaded under another name.
            string strReadMe2;
            strReadMe2 =           "・パスワードをかける。\r\n";
            strReadMe2 = strReadMe2 + "・入力して印刷する。\r\n";
            strReadMe2 = strReadMe2 + "・用意されている機能は以上。\r\n";
            strReadMe2 = strReadMe2 + "\r\n";
            
            strReadMe2 = strReadMe2 + "・アイコン画像はクリップボードを貼り付ける。";
            strReadMe2 = strReadMe2 + "ただし、相応しい大きさはせいぜい64x64ピクセル。\r\n";
            strReadMe2 = strReadMe2 + "・透明にするのは、リフェラでこだわりの作品を並べるときのため。";


            // 注意書き
            labelReadMe.Text = strReadMe2;

            #endregion
        }

        #endregion
        #region フォーム１のロード処理

        /** <summary>
         * フォーム１のロード処理。
         * </summary>
         *
         * @param sender イベント発生元。
         * @param e      イベント引数。
         */
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // フォーム用アセンブリを取得。
            Assembly thisAssem = Assembly.GetExecutingAssembly();

            // バージョン情報を表示する。
            labelVersion.Text = "Ver. " + thisAssem.GetName().Version.ToString();

            // 実行ディレクトリのパスを保持する。
            exeDirectoryName = System.Windows.Forms.Application.StartupPath;

            // 設定ファイルのパスを初期化する。
            IniSettings.InitializeIniPath();

            // 設定を読み込む。
            IniSettings.LoadSettings();

            // 以前位置に表示する
            form1PositionReset();

            // 印影ファイルの準備をする
            SetStampFile();

            // SetStampFile sets defaultName to Strings.O() whenever it falls back to the embedded
            // image, so that case always gets InitControls. A stamp loaded from file gets
            // InitControls2 unless its name is Strings.O() itself.
            if (defaultName == Strings.O())
            {
                // コントロールを初期化する。
                this.InitControls();
            }
            else
            {
                // コントロールを初期化する。
                this.InitControls2();
            }
        }

        /// <summary>
        /// Must run after IniSettings.LoadSettings, because it reads form1Left and form1Top. The
        /// position is applied only when both are non-zero, so the static initial value of 0 leaves
        /// the default placement. A saved Left or Top of exactly 0 is also ignored.
        /// </summary>
        private void form1PositionReset()
        {
            // 以前位置に表示する
            if (form1Left != 0 && form1Top != 0 )
            {
                this.Left = form1Left;
                this.Top = form1Top;
            }
        }

        #endregion
        #region 印影ファイルの準備をする

        /** <summary>
        * 印影ファイルの準備をする。
        * </summary>
        */
        private void SetStampFile()
        {
            // StampFileLastNoが非初期値ならば印影があるはずなので何もしない
            if ( stampFileLastNo == 0 )
            {
                // 印影ファイルの最終番号を取得する
                stampFileLastNo = GetStampFileLastNo();
            }

            #region 印影ファイルの準備

            // 既定の印影以外が選ばれていてInputData直下に該当ファイルがあるならば
            if (defaultName != Strings.o() && File.Exists(exeDirectoryName + Strings.P() + defaultName))
            {
                // 選択アイテムから印影のファイルパスを組み立てる。
                string StampFileCommonPath =
                    exeDirectoryName +
                    Strings.P() +
                    defaultName;

                // 画像を読み込むための仮のビットマップ。
                Bitmap selectedBitmapTmp = null;

                // using構文でファイルストリームを設計し
                // その領域内で処理する。
                using (FileStream fileStream =
                    new FileStream(StampFileCommonPath, FileMode.Open, FileAccess.Read))
                {
                    // The image is decoded while the file stream is still open; the copy into
                    // fileBitmap is taken after the using block has closed the stream.
                    try
                    {
                        // フォームストリームから
                        // 使用する印影ビットマップを切出す
                        selectedBitmapTmp =
                            (System.Drawing.Bitmap)System.Drawing.Image.FromStream(fileStream);
                    }
                    catch (Exception ex)
                    {
                        // 選択したファイルが壊れていたり
                        // 読み取り禁止状態だったりする場合は
                        MessageBox.Show(
                            "「" + StampFileCommonPath +
                             "」ファイルを表示することが出来ません。" + Environment.NewLine +
                            "エラー内容：" + ex.Message,
                            "Error",
                            MessageBoxButtons.OK);
                        // The built-in stamp is used instead, as when the file is missing.
                        defaultName = Strings.O();
                        // Retry after a decode failure. defaultName now equals Strings.O(), so the
                        // second pass loads a file with that name if one exists, and otherwise
                        // takes the embedded-resource branch.
                        SetStampFile();
                        // Ends this pass at once, so centring and the help-button update happen
                        // only once, inside the nested call.
                        return;
                    }
                }

                // 印影のビットマップをコントロールの背景にセットする。
                fileBitmap = new Bitmap(selectedBitmapTmp);

                // 用途を終えた仮のビットマップを
                // 破棄することでガーベージコレクションを効率化する。
                selectedBitmapTmp.Dispose();

                // 選択的印影のビットマップサイズを保持する。
                stampSize = new Size(fileBitmap.Width, fileBitmap.Height);

                // パネルのサイズへ印影のサイズを合わせる。
                pictureBoxDeclare.Size = stampSize;

                // 選択的印影のビットマップをパネルの背景に設定する。
                pictureBoxDeclare.Image = fileBitmap;
            }

            // 上記条件に合致しなかったら
            // 既定の印影を採用する
            else
            {
                // 既定の印影名にする
                defaultName = Strings.O();

                // 初期固定画像を読み込む。
                Stream imageStream =
                        Assembly.GetExecutingAssembly().
                        GetManifestResourceStream("SyomeiNatsuin.Resources.declareOrg.png");

                // ビットマップをストリームから復元する。
                resourceBitmap = new Bitmap(imageStream);

                // ストリームから読み込んだ印影のサイズを保持する。
                stampSize = new Size(resourceBitmap.Width, resourceBitmap.Height);

                // パネルのサイズへストリームから読み込んだ印影のサイズを合わせる。
                pictureBoxDeclare.Size = stampSize;

                // ストリームから読み込んだ印影のビットマップをパネルの背景に設定する。
                pictureBoxDeclare.Image = resourceBitmap;
            }

            // 現用印影名を保持する。
            stampFileName = defaultName;

            #endregion
            #region 印影をパネルの中央へ移動

            // 印影をパネルの真ん中に移動
            // 水平方向の余白を計算する。
            int panelHorizontalMargin = (panel.Width - pictureBoxDeclare.Width) / 2;

            // 垂直方向の余白を計算する。
            int panelVerticalMargin = (panel.Height - pictureBoxDeclare.Height) / 2;

            // 計算した余白に従って印影の位置を補正する。
            pictureBoxDeclare.Location = new Point(panelHorizontalMargin, panelVerticalMargin);

            #endregion
            #region 印影が一つでもあるならボタンを表示する

            // 印影ファイルが1つでもあれば
            if (StampCount() > 0)
            {
                // ボタンを可視状態にする
                helpButton.Visible = true;
                // Returns after showing the button, so the final line hides it only when
                // StampCount returns 0. StampCount looks only in the executable directory, not in
                // the Strings.T() folder.
                return;
            }

            // 印影ファイルが1つもなければ
            // ボタンを不可視状態にする
            helpButton.Visible = false;

            #endregion
        }

        /** <summary>
        * 印影ファイルの最終番号を取得する。
        * </summary>
        */
        private int GetStampFileLastNo()
        {
            // 印影ファイルの最終の番号を0とする
            int retStampFileLastNo = 0;

            // 実行ディレクトリ直下の印影を探す
            string[] files = Directory.GetFiles(
                ExeDirectoryName, Strings.S());

            // 存在しなければ以下処理しない
            if (files.Length >= 1 )
            {
                // Reads a number from each matching file name: the text from index 6 up to the
                // first occurrence of Strings.s(). A name where that occurrence is missing
                // (IndexOf gives -1) or starts before index 6 makes Substring throw, and non-digit
                // text makes int.Parse throw; neither exception is caught here.
                for (int i = 0; i < files.Length; i++)
                {
                    // 実行ディレクトリ直下の印影のファイル名から
                    // 該当ファイル名だけ取得する
                    string sourceFile = Path.GetFileName(files[i]);

                    // 正規表現は考慮しない

                    // 区切り文字の位置を取得する
                    int endOfPeriodStampPath = sourceFile.IndexOf(Strings.s(), 0);

                    // 番号の開始位置
                    int numberStartIndex = 6;

                    // Example: if Strings.s() is first found at index 9, Substring(6, 3) takes
                    // characters 6 to 8, and "012" there parses to 12.
                    int selectedFileNo =
                        int.Parse(
                            sourceFile.Substring(
                                numberStartIndex,
                                endOfPeriodStampPath - numberStartIndex )
                        );

                    // Keeps the running maximum, so the order in which Directory.GetFiles returns
                    // names does not matter.
                    if (selectedFileNo > retStampFileLastNo)
                    {
                        retStampFileLastNo = selectedFileNo;
                    }

                }
            }

            // お印ディレクトリ直下の印影を探す
            string stampDirectry = ExeDirectoryName
                + Strings.T();

            // 存在するならば以下
            if (Directory.Exists(stampDirectry))
            {
                // お印直下の印影を探す
                string[] stampDirectoryFiles = Directory.GetFiles(
                    stampDirectry, Strings.S());

                // 存在すれば以下しる
                if (stampDirectoryFiles.Length >= 1)
                {
                    // Same parsing as the loop above, for the folder at ExeDirectoryName +
                    // Strings.T(). The maximum carries over, so the result is the highest number
                    // across both folders together.
                    for (int i = 0; i < stampDirectoryFiles.Length; i++)
                    {

                        // お印直下の印影のファイル名から
                        // 該当ファイル名だけ取得する
                        string stampDirectorySourceFile = Path.GetFileName(stampDirectoryFiles[i]);

                        // 正規表現は考慮しない

                        // 区切り文字の位置を取得する
                        int endOfPeriodStampPath = stampDirectorySourceFile.IndexOf(Strings.s(), 0);

                        // 番号の開始位置
                        int numberStartIndex = 6;

                        // 番号部分を数値に変換
                        int stampDirectorySelectedFileNo =
                            int.Parse(
                                stampDirectorySourceFile.Substring(
                                    numberStartIndex,
                                    endOfPeriodStampPath - numberStartIndex)
                            );

                        // 大きければ数値代入
                        if (stampDirectorySelectedFileNo > retStampFileLastNo)
                        {
                            retStampFileLastNo = stampDirectorySelectedFileNo;
                        }
                    }
                }
            }
            // Returns 0 when neither folder has a matching file. SetStampFile then leaves
            // stampFileLastNo at 0, so the next call scans again.
            return retStampFileLastNo;
        }

        // 印影の数を数える
        public int StampCount()
        {
            // Directory.GetFiles without a SearchOption searches only the top level, so files in
            // subfolders, including the Strings.T() folder scanned by GetStampFileLastNo, are not
            // counted.
            string[] files = Directory.GetFiles(
                Form1.ExeDirectoryName, Strings.S());

            return files.Length;
        }

        #endregion
        #region 印影を貼り付ける処理

        /** <summary>
         * 印影を貼り付ける処理。
         * </summary>
         *
         * @param sender イベント発生元。
         * @param e      イベント引数。
         */
        private void BtnPaste_Click(object sender, EventArgs e)
        {
            // ビットマップ処理を呼び出す。
            if (!SetClipboardImagePng())
            {
                // SetClipboardImagePng has already shown the exception message on failure, so no
                // success message follows.
                return;
            }
            MessageBox.Show(
                              "貼付けました。"
                              + Environment.NewLine
                              + "他の文書にペーストできます。");
        }

        /// <summary>
        /// Returns a new bitmap of the same size in which every pixel with alpha 0 becomes opaque
        /// white; all other pixels, including semi-transparent ones, keep their bytes. The input is
        /// only locked ReadOnly and is not changed, and the caller owns the result.
        /// </summary>
        private Bitmap FillTransparentWithWhite(Bitmap bitmap)
        {
            int width  = bitmap.Width;
            int height = bitmap.Height;
            // With Format32bppArgb each pixel is 4 bytes, so the stride equals width * 4 and one
            // buffer of width * height * 4 holds the whole image with no row padding. Example:
            // 64x64 gives 16384 bytes.
            byte[] srcData = new byte[width * height * 4];

            // Bitmapデータは一旦コピーして処理する
            // ・Bitmapのピクセルデータは、ロックしたメモリ内に保持される
            // ・ピクセルデータに直接アクセスするのは、コストが高い

            // ビットマップ情報からピクセル配列へコピー
            BitmapData bitmapData = bitmap.LockBits(
                new Rectangle(Point.Empty, bitmap.Size),
                ImageLockMode.ReadOnly,
                PixelFormat.Format32bppArgb);

            // Copies the pixels out and unlocks straight away, so the source bitmap stays locked
            // only for the copy.
            Marshal.Copy(bitmapData.Scan0, srcData, 0, srcData.Length);
            bitmap.UnlockBits(bitmapData);

            // 完全に透明な画素を不透明な白にするアルゴリズム
            for (int y = 0; y < height; y++)
            {
                // In memory each 32bppArgb pixel is stored as B, G, R, A. Example: in a
                // 10-pixel-wide image, pixel (x=2, y=1) starts at (1*10+2)*4 = 48, and its alpha
                // is byte 51.
                for (int x = 0; x < width; x++)
                {
                    // Building a Color only to read .A gives the same test as checking the alpha
                    // byte at offset +3 for 0.
                    if (System.Drawing.Color.FromArgb(
                        srcData[(y * width + x) * 4 + 3],
                        srcData[(y * width + x) * 4 + 2],
                        srcData[(y * width + x) * 4 + 1],
                        srcData[(y * width + x) * 4    ]).A == 0)
                    {
                        // AlphaFix
                        srcData[(y * width + x) * 4 + 3] = 255;
                        // Alpha was set to 255 just above; together with the red, green and blue
                        // writes this makes the pixel opaque white.
                        srcData[(y * width + x) * 4 + 2] = 255;
                        srcData[(y * width + x) * 4 + 1] = 255;
                        srcData[(y * width + x) * 4    ] = 255;
                    }
                }
            }

            // ビットマップ情報にピクセル配列を戻す
            Bitmap retImage2 = new Bitmap(width, height);
            // new Bitmap(width, height) is created as Format32bppArgb, so the buffer layout
            // matches. bitmap.Size equals width and height here, so the lock rectangle covers the
            // whole new image.
            bitmapData = retImage2.LockBits(
                new Rectangle(Point.Empty, bitmap.Size),
                ImageLockMode.WriteOnly,
                PixelFormat.Format32bppArgb);

            // Writes the whole buffer back in one call; the same stride of width * 4 holds for the
            // target.
            Marshal.Copy(srcData, 0, bitmapData.Scan0, srcData.Length);
            retImage2.UnlockBits(bitmapData);

            return retImage2;
        }

        /// <summary>
        /// Places two formats on one DataObject: DataFormats.Bitmap holds the whitened copy, and
        /// "PNG" holds an unwhitened PNG stream that keeps the alpha channel. Returns false, after
        /// showing the message, only when Clipboard.SetDataObject throws.
        /// </summary>
        private bool SetClipboardImagePng()
        {
            // 表示中の印影をイメージにコピー

            Bitmap tmpBitmap = new Bitmap(pictureBoxDeclare.Image);

            // Whitening works on tmpBitmap, a copy of the displayed image, so the bitmap in
            // pictureBoxDeclare is never touched.
            Bitmap whiteBitmap = this.FillTransparentWithWhite(tmpBitmap);
            // tmpBitmap2 is the copy handed to the DataObject; the intermediate whiteBitmap is
            // released at once.
            Bitmap tmpBitmap2 = new Bitmap(whiteBitmap);
            whiteBitmap.Dispose();

            // 処理済みのビットマップ情報オブジェクトを
            // データオブジェクトへ書き出し
            IDataObject iDataObject = new DataObject(
                DataFormats.Bitmap,
                tmpBitmap2);

            // PNG形式のストリーム変換を実行
            MemoryStream memoryStream = new MemoryStream();
            // Saved from tmpBitmap, not from the whitened copy, so the PNG format keeps
            // transparent pixels transparent.
            tmpBitmap.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);

            // PNG形式のビットマップ情報を
            // データオブジェクトに登録
            // 第1引数は形式名
            // 第3引数は透過ストリーム情報の参照オブジェクト
            iDataObject.SetData(
                "PNG",
                true,
                memoryStream);

            // 透過情報を与えた
            // データオブジェクトをクリップボードへ書き出し。
            try
            {
                // The second argument true asks for the data to stay on the clipboard after this
                // application exits.
                Clipboard.SetDataObject(
                    iDataObject,
                    true);
            }
            catch (Exception ex)
            {
                // メッセージを表示して復帰する。
                MessageBox.Show(ex.Message);
                return false;
            }
            finally
            {
                // Bitmapオブジェクトを破棄する
                tmpBitmap.Dispose();
                // tmpBitmap2 and the stream are not released here: a clipboard that keeps the
                // data object (the X11 clipboard under Mono) reads them whenever it is asked.
            }
            return true;
        }

        #endregion
        #region 終了処理

        /** <summary>
         * 終了処理。
         * <br />保存処理と終了処理を一本化すると
         * <br />本当に終了すべきか分からなくなるため、分離する。
         * </summary>
         *
         * <param name="sender">イベント発生元。</param>
         * <param name="e">イベント引数。</param>
         */
        private void BtnExit_Click(object sender, System.EventArgs e)
        {
            // Close raises FormClosing, where the window position is stored and
            // IniSettings.SaveSettings runs.
            this.Close();
            return;
        }

        #endregion
        #region 新規印影を採用するボタンが押されたときのイベント処理

        /** <summary>
         * 新規印影を採用するボタンが押されたときのイベント処理
         * </summary>
         *
         * @param sender イベント発生元。
         * @param e      イベント引数。
         */
        private void BtnSetNewStamp_Click(object sender, System.EventArgs e)
        {
            // Checked before the count: once the highest stamp number reaches 999, Form2 is not
            // opened, however few stamp files exist.
            if (stampFileLastNo >= 999)
            {
                MessageBox.Show(
                              "現在の印影数がシステム上限にかかっています。"
                              + Environment.NewLine
                              + "マニュアルの確認をお願いします。");
                return;
            }

            // Ten or more matching files in the executable directory block a new stamp; files in
            // subfolders are not part of this count.
            if (this.StampCount()>=10)
            {
                // The message explains the limit, and the method returns without creating Form2.
                MessageBox.Show(
                              "現在の印影数がユーザーインターフェース上限にかかっています。"
                              + Environment.NewLine
                              + "別なアプリケーションを立ち上げてください。");
                return;
            }

            // フォーム2にFormオブジェクトを渡すため生成する。
            this.Form2Object = new Form2(this);

            // フォーム2をモーダル表示する。
            this.Form2Object.ShowDialog();

            // フォーム2を破棄する。
            this.Form2Object.Dispose();
        }

        /** <summary>
         * 案内文を組み立てる。
         * </summary>
         */
        private string GetInformationText()
        {
            // Joins five strings with Environment.NewLine between them and no line break at the
            // end.
            return Strings.X() + Environment.NewLine
                + Strings.x() + Environment.NewLine
                + Strings.Y() + Environment.NewLine
                + Strings.y() + Environment.NewLine
                + Strings.Z();
        }

        /** <summary>
         * 案内を表示するメニューが押されたときのイベント処理
         * </summary>
         *
         * @param sender イベント発生元。
         * @param e      イベント引数。
         */
        private void BtnInformation_Click(object sender, System.EventArgs e)
        {
            // フォーム3を生成する。
            this.Form3Object = new Form3(this);
            // Form3's labels and panels are set from here before it is shown, so these members
            // must stay accessible from this class.
            this.Form3Object.titleLabel.Text = Strings.z();
            this.Form3Object.messageLabel.Text = GetInformationText();
            // 9pt font, left-aligned, for the multi-line text; HelpButton_Click uses 12pt centred
            // text instead.
            this.Form3Object.messageLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F);
            this.Form3Object.messageLabel.TextAlign = ContentAlignment.MiddleLeft;

            // ツールバーを右上に表示する。
            this.Form3Object.toolbarPanel.Top = 0;
            // Right-aligns the toolbar. Example: a client width of 400 and a panel width of 120
            // give Left = 280.
            this.Form3Object.toolbarPanel.Left = this.Form3Object.ClientSize.Width - this.Form3Object.toolbarPanel.Width;
            this.Form3Object.toolbarPanel.Visible = true;
            // Only toolbarPanel is shown here; HelpButton_Click shows actionPanel and hides
            // toolbarPanel instead.
            this.Form3Object.actionPanel.Visible = false;

            // フォーム3をモーダル表示して破棄する。
            this.Form3Object.ShowDialog();
            // ShowDialog does not dispose the form when it closes, so it is disposed explicitly
            // after returning.
            this.Form3Object.Dispose();
        }

        /** <summary>
         * フォーム１を閉じるときの処理。
         * </summary>
         *
         * @param sender イベント発生元。
         * @param e      イベント引数。
         */
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 現在位置を保持して設定を保存する。
            form1Left = this.Left;
            // Left and Top are stored before SaveSettings runs; form1PositionReset reads them
            // again on the next Load.
            form1Top = this.Top;
            IniSettings.SaveSettings();
        }

        /** <summary>
         * 指定された印影を採用する。
         * </summary>
         *
         * @param setName 印影名。
         */
        public void SetNewStamp(string setName)
        {
            // Strings.O() selects the embedded image; any other name is read from exeDirectoryName
            // + Strings.P() + setName. defaultName is never changed here, only stampFileName.
            if (setName == Strings.O())
            {
                // In this branch stampFileName is set before loading, since the embedded resource
                // is not checked for failure.
                stampFileName = setName;

                // 初期固定画像を読み込む。
                Stream imageStream =
                        Assembly.GetExecutingAssembly().
                        GetManifestResourceStream("SyomeiNatsuin.Resources.declareOrg.png");

                // Disposes the previous resource bitmap before a new one replaces it.
                if (resourceBitmap != null)
                {
                    resourceBitmap.Dispose();
                }

                // A bitmap read from a stream can need that stream for as long as it lives, so a
                // copy is kept and the stream is disposed after it.
                using (Bitmap streamBitmap = new Bitmap(imageStream))
                {
                    // A bitmap read from a stream can depend on that stream; copying it lets the
                    // stream be disposed on the next line.
                    resourceBitmap = new Bitmap(streamBitmap);
                }
                imageStream.Dispose();

                // Keeps stampSize and the picture box size equal to the bitmap, so the centring
                // below uses the real image size.
                stampSize = new Size(resourceBitmap.Width, resourceBitmap.Height);
                pictureBoxDeclare.Size = stampSize;
                pictureBoxDeclare.Image = resourceBitmap;
            }
            else
            {
                // 印影のファイルパスを組み立てる。
                string StampFileCommonPath =
                    exeDirectoryName +
                    Strings.P() +
                    setName;

                // Stays null unless the decode succeeds; every failure path returns before it is
                // used.
                Bitmap selectedBitmapTmp = null;

                // Opening is outside the try, so a missing or unreadable file throws from the
                // FileStream constructor instead of showing the message below.
                using (FileStream fileStream =
                    new FileStream(StampFileCommonPath, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        selectedBitmapTmp =
                            (System.Drawing.Bitmap)System.Drawing.Image.FromStream(fileStream);
                        // stampFileName changes only after a successful decode, so a failure keeps
                        // the previous name and the image already shown.
                        stampFileName = setName;
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                            "「" + StampFileCommonPath +
                             "」ファイルを表示することが出来ません。" + Environment.NewLine +
                            "エラー内容：" + ex.Message,
                            "Error",
                            MessageBoxButtons.OK);
                        // Returns without touching fileBitmap, the picture box or its position.
                        return;
                    }
                }

                // The old file bitmap is disposed before it is replaced by the new copy.
                if (fileBitmap != null)
                {
                    fileBitmap.Dispose();
                }

                // Copied after the file stream has closed; the decoded temporary is released on
                // the next line.
                fileBitmap = new Bitmap(selectedBitmapTmp);
                selectedBitmapTmp.Dispose();

                stampSize = new Size(fileBitmap.Width, fileBitmap.Height);
                pictureBoxDeclare.Size = stampSize;
                pictureBoxDeclare.Image = fileBitmap;
            }

            // 印影をパネルの真ん中に移動
            int panelHorizontalMargin = (panel.Width - pictureBoxDeclare.Width) / 2;
            // Integer division truncates. Example: panel 256 and image 65 give (256 - 65) / 2 =
            // 95; an image 300 wide gives -22, so it overhangs both edges by the same amount.
            int panelVerticalMargin = (panel.Height - pictureBoxDeclare.Height) / 2;
            pictureBoxDeclare.Location = new Point(panelHorizontalMargin, panelVerticalMargin);
        }

        /** <summary>
         * ヘルプボタンが押されたときのイベント処理
         * </summary>
         *
         * @param sender イベント発生元。
         * @param e      イベント引数。
         */
        private void HelpButton_Click(object sender, System.EventArgs e)
        {
            // A local Form3 used only for this dialog; Form3Object is not used here.
            Form3 helpForm = new Form3(this);
            helpForm.titleLabel.Text = Strings.aa();
            helpForm.messageLabel.Text = Strings.aB();
            // 12pt centred text, the opposite choice to BtnInformation_Click.
            helpForm.messageLabel.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F);
            helpForm.messageLabel.TextAlign = ContentAlignment.MiddleCenter;

            // 操作パネルを右上に表示する。
            helpForm.actionPanel.Top = 0;
            // Puts actionPanel at the top right: Left = ClientSize.Width - actionPanel.Width.
            helpForm.actionPanel.Left = helpForm.ClientSize.Width - helpForm.actionPanel.Width;
            helpForm.actionPanel.Visible = true;
            // Hides toolbarPanel, so only actionPanel is visible in this dialog.
            helpForm.toolbarPanel.Visible = false;

            helpForm.ShowDialog();
            // Disposed after the modal dialog returns, because ShowDialog does not dispose the
            // form itself.
            helpForm.Dispose();
        }

        protected override void Dispose(bool disposing)
        {
            // components holds the designer-created components; it is disposed only on an explicit
            // Dispose call, not from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region フォーム１のデザイナーが記述した処理
        #region Windows フォーム デザイナで生成されたコード

        /** <summary>
            * デザイナ サポートに必要なメソッドです。
            * <br />コード エディタでこのメソッドを変更しないでください。
            * </summary>
            */
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuBase = new System.Windows.Forms.MenuStrip();
            this.btnSetNewStamp = new System.Windows.Forms.ToolStripMenuItem();
            this.btnInformation = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialogAnyFile = new System.Windows.Forms.OpenFileDialog();
            this.labelVersion = new System.Windows.Forms.Label();
            this.btnPaste = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.helpButton = new System.Windows.Forms.Button();
            this.panel = new System.Windows.Forms.Panel();
            this.pictureBoxDeclare = new System.Windows.Forms.PictureBox();
            this.labelReadMe = new System.Windows.Forms.Label();
            this.menuBase.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDeclare)).BeginInit();
            this.SuspendLayout();
            // 
            // menuBase
            // 
            this.menuBase.BackColor = System.Drawing.Color.RosyBrown;
            this.menuBase.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F);
            this.menuBase.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSetNewStamp,
            this.btnInformation});
            this.menuBase.Location = new System.Drawing.Point(0, 0);
            this.menuBase.Name = "menuBase";
            this.menuBase.Size = new System.Drawing.Size(492, 29);
            this.menuBase.TabIndex = 1;
            this.menuBase.Text = "menuBase";
            // 
            // btnSetNewStamp
            // 
            this.btnSetNewStamp.BackColor = System.Drawing.Color.AntiqueWhite;
            this.btnSetNewStamp.Name = "btnSetNewStamp";
            this.btnSetNewStamp.Size = new System.Drawing.Size(118, 25);
            this.btnSetNewStamp.Text = Strings.aD();
            this.btnSetNewStamp.Click += new System.EventHandler(this.BtnSetNewStamp_Click);
            // 
            // btnInformation
            // 
            this.btnInformation.BackColor = System.Drawing.Color.AntiqueWhite;
            this.btnInformation.Name = "btnInformation";
            this.btnInformation.Size = new System.Drawing.Size(121, 25);
            this.btnInformation.Text = Strings.aE();
            this.btnInformation.Click += new System.EventHandler(this.BtnInformation_Click);
            // 
            // openFileDialogAnyFile
            // 
            this.openFileDialogAnyFile.FileName = Strings.ae();
            // 
            // labelVersion
            // 
            this.labelVersion.BackColor = System.Drawing.Color.RosyBrown;
            this.labelVersion.ForeColor = System.Drawing.Color.White;
            this.labelVersion.Location = new System.Drawing.Point(363, 9);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new System.Drawing.Size(80, 15);
            this.labelVersion.TabIndex = 17;
            this.labelVersion.Text = "labelVersion";
            // 
            // btnPaste
            // 
            this.btnPaste.BackColor = System.Drawing.Color.White;
            this.btnPaste.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnPaste.Location = new System.Drawing.Point(64, 294);
            this.btnPaste.Name = "btnPaste";
            this.btnPaste.Size = new System.Drawing.Size(122, 44);
            this.btnPaste.TabIndex = 21;
            this.btnPaste.Text = Strings.ag();
            this.btnPaste.UseVisualStyleBackColor = false;
            this.btnPaste.Click += new System.EventHandler(this.BtnPaste_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.White;
            this.btnExit.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.btnExit.Location = new System.Drawing.Point(391, 308);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(89, 30);
            this.btnExit.TabIndex = 24;
            this.btnExit.Text = Strings.ah();
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // helpButton
            // 
            this.helpButton.BackColor = System.Drawing.Color.White;
            this.helpButton.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.helpButton.Location = new System.Drawing.Point(273, 308);
            this.helpButton.Name = "helpButton";
            this.helpButton.Size = new System.Drawing.Size(106, 30);
            this.helpButton.TabIndex = 25;
            this.helpButton.Text = Strings.aa();
            this.helpButton.UseVisualStyleBackColor = false;
            this.helpButton.Click += new System.EventHandler(this.HelpButton_Click);
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.Gainsboro;
            this.panel.Controls.Add(this.pictureBoxDeclare);
            this.panel.Location = new System.Drawing.Point(0, 32);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(256, 256);
            this.panel.TabIndex = 26;
            // 
            // pictureBoxDeclare
            // 
            this.pictureBoxDeclare.BackColor = System.Drawing.Color.Gainsboro;
            this.pictureBoxDeclare.Location = new System.Drawing.Point(24, 21);
            this.pictureBoxDeclare.Name = "pictureBoxDeclare";
            this.pictureBoxDeclare.Size = new System.Drawing.Size(64, 64);
            this.pictureBoxDeclare.TabIndex = 0;
            this.pictureBoxDeclare.TabStop = false;
            // 
            // labelReadMe
            // 
            this.labelReadMe.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelReadMe.Font = new System.Drawing.Font("ＭＳ Ｐゴシック", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.labelReadMe.Location = new System.Drawing.Point(262, 32);
            this.labelReadMe.Name = "labelReadMe";
            this.labelReadMe.Size = new System.Drawing.Size(230, 256);
            this.labelReadMe.TabIndex = 28;
            this.labelReadMe.Text = "labelReadMe";
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AntiqueWhite;
            this.ClientSize = new System.Drawing.Size(492, 348);
            this.Controls.Add(this.labelReadMe);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.helpButton);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnPaste);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.menuBase);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuBase;
            this.MaximizeBox = false;
            this.Name = "Form1";
            this.Text = Strings.aL();
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuBase.ResumeLayout(false);
            this.menuBase.PerformLayout();
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxDeclare)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        #endregion
    }
}
