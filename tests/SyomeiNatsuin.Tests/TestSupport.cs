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

        private static string root;

        /// <summary>A new folder under one that is emptied at the first call of a run.</summary>
        public static string NewFolder()
        {
            if (root == null)
            {
                root = Path.Combine(Path.GetTempPath(), "SyomeiNatsuin-tests");
                if (Directory.Exists(root))
                {
                    Directory.Delete(root, true);
                }
            }
            return Directory.CreateDirectory(Path.Combine(root, Guid.NewGuid().ToString("N"))).FullName;
        }

        /// <summary>Puts the exe in a new folder, or again in the given one for a next start.</summary>
        public static string Place(string dir = null)
        {
            dir = dir ?? NewFolder();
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
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    return (T)field.GetValue(owner);
                }
            }
        }

        public static object Call(object owner, string name, params object[] args)
        {
            for (Type type = owner.GetType(); ; type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (method != null)
                {
                    return method.Invoke(owner, args);
                }
            }
        }

        /// <summary>A click on a control, as the user's click raises it.</summary>
        public static void Click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        /// <summary>A key press on a control, posted as the display driver posts one.</summary>
        public static void Key(Control control, Keys key)
        {
            Type xplat = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI");
            Type msg = typeof(Control).Assembly.GetType("System.Windows.Forms.Msg");
            xplat.GetMethod("PostMessage", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public, null,
                new[] { typeof(IntPtr), msg, typeof(IntPtr), typeof(IntPtr) }, null)
                .Invoke(null, new object[] { control.Handle, Enum.ToObject(msg, 0x100), (IntPtr)(int)key, IntPtr.Zero });
            Application.DoEvents();
        }

        /// <summary>A press, move and release of the left button, with the cursor moved for real.</summary>
        public static void Drag(Control control, Point from, Size by)
        {
            Point to = from + by;
            Cursor.Position = control.PointToScreen(from);
            Call(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            Cursor.Position = control.PointToScreen(to);
            Call(control, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            Call(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            Application.DoEvents();
        }

        public static void Click(object owner, string controlName)
        {
            object item = Field<object>(owner, controlName);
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
        private readonly Dictionary<Form, int> open = new Dictionary<Form, int>();
        private readonly Queue<DialogResult> answers;
        private readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> scripts = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        public readonly List<string> Messages = new List<string>();
        private Exception failure;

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
            // Mono's file dialog falls back to the desktop folder and refuses any typed path
            // while that folder does not exist, as on a machine with no desktop.
            Directory.CreateDirectory(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory));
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
                if (!form.Visible || !form.Modal)
                {
                    continue;
                }
                int ticks;
                open.TryGetValue(form, out ticks);
                open[form] = ++ticks;
                if (ticks == 1)
                {
                    Answer(form);
                }
                else if (ticks == 100)
                {
                    // Five seconds on: nothing answered it, so the test fails instead of hanging.
                    failure = failure ?? new Exception("A dialog was left open: " + form.GetType().Name + " " + form.Text);
                    form.DialogResult = DialogResult.Cancel;
                }
            }
        }

        private void Answer(Form form)
        {
            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
            if (text != null)
            {
                Messages.Add((string)text.GetValue(form));
                form.DialogResult = answers.Count > 0 ? answers.Dequeue() : DialogResult.OK;
                return;
            }
            foreach (var script in scripts.Where(s => s.Key(form)).Take(1))
            {
                form.BeginInvoke((MethodInvoker)(() =>
                {
                    try { script.Value(form); }
                    catch (Exception ex) { failure = failure ?? ex; form.DialogResult = DialogResult.Cancel; }
                }));
            }
        }

        /// <summary>Stops answering, and fails when a script failed.</summary>
        public void Dispose()
        {
            timer.Stop();
            timer.Dispose();
            if (failure != null)
            {
                throw new Exception(failure.Message, failure);
            }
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

        public static readonly Color Paper = Color.FromArgb(250, 245, 235);
        public static readonly Color Ink = Color.FromArgb(20, 30, 120);

        /// <summary>A scan: light paper with a block of dark ink in its upper left part.</summary>
        public static string Scan(string path, int width, int height, ImageFormat format)
        {
            using (Bitmap bitmap = new Bitmap(width, height, PixelFormat.Format32bppArgb))
            using (Graphics g = Graphics.FromImage(bitmap))
            using (Brush ink = new SolidBrush(Ink))
            {
                g.Clear(Paper);
                g.FillRectangle(ink, width / 6, height / 6, width / 3, height / 3);
                bitmap.Save(path, format);
            }
            return path;
        }

        /// <summary>Writes an EXIF block with the given orientation into a JPEG file.</summary>
        public static void AddExifOrientation(string path, ushort orientation)
        {
            byte[] jpeg = File.ReadAllBytes(path);
            byte[] exif =
            {
                0xFF, 0xE1, 0x00, 0x20, (byte)'E', (byte)'x', (byte)'i', (byte)'f', 0, 0,
                (byte)'I', (byte)'I', 0x2A, 0, 8, 0, 0, 0,
                1, 0, 0x12, 0x01, 3, 0, 1, 0, 0, 0, (byte)orientation, 0, 0, 0,
                0, 0, 0, 0,
            };
            File.WriteAllBytes(path, jpeg.Take(2).Concat(exif).Concat(jpeg.Skip(2)).ToArray());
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
