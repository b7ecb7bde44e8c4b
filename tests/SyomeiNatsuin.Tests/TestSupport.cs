using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyomeiNatsuin.Tests
{
    /// <summary>
    /// Gives each test a fresh folder that stands where the program's exe lies: the program
    /// takes Application.StartupPath (argv[0]'s folder under Mono) as the place for its stamps
    /// and settings, so argv[0] is pointed into a new temporary folder.
    /// </summary>
    static class Exe
    {
        [DllImport("__Internal")]
        private static extern int mono_runtime_set_main_args(int argc, string[] argv);

        /// <summary>Puts the exe in a new folder, or again in the given one for a next start.</summary>
        public static string Place(string dir = null)
        {
            dir = dir ?? Path.Combine(Path.GetTempPath(), "SyomeiNatsuin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            mono_runtime_set_main_args(1, new[] { Path.Combine(dir, "SyomeiNatsuin.exe") });
            // A new process starts with these values; the tests share one process.
            Form1.Form1Left = 0;
            Form1.Form1Top = 0;
            Form1.StampFileLastNo = 0;
            Form1.DefaultName = null;
            Form1.StampFileName = null;
            return dir;
        }
    }

    /// <summary>Runs a test body on its own STA thread, as the program's Main does.</summary>
    static class Ui
    {
        public static void Run(Action body)
        {
            Exception failure = null;
            Thread thread = new Thread(() =>
            {
                try { body(); }
                catch (Exception ex) { failure = ex; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
        }

        /// <summary>Creates and shows the main window as Program does, which runs its Load.</summary>
        public static Form1 StartMain()
        {
            Form1 form1 = new Form1();
            form1.Show();
            Application.DoEvents();
            return form1;
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>A click on a control, as the user's click raises it.</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        public static void Click(object owner, string controlName)
        {
            object item = owner.GetType().GetField(controlName, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
            if (item is ToolStripItem)
            {
                ((ToolStripItem)item).PerformClick();
                Application.DoEvents();
            }
            else
            {
                Click((Control)item);
            }
        }
    }

    /// <summary>
    /// Answers the modal dialogs that the program opens while it is in scope: each message box
    /// is recorded and answered with the next given result (OK when none is left); a form with a
    /// script is handed to it once it shows.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly Queue<DialogResult> answers;
        private readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> scripts = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        public readonly List<string> Messages = new List<string>();

        public Dialogs(params DialogResult[] answers)
        {
            this.answers = new Queue<DialogResult>(answers);
            timer.Tick += Tick;
            timer.Start();
        }

        public Dialogs On<T>(Action<T> script) where T : Form
        {
            scripts.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => script((T)f)));
            return this;
        }

        /// <summary>Chooses a file in the given file dialog, as typing its path and pressing the button does.</summary>
        public Dialogs Choose(FileDialog dialog, string path)
        {
            scripts.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(
                f => f == Ui.Field<Form>(dialog, "form"),
                f =>
                {
                    Ui.Field<ComboBox>(dialog, "fileNameComboBox").Text = path;
                    Ui.Field<Button>(dialog, "openSaveButton").PerformClick();
                }));
            return this;
        }

        private void Tick(object sender, EventArgs e)
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!form.Visible || seen.Contains(form))
                {
                    continue;
                }
                FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                if (text != null)
                {
                    seen.Add(form);
                    Messages.Add((string)text.GetValue(form));
                    form.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                    continue;
                }
                foreach (var script in scripts.Where(s => s.Key(form)).Take(1))
                {
                    seen.Add(form);
                    Form shown = form;
                    form.BeginInvoke((MethodInvoker)(() => script.Value(shown)));
                }
            }
        }

        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
        }
    }

    /// <summary>Images that the tests make for the program to read.</summary>
    static class Images
    {
        /// <summary>A stamp: red ink on a transparent ground, with one opaque white pixel.</summary>
        public static string Stamp(string path, int width, int height)
        {
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            {
                for (int x = width / 4; x < width * 3 / 4; x++)
                {
                    for (int y = height / 4; y < height * 3 / 4; y++)
                    {
                        bitmap.SetPixel(x, y, Color.FromArgb(255, 200, 0, 0));
                    }
                }
                bitmap.SetPixel(0, 0, Color.White);
                bitmap.Save(path, ImageFormat.Png);
            }
            return path;
        }

        /// <summary>Paper with ink: light paper, dark blue ink in the middle third.</summary>
        public static string Scan(string path, int width, int height, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.FromArgb(250, 245, 235));
                g.FillRectangle(new SolidBrush(Color.FromArgb(20, 30, 120)), width / 3, height / 3, width / 3, height / 3);
                bitmap.Save(path, format);
            }
            return path;
        }

        public static Bitmap Read(string path)
        {
            using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            using (Image image = Image.FromStream(stream))
            {
                return new Bitmap(image);
            }
        }
    }
}
