/*
 * Shows the PNG files in the Stamp folder beside the executable as a list, previews the selected
 * one and, on the restore button, hands its file name to the Form3 given at construction and then
 * rebuilds the list. The list is filled on Load and again after each restore. Every change of
 * preview goes through SetPreview, which disposes the image it replaces, so at most one preview
 * bitmap is alive at a time. The preview is a copy decoded from a stream that is closed at once,
 * and it is cleared before the name is handed on, so the shown file is not held open by this form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SyomeiNatsuin
{
    /** <summary>
     * 保管庫（Stampフォルダ）の書判を一覧し、選択した書判を書判保管庫へ戻すフォーム。
     * </summary>
     */
    public class Form4 : Form
    {
        #region メンバ変数

        /** <summary>
         * [I]書判を戻す先のフォーム３のobject。
         * </summary>
         */
        private Form3 f3;

        private System.Windows.Forms.Panel titlePanel;
        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.ListBox stampListBox;
        private System.Windows.Forms.Panel previewPanel;
        private System.Windows.Forms.PictureBox previewPictureBox;
        private System.Windows.Forms.Button restoreButton;
        private System.Windows.Forms.Button closeButton;

        #endregion
        #region コンストラクタ

        /** <summary>
         * コンストラクタ。
         * </summary>
         *
         * @param _f3 書判を戻す先のフォーム３。
         */
        public Form4(Form3 _f3)
        {
            InitializeComponent();
            f3 = _f3;
        }

        #endregion
        #region 保管庫の一覧

        /** <summary>
         * 保管庫フォルダのパス（フォーム３と同じ組み立て方）。
         * </summary>
         */
        private static string StampDirectory
        {
            // Worked out on each read, so it follows any later change of Form1.ExeDirectoryName; a
            // folder of C:\App gives C:\App\Stamp.
            get { return Form1.ExeDirectoryName + @"\" + @"Stamp"; }
        }

        /** <summary>
         * フォーム４のロード処理。
         * </summary>
         */
        private void Form4_Load(object sender, EventArgs e)
        {
            ListStamps();
        }

        /** <summary>
         * 保管庫の書判を一覧に表示する。
         * </summary>
         */
        private void ListStamps()
        {
            stampListBox.Items.Clear();
            // The old preview may belong to a file that is no longer listed, so it is dropped
            // before the list is filled again.
            SetPreview(null);

            // Only bare file names go into the list, in the order GetFiles returns them; the
            // folder is joined back on when the file is previewed.
            foreach (string path in Directory.GetFiles(StampDirectory, "*.png"))
            {
                stampListBox.Items.Add(Path.GetFileName(path));
            }
        }

        /** <summary>
         * 選択した書判を見本に表示する。
         * </summary>
         */
        private void stampListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stays null when nothing is selected or loading fails, so in both cases the box ends
            // up empty and the old image is disposed.
            Bitmap preview = null;

            if (stampListBox.SelectedItem != null)
            {
                string path = StampDirectory + @"\" + (string)stampListBox.SelectedItem;
                try
                {
                    // ファイルを開いたままにしないよう、読み込んだ画像を複製する。
                    using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    using (Image image = Image.FromStream(stream))
                    {
                        // GDI+ needs the source stream for as long as an image made by FromStream
                        // is used, so only this independent copy may outlive the two using blocks.
                        preview = new Bitmap(image);
                    }
                }
                catch (Exception ex)
                {
                    // On failure the message gives the full path and the exception text; the
                    // preview is then cleared below.
                    MessageBox.Show("「" + path + "」を表示できません。" + Environment.NewLine + "エラー内容：" + ex.Message, "エラー", MessageBoxButtons.OK);
                }
            }

            SetPreview(preview);
        }

        /** <summary>
         * 見本の画像を差し替え、前の画像を破棄する。
         * </summary>
         */
        private void SetPreview(Bitmap preview)
        {
            // The old image is read before the new one is set, so the PictureBox never shows an
            // image that has already been disposed.
            Image old = previewPictureBox.Image;
            previewPictureBox.Image = preview;
            if (old != null)
            {
                old.Dispose();
            }
        }

        #endregion
        #region ボタンの処理

        /** <summary>
         * 選択した書判を書判保管庫へ戻す。
         * </summary>
         */
        private void restoreButton_Click(object sender, EventArgs e)
        {
            //書判が選択されていない場合
            if (stampListBox.SelectedItem == null)
            {
                MessageBox.Show("書判が選択されていません。");
                return;
            }

            // Read before the list is rebuilt, because ListStamps clears the items and with them
            // the selection.
            string fileName = (string)stampListBox.SelectedItem;

            // 見本がファイルを使っていない状態で移動させる。
            SetPreview(null);
            // Only the bare name is passed, not the Stamp folder path.
            f3.MakeArchiveStampUsable(fileName);

            // Rebuilding the list drops a name whose file has gone and clears the preview again.
            ListStamps();
        }

        /** <summary>
         * 画面を閉じる。
         * </summary>
         */
        private void closeButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion
        #region Windows フォーム デザイナで生成されたコード

        /** <summary>
         * デザイナ サポートに必要なメソッドです。
         * </summary>
         */
        private void InitializeComponent()
        {
            this.titlePanel = new System.Windows.Forms.Panel();
            this.titleLabel = new System.Windows.Forms.Label();
            this.stampListBox = new System.Windows.Forms.ListBox();
            this.previewPanel = new System.Windows.Forms.Panel();
            this.previewPictureBox = new System.Windows.Forms.PictureBox();
            this.restoreButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.titlePanel.SuspendLayout();
            this.previewPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // titlePanel
            // 
            this.titlePanel.BackColor = System.Drawing.Color.RosyBrown;
            this.titlePanel.Controls.Add(this.titleLabel);
            this.titlePanel.Location = new System.Drawing.Point(0, 0);
            this.titlePanel.Name = "titlePanel";
            this.titlePanel.Size = new System.Drawing.Size(480, 50);
            this.titlePanel.TabIndex = 0;
            // 
            // titleLabel
            // 
            this.titleLabel.Font = new System.Drawing.Font("MS GOTHIC", 16F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.titleLabel.ForeColor = System.Drawing.Color.White;
            this.titleLabel.Location = new System.Drawing.Point(12, 9);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(300, 32);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = "保　管　庫";
            this.titleLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stampListBox
            // 
            this.stampListBox.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.stampListBox.ItemHeight = 16;
            this.stampListBox.Location = new System.Drawing.Point(12, 62);
            this.stampListBox.Name = "stampListBox";
            this.stampListBox.Size = new System.Drawing.Size(180, 260);
            this.stampListBox.TabIndex = 1;
            this.stampListBox.SelectedIndexChanged += new System.EventHandler(this.stampListBox_SelectedIndexChanged);
            // 
            // previewPanel
            // 
            this.previewPanel.BackColor = System.Drawing.Color.Gainsboro;
            this.previewPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.previewPanel.Controls.Add(this.previewPictureBox);
            this.previewPanel.Location = new System.Drawing.Point(204, 62);
            this.previewPanel.Name = "previewPanel";
            this.previewPanel.Size = new System.Drawing.Size(264, 260);
            this.previewPanel.TabIndex = 2;
            // 
            // previewPictureBox
            // 
            this.previewPictureBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.previewPictureBox.Name = "previewPictureBox";
            this.previewPictureBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.previewPictureBox.TabIndex = 0;
            this.previewPictureBox.TabStop = false;
            // 
            // restoreButton
            // 
            this.restoreButton.BackColor = System.Drawing.Color.White;
            this.restoreButton.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.restoreButton.Location = new System.Drawing.Point(264, 334);
            this.restoreButton.Name = "restoreButton";
            this.restoreButton.Size = new System.Drawing.Size(100, 40);
            this.restoreButton.TabIndex = 3;
            this.restoreButton.Text = "戻す";
            this.restoreButton.UseVisualStyleBackColor = false;
            this.restoreButton.Click += new System.EventHandler(this.restoreButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.White;
            this.closeButton.Font = new System.Drawing.Font("MS GOTHIC", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.closeButton.Location = new System.Drawing.Point(370, 334);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(98, 40);
            this.closeButton.TabIndex = 4;
            this.closeButton.Text = "閉じる";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // Form4
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.AntiqueWhite;
            this.ClientSize = new System.Drawing.Size(480, 386);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.restoreButton);
            this.Controls.Add(this.previewPanel);
            this.Controls.Add(this.stampListBox);
            this.Controls.Add(this.titlePanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form4";
            this.Text = "保管庫";
            this.Load += new System.EventHandler(this.Form4_Load);
            this.titlePanel.ResumeLayout(false);
            this.previewPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.previewPictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
