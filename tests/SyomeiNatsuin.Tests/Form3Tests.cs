/*
 * Exercises the stamp collection window Form3 through the main window Form1, with stamp PNGs and
 * SyomeiNatsuin.ini written into the program's folder before Form1 starts. InCollection arranges
 * the files, starts Form1, opens Form3 with it, runs the test body and then closes both. The other
 * helpers make stamps whose sizes identify them, and find or tick the slot that shows a given
 * name. Each test drives buttons and clicks through Ui and answers and records message boxes with
 * Dialogs. It then checks the files on disk, the slots, the main window's picture and Form1's
 * static StampFileName and DefaultName.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SyomeiNatsuin.Tests
{
    public class Form3Tests
    {
        /// <summary>Starts the program with the given stamps beside the exe and opens the collection as Form1 creates it.</summary>
        private static void InCollection(Action<string> arrange, Action<string, Form1, Form3> body)
        {
            // Exe.Place gives the folder the program reads stamps and SyomeiNatsuin.ini from.
            // arrange fills it before Form1 starts, so loading sees the files.
            string dir = Exe.Place();
            arrange(dir);
            Ui.Run(() =>
            {
                Form1 form1 = Ui.StartMain();
                Form3 form3 = new Form3(form1);
                form3.Show();
                // Pumps pending window messages so the collection has finished loading and laying
                // out its slots before body inspects it.
                Application.DoEvents();
                body(dir, form1, form3);
                // Some actions, such as Use, close the collection themselves. Closing a disposed
                // form would throw ObjectDisposedException, so it is closed only when still open.
                if (!form3.IsDisposed)
                {
                    form3.Close();
                }
                form1.Close();
            });
        }

        private static void Stamps(string dir, params int[] numbers)
        {
            foreach (int number in numbers)
            {
                // Each stamp is a PNG of (20+n)×(10+n), so sizes identify stamps: Stamp_002.png is
                // 22×12 and Stamp_005.png is 25×15.
                Images.Stamp(Path.Combine(dir, string.Format("Stamp_{0:000}.png", number)), 20 + number, 10 + number);
            }
        }

        private static string Slot(int slot)
        {
            // Pads to two digits, so 1 gives "01" and 10 gives "10", matching control names from
            // Form3StampCheck01 to Form3StampCheck10.
            return slot.ToString("00");
        }

        /// <summary>The slot that shows the given stamp, 0 when none does.</summary>
        private static int SlotOf(Form3 form3, string name)
        {
            // Only visible checks count, since an emptied slot is hidden. FirstOrDefault yields
            // int's default 0 when nothing matches, and no slot uses 0 because the range starts at
            // 1.
            return Enumerable.Range(1, 10).FirstOrDefault(i =>
                Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(i)).Visible
                && Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(i)).Text == name);
        }

        private static void Select(Form3 form3, string name)
        {
            // Ticks the slot's check box directly rather than clicking it, then pumps messages so
            // any handler of the change has run; the name must be shown in some slot.
            Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(SlotOf(form3, name))).Checked = true;
            Application.DoEvents();
        }

        private static Size Shown(Form1 form1)
        {
            // The main window's stamp picture: its size tells which stamp it shows, using the
            // sizes Stamps gives.
            return Ui.Field<PictureBox>(form1, "pictureBoxDeclare").Size;
        }

        [Fact]
        public void LoadShowsTheStampsCentredAndTheDefaultName()
        {
            InCollection(dir =>
            {
                Stamps(dir, 1, 2, 3);
                // The ini names Stamp_002.png as the default; it is written before Form1 starts so
                // that loading reads it.
                File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nDefaultName=Stamp_002.png\n");
            }, (dir, form1, form3) =>
            {
                Assert.Equal("Stamp_002.png", Ui.Field<Label>(form3, "Form3NamePrint").Text);
                foreach (int number in new[] { 1, 2, 3 })
                {
                    int slot = SlotOf(form3, string.Format("Stamp_{0:000}.png", number));
                    Assert.NotEqual(0, slot);
                    PictureBox picture = Ui.Field<PictureBox>(form3, "Form3StampPicture" + Slot(slot));
                    Panel panel = Ui.Field<Panel>(form3, "Form3StampPanel" + Slot(slot));
                    Assert.Equal(new Size(20 + number, 10 + number), picture.Size);
                    // Each picture takes its image's own size and sits centred in its panel, with
                    // offsets rounded down by integer division.
                    Assert.Equal(new Point((panel.Width - picture.Width) / 2, (panel.Height - picture.Height) / 2), picture.Location);
                }
                // Only the three stamps fill slots; the other seven stay hidden.
                Assert.Equal(3, Enumerable.Range(1, 10).Count(i => Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(i)).Visible));
            });
        }

        [Fact]
        public void LoadFillsTenSlotsAtMost()
        {
            // Eleven stamps against ten slots: one is left out, and the test does not say which.
            InCollection(dir => Stamps(dir, Enumerable.Range(1, 11).ToArray()), (dir, form1, form3) =>
            {
                Assert.Equal(10, Enumerable.Range(1, 10).Count(i => Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(i)).Visible));
            });
        }

        [Fact]
        public void OneSlotIsSelectedAtATimeAndAnEmptyOneNot()
        {
            InCollection(dir => Stamps(dir, 1, 2), (dir, form1, form3) =>
            {
                int first = SlotOf(form3, "Stamp_001.png"), second = SlotOf(form3, "Stamp_002.png");
                // A slot showing no stamp: the first that neither stamp took.
                int empty = Enumerable.Range(1, 10).First(i => i != first && i != second);
                CheckBox firstCheck = Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(first));
                CheckBox secondCheck = Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(second));

                // A click on either the panel or the picture selects the slot, and selecting a
                // second slot unticks the first.
                Ui.Click(form3, "Form3StampPanel" + Slot(first));
                Assert.True(firstCheck.Checked);
                Ui.Click(form3, "Form3StampPicture" + Slot(second));
                Assert.True(secondCheck.Checked);
                Assert.False(firstCheck.Checked);
                // Clicks on an empty slot select nothing and leave the current selection alone.
                Ui.Click(form3, "Form3StampPanel" + Slot(empty));
                Ui.Click(form3, "Form3StampPicture" + Slot(empty));
                Assert.False(Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(empty)).Checked);
                Assert.True(secondCheck.Checked);
                // Clicking the selected slot again clears the selection.
                Ui.Click(form3, "Form3StampPicture" + Slot(second));
                Assert.False(secondCheck.Checked);
            });
        }

        [Fact]
        public void EachActionWithoutASelectionSaysSo()
        {
            InCollection(dir => Stamps(dir, 1), (dir, form1, form3) =>
            {
                // Dialogs collects the texts of message boxes shown while it is in use, in
                // Messages.
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(form3.okButton);
                    Ui.Click(form3.setDefaultButton);
                    Ui.Click(form3.archiveButton);
                    // Delete reacts to a mouse-down rather than a click, so the test calls
                    // OnMouseDown with a left press at 5,5.
                    Ui.Call(form3.deleteButton, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                    Ui.Click(form3, "saveButton");
                    // Each of the five actions (use, set default, move to storage, delete and
                    // save) must give the same no-selection message once.
                    Assert.Equal(Enumerable.Repeat("書判が選択されていません。", 5), dialogs.Messages);
                }
                // None of these actions closes the window or moves the stamp file.
                Assert.False(form3.IsDisposed);
                Assert.True(File.Exists(Path.Combine(dir, "Stamp_001.png")));
            });
        }

        [Fact]
        public void UseShowsTheStampOnTheMainWindowOffersItAsDefaultAndCloses()
        {
            InCollection(dir => Stamps(dir, 1, 2), (dir, form1, form3) =>
            {
                Select(form3, "Stamp_002.png");
                // With no ini there is no default, so Use asks one question; the Yes answer makes
                // the chosen stamp the default.
                using (Dialogs dialogs = new Dialogs(DialogResult.Yes))
                {
                    Ui.Click(form3.okButton);
                    Assert.Single(dialogs.Messages);
                }
                // 22×12 is Stamp_002.png's size, so the main window now shows that stamp.
                Assert.Equal(new Size(22, 12), Shown(form1));
                Assert.Equal("Stamp_002.png", Form1.StampFileName);
                Assert.Equal("Stamp_002.png", Form1.DefaultName);
                // Use closes the collection, so InCollection then skips closing it.
                Assert.True(form3.IsDisposed);
            });
        }

        [Fact]
        public void UseAsksNothingWhenADefaultIsSetAndKeepsItOnNo()
        {
            InCollection(dir => Stamps(dir, 1, 2), (dir, form1, form3) =>
            {
                Select(form3, "Stamp_001.png");
                using (Dialogs dialogs = new Dialogs(DialogResult.No))
                {
                    Ui.Click(form3.okButton);
                }
                // Answering No leaves the default empty while the stamp is still put in use.
                Assert.Equal("", Form1.DefaultName);
                Assert.Equal("Stamp_001.png", Form1.StampFileName);
            });
            InCollection(dir =>
            {
                Stamps(dir, 1, 2);
                File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nDefaultName=Stamp_002.png\n");
            }, (dir, form1, form3) =>
            {
                Select(form3, "Stamp_001.png");
                // With a default already set, Use asks nothing, and the message list stays empty.
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(form3.okButton);
                    Assert.Empty(dialogs.Messages);
                }
                Assert.Equal("Stamp_002.png", Form1.DefaultName);
                Assert.Equal("Stamp_001.png", Form1.StampFileName);
            });
        }

        [Fact]
        public void SetDefaultChangesTheDefaultAndTheMainWindowsStamp()
        {
            InCollection(dir =>
            {
                Stamps(dir, 1, 2);
                File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nDefaultName=Stamp_001.png\n");
            }, (dir, form1, form3) =>
            {
                Select(form3, "Stamp_002.png");
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(form3.setDefaultButton);
                    // The message names both the old and the new default file.
                    Assert.Equal(new[] { "印章【本務】を「Stamp_001.png」から「Stamp_002.png」に変更しました。" }, dialogs.Messages);
                }
                Assert.Equal("Stamp_002.png", Form1.DefaultName);
                Assert.Equal("Stamp_002.png", Ui.Field<Label>(form3, "Form3NamePrint").Text);
                Assert.Equal(new Size(22, 12), Shown(form1));
                // Setting the default clears the selection afterwards.
                Assert.False(Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(SlotOf(form3, "Stamp_002.png"))).Checked);
            });
        }

        [Fact]
        public void MoveToStorageMakesTheFolderAndRefusesAStoredName()
        {
            InCollection(dir => Stamps(dir, 1, 2), (dir, form1, form3) =>
            {
                int slot = SlotOf(form3, "Stamp_001.png");
                Select(form3, "Stamp_001.png");
                // With no Stamp folder yet, moving creates it and moves the file into it.
                Ui.Click(form3.archiveButton);
                Assert.True(File.Exists(Path.Combine(dir, "Stamp", "Stamp_001.png")));
                Assert.False(File.Exists(Path.Combine(dir, "Stamp_001.png")));
                // The slot is emptied: its check is hidden and its picture's image is released.
                Assert.False(Ui.Field<CheckBox>(form3, "Form3StampCheck" + Slot(slot)).Visible);
                Assert.Null(Ui.Field<PictureBox>(form3, "Form3StampPicture" + Slot(slot)).Image);
                // These assertions pair helpButton's visibility with whether any stamp remains
                // beside the exe.
                Assert.True(form1.helpButton.Visible);

                // Puts a file with the same name into storage, so the next move must be refused.
                Stamps(Path.Combine(dir, "Stamp"), 2);
                Select(form3, "Stamp_002.png");
                using (Dialogs dialogs = new Dialogs())
                {
                    Ui.Click(form3.archiveButton);
                    Assert.Single(dialogs.Messages);
                    Assert.StartsWith("保管庫に同じ名前の書判があります。", dialogs.Messages[0]);
                }
                // The refusal keeps the file beside the exe.
                Assert.True(File.Exists(Path.Combine(dir, "Stamp_002.png")));
                Assert.True(form1.helpButton.Visible);

                // Removing the stored copy lets the same move succeed, which leaves no stamp in
                // the collection.
                File.Delete(Path.Combine(dir, "Stamp", "Stamp_002.png"));
                Select(form3, "Stamp_002.png");
                Ui.Click(form3.archiveButton);
                Assert.False(File.Exists(Path.Combine(dir, "Stamp_002.png")));
                Assert.False(form1.helpButton.Visible);
            });
        }

        [Fact]
        public void MovingTheDefaultClearsItAndMovingTheOneInUseFallsBack()
        {
            InCollection(dir =>
            {
                Stamps(dir, 1, 2, 3);
                File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nDefaultName=Stamp_001.png\n");
            }, (dir, form1, form3) =>
            {
                // Stamp_002.png is put in use while Stamp_001.png stays the default.
                form1.SetNewStamp("Stamp_002.png");
                Select(form3, "Stamp_002.png");
                Ui.Click(form3.archiveButton);
                // Moving the stamp in use falls back to the default, and the main window then
                // shows its size of 21×11.
                Assert.Equal("Stamp_001.png", Form1.StampFileName);
                Assert.Equal(new Size(21, 11), Shown(form1));

                Select(form3, "Stamp_001.png");
                // Moving the default asks first; Cancel leaves the file and the default as they
                // were.
                using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
                {
                    Ui.Click(form3.archiveButton);
                }
                Assert.True(File.Exists(Path.Combine(dir, "Stamp_001.png")));
                Assert.Equal("Stamp_001.png", Form1.DefaultName);

                Select(form3, "Stamp_001.png");
                // OK moves the file and empties both the default and the collection's name label,
                // and the main picture drops to 64×64.
                using (Dialogs dialogs = new Dialogs(DialogResult.OK))
                {
                    Ui.Click(form3.archiveButton);
                    Assert.Single(dialogs.Messages);
                }
                Assert.True(File.Exists(Path.Combine(dir, "Stamp", "Stamp_001.png")));
                Assert.Equal("", Form1.DefaultName);
                Assert.Equal("", Ui.Field<Label>(form3, "Form3NamePrint").Text);
                Assert.Equal(new Size(64, 64), Shown(form1));
            });
        }

        [Fact]
        public void DeleteAsksOnALeftClickAndClearsTheDefaultOrTheOneInUse()
        {
            InCollection(dir =>
            {
                Stamps(dir, 1, 2, 3);
                File.WriteAllText(Path.Combine(dir, "SyomeiNatsuin.ini"), "[Settings]\nDefaultName=Stamp_001.png\n");
            }, (dir, form1, form3) =>
            {
                MouseEventArgs left = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
                Select(form3, "Stamp_003.png");
                using (Dialogs dialogs = new Dialogs(DialogResult.Cancel))
                {
                    // A left press asks before deleting, and Cancel keeps the file.
                    Ui.Call(form3.deleteButton, "OnMouseDown", left);
                    Assert.Single(dialogs.Messages);
                }
                Assert.True(File.Exists(Path.Combine(dir, "Stamp_003.png")));

                Select(form3, "Stamp_003.png");
                using (Dialogs dialogs = new Dialogs())
                {
                    // A right press deletes without asking.
                    Ui.Call(form3.deleteButton, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
                    Assert.Empty(dialogs.Messages);
                }
                Assert.False(File.Exists(Path.Combine(dir, "Stamp_003.png")));

                form1.SetNewStamp("Stamp_002.png");
                Select(form3, "Stamp_002.png");
                using (Dialogs dialogs = new Dialogs(DialogResult.OK))
                {
                    // Deleting the stamp in use falls back to the default, as moving it does.
                    Ui.Call(form3.deleteButton, "OnMouseDown", left);
                }
                Assert.False(File.Exists(Path.Combine(dir, "Stamp_002.png")));
                Assert.Equal("Stamp_001.png", Form1.StampFileName);

                Select(form3, "Stamp_001.png");
                using (Dialogs dialogs = new Dialogs(DialogResult.OK))
                {
                    // Deleting the default asks once and then clears it. With all three stamps
                    // gone, the main picture is 64×64 and helpButton is hidden.
                    Ui.Call(form3.deleteButton, "OnMouseDown", left);
                    Assert.Single(dialogs.Messages);
                }
                Assert.False(File.Exists(Path.Combine(dir, "Stamp_001.png")));
                Assert.Equal("", Form1.DefaultName);
                Assert.Equal(new Size(64, 64), Shown(form1));
                Assert.False(form1.helpButton.Visible);
            });
        }

        [Fact]
        public void SaveACopyWhereTheDialogPointsAndStartTheNextThere()
        {
            string target = Exe.NewFolder();
            InCollection(dir => Stamps(dir, 1), (dir, form1, form3) =>
            {
                SaveFileDialog dialog = Ui.Field<SaveFileDialog>(form3, "saveFileDialog");
                Select(form3, "Stamp_001.png");
                // Choose makes the save dialog return the given path, and the save then reports
                // once.
                using (Dialogs dialogs = new Dialogs().Choose(dialog, Path.Combine(target, "copy.png")))
                {
                    Ui.Click(form3, "saveButton");
                    Assert.Single(dialogs.Messages);
                }
                // The copy matches the stamp file byte for byte.
                Assert.Equal(File.ReadAllBytes(Path.Combine(dir, "Stamp_001.png")), File.ReadAllBytes(Path.Combine(target, "copy.png")));

                Select(form3, "Stamp_001.png");
                using (new Dialogs().Choose(dialog, Path.Combine(target, "again.png")))
                {
                    Ui.Click(form3, "saveButton");
                }
                // After a save, the dialog starts in the folder last saved to.
                Assert.Equal(target, dialog.InitialDirectory);
                Assert.True(File.Exists(Path.Combine(target, "again.png")));
            });
        }

        [Fact]
        public void StorageIsRefusedWithoutItsFolder()
        {
            InCollection(dir => Stamps(dir, 1), (dir, form1, form3) =>
            {
                // The handler closes Form4 if it opens; the test expects only the one message that
                // storage holds no stamp.
                using (Dialogs dialogs = new Dialogs().On<Form4>(form4 => form4.Close()))
                {
                    Ui.Click(form3, "ShowStampPicture");
                    Assert.Equal(new[] { "保管庫に書判がありません。" }, dialogs.Messages);
                }
            });
        }

        [Fact]
        public void StorageListsTheStoredStampsAndBringsOneBackToTheFirstFreeSlot()
        {
            InCollection(dir =>
            {
                Stamps(dir, 1);
                // Stamp_004.png (24×14) and Stamp_005.png (25×15) go into a newly created Stamp
                // folder, while Stamp_001.png stays in the collection.
                Stamps(Directory.CreateDirectory(Path.Combine(dir, "Stamp")).FullName, 4, 5);
            }, (dir, form1, form3) =>
            {
                string[] listed = null;
                string[] after = null;
                Size preview = Size.Empty;
                using (Dialogs dialogs = new Dialogs().On<Form4>(form4 =>
                {
                    ListBox list = Ui.Field<ListBox>(form4, "stampListBox");
                    // The list is sorted before comparing, since the test does not fix its order.
                    listed = list.Items.Cast<string>().OrderBy(n => n).ToArray();
                    // Restoring with nothing selected in the list gives the no-selection message,
                    // which is the only message recorded.
                    Ui.Click(form4, "restoreButton");
                    list.SelectedItem = "Stamp_005.png";
                    // Selecting an item shows its image at full size as a preview: 25×15 for
                    // Stamp_005.png.
                    preview = Ui.Field<PictureBox>(form4, "previewPictureBox").Image.Size;
                    Ui.Click(form4, "restoreButton");
                    // The restored name leaves the list.
                    after = list.Items.Cast<string>().ToArray();
                    Ui.Click(form4, "closeButton");
                }))
                {
                    Ui.Click(form3, "ShowStampPicture");
                    Assert.Equal(new[] { "書判が選択されていません。" }, dialogs.Messages);
                }
                Assert.Equal(new[] { "Stamp_004.png", "Stamp_005.png" }, listed);
                Assert.Equal(new Size(25, 15), preview);
                Assert.Equal(new[] { "Stamp_004.png" }, after);
                Assert.True(File.Exists(Path.Combine(dir, "Stamp_005.png")));
                int slot = SlotOf(form3, "Stamp_005.png");
                // The restored stamp takes the lowest-numbered slot that Stamp_001.png does not
                // occupy.
                Assert.Equal(Enumerable.Range(1, 10).First(i => i != SlotOf(form3, "Stamp_001.png")), slot);
                Assert.Equal(new Size(25, 15), Ui.Field<PictureBox>(form3, "Form3StampPicture" + Slot(slot)).Size);
            });
            InCollection(dir => Stamps(Directory.CreateDirectory(Path.Combine(dir, "Stamp")).FullName, 3), (dir, form1, form3) =>
            {
                Assert.False(form1.helpButton.Visible);
                // Called directly while no stamp is beside the exe, restoring makes helpButton
                // visible.
                form3.MakeArchiveStampUsable("Stamp_003.png");
                Assert.True(form1.helpButton.Visible);
            });
        }

        [Fact]
        public void BringingBackIsRefusedWhenAllTenSlotsAreFull()
        {
            InCollection(dir =>
            {
                Stamps(dir, Enumerable.Range(1, 10).ToArray());
                Stamps(Directory.CreateDirectory(Path.Combine(dir, "Stamp")).FullName, 11);
            }, (dir, form1, form3) =>
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    // With all ten slots full, restoring is refused with one message and the file
                    // stays in storage.
                    form3.MakeArchiveStampUsable("Stamp_011.png");
                    Assert.Equal(new[] { "書判枠に空きがありません。" }, dialogs.Messages);
                }
                Assert.True(File.Exists(Path.Combine(dir, "Stamp", "Stamp_011.png")));
            });
        }
    }
}
