/*
 * xUnit tests that start Form1 in an executable folder set up with stamp PNGs and a
 * SyomeiNatsuin.ini, then check the start-up view, the clipboard paste, the settings written at
 * exit, and how the editor, the collection and the help forms are opened. Each test lays out its
 * files before starting the form and closes the form at the end. The checks read Form1's controls
 * and its static settings, such as DefaultName, StampFileName and StampFileLastNo.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace SyomeiNatsuin.Tests
{
    public class Form1Tests
    {
        [Fact]
        public void StartShowsTheBuiltInStampWithoutADefault()
        {
            string dir = Exe.Place();
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                PictureBox stamp = Ui.Field<PictureBox>(form1, "pictureBoxDeclare");
                Assert.NotNull(stamp.Image);
                // With no default stamp named, a stamp box of 64×64 is expected.
                Assert.Equal(new Size(64, 64), stamp.Size);
                Assert.StartsWith("Ver. ", Ui.Field<Label>(form1, "labelVersion").Text);
                Assert.StartsWith("◆概要", Ui.Field<Label>(form1, "labelReadMe").Text);
                Assert.False(form1.helpButton.Visible);
                Assert.Equal("", Form1.DefaultName);
                Assert.Equal(dir, Form1.ExeDirectoryName);
                form1.Close();
            });
        }

        [Fact]
        public void StartShowsTheDefaultStampCentredWhereTheWindowWasLeft()
        {
            string dir = Exe.Place();
            Images.Stamp(Path.Combine(dir, "Stamp_002.png"), 40, 30);
            // The INI uses the Settings section and the key names that IniSettings parses, and
            // names the 40×30 stamp written just above as the default.
            File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"),
                "[Settings]\nForm1Left=120\nForm1Top=80\nStampFileLastNo=2\nDefaultName=Stamp_002.png\n");
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                PictureBox stamp = Ui.Field<PictureBox>(form1, "pictureBoxDeclare");
                Panel panel = Ui.Field<Panel>(form1, "panel");
                Assert.Equal(new Size(40, 30), stamp.Size);
                // The stamp must sit centred in the panel using whole-number division: a panel of
                // 100×80 would put the 40×30 stamp at (30,25).
                Assert.Equal(new Point((panel.Width - 40) / 2, (panel.Height - 30) / 2), stamp.Location);
                // (20,15) is the centre of the 40×30 stamp, so this checks that the pixel there
                // has kept its colour at full opacity.
                Assert.Equal(Color.FromArgb(255, 200, 0, 0), ((Bitmap)stamp.Image).GetPixel(20, 15));
                Assert.Equal("Stamp_002.png", Form1.StampFileName);
                // With a default stamp the read-me text and the help button differ from the first
                // test, where neither is shown.
                Assert.StartsWith("・パスワード", Ui.Field<Label>(form1, "labelReadMe").Text);
                Assert.True(form1.helpButton.Visible);
                Assert.Equal(new Point(120, 80), form1.Location);
                form1.Close();
            });
        }

        [Fact]
        public void StartFallsBackToTheBuiltInStampWhenTheDefaultFileIsGone()
        {
            string dir = Exe.Place();
            // The named default file does not exist, so the start is expected to clear DefaultName
            // and fall back to the built-in stamp.
            File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nDefaultName=Stamp_005.png\n");
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                Assert.Equal(new Size(64, 64), Ui.Field<PictureBox>(form1, "pictureBoxDeclare").Size);
                Assert.Equal("", Form1.DefaultName);
                Assert.StartsWith("◆概要", Ui.Field<Label>(form1, "labelReadMe").Text);
                form1.Close();
            });

            // A default file that cannot be read as an image: the built-in stamp is shown too.
            Exe.Place(dir);
            File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nDefaultName=Stamp_005.png\n");
            // A file with a .png name that holds text cannot be decoded.
            File.WriteAllText(Path.Combine(dir, "Stamp_005.png"), "not an image");
            Ui.Run(() =>
            {
                Form1 form1;
                using (Dialogs dialogs = new Dialogs())
                {
                    form1 = Ui.StartMain();
                    // Exactly one message is expected for the failed load; the built-in 64×64
                    // image is then shown and StampFileName is left empty.
                    Assert.Single(dialogs.Messages);
                }
                Assert.Equal(new Size(64, 64), Ui.Field<PictureBox>(form1, "pictureBoxDeclare").Image.Size);
                Assert.Equal("", Form1.StampFileName);
                form1.Close();
            });
        }

        [Fact]
        public void StartTakesTheHighestStampNumberBesideTheExeAndInStorage()
        {
            string dir = Exe.Place();
            // Numbers 7 and 3 lie beside the executable and 12 and 9 in the Stamp folder; with no
            // INI the expected last number is 12, the highest found in either place.
            Images.Stamp(Path.Combine(dir, "Stamp_007.png"), 10, 10);
            Images.Stamp(Path.Combine(dir, "Stamp_003.png"), 10, 10);
            Directory.CreateDirectory(Path.Combine(dir, "Stamp"));
            Images.Stamp(Path.Combine(dir, "Stamp", "Stamp_012.png"), 10, 10);
            Images.Stamp(Path.Combine(dir, "Stamp", "Stamp_009.png"), 10, 10);
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                Assert.Equal(12, Form1.StampFileLastNo);
                form1.Close();
            });
        }

        [Fact]
        public void PasteCopiesTheStampToTheClipboardAsPngWithItsTransparency()
        {
            string dir = Exe.Place();
            Images.Stamp(Path.Combine(dir, "Stamp_001.png"), 40, 30);
            File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nDefaultName=Stamp_001.png\n");
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(form1, "btnPaste");
                    Assert.Equal(new[] { "貼付けました。" + Environment.NewLine + "他の文書にペーストできます。" }, dialogs.Messages);
                }
                // The X11 clipboard under Mono hands back the "PNG" stream; its Bitmap format
                // does not come back in the same process.
                using (Bitmap png = new Bitmap((MemoryStream)Clipboard.GetDataObject().GetData("PNG")))
                {
                    Assert.Equal(new Size(40, 30), png.Size);
                    // The PNG taken back from the clipboard must keep alpha 0 at (1,1) and full
                    // opacity at the centre, so the transparency survives the paste.
                    Assert.Equal(0, png.GetPixel(1, 1).A);
                    Assert.Equal(Color.FromArgb(255, 200, 0, 0), png.GetPixel(20, 15));
                }
                form1.Close();
            });
        }

        [Fact]
        public void ThePastedBitmapHasWhiteInsteadOfFullTransparencyOnly()
        {
            Exe.Place();
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                using (Bitmap source = new Bitmap(3, 1))
                {
                    // Three pixels with alpha 0, 128 and 255: only the fully transparent one
                    // should become opaque white, the half-transparent one keeps alpha 128, and
                    // the opaque one stays as it is.
                    source.SetPixel(0, 0, Color.FromArgb(0, 10, 20, 30));
                    source.SetPixel(1, 0, Color.FromArgb(128, 10, 20, 30));
                    source.SetPixel(2, 0, Color.FromArgb(255, 10, 20, 30));
                    Bitmap white = (Bitmap)Ui.Call(form1, "FillTransparentWithWhite", source);
                    Assert.Equal(Color.FromArgb(255, 255, 255, 255), white.GetPixel(0, 0));
                    Assert.Equal(Color.FromArgb(128, 10, 20, 30).A, white.GetPixel(1, 0).A);
                    Assert.Equal(Color.FromArgb(255, 10, 20, 30), white.GetPixel(2, 0));
                }
                form1.Close();
            });
        }

        [Fact]
        public void ExitSavesThePlaceDefaultAndNumberForTheNextStart()
        {
            string dir = Exe.Place();
            Images.Stamp(Path.Combine(dir, "Stamp_004.png"), 20, 20);
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                // Both changes are made just before exit, so the second start can only see them if
                // the exit button wrote them to the INI.
                form1.Location = new Point(150, 90);
                Form1.DefaultName = "Stamp_004.png";
                Ui.Click(form1, "btnExit");
                Assert.True(form1.IsDisposed);
            });
            Exe.Place(dir);
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                Assert.Equal(new Point(150, 90), form1.Location);
                Assert.Equal("Stamp_004.png", Form1.StampFileName);
                // The last number 4 matches Stamp_004.png, the only stamp in the folder.
                Assert.Equal(4, Form1.StampFileLastNo);
                form1.Close();
            });
        }

        [Fact]
        public void TheEditorOpensModally()
        {
            Exe.Place();
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                bool opened = false;
                // The handler records whether Form2 was shown modally and closes it at once, so
                // the click returns and the test goes on.
                using (new Dialogs().On<Form2>(form2 => { opened = form2.Modal; form2.Close(); }))
                {
                    Ui.Click(form1, "btnSetNewStamp");
                }
                Assert.True(opened);
                form1.Close();
            });
        }

        [Fact]
        public void TheEditorIsRefusedAtTheNumberAndCountLimits()
        {
            string dir = Exe.Place();
            // A last number of 999 is expected to trigger the system-limit refusal on the first
            // click.
            File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nStampFileLastNo=999\n");
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                bool opened = false;
                using (Dialogs dialogs = new Dialogs().On<Form2>(form2 => { opened = true; form2.Close(); }))
                {
                    Ui.Click(form1, "btnSetNewStamp");
                    // The last number is lowered to 10 and ten stamps, Stamp_001.png to
                    // Stamp_010.png, are created, so the second click meets the user-interface
                    // count limit instead.
                    Form1.StampFileLastNo = 10;
                    for (int i = 1; i <= 10; i++)
                    {
                        Images.Stamp(Path.Combine(dir, string.Format("Stamp_{0:000}.png", i)), 10, 10);
                    }
                    Ui.Click(form1, "btnSetNewStamp");
                    Assert.Equal(2, dialogs.Messages.Count);
                    Assert.StartsWith("現在の印影数がシステム上限", dialogs.Messages[0]);
                    Assert.StartsWith("現在の印影数がユーザーインターフェース上限", dialogs.Messages[1]);
                }
                // Neither refusal may open the editor.
                Assert.False(opened);
                form1.Close();
            });
        }

        [Fact]
        public void TheCollectionOpensWithItsToolbarAndTheHelpWithItsActions()
        {
            Images.Stamp(Path.Combine(Exe.Place(), "Stamp_001.png"), 10, 10);
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                Form3 shown = null;
                // actions starts as true, so asserting false afterwards also proves that the
                // handler ran.
                bool toolbar = false, actions = true;
                using (new Dialogs().On<Form3>(form3 =>
                {
                    shown = form3;
                    // The toolbar must be visible, at the top, and flush with the right edge of
                    // the client area.
                    toolbar = form3.toolbarPanel.Visible && form3.toolbarPanel.Top == 0
                        && form3.toolbarPanel.Right == form3.ClientSize.Width;
                    actions = form3.actionPanel.Visible;
                    form3.Close();
                }))
                {
                    Ui.Click(form1, "btnInformation");
                }
                Assert.True(toolbar);
                Assert.False(actions);
                Assert.Equal("z", shown.titleLabel.Text);
                // The message label must hold five lines joined by Environment.NewLine.
                Assert.Equal(string.Join(Environment.NewLine, "X", "x", "Y", "y", "Z"), shown.messageLabel.Text);

                using (new Dialogs().On<Form3>(form3 =>
                {
                    toolbar = form3.toolbarPanel.Visible;
                    actions = form3.actionPanel.Visible && form3.actionPanel.Right == form3.ClientSize.Width;
                    form3.Close();
                }))
                {
                    // Help is opened through the public helpButton; this time the action panel is
                    // expected instead of the toolbar, again flush right.
                    form1.helpButton.PerformClick();
                }
                Assert.False(toolbar);
                Assert.True(actions);
                form1.Close();
            });
        }

        [Fact]
        public void SetNewStampShowsAFileOrTheBuiltInStampAndKeepsItOnABadFile()
        {
            string dir = Exe.Place();
            Images.Stamp(Path.Combine(dir, "Stamp_001.png"), 50, 20);
            File.WriteAllText(Path.Combine(dir, "Stamp_002.png"), "not an image");
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                PictureBox stamp = Ui.Field<PictureBox>(form1, "pictureBoxDeclare");
                form1.SetNewStamp("Stamp_001.png");
                // Loading a good file resizes the box to the stamp's own 50×20.
                Assert.Equal(new Size(50, 20), stamp.Size);
                Assert.Equal("Stamp_001.png", Form1.StampFileName);

                Image shown = stamp.Image;
                using (Dialogs dialogs = new Dialogs())
                {
                    form1.SetNewStamp("Stamp_002.png");
                    Assert.Single(dialogs.Messages);
                    Assert.Contains("ファイルを表示することが出来ません。", dialogs.Messages[0]);
                }
                // A file that cannot be read leaves the same Image object and the previous file
                // name in place after one message.
                Assert.Same(shown, stamp.Image);
                Assert.Equal("Stamp_001.png", Form1.StampFileName);

                // An empty name goes back to the built-in 64×64 stamp and clears StampFileName.
                form1.SetNewStamp("");
                Assert.Equal(new Size(64, 64), stamp.Size);
                Assert.Equal("", Form1.StampFileName);
                form1.Close();
            });
        }
    }
}
