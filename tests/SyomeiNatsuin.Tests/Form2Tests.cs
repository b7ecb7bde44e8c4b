/*
 * xUnit tests for the editor, Form2: opening images by dialog or by drop, turning, resizing,
 * zooming, the crop frame, the filter and its threshold, saving numbered stamps, and undo.
 * InEditor starts Form1, shows a Form2 built from it, runs the test body and then closes whichever
 * forms are still open. Most tests drop an image from Images.Scan and compare the editor's
 * bmpCurrent, read through Current, with copies taken before an edit. AssertSamePixels compares
 * every pixel, so an edit that should come back to the start must give exactly the same bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyomeiNatsuin.Tests
{
    public class Form2Tests
    {
        /// <summary>Opens the editor as Form1 creates it and runs the body on it.</summary>
        private static void InEditor(Action<Form1, Form2> body)
        {
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                Form2 form2 = new Form2(form1);
                form2.Show();
                // Lets the form finish showing before the body works on it.
                Application.DoEvents();
                body(form1, form2);
                // The body may already have closed the editor, for example through the close label
                // or a save at the limits.
                if (!form2.IsDisposed)
                {
                    form2.Close();
                }
                form1.Close();
            });
        }

        /// <summary>Drags a file onto a control; false when the control refuses it.</summary>
        private static bool Drop(Control target, string path)
        {
            // One file path as FileDrop data, Copy allowed, and an effect that starts as None, so
            // the effect after OnDragEnter tells whether the control accepted the drop.
            DragEventArgs e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { path }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Ui.Call(target, "OnDragEnter", e);
            // A refused file is never dropped, and false is returned for it.
            if (e.Effect != DragDropEffects.Copy)
            {
                return false;
            }
            Ui.Call(target, "OnDragDrop", e);
            Application.DoEvents();
            return true;
        }

        private static Bitmap Current(Form2 form2)
        {
            return Ui.Field<Bitmap>(form2, "bmpCurrent");
        }

        [Fact]
        public void OpenByTheDialogShowsASmallImageOneToOneAndTheRotatePanelTurnsIt()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 60, 60, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                using (new Dialogs().Choose(Ui.Field<OpenFileDialog>(form2, "openFileDialog"), path))
                {
                    Ui.Click(form2, "openFileLabel");
                }
                // A 60×60 scan is small enough to show at one-to-one with CenterImage.
                Assert.Equal(PictureBoxSizeMode.CenterImage, form2.ImageBox.SizeMode);
                Assert.Same(Current(form2), form2.ImageBox.Image);
                Assert.Equal(Images.Ink.ToArgb(), Current(form2).GetPixel(15, 15).ToArgb());
                Assert.True(Ui.Field<Panel>(form2, "rotatePanel").Visible);

                // A right turn of a 60×60 image maps (x,y) to (59−y, x), so the ink at (15,15)
                // moves to (44,15).
                Ui.Click(form2, "rotateRightLabel");
                Assert.Equal(Images.Ink.ToArgb(), Current(form2).GetPixel(44, 15).ToArgb());
                Assert.Equal(Images.Paper.ToArgb(), Current(form2).GetPixel(15, 15).ToArgb());
                // Two left turns after one right turn make one net left turn, which maps (x,y) to
                // (y, 59−x): (15,15) goes to (15,44).
                Ui.Click(form2, "rotateLeftLabel");
                Ui.Click(form2, "rotateLeftLabel");
                Assert.Equal(Images.Ink.ToArgb(), Current(form2).GetPixel(15, 44).ToArgb());
            });
        }

        [Fact]
        public void ANewlyOpenedImageTurnsFromItsOwnPosition()
        {
            string dir = Exe.Place();
            string first = Images.Scan(Path.Combine(dir, "first.png"), 60, 60, ImageFormat.Png);
            string second = Images.Scan(Path.Combine(dir, "second.png"), 60, 60, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, first);
                Ui.Click(form2, "rotateRightLabel");
                // The second image is dropped after the first one was turned; one right turn of it
                // must again give (44,15), so the turn count starts over with each newly opened
                // image.
                Drop(form2.ImageBox, second);
                Ui.Click(form2, "rotateRightLabel");
                Assert.Equal(Images.Ink.ToArgb(), Current(form2).GetPixel(44, 15).ToArgb());
            });
        }

        [Fact]
        public void ADropOnTheCanvasOpensALargeImageScaledToFitAndRefusesOtherFiles()
        {
            string dir = Exe.Place();
            string large = Images.Scan(Path.Combine(dir, "large.jpg"), 1600, 500, ImageFormat.Jpeg);
            string text = Path.Combine(dir, "note.txt");
            File.WriteAllText(text, "text");
            string broken = Path.Combine(dir, "broken.png");
            File.WriteAllText(broken, "not an image");
            InEditor((form1, form2) =>
            {
                Panel canvas = Ui.Field<Panel>(form2, "canvasPanel");
                Assert.True(Drop(canvas, large));
                // A 1600×500 image is shown with Zoom in a box that fills the canvas, while the
                // bitmap keeps its full size.
                Assert.Equal(PictureBoxSizeMode.Zoom, form2.ImageBox.SizeMode);
                Assert.Equal(canvas.Size, form2.ImageBox.Size);
                Assert.Equal(new Size(1600, 500), Current(form2).Size);

                // The .txt file is refused at drag-enter.
                Assert.False(Drop(canvas, text));
                Bitmap shown = Current(form2);
                using (Dialogs dialogs = new Dialogs())
                {
                    // The broken .png is taken at drag-enter but fails to load, with one message,
                    // and the shown bitmap stays the same object.
                    Assert.True(Drop(canvas, broken));
                    Assert.Single(dialogs.Messages);
                }
                Assert.Same(shown, Current(form2));
                Assert.Same(shown, form2.ImageBox.Image);
            });
        }

        [Fact]
        public void AnExifOrientationIsTurnedUprightAndReset()
        {
            string dir = Exe.Place();
            string path = Path.Combine(dir, "photo.jpg");
            Images.Scan(path, 60, 40, ImageFormat.Jpeg);
            Images.AddExifOrientation(path, 6);
            InEditor((form1, form2) =>
            {
                // libgdiplus reads EXIF only from files, not from the stream the editor reads,
                // so the tag is taken from the file to exercise the editor's turning.
                using (Bitmap photo = (Bitmap)Image.FromFile(path))
                {
                    // 0x0112 is the EXIF Orientation tag; value 6 is a turn of a quarter circle,
                    // so the 60×40 photo must come out 40×60 with the tag set back to 1.
                    PropertyItem orientation = photo.PropertyItems.Single(p => p.Id == 0x0112);
                    Bitmap upright = (Bitmap)Ui.Call(form2, "BitmapRotate", photo, orientation);
                    Assert.Equal(new Size(40, 60), upright.Size);
                    Assert.Equal(1, BitConverter.ToUInt16(upright.GetPropertyItem(0x0112).Value, 0));
                }
            });
        }

        private static void AssertSamePixels(Bitmap expected, Bitmap actual)
        {
            Assert.Equal(expected.Size, actual.Size);
            for (int x = 0; x < expected.Width; x++)
            {
                for (int y = 0; y < expected.Height; y++)
                {
                    Assert.Equal(expected.GetPixel(x, y), actual.GetPixel(x, y));
                }
            }
        }

        [Fact]
        public void ResizeStepsByOnePercentFromTheStartAndStopsAtTwentyPixels()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 100, 40, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                Bitmap original = new Bitmap(Current(form2));
                Ui.Click(form2, "resizeLabel");
                Assert.True(Ui.Field<Button>(form2, "minusButton").Visible);
                Assert.False(Ui.Field<Button>(form2, "fitButton").Visible);
                for (int i = 0; i < 3; i++)
                {
                    Ui.Click(form2, "minusButton");
                }
                // Three one-percent steps down from 100×40 give 97% of the start: 97 wide and 40 ×
                // 97 / 100 = 38.8, which comes out as 38.
                Assert.Equal(new Size(97, 38), Current(form2).Size);
                Assert.Same(Current(form2), form2.ImageBox.Image);
                for (int i = 0; i < 100; i++)
                {
                    Ui.Click(form2, "minusButton");
                }
                // A hundred further steps stop near the 20-pixel floor, and the height must end at
                // 20 or 21.
                Assert.InRange(Current(form2).Height, 20, 21);
                while (Current(form2).Width < 100)
                {
                    Ui.Click(form2, "plusButton");
                }
                // Stepping back up to the starting width must give the original pixels exactly,
                // which shows that each size is made from the starting bitmap and the steps do not
                // build on each other.
                AssertSamePixels(original, Current(form2));
            });
        }

        [Fact]
        public void TheFitButtonScalesALargeImageTo794PixelsAndBack()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 1600, 500, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                Ui.Click(form2, "resizeLabel");
                Button fit = Ui.Field<Button>(form2, "fitButton");
                // For a large image only the fit button is offered; for the small image above it
                // was only minus.
                Assert.True(fit.Visible);
                Assert.False(Ui.Field<Button>(form2, "minusButton").Visible);
                Ui.Click(fit);
                // Fitting the width to 794 scales the height to 500 × 794 / 1600 = 248.125, which
                // comes out as 248; a second click goes back to 1600×500.
                Assert.Equal(new Size(794, 248), Current(form2).Size);
                Assert.True(Ui.Field<Button>(form2, "minusButton").Visible);
                Ui.Click(fit);
                Assert.Equal(new Size(1600, 500), Current(form2).Size);
                Assert.False(Ui.Field<Button>(form2, "minusButton").Visible);
            });
        }

        [Fact]
        public void RotateTurnsByOneDegreeFromTheStartWithGuideLines()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 60, 60, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                Bitmap original = new Bitmap(Current(form2));
                Ui.Click(form2, "rotateLabel");
                Assert.True(Ui.Field<Panel>(form2, "guidePanel").Visible);
                Ui.Click(form2, "plusButton");
                Ui.Click(form2, "plusButton");
                // Two plus steps must equal a 2-degree turn of the original about its centre
                // (30,30), and three minus steps after them must equal −1 degree, so each angle is
                // applied to the starting bitmap.
                AssertSamePixels(form2.RotateBitmap(original, 2, 30, 30), Current(form2));
                Ui.Click(form2, "minusButton");
                Ui.Click(form2, "minusButton");
                Ui.Click(form2, "minusButton");
                AssertSamePixels(form2.RotateBitmap(original, -1, 30, 30), Current(form2));

                Bitmap shown = (Bitmap)form2.ImageBox.Image;
                // With the default vertical lines, DarkGray is expected at (20,31) but not at
                // (25,30); after switching to horizontal lines, at (31,20) but not at (30,25).
                Assert.Equal(Color.DarkGray.ToArgb(), shown.GetPixel(20, 31).ToArgb());
                Assert.NotEqual(Color.DarkGray.ToArgb(), shown.GetPixel(25, 30).ToArgb());
                Ui.Field<RadioButton>(form2, "horizontalLineRadioButton").Checked = true;
                shown = (Bitmap)form2.ImageBox.Image;
                Assert.Equal(Color.DarkGray.ToArgb(), shown.GetPixel(31, 20).ToArgb());
                Assert.NotEqual(Color.DarkGray.ToArgb(), shown.GetPixel(30, 25).ToArgb());
                // The guide lines appear only on the shown image; bmpCurrent must still be the
                // plain rotation.
                AssertSamePixels(form2.RotateBitmap(original, -1, 30, 30), Current(form2));
            });
        }

        [Fact]
        public void TheCropFrameMovesAndSizesByItsGripsOnTheZoomGrid()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 200, 150, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                Ui.Click(form2, "cropLabel");
                SizableRectangle frame = Ui.Field<SizableRectangle>(form2, "selectRectangle");
                Assert.True(frame.Visible);
                // The 4-pixel border lies outside the selection, so bounds of (−4,−4,58,58) mark a
                // 50×50 area starting at the image origin.
                Assert.Equal(new Rectangle(-4, -4, 58, 58), frame.Bounds);

                // A press at (20,20) is on no grip, so the drag moves the whole frame by (30,20).
                Ui.Drag(frame, new Point(20, 20), new Size(30, 20));
                Assert.Equal(new Rectangle(26, 16, 58, 58), frame.Bounds);
                Ui.Drag(frame, new Point(20, 20), Size.Empty);
                Assert.Equal(new Rectangle(26, 16, 58, 58), frame.Bounds);
                // On a 58×58 frame the bottom-right grip covers 50–57, so (57,57) hits it and the
                // frame grows by (10,6) to 68×64.
                Ui.Drag(frame, new Point(57, 57), new Size(10, 6));
                Assert.Equal(new Rectangle(26, 16, 68, 64), frame.Bounds);
                // The top-left grip moved by (−10,−6) shifts the left and top edges and grows the
                // frame to 78×70.
                Ui.Drag(frame, new Point(1, 1), new Size(-10, -6));
                Assert.Equal(new Rectangle(16, 10, 78, 70), frame.Bounds);
                // At width 78 the top-right grip covers x 70–77; moving it by (4,2) widens the
                // frame to 82 and lowers the top to 12, leaving a height of 68.
                Ui.Drag(frame, new Point(76, 2), new Size(4, 2));
                Assert.Equal(new Rectangle(16, 12, 82, 68), frame.Bounds);
                // At height 68 the bottom-left grip covers y 60–67; moving it by (2,4) gives left
                // 18, width 80 and height 72.
                Ui.Drag(frame, new Point(2, 66), new Size(2, 4));
                Assert.Equal(new Rectangle(18, 12, 80, 72), frame.Bounds);
                // On an 80×72 frame these four points hit the four grips, and a drag of zero must
                // not move any edge.
                foreach (Point grip in new[] { new Point(1, 1), new Point(78, 1), new Point(1, 70), new Point(78, 70) })
                {
                    Ui.Drag(frame, grip, Size.Empty);
                    Assert.Equal(new Rectangle(18, 12, 80, 72), frame.Bounds);
                }

                Ui.Click(form2.ZoomInButton);
                Assert.Equal(new Size(400, 300), form2.ImageBox.Image.Size);
                Ui.Drag(frame, new Point(20, 20), new Size(7, 5));
                // At 200% zoom, a drag of (7,5) must leave the inside corner on even screen
                // coordinates, that is, on whole image pixels.
                Assert.Equal(0, (frame.Left + 4) % 2);
                Assert.Equal(0, (frame.Top + 4) % 2);
            });
        }

        [Fact]
        public void ZoomRunsFrom100To500Percent()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 30, 20, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                Ui.Click(form2, "cropLabel");
                Assert.True(Ui.Field<Panel>(form2, "zoomPanel").Visible);
                for (int i = 0; i < 6; i++)
                {
                    Ui.Click(form2.ZoomInButton);
                }
                // Six zoom-in clicks on 30×20 stop at 150×100, five times the size, so further
                // clicks past 500% have no effect.
                Assert.Equal(new Size(150, 100), form2.ImageBox.Image.Size);
                Assert.Equal("500bl", Ui.Field<Label>(form2, "zoomRatioLabel").Text);
                form2.ZoomTrackBar.Value = 1;
                // A track-bar value of 1 gives 60×40, double the size, so value n means
                // (n+1)×100%.
                Assert.Equal(new Size(60, 40), form2.ImageBox.Image.Size);
                Ui.Click(form2.ZoomOutButton);
                Ui.Click(form2.ZoomOutButton);
                Assert.Equal(new Size(30, 20), form2.ImageBox.Image.Size);
            });

            // At 500% this scan needs over 2 GB, which GDI+ refuses: the 100% view stays.
            path = Images.Scan(Path.Combine(dir, "large.png"), 4700, 4600, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                Ui.Click(form2, "cropLabel");
                // A crop with Return and its undo come before the zoom change, which then asks for
                // value 4, that is 500%.
                Ui.Key(Ui.Field<SizableRectangle>(form2, "selectRectangle"), Keys.Return);
                Ui.Click(form2, "cropUndoLabel");
                using (Dialogs dialogs = new Dialogs())
                {
                    form2.ZoomTrackBar.Value = 4;
                    Assert.Single(dialogs.Messages);
                }
                // After the one message the view keeps the 4700×4600 image at 100%.
                Assert.Equal(new Size(4700, 4600), form2.ImageBox.Image.Size);
            });
        }

        [Fact]
        public void CropByReturnUndoneInOneStepAndCancelledByEscape()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 200, 150, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                Bitmap original = new Bitmap(Current(form2));
                Ui.Click(form2, "cropLabel");
                SizableRectangle frame = Ui.Field<SizableRectangle>(form2, "selectRectangle");
                Ui.Drag(frame, new Point(20, 20), new Size(30, 20));
                Ui.Key(frame, Keys.Return);
                Assert.False(frame.Visible);
                // The 50×50 selection moved to (30,20) is cut out, so new (0,0) is original
                // (30,20) and new (49,49) is original (79,69).
                Assert.Equal(new Size(50, 50), Current(form2).Size);
                Assert.Equal(original.GetPixel(30, 20), Current(form2).GetPixel(0, 0));
                Assert.Equal(original.GetPixel(79, 69), Current(form2).GetPixel(49, 49));

                Ui.Click(form2, "cropUndoLabel");
                AssertSamePixels(original, Current(form2));
                Assert.True(frame.Visible);
                // Undo brings back the original and the frame and is then disabled, so there is
                // only one crop step to undo.
                Assert.False(Ui.Field<Label>(form2, "cropUndoLabel").Enabled);

                // Escape hides the frame, disables the cancel label and leaves bmpCurrent shown.
                Ui.Key(frame, Keys.Escape);
                Assert.False(frame.Visible);
                Assert.False(Ui.Field<Label>(form2, "cropCancelLabel").Enabled);
                Assert.Same(Current(form2), form2.ImageBox.Image);

                Ui.Click(form2, "cropLabel");
                Ui.Click(form2, "cropCancelLabel");
                Assert.False(frame.Visible);
                Ui.Click(form2, "cropLabel");
                Ui.Click(form2, "cropLabel");
                // Two clicks on cropLabel end with a 50×50 bitmap, the same size as the Return
                // crop.
                Assert.Equal(new Size(50, 50), Current(form2).Size);

                Ui.Click(form2, "saveLabel");
                // After saving, the editing labels such as resize are disabled and opening a file
                // is offered again.
                Assert.False(Ui.Field<Label>(form2, "resizeLabel").Enabled);
                Assert.True(Ui.Field<Label>(form2, "openFileLabel").Enabled);
            });
        }

        [Fact]
        public void TheFilterMakesThePaperTransparentAndKeepsTheInkColours()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 60, 60, ImageFormat.Png);
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                Bitmap original = new Bitmap(Current(form2));
                Ui.Click(form2, "filterLabel");
                // After filtering, the paper at (50,50) must be fully transparent while the ink at
                // (15,15) keeps its colour.
                Assert.Equal(0, Current(form2).GetPixel(50, 50).A);
                Assert.Equal(Images.Ink.ToArgb(), Current(form2).GetPixel(15, 15).ToArgb());

                // Twelve minus clicks and then 120 plus clicks run the setting past both of its
                // ends, and the label text is checked at each end.
                for (int i = 0; i < 12; i++)
                {
                    Ui.Click(form2, "minusButton");
                }
                Assert.Equal("Bv0", Ui.Field<Label>(form2, "sizeInfoLabel").Text);
                Color grey = Current(form2).GetPixel(15, 15);
                // At the lowest setting the ink must be grey, with equal red, green and blue,
                // while the paper stays transparent.
                Assert.True(grey.R == grey.G && grey.G == grey.B);
                Assert.Equal(0, Current(form2).GetPixel(50, 50).A);
                for (int i = 0; i < 120; i++)
                {
                    Ui.Click(form2, "plusButton");
                }
                Assert.Equal("Bv10", Ui.Field<Label>(form2, "sizeInfoLabel").Text);

                Ui.Click(form2, "filterCancelLabel");
                // Cancelling the filter brings back the original pixels and shows bmpCurrent
                // again.
                AssertSamePixels(original, Current(form2));
                Assert.Same(Current(form2), form2.ImageBox.Image);
            });
        }

        [Fact]
        public void TheThresholdSplitsTheTwoLevelsAtTheFirstBestLevel()
        {
            Exe.Place();
            InEditor((form1, form2) =>
            {
                using (Bitmap grey = new Bitmap(10, 10))
                {
                    for (int x = 0; x < 10; x++)
                    {
                        for (int y = 0; y < 10; y++)
                        {
                            int level = x < 5 ? 10 : 200;
                            grey.SetPixel(x, y, Color.FromArgb(level, level, level));
                        }
                    }
                    // Every level above 10 and up to 200 splits the two groups alike; the expected
                    // 11 is the lowest of those levels.
                    Assert.Equal(11, form2.GetThreshold255(grey));
                }
                // Over 8.4 million white pixels: count times level passes int's range.
                using (Bitmap paper = new Bitmap(3000, 3000))
                {
                    using (Graphics g = Graphics.FromImage(paper))
                    {
                        g.Clear(Color.White);
                        g.FillRectangle(new SolidBrush(Color.FromArgb(10, 10, 10)), 0, 0, 100, 100);
                    }
                    Assert.Equal(11, form2.GetThreshold255(paper));
                }
            });
        }

        [Fact]
        public void SaveWritesTheNextStampWithItsTransparency()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 60, 60, ImageFormat.Png);
            // A last number of 6 means the save has to write Stamp_007.png and raise the number to
            // 7.
            File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nStampFileLastNo=6\n");
            InEditor((form1, form2) =>
            {
                Assert.False(form1.helpButton.Visible);
                Drop(form2.ImageBox, path);
                Ui.Click(form2, "filterLabel");
                Ui.Click(form2, "saveLabel");
                Assert.Equal(7, Form1.StampFileLastNo);
                // Once a stamp has been saved, Form1 shows the help button it hid at the start.
                Assert.True(form1.helpButton.Visible);
                using (Bitmap saved = Images.Read(Path.Combine(dir, "Stamp_007.png")))
                {
                    Assert.Equal(0, saved.GetPixel(50, 50).A);
                    Assert.Equal(Images.Ink.ToArgb(), saved.GetPixel(15, 15).ToArgb());
                }
                // The info label's text must include the new file's name.
                Assert.StartsWith("bWbVStamp_007.png", Ui.Field<Label>(form2, "infoLabel").Text);
            });
        }

        [Fact]
        public void SaveClosesTheEditorAtTheLimitsAndKeepsTheNumberOnAFailedWrite()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 60, 60, ImageFormat.Png);
            // With 998 stored, this save uses 999, the top number: one three-line message appears
            // and the editor closes.
            File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nStampFileLastNo=998\n");
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(form2, "saveLabel");
                    Assert.Equal(new[] { "bs" + Environment.NewLine + "bT" + Environment.NewLine + "bt" }, dialogs.Messages);
                }
                Assert.True(form2.IsDisposed);
                Assert.Equal(999, Form1.StampFileLastNo);
                Assert.True(File.Exists(Path.Combine(dir, "Stamp_999.png")));
            });

            dir = Exe.Place();
            path = Images.Scan(Path.Combine(dir, "scan.png"), 60, 60, ImageFormat.Png);
            // Nine stamps are on disk, and a folder named Stamp_010.png blocks the next file from
            // being written.
            for (int i = 1; i <= 9; i++)
            {
                Images.Stamp(Path.Combine(dir, string.Format("Stamp_{0:000}.png", i)), 10, 10);
            }
            Directory.CreateDirectory(Path.Combine(dir, "Stamp_010.png"));
            InEditor((form1, form2) =>
            {
                Drop(form2.ImageBox, path);
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(form2, "saveLabel");
                    Assert.Single(dialogs.Messages);
                    // The failed write reports one message that starts with the blocked name, and
                    // the last number stays at 9.
                    Assert.StartsWith("Stamp_010.pngbr", dialogs.Messages[0]);
                }
                Assert.Equal(9, Form1.StampFileLastNo);
                Directory.Delete(Path.Combine(dir, "Stamp_010.png"));

                using (Dialogs dialogs = new Dialogs())
                {
                    // With the folder gone the save succeeds, making ten stamps; a two-line
                    // message appears and the editor closes.
                    Ui.Click(form2, "saveLabel");
                    Assert.Equal(new[] { "bU" + Environment.NewLine + "bu" }, dialogs.Messages);
                }
                Assert.True(form2.IsDisposed);
                Assert.True(File.Exists(Path.Combine(dir, "Stamp_010.png")));
            });
        }

        [Fact]
        public void UndoAfterSavingACroppedLargeImageGoesBackBeforeTheCropOrToTheFile()
        {
            string dir = Exe.Place();
            string path = Images.Scan(Path.Combine(dir, "scan.png"), 1000, 400, ImageFormat.Png);
            // The same steps run once for each answer: Yes is expected to go back to the turned
            // bitmap from before the crop, and No to the bitmap as loaded from the file.
            foreach (DialogResult answer in new[] { DialogResult.Yes, DialogResult.No })
            {
                InEditor((form1, form2) =>
                {
                    Drop(form2.ImageBox, path);
                    Bitmap original = new Bitmap(Current(form2));
                    Ui.Click(form2, "rotateRightLabel");
                    Bitmap beforeCrop = new Bitmap(Current(form2));
                    Ui.Click(form2, "cropLabel");
                    Ui.Key(Ui.Field<SizableRectangle>(form2, "selectRectangle"), Keys.Return);
                    using (Dialogs dialogs = new Dialogs(DialogResult.OK, answer))
                    {
                        Ui.Click(form2, "saveLabel");
                        // After the save, undo is offered and crop is not; the undo brings two
                        // messages in all and then turns both labels around again.
                        Assert.True(Ui.Field<Label>(form2, "undoLabel").Enabled);
                        Assert.False(Ui.Field<Label>(form2, "cropLabel").Enabled);
                        Ui.Click(form2, "undoLabel");
                        Assert.Equal(2, dialogs.Messages.Count);
                    }
                    AssertSamePixels(answer == DialogResult.Yes ? beforeCrop : original, Current(form2));
                    Assert.Same(Current(form2), form2.ImageBox.Image);
                    Assert.False(Ui.Field<Label>(form2, "undoLabel").Enabled);
                    Assert.True(Ui.Field<Label>(form2, "cropLabel").Enabled);
                });
            }
        }

        [Fact]
        public void CloseClosesTheEditor()
        {
            Exe.Place();
            InEditor((form1, form2) =>
            {
                Ui.Click(form2, "closeLabel");
                Assert.True(form2.IsDisposed);
            });
        }
    }
}
