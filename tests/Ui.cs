/*
 * Test helpers for Form1. NewForm gives each test its own working folder and a shown form. Click
 * and Do run an action while a 20 ms timer answers the dialogs it opens from a shared queue, and
 * Wait pumps messages until the form's five background workers finish. Reflection reaches private
 * fields of the form and of the framework's dialog classes. The rest builds input files and
 * compares images. Tests run one at a time because the queue, timer, Dir and current directory are
 * all static.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Wave_Remaker.Tests
{
    // Drives Form1 as a user does: the form runs in a fresh working folder, dialogs are answered
    // from a queue (a path for file and folder dialogs, a button text for message boxes).
    static class Ui
    {
        /// <summary>
        /// Includes private and static members, so tests can read controls and call handlers the
        /// form does not expose.
        /// </summary>
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
        /// <summary>
        /// Do fills the queue and Answer takes one entry per text field filled or button chosen; it
        /// must be empty once an action returns.
        /// </summary>
        static readonly Queue<string> answers = new Queue<string>();
        /// <summary>
        /// A Windows Forms timer ticks on the UI thread, so it keeps answering while a modal dialog
        /// runs its own message loop inside the click.
        /// </summary>
        static readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// This private field links the framework's internal dialog form to the CommonDialog it
        /// shows; Answer uses its declaring type to recognise file and folder dialogs.
        /// </summary>
        static readonly FieldInfo owner = typeof(CommonDialog).GetNestedType("DialogForm", BindingFlags.NonPublic).GetField("owner", Any);

        public static string Dir;

        public static Form1 NewForm()
        {
            Dir = Path.Combine(Path.GetTempPath(), "wr" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Dir);
            // Relative paths the form uses also land in this folder.
            Environment.CurrentDirectory = Dir;
            answers.Clear();
            Control.CheckForIllegalCrossThreadCalls = true; // a worker that touches a control throws, as on Windows
            Form1 form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object o, string name)
        {
            // GetField returns null for an unknown name, so a misspelt field fails here with a
            // NullReferenceException.
            return (T)o.GetType().GetField(name, Any).GetValue(o);
        }

        public static object Call(object o, string name, params object[] args)
        {
            // Rethrows the handler's own exception rather than the reflection wrapper, so
            // assertions and failure messages see the real type.
            try { return o.GetType().GetMethod(name, Any).Invoke(o, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        // clicks a menu item or button by its field name, answering the dialogs it opens, then waits for the workers
        public static void Click(Form1 form, string name, params string[] dialogAnswers)
        {
            object control = form.GetType().GetField(name, Any).GetValue(form);
            ToolStripItem item = control as ToolStripItem;
            while (item != null && item.OwnerItem != null) item = item.OwnerItem;
            // Every enclosing tab page is selected, so the control sits on the visible tab as it
            // would for a user.
            for (Control c = item != null ? item.Owner : (Control)control; c != null; c = c.Parent)
                if (c is TabPage) ((TabControl)c.Parent).SelectedTab = (TabPage)c;
            Do(form, () => { if (control is Button) ((Button)control).PerformClick(); else ((ToolStripItem)control).PerformClick(); }, dialogAnswers);
        }

        public static void Do(Form1 form, Action action, params string[] dialogAnswers)
        {
            // Answers are queued before the action, because a dialog may open synchronously inside
            // it.
            foreach (string a in dialogAnswers) answers.Enqueue(a);
            // The interval doubles as a flag: it is 20 only after the first call, so Answer is
            // subscribed once.
            if (timer.Interval != 20) { timer.Interval = 20; timer.Tick += Answer; }
            timer.Start();
            action();
            Wait(form);
            timer.Stop();
            // Fails if an answer went unused or if Answer queued its unexpected-dialog note, whose
            // text then shows in the failure.
            Assert.Empty(answers);
        }

        public static void Wait(Form1 form)
        {
            // Looks up backgroundWorker1 to backgroundWorker5 by name and pumps messages while
            // each is busy, so completion handlers and the dialogs they open get processed.
            for (int i = 1; i <= 5; i++)
                while (Get<BackgroundWorker>(form, "backgroundWorker" + i).IsBusy) { Application.DoEvents(); Thread.Sleep(5); }
            Application.DoEvents();
        }

        /// <summary>
        /// Handles at most one dialog per tick; forms of no known kind, such as the main form, are
        /// passed over.
        /// </summary>
        static void Answer(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms)
            {
                // With an empty queue, a modal form is cancelled, a note naming its caption is
                // queued so Do fails, and the timer stops; non-modal forms are left alone.
                if (answers.Count == 0)
                {
                    // an unexpected dialog is shut so that the test fails instead of hanging
                    if (f.Modal) { answers.Enqueue("unexpected dialog: " + f.Text); f.DialogResult = DialogResult.Cancel; timer.Stop(); return; }
                    continue;
                }
                if (owner.DeclaringType.IsInstanceOfType(f))
                {
                    object dialog = owner.GetValue(f);
                    if (dialog is FolderBrowserDialog)
                    {
                        ((FolderBrowserDialog)dialog).SelectedPath = answers.Dequeue();
                        f.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        // Mono's dialog deadlocks when closed while its thumbnail thread waits for the UI thread
                        object view = Private<object>(typeof(FileDialog), dialog, "mwfFileView");
                        object thumbs = Private<object>(view.GetType(), view, "thumbCreator");
                        // The thumbnail creator is marked stopped, and the dialog is closed only
                        // once its lock is free; otherwise the answer stays queued for a later
                        // tick.
                        if (thumbs != null)
                        {
                            thumbs.GetType().GetField("stopped", Any).SetValue(thumbs, true);
                            object busy = Private<object>(thumbs.GetType(), thumbs, "lockobject");
                            if (!Monitor.TryEnter(busy)) return;
                            Monitor.Exit(busy);
                        }
                        // The path is typed into the file name box and the open or save button is
                        // pressed, so the dialog handles it as typed input.
                        Private<Control>(typeof(FileDialog), dialog, "fileNameComboBox").Text = answers.Dequeue();
                        Private<Button>(typeof(FileDialog), dialog, "openSaveButton").PerformClick();
                    }
                    return;
                }
                // Takes one queued answer per TextBox, in control order.
                if (f is LanguageID)
                {
                    foreach (Control c in f.Controls)
                        if (c is TextBox) c.Text = answers.Dequeue();
                    f.DialogResult = DialogResult.OK;
                    return;
                }
                // The answer is compared with each button text minus its & marker. If no button
                // matches, the answer is still spent, and once the queue is empty a later tick
                // cancels the box as unexpected.
                if (f.GetType().Name == "MessageBoxForm")
                {
                    string text = answers.Dequeue();
                    foreach (Control c in f.Controls)
                        if (c.Text.Replace("&", "") == text) ((Button)c).PerformClick();
                    return;
                }
            }
        }

        /// <summary>
        /// The declaring type is passed in because GetField on a derived type does not return
        /// private fields declared on a base class.
        /// </summary>
        static T Private<T>(Type type, object o, string name)
        {
            return (T)type.GetField(name, Any).GetValue(o);
        }

        public static TreeNode Find(TreeView tree, string text)
        {
            return Find(tree.Nodes, text);
        }

        static TreeNode Find(TreeNodeCollection nodes, string text)
        {
            // Searches depth-first in node order and returns the first node with exactly this
            // text, or null.
            foreach (TreeNode n in nodes)
            {
                TreeNode found = n.Text == text ? n : Find(n.Nodes, text);
                if (found != null) return found;
            }
            return null;
        }

        public static void ClickNode(Form1 form, string tree, TreeNode node)
        {
            // Calls the handler directly with a null sender and a left click at 0,0; no dialogs
            // are answered and workers are not waited for.
            Call(form, tree + "_NodeMouseClick", null, new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 1, 0, 0));
        }

        public static void Drop(Form1 form, string handler, object data)
        {
            // A TreeNode is passed as it is, and a string is wrapped in a one-element path array
            // as a file drop carries it.
            DataObject o = data is TreeNode ? new DataObject(DataFormats.FileDrop, data) : new DataObject(DataFormats.FileDrop, new string[] { (string)data });
            // Runs through Do with no answers, so any dialog the drop opens fails the test.
            Do(form, () => Call(form, handler, null, new DragEventArgs(o, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy)));
        }

        //===================== test files =====================

        public static byte[] Trailer(string model, string extension)
        {
            byte[] t = new byte[1024];
            Encoding.ASCII.GetBytes(model).CopyTo(t, 12);
            Encoding.ASCII.GetBytes(extension).CopyTo(t, 44);
            return t;
        }

        // a plain file table of names and contents (text or bytes); a name ending in "/" is a folder
        public static byte[] Table(params object[] namesAndData)
        {
            // BinaryWriter writes little-endian: an int 0, the pair count, then for each entry a
            // ushort name length, the UTF-8 name, an int data length and the data. For example,
            // ("a.txt", "hi") takes 4 + 4 + 2 + 5 + 4 + 2 = 21 bytes. Arguments must come in
            // pairs, or namesAndData[i + 1] throws.
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            bw.Write(0);
            bw.Write(namesAndData.Length / 2);
            for (int i = 0; i < namesAndData.Length; i += 2)
            {
                byte[] name = Encoding.UTF8.GetBytes((string)namesAndData[i]);
                byte[] data = namesAndData[i + 1] as byte[] ?? Encoding.UTF8.GetBytes((string)namesAndData[i + 1]);
                bw.Write((ushort)name.Length); bw.Write(name); bw.Write(data.Length); bw.Write(data);
            }
            return ms.ToArray();
        }

        // dumps an .org holding these files into the firmware tree, as Dump file does
        public static TreeView Dump(Form1 form, params object[] namesAndData)
        {
            // The .org is written into Dir and its path answers the open dialog; the filled tree
            // is treeView6.
            Click(form, "dumpFileToolStripMenuItem", Write("fw.org", Table(namesAndData)));
            return Get<TreeView>(form, "treeView6");
        }

        public static Bitmap Pattern(int width, int height)
        {
            Bitmap b = new Bitmap(width, height);
            for (int x = 0; x < width; x++)
                for (int y = 0; y < height; y++) b.SetPixel(x, y, Color.FromArgb(255, x * 40, y * 60, 100 + x));
            return b;
        }

        public static byte[] Png(Bitmap b)
        {
            MemoryStream ms = new MemoryStream();
            b.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            return ms.ToArray();
        }

        public static void SamePixels(Image expected, Image actual)
        {
            // Both images are copied into Bitmaps so any Image can be compared; sizes must match,
            // then the ARGB value of each pixel.
            Bitmap e = new Bitmap(expected), a = new Bitmap(actual);
            Assert.Equal(e.Size, a.Size);
            for (int x = 0; x < e.Width; x++)
                for (int y = 0; y < e.Height; y++) Assert.Equal(e.GetPixel(x, y).ToArgb(), a.GetPixel(x, y).ToArgb());
        }

        public static byte[] Concat(params byte[][] parts)
        {
            MemoryStream ms = new MemoryStream();
            foreach (byte[] p in parts) ms.Write(p, 0, p.Length);
            return ms.ToArray();
        }

        public static byte[] Compress(byte[] payload)
        {
            MemoryStream ms = new MemoryStream();
            // A four-byte length prefix in machine byte order comes first, then raw deflate data;
            // on little-endian machines 3004 bytes gives BC 0B 00 00.
            ms.Write(BitConverter.GetBytes(payload.Length), 0, 4);
            // leaveOpen is true, and ToArray comes after the using block because disposing the
            // DeflateStream writes its final block.
            using (var ds = new System.IO.Compression.DeflateStream(ms, System.IO.Compression.CompressionMode.Compress, true))
                ds.Write(payload, 0, payload.Length);
            return ms.ToArray();
        }

        public static string Write(string name, byte[] data)
        {
            // Writes under Dir, so NewForm must run first; the full path is returned for use as a
            // dialog answer.
            string path = Path.Combine(Dir, name);
            File.WriteAllBytes(path, data);
            return path;
        }
    }
}
