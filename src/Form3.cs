/*
 * Shows up to ten stamp PNG files from Form1.ExeDirectoryName in fixed slots, each a panel holding
 * a picture box and a checkbox whose text is the file name. Form3_Load hides every checkbox and
 * GetArchive fills slots in file order, so a hidden checkbox marks a free slot. Clicking a picture
 * or panel toggles its checkbox; the CheckedChanged handlers keep one box checked and record it in
 * currentArchiveStamp and currentArchiveStampPB, which each button handler reads first and rejects
 * when null. Actions move the file to the Stamp subfolder, delete it, pass it to Form1, make it
 * the default or copy it; MakeArchiveStampUsable moves one back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace SyomeiNatsuin
{
    public partial class Form3 : Form
    {

        /// <summary>
        /// Set by the CheckedChanged handlers to the checked slot's checkbox and reset to null when
        /// that box is unchecked; each button handler checks it for null before doing anything.
        /// </summary>
        private CheckBox currentArchiveStamp = null;//現在の操作が行われる書判
        /// <summary>
        /// Assigned together with currentArchiveStamp so both refer to the same slot; after a move
        /// or delete its Image is disposed and set to null.
        /// </summary>
        private PictureBox currentArchiveStampPB = null;//現在の操作が行われる書判
        /// <summary>
        /// Assigned only in MakeArchiveStampUsable, where it supplies the panel size for centring
        /// the restored image; the check handlers never set it.
        /// </summary>
        private Panel currentArchiveStampP = null;//現在の操作が行われる書判

        /// <summary>
        /// Set once in the constructor; used to call SetNewStamp and StampCount and to toggle
        /// helpButton on the main form.
        /// </summary>
        private Form1 f1;//Form1オブジェクトへの参照
        /// <summary>
        /// Created anew each time the archive dialog is opened and disposed once that modal dialog
        /// returns.
        /// </summary>
        private Form4 f4;//Form4オブジェクトへの参照

        /// <summary>
        /// Marker meaning no save folder has been chosen yet; saveButton_Click compares against
        /// this exact literal, so the two strings must stay identical.
        /// </summary>
        private string startDirectory = "⼏";//ファイル保存ダイアログの開始時表示場所

        private List<string> usedStampFiles = new List<string>();

        //コンストラクタ
        public Form3(Form1 _f1)
        {            
            // Creates the slot controls and wires every handler below; all other members assume
            // these controls exist.
            InitializeComponent();
            // The Form1 passed in is kept for the life of this form; it is not null-checked, so a
            // null argument would fail on the first action that touches f1.
            f1 = _f1;//Form1オブジェクトへの参照を保持する
        }



        /////////////////////////////////////////////////////////
        //◆◆◆ＤＯＷＮ◆◆◆書判保管庫のロード時

        private void Form3_Load(object sender, EventArgs e)
        {
            //ラベルに本務の書判名を表示する
            Form3NamePrint.Text = Form1.DefaultName;

            //１０個の書判枠を非表示にする
            Form3StampCheck10.Visible = false;
            // Hiding all checkboxes first makes Visible a dependable free-slot marker: GetArchive
            // shows only the slots it fills, and MakeArchiveStampUsable picks the first one still
            // hidden.
            Form3StampCheck09.Visible = false;
            Form3StampCheck08.Visible = false;
            Form3StampCheck07.Visible = false;
            Form3StampCheck06.Visible = false;
            Form3StampCheck05.Visible = false;
            Form3StampCheck04.Visible = false;
            Form3StampCheck03.Visible = false;
            Form3StampCheck02.Visible = false;
            Form3StampCheck01.Visible = false;

            //アーカイブを読み込む
            GetArchive();

            // Balloon tooltip on the delete button; Environment.NewLine splits the text over two
            // lines.
            this.ToolTip1.SetToolTip(this.deleteButton, "選択した印章を画面上から削除し、" + Environment.NewLine + "印章ファイルを完全に削除します。");
        }


        //ディレクトリからアーカイブした書判を読み込む
        private void GetArchive()
        {

            // Directory.GetFiles returns full paths in no guaranteed order, so which file lands in
            // which slot depends on the file system; an empty array skips the whole loop and
            // leaves all ten slots hidden.
            string[] stampFiles = System.IO.Directory.GetFiles(Form1.ExeDirectoryName, "*.png");

            //読み込み先の書判枠
            CheckBox archiveStamp = null;
            // These locals are pointed at one slot's checkbox, picture box and panel on each pass
            // by the switch below.
            PictureBox archiveStampPB = null;
            Panel archiveStampP = null;
            Bitmap imageA = null;

            //ディレクトリに書判ファイルがあった場合
            if (stampFiles.Length != 0)
            {

                //書判枠の数に合わせて繰り返す
                //書判枠である「Form3StampCheck○○」「Form3StampPicture○○」「Form3StampPanel○○」にファイル名、アクセスするファイルのアドレス、パネルを紐づけて、アーカイブのデフォルトを表示する
                for (int i = 0; i < 10; i++)
            {
                    // Maps the loop index to a slot: i = 0 selects slot 01 and i = 9 selects slot
                    // 10, filling the top row left to right and then the bottom row.
                    switch (i)
                    {
                        case 0:
                            archiveStamp = Form3StampCheck01;
                            archiveStampPB = Form3StampPicture01;
                            archiveStampP = Form3StampPanel01;
                            break;

                        case 1:
                            archiveStamp = Form3StampCheck02;
                            archiveStampPB = Form3StampPicture02;
                            archiveStampP = Form3StampPanel02;
                            break;

                        case 2:
                            archiveStamp = Form3StampCheck03;
                            archiveStampPB = Form3StampPicture03;
                            archiveStampP = Form3StampPanel03;
                            break;

                        case 3:
                            archiveStamp = Form3StampCheck04;
                            archiveStampPB = Form3StampPicture04;
                            archiveStampP = Form3StampPanel04;
                            break;

                        case 4:
                            archiveStamp = Form3StampCheck05;
                            archiveStampPB = Form3StampPicture05;
                            archiveStampP = Form3StampPanel05;
                            break;

                        case 5:
                            archiveStamp = Form3StampCheck06;
                            archiveStampPB = Form3StampPicture06;
                            archiveStampP = Form3StampPanel06;
                            break;

                        case 6:
                            archiveStamp = Form3StampCheck07;
                            archiveStampPB = Form3StampPicture07;
                            archiveStampP = Form3StampPanel07;
                            break;

                        case 7:
                            archiveStamp = Form3StampCheck08;
                            archiveStampPB = Form3StampPicture08;
                            archiveStampP = Form3StampPanel08;
                            break;

                        case 8:
                            archiveStamp = Form3StampCheck09;
                            archiveStampPB = Form3StampPicture09;
                            archiveStampP = Form3StampPanel09;
                            break;

                        // Panels 06 to 10 are 258 high instead of 256, so an image centred in them
                        // sits one pixel lower, e.g. a 128-high image gets posY 65 instead of 64.
                        case 9:
                            archiveStamp = Form3StampCheck10;
                            archiveStampPB = Form3StampPicture10;
                            archiveStampP = Form3StampPanel10;
                            break;

                        default:
                            break;

                     }

                    //書判枠の数と同じ数だけアーカイブから書判を読み込む
                    if(i < stampFiles.Length)
                    {

                        //枠にファイル名を表示する
                        archiveStamp.Text = System.IO.Path.GetFileName(stampFiles[i]);
                        // Shown before loading; the null check below hides it again if the file
                        // could not be decoded, and the loop then moves on to the next slot.
                        archiveStamp.Visible = true;

                        //前の書判の画像が残らないようにする
                        imageA = null;

                    //ファイルを開く
                    using (System.IO.FileStream streamArchive = new System.IO.FileStream(stampFiles[i], System.IO.FileMode.Open, FileAccess.Read))
                        try
                        {

                                //imageAはFileStreamで得られたイメージの複製（ストリームを閉じた後も使える）
                                using (System.Drawing.Image imageStream = System.Drawing.Image.FromStream(streamArchive))
                                {
                                    // Copying into a new Bitmap detaches the image from the
                                    // stream, so the file is closed when the using block ends and
                                    // a later File.Move or File.Delete on it is not held up by an
                                    // open handle.
                                    imageA = new Bitmap(imageStream);
                                }

                            }

                        catch (Exception ex)
                        {
                            //読み込めなかった場合は例外の内容を表示する
                            System.Windows.Forms.MessageBox.Show(ex.ToString());
                        }

                    //if文の中身において、変数imageAを操作するため、ここでディスポーズしてはいけない

                    //変数imageAが空だった場合
                    if (imageA == null)
                        {

                            //変数imageAが空（画像がない）ため、枠のチェックボックスを非表示にする
                            archiveStamp.Visible = false;

                        }

                        else
                        {

                            //変数imageAが空でない場合、変数imageAの画像の高さと幅を取得する
                            Size imgSize = new Size(imageA.Width, imageA.Height);

                            //PictureBoxのサイズを画像の高さと幅に合わせる
                            archiveStampPB.Size = imgSize;

                            //PictureBoxに変数imageAを配置する（変数imageの参照を書判枠に配置する）
                            archiveStampPB.Image = imageA;

                            //イメージをパネル内に配置する際の左端の位置を調整する
                            int posX = (archiveStampP.Width - archiveStampPB.Width) / 2;

                            //イメージをパネル内に配置する際の上端の位置を調整する
                            int posY = (archiveStampP.Height - archiveStampPB.Height) / 2;

                            //イメージをパネル内に配置するための調整値（左端と上端の位置）をPictureBoxに伝える
                            archiveStampPB.Location = new Point(posX, posY);

                            //パネルに調整済みのイメージを表示する
                            archiveStampPB.Visible = true;

                        }



                    }

                    else
                    {
                        // Slots past the number of files stay hidden; with 3 files, passes i = 3
                        // to 9 hide slots 04 to 10. Files beyond the tenth are never shown.
                        archiveStamp.Visible = false;

                    }

                }

            }

        }

        //◆◆◆チェックされた書判名を取得する//////////////////////////////////////////////////

        private string[] GetStampCheck()
        {

            //チェックされた書判名を入れるリスト
            List<string> checkStamp = new List<string>();

            //チェックボックスの値がtrue（チェック）の場合に、リストに値を追加する
            if (Form3StampCheck01.Checked)
            {

                // Names are collected in slot order 01 to 10, each being the checkbox Text; since
                // checking one box unchecks the rest, the result normally holds zero or one name.
                checkStamp.Add(Form3StampCheck01.Text);

            }

            //チェックボックスの値がtrueの場合に、リストに値を追加する
            if (Form3StampCheck02.Checked)
            {

                checkStamp.Add(Form3StampCheck02.Text);

            }

            //チェックボックスの値がtrueの場合に、リストに値を追加する
            if (Form3StampCheck03.Checked)
            {

                checkStamp.Add(Form3StampCheck03.Text);

            }

            //チェックボックスの値がtrueの場合に、リストに値を追加する
            if (Form3StampCheck04.Checked)
            {

                checkStamp.Add(Form3StampCheck04.Text);

            }

            //チェックボックスの値がtrueの場合に、リストに値を追加する
            if (Form3StampCheck05.Checked)
            {

                checkStamp.Add(Form3StampCheck05.Text);

            }

            //チェックボックスの値がtrueの場合に、リストに値を追加する
            if (Form3StampCheck06.Checked)
            {

                checkStamp.Add(Form3StampCheck06.Text);

            }

            //チェックボックスの値がtrueの場合に、リストに値を追加する
            if (Form3StampCheck07.Checked)
            {

                checkStamp.Add(Form3StampCheck07.Text);

            }

            //チェックボックスの値がtrueの場合に、リストに値を追加する
            if (Form3StampCheck08.Checked)
            {

                checkStamp.Add(Form3StampCheck08.Text);

            }

            //チェックボックスの値がtrueの場合に、リストに値を追加する
            if (Form3StampCheck09.Checked)
            {

                checkStamp.Add(Form3StampCheck09.Text);

            }

            //チェックボックスの値がtrueの場合に、リストに値を追加する
            if (Form3StampCheck10.Checked)
            {

                // Returns an empty array, not null, when no box is checked.
                checkStamp.Add(Form3StampCheck10.Text);

            }

            //配列に変換したリストを返す
            return checkStamp.ToArray();

        }



        /////////////////////////////////////////////////////////
        //◆◆◆書判枠のチェック時（他の枠のチェックを外し、操作対象の書判を保持する）

        private void check01_CheckedChanged(object sender, EventArgs e)
        {

            // Runs both for user clicks and for code that sets Checked, including
            // ArchiveStampCheckboxInit and the action handlers that clear the selection.
            if (Form3StampCheck01.Checked)
            {

                // Must run before the assignments: unchecking another box fires that box's
                // handler, whose else branch nulls both fields, and assigning afterwards leaves
                // this slot as the selection.
                this.ArchiveStampCheckboxInit(Form3StampCheck01);

                // This pair of fields is what every button handler reads; the panel field is left
                // untouched here.
                currentArchiveStamp = Form3StampCheck01;
                currentArchiveStampPB = Form3StampPicture01;

            }
            else
            {
                // Unchecking clears the selection, so any code that sets Checked = false on the
                // current box finds both fields null afterwards.
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }




        /// <summary>
        /// Same pattern as slot 01: uncheck the others first, then record this slot; each of the
        /// ten handlers differs only in its controls.
        /// </summary>
        private void check02_CheckedChanged(object sender, EventArgs e)
        {

            if (Form3StampCheck02.Checked)
            {
                this.ArchiveStampCheckboxInit(Form3StampCheck02);
                currentArchiveStamp = Form3StampCheck02;
                currentArchiveStampPB = Form3StampPicture02;

            }
            else
            {
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }





        private void check03_CheckedChanged(object sender, EventArgs e)
        {

            if (Form3StampCheck03.Checked)
            {
                this.ArchiveStampCheckboxInit(Form3StampCheck03);
                currentArchiveStamp = Form3StampCheck03;
                currentArchiveStampPB = Form3StampPicture03;

            }
            else
            {
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }




        private void check04_CheckedChanged(object sender, EventArgs e)
        {

            if (Form3StampCheck04.Checked)
            {
                this.ArchiveStampCheckboxInit(Form3StampCheck04);
                currentArchiveStamp = Form3StampCheck04;
                currentArchiveStampPB = Form3StampPicture04;

            }
            else
            {
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }




        private void check05_CheckedChanged(object sender, EventArgs e)
        {

            if (Form3StampCheck05.Checked)
            {
                this.ArchiveStampCheckboxInit(Form3StampCheck05);
                currentArchiveStamp = Form3StampCheck05;
                currentArchiveStampPB = Form3StampPicture05;

            }
            else
            {
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }




        private void check06_CheckedChanged(object sender, EventArgs e)
        {

            if (Form3StampCheck06.Checked)
            {
                this.ArchiveStampCheckboxInit(Form3StampCheck06);
                currentArchiveStamp = Form3StampCheck06;
                currentArchiveStampPB = Form3StampPicture06;

            }
            else
            {
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }




        private void check07_CheckedChanged(object sender, EventArgs e)
        {

            if (Form3StampCheck07.Checked)
            {
                this.ArchiveStampCheckboxInit(Form3StampCheck07);
                currentArchiveStamp = Form3StampCheck07;
                currentArchiveStampPB = Form3StampPicture07;

            }
            else
            {
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }




        private void check08_CheckedChanged(object sender, EventArgs e)
        {

            if (Form3StampCheck08.Checked)
            {
                this.ArchiveStampCheckboxInit(Form3StampCheck08);
                currentArchiveStamp = Form3StampCheck08;
                currentArchiveStampPB = Form3StampPicture08;

            }
            else
            {
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }




        private void check09_CheckedChanged(object sender, EventArgs e)
        {

            if (Form3StampCheck09.Checked)
            {
                this.ArchiveStampCheckboxInit(Form3StampCheck09);
                currentArchiveStamp = Form3StampCheck09;
                currentArchiveStampPB = Form3StampPicture09;

            }
            else
            {
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }




        /// <summary>
        /// Last of the ten identical handlers; slot 10's picture box is paired with its own
        /// checkbox here.
        /// </summary>
        private void check10_CheckedChanged(object sender, EventArgs e)
        {

            if (Form3StampCheck10.Checked)
            {

                this.ArchiveStampCheckboxInit(Form3StampCheck10);
                currentArchiveStamp = Form3StampCheck10;
                currentArchiveStampPB = Form3StampPicture10;

            }
            else
            {
                currentArchiveStamp = null;
                currentArchiveStampPB = null;
            }
        }



        //チェックされた枠以外のチェックを外す
        private void ArchiveStampCheckboxInit(CheckBox checkedStamp)
        {

            // Boxes are matched by their designer Name strings; if a control is renamed without
            // changing the literal here, checking it would immediately uncheck it again.
            if (checkedStamp.Name != "Form3StampCheck01" && Form3StampCheck01.Checked)
            {
                // Setting Checked fires that box's CheckedChanged, whose else branch sets both
                // current fields to null before the caller reassigns them.
                Form3StampCheck01.Checked = false;
            }

            if (checkedStamp.Name != "Form3StampCheck02" && Form3StampCheck02.Checked)
            {
                Form3StampCheck02.Checked = false;
            }

            if (checkedStamp.Name != "Form3StampCheck03" && Form3StampCheck03.Checked)
            {
                Form3StampCheck03.Checked = false;
            }

            if (checkedStamp.Name != "Form3StampCheck04" && Form3StampCheck04.Checked)
            {
                Form3StampCheck04.Checked = false;
            }

            if (checkedStamp.Name != "Form3StampCheck05" && Form3StampCheck05.Checked)
            {
                Form3StampCheck05.Checked = false;
            }

            if (checkedStamp.Name != "Form3StampCheck06" && Form3StampCheck06.Checked)
            {
                Form3StampCheck06.Checked = false;
            }

            if (checkedStamp.Name != "Form3StampCheck07" && Form3StampCheck07.Checked)
            {
                Form3StampCheck07.Checked = false;
            }

            if (checkedStamp.Name != "Form3StampCheck08" && Form3StampCheck08.Checked)
            {
                Form3StampCheck08.Checked = false;
            }

            if (checkedStamp.Name != "Form3StampCheck09" && Form3StampCheck09.Checked)
            {
                Form3StampCheck09.Checked = false;
            }

            if (checkedStamp.Name != "Form3StampCheck10" && Form3StampCheck10.Checked)
            {
                Form3StampCheck10.Checked = false;
            }

        }





        //◆◆◆書判を保管庫へ移す///////////////////////////////////
        //枠にチェックが入っている時、その書判ファイルを保管庫フォルダへ移動する

        private void archiveButton_Click(object sender, EventArgs e)
        {
            //currentStampCheckboxがnullかどうかにより、書判保管庫の書判枠を操作しているかを調べる
            if (currentArchiveStamp == null)
            {
                // currentArchiveStamp is null after any action has cleared its check, so the user
                // must select a slot again before each operation.
                MessageBox.Show("書判が選択されていません。");
                return;
            }

            //参照する枠のファイル名
            string fileName = currentArchiveStamp.Text;

            //保管庫フォルダ
            string stampDirectory = Form1.ExeDirectoryName + @"\" + @"Stamp";

            //保管庫フォルダがなければ作り、同じ名前の書判が保管庫にあれば移動しない
            if (!Directory.Exists(stampDirectory))
            {
                // A newly created folder is empty, so the duplicate-name check is needed only in
                // the else branch, when the folder already existed.
                Directory.CreateDirectory(stampDirectory);
            }
            else if (File.Exists(stampDirectory + @"\" + currentArchiveStamp.Text))
            {
                // File.Move throws when the destination already exists, so the move is refused
                // here and the slot stays selected.
                MessageBox.Show("保管庫に同じ名前の書判があります。" + Environment.NewLine + "保管庫へ移動できません。", "確認");
                return;
            }

            //判定：参照した枠のファイルは本務の書判か？
            if (fileName == Form1.DefaultName)
            {

                //本務の書判を移す場合は確認メッセージを出す
                if (MessageBox.Show("「" + fileName + "」を保管庫へ移動しますか？" + Environment.NewLine + "（本務の書判は解除されます）", "確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {

                    //メッセージがcancelならチェックを外して戻る
                    currentArchiveStamp.Checked = false;

                    // Cancelling unchecks the box, which also nulls both current fields through
                    // the check handler; nothing is moved.
                    return;
                }

                //本務の書判を解除する
                Form1.DefaultName = "";
                // Cleared together with Form1.DefaultName so the label never shows a default that
                // has been released.
                Form3NamePrint.Text = "";
                f1.SetNewStamp("");

            }

            //使用中の書判の場合は本務の書判に戻す
            else if (fileName == Form1.StampFileName)
            {

                // When the moved file is the one named by Form1.StampFileName but is not the
                // default, the main form is switched to the default name, which may be an empty
                // string.
                f1.SetNewStamp(Form1.DefaultName);

            }

            //ファイルを保管庫へ移動する
            System.IO.File.Move(Form1.ExeDirectoryName + @"\" + fileName, stampDirectory + @"\" + fileName);

            //PictureBoxに表示してある画像を消す
            currentArchiveStampPB.Image.Dispose();
            // Disposing releases the bitmap copy; a null Image makes the slot's panel and picture
            // click handlers ignore it from now on.
            currentArchiveStampPB.Image = null;

            //現在参照している枠の書判を非表示にして「check」をクリアする
            currentArchiveStamp.Visible = false;
            // The hidden checkbox marks the slot free for MakeArchiveStampUsable; unchecking fires
            // the check handler, which nulls currentArchiveStamp and currentArchiveStampPB, so
            // neither may be used after this line.
            currentArchiveStamp.Checked = false;

            // The main form's button is hidden when no stamp remains after the move.
            if (f1.StampCount() == 0)
            {

                //メインフォームに配置したボタンを非表示にする
                Form1HelpButtonVisible(false);

            }

        }

        //メインフォームに配置したボタンの表示を切り替える
        public void Form1HelpButtonVisible(bool visible)
        {
            // Sets the main form's helpButton visibility directly; this form shows it after a
            // restore and hides it when f1.StampCount() returns zero.
            f1.helpButton.Visible = visible;
        }



        /////////////////////////////////////////////////////////
        //◆◆◆書判の削除///////////////////////////
        //枠にチェックが入っている時、その書判ファイルを完全に削除する

        private void Form3StampBasket_MouseDown(object sender, MouseEventArgs e)
        {

            //書判が選択されていない場合
            if (currentArchiveStamp == null)
            {
                MessageBox.Show("書判が選択されていません。");
                return;
            }

            //参照する枠のファイル名を保持する
            string fileName = currentArchiveStamp.Text;

            //参照した枠のファイルは本務の書判かどうかを調べる
            if (fileName == Form1.DefaultName)
            {

                //本務の書判を消す場合は確認メッセージを出す
                if (MessageBox.Show("「" + fileName + "」を削除しますか？（本務の書判は解除されます）", "削除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                {

                    //確認メッセージを閉じる
                    currentArchiveStamp.Checked = false;

                    // Cancelling unchecks the box, so the user must reselect; no file is deleted.
                    return;

                }

                //本務の書判を解除する
                Form1.DefaultName = "";
                // Cleared together with Form1.DefaultName so the label does not keep naming the
                // deleted default.
                Form3NamePrint.Text = "";
                // SetNewStamp("") is called only when Form1.StampFileName is non-empty, so a main
                // form already showing no stamp is not given an empty name again.
                if (Form1.StampFileName != "")
                {
                    f1.SetNewStamp("");
                }



            }

            else

            //本務の書判以外の場合
            {

                //左クリックの場合は確認する
                if (e.Button == MouseButtons.Left)
                {
                    // Only a left-button press asks for confirmation; a right or middle press on
                    // the delete button removes a non-default stamp without a prompt, while the
                    // default stamp is confirmed above whatever the button.
                    if (MessageBox.Show("「" + fileName + "」を削除しますか？", "削除", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                    {
                        currentArchiveStamp.Checked = false;
                        return;
                    }

                }

                // When the file being deleted is the one in use on the main form, the main form is
                // switched to the default name before the file is removed.
                if (fileName == Form1.StampFileName)
                {
                    f1.SetNewStamp(Form1.DefaultName);
                }

            }

            //ファイルの削除
            File.Delete(Form1.ExeDirectoryName + @"\" + fileName);

            //PictureBoxに表示してある画像を消す
            currentArchiveStampPB.Image.Dispose();
            // The file was closed right after loading, so File.Delete above did not depend on
            // disposing this bitmap; disposing here only frees the copy.
            currentArchiveStampPB.Image = null;

            //現在参照している枠の書判を非表示にして「check」をクリアする
            currentArchiveStamp.Visible = false;
            // As in archiveButton_Click, the check handler nulls both selection fields here and
            // the hidden checkbox frees the slot.
            currentArchiveStamp.Checked = false;


            // Here the button is hidden only when no stamps remain.
            if (f1.StampCount() == 0)
            {

                //メインフォームに配置したボタンを非表示にする
                Form1HelpButtonVisible(false);

            }
        }

        /// <summary>
        /// Attached to cancelButton's Click; closes the form without changing any file or setting.
        /// </summary>
        private void CancelButton_Click(object sender, EventArgs e)
        {
            //ダイアログを閉じる
            this.Close();
        }


        /////////////////////////////////////////////////////////
        //◆◆◆選択した書判で押印する///////////////////

        private void Archive2Open_Click(object sender, EventArgs e)
        {
            //書判が選択されていない場合
            if (currentArchiveStamp == null)
            {
                MessageBox.Show("書判が選択されていません。");
                return;
            }

            //参照する枠のファイル名を保持する
            string fileName = currentArchiveStamp.Text;

            //選択した書判をメインフォームで使用する
            f1.SetNewStamp(fileName);

            //本務の書判がない場合は、本務に設定するかを尋ねる
            if (Form1.DefaultName == "" && MessageBox.Show("「" + fileName + "」を印章【本務】に設定しますか？", "本務の設定", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // The file was already handed to Form1 above whatever the answer; Yes only records
                // it as the default, and Form3NamePrint is not updated because Close follows.
                Form1.DefaultName = fileName;
            }

            //ダイアログを閉じる
            Close();

        }

        /////////////////////////////////////////////////////////
        //◆◆◆選択した書判を本務に設定する///////////////


        private void DefaultNameSet_Click(object sender, EventArgs e)
        {
            //書判が選択されていない場合
            if (currentArchiveStamp == null)
            {
                MessageBox.Show("書判が選択されていません。");
                return;
            }

            //変更前の本務の書判名
            string oldName = Form1.DefaultName;

            //参照する枠のファイル名
            string fileName = currentArchiveStamp.Text;

            //ファイル名の保持
            Form1.DefaultName = fileName;

            //DefaultNameで保持された書判名をバインドする
            f1.SetNewStamp(fileName);

            //ラベルにバインドしている書判名を設置する
            Form3NamePrint.Text = fileName;

            // oldName was captured before the overwrite so the message shows both names; with no
            // previous default its brackets are empty. The uncheck below then clears the
            // selection.
            MessageBox.Show("印章【本務】を「" + oldName + "」から「" + fileName + "」に変更しました。");

            //「check」をクリアする
            currentArchiveStamp.Checked = false;

        }



        /////////////////////////////////////////////////////////
        //◆◆◆画像部分と書判用パネルの部分を押した時の挙動
        //画像が表示されている場合のみチェックを切り替える

        private void base01_Click(object sender, EventArgs e)
        {

            // Slots without an image, whether never filled or emptied by a move or delete, ignore
            // clicks, so an empty slot cannot become the selection.
            if (Form3StampPicture01.Image != null)
            {

                // Toggling Checked fires check01_CheckedChanged, which keeps the selection
                // exclusive; clicking the selected slot again deselects it.
                Form3StampCheck01.Checked = !Form3StampCheck01.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture01_Click(object sender, EventArgs e)
        {

            // The picture box covers part of the panel and receives clicks there itself rather
            // than passing them to the panel, so it needs the same toggle.
            if (Form3StampPicture01.Image != null)
            {

                Form3StampCheck01.Checked = !Form3StampCheck01.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        /// <summary>
        /// Same panel and picture toggle pair as slot 01; every slot from 01 to 10 has one.
        /// </summary>
        private void base02_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture02.Image != null)
            {

                Form3StampCheck02.Checked = !Form3StampCheck02.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture02_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture02.Image != null)
            {

                Form3StampCheck02.Checked = !Form3StampCheck02.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        private void base03_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture03.Image != null)
            {

                Form3StampCheck03.Checked = !Form3StampCheck03.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture03_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture03.Image != null)
            {

                Form3StampCheck03.Checked = !Form3StampCheck03.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        private void base04_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture04.Image != null)
            {

                Form3StampCheck04.Checked = !Form3StampCheck04.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture04_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture04.Image != null)
            {

                Form3StampCheck04.Checked = !Form3StampCheck04.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        private void base05_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture05.Image != null)
            {

                Form3StampCheck05.Checked = !Form3StampCheck05.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture05_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture05.Image != null)
            {

                Form3StampCheck05.Checked = !Form3StampCheck05.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        private void base06_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture06.Image != null)
            {

                Form3StampCheck06.Checked = !Form3StampCheck06.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture06_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture06.Image != null)
            {

                Form3StampCheck06.Checked = !Form3StampCheck06.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        private void base07_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture07.Image != null)
            {

                Form3StampCheck07.Checked = !Form3StampCheck07.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture07_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture07.Image != null)
            {

                Form3StampCheck07.Checked = !Form3StampCheck07.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        private void base08_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture08.Image != null)
            {

                Form3StampCheck08.Checked = !Form3StampCheck08.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture08_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture08.Image != null)
            {

                Form3StampCheck08.Checked = !Form3StampCheck08.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        private void base09_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture09.Image != null)
            {

                Form3StampCheck09.Checked = !Form3StampCheck09.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture09_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture09.Image != null)
            {

                Form3StampCheck09.Checked = !Form3StampCheck09.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        private void base10_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture10.Image != null)
            {

                Form3StampCheck10.Checked = !Form3StampCheck10.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }

        //押された画像を調べる
        private void Form3StampPicture10_Click(object sender, EventArgs e)
        {

            if (Form3StampPicture10.Image != null)
            {

                Form3StampCheck10.Checked = !Form3StampCheck10.Checked;
                //（trueにしていなくても、falseの場合はtrueになる）
            }

        }





        //◆◆◆保管庫の画面を開く///////////////

        //保管庫を開くボタンを押した時の動作
        private void ShowStampPicture_Click(object sender, EventArgs e)
        {
            //保管庫フォルダがない場合は開かない
            if (!Directory.Exists(Form1.ExeDirectoryName + @"\" + @"Stamp"))
            {
                // Only the folder's existence is checked; an existing but empty Stamp folder still
                // opens the dialog.
                MessageBox.Show("保管庫に書判がありません。", "保管庫");
                return;
            }

            //新しい画面を開く
            f4 = new Form4(this);
            // Form4 is given this form; the offsets place it relative to this form, e.g. a form at
            // (100, 50) puts the dialog at (1010, 192).
            f4.Left = Left + 910;
            f4.Top = Top + 142;
            // Manual start position makes the dialog use the Left and Top set above rather than a
            // default placement.
            f4.StartPosition = FormStartPosition.Manual;

            //ダイアログを開く
            f4.ShowDialog();

            //ダイアログを閉じた後に破棄する
            f4.Dispose();

        }
        /////////////////////////////////////////////////////////
        //◆◆◆保管庫から印章を戻す///////////////

        //印章のファイル名
        public void MakeArchiveStampUsable(string fileName)
        {
            //チェックされている枠は戻した後も選択したままにする
            CheckBox checkedArchiveStamp = currentArchiveStamp;
            // The selection is saved because the fields are borrowed below to address the target
            // slot, and each return after a slot is chosen puts them back.
            PictureBox checkedArchiveStampPB = currentArchiveStampPB;

            //空いている枠がない場合（全部使われている場合）は、書判の設置ができない旨を表示する

            //条件に当てはまる場合
            if (!Form3StampCheck01.Visible)
            {
                //変数に枠を保持する
                currentArchiveStamp = Form3StampCheck01;
                // The first hidden slot is taken, searching from 01 to 10. The slot selected
                // before is put back when this method returns.
                currentArchiveStampPB = Form3StampPicture01;
                // The panel is needed only for the centring arithmetic further down.
                currentArchiveStampP = Form3StampPanel01;

            }

            else if (!Form3StampCheck02.Visible)
            {

                currentArchiveStamp = Form3StampCheck02;
                currentArchiveStampPB = Form3StampPicture02;
                currentArchiveStampP = Form3StampPanel02;

            }

            else if (!Form3StampCheck03.Visible)
            {

                currentArchiveStamp = Form3StampCheck03;
                currentArchiveStampPB = Form3StampPicture03;
                currentArchiveStampP = Form3StampPanel03;

            }

            else if (!Form3StampCheck04.Visible)
            {

                currentArchiveStamp = Form3StampCheck04;
                currentArchiveStampPB = Form3StampPicture04;
                currentArchiveStampP = Form3StampPanel04;

            }

            else if (!Form3StampCheck05.Visible)
            {

                currentArchiveStamp = Form3StampCheck05;
                currentArchiveStampPB = Form3StampPicture05;
                currentArchiveStampP = Form3StampPanel05;

            }

            else if (!Form3StampCheck06.Visible)
            {

                currentArchiveStamp = Form3StampCheck06;
                currentArchiveStampPB = Form3StampPicture06;
                currentArchiveStampP = Form3StampPanel06;

            }

            else if (!Form3StampCheck07.Visible)
            {

                currentArchiveStamp = Form3StampCheck07;
                currentArchiveStampPB = Form3StampPicture07;
                currentArchiveStampP = Form3StampPanel07;

            }

            else if (!Form3StampCheck08.Visible)
            {

                currentArchiveStamp = Form3StampCheck08;
                currentArchiveStampPB = Form3StampPicture08;
                currentArchiveStampP = Form3StampPanel08;

            }

            else if (!Form3StampCheck09.Visible)
            {

                currentArchiveStamp = Form3StampCheck09;
                currentArchiveStampPB = Form3StampPicture09;
                currentArchiveStampP = Form3StampPanel09;

            }

            else if (!Form3StampCheck10.Visible)
            {

                // Slot 10 is the last candidate; when all ten checkboxes are visible the else
                // branch refuses.
                currentArchiveStamp = Form3StampCheck10;
                currentArchiveStampPB = Form3StampPicture10;
                currentArchiveStampP = Form3StampPanel10;

            }

            else
            {
                //全ての枠が使われているため、メッセージを表示する
                MessageBox.Show("書判枠に空きがありません。");
                // Returning here leaves the file in the Stamp folder and the selection fields
                // unchanged, since none were reassigned yet.
                return;//returnを使用して、このメソッドの呼び出しを終了する

            }


            //保管庫フォルダ
            string stampDirectory = Form1.ExeDirectoryName + @"\" + @"Stamp";

            //保管庫にファイルがあるか調べる
            if (File.Exists(stampDirectory + @"\" + fileName))
            {

                //ファイルがあれば、ディレクトリに移動させる
                File.Move(stampDirectory + @"\" + fileName, Form1.ExeDirectoryName + @"\" + fileName);

            }

            else
            {
                // Reached when fileName is not in the Stamp folder; nothing is moved.
                MessageBox.Show("ディレクトリに" + fileName + "が存在しません。");
                // Restoring the saved fields undoes the slot borrowed above.
                currentArchiveStamp = checkedArchiveStamp;
                currentArchiveStampPB = checkedArchiveStampPB;
                return;
            }

            //移動したファイルのパス
            string pathOfArchive = Form1.ExeDirectoryName + @"\" + fileName;

            // Stays null until decoding succeeds; a failure returns from the catch before it is
            // used.
            Bitmap imageA = null;
            Size imgSize;
            int posX, posY;

            //ファイルを開く
            using (System.IO.FileStream imageStamp = new System.IO.FileStream(pathOfArchive, System.IO.FileMode.Open, FileAccess.Read))
                try
                {

                    //imageAはFileStreamで得られたイメージの複製（ストリームを閉じた後も使える）
                    using (System.Drawing.Image imageStream = System.Drawing.Image.FromStream(imageStamp))
                    {
                        // As in GetArchive, the copy lets the stream close, so the moved file is
                        // not held open.
                        imageA = new Bitmap(imageStream);
                    }

                }
                //読み込めなかった場合は理由を表示して終了する
                catch (Exception ex)
                {
                    // Shows only ex.Message, unlike GetArchive which shows ex.ToString(), then
                    // restores the saved selection.
                    MessageBox.Show("ディレクトリに" + fileName + "が読み込めませんでした。" + Environment.NewLine + "行われた操作：" + ex.Message, "エラー", MessageBoxButtons.OK);
                    currentArchiveStamp = checkedArchiveStamp;
                    currentArchiveStampPB = checkedArchiveStampPB;
                    return;
                }

            //読み込んだデータからサイズを取る
            imgSize = new Size(imageA.Width, imageA.Height);

            // The picture box takes the image's size and is centred in the panel: a 100×80 image
            // in a 256×256 panel gives posX = (256 − 100) / 2 = 78 and posY = (256 − 80) / 2 = 88.
            // A 300-wide image gives posX = −22, overhanging both edges equally; odd differences
            // truncate, e.g. 155 / 2 = 77.
            currentArchiveStampPB.Size = imgSize;



            //イメージをパネル内に配置する際の左端の位置を調整する。
            posX = (currentArchiveStampP.Width - currentArchiveStampPB.Width) / 2;

            //イメージをパネル内に配置する際の上端の位置を調整する。
            posY = (currentArchiveStampP.Height - currentArchiveStampPB.Height) / 2;

            //イメージをパネル内に配置するための調整値（左端と上端の位置）をPictureBoxに伝える。
            currentArchiveStampPB.Location = new Point(posX, posY);

            //PictureBoxにimageを配置する（書判枠に参照を配置する）。
            currentArchiveStampPB.Image = imageA;

            //PictureBoxからPanelにイメージを配置する
            currentArchiveStampPB.Visible = true;



            //枠の書判名を変更する
            currentArchiveStamp.Text = fileName;

            //枠を表示させる
            currentArchiveStamp.Visible = true;
            //メインフォームに配置したボタンを表示する
            Form1HelpButtonVisible(true);


            //封止
            currentArchiveStamp = checkedArchiveStamp;
            // The restored slot is left unchecked, and the previous selection, or null, is put
            // back by direct assignment without firing any CheckedChanged handler.
            currentArchiveStampPB = checkedArchiveStampPB;
            // Returned to null because only this method reads the panel field.
            currentArchiveStampP = null;

        }


        //画面を閉じる
        private void cancelPanelCommand_Click(object sender, EventArgs e)
        {
            // ダイアログを閉じる
            Close();
        }





        //書判ファイル保存のため/////////////////////////////////////


        private void saveButton_Click(object sender, EventArgs e)
        {

            //書判が選択されていない場合
            if (currentArchiveStamp == null)
            {
                MessageBox.Show("書判が選択されていません。");
                return;
            }

            //開始場所が未設定の場合はデスクトップにする
            if (startDirectory == @"⼏")
            {
                // The first save opens on the desktop; afterwards startDirectory holds the folder
                // of the last saved file.
                startDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

            }

            saveFileDialog.InitialDirectory = startDirectory;

            //定数Archive2Typeは書判の保存形式を決定する
            const string Archive2Type = "assets files|*.png";
            // Filter uses the description|pattern form; only *.png is offered, matching the files
            // GetArchive reads.
            saveFileDialog.Filter = Archive2Type;

            //保存ダイアログの初期ファイル名に書判名を入れる
            saveFileDialog.FileName = currentArchiveStamp.Text;

            //「保存」が押された場合
            if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {

                // The source path is rebuilt from the checkbox Text, so that Text must remain the
                // file name set by GetArchive or MakeArchiveStampUsable.
                string OriginalFilePath = Form1.ExeDirectoryName + @"\" + currentArchiveStamp.Text;//これはコピー元のファイルの場所です
                // FileName now holds the full path chosen by the user; SaveFileDialog asks before
                // replacing an existing file by default, and File.Copy is then told to overwrite
                // it.
                string SaveFilePath = saveFileDialog.FileName;//これはユーザーが保存する場所です



                //ファイルをコピーする（既存のファイルは上書きする）
                System.IO.File.Copy(OriginalFilePath, SaveFilePath, true);

                // Built from the chosen path, so it does not depend on the selection cleared just
                // below.
                string nameOutPutMessageText = "「" + SaveFilePath + "」" + "に書判を保存しました。";

                //次回の保存ダイアログの開始場所を記録する
                startDirectory = Path.GetDirectoryName(SaveFilePath);



                // Clears the selection through the check handler, so a second save needs a new
                // selection; the remembered folder lasts only for this form instance.
                currentArchiveStamp.Checked = false;

                MessageBox.Show(nameOutPutMessageText, "保存しました");

            }

        }



    }
}
