/*
 * Provides a window that loads one image by file dialog or drag and drop, turns it upright from
 * its Exif orientation, lets it be resized, rotated, cropped or binarized with adjustable
 * saturation, and saves it as a numbered PNG. frm2mode holds the active tool. Each tool handler
 * first hides what the previous mode showed, then sets up its own controls and records the new
 * mode. Edits replace bmpCurrent, the bitmap that is shown and saved, while the other bitmap
 * fields hold sources, snapshots and the zoomed view. A save ends by asking the parent form how
 * many images exist.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using de;

namespace SyomeiNatsuin
{
    /// <summary>
    /// The form holds one image at a time. The flags blIsScaleToFit and blIsEdited are fixed when a
    /// file is loaded or a crop is made, and they decide which help text and which buttons later
    /// handlers show.
    /// </summary>
    public class Form2 : Form
    {
        // --------------------------------------
        //画像リサイズ
        private const float SIZE_CHANGE_RATIO = 1.0F;
        /// <summary>
        /// SIZE_CHANGE_RATIO is the starting scale factor in resize mode. SIZE_CHANGE_MIN_RATIO is
        /// the step that the minus and plus buttons take from or add to it, so each click changes
        /// the size by one hundredth of the resize source.
        /// </summary>
        private const float SIZE_CHANGE_MIN_RATIO = 0.01F;

        //選択枠
        private const int BORDER_WIDTH = 4;
        /// <summary>
        /// Smallest side, in display pixels, that a dragged selection frame may have. Resize mode
        /// also refuses a step that would make the shorter side of the result fall below it.
        /// </summary>
        private const int MIN_RECT_SIZE = 20;
        /// <summary>
        /// Highest ZoomTrackBar value. The display scale is the bar value plus one, so the range 0
        /// to 4 gives one to five times.
        /// </summary>
        private const int MAX_ZOOM_INDEX = 4;

        //---------------------------------------

        //切り取り関連変数
        private Size sizImageBox;
        /// <summary>
        /// Corner of the selection frame that stays fixed while a corner handle is dragged. Each
        /// handle's MouseDown sets it to the opposite corner, and the matching MouseMove sizes the
        /// frame from it.
        /// </summary>
        private Point pntRectAnchor;
        /// <summary>
        /// Position of ImageBox inside canvasPanel, set to (5, 5) on load. It is folded into
        /// pntMouseFrom so cursor positions can be turned back into frame coordinates.
        /// </summary>
        private Point pntImageOffset;
        /// <summary>
        /// Press point captured at MouseDown. For the frame and its handles it is the press offset
        /// plus pntImageOffset and canvasPanel.Top. The cursor in form coordinates, minus this
        /// point, minus the scroll offset, then gives the frame's location inside ImageBox. The
        /// scroll handle stores its raw press offset here instead.
        /// </summary>
        private Point pntMouseFrom;
        /// <summary>
        /// Set when a drag starts on the frame, a corner handle or the scroll handle, and cleared
        /// on the matching MouseUp. The move handlers ignore events while it is false.
        /// </summary>
        private bool blIsDragging;
        /// <summary>
        /// Canvas location in form coordinates, taken on load. The whole-frame drag compares the
        /// cursor with it to detect that the pointer has left the canvas.
        /// </summary>
        private Point pntCanvasLocation;
        /// <summary>
        /// Image as loaded, after Exif correction. Undo copies from it and never modifies it.
        /// </summary>
        private Bitmap bmpOriginal;
        /// <summary>
        /// The working image. It is displayed in most modes, every edit replaces it, and save
        /// writes it. Handlers dispose the old bitmap before assigning a new one.
        /// </summary>
        private Bitmap bmpCurrent;
        /// <summary>
        /// Mode-dependent scratch bitmap. It serves as the fixed source for resize steps, the
        /// guide-line overlay while rotating, the grayscale buffer while binarizing, and the source
        /// for saturation changes.
        /// </summary>
        private Bitmap bmpWork;
        /// <summary>
        /// Snapshot of bmpCurrent taken when a file loads or rotation mode starts. Every rotation
        /// is recomputed from it with the total angle, so one-degree steps never resample an
        /// already rotated image. Binarizing reuses it as the black-and-white mask.
        /// </summary>
        private Bitmap bmpTemp;
        /// <summary>
        /// Copy of bmpCurrent taken just before the latest crop. Undo's Yes answer restores it in
        /// preference to bmpOriginal.
        /// </summary>
        private Bitmap bmpBeforeCrop;
        /// <summary>
        /// Current editing mode. Tool handlers read it to decide what to hide before switching, and
        /// write the new value at the end.
        /// </summary>
        private EditMode frm2mode;
        /// <summary>
        /// True when the loaded image reached or exceeded the canvas in at least one dimension and
        /// was shown with PictureBoxSizeMode.Zoom. It picks between the small-image and large-image
        /// help texts and resize controls.
        /// </summary>
        private bool blIsScaleToFit;
        /// <summary>
        /// Total rotation in degrees applied to bmpTemp, with positive meaning clockwise on screen
        /// in GDI+. It is reset to zero on load and whenever rotation mode is entered.
        /// </summary>
        private float fltRotateAngle;

        //拡大表示
        private Bitmap bmpZoom;
        /// <summary>
        /// bmpUndo holds bmpCurrent from before the latest crop or filter, for the crop undo and
        /// filter cancel buttons. bmpZoom, declared just above, is the enlarged copy of bmpCurrent
        /// that ImageBox shows while cropping or filtering.
        /// </summary>
        private Bitmap bmpUndo;
        /// <summary>
        /// Set only after a crop has been made. It is cleared on load, on crop undo and on undo's
        /// No answer. Save uses it to decide whether to re-enable opening a file or to offer undo.
        /// </summary>
        private bool blIsEdited;
        /// <summary>
        /// Threshold found by GetThreshold255 for the latest binarization, on the 0 to 255 gray
        /// scale.
        /// </summary>
        private int intThreshold;
        /// <summary>
        /// Saturation factor for the filter mode, where 1.0 leaves colours unchanged. The buttons
        /// move it in tenths between 0.0 and 10.0.
        /// </summary>
        private float fltSaturation;

        //親フォーム
        private Form1 fm1;

        private IContainer components;
        private Panel menuPanel;
        private Label closeLabel;
        private Label saveLabel;
        private GroupBox filterGroupBox;
        private Label filterCancelLabel;
        private Label filterLabel;
        private Label resizeLabel;
        private GroupBox cropGroupBox;
        private Label cropLabel;
        private Label cropUndoLabel;
        private Label cropCancelLabel;
        private Label rotateLabel;
        private Label openFileLabel;
        private Panel operationPanel;
        private Button plusButton;
        private Button minusButton;
        private Panel canvasPanel;
        private Panel zoomPanel;
        internal TrackBar ZoomTrackBar;
        internal Button ZoomInButton;
        internal Button ZoomOutButton;
        private Label zoomRatioLabel;
        private Label infoLabel;
        private StatusStrip statusStrip;
        private OpenFileDialog openFileDialog;
        internal PictureBox ImageBox;
        private SizableRectangle selectRectangle;
        private RadioButton horizontalLineRadioButton;
        private RadioButton verticalLineRadioButton;
        private Label undoLabel;
        private Panel rotatePanel;
        private Label rotateTitleLabel;
        private Label rotateRightLabel;
        private Label rotateLeftLabel;
        private Label guideTitleLabel;
        private Label sizeInfoLabel;
        private Button fitButton;
        private Panel scrollPanel;
        internal Label ScrollHandle;
        private Panel guidePanel;
        private Label zoomTitleLabel;

        /// <summary>
        /// Size the selection frame starts with. RectMouseDown overwrites it with the frame's
        /// current size, so a later crop session starts at the last size used.
        /// </summary>
        private Size sizSelectRectangle = new Size(58, 58);//選択長方形サイズ
        /// <summary>
        /// Scale factor applied to bmpWork in resize mode. It carries over between resize sessions
        /// because only the fit button resets it.
        /// </summary>
        private float fltSizeChangeRatio = SIZE_CHANGE_RATIO;
        /// <summary>
        /// Display scale for the crop and filter views, equal to ZoomTrackBar.Value plus one. Crop
        /// coordinates are divided by it to reach bmpCurrent pixels.
        /// </summary>
        private int intZoomRatio = 1;
        /// <summary>
        /// Scroll offset saved at crop time, as AutoScrollPosition reports it (zero or negative),
        /// so crop undo can return to the same view.
        /// </summary>
        private Point pntScrollPosition = Point.Empty;

        /// <summary>
        /// The parent form is kept so a successful save can show its help button and ask it how
        /// many images exist.
        /// </summary>
        public Form2(Form1 _f1)
        {
            InitializeComponent();
            fm1 = _f1;
        }

        // 画面初期化
        private void Form2_Load(object sender, EventArgs e)
        {
            // Load only arranges controls. Nothing except the open button is enabled until a file
            // has been read.
            pntCanvasLocation = canvasPanel.Location;
            canvasPanel.AutoScrollMargin = new Size(5, 5);
            // ImageBox sits five pixels in from the canvas corner. The same offset is kept in
            // pntImageOffset for the mouse arithmetic.
            pntImageOffset = new Point(5, 5);
            ImageBox.Location = pntImageOffset;
            ImageBox.AllowDrop = true;

            // AutoSize until a file is read. The open and drop handlers switch to CenterImage or
            // Zoom, and the tools switch back to AutoSize.
            ImageBox.SizeMode = PictureBoxSizeMode.AutoSize;
            ImageBox.Visible = false;
            // KeyPreview lets Form2_KeyDown see Return and Escape even while the selection frame
            // has focus.
            this.KeyPreview = true;
            // Parenting the frame to ImageBox makes its Location measured in ImageBox pixels,
            // which is what CropSelection divides by the zoom factor.
            selectRectangle.Parent = this.ImageBox;
            selectRectangle.BackColor = Color.Transparent;
            selectRectangle.Visible = false;

            closeLabel.BackColor = Color.White;

            minusButton.Visible = false;
            plusButton.Visible = false;

            // Several panels and the fit button are moved from their designer positions here, so
            // their final places are set in this method.
            rotatePanel.Location = new Point(290, 10);
            rotatePanel.Visible = false;
            scrollPanel.Left = 5;

            sizeInfoLabel.Visible = false;
            fitButton.Location = new Point(279, 26);
            fitButton.Visible = false;

            scrollPanel.Visible = false;
            guidePanel.Visible = false;

            verticalLineRadioButton.Checked = true;

            guidePanel.Location = new Point(265, 10);
            zoomPanel.Visible = false;

            // Mode starts at Loaded although no image exists yet. The tool labels are disabled
            // just below, so the mode is not acted on until a file is read.
            SetStampRefButtonStatus(true);
            frm2mode = EditMode.Loaded;
            undoLabel.Enabled = false;
            undoLabel.BackColor = System.Drawing.Color.Gainsboro;
            SetButtonStatus(false);
            infoLabel.Text = GetInitialString();
        }

        //参照ボタン欄のボタンの背景色、活性、非活性の状態を指定する
        private void SetStampRefButtonStatus(bool enabled)
        {

            // Toggles the open-file label between enabled on white and disabled on gray.
            if (enabled)
            {
                openFileLabel.BackColor = System.Drawing.Color.White;
            }
            else
            {
                openFileLabel.BackColor = System.Drawing.Color.Gainsboro;
            }

            openFileLabel.Enabled = enabled;

        }

        /// <summary>
        /// Switches the five main tools (resize, rotate, crop, filter, save) together. In either
        /// case it disables and grays crop cancel, crop undo and filter cancel, which callers
        /// enable individually when a tool starts.
        /// </summary>
        private void SetButtonStatus(bool enabled)
        {
            if (enabled)
            {
                resizeLabel.BackColor = System.Drawing.Color.White;
                rotateLabel.BackColor = System.Drawing.Color.White;
                cropLabel.BackColor = System.Drawing.Color.White;
                filterLabel.BackColor = System.Drawing.Color.White;
                saveLabel.BackColor = System.Drawing.Color.White;
            }
            else
            {
                resizeLabel.BackColor = System.Drawing.Color.Gainsboro;
                rotateLabel.BackColor = System.Drawing.Color.Gainsboro;
                cropLabel.BackColor = System.Drawing.Color.Gainsboro;
                filterLabel.BackColor = System.Drawing.Color.Gainsboro;
                saveLabel.BackColor = System.Drawing.Color.Gainsboro;
            }

            resizeLabel.Enabled = enabled;
            rotateLabel.Enabled = enabled;
            cropLabel.Enabled = enabled;
            filterLabel.Enabled = enabled;
            saveLabel.Enabled = enabled;

            cropCancelLabel.BackColor = Color.Gainsboro;
            cropUndoLabel.BackColor = Color.Gainsboro;
            filterCancelLabel.BackColor = Color.Gainsboro;

            cropCancelLabel.Enabled = false;
            cropUndoLabel.Enabled = false;
            filterCancelLabel.Enabled = false;
        }

        //初期情報を返す
        private string GetInitialString()
        {
            // Builds the help text shown in infoLabel before any file is opened, from consecutive
            // pieces of the Strings table.
            return Strings.al() + Strings.aM()
                    + Strings.am() + Strings.aN()
                    + Strings.an() + Strings.aO()
                    + Strings.ao() + Strings.aP()
                    + Strings.ap() + Strings.aQ()
                    + Strings.aq() + Strings.aR()
                    + Strings.ar();
        }

        // ファイル選択
        private void openFileLabel_Click(object sender, EventArgs e)
        {

            // Single selection only. The chosen file is the one read.
            openFileDialog.Multiselect = false;
            openFileDialog.FileName = Strings.o();

            openFileDialog.Filter = Strings.aS();
            // FilterIndex is one-based and picks the sixth entry of the filter string as the
            // default.
            openFileDialog.FilterIndex = 6;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                // Nothing below runs unless ReadFileAndStore succeeds, so a cancelled or failed
                // open leaves the current image and mode as they were.
                if (ReadFileAndStore(openFileDialog.FileName) == true)
                {

                    // 初期化
                    if (bmpTemp != null)
                    {
                        bmpTemp.Dispose();
                    }

                    //回転時の元画像
                    bmpTemp = new Bitmap(bmpCurrent);

                    // ImageBox is stretched to the canvas so the comparison below is against the
                    // visible area. Example with the designer's 661 by 263 canvas: a 300 by 200
                    // image is smaller in both dimensions and is centred at natural size, while a
                    // 300 by 300 image exceeds the height and is zoomed to fit.
                    ImageBox.Size = canvasPanel.Size;

                    //担当者印画像がキャンバスのサイズより小さい時
                    if (bmpCurrent.Width < ImageBox.Width && bmpCurrent.Height < ImageBox.Height)
                    {
                        blIsScaleToFit = false;

                        ImageBox.SizeMode = PictureBoxSizeMode.CenterImage;

                        infoLabel.Text = GetSmallImageInfo();
                    }
                    else
                    {
                        blIsScaleToFit = true;

                        ImageBox.SizeMode = PictureBoxSizeMode.Zoom;

                        infoLabel.Text = GetLargeImageInfo();
                    }

                    // The display shows bmpCurrent itself rather than a copy.
                    ImageBox.Image = bmpCurrent;
                    ImageBox.Visible = true;

                    SetButtonStatus(true);

                    rotatePanel.Visible = true;

                    // 初期状態
                    frm2mode = EditMode.Loaded;
                    // A new file resets to the loaded state with no edits. The two DragDrop
                    // handlers repeat this same block.
                    blIsEdited = false;
                }
            }

        }

        //表示用文字列情報を渡すメソッド（小さい画像）
        private string GetSmallImageInfo()
        {
            // Help text for an image shown centred at natural size.
            return Strings.@as() + Strings.aT()
                        + Strings.at()
                        + Strings.aU()
                        + Strings.au();
        }

        //表示用文字列情報を渡すメソッド（大きい画像）
        private string GetLargeImageInfo()
        {
            // Help text for an image scaled to fit. Undo also shows it after either answer.
            return Strings.aV() + Strings.av()
                        + Strings.at()
                        + Strings.aW()
                        + Strings.aw()
                        + Strings.aX()
                        + Strings.ax()
                        + Strings.aY()
                        + Strings.ay()
                        + Strings.aZ()
                        + Strings.az()
                        + Strings.BA()
                        + Strings.Ba();
        }


        //ビットマップ回転（Exif情報）
        private Bitmap BitmapRotate(Bitmap bmp, PropertyItem pi)
        {
            // Turns the bitmap in place to undo the Exif orientation and returns the same object.
            // With no orientation tag the bitmap is returned untouched.
            if (pi != null)
            {
                RotateFlipType rotateType = RotateFlipType.RotateNoneFlipNone;
                // The tag value is read as a 16-bit number from its first two bytes in machine
                // byte order. Values outside 1 to 8 match no case and leave rotateType at no
                // rotation.
                switch ((Orientation)System.BitConverter.ToUInt16(pi.Value, 0))
                {
                    case Orientation.FlipHorizontal:
                        rotateType = RotateFlipType.RotateNoneFlipX;
                        break;
                    case Orientation.Rotate180:
                        rotateType = RotateFlipType.Rotate180FlipNone;
                        break;
                    case Orientation.Rotate180FlipHorizontal:
                        rotateType = RotateFlipType.Rotate180FlipX;
                        break;
                    case Orientation.Rotate90FlipHorizontal:
                        rotateType = RotateFlipType.Rotate90FlipX;
                        break;
                    case Orientation.Rotate90:
                        rotateType = RotateFlipType.Rotate90FlipNone;
                        break;
                    case Orientation.Rotate270FlipHorizontal:
                        rotateType = RotateFlipType.Rotate270FlipX;
                        break;
                    case Orientation.Rotate270:
                        rotateType = RotateFlipType.Rotate270FlipNone;
                        break;
                    case Orientation.Normal:
                        break;
                }

                // RotateFlip changes the bitmap itself, so the caller's reference already holds
                // the upright image.
                bmp.RotateFlip(rotateType);

                // The tag is rewritten as Normal on the bitmap so anything reading it later does
                // not turn the already upright pixels a second time.
                pi.Value = System.BitConverter.GetBytes((ushort)Orientation.Normal);
                bmp.SetPropertyItem(pi);
            }

            return bmp;
        }

        //ファイルデータの取得
        private bool ReadFileAndStore(string filePath)
        {
            // 指定したファイルが存在しているかを確認
            if (System.IO.File.Exists(filePath) == false)
            {
                // 存在しない場合は終了
                return false;
            }

            // 拡張子
            string extension = System.IO.Path.GetExtension(filePath).ToLower();
            // 指定した拡張子以外は対象外なので終了
            if (extension != Strings.BB()
                && extension != Strings.Bb()
                && extension != Strings.BC()
                && extension != Strings.s()
                && extension != Strings.Bc()
                && extension != Strings.BD()
                && extension != Strings.Bd()
                )
            {
                // The lower-cased extension must equal one of seven values from the Strings table.
                // Any other extension is refused before the file is opened.
                return false;
            }

            // ファイルを読み込み
            Bitmap bmp = null;
            System.Drawing.Imaging.PropertyItem piExif = null;
            try
            {
                // The file is opened inside the try, so a file that another program holds is
                // reported like one that cannot be decoded.
                using (System.IO.FileStream imageFileStream =
                        new System.IO.FileStream(filePath, System.IO.FileMode.Open,
                        System.IO.FileAccess.Read))
                {
                    // A format that decodes to something other than a Bitmap makes this cast
                    // throw, and the catch reports it like any other read failure.
                    bmp = (Bitmap)Image.FromStream(imageFileStream);
                    // The tag is looked up, and the image turned and copied, while the stream is
                    // still open, because an image created by FromStream can still need its
                    // source stream for property and pixel access.
                    piExif = bmp.PropertyItems.FirstOrDefault(pi => pi.Id == 0x0112);

                    //Exifの向きに合わせて回転
                    bmp = BitmapRotate(bmp, piExif);

                    //元画像
                    if (bmpOriginal != null)
                    {
                        bmpOriginal.Dispose();
                    }
                    // Two copies are drawn from the decoded image: one kept as the untouched
                    // original, one for editing.
                    bmpOriginal = new Bitmap(bmp);
                    //作業画像
                    if (bmpCurrent != null)
                    {
                        bmpCurrent.Dispose();
                    }
                    bmpCurrent = new Bitmap(bmp);
                }
            }
            catch (Exception ex)
            {
                // A failure to open or decode is shown, and the previous bmpOriginal and
                // bmpCurrent are left as they were.
                MessageBox.Show(Strings.p() + filePath + Strings.Q()
                    + System.Environment.NewLine + Strings.q() + ex.Message, Strings.R()
                    , System.Windows.Forms.MessageBoxButtons.OK);
                // Failure returns false, so callers skip all display and mode changes.
                return false;
            }

            //回転角度は読み込んだ画像から数え直す
            fltRotateAngle = 0;

            //読み込んだ時点で解放しておく
            bmp.Dispose();
            // Only the two copies survive. The decoded bitmap tied to the stream was freed just
            // above.
            return true;

        }

        //ドラッグエンターでの処理
        private void ImageBox_DragEnter(object sender, DragEventArgs e)
        {
            // A drag is accepted only in Loaded mode, and only when every dropped file has an
            // allowed extension. One unsupported file rejects the whole drop, and once editing has
            // started any drop is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)
            && frm2mode == EditMode.Loaded)
            {
                foreach (string fileName in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    string extension = System.IO.Path.GetExtension(fileName).ToLower();
                    if (extension != Strings.BB()
                && extension != Strings.Bb()
                && extension != Strings.BC()
                && extension != Strings.s()
                && extension != Strings.Bc()
                && extension != Strings.BD()
                && extension != Strings.Bd())
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
                // Copy tells the drag source that the files are only read, not moved.
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }


        }

        // ドラッグアンドドロップ
        private void ImageBox_DragDrop(object sender, DragEventArgs e)
        {
            // Only the first of several dropped files is read; the rest are ignored.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] strFileInfo = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (strFileInfo.Length > 0)
                {
                    // On success this repeats the open dialog's reset: a new rotation source, the
                    // fit-or-centre choice, the help text, enabled tools and Loaded mode.
                    if (ReadFileAndStore(strFileInfo[0]) == true)
                    {

                        // 初期化
                        if (bmpTemp != null)
                        {
                            bmpTemp.Dispose();
                        }

                        //回転時の元画像
                        bmpTemp = new Bitmap(bmpCurrent);

                        ImageBox.Size = canvasPanel.Size;

                        //担当者印画像がキャンバスのサイズより小さい時
                        if (bmpCurrent.Width < ImageBox.Width && bmpCurrent.Height < ImageBox.Height)
                        {
                            blIsScaleToFit = false;

                            ImageBox.SizeMode = PictureBoxSizeMode.CenterImage;

                            infoLabel.Text = GetSmallImageInfo();
                        }
                        else
                        {
                            blIsScaleToFit = true;

                            ImageBox.SizeMode = PictureBoxSizeMode.Zoom;

                            infoLabel.Text = GetLargeImageInfo();

                        }

                        ImageBox.Image = bmpCurrent;
                        ImageBox.Visible = true;

                        SetButtonStatus(true);

                        rotatePanel.Visible = true;

                        // 初期状態
                        frm2mode = EditMode.Loaded;
                        blIsEdited = false;
                    }
                }
            }

        }

        //キャンバスパネルのドラッグエンター
        private void canvasPanel_DragEnter(object sender, DragEventArgs e)
        {
            // Same acceptance rules as the ImageBox drag, so a drop works whether it lands on the
            // picture or on the empty canvas around it.
            if (e.Data.GetDataPresent(DataFormats.FileDrop)
            && frm2mode == EditMode.Loaded)
            {
                foreach (string fileName in (string[])e.Data.GetData(DataFormats.FileDrop))
                {
                    string extension = System.IO.Path.GetExtension(fileName).ToLower();
                    if (extension != Strings.BB()
                        && extension != Strings.Bb()
                        && extension != Strings.BC()
                        && extension != Strings.s()
                        && extension != Strings.Bc()
                        && extension != Strings.BD()
                        && extension != Strings.Bd())
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        //キャンバスパネルのドラッグドロップ
        private void canvasPanel_DragDrop(object sender, DragEventArgs e)
        {
            // Reads the first dropped file with the same steps as ImageBox_DragDrop.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] fileInfo = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (fileInfo.Length > 0)
                {
                    if (ReadFileAndStore(fileInfo[0]) == true)
                    {

                        // 初期化
                        if (bmpTemp != null)
                        {
                            bmpTemp.Dispose();
                        }

                        //回転時の元画像
                        bmpTemp = new Bitmap(bmpCurrent);

                        ImageBox.Size = canvasPanel.Size;

                        //担当者印画像がキャンバスのサイズより小さい時
                        if (bmpCurrent.Width < ImageBox.Width && bmpCurrent.Height < ImageBox.Height)
                        {
                            blIsScaleToFit = false;

                            ImageBox.SizeMode = PictureBoxSizeMode.CenterImage;

                            infoLabel.Text = GetSmallImageInfo();
                        }
                        else
                        {
                            blIsScaleToFit = true;

                            ImageBox.SizeMode = PictureBoxSizeMode.Zoom;

                            infoLabel.Text = GetLargeImageInfo();

                        }

                        ImageBox.Image = bmpCurrent;
                        ImageBox.Visible = true;

                        SetButtonStatus(true);

                        rotatePanel.Visible = true;

                        // 初期状態
                        frm2mode = EditMode.Loaded;
                        blIsEdited = false;
                    }
                }
            }
        }


        //サイズ変更モード
        private void resizeLabel_Click(object sender, EventArgs e)
        {
            // Coming from Loaded, the open button and the 90-degree rotate panel are hidden, and
            // the picture switches to AutoSize so it is shown at true pixel size.
            if (frm2mode == EditMode.Loaded)
            {
                SetStampRefButtonStatus(false);
                rotatePanel.Visible = false;
                ImageBox.SizeMode = PictureBoxSizeMode.AutoSize;
            }
            else if (frm2mode == EditMode.Rotating)
            {
                minusButton.Visible = false;
                plusButton.Visible = false;
                guidePanel.Visible = false;
                verticalLineRadioButton.Checked = true;
            }
            else if (frm2mode == EditMode.Cropping)
            {

                //確認用のメッセージボックスを表示する
                if (selectRectangle.Visible)
                {
                    // While a selection frame is visible, the switch is refused with a message, so
                    // an unfinished selection is not dropped silently.
                    MessageBox.Show(Strings.BE(), Strings.Be());
                    return;
                }
                // Leaving crop mode resets the zoom to 1x. If the value actually changes,
                // ValueChanged rebuilds bmpZoom at that scale.
                this.ZoomTrackBar.Value = 0;
                this.zoomPanel.Visible = false;
                this.cropUndoLabel.Enabled = false;
            }
            else if (frm2mode == EditMode.Filtering)
            {
                this.ZoomTrackBar.Value = 0;
                this.zoomPanel.Visible = false;
                this.filterCancelLabel.Enabled = false;
                this.minusButton.Visible = false;
                this.plusButton.Visible = false;
                this.sizeInfoLabel.Visible = false;
            }

            // bmpWork becomes a fixed copy of the image as it stood on entering resize mode. Every
            // minus, plus and fit step scales this copy, so repeated steps never scale an already
            // scaled result.
            if (bmpWork != null)
            {
                bmpWork.Dispose();
            }

            bmpWork = new Bitmap(bmpCurrent);

            ImageBox.Image = bmpCurrent;
            ImageBox.Refresh();

            // Shows the starting width and height of bmpCurrent between pieces of the Strings
            // table.
            sizeInfoLabel.Text = Strings.BF() + bmpCurrent.Width.ToString()
                        + Strings.Bf() + bmpCurrent.Height.ToString()
                        + Strings.BG();
            sizeInfoLabel.Visible = true;

            // Large images get the fit button and the scroll strip. Small images get the minus and
            // plus buttons straight away.
            if (blIsScaleToFit)
            {
                fitButton.Text = Strings.Bg();
                fitButton.Visible = true;
                scrollPanel.Visible = true;
                minusButton.Visible = false;
                plusButton.Visible = false;

                infoLabel.Text = GetResizeLargeInfo();
            }
            else
            {
                fitButton.Visible = false;
                scrollPanel.Visible = false;

                minusButton.Text = Strings.BH();
                plusButton.Text = Strings.Bh();
                minusButton.Visible = true;
                plusButton.Visible = true;

                infoLabel.Text = GetResizeSmallInfo();

            }


            // Resizing is recorded last, after the controls of the old mode are gone.
            this.frm2mode = EditMode.Resizing;

        }

        //幅合わせ
        private void fitButton_Click(object sender, EventArgs e)
        {
            // In resize mode this button toggles between fitting the width to 794 pixels and
            // returning to the unscaled source. The label's current text tells which state it is
            // in.
            if (frm2mode == EditMode.Resizing)
            {
                int intWidth, intHeight;

                if (fitButton.Text == Strings.Bg())
                {
                    // The scale is chosen so the width becomes 794. Example: a 1588 by 1000 source
                    // gives a ratio of 0.5 and a result of 794 by 500, while a 397-pixel-wide
                    // source doubles.
                    fltSizeChangeRatio = 794f / bmpWork.Width;
                    intWidth = (int)(bmpWork.Width * fltSizeChangeRatio);
                    intHeight = (int)(bmpWork.Height * fltSizeChangeRatio);

                    sizeInfoLabel.Text = Strings.BF() + intWidth.ToString()
                        + Strings.Bf() + intHeight.ToString()
                        + Strings.BG();


                    if (bmpCurrent != null)
                    {
                        bmpCurrent.Dispose();
                    }

                    // ImageBox is pointed at the new bitmap at once because the old one was
                    // disposed above.
                    bmpCurrent = SizeChangeBitmap(bmpWork, fltSizeChangeRatio);
                    ImageBox.Image = bmpCurrent;

                    minusButton.Text = Strings.BH();
                    plusButton.Text = Strings.Bh();
                    minusButton.Visible = true;
                    plusButton.Visible = true;
                    // After fitting, minus and plus allow fine steps from the fitted ratio, and
                    // the label flips so the next click undoes the fit.
                    fitButton.Text = Strings.BI();
                }
                else
                {
                    // Back to ratio 1.0: the result is a same-size copy of bmpWork, and the
                    // fine-step buttons are hidden again.
                    fltSizeChangeRatio = SIZE_CHANGE_RATIO;
                    intWidth = bmpWork.Width;
                    intHeight = bmpWork.Height;
                    sizeInfoLabel.Text = Strings.BF() + intWidth.ToString()
                        + Strings.Bf() + intHeight.ToString()
                        + Strings.BG();

                    if (bmpCurrent != null)
                    {
                        bmpCurrent.Dispose();
                    }

                    bmpCurrent = SizeChangeBitmap(bmpWork, fltSizeChangeRatio);
                    ImageBox.Image = bmpCurrent;


                    minusButton.Visible = false;
                    plusButton.Visible = false;


                    fitButton.Text = Strings.Bg();
                }

            }
            else if (frm2mode == EditMode.Cropping)
            {

                // In crop mode the same button moves the frame to the top left of the visible
                // area. AutoScrollPosition is negative when scrolled, so negating it gives the
                // scrolled distance. Subtracting BORDER_WIDTH puts the frame's inner edge on that
                // pixel.
                selectRectangle.Left = -this.canvasPanel.AutoScrollPosition.X - BORDER_WIDTH;
                selectRectangle.Top = -this.canvasPanel.AutoScrollPosition.Y - BORDER_WIDTH;

            }
        }

        /// <summary>
        /// Resize help for natural-size images, chosen when blIsScaleToFit is false.
        /// </summary>
        private string GetResizeSmallInfo()
        {
            return Strings.Bi() + Strings.BJ();
        }

        private string GetResizeLargeInfo()
        {
            return Strings.Bj() + Strings.BK()
                    + Strings.Bk()
                    + Strings.BL()
                    + Strings.Bl()
                    + Strings.BM()
                    + Strings.Bm()
                    + Strings.BN()
                    + Strings.Bn()
                    + Strings.BO()
                    + Strings.Bo()
                    + Strings.BP()
                    + Strings.Bp();
        }

        //回転モード
        private void rotateLabel_Click(object sender, EventArgs e)
        {
            // Entry into rotation mode follows the same pattern as the other tools: hide what the
            // previous mode showed, then build the rotation controls.
            if (frm2mode == EditMode.Loaded)
            {
                SetStampRefButtonStatus(false);
                rotatePanel.Visible = false;
                ImageBox.SizeMode = PictureBoxSizeMode.AutoSize;
            }
            else if (frm2mode == EditMode.Resizing)
            {
                minusButton.Visible = false;
                plusButton.Visible = false;
                fitButton.Visible = false;
                sizeInfoLabel.Visible = false;
                scrollPanel.Visible = false;
            }
            else if (frm2mode == EditMode.Cropping)
            {
                //確認用のメッセージボックスを表示する
                if (selectRectangle.Visible)
                {
                    MessageBox.Show(Strings.BE(), Strings.Be());
                    return;
                }

                this.ZoomTrackBar.Value = 0;
                this.zoomPanel.Visible = false;
                this.cropUndoLabel.Enabled = false;
            }
            else if (frm2mode == EditMode.Filtering)
            {
                this.ZoomTrackBar.Value = 0;
                this.zoomPanel.Visible = false;
                this.filterCancelLabel.Enabled = false;
            }

            if (bmpTemp != null)
            {
                bmpTemp.Dispose();
            }
            // Fresh rotation source taken from the image as it is now, so rotations are measured
            // from this point.
            bmpTemp = new Bitmap(bmpCurrent);

            guidePanel.Visible = true;
            // The guide overlay is built on a copy and ImageBox shows that copy, so the lines
            // never end up in bmpCurrent or the saved file.
            DrawGuideLines();

            ImageBox.Image = bmpWork;
            ImageBox.Refresh();

            // Rotation restarts at zero on each entry into the mode, matching the new bmpTemp.
            fltRotateAngle = 0;

            minusButton.Text = Strings.BQ();
            plusButton.Text = Strings.Bq();
            minusButton.Visible = true;
            plusButton.Visible = true;

            // The help text depends only on how the image was first shown, not on the edits made
            // since.
            if (!blIsScaleToFit)
            {
                infoLabel.Text = GetRotateSmallInfo();
            }
            else
            {
                infoLabel.Text = GetRotateLargeInfo();
            }

            // Rotating is recorded last, so the minus and plus buttons now turn the image.
            this.frm2mode = EditMode.Rotating;
        }

        //補助線を描いた表示用画像を作る
        private void DrawGuideLines()
        {
            if (bmpWork != null)
            {
                bmpWork.Dispose();
            }
            bmpWork = new Bitmap(bmpCurrent);

            Graphics g = Graphics.FromImage(bmpWork);
            if (verticalLineRadioButton.Checked)
            {
                // The loop runs over the ImageBox size rather than the bitmap size. GDI+ clips any
                // line past the bitmap edge.
                for (int x = 0; x < ImageBox.Width; x += 10)
                {
                    g.DrawLine(Pens.DarkGray, x, 0, x, ImageBox.Height);
                }
            }
            else
            {
                for (int y = 0; y < ImageBox.Height; y += 10)
                {
                    g.DrawLine(Pens.DarkGray, 0, y, ImageBox.Width, y);
                }
            }
            // The Graphics is disposed explicitly; the lines are already in bmpWork.
            g.Dispose();
        }

        /// <summary>
        /// Rotation help text. The small and large versions share their last three pieces.
        /// </summary>
        private string GetRotateSmallInfo()
        {
            return Strings.BR() + Strings.Br()
                    + Strings.BS()
                    + Strings.Bs()
                    + Strings.BT();
        }

        private string GetRotateLargeInfo()
        {
            return Strings.Bt() + Strings.BU()
                    + Strings.Bu()
                    + Strings.BV()
                    + Strings.BS()
                    + Strings.Bs()
                    + Strings.BT();
        }

        //マイナスボタン
        private void minusButton_Click(object sender, EventArgs e)
        {
            // The minus button's meaning depends on the mode: lower the saturation, shrink by one
            // step, or turn one degree anticlockwise.
            if (frm2mode == EditMode.Filtering)
            {
                // The float is stepped and then rounded to one decimal in double so repeated
                // tenths do not drift. Example: 1.0 minus 0.1f is roughly 0.89999998 before
                // rounding and 0.9 after.
                double satu = fltSaturation - 0.1f;
                //四捨五入
                satu = Math.Round(satu, 1, MidpointRounding.AwayFromZero);

                fltSaturation = (float)satu;

                // Clamped at zero, which ChangeSaturation turns into a pure luminance gray.
                if (fltSaturation < 0.0F)
                {
                    fltSaturation = 0.0F;
                }

                sizeInfoLabel.Text = Strings.Bv() + fltSaturation.ToString();

                if (bmpCurrent != null)
                {
                    bmpCurrent.Dispose();
                }
                // Each change is applied to bmpWork, the binarized image taken on entering filter
                // mode, so the factor is absolute rather than cumulative.
                bmpCurrent = ChangeSaturation(bmpWork, fltSaturation);

                // Calling the zoom handler directly rebuilds bmpZoom from the new bmpCurrent at
                // the current scale and shows it.
                ZoomTrackBar_ValueChanged(null, null);

            }
            else if (frm2mode == EditMode.Resizing)
            {
                //１％づつ

                int intWidth = (int)(bmpWork.Width * (fltSizeChangeRatio - SIZE_CHANGE_MIN_RATIO));
                // Candidate size one step smaller. Example: a 100 by 20 source at ratio 1.0 gives
                // 99 by 19, because 20 times 0.99 is 19.8 and the cast truncates.
                int intHeight = (int)(bmpWork.Height * (fltSizeChangeRatio - SIZE_CHANGE_MIN_RATIO));

                //最小このサイズ
                if (Math.Min(intWidth, intHeight) < MIN_RECT_SIZE)
                {
                    // When the shorter side would fall below MIN_RECT_SIZE, the ratio is left
                    // unchanged and the image is rebuilt and shown at the current ratio instead.
                    intWidth = (int)(bmpWork.Width * fltSizeChangeRatio);
                    intHeight = (int)(bmpWork.Height * fltSizeChangeRatio);
                }
                else
                {
                    // Only a step that keeps both sides at 20 or more lowers the stored ratio.
                    fltSizeChangeRatio -= SIZE_CHANGE_MIN_RATIO;
                }
                sizeInfoLabel.Text = Strings.BF() + intWidth.ToString()
                    + Strings.Bf() + intHeight.ToString()
                    + Strings.BG();

                if (bmpCurrent != null)
                {
                    bmpCurrent.Dispose();
                }
                bmpCurrent = SizeChangeBitmap(bmpWork, fltSizeChangeRatio);
                ImageBox.Image = bmpCurrent;
            }
            else if (frm2mode == EditMode.Rotating)
            {
                // One degree anticlockwise. x and y are the image centre, used as the pivot.
                fltRotateAngle--;
                int x = bmpCurrent.Width / 2;
                int y = bmpCurrent.Height / 2;
                if (bmpCurrent != null)
                {
                    bmpCurrent.Dispose();
                }

                // The rotation is recomputed from bmpTemp with the running total, then the guide
                // overlay is redrawn over the new result.
                bmpCurrent = RotateBitmap(bmpTemp, fltRotateAngle, x, y);

                DrawGuideLines();
                ImageBox.Image = bmpWork;
                ImageBox.Refresh();
            }
        }

        //プラスボタン
        private void plusButton_Click(object sender, EventArgs e)
        {
            // Mirror of minusButton_Click with the opposite step. Saturation is capped at 10.0,
            // while resize has no upper bound.
            if (frm2mode == EditMode.Filtering)
            {
                double satu = fltSaturation + 0.1f;
                //四捨五入
                satu = Math.Round(satu, 1, MidpointRounding.AwayFromZero);

                fltSaturation = (float)satu;

                if (fltSaturation > 10.0F)
                {
                    fltSaturation = 10.0F;
                }

                sizeInfoLabel.Text = Strings.Bv() + fltSaturation.ToString();

                if (bmpCurrent != null)
                {
                    bmpCurrent.Dispose();
                }
                bmpCurrent = ChangeSaturation(bmpWork, fltSaturation);

                ZoomTrackBar_ValueChanged(null, null);

            }
            else if (frm2mode == EditMode.Resizing)
            {
                // The ratio grows first, and the shown size is read back from the rebuilt bitmap.
                // Because the float ratio is inexact and the product is truncated, a 200-pixel
                // side at ratio 1.01 can come out at 201 rather than 202.
                fltSizeChangeRatio += SIZE_CHANGE_MIN_RATIO;
                if (bmpCurrent != null)
                {
                    bmpCurrent.Dispose();
                }

                bmpCurrent = SizeChangeBitmap(bmpWork, fltSizeChangeRatio);
                sizeInfoLabel.Text = Strings.BF() + bmpCurrent.Width.ToString()
                    + Strings.Bf() + bmpCurrent.Height.ToString()
                    + Strings.BG();
                ImageBox.Image = bmpCurrent;
            }
            else if (frm2mode == EditMode.Rotating)
            {
                // One degree clockwise; otherwise the same as the minus branch.
                fltRotateAngle++;
                int x = bmpCurrent.Width / 2;
                int y = bmpCurrent.Height / 2;
                if (bmpCurrent != null)
                {
                    bmpCurrent.Dispose();
                }

                bmpCurrent = RotateBitmap(bmpTemp, fltRotateAngle, x, y);

                DrawGuideLines();
                ImageBox.Image = bmpWork;
                ImageBox.Refresh();
            }
        }

        /// <summary>
        /// Builds a new bitmap with each pixel's saturation scaled by satu through a colour matrix.
        /// The source is not changed, and the caller owns the result.
        /// </summary>
        public static Bitmap ChangeSaturation(Bitmap bmp, float satu)
        {
            // The result is the same size as the source; only colours change.
            Bitmap dstImg = new Bitmap(bmp.Width, bmp.Height);
            Graphics gfx = Graphics.FromImage(dstImg);

            //彩度を変えるカラーマトリックス
            ColorMatrix cm = new ColorMatrix();
            // Luminance-weighted saturation matrix with red, green and blue weights 0.3086, 0.6094
            // and 0.0820. With satu 1 the off-diagonal terms vanish and the diagonal is 1, giving
            // the identity. With satu 0 every output channel becomes 0.3086R + 0.6094G + 0.0820B,
            // a gray. Values above 1 push colours away from that gray.
            cm.Matrix01 = cm.Matrix02 = (1.0F - satu) * 0.3086F;
            cm.Matrix00 = cm.Matrix01 + satu;
            cm.Matrix10 = cm.Matrix12 = (1.0F - satu) * 0.6094F;
            cm.Matrix11 = cm.Matrix10 + satu;
            cm.Matrix20 = cm.Matrix21 = (1.0F - satu) * 0.0820F;
            cm.Matrix22 = cm.Matrix20 + satu;
            // Alpha and the homogeneous term pass through unchanged.
            cm.Matrix33 = cm.Matrix44 = 1.0F;

            ImageAttributes ia = new ImageAttributes();
            ia.SetColorMatrix(cm);

            //新しく作成した画像に描画する
            gfx.DrawImage(bmp,
                          new Rectangle(0, 0, bmp.Width, bmp.Height),
                          0,
                          0,
                          bmp.Width,
                          bmp.Height,
                          GraphicsUnit.Pixel,
                          ia);
            gfx.Dispose();
            ia.Dispose();

            return dstImg;
        }

        //左回転
        private void rotateLeftLabel_Click(object sender, EventArgs e)
        {
            // The left turn subtracts 90 from the same running total the fine buttons use. The
            // result replaces bmpCurrent directly, without guide lines.
            fltRotateAngle -= 90f;
            int x = bmpCurrent.Width / 2;
            int y = bmpCurrent.Height / 2;
            if (bmpCurrent != null)
            {
                bmpCurrent.Dispose();
            }
            bmpCurrent = RotateBitmap(bmpTemp, fltRotateAngle, x, y);
            ImageBox.Image = bmpCurrent;
            ImageBox.Refresh();

        }

        //右回転
        private void rotateRightLabel_Click(object sender, EventArgs e)
        {
            // The right turn adds 90 degrees. Like the left turn it rotates bmpTemp by the total,
            // so four clicks bring the total back to a full turn.
            fltRotateAngle += 90f;
            int x = bmpCurrent.Width / 2;
            int y = bmpCurrent.Height / 2;
            if (bmpCurrent != null)
            {
                bmpCurrent.Dispose();
            }
            bmpCurrent = RotateBitmap(bmpTemp, fltRotateAngle, x, y);
            ImageBox.Image = bmpCurrent;
            ImageBox.Refresh();

        }



        //画像リサイズ
        public Bitmap SizeChangeBitmap(Bitmap bmp, float scRatio)
        {
            // The new size is the source size times the ratio, truncated. Nearest-neighbour
            // sampling with a half-pixel offset keeps edges hard rather than blended.
            int intWidth = (int)(bmp.Width * scRatio);
            int intHeight = (int)(bmp.Height * scRatio);

            Bitmap dstImg = new Bitmap(intWidth, intHeight);
            Graphics gfx = Graphics.FromImage(dstImg);
            gfx.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
            gfx.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
            gfx.DrawImage(bmp, 0, 0, intWidth, intHeight);
            gfx.Dispose();

            return dstImg;
        }

        //ビットマップ回転
        public Bitmap RotateBitmap(Bitmap bmp, float angle, int x, int y)
        {
            // The output has the source's size. After a turn that is not a multiple of 180 degrees
            // on a non-square image, parts fall outside and are cut off, and uncovered areas stay
            // transparent.
            Bitmap rtnBmp = new Bitmap(bmp.Width, bmp.Height);
            Graphics g = Graphics.FromImage(rtnBmp);
            g.Clear(Color.Transparent);
            // Together the three transforms rotate about (x, y): move that point to the origin,
            // rotate, then move it back. Append makes each step apply after the ones before it.
            g.TranslateTransform(-x, -y);
            g.RotateTransform(angle, MatrixOrder.Append);
            g.TranslateTransform(x, y, MatrixOrder.Append);


            // The bitmap is drawn at its own pixel size through the transform, so no scaling takes
            // place.
            g.DrawImageUnscaled(bmp, 0, 0);
            g.Dispose();
            return rtnBmp;
        }

        /// <summary>
        /// Returns a new bitmap in which every pixel whose ARGB equals colorBefore is set to
        /// colorAfter. The source is read once and not changed.
        /// </summary>
        private Bitmap ReplacePixelColor(Bitmap source, Color colorBefore, Color colorAfter)
        {

            // width,heightを取得
            int width = source.Width;
            int height = source.Height;

            // ビット配列を作る
            byte[] pix = new byte[width * height * 4];

            // BitmapDataを取得
            BitmapData bmpData = source.LockBits(new Rectangle(Point.Empty, source.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            // byte配列にbmp.RGBをコピー
            Marshal.Copy(bmpData.Scan0, pix, 0, pix.Length);

            // Pixels are edited in a managed copy, so the source lock is released right after
            // copying.
            source.UnlockBits(bmpData);



            // Each pixel is four bytes in B, G, R, A order at offset (y * width + x) * 4. Example:
            // pixel (2, 1) in a 10-pixel-wide image starts at byte 48.
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // 1ピクセルの色を8bitずつに分解
                    // b,g,r,a の順に格納されている
                    Color pixcelColor = Color.FromArgb(pix[(y * width + x) * 4 + 3], pix[(y * width + x) * 4 + 2], pix[(y * width + x) * 4 + 1], pix[(y * width + x) * 4]);

                    if (pixcelColor.B == colorBefore.B && pixcelColor.G == colorBefore.G
                        && pixcelColor.R == colorBefore.R && pixcelColor.A == colorBefore.A)
                    {
                        pix[(y * width + x) * 4 + 3] = colorAfter.A;
                        pix[(y * width + x) * 4 + 2] = colorAfter.R;
                        pix[(y * width + x) * 4 + 1] = colorAfter.G;
                        pix[(y * width + x) * 4 + 0] = colorAfter.B;
                    }
                }
            }

            // 新しくbitmapデータを作りbyte配列からビットマップに変換
            // サイズは変更前のものを使用している
            Bitmap bmp2 = new Bitmap(width, height);
            // The edited bytes go into a fresh 32-bit ARGB bitmap of the same size.
            bmpData = bmp2.LockBits(new Rectangle(Point.Empty, source.Size), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
            Marshal.Copy(pix, 0, bmpData.Scan0, pix.Length);
            bmp2.UnlockBits(bmpData);

            return bmp2;
        }

        /// <summary>
        /// Scans rows top to bottom and left to right, and returns the colour of the first pixel
        /// with alpha 0, keeping its RGB bytes. If there is no such pixel, Color.White is returned.
        /// </summary>
        private Color GetTransparent(Bitmap source)
        {

            // width,heightを取得
            int width = source.Width;
            int height = source.Height;

            // ビット配列を作る
            byte[] pix = new byte[width * height * 4];

            // BitmapDataを取得
            BitmapData bmpData = source.LockBits(new Rectangle(Point.Empty, source.Size), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);

            // byte配列にbmp.RGBをコピー
            Marshal.Copy(bmpData.Scan0, pix, 0, pix.Length);

            source.UnlockBits(bmpData);



            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    // 1ピクセルの色を8bitずつに分解
                    // b,g,r,a の順に格納されている
                    Color pixcelColor = Color.FromArgb(pix[(y * width + x) * 4 + 3]
                        , pix[(y * width + x) * 4 + 2]
                        , pix[(y * width + x) * 4 + 1]
                        , pix[(y * width + x) * 4]);

                    if (pixcelColor.A == 0)
                    {
                        return pixcelColor;
                    }
                }
            }
            return Color.White;
        }

        //切り取りモード
        private void cropLabel_Click(object sender, EventArgs e)
        {
            // The crop label has two roles. When a selection frame is showing it performs the
            // crop; otherwise it switches into crop mode and shows the frame.
            if (frm2mode == EditMode.Loaded)
            {
                SetStampRefButtonStatus(false);
                rotatePanel.Visible = false;
                ImageBox.SizeMode = PictureBoxSizeMode.AutoSize;
            }
            else if (frm2mode == EditMode.Resizing)
            {
                minusButton.Visible = false;
                plusButton.Visible = false;
                fitButton.Visible = false;
                sizeInfoLabel.Visible = false;
                scrollPanel.Visible = false;
            }
            else if (frm2mode == EditMode.Rotating)
            {
                guidePanel.Visible = false;
                verticalLineRadioButton.Checked = true;
                ImageBox.Image = bmpCurrent;
                ImageBox.Refresh();
            }
            else if (frm2mode == EditMode.Filtering)
            {
                this.ZoomTrackBar.Value = 0;
                this.zoomPanel.Visible = false;
                this.filterCancelLabel.Enabled = false;
                this.minusButton.Visible = false;
                this.plusButton.Visible = false;
                this.sizeInfoLabel.Visible = false;
            }

            //選択枠が出ているなら切り取る
            if (selectRectangle.Visible)
            {
                // Before cropping, two snapshots of the uncropped image are kept: bmpUndo for the
                // crop undo button and bmpBeforeCrop for the main undo.
                if (bmpUndo != null)
                {
                    bmpUndo.Dispose();
                }
                bmpUndo = new Bitmap(bmpCurrent);

                if (bmpBeforeCrop != null)
                {
                    bmpBeforeCrop.Dispose();
                }
                bmpBeforeCrop = new Bitmap(bmpCurrent);

                // blIsEdited marks that a crop was made, which later changes what save offers.
                CropSelection();
                fitButton.Visible = false;
                frm2mode = EditMode.Cropping;
                blIsEdited = true;
                return;
            }

            // Entering selection shows the zoom panel and sets the bar to the last used scale.
            // When that differs from the bar's value, ValueChanged redraws bmpZoom.
            zoomPanel.Visible = true;
            ZoomTrackBar.Value = intZoomRatio - 1;

            // The frame starts at the top left of what is currently scrolled into view, with its
            // border just outside that pixel.
            selectRectangle.Left = -this.canvasPanel.AutoScrollPosition.X - BORDER_WIDTH;
            selectRectangle.Top = -this.canvasPanel.AutoScrollPosition.Y - BORDER_WIDTH;

            // An image narrower or shorter than the remembered frame size gets a frame of half
            // that size instead. Example with the default 58: a 40 by 100 image gets a 29 by 29
            // frame.
            if (bmpCurrent.Width < sizSelectRectangle.Width || bmpCurrent.Height < sizSelectRectangle.Height)
            {
                selectRectangle.Width = sizSelectRectangle.Width / 2;
                selectRectangle.Height = sizSelectRectangle.Height / 2;
            }
            else
            {
                selectRectangle.Size = sizSelectRectangle;
            }
            selectRectangle.Visible = true;

            fitButton.Text = Strings.BW();
            fitButton.Visible = true;

            // The crop label's colour and caption change to show that the next click crops;
            // CropSelection restores them.
            cropLabel.BackColor = System.Drawing.Color.LemonChiffon;
            cropLabel.Text = Strings.Bw();
            cropCancelLabel.Enabled = true;

            if (!blIsScaleToFit)
            {
                infoLabel.Text = GetCropSmallInfo();
            }
            else
            {
                infoLabel.Text = GetCropLargeInfo();
            }

            // Cropping is recorded last, so Return and Escape now act on the frame through
            // Form2_KeyDown.
            frm2mode = EditMode.Cropping;
        }

        //選択範囲を切り取る
        private bool CropSelection()
        {
            // The scroll offset is kept so crop undo can scroll back to the same view.
            pntScrollPosition = new Point(canvasPanel.AutoScrollPosition.X, canvasPanel.AutoScrollPosition.Y);

            //選択された場所
            int x = (selectRectangle.Left + BORDER_WIDTH) / intZoomRatio;
            int y = (selectRectangle.Top + BORDER_WIDTH) / intZoomRatio;
            //選択された場所のサイズ
            int width = (selectRectangle.Width - BORDER_WIDTH * 2) / intZoomRatio;
            int height = (selectRectangle.Height - BORDER_WIDTH * 2) / intZoomRatio;
            //選択された場所のサイズ作成
            Rectangle recorigin
                    = new Rectangle(x, y, width, height);
            //書き出し先領域
            Rectangle recDest
                    = new System.Drawing.Rectangle(0, 0, recorigin.Width, recorigin.Height);
            //書き出し先のBitmap作成
            Bitmap bmpCrop = null;
            try
            {
                // The chosen area is drawn into a new bitmap of the selection size, with source
                // and destination both in pixels, so no scaling happens.
                bmpCrop = new Bitmap(recorigin.Width, recorigin.Height);

                //書き出し先のビットマップに書き出す。
                using (Graphics gGraphics = Graphics.FromImage(bmpCrop))
                {
                    gGraphics.DrawImage(bmpCurrent, recDest, recorigin, GraphicsUnit.Pixel);
                }

                if (bmpCurrent != null)
                {
                    bmpCurrent.Dispose();
                }

                // A fresh copy is taken because bmpCrop is disposed in the finally block. Keeping
                // bmpCrop itself would leave bmpCurrent pointing at a disposed bitmap.
                bmpCurrent = new Bitmap(bmpCrop);

            }
            catch (Exception ex)
            {
                MessageBox.Show(Strings.BX()
                    + Environment.NewLine
                    + Strings.p()
                    + ex.Message + Strings.Bx(), Strings.BY(),
                    MessageBoxButtons.OK);

                return false;

            }
            finally
            {
                if (bmpCrop != null)
                {
                    bmpCrop.Dispose();
                }
            }

            // After a successful cut, the zoomed view is rebuilt from the cropped image at the
            // same scale, so the cut appears at the size it had on screen.
            if (bmpZoom != null)
            {
                bmpZoom.Dispose();
            }


            try
            {
                // width and height here are the selection size in image pixels; multiplying by the
                // zoom gives the display size.
                bmpZoom = new Bitmap(width * intZoomRatio, height * intZoomRatio);

                using (Graphics gGraphics = Graphics.FromImage(bmpZoom))
                {
                    gGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    gGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                    gGraphics.DrawImage(bmpCurrent, new Rectangle(Point.Empty, bmpZoom.Size));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Strings.BX()
                    + Environment.NewLine
                    + Strings.p()
                    + ex.Message + Strings.Bx(), Strings.BY(),
                    MessageBoxButtons.OK);

                return false;

            }

            //picture出力
            ImageBox.Image = bmpZoom;
            // ImageBox now shows the zoomed crop, not bmpCurrent itself.
            ImageBox.Refresh();

            // Undo becomes possible and cancel does not. Hiding the frame below also means the
            // next crop-label click starts a new selection.
            cropUndoLabel.Enabled = true;
            cropCancelLabel.Enabled = false;

            //選択状態の解除
            selectRectangle.Visible = false;

            cropLabel.BackColor = System.Drawing.Color.White;
            cropLabel.Text = Strings.o();
            return true;
        }

        /// <summary>
        /// Crop help texts. The small and large versions end with the same five pieces.
        /// </summary>
        private string GetCropSmallInfo()
        {
            return Strings.By() + Strings.BZ()
                    + Strings.Bz()
                    + Strings.bA()
                    + Strings.ba()
                    + Strings.bB()
                    + Strings.bb()
                    + Strings.bC()
                    + Strings.bc()
                    + Strings.bD()
                    + Strings.bd();
        }

        private string GetCropLargeInfo()
        {
            return Strings.bE() + Strings.be()
                    + Strings.bF()
                    + Strings.bf()
                    + Strings.bG()
                    + Strings.bg()
                    + Strings.bH()
                    + Strings.bh()
                    + Strings.bI()
                    + Strings.bb()
                    + Strings.bC()
                    + Strings.bc()
                    + Strings.bD()
                    + Strings.bd();
        }

        /// <summary>
        /// Return and Escape are marked as input keys so the frame raises KeyDown for them.
        /// Form2_KeyDown then handles them through KeyPreview.
        /// </summary>
        private void selectRectangle_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Other keys keep their default handling.
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape)
            {
                e.IsInputKey = true;
            }
        }

        private void Form2_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape cancels only while cancel is enabled, which is from the start of a selection
            // until it is cut or dropped.
            if (e.KeyCode == Keys.Escape && cropCancelLabel.Enabled)
            {
                cropCancelLabel_Click(null, null);
                return;
            }
            // Return with the frame showing crops, the same as clicking the crop label.
            if (e.KeyCode == Keys.Return && selectRectangle.Visible)
            {
                cropLabel_Click(null, null);
            }
        }

        //切り取りの取消
        private void cropCancelLabel_Click(object sender, EventArgs e)
        {
            // Cancel leaves bmpCurrent unchanged and only drops the selection. Setting the bar to
            // 0 may rebuild bmpZoom through ValueChanged, and ImageBox is pointed back at
            // bmpCurrent afterwards.
            this.ZoomTrackBar.Value = 0;
            zoomRatioLabel.Text = Strings.bi();

            zoomPanel.Visible = false;
            selectRectangle.Visible = false;

            cropCancelLabel.Enabled = false;
            cropUndoLabel.Enabled = false;

            ImageBox.Image = bmpCurrent;

            cropLabel.Text = Strings.o();
            cropLabel.BackColor = Color.White;

            fitButton.Visible = false;
            infoLabel.Text = Strings.o();
        }

        //切り取りを元に戻す
        private void cropUndoLabel_Click(object sender, EventArgs e)
        {
            // Crop undo acts only in crop mode. It replaces bmpCurrent with the snapshot taken
            // before the cut.
            if (frm2mode != EditMode.Cropping)
            {
                return;
            }

            if (bmpCurrent != null)
            {
                bmpCurrent.Dispose();
            }
            bmpCurrent = new Bitmap(bmpUndo);

            // The cropped zoomed bitmap stays on display until the new one is built.
            Bitmap bmpZoomBefore = bmpZoom;

            try
            {
                // Rebuilds the zoomed view of the restored image at the current scale, with
                // nearest-neighbour sampling so pixels stay sharp.
                bmpZoom = new Bitmap(bmpCurrent.Width * intZoomRatio, bmpCurrent.Height * intZoomRatio);

                using (Graphics gGraphics = Graphics.FromImage(bmpZoom))
                {
                    gGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    gGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                    gGraphics.DrawImage(bmpCurrent, new Rectangle(Point.Empty, bmpZoom.Size));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Strings.bJ()
                    + (intZoomRatio * 100).ToString() + Strings.bj()
                    + System.Environment.NewLine + Strings.p()
                    + ex.Message + Strings.Bx(), Strings.bK(),
                    MessageBoxButtons.OK);

                return;
            }

            // The zoomed bitmap that was on screen is released only after the new one exists.
            if (bmpZoomBefore != null)
            {
                bmpZoomBefore.Dispose();
            }

            ImageBox.Image = bmpZoom;
            ImageBox.Refresh();

            // The frame reappears where it was, and the view is scrolled back to the offset saved
            // in CropSelection. AutoScrollPosition reads back negative offsets but is set with
            // positive ones, hence the negation just below.
            selectRectangle.Visible = true;

            cropLabel.Text = Strings.bk();
            cropLabel.BackColor = System.Drawing.Color.LemonChiffon;

            //スクロール位置を戻す
            canvasPanel.AutoScrollPosition = new Point(-pntScrollPosition.X, -pntScrollPosition.Y);

            cropCancelLabel.Enabled = true;
            cropUndoLabel.Enabled = false;
            fitButton.Visible = true;
            // The crop is undone, so the image counts as unedited again for save.
            blIsEdited = false;
        }

        //選択枠のMousedown
        private void selectRectangle_RectMouseDown(object sender, MouseEventArgs e)
        {
            //ポインタが左ボタンおされたか
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                // Focusing the frame lets it receive Return and Escape.
                selectRectangle.Select();

                //座標
                pntMouseFrom = new Point(e.X + pntImageOffset.X,
                    e.Y + pntImageOffset.Y + canvasPanel.Top);
                //パラメータ初期化
                sizSelectRectangle = selectRectangle.Size;
                // Frame and image sizes are frozen for the whole drag; the clamping in the move
                // handler uses these copies.
                sizImageBox = ImageBox.Size;
                //押されていることが分かるフラグ
                blIsDragging = true;

            }

        }

        //選択枠のMousemove（移動）
        private void selectRectangle_RectMouseMove(object sender, MouseEventArgs e)
        {
            // Move handler for the whole frame. When the pointer leaves the canvas on a side, a
            // loop scrolls toward it and carries the frame along until the pointer returns or the
            // scroll limit is reached. The frame is then placed from the pointer, snapped to the
            // zoom grid and clamped to the image.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && blIsDragging)
            {
                // Scroll step in pixels, recomputed each pass from how far the pointer is past the
                // canvas edge.
                int intMoveValue = 0;

                #region マウスポインタが右にでた時の分岐
                // The pointer is past the canvas's right edge, so the scroll step equals how far
                // past the edge it is.
                if (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width + pntCanvasLocation.X)
                {
                    do
                    {
                        //移動量計算
                        intMoveValue = this.PointToClient(Cursor.Position).X - canvasPanel.ClientSize.Width - pntCanvasLocation.X;

                        // Stops once the visible right edge reaches the image width plus 10
                        // pixels, when there is nothing more to scroll.
                        if (canvasPanel.ClientSize.Width - canvasPanel.AutoScrollPosition.X >= ImageBox.Width + 10)
                        {
                            break;
                        }

                        //スクロール
                        canvasPanel.AutoScrollPosition =
                            new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                        //囲う箱
                        selectRectangle.Left = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                        selectRectangle.Top = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y - BORDER_WIDTH;

                        // The loop keeps running on the UI thread while the pointer stays outside.
                        // It sleeps 10 ms per step and forces a repaint with Refresh, since no
                        // paint messages are handled until it returns.
                        Thread.Sleep(10);

                        ImageBox.Refresh();

                    } while (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width + pntCanvasLocation.X);

                    // After scrolling, the frame is kept from sticking out past the image's right
                    // edge.
                    if (selectRectangle.Left > ImageBox.Width - selectRectangle.Width)
                    {
                        selectRectangle.Left = ImageBox.Width - selectRectangle.Width;
                    }
                }
                #endregion

                #region マウスポインタが左にでた時の分岐
                // Left side: scrolling stops when the view is already at the far left, offset 0.
                if (this.PointToClient(Cursor.Position).X <= pntCanvasLocation.X)
                {
                    do
                    {
                        //移動量計算
                        intMoveValue = this.PointToClient(Cursor.Position).X - pntCanvasLocation.X;

                        //制限処理
                        if (canvasPanel.AutoScrollPosition.X == 0)
                        {
                            break;
                        }

                        //スクロール
                        canvasPanel.AutoScrollPosition =
                            new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                        //囲う箱
                        selectRectangle.Left = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                        selectRectangle.Top = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y - BORDER_WIDTH;

                        Thread.Sleep(10);

                        ImageBox.Refresh();

                    } while (this.PointToClient(Cursor.Position).X <= pntCanvasLocation.X);

                    // The frame is kept at or to the right of the image's left edge.
                    if (selectRectangle.Left < 0)
                    {
                        selectRectangle.Left = 0;
                    }
                }
                #endregion

                #region マウスポインタが下にでた時の分岐
                // The lower and upper edges repeat the same scheme on the vertical axis, with the
                // same stop rules.
                if (this.PointToClient(Cursor.Position).Y >= canvasPanel.ClientSize.Height + pntCanvasLocation.Y)
                {
                    do
                    {
                        //移動量計算
                        intMoveValue = this.PointToClient(Cursor.Position).Y - canvasPanel.ClientSize.Height - pntCanvasLocation.Y;

                        if (canvasPanel.ClientSize.Height - canvasPanel.AutoScrollPosition.Y >= ImageBox.Height + 10)
                        {
                            break;
                        }

                        //スクロール
                        canvasPanel.AutoScrollPosition =
                            new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                        //囲う箱
                        selectRectangle.Left = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                        selectRectangle.Top = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y - BORDER_WIDTH;

                        Thread.Sleep(10);

                        ImageBox.Refresh();

                    } while (this.PointToClient(Cursor.Position).Y >= canvasPanel.ClientSize.Height + pntCanvasLocation.Y);

                    if (selectRectangle.Top > ImageBox.Height - selectRectangle.Height)
                    {
                        selectRectangle.Top = ImageBox.Height - selectRectangle.Height;
                    }
                }
                #endregion

                #region マウスポインタが上にでた時の分岐
                if (this.PointToClient(Cursor.Position).Y <= pntCanvasLocation.Y)
                {
                    do
                    {
                        //移動量計算
                        intMoveValue = this.PointToClient(Cursor.Position).Y - pntCanvasLocation.Y;

                        //制限処理
                        if (canvasPanel.AutoScrollPosition.Y == 0)
                        {
                            break;
                        }

                        //スクロール
                        canvasPanel.AutoScrollPosition =
                            new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                        //囲う箱
                        selectRectangle.Left = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                        selectRectangle.Top = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y - BORDER_WIDTH;

                        Thread.Sleep(10);

                        ImageBox.Refresh();

                    } while (this.PointToClient(Cursor.Position).Y <= pntCanvasLocation.Y);

                    if (selectRectangle.Top < 0)
                    {
                        selectRectangle.Top = 0;
                    }
                }
                #endregion


                // The pointer is turned back into the frame's location in unscrolled ImageBox
                // terms. AutoScrollPosition is zero or negative, so subtracting it adds the
                // scrolled distance.
                int intTempX = this.PointToClient(Cursor.Position).X - pntMouseFrom.X;
                int intTempY = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y;

                int pX = canvasPanel.AutoScrollPosition.X;
                int pY = canvasPanel.AutoScrollPosition.Y;

                Point pntTemp = Point.Empty;

                //拡大率の単位で移動する
                int intBuff = (intTempX - pX) / intZoomRatio;
                // Snaps to multiples of the zoom so the frame's inner edge falls on image pixel
                // borders. Example at zoom 3 with an offset of 50: 50 / 3 = 16 and 16 * 3 = 48,
                // minus the 4-pixel border gives 44. The inner edge then sits at display pixel 48,
                // which is image pixel 16.
                pntTemp.X = intBuff * intZoomRatio - BORDER_WIDTH;

                intBuff = (intTempY - pY) / intZoomRatio;
                pntTemp.Y = intBuff * intZoomRatio - BORDER_WIDTH;

                // Clamped so the border may hang outside the image by BORDER_WIDTH on each side
                // while the inner area stays within it.
                if (pntTemp.X < -BORDER_WIDTH)
                {
                    pntTemp.X = -BORDER_WIDTH;
                }
                else if (pntTemp.X + sizSelectRectangle.Width > sizImageBox.Width + BORDER_WIDTH)
                {
                    pntTemp.X = sizImageBox.Width - sizSelectRectangle.Width + BORDER_WIDTH;
                }

                if (pntTemp.Y < -BORDER_WIDTH)
                {
                    pntTemp.Y = -BORDER_WIDTH;
                }
                else if (pntTemp.Y + sizSelectRectangle.Height > sizImageBox.Height + BORDER_WIDTH)
                {
                    pntTemp.Y = sizImageBox.Height - sizSelectRectangle.Height + BORDER_WIDTH;
                }

                selectRectangle.Location = new System.Drawing.Point(pntTemp.X, pntTemp.Y);

            }
        }

        //MouseUp
        private void selectRectangle_RectMouseUp(object sender, MouseEventArgs e)
        {
            // Ends the drag. Only a left-button release counts, matching the left-only press.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && blIsDragging)
            {
                blIsDragging = false;
            }

        }

        //左下のつまみ
        private void selectRectangle_BottomLeftMouseDown(object sender, MouseEventArgs e)
        {
            // Each corner handle's MouseDown records the press point the same way as the frame's,
            // freezes the image size and fixes the opposite corner in pntRectAnchor.
            pntMouseFrom = new Point(e.X + pntImageOffset.X, e.Y + pntImageOffset.Y + canvasPanel.Top);
            sizImageBox = ImageBox.Size;
            // Bottom-left handle: the top-right corner stays put.
            pntRectAnchor = new Point(selectRectangle.Location.X + selectRectangle.Width, selectRectangle.Top);
            blIsDragging = true;
        }

        private void selectRectangle_BottomLeftMouseMove(object sender, MouseEventArgs e)
        {
            // Bottom-left drag: the left edge and the bottom follow the pointer, while the top and
            // the right stay at the anchor. The edge-scroll loops resize while scrolling, then the
            // final size is snapped to the zoom grid and clamped.
            if (e.Button != System.Windows.Forms.MouseButtons.Left || !blIsDragging)
            {
                return;
            }

            Point pntBuff = Point.Empty;
            Size sBuff = Size.Empty;
            int intBottom = 0;
            int intMoveValue;

            //マウスポインタが右にでた時
            if (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width)
            {
                do
                {
                    // Scrolling right stops once the anchor's right edge is in view, since the
                    // left edge cannot move past it.
                    if (canvasPanel.ClientSize.Width - canvasPanel.AutoScrollPosition.X >= pntRectAnchor.X)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).X - canvasPanel.ClientSize.Width;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                    pntBuff.X = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                    pntBuff.Y = pntRectAnchor.Y;
                    selectRectangle.Location = pntBuff;

                    intBottom = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y + BORDER_WIDTH * 2;
                    sBuff.Width = pntRectAnchor.X - pntBuff.X;
                    sBuff.Height = intBottom - pntBuff.Y;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width);
            }

            //マウスポインタが左にでた時
            if (this.PointToClient(Cursor.Position).X <= 0)
            {
                do
                {
                    if (canvasPanel.AutoScrollPosition.X == 0)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).X;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                    pntBuff.X = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                    pntBuff.Y = pntRectAnchor.Y;
                    selectRectangle.Location = pntBuff;

                    intBottom = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y + BORDER_WIDTH * 2;
                    sBuff.Width = pntRectAnchor.X - pntBuff.X;
                    sBuff.Height = intBottom - pntRectAnchor.Y;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).X <= 0);
            }

            //マウスポインタが下にでた時
            if (this.PointToClient(Cursor.Position).Y >= canvasPanel.Location.Y + canvasPanel.ClientSize.Height)
            {
                do
                {
                    if (canvasPanel.ClientSize.Height - canvasPanel.AutoScrollPosition.Y >= sizImageBox.Height + BORDER_WIDTH)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).Y - canvasPanel.ClientSize.Height - canvasPanel.Location.Y;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                    pntBuff.Y = pntRectAnchor.Y;
                    pntBuff.X = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                    selectRectangle.Location = pntBuff;

                    intBottom = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y + BORDER_WIDTH * 2;
                    sBuff.Height = intBottom - pntRectAnchor.Y;
                    sBuff.Width = pntRectAnchor.X - pntBuff.X;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).Y >= canvasPanel.Location.Y + canvasPanel.ClientSize.Height);
            }

            //マウスポインタが上にでた時
            if (this.PointToClient(Cursor.Position).Y <= canvasPanel.Location.Y)
            {
                do
                {
                    if (canvasPanel.AutoScrollPosition.Y == 0)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).Y - canvasPanel.Location.Y;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                    pntBuff.Y = pntRectAnchor.Y;
                    pntBuff.X = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                    selectRectangle.Location = pntBuff;

                    intBottom = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y;
                    sBuff.Height = intBottom - pntRectAnchor.Y;
                    sBuff.Width = pntRectAnchor.X - pntBuff.X;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).Y <= canvasPanel.Location.Y);
            }

            int intTempX = this.PointToClient(Cursor.Position).X - pntMouseFrom.X;
            int intTempY = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y;
            int pX = canvasPanel.AutoScrollPosition.X;
            int pY = canvasPanel.AutoScrollPosition.Y;

            // The left edge is snapped to the zoom grid with the border taken into account. The
            // height from the anchor's top to the pointer is snapped the same way and gets both
            // borders added.
            int intBuff = (intTempX + BORDER_WIDTH - pX) / intZoomRatio;
            pntBuff.X = intBuff * intZoomRatio - BORDER_WIDTH;
            pntBuff.Y = pntRectAnchor.Y;
            intBuff = (intTempY - pntRectAnchor.Y - pY) / intZoomRatio;
            int intHeight = intBuff * intZoomRatio + BORDER_WIDTH * 2;

            // A width below MIN_RECT_SIZE moves the left edge to keep exactly that width against
            // the fixed right edge. A left edge past the image start is held at -BORDER_WIDTH.
            if (pntRectAnchor.X - pntBuff.X < MIN_RECT_SIZE)
            {
                pntBuff.X = pntRectAnchor.X - MIN_RECT_SIZE;
                sBuff.Width = MIN_RECT_SIZE;
            }
            else if (pntBuff.X < -BORDER_WIDTH)
            {
                pntBuff.X = -BORDER_WIDTH;
                sBuff.Width = pntRectAnchor.X + BORDER_WIDTH;
            }
            else
            {
                sBuff.Width = pntRectAnchor.X - pntBuff.X;
            }

            // The height is at least MIN_RECT_SIZE, and its bottom border may not pass the image
            // bottom by more than BORDER_WIDTH.
            if (intHeight < MIN_RECT_SIZE)
            {
                sBuff.Height = MIN_RECT_SIZE;
            }
            else if (pntRectAnchor.Y + intHeight - BORDER_WIDTH > sizImageBox.Height)
            {
                sBuff.Height = sizImageBox.Height + BORDER_WIDTH - pntRectAnchor.Y;
            }
            else
            {
                sBuff.Height = intHeight;
            }

            // Location and size are set together from the clamped values, replacing whatever the
            // scroll loops set.
            selectRectangle.Location = new Point(pntBuff.X, pntBuff.Y);
            selectRectangle.Size = sBuff;
        }

        private void selectRectangle_BottomLeftMouseUp(object sender, MouseEventArgs e)
        {
            blIsDragging = false;
        }

        //右下のつまみ
        private void selectRectangle_BottomRightMouseDown(object sender, MouseEventArgs e)
        {
            // Bottom-right handle: the top-left corner is the anchor, and only the size changes.
            pntMouseFrom = new Point(e.X + pntImageOffset.X, e.Y + pntImageOffset.Y + canvasPanel.Top);
            sizImageBox = ImageBox.Size;
            pntRectAnchor = selectRectangle.Location;
            blIsDragging = true;
        }

        private void selectRectangle_BottomRightMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left || !blIsDragging)
            {
                return;
            }

            Size sBuff = Size.Empty;
            int intRight = 0;
            int intBottom = 0;
            int intMoveValue;

            //マウスポインタが右にでた時
            if (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width)
            {
                do
                {
                    // Scrolling right stops once the image's right end plus the border is visible.
                    if (canvasPanel.ClientSize.Width - canvasPanel.AutoScrollPosition.X >= sizImageBox.Width + BORDER_WIDTH)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).X - canvasPanel.ClientSize.Width;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                    intRight = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X + BORDER_WIDTH * 2;
                    intBottom = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y + BORDER_WIDTH * 2;
                    sBuff.Width = intRight - pntRectAnchor.X;
                    sBuff.Height = intBottom - pntRectAnchor.Y;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width);
            }

            //マウスポインタが左にでた時
            if (this.PointToClient(Cursor.Position).X <= 0)
            {
                do
                {
                    // Scrolling left stops when the visible left edge is no further than the
                    // anchor plus two borders, so the fixed corner stays in view.
                    if (-canvasPanel.AutoScrollPosition.X <= pntRectAnchor.X + BORDER_WIDTH * 2)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).X;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                    intRight = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X + BORDER_WIDTH * 2;
                    intBottom = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y + BORDER_WIDTH * 2;
                    sBuff.Width = intRight - pntRectAnchor.X;
                    sBuff.Height = intBottom - pntRectAnchor.Y;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).X <= 0);
            }

            //マウスポインタが下にでた時
            if (this.PointToClient(Cursor.Position).Y >= canvasPanel.Location.Y + canvasPanel.ClientSize.Height)
            {
                do
                {
                    if (canvasPanel.ClientSize.Height - canvasPanel.AutoScrollPosition.Y >= sizImageBox.Height + BORDER_WIDTH)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).Y - canvasPanel.ClientSize.Height - canvasPanel.Location.Y;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                    intRight = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X + BORDER_WIDTH * 2;
                    intBottom = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y + BORDER_WIDTH * 2;
                    sBuff.Height = intBottom - pntRectAnchor.Y;
                    sBuff.Width = intRight - pntRectAnchor.X;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).Y >= canvasPanel.Location.Y + canvasPanel.ClientSize.Height);
            }

            //マウスポインタが上にでた時
            if (this.PointToClient(Cursor.Position).Y <= canvasPanel.Location.Y)
            {
                do
                {
                    if (canvasPanel.AutoScrollPosition.Y == 0)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).Y - canvasPanel.Location.Y;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                    intRight = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X + BORDER_WIDTH * 2;
                    intBottom = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y + BORDER_WIDTH * 2;
                    sBuff.Height = intBottom - pntRectAnchor.Y;
                    sBuff.Width = intRight - pntRectAnchor.X;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).Y <= canvasPanel.Location.Y);
            }

            int intTempX = this.PointToClient(Cursor.Position).X - pntMouseFrom.X;
            int intTempY = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y;
            int pX = canvasPanel.AutoScrollPosition.X;
            int pY = canvasPanel.AutoScrollPosition.Y;

            Point pntBuff = pntRectAnchor;
            // Width and height from the anchor to the pointer, each snapped down to a zoom
            // multiple, plus both borders. Example at zoom 2 with a distance of 41: 41 / 2 * 2 =
            // 40, plus 8 gives 48.
            int intWidth = (intTempX - pntRectAnchor.X - pX) / intZoomRatio * intZoomRatio + BORDER_WIDTH * 2;
            int intHeight = (intTempY - pntRectAnchor.Y - pY) / intZoomRatio * intZoomRatio + BORDER_WIDTH * 2;

            // The width is kept at least MIN_RECT_SIZE and at most what reaches the image's right
            // edge plus one border.
            if (intWidth < MIN_RECT_SIZE)
            {
                sBuff.Width = MIN_RECT_SIZE;
            }
            else if (pntRectAnchor.X + intWidth - BORDER_WIDTH > sizImageBox.Width)
            {
                sBuff.Width = sizImageBox.Width + BORDER_WIDTH - pntRectAnchor.X;
            }
            else
            {
                sBuff.Width = intWidth;
            }

            if (intHeight < MIN_RECT_SIZE)
            {
                sBuff.Height = MIN_RECT_SIZE;
            }
            else if (pntRectAnchor.Y + intHeight - BORDER_WIDTH > sizImageBox.Height)
            {
                sBuff.Height = sizImageBox.Height + BORDER_WIDTH - pntRectAnchor.Y;
            }
            else
            {
                sBuff.Height = intHeight;
            }

            selectRectangle.Location = new Point(pntBuff.X, pntBuff.Y);
            selectRectangle.Size = sBuff;
        }

        private void selectRectangle_BottomRightMouseUp(object sender, MouseEventArgs e)
        {
            blIsDragging = false;
        }

        //左上のつまみ
        private void selectRectangle_TopLeftMouseDown(object sender, MouseEventArgs e)
        {
            // Top-left handle: the bottom-right corner is fixed, so both the location and the size
            // change.
            pntMouseFrom = new Point(e.X + pntImageOffset.X, e.Y + pntImageOffset.Y + canvasPanel.Top);
            sizImageBox = ImageBox.Size;
            pntRectAnchor = new Point(selectRectangle.Location.X + selectRectangle.Width, selectRectangle.Location.Y + selectRectangle.Height);
            blIsDragging = true;
        }

        private void selectRectangle_TopLeftMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left || !blIsDragging)
            {
                return;
            }

            Point pntBuff = Point.Empty;
            Size sBuff = Size.Empty;
            int intMoveValue;

            //マウスポインタが右にでた時
            if (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width)
            {
                do
                {
                    if (canvasPanel.ClientSize.Width - canvasPanel.AutoScrollPosition.X >= pntRectAnchor.X)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).X - canvasPanel.ClientSize.Width;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                    pntBuff.X = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                    pntBuff.Y = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y;
                    selectRectangle.Location = pntBuff;
                    sBuff.Width = pntRectAnchor.X - pntBuff.X;
                    sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width);
            }

            //マウスポインタが左にでた時
            if (this.PointToClient(Cursor.Position).X <= 0)
            {
                do
                {
                    if (canvasPanel.AutoScrollPosition.X == 0)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).X;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                    pntBuff.X = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                    pntBuff.Y = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y;
                    selectRectangle.Location = pntBuff;
                    sBuff.Width = pntRectAnchor.X - pntBuff.X;
                    sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).X <= 0);
            }

            //マウスポインタが下にでた時
            if (this.PointToClient(Cursor.Position).Y >= canvasPanel.Location.Y + canvasPanel.ClientSize.Height)
            {
                do
                {
                    if (canvasPanel.ClientSize.Height - canvasPanel.AutoScrollPosition.Y >= pntRectAnchor.Y)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).Y - canvasPanel.ClientSize.Height - canvasPanel.Location.Y;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                    pntBuff.Y = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y;
                    pntBuff.X = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                    selectRectangle.Location = pntBuff;
                    sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
                    sBuff.Width = pntRectAnchor.X - pntBuff.X;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).Y >= canvasPanel.Location.Y + canvasPanel.ClientSize.Height);
            }

            //マウスポインタが上にでた時
            if (this.PointToClient(Cursor.Position).Y <= canvasPanel.Location.Y)
            {
                do
                {
                    if (canvasPanel.AutoScrollPosition.Y == 0)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).Y - canvasPanel.Location.Y;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                    pntBuff.Y = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y;
                    pntBuff.X = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X;
                    selectRectangle.Location = pntBuff;
                    sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
                    sBuff.Width = pntRectAnchor.X - pntBuff.X;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).Y <= canvasPanel.Location.Y);
            }

            int intTempX = this.PointToClient(Cursor.Position).X - pntMouseFrom.X;
            int intTempY = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y;
            int pX = canvasPanel.AutoScrollPosition.X;
            int pY = canvasPanel.AutoScrollPosition.Y;

            // Both the left and top edges are snapped to the zoom grid with the same border offset
            // the whole-frame move uses.
            int intBuff = (intTempX + BORDER_WIDTH - pX) / intZoomRatio;
            pntBuff.X = intBuff * intZoomRatio - BORDER_WIDTH;
            intBuff = (intTempY + BORDER_WIDTH - pY) / intZoomRatio;
            pntBuff.Y = intBuff * intZoomRatio - BORDER_WIDTH;

            // Each axis is clamped twice: to a minimum of MIN_RECT_SIZE against the anchor, and to
            // no further out than -BORDER_WIDTH at the image start.
            if (pntRectAnchor.X - pntBuff.X < MIN_RECT_SIZE)
            {
                pntBuff.X = pntRectAnchor.X - MIN_RECT_SIZE;
                sBuff.Width = MIN_RECT_SIZE;
            }
            else if (pntBuff.X < -BORDER_WIDTH)
            {
                pntBuff.X = -BORDER_WIDTH;
                sBuff.Width = pntRectAnchor.X + BORDER_WIDTH;
            }
            else
            {
                sBuff.Width = pntRectAnchor.X - pntBuff.X;
            }

            if (pntRectAnchor.Y - pntBuff.Y < MIN_RECT_SIZE)
            {
                pntBuff.Y = pntRectAnchor.Y - MIN_RECT_SIZE;
                sBuff.Height = MIN_RECT_SIZE;
            }
            else if (pntBuff.Y < -BORDER_WIDTH)
            {
                pntBuff.Y = -BORDER_WIDTH;
                sBuff.Height = pntRectAnchor.Y + BORDER_WIDTH;
            }
            else
            {
                sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
            }

            selectRectangle.Location = new Point(pntBuff.X, pntBuff.Y);
            selectRectangle.Size = sBuff;
        }

        private void selectRectangle_TopLeftMouseUp(object sender, MouseEventArgs e)
        {
            blIsDragging = false;
        }

        //右上のつまみ
        private void selectRectangle_TopRightMouseDown(object sender, MouseEventArgs e)
        {
            pntMouseFrom = new Point(e.X + pntImageOffset.X, e.Y + pntImageOffset.Y + canvasPanel.Top);
            sizImageBox = ImageBox.Size;
            // Top-right handle: the bottom-left corner is fixed, so the left edge stays while the
            // top and the width follow the pointer.
            pntRectAnchor = new Point(selectRectangle.Left, selectRectangle.Top + selectRectangle.Height);
            blIsDragging = true;
        }

        private void selectRectangle_TopRightMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left || !blIsDragging)
            {
                return;
            }

            Point pntBuff = Point.Empty;
            Size sBuff = Size.Empty;
            int intRight = 0;
            int intMoveValue;

            //マウスポインタが右にでた時
            if (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width)
            {
                do
                {
                    if (canvasPanel.ClientSize.Width - canvasPanel.AutoScrollPosition.X >= sizImageBox.Width + BORDER_WIDTH)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).X - canvasPanel.ClientSize.Width;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                    pntBuff.X = pntRectAnchor.X;
                    intRight = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X + BORDER_WIDTH * 2;
                    pntBuff.Y = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y;
                    selectRectangle.Location = pntBuff;
                    sBuff.Width = intRight - pntRectAnchor.X;
                    sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).X >= canvasPanel.ClientSize.Width);
            }

            //マウスポインタが左にでた時
            if (this.PointToClient(Cursor.Position).X <= 0)
            {
                do
                {
                    if (-canvasPanel.AutoScrollPosition.X <= pntRectAnchor.X + BORDER_WIDTH * 2)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).X;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X + intMoveValue, -canvasPanel.AutoScrollPosition.Y);

                    pntBuff.X = pntRectAnchor.X;
                    intRight = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X + BORDER_WIDTH * 2;
                    pntBuff.Y = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y;
                    selectRectangle.Location = pntBuff;
                    sBuff.Width = intRight - pntRectAnchor.X;
                    sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).X <= 0);
            }

            //マウスポインタが下にでた時
            if (this.PointToClient(Cursor.Position).Y >= canvasPanel.Location.Y + canvasPanel.ClientSize.Height)
            {
                do
                {
                    if (canvasPanel.ClientSize.Height - canvasPanel.AutoScrollPosition.Y >= pntRectAnchor.Y)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).Y - canvasPanel.ClientSize.Height - canvasPanel.Location.Y;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                    pntBuff.Y = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y;
                    pntBuff.X = pntRectAnchor.X;
                    intRight = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X + BORDER_WIDTH * 2;
                    selectRectangle.Location = pntBuff;
                    sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
                    sBuff.Width = intRight - pntRectAnchor.X;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).Y >= canvasPanel.Location.Y + canvasPanel.ClientSize.Height);
            }

            //マウスポインタが上にでた時
            if (this.PointToClient(Cursor.Position).Y <= canvasPanel.Location.Y)
            {
                do
                {
                    if (canvasPanel.AutoScrollPosition.Y == 0)
                    {
                        break;
                    }

                    intMoveValue = this.PointToClient(Cursor.Position).Y - canvasPanel.Location.Y;
                    canvasPanel.AutoScrollPosition =
                        new Point(-canvasPanel.AutoScrollPosition.X, -canvasPanel.AutoScrollPosition.Y + intMoveValue);

                    pntBuff.Y = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y - canvasPanel.AutoScrollPosition.Y;
                    pntBuff.X = pntRectAnchor.X;
                    intRight = this.PointToClient(Cursor.Position).X - pntMouseFrom.X - canvasPanel.AutoScrollPosition.X + BORDER_WIDTH * 2;
                    selectRectangle.Location = pntBuff;
                    sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
                    sBuff.Width = intRight - pntRectAnchor.X;
                    selectRectangle.Size = sBuff;

                } while (this.PointToClient(Cursor.Position).Y <= canvasPanel.Location.Y);
            }

            int intTempX = this.PointToClient(Cursor.Position).X - pntMouseFrom.X;
            int intTempY = this.PointToClient(Cursor.Position).Y - pntMouseFrom.Y;
            int pX = canvasPanel.AutoScrollPosition.X;
            int pY = canvasPanel.AutoScrollPosition.Y;

            // The width is snapped from the fixed left edge as with the bottom-right handle, and
            // the top edge is snapped as with the top-left handle.
            int intBuff = (intTempX - pntRectAnchor.X - pX) / intZoomRatio;
            int intWidth = intBuff * intZoomRatio + BORDER_WIDTH * 2;
            pntBuff.X = pntRectAnchor.X;
            intBuff = (intTempY + BORDER_WIDTH - pY) / intZoomRatio;
            pntBuff.Y = intBuff * intZoomRatio - BORDER_WIDTH;

            if (intWidth < MIN_RECT_SIZE)
            {
                sBuff.Width = MIN_RECT_SIZE;
            }
            else if (pntRectAnchor.X + intWidth - BORDER_WIDTH > sizImageBox.Width)
            {
                sBuff.Width = sizImageBox.Width + BORDER_WIDTH - pntRectAnchor.X;
            }
            else
            {
                sBuff.Width = intWidth;
            }

            if (pntRectAnchor.Y - pntBuff.Y < MIN_RECT_SIZE)
            {
                pntBuff.Y = pntRectAnchor.Y - MIN_RECT_SIZE;
                sBuff.Height = MIN_RECT_SIZE;
            }
            else if (pntBuff.Y < -BORDER_WIDTH)
            {
                pntBuff.Y = -BORDER_WIDTH;
                sBuff.Height = pntRectAnchor.Y + BORDER_WIDTH;
            }
            else
            {
                sBuff.Height = pntRectAnchor.Y - pntBuff.Y;
            }

            selectRectangle.Location = new Point(pntBuff.X, pntBuff.Y);
            selectRectangle.Size = sBuff;
        }

        private void selectRectangle_TopRightMouseUp(object sender, MouseEventArgs e)
        {
            blIsDragging = false;
        }

        //倍率DOWN
        private void ZoomOutButton_Click(object sender, EventArgs e)
        {
            // The zoom buttons only move the bar, within 0 and MAX_ZOOM_INDEX; the bar's
            // ValueChanged does the redraw.
            if (ZoomTrackBar.Value > 0)
            {
                ZoomTrackBar.Value--;
            }
        }

        //倍率UP
        private void ZoomInButton_Click(object sender, EventArgs e)
        {
            if (ZoomTrackBar.Value < MAX_ZOOM_INDEX)
            {
                ZoomTrackBar.Value++;
            }
        }

        //倍率変更
        private void ZoomTrackBar_ValueChanged(object sender, EventArgs e)
        {
            // Rebuilds the enlarged view from bmpCurrent at the scale read from the bar. The
            // filter code also calls it directly, with null arguments, after bmpCurrent changes.
            intZoomRatio = ZoomTrackBar.Value + 1;

            // The previous zoomed bitmap is released only once the new one is built, since it
            // may still be on display.
            Bitmap bmpZoomBefore = bmpZoom;

            try
            {
                // The enlarged size is the image size times the scale. If building it throws, for
                // example when a large image at 5x cannot be allocated, the catch shows a message
                // and ImageBox keeps showing the previous bitmap.
                bmpZoom = new Bitmap(bmpCurrent.Width * intZoomRatio, bmpCurrent.Height * intZoomRatio);

                using (Graphics gGraphics = Graphics.FromImage(bmpZoom))
                {
                    //拡大時にぼかさない
                    gGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    gGraphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.Half;
                    gGraphics.DrawImage(bmpCurrent, new Rectangle(Point.Empty, bmpZoom.Size));
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(Strings.bL() + (intZoomRatio * 100).ToString() + Strings.bj()
                    + Environment.NewLine + Strings.p() + ex.Message + Strings.Bx()
                    , Strings.bK(),
                      MessageBoxButtons.OK);

                return;
            }

            if (bmpZoomBefore != null)
            {
                bmpZoomBefore.Dispose();
            }

            ImageBox.Image = bmpZoom;
            // The label shows the scale as a percentage; for example, bar value 2 gives 300.
            ImageBox.Refresh();

            //ラベル
            zoomRatioLabel.Text = (intZoomRatio * 100).ToString() + Strings.bl();
        }

        //白黒化モード
        private void filterLabel_Click(object sender, EventArgs e)
        {
            // Filter mode binarizes once on entry. After that, the minus and plus buttons change
            // the saturation of the binarized result.
            if (frm2mode == EditMode.Loaded)
            {
                SetStampRefButtonStatus(false);
                rotatePanel.Visible = false;
                ImageBox.SizeMode = PictureBoxSizeMode.AutoSize;
            }
            else
            {
                // A second click while the filter can still be cancelled does nothing, so the
                // binarization is not applied on top of itself.
                if (frm2mode == EditMode.Filtering && filterCancelLabel.Enabled)
                {
                    return;
                }

                if (frm2mode == EditMode.Resizing)
                {
                    minusButton.Visible = false;
                    plusButton.Visible = false;
                    sizeInfoLabel.Visible = false;
                    fitButton.Visible = false;
                    scrollPanel.Visible = false;
                }
                else if (frm2mode == EditMode.Rotating)
                {
                    minusButton.Visible = false;
                    plusButton.Visible = false;
                    guidePanel.Visible = false;
                    verticalLineRadioButton.Checked = true;
                }
                else if (frm2mode == EditMode.Cropping)
                {
                    //確認用のメッセージボックスを表示する
                    if (selectRectangle.Visible)
                    {
                        MessageBox.Show(Strings.BE(), Strings.bM());
                        return;
                    }

                    this.ZoomTrackBar.Value = 0;
                    this.zoomPanel.Visible = false;
                    this.cropUndoLabel.Enabled = false;
                }
            }

            // Cancel stays enabled until it is used or another tool or save turns it off.
            filterCancelLabel.Enabled = true;

            if (bmpUndo != null)
            {
                bmpUndo.Dispose();
            }
            // bmpUndo keeps the image from before binarization for the filter cancel button.
            bmpUndo = new Bitmap(bmpCurrent);

            ApplyBinarize();

            // Saturation restarts at 1.0, the identity, each time the filter is entered.
            fltSaturation = 1.0F;
            sizeInfoLabel.Text = Strings.Bv() + fltSaturation.ToString();
            sizeInfoLabel.Visible = true;

            minusButton.Text = Strings.bm();
            plusButton.Text = Strings.bN();
            minusButton.Visible = true;
            plusButton.Visible = true;

            zoomPanel.Visible = true;
            // Restores the last used zoom. If the value changes, ValueChanged redraws the view.
            ZoomTrackBar.Value = intZoomRatio - 1;

            if (bmpWork != null)
            {
                bmpWork.Dispose();
            }
            // bmpWork is taken after binarization, so saturation steps start from the binarized
            // image.
            bmpWork = new Bitmap(bmpCurrent);

            infoLabel.Text = GetFilterInfo();

            frm2mode = EditMode.Filtering;
        }

        //2値化して透明化する
        private void ApplyBinarize()
        {
            // Makes the bright areas of bmpCurrent transparent while keeping the colours of the
            // dark areas, using an automatically chosen threshold.
            zoomPanel.Visible = true;

            if (bmpWork != null)
            {
                bmpWork.Dispose();
            }
            // Both buffers start as same-size copies of bmpCurrent, and the pixel routines below
            // overwrite them in place.
            bmpWork = new Bitmap(bmpCurrent);

            if (bmpTemp != null)
            {
                bmpTemp.Dispose();
            }
            bmpTemp = new Bitmap(bmpCurrent);

            // Step 1: the luminance of each bmpCurrent pixel is written as gray into bmpWork.
            Fullcolor2Gray(bmpCurrent, ref bmpWork);
            // Step 2: a threshold is chosen from the gray histogram.
            intThreshold = GetThreshold255(bmpWork);
            // Step 3: in bmpTemp, gray at or above the threshold becomes black and gray below it
            // becomes white. bmpTemp's alpha stays as copied from bmpCurrent.
            BinarizeThreshold(bmpWork, ref bmpTemp, intThreshold);
            // Step 4: the black pixels of that mask, which are the bright areas, get alpha 0.
            Black2Transparent(ref bmpTemp);
            // Step 5: mask alpha values below 255 are copied into bmpCurrent, whose colour bytes
            // stay. Example with threshold 128: a pixel of gray 200 turns black, then transparent,
            // and so vanishes from bmpCurrent. A pixel of gray 50 turns white and keeps its alpha
            // and original colour.
            Transparent2DispBmp(bmpTemp, ref bmpCurrent);

            // Refreshes the zoomed display from the new bmpCurrent.
            ZoomTrackBar_ValueChanged(null, null);
        }

        /// <summary>
        /// Help text for filter mode.
        /// </summary>
        private string GetFilterInfo()
        {
            return Strings.bn() + Strings.bO()
                    + Strings.bo()
                    + Strings.bP()
                    + Strings.bp()
                    + Strings.bQ()
                    + Strings.bq();
        }

        //白黒化の取消
        private void filterCancelLabel_Click(object sender, EventArgs e)
        {
            // Cancel acts only in filter mode and leaves the mode Unset, which makes the next tool
            // click skip any teardown.
            if (frm2mode == EditMode.Filtering)
            {
                frm2mode = EditMode.Unset;
            }
            else
            {
                return;
            }

            if (bmpCurrent != null)
            {
                bmpCurrent.Dispose();
            }
            // bmpCurrent goes back to the pre-filter snapshot.
            bmpCurrent = new Bitmap(bmpUndo);

            ImageBox.Image = bmpCurrent;
            ImageBox.Refresh();

            // If the value changes, ValueChanged replaces the display with a 1x copy of the
            // restored image.
            ZoomTrackBar.Value = 0;
            zoomPanel.Visible = false;
            filterCancelLabel.Enabled = false;
            minusButton.Visible = false;
            plusButton.Visible = false;
            sizeInfoLabel.Visible = false;
            infoLabel.Text = Strings.o();
        }

        //フルカラー画像をグレースケールに変換
        public void Fullcolor2Gray(Bitmap bmpFrom, ref Bitmap bmpTo)
        {
            // Reads bmpFrom and writes into bmpTo, which must be at least the same size. Both are
            // locked as 32-bit ARGB for the pass and unlocked at the end.
            int intWidth = bmpFrom.Width;
            int intHeight = bmpFrom.Height;

            //変換元
            BitmapData bmpDataFrom = bmpFrom.LockBits(new Rectangle(0, 0
                , intWidth, intHeight),
                            ImageLockMode.ReadOnly,
                            PixelFormat.Format32bppArgb);
            byte[] byteBGRAFrom = new byte[intWidth * intHeight * 4];
            Marshal.Copy(bmpDataFrom.Scan0, byteBGRAFrom, 0, byteBGRAFrom.Length);

            //変換先
            BitmapData bmpDataTo = bmpTo.LockBits(new Rectangle(0, 0
                , intWidth, intHeight),
                            ImageLockMode.ReadWrite,
                            PixelFormat.Format32bppArgb);
            byte[] byteBGRATo = new byte[intWidth * intHeight * 4];
            Marshal.Copy(bmpDataTo.Scan0, byteBGRATo, 0, byteBGRATo.Length);

            //変換グレー
            for (int i = 0; i < intHeight; i++)
            {
                for (int j = 0; j < intWidth; j++)
                {
                    byte byTempB = byteBGRAFrom[(i * intWidth + j) * 4];
                    byte byTempG = byteBGRAFrom[(i * intWidth + j) * 4 + 1];
                    // Luma is taken from the three channels with weights summing to 1 and
                    // truncated to a byte. Example: pure red 255 gives 76 and pure green gives
                    // 149. Alpha is copied from the source.
                    byte byTempR = byteBGRAFrom[(i * intWidth + j) * 4 + 2];
                    //yは輝度情報
                    byte byTempY = (byte)(byTempB * 0.11448 + byTempG * 0.58661 + byTempR * 0.29891);
                    byteBGRATo[(i * intWidth + j) * 4] = byTempY;
                    byteBGRATo[(i * intWidth + j) * 4 + 1] = byTempY;
                    byteBGRATo[(i * intWidth + j) * 4 + 2] = byTempY;
                    byteBGRATo[(i * intWidth + j) * 4 + 3] = byteBGRAFrom[(i * intWidth + j) * 4 + 3];
                }

            }

            // Only bmpTo's locked buffer is written back; bmpFrom was locked read-only.
            Marshal.Copy(byteBGRATo, 0, bmpDataTo.Scan0, byteBGRATo.Length);

            bmpTo.UnlockBits(bmpDataTo);
            bmpFrom.UnlockBits(bmpDataFrom);
        }

        //しきい値を判別分析で取得する
        public int GetThreshold255(Bitmap grayBmp)
        {
            // Chooses a threshold by discriminant analysis over a 256-bin histogram. For each
            // candidate t, pixels below t form one class and the rest the other, and the t with
            // the largest ratio of between-class to within-class variance is returned.
            int intWidth = grayBmp.Width;
            int intHeight = grayBmp.Height;
            BitmapData dataFrom
                    = grayBmp.LockBits(new Rectangle(0, 0, intWidth, intHeight),
                                            ImageLockMode.ReadOnly,
                                            PixelFormat.Format32bppArgb);
            byte[] byBGRAFrom = new byte[intWidth * intHeight * 4];
            Marshal.Copy(dataFrom.Scan0, byBGRAFrom, 0, byBGRAFrom.Length);

            long lngTotal = 0;
            int threshold = 0;
            Int64 lngClassTotal = 0;

            double average = 0;
            double average1 = 0;
            double average2 = 0;
            double dblMax = 0;

            //輝度ごとの画素数
            int[] histogram = Enumerable.Repeat(0, 256).ToArray();

            int index = 0;
            for (int row = 0; row < intHeight; row++)
            {
                for (int col = 0; col < intWidth; col++)
                {
                    // Reads the byte at offset 2 of each pixel, the red channel, which equals the
                    // other two channels in an image written by Fullcolor2Gray.
                    int level = byBGRAFrom[index + 2];

                    //全体画素
                    histogram[level]++;
                    lngTotal += level;
                    index += 4;
                }
            }

            //全体平均
            average = (double)lngTotal / (intWidth * intHeight);

            // Every t from 0 to 255 is tried. Class 1 covers levels 0 to t - 1 and class 2 covers
            // t to 255, so at t = 0 class 1 is empty.
            for (int t = 0; t < 256; t++)
            {
                int intClass1 = 0;
                int intClass2 = 0;
                double varClass1 = 0, varClass2 = 0;

                //クラス1の平均値と分散を求める
                lngClassTotal = 0;
                for (int i = 0; i < t; i++)
                {
                    intClass1 += histogram[i];
                    lngClassTotal += (Int64)histogram[i] * i;
                }
                if (intClass1 != 0)
                {
                    average1 = (double)lngClassTotal / intClass1;
                    for (int i = 0; i < t; i++)
                    {
                        varClass1 += Math.Pow(i - average1, 2) * histogram[i];
                    }
                    varClass1 /= intClass1;
                }

                //クラス2の平均値と分散を求める
                lngClassTotal = 0;
                for (int i = t; i < 256; i++)
                {
                    intClass2 += histogram[i];
                    lngClassTotal += (Int64)histogram[i] * i;
                }
                if (intClass2 != 0)
                {
                    average2 = (double)lngClassTotal / intClass2;
                    for (int i = t; i < 256; i++)
                    {
                        varClass2 += Math.Pow(i - average2, 2) * histogram[i];
                    }
                    varClass2 /= intClass2;
                }

                //クラス内分散
                double varWithinClass = intClass1 * varClass1 + intClass2 * varClass2;

                //クラス間分散との比
                double varianceRatio = (intClass1 * Math.Pow(average1 - average, 2) + intClass2 * Math.Pow(average2 - average, 2)) / varWithinClass;

                //この比が一番大きい時のしきい値が2値化としてベスト
                if (dblMax < varianceRatio)
                {
                    // The strictly greater comparison above keeps the lowest t among equal ratios.
                    dblMax = varianceRatio;
                    threshold = t;
                }

            }

            // The bitmap is unlocked only after the search; the histogram alone is used inside it.
            grayBmp.UnlockBits(dataFrom);

            return threshold;

        }

        //2値化（しきい値）
        public void BinarizeThreshold(Bitmap bmpFrom, ref Bitmap bmpTo, int threshold)
        {
            // Per channel, a value at or above the threshold becomes 0 and a value below it
            // becomes 255, so the mask is inverted relative to the gray image. The alpha bytes of
            // bmpTo are read and written back unchanged.
            int intWidth = bmpFrom.Width;
            int intHeight = bmpFrom.Height;

            //変換元
            BitmapData bmpDataFrom = bmpFrom.LockBits(new Rectangle(0, 0
                , intWidth, intHeight),
                            ImageLockMode.ReadOnly,
                            PixelFormat.Format32bppArgb);
            byte[] byteBGRAFrom = new byte[intWidth * intHeight * 4];
            Marshal.Copy(bmpDataFrom.Scan0, byteBGRAFrom, 0, byteBGRAFrom.Length);

            //変換先
            BitmapData bmpDataTo = bmpTo.LockBits(new Rectangle(0, 0
                , intWidth, intHeight),
                            ImageLockMode.ReadWrite,
                            PixelFormat.Format32bppArgb);
            byte[] byteBGRATo = new byte[intWidth * intHeight * 4];
            Marshal.Copy(bmpDataTo.Scan0, byteBGRATo, 0, byteBGRATo.Length);

            for (int i = 0; i < intHeight; i++)
            {
                for (int j = 0; j < intWidth; j++)
                {
                    if (byteBGRAFrom[(i * intWidth + j) * 4] >= threshold)
                    {
                        byteBGRATo[(i * intWidth + j) * 4] = 0;
                    }
                    else
                    {
                        byteBGRATo[(i * intWidth + j) * 4] = 255;
                    }


                    if (byteBGRAFrom[(i * intWidth + j) * 4+1] >= threshold)
                    {
                        byteBGRATo[(i * intWidth + j) * 4+1] = 0;
                    }
                    else
                    {
                        byteBGRATo[(i * intWidth + j) * 4+1] = 255;
                    }
                    if (byteBGRAFrom[(i * intWidth + j) * 4+2] >= threshold)
                    {
                        byteBGRATo[(i * intWidth + j) * 4+2] = 0;
                    }
                    else
                    {
                        byteBGRATo[(i * intWidth + j) * 4+2] = 255;
                    }
                }

            }

            Marshal.Copy(byteBGRATo, 0, bmpDataTo.Scan0, byteBGRATo.Length);

            bmpTo.UnlockBits(bmpDataTo);
            bmpFrom.UnlockBits(bmpDataFrom);
        }

        //黒を透明にする
        private void Black2Transparent(ref Bitmap bmpFrom)
        {
            // Sets alpha to 0 for each pixel whose B, G and R are all 0, leaving other pixels and
            // all colour bytes as they are.
            int intWidth = bmpFrom.Width;
            int intHeight = bmpFrom.Height;

            BitmapData bmpDataFrom = bmpFrom.LockBits(new Rectangle(0, 0
                , intWidth, intHeight),
                            ImageLockMode.ReadWrite,
                            PixelFormat.Format32bppArgb);
            byte[] byteBGRAFrom = new byte[intWidth * intHeight * 4];
            Marshal.Copy(bmpDataFrom.Scan0, byteBGRAFrom, 0, byteBGRAFrom.Length);

            //透明
            for (int i = 0; i < intHeight; i++)
            {
                for (int j = 0; j < intWidth; j++)
                {
                    //黒ならば透明にする
                    if (byteBGRAFrom[(i * intWidth + j) * 4] == 0
                      && byteBGRAFrom[(i * intWidth + j) * 4 + 1] == 0
                      && byteBGRAFrom[(i * intWidth + j) * 4 + 2] == 0)
                    {
                        byteBGRAFrom[(i * intWidth + j) * 4 + 3] = 0;
                    }
                }

            }

            Marshal.Copy(byteBGRAFrom, 0, bmpDataFrom.Scan0, byteBGRAFrom.Length);
            bmpFrom.UnlockBits(bmpDataFrom);
        }

        //透明⇒表示用Bitmap
        public void Transparent2DispBmp(Bitmap bmpFrom, ref Bitmap bmpTo)
        {
            // Copies only alpha from bmpFrom into bmpTo, and only where bmpFrom's alpha is not
            // 255. bmpTo's colour bytes and its pixels under opaque mask pixels stay untouched.
            int intWidth = bmpFrom.Width;
            int intHeight = bmpFrom.Height;

            //変換元
            BitmapData bmpDataFrom = bmpFrom.LockBits(new Rectangle(0, 0
                , intWidth, intHeight),
                            ImageLockMode.ReadOnly,
                            PixelFormat.Format32bppArgb);
            byte[] byteBGRAFrom = new byte[intWidth * intHeight * 4];
            Marshal.Copy(bmpDataFrom.Scan0, byteBGRAFrom, 0, byteBGRAFrom.Length);

            //変換先
            BitmapData bmpDataTo = bmpTo.LockBits(new Rectangle(0, 0
                , intWidth, intHeight),
                            ImageLockMode.ReadWrite,
                            PixelFormat.Format32bppArgb);
            byte[] byteBGRATo = new byte[intWidth * intHeight * 4];
            Marshal.Copy(bmpDataTo.Scan0, byteBGRATo, 0, byteBGRATo.Length);

            //透明度のみ移す
            for (int i = 0; i < intHeight; i++)
            {
                for (int j = 0; j < intWidth; j++)
                {
                    if (byteBGRAFrom[(i * intWidth + j) * 4 + 3] != 255)
                    {
                        byteBGRATo[(i * intWidth + j) * 4 + 3] = byteBGRAFrom[(i * intWidth + j) * 4 + 3];
                    }
                }

            }

            Marshal.Copy(byteBGRATo, 0, bmpDataTo.Scan0, byteBGRATo.Length);

            bmpTo.UnlockBits(bmpDataTo);
            bmpFrom.UnlockBits(bmpDataFrom);
        }

        //画像ファイルの保存
        private void saveLabel_Click(object sender, EventArgs e)
        {
            // Save first tears down the current mode's controls, refusing while a selection is
            // showing. It then writes bmpCurrent as PNG under the next number, and afterwards
            // leaves the form ready either for another file or for undo.
            if (frm2mode == EditMode.Loaded)
            {
                SetButtonStatus(false);
                rotatePanel.Visible = false;
            }
            else if (frm2mode == EditMode.Resizing)
            {
                // In resize, rotate and filter mode, an unedited image locks the tools and
                // re-enables opening. blIsEdited is set only by cropping, so this is skipped only
                // when a crop was made earlier.
                if (!blIsEdited)
                {
                    SetButtonStatus(false);
                    SetStampRefButtonStatus(true);
                }
                minusButton.Visible = false;
                plusButton.Visible = false;
                fitButton.Visible = false;
                sizeInfoLabel.Visible = false;
                scrollPanel.Visible = false;
            }
            else if (frm2mode == EditMode.Rotating)
            {
                if (!blIsEdited)
                {
                    SetButtonStatus(false);
                    SetStampRefButtonStatus(true);
                }
                minusButton.Visible = false;
                plusButton.Visible = false;
                guidePanel.Visible = false;
                verticalLineRadioButton.Checked = true;
            }
            else if (frm2mode == EditMode.Cropping)
            {
                //確認用のメッセージボックスを表示する
                if (selectRectangle.Visible)
                {
                    MessageBox.Show(Strings.BE(), Strings.bR());
                    return;
                }
                this.ZoomTrackBar.Value = 0;
                this.zoomPanel.Visible = false;
                this.cropUndoLabel.Enabled = false;
            }
            else if (frm2mode == EditMode.Filtering)
            {
                if (!blIsEdited)
                {
                    SetButtonStatus(false);
                    SetStampRefButtonStatus(true);
                }
                this.ZoomTrackBar.Value = 0;
                this.zoomPanel.Visible = false;
                this.filterCancelLabel.Enabled = false;
                this.minusButton.Visible = false;
                this.plusButton.Visible = false;
                this.sizeInfoLabel.Visible = false;
            }

            //担当者印のファイル名を作る
            string filename = GetNewFileName();

            //透明色の置き換え
            Color clTemp = GetTransparent(bmpCurrent);

            // If the first fully transparent pixel found has the same A, R, G and B as
            // Color.Empty, all pixels of that value are rewritten to Color.Transparent before
            // saving.
            if (clTemp.A == Color.Empty.A
                && clTemp.R == Color.Empty.R
                && clTemp.G == Color.Empty.G
                && clTemp.B == Color.Empty.B)
            {
                // The replaced bitmap is disposed only after ImageBox has been moved to the new
                // one, so the display is not left holding it.
                Bitmap bmpBeforeReplace = bmpCurrent;
                bmpCurrent = ReplacePixelColor(bmpCurrent, Color.Empty, Color.Transparent);
                if (ImageBox.Image == bmpBeforeReplace)
                {
                    ImageBox.Image = bmpCurrent;
                }
                bmpBeforeReplace.Dispose();
            }

            try
            {
                // The file goes under Form1.ExeDirectoryName as PNG. The shared counter advances
                // only when the write succeeds, so a failed save reuses the same number next time.
                bmpCurrent.Save(Form1.ExeDirectoryName + Strings.P() + filename, System.Drawing.Imaging.ImageFormat.Png);
                Form1.StampFileLastNo = Form1.StampFileLastNo + 1;
            }
            catch (Exception ex)
            {
                MessageBox.Show(filename + Strings.br()
                    + System.Environment.NewLine + Strings.q()
                    + ex.Message, Strings.bS()
                    , System.Windows.Forms.MessageBoxButtons.OK);
                return;
            }

            //ファイル番号の上限
            if (Form1.StampFileLastNo >= 999)
            {
                // Once the counter reaches 999, the window shows a message and closes.
                MessageBox.Show(Strings.bs()
                    + Environment.NewLine
                    + Strings.bT()
                    + Environment.NewLine
                    + Strings.bt(), Strings.bR());
                Close();
                return;
            }

            //最後に解放して終える
            ImageBox.Image = null;
            // After saving, bmpCurrent is released and the display cleared. All tools are disabled
            // until a new image or undo provides one.
            ImageBox.Refresh();
            if (bmpCurrent != null)
            {
                bmpCurrent.Dispose();
            }
            //解放した画像は編集できない
            SetButtonStatus(false);

            //画像数
            fm1.helpButton.Visible = true;
            // The parent counts the existing files. At 10 or more the window shows a message and
            // closes.
            int stampCount = fm1.StampCount();

            if (stampCount >= 10)
            {
                MessageBox.Show(Strings.bU() + Environment.NewLine
                    + Strings.bu());
                Close();
                return;
            }

            if (stampCount > 1)
            {
                fm1.helpButton.Visible = true;
            }

            //ファイル情報
            if (!blIsEdited || !blIsScaleToFit)
            {
                // Without a crop, or for an image shown at natural size, the user is sent back to
                // opening a file. After a crop of a scaled image, undo is offered instead.
                SetStampRefButtonStatus(true);
                infoLabel.Text = GetSavedInfo(filename);
            }
            else
            {
                undoLabel.BackColor = System.Drawing.Color.White;
                undoLabel.Enabled = true;
                MessageBox.Show(Strings.bV() + filename + Strings.bv(), Strings.bR());

                infoLabel.Text = GetSavedEditedInfo();
            }

            // The mode returns to Loaded whichever branch ran.
            frm2mode = EditMode.Loaded;
        }

        private string GetSavedInfo(string filename)
        {
            // Help text after saving, with the file name inserted between pieces of the Strings
            // table.
            return Strings.bW() + Strings.bV() + filename + Strings.bw()
                    + Strings.bX()
                    + Strings.bx();
        }

        private string GetSavedEditedInfo()
        {
            return Strings.bY() + Strings.by()
                    + Strings.bZ()
                    + Strings.bz()
                    + Strings.CA()
                    + Strings.Ca()
                    + Strings.CB()
                    + Strings.Cb()
                    + Strings.CC()
                    + Strings.Cc()
                    + Strings.CD();
        }

        /// <summary>
        /// 連番の取得
        /// </summary>
        /// <returns></returns>
        private string GetNewFileName()
        {
            // The next number is one above the shared counter. It is formatted with the format
            // string from the Strings table and placed after a prefix and before Strings.s(), the
            // same value ReadFileAndStore accepts as an extension.
            int intFileNo = Form1.StampFileLastNo + 1;
            return Strings.Cd()
                + intFileNo.ToString(Strings.CE())
                + Strings.s();
        }

        //補助線（縦）
        private void verticalLineRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Redraws the guide overlay only while rotation mode shows the guide panel. Load and
            // mode exits set the vertical button while the panel is hidden, so those changes draw
            // nothing.
            if (guidePanel.Visible && verticalLineRadioButton.Checked)
            {
                DrawGuideLines();
                ImageBox.Image = bmpWork;
                ImageBox.Refresh();
            }
        }

        //補助線（横）
        private void horizontalLineRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Same for the horizontal choice. Only the newly checked button redraws, so one switch
            // draws once.
            if (guidePanel.Visible && horizontalLineRadioButton.Checked)
            {
                DrawGuideLines();
                ImageBox.Image = bmpWork;
                ImageBox.Refresh();
            }
        }

        //この画面を閉じる。
        private void closeLabel_Click(object sender, EventArgs e)
        {
            // Closing is allowed in any mode without a prompt.
            Close();
        }

        //元に戻す
        private void undoLabel_Click(object sender, EventArgs e)
        {
            // Three answers: Cancel does nothing, Yes goes back to the image before the latest
            // crop (or to the original if there was none), and No goes back to the original and
            // fully resets to the loaded state.
            DialogResult result = MessageBox.Show(Strings.Ce() + System.Environment.NewLine + Strings.CF(), Strings.Cf(), MessageBoxButtons.YesNoCancel);
            if (result == DialogResult.Cancel)
            {
                return;
            }

            if (result == DialogResult.Yes)
            {
                if (bmpCurrent != null)
                {
                    bmpCurrent.Dispose();
                }
                if (bmpBeforeCrop != null)
                {
                    // bmpBeforeCrop is kept after use, so repeated Yes answers keep returning to
                    // the same pre-crop image.
                    bmpCurrent = new Bitmap(bmpBeforeCrop);
                }
                else
                {
                    bmpCurrent = new Bitmap(bmpOriginal);
                }
                // Unset means the next tool click does no teardown of its own.
                frm2mode = EditMode.Unset;
            }
            else if (result == DialogResult.No)
            {
                if (bmpCurrent != null)
                {
                    bmpCurrent.Dispose();
                }
                bmpCurrent = new Bitmap(bmpOriginal);

                if (bmpTemp != null)
                {
                    bmpTemp.Dispose();
                }
                bmpTemp = new Bitmap(bmpCurrent);

                // Repeats the load-time choice between centred and zoomed display for the original
                // image.
                ImageBox.Size = canvasPanel.Size;
                if (bmpCurrent.Width < ImageBox.Width && bmpCurrent.Height < ImageBox.Height)
                {
                    ImageBox.SizeMode = PictureBoxSizeMode.CenterImage;
                }
                else
                {
                    ImageBox.SizeMode = PictureBoxSizeMode.Zoom;
                }

                rotatePanel.Visible = true;
                fltRotateAngle = 0;
                SetStampRefButtonStatus(true);
                blIsEdited = false;
                frm2mode = EditMode.Loaded;
            }

            ImageBox.Image = bmpCurrent;
            ImageBox.Refresh();
            SetButtonStatus(true);

            undoLabel.Enabled = false;
            undoLabel.BackColor = System.Drawing.Color.Gainsboro;
            // The large-image help text is shown after either answer.
            infoLabel.Text = GetLargeImageInfo();
        }

        //スクロールつまみ
        private void ScrollHandle_MouseDown(object sender, MouseEventArgs e)
        {
            // The scroll handle shares blIsDragging with the selection frame, so a press is
            // ignored while any drag is already active.
            if (e.Button == System.Windows.Forms.MouseButtons.Left && !blIsDragging)
            {
                pntMouseFrom = new Point(e.X, e.Y);
                blIsDragging = true;
            }
        }

        private void ScrollHandle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left && blIsDragging)
            {
                // The handle follows the pointer horizontally, and only its left side is limited,
                // at 0.
                int intLeft = ScrollHandle.Left + e.X - pntMouseFrom.X;
                if (intLeft < 0)
                {
                    intLeft = 0;
                }
                ScrollHandle.Left = intLeft;
            }
        }

        private void ScrollHandle_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == System.Windows.Forms.MouseButtons.Left && blIsDragging)
            {
                blIsDragging = false;
            }
        }

        /// <summary>
        /// Disposes the designer components container, then the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all controls and wires their events. The zoom bar's Maximum comes
        /// from MAX_ZOOM_INDEX, and names and captions are read from the Strings table.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Form2));
            this.menuPanel = new Panel();
            this.undoLabel = new Label();
            this.closeLabel = new Label();
            this.saveLabel = new Label();
            this.filterGroupBox = new GroupBox();
            this.filterCancelLabel = new Label();
            this.filterLabel = new Label();
            this.resizeLabel = new Label();
            this.cropGroupBox = new GroupBox();
            this.cropLabel = new Label();
            this.cropUndoLabel = new Label();
            this.cropCancelLabel = new Label();
            this.rotateLabel = new Label();
            this.openFileLabel = new Label();
            this.operationPanel = new Panel();
            this.guidePanel = new Panel();
            this.guideTitleLabel = new Label();
            this.verticalLineRadioButton = new RadioButton();
            this.horizontalLineRadioButton = new RadioButton();
            this.scrollPanel = new Panel();
            this.ScrollHandle = new Label();
            this.fitButton = new Button();
            this.sizeInfoLabel = new Label();
            this.rotatePanel = new Panel();
            this.rotateTitleLabel = new Label();
            this.rotateRightLabel = new Label();
            this.rotateLeftLabel = new Label();
            this.plusButton = new Button();
            this.minusButton = new Button();
            this.canvasPanel = new Panel();
            this.ImageBox = new PictureBox();
            this.zoomPanel = new Panel();
            this.zoomTitleLabel = new Label();
            this.ZoomTrackBar = new TrackBar();
            this.ZoomInButton = new Button();
            this.ZoomOutButton = new Button();
            this.zoomRatioLabel = new Label();
            this.infoLabel = new Label();
            this.statusStrip = new StatusStrip();
            this.openFileDialog = new OpenFileDialog();
            this.selectRectangle = new SizableRectangle();
            this.menuPanel.SuspendLayout();
            this.filterGroupBox.SuspendLayout();
            this.cropGroupBox.SuspendLayout();
            this.operationPanel.SuspendLayout();
            this.guidePanel.SuspendLayout();
            this.scrollPanel.SuspendLayout();
            this.rotatePanel.SuspendLayout();
            this.canvasPanel.SuspendLayout();
            ((ISupportInitialize)this.ImageBox).BeginInit();
            this.zoomPanel.SuspendLayout();
            ((ISupportInitialize)this.ZoomTrackBar).BeginInit();
            this.SuspendLayout();
            // 
            // menuPanel
            // 
            this.menuPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.menuPanel.BackColor = Color.RosyBrown;
            this.menuPanel.Controls.Add(this.undoLabel);
            this.menuPanel.Controls.Add(this.closeLabel);
            this.menuPanel.Controls.Add(this.saveLabel);
            this.menuPanel.Controls.Add(this.filterGroupBox);
            this.menuPanel.Controls.Add(this.resizeLabel);
            this.menuPanel.Controls.Add(this.cropGroupBox);
            this.menuPanel.Controls.Add(this.rotateLabel);
            this.menuPanel.Controls.Add(this.openFileLabel);
            this.menuPanel.Location = new Point(0, 0);
            this.menuPanel.Name = Strings.CG();
            this.menuPanel.Size = new Size(814, 86);
            this.menuPanel.TabIndex = 2;
            // 
            // undoLabel
            // 
            this.undoLabel.BackColor = Color.Gainsboro;
            this.undoLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.undoLabel.Image = (Image)resources.GetObject(Strings.Cg());
            this.undoLabel.ImageAlign = ContentAlignment.BottomCenter;
            this.undoLabel.Location = new Point(630, 6);
            this.undoLabel.Margin = new Padding(2, 0, 2, 0);
            this.undoLabel.Name = Strings.CH();
            this.undoLabel.Size = new Size(85, 35);
            this.undoLabel.TabIndex = 41;
            this.undoLabel.Text = Strings.Cf();
            this.undoLabel.TextAlign = ContentAlignment.TopCenter;
            this.undoLabel.Click += new EventHandler(this.undoLabel_Click);
            // 
            // closeLabel
            // 
            this.closeLabel.BackColor = Color.Gainsboro;
            this.closeLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.closeLabel.Image = (Image)resources.GetObject(Strings.Ch());
            this.closeLabel.ImageAlign = ContentAlignment.BottomCenter;
            this.closeLabel.Location = new Point(630, 47);
            this.closeLabel.Margin = new Padding(2, 0, 2, 0);
            this.closeLabel.Name = Strings.CI();
            this.closeLabel.Size = new Size(85, 35);
            this.closeLabel.TabIndex = 40;
            this.closeLabel.Text = Strings.Ci();
            this.closeLabel.TextAlign = ContentAlignment.TopCenter;
            this.closeLabel.Click += new EventHandler(this.closeLabel_Click);
            // 
            // saveLabel
            // 
            this.saveLabel.BackColor = Color.Gainsboro;
            this.saveLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.saveLabel.Image = (Image)resources.GetObject(Strings.CJ());
            this.saveLabel.Location = new Point(539, 6);
            this.saveLabel.Margin = new Padding(2, 0, 2, 0);
            this.saveLabel.Name = Strings.Cj();
            this.saveLabel.Size = new Size(85, 75);
            this.saveLabel.TabIndex = 39;
            this.saveLabel.Text = Strings.bR();
            this.saveLabel.TextAlign = ContentAlignment.TopCenter;
            this.saveLabel.Click += new EventHandler(this.saveLabel_Click);
            // 
            // filterGroupBox
            // 
            this.filterGroupBox.Controls.Add(this.filterCancelLabel);
            this.filterGroupBox.Controls.Add(this.filterLabel);
            this.filterGroupBox.Font = new Font(Strings.af(), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.filterGroupBox.ForeColor = Color.White;
            this.filterGroupBox.Location = new Point(407, 2);
            this.filterGroupBox.Margin = new Padding(2);
            this.filterGroupBox.Name = Strings.CK();
            this.filterGroupBox.Padding = new Padding(2);
            this.filterGroupBox.Size = new Size(126, 86);
            this.filterGroupBox.TabIndex = 38;
            this.filterGroupBox.TabStop = false;
            this.filterGroupBox.Text = Strings.Ck();
            // 
            // filterCancelLabel
            // 
            this.filterCancelLabel.Enabled = false;
            this.filterCancelLabel.Image = (Image)resources.GetObject(Strings.CL());
            this.filterCancelLabel.Location = new Point(90, 50);
            this.filterCancelLabel.Margin = new Padding(2, 0, 2, 0);
            this.filterCancelLabel.Name = Strings.Cl();
            this.filterCancelLabel.Size = new Size(30, 30);
            this.filterCancelLabel.TabIndex = 33;
            this.filterCancelLabel.Click += new EventHandler(this.filterCancelLabel_Click);
            // 
            // filterLabel
            // 
            this.filterLabel.BackColor = Color.Gainsboro;
            this.filterLabel.Font = new Font(Strings.af(), 7.8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.filterLabel.ForeColor = Color.Black;
            this.filterLabel.Image = (Image)resources.GetObject(Strings.CM());
            this.filterLabel.Location = new Point(6, 19);
            this.filterLabel.Margin = new Padding(2, 0, 2, 0);
            this.filterLabel.Name = Strings.Cm();
            this.filterLabel.Size = new Size(76, 61);
            this.filterLabel.TabIndex = 31;
            this.filterLabel.TextAlign = ContentAlignment.BottomCenter;
            this.filterLabel.Click += new EventHandler(this.filterLabel_Click);
            // 
            // resizeLabel
            // 
            this.resizeLabel.BackColor = Color.Gainsboro;
            this.resizeLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.resizeLabel.Image = (Image)resources.GetObject(Strings.CN());
            this.resizeLabel.Location = new Point(97, 6);
            this.resizeLabel.Name = Strings.Cn();
            this.resizeLabel.Size = new Size(85, 75);
            this.resizeLabel.TabIndex = 36;
            this.resizeLabel.Text = Strings.Be();
            this.resizeLabel.TextAlign = ContentAlignment.TopCenter;
            this.resizeLabel.Click += new EventHandler(this.resizeLabel_Click);
            // 
            // cropGroupBox
            // 
            this.cropGroupBox.Controls.Add(this.cropLabel);
            this.cropGroupBox.Controls.Add(this.cropUndoLabel);
            this.cropGroupBox.Controls.Add(this.cropCancelLabel);
            this.cropGroupBox.Font = new Font(Strings.af(), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.cropGroupBox.ForeColor = Color.White;
            this.cropGroupBox.Location = new Point(277, 1);
            this.cropGroupBox.Margin = new Padding(2);
            this.cropGroupBox.Name = Strings.CO();
            this.cropGroupBox.Padding = new Padding(2);
            this.cropGroupBox.Size = new Size(126, 86);
            this.cropGroupBox.TabIndex = 35;
            this.cropGroupBox.TabStop = false;
            this.cropGroupBox.Text = Strings.Co();
            // 
            // cropLabel
            // 
            this.cropLabel.BackColor = Color.Gainsboro;
            this.cropLabel.Font = new Font(Strings.af(), 11F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.cropLabel.ForeColor = Color.Black;
            this.cropLabel.Image = (Image)resources.GetObject(Strings.CP());
            this.cropLabel.ImageAlign = ContentAlignment.TopCenter;
            this.cropLabel.Location = new Point(6, 19);
            this.cropLabel.Margin = new Padding(2, 0, 2, 0);
            this.cropLabel.Name = Strings.Cp();
            this.cropLabel.Size = new Size(76, 61);
            this.cropLabel.TabIndex = 34;
            this.cropLabel.TextAlign = ContentAlignment.BottomCenter;
            this.cropLabel.Click += new EventHandler(this.cropLabel_Click);
            // 
            // cropUndoLabel
            // 
            this.cropUndoLabel.BackColor = Color.White;
            this.cropUndoLabel.Enabled = false;
            this.cropUndoLabel.Image = (Image)resources.GetObject(Strings.CQ());
            this.cropUndoLabel.Location = new Point(90, 50);
            this.cropUndoLabel.Margin = new Padding(2, 0, 2, 0);
            this.cropUndoLabel.Name = Strings.Cq();
            this.cropUndoLabel.Size = new Size(30, 30);
            this.cropUndoLabel.TabIndex = 33;
            this.cropUndoLabel.Click += new EventHandler(this.cropUndoLabel_Click);
            // 
            // cropCancelLabel
            // 
            this.cropCancelLabel.BackColor = Color.White;
            this.cropCancelLabel.ForeColor = Color.Black;
            this.cropCancelLabel.Image = (Image)resources.GetObject(Strings.CR());
            this.cropCancelLabel.Location = new Point(90, 19);
            this.cropCancelLabel.Margin = new Padding(2, 0, 2, 0);
            this.cropCancelLabel.Name = Strings.Cr();
            this.cropCancelLabel.Size = new Size(30, 30);
            this.cropCancelLabel.TabIndex = 32;
            this.cropCancelLabel.TextAlign = ContentAlignment.BottomCenter;
            this.cropCancelLabel.Click += new EventHandler(this.cropCancelLabel_Click);
            // 
            // rotateLabel
            // 
            this.rotateLabel.BackColor = Color.Gainsboro;
            this.rotateLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.rotateLabel.Image = (Image)resources.GetObject(Strings.CS());
            this.rotateLabel.Location = new Point(188, 6);
            this.rotateLabel.Name = Strings.Cs();
            this.rotateLabel.Size = new Size(85, 75);
            this.rotateLabel.TabIndex = 1;
            this.rotateLabel.Text = Strings.bM();
            this.rotateLabel.TextAlign = ContentAlignment.TopCenter;
            this.rotateLabel.Click += new EventHandler(this.rotateLabel_Click);
            // 
            // openFileLabel
            // 
            this.openFileLabel.BackColor = Color.Gainsboro;
            this.openFileLabel.Font = new Font(Strings.af(), 10F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.openFileLabel.ForeColor = Color.Black;
            this.openFileLabel.Image = (Image)resources.GetObject(Strings.CT());
            this.openFileLabel.ImageAlign = ContentAlignment.BottomCenter;
            this.openFileLabel.Location = new Point(6, 6);
            this.openFileLabel.Name = Strings.Ct();
            this.openFileLabel.Size = new Size(85, 75);
            this.openFileLabel.TabIndex = 0;
            this.openFileLabel.Text = Strings.CU();
            this.openFileLabel.TextAlign = ContentAlignment.TopCenter;
            this.openFileLabel.Click += new EventHandler(this.openFileLabel_Click);
            // 
            // operationPanel
            // 
            this.operationPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.operationPanel.BackColor = Color.AntiqueWhite;
            this.operationPanel.Controls.Add(this.guidePanel);
            this.operationPanel.Controls.Add(this.scrollPanel);
            this.operationPanel.Controls.Add(this.fitButton);
            this.operationPanel.Controls.Add(this.sizeInfoLabel);
            this.operationPanel.Controls.Add(this.rotatePanel);
            this.operationPanel.Controls.Add(this.plusButton);
            this.operationPanel.Controls.Add(this.minusButton);
            this.operationPanel.Location = new Point(0, 89);
            this.operationPanel.Name = Strings.Cu();
            this.operationPanel.Size = new Size(814, 71);
            this.operationPanel.TabIndex = 5;
            // 
            // guidePanel
            // 
            this.guidePanel.Controls.Add(this.guideTitleLabel);
            this.guidePanel.Controls.Add(this.verticalLineRadioButton);
            this.guidePanel.Controls.Add(this.horizontalLineRadioButton);
            this.guidePanel.Location = new Point(424, 11);
            this.guidePanel.Name = Strings.CV();
            this.guidePanel.Size = new Size(132, 45);
            this.guidePanel.TabIndex = 7;
            // 
            // guideTitleLabel
            // 
            this.guideTitleLabel.AutoSize = true;
            this.guideTitleLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.guideTitleLabel.Location = new Point(31, 0);
            this.guideTitleLabel.Name = Strings.Cv();
            this.guideTitleLabel.Size = new Size(65, 16);
            this.guideTitleLabel.TabIndex = 3;
            this.guideTitleLabel.Text = Strings.CW();
            // 
            // verticalLineRadioButton
            // 
            this.verticalLineRadioButton.AutoSize = true;
            this.verticalLineRadioButton.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.verticalLineRadioButton.Location = new Point(3, 19);
            this.verticalLineRadioButton.Name = Strings.Cw();
            this.verticalLineRadioButton.Size = new Size(57, 20);
            this.verticalLineRadioButton.TabIndex = 0;
            this.verticalLineRadioButton.Text = Strings.CX();
            this.verticalLineRadioButton.UseVisualStyleBackColor = true;
            this.verticalLineRadioButton.CheckedChanged += new EventHandler(this.verticalLineRadioButton_CheckedChanged);
            // 
            // horizontalLineRadioButton
            // 
            this.horizontalLineRadioButton.AutoSize = true;
            this.horizontalLineRadioButton.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.horizontalLineRadioButton.Location = new Point(72, 19);
            this.horizontalLineRadioButton.Name = Strings.Cx();
            this.horizontalLineRadioButton.Size = new Size(57, 20);
            this.horizontalLineRadioButton.TabIndex = 1;
            this.horizontalLineRadioButton.Text = Strings.CY();
            this.horizontalLineRadioButton.UseVisualStyleBackColor = true;
            this.horizontalLineRadioButton.CheckedChanged += new EventHandler(this.horizontalLineRadioButton_CheckedChanged);
            // 
            // scrollPanel
            // 
            this.scrollPanel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.scrollPanel.Controls.Add(this.ScrollHandle);
            this.scrollPanel.Location = new Point(5, 59);
            this.scrollPanel.Name = Strings.Cy();
            this.scrollPanel.Size = new Size(809, 12);
            this.scrollPanel.TabIndex = 6;
            // 
            // ScrollHandle
            // 
            this.ScrollHandle.BackColor = Color.Yellow;
            this.ScrollHandle.Location = new Point(0, 0);
            this.ScrollHandle.Name = Strings.CZ();
            this.ScrollHandle.Size = new Size(794, 12);
            this.ScrollHandle.TabIndex = 0;
            this.ScrollHandle.Text = Strings.Cz();
            this.ScrollHandle.MouseDown += new MouseEventHandler(this.ScrollHandle_MouseDown);
            this.ScrollHandle.MouseMove += new MouseEventHandler(this.ScrollHandle_MouseMove);
            this.ScrollHandle.MouseUp += new MouseEventHandler(this.ScrollHandle_MouseUp);
            // 
            // fitButton
            // 
            this.fitButton.AutoSize = true;
            this.fitButton.BackColor = Color.White;
            this.fitButton.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.fitButton.Location = new Point(207, 26);
            this.fitButton.Name = Strings.aI();
            this.fitButton.Size = new Size(104, 26);
            this.fitButton.TabIndex = 5;
            this.fitButton.Text = Strings.aI();
            this.fitButton.UseVisualStyleBackColor = false;
            this.fitButton.Click += new EventHandler(this.fitButton_Click);
            // 
            // sizeInfoLabel
            // 
            this.sizeInfoLabel.AutoSize = true;
            this.sizeInfoLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.sizeInfoLabel.Location = new Point(116, 31);
            this.sizeInfoLabel.Name = Strings.cA();
            this.sizeInfoLabel.Size = new Size(84, 16);
            this.sizeInfoLabel.TabIndex = 4;
            this.sizeInfoLabel.Text = Strings.cA();
            // 
            // rotatePanel
            // 
            this.rotatePanel.Controls.Add(this.rotateTitleLabel);
            this.rotatePanel.Controls.Add(this.rotateRightLabel);
            this.rotatePanel.Controls.Add(this.rotateLeftLabel);
            this.rotatePanel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.rotatePanel.Location = new Point(316, 1);
            this.rotatePanel.Name = Strings.ca();
            this.rotatePanel.Size = new Size(102, 55);
            this.rotatePanel.TabIndex = 3;
            // 
            // rotateTitleLabel
            // 
            this.rotateTitleLabel.AutoSize = true;
            this.rotateTitleLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.rotateTitleLabel.Location = new Point(17, 0);
            this.rotateTitleLabel.Name = Strings.cB();
            this.rotateTitleLabel.Size = new Size(71, 16);
            this.rotateTitleLabel.TabIndex = 2;
            this.rotateTitleLabel.Text = Strings.cb();
            // 
            // rotateRightLabel
            // 
            this.rotateRightLabel.Image = (Image)resources.GetObject(Strings.cC());
            this.rotateRightLabel.Location = new Point(62, 20);
            this.rotateRightLabel.Name = Strings.cc();
            this.rotateRightLabel.Size = new Size(32, 32);
            this.rotateRightLabel.TabIndex = 1;
            this.rotateRightLabel.Click += new EventHandler(this.rotateRightLabel_Click);
            // 
            // rotateLeftLabel
            // 
            this.rotateLeftLabel.Image = (Image)resources.GetObject(Strings.cD());
            this.rotateLeftLabel.Location = new Point(8, 19);
            this.rotateLeftLabel.Name = Strings.cd();
            this.rotateLeftLabel.Size = new Size(32, 32);
            this.rotateLeftLabel.TabIndex = 0;
            this.rotateLeftLabel.Click += new EventHandler(this.rotateLeftLabel_Click);
            // 
            // plusButton
            // 
            this.plusButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.plusButton.BackColor = Color.White;
            this.plusButton.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.plusButton.Location = new Point(559, 26);
            this.plusButton.Name = Strings.aH();
            this.plusButton.Size = new Size(94, 27);
            this.plusButton.TabIndex = 1;
            this.plusButton.Text = Strings.aH();
            this.plusButton.UseVisualStyleBackColor = false;
            this.plusButton.Click += new EventHandler(this.plusButton_Click);
            // 
            // minusButton
            // 
            this.minusButton.BackColor = Color.White;
            this.minusButton.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.minusButton.Location = new Point(9, 26);
            this.minusButton.Name = Strings.aG();
            this.minusButton.Size = new Size(94, 27);
            this.minusButton.TabIndex = 0;
            this.minusButton.Text = Strings.aG();
            this.minusButton.UseVisualStyleBackColor = false;
            this.minusButton.Click += new EventHandler(this.minusButton_Click);
            // 
            // canvasPanel
            // 
            this.canvasPanel.AllowDrop = true;
            this.canvasPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.canvasPanel.AutoScroll = true;
            this.canvasPanel.BackColor = Color.Gainsboro;
            this.canvasPanel.Controls.Add(this.selectRectangle);
            this.canvasPanel.Controls.Add(this.ImageBox);
            this.canvasPanel.Location = new Point(0, 160);
            this.canvasPanel.Name = Strings.ai();
            this.canvasPanel.Size = new Size(661, 263);
            this.canvasPanel.TabIndex = 6;
            this.canvasPanel.DragDrop += new DragEventHandler(this.canvasPanel_DragDrop);
            this.canvasPanel.DragEnter += new DragEventHandler(this.canvasPanel_DragEnter);
            // 
            // ImageBox
            // 
            this.ImageBox.Location = new Point(0, 0);
            this.ImageBox.Name = Strings.cE();
            this.ImageBox.Size = new Size(119, 147);
            this.ImageBox.TabIndex = 0;
            this.ImageBox.TabStop = false;
            this.ImageBox.DragDrop += new DragEventHandler(this.ImageBox_DragDrop);
            this.ImageBox.DragEnter += new DragEventHandler(this.ImageBox_DragEnter);
            // 
            // zoomPanel
            // 
            this.zoomPanel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.zoomPanel.BackColor = Color.AntiqueWhite;
            this.zoomPanel.Controls.Add(this.zoomTitleLabel);
            this.zoomPanel.Controls.Add(this.ZoomTrackBar);
            this.zoomPanel.Controls.Add(this.ZoomInButton);
            this.zoomPanel.Controls.Add(this.ZoomOutButton);
            this.zoomPanel.Controls.Add(this.zoomRatioLabel);
            this.zoomPanel.Location = new Point(438, 425);
            this.zoomPanel.Name = Strings.ce();
            this.zoomPanel.Size = new Size(223, 22);
            this.zoomPanel.TabIndex = 8;
            // 
            // zoomTitleLabel
            // 
            this.zoomTitleLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.zoomTitleLabel.Location = new Point(0, 0);
            this.zoomTitleLabel.Name = Strings.cF();
            this.zoomTitleLabel.Size = new Size(57, 22);
            this.zoomTitleLabel.TabIndex = 12;
            this.zoomTitleLabel.Text = Strings.cf();
            this.zoomTitleLabel.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ZoomTrackBar
            // 
            this.ZoomTrackBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ZoomTrackBar.AutoSize = false;
            this.ZoomTrackBar.BackColor = Color.AntiqueWhite;
            this.ZoomTrackBar.LargeChange = 1;
            this.ZoomTrackBar.Location = new Point(118, 0);
            this.ZoomTrackBar.Margin = new Padding(2);
            this.ZoomTrackBar.Maximum = MAX_ZOOM_INDEX;
            this.ZoomTrackBar.Name = Strings.cG();
            this.ZoomTrackBar.Size = new Size(85, 22);
            this.ZoomTrackBar.TabIndex = 10;
            this.ZoomTrackBar.ValueChanged += new EventHandler(this.ZoomTrackBar_ValueChanged);
            // 
            // ZoomInButton
            // 
            this.ZoomInButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ZoomInButton.BackColor = Color.White;
            this.ZoomInButton.FlatStyle = FlatStyle.Popup;
            this.ZoomInButton.Image = (Image)resources.GetObject(Strings.cg());
            this.ZoomInButton.Location = new Point(203, 3);
            this.ZoomInButton.Margin = new Padding(2);
            this.ZoomInButton.Name = Strings.cH();
            this.ZoomInButton.Size = new Size(12, 13);
            this.ZoomInButton.TabIndex = 11;
            this.ZoomInButton.UseVisualStyleBackColor = false;
            this.ZoomInButton.Click += new EventHandler(this.ZoomInButton_Click);
            // 
            // ZoomOutButton
            // 
            this.ZoomOutButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.ZoomOutButton.BackColor = Color.White;
            this.ZoomOutButton.FlatStyle = FlatStyle.Popup;
            this.ZoomOutButton.Image = (Image)resources.GetObject(Strings.ch());
            this.ZoomOutButton.Location = new Point(105, 3);
            this.ZoomOutButton.Margin = new Padding(2);
            this.ZoomOutButton.Name = Strings.cI();
            this.ZoomOutButton.Size = new Size(12, 13);
            this.ZoomOutButton.TabIndex = 9;
            this.ZoomOutButton.UseVisualStyleBackColor = false;
            this.ZoomOutButton.Click += new EventHandler(this.ZoomOutButton_Click);
            // 
            // zoomRatioLabel
            // 
            this.zoomRatioLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.zoomRatioLabel.Font = new Font(Strings.af(), 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.zoomRatioLabel.Location = new Point(58, 0);
            this.zoomRatioLabel.Margin = new Padding(2, 0, 2, 0);
            this.zoomRatioLabel.Name = Strings.ci();
            this.zoomRatioLabel.Size = new Size(42, 22);
            this.zoomRatioLabel.TabIndex = 8;
            this.zoomRatioLabel.Text = Strings.bi();
            this.zoomRatioLabel.TextAlign = ContentAlignment.MiddleRight;
            // 
            // infoLabel
            // 
            this.infoLabel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.infoLabel.BackColor = Color.AntiqueWhite;
            this.infoLabel.BorderStyle = BorderStyle.FixedSingle;
            this.infoLabel.Font = new Font(Strings.aA(), 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            this.infoLabel.Location = new Point(661, 160);
            this.infoLabel.Name = Strings.aj();
            this.infoLabel.Size = new Size(153, 263);
            this.infoLabel.TabIndex = 9;
            this.infoLabel.Text = Strings.aj();
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = Color.AntiqueWhite;
            this.statusStrip.Location = new Point(0, 425);
            this.statusStrip.Name = Strings.cJ();
            this.statusStrip.Size = new Size(816, 22);
            this.statusStrip.TabIndex = 10;
            this.statusStrip.Text = Strings.cJ();
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = Strings.ae();
            // 
            // selectRectangle
            // 
            this.selectRectangle.Location = new Point(3, 16);
            this.selectRectangle.Name = Strings.cj();
            this.selectRectangle.Size = new Size(58, 58);
            this.selectRectangle.TabIndex = 1;
            this.selectRectangle.RectMouseDown += this.selectRectangle_RectMouseDown;
            this.selectRectangle.RectMouseMove += this.selectRectangle_RectMouseMove;
            this.selectRectangle.RectMouseUp += this.selectRectangle_RectMouseUp;
            this.selectRectangle.TopLeftMouseDown += this.selectRectangle_TopLeftMouseDown;
            this.selectRectangle.TopLeftMouseMove += this.selectRectangle_TopLeftMouseMove;
            this.selectRectangle.TopLeftMouseUp += this.selectRectangle_TopLeftMouseUp;
            this.selectRectangle.TopRightMouseDown += this.selectRectangle_TopRightMouseDown;
            this.selectRectangle.TopRightMouseMove += this.selectRectangle_TopRightMouseMove;
            this.selectRectangle.TopRightMouseUp += this.selectRectangle_TopRightMouseUp;
            this.selectRectangle.BottomLeftMouseDown += this.selectRectangle_BottomLeftMouseDown;
            this.selectRectangle.BottomLeftMouseMove += this.selectRectangle_BottomLeftMouseMove;
            this.selectRectangle.BottomLeftMouseUp += this.selectRectangle_BottomLeftMouseUp;
            this.selectRectangle.BottomRightMouseDown += this.selectRectangle_BottomRightMouseDown;
            this.selectRectangle.BottomRightMouseMove += this.selectRectangle_BottomRightMouseMove;
            this.selectRectangle.BottomRightMouseUp += this.selectRectangle_BottomRightMouseUp;
            this.selectRectangle.PreviewKeyDown += new PreviewKeyDownEventHandler(this.selectRectangle_PreviewKeyDown);
            // 
            // Form2
            // 
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(816, 447);
            this.Controls.Add(this.zoomPanel);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.infoLabel);
            this.Controls.Add(this.canvasPanel);
            this.Controls.Add(this.operationPanel);
            this.Controls.Add(this.menuPanel);
            this.ForeColor = SystemColors.ControlText;
            this.Icon = (Icon)resources.GetObject(Strings.aK());
            this.Name = Strings.cK();
            this.Text = Strings.ck();
            this.Load += new EventHandler(this.Form2_Load);
            this.KeyDown += new KeyEventHandler(this.Form2_KeyDown);
            this.menuPanel.ResumeLayout(false);
            this.filterGroupBox.ResumeLayout(false);
            this.cropGroupBox.ResumeLayout(false);
            this.operationPanel.ResumeLayout(false);
            this.operationPanel.PerformLayout();
            this.guidePanel.ResumeLayout(false);
            this.guidePanel.PerformLayout();
            this.scrollPanel.ResumeLayout(false);
            this.rotatePanel.ResumeLayout(false);
            this.rotatePanel.PerformLayout();
            this.canvasPanel.ResumeLayout(false);
            ((ISupportInitialize)this.ImageBox).EndInit();
            this.zoomPanel.ResumeLayout(false);
            ((ISupportInitialize)this.ZoomTrackBar).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        //編集モード
        private enum EditMode : int
        {
            /// <summary>
            /// Tool handlers branch on these values to decide what to hide. Unset matches no
            /// branch, so a click from it goes straight to setting up the new tool.
            /// </summary>
            Unset = 0,
            Loaded = 1,
            Viewing = 2,
            Resizing = 3,
            Rotating = 4,
            Cropping = 5,
            Filtering = 6,
            Filtered = 7,
        }

        //Exifの向き
        private enum Orientation : ushort
        {
            /// <summary>
            /// Values 1 to 8 of the Exif orientation tag. BitmapRotate maps each to the
            /// RotateFlipType that undoes it.
            /// </summary>
            Normal = 1,
            FlipHorizontal = 2,
            Rotate180 = 3,
            Rotate180FlipHorizontal = 4,
            Rotate90FlipHorizontal = 5,
            Rotate90 = 6,
            Rotate270FlipHorizontal = 7,
            Rotate270 = 8,
        }
    }
}
