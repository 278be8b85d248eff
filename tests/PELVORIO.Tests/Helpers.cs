using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PELVORIO.Tests
{
    /// <summary>
    /// Each test works in a new folder of its own, as if the program started there for the first time.
    /// </summary>
    static class Data
    {
        public static string Folder;

        public static PELVORIO.Entity.System Fresh()
        {
            Folder = Path.Combine(Path.GetTempPath(), "pelvorio-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Folder);
            Directory.SetCurrentDirectory(Folder);
            return Restart();
        }

        /// <summary>Forgets what the running program holds, as closing and starting it again does.</summary>
        public static PELVORIO.Entity.System Restart()
        {
            Reset(typeof(PELVORIO.Entity.System), "objectInstance");
            Reset(typeof(PELVORIO.Entity.SystemConfig), "instance");
            return PELVORIO.Entity.System.Instance();
        }

        static void Reset(Type type, string field)
        {
            type.GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }

        /// <summary>A new system with the subject Handwriting, its category November and the student Pupil One.</summary>
        public static PELVORIO.Entity.System Tree()
        {
            var sys = Fresh();
            sys.AddFolder("System/Category", new PELVORIO.Entity.Folder("Handwriting"));
            sys.AddCategory("System/Category/Handwriting", new PELVORIO.Entity.Category("November"));
            sys.AddStudent("System/Student", new PELVORIO.Entity.Student("Pupil One"));
            return sys;
        }

        /// <summary>A new picture filed under November and Pupil One.</summary>
        public static PELVORIO.Entity.Item Picture(string name)
        {
            var sys = PELVORIO.Entity.System.Instance();
            PELVORIO.Entity.Item item = new PELVORIO.Entity.Item(name, Jpeg(name, 40, 30));
            sys.GetCategory("System/Category/Handwriting/November").Add(item);
            sys.GetStudent("System/Student/Pupil One").Add(item);
            return item;
        }

        public static PELVORIO.Boundary.MainWindow Window()
        {
            PELVORIO.Boundary.MainWindow window = new PELVORIO.Boundary.MainWindow();
            window.Show();
            return window;
        }

        public static string Jpeg(string name, int width, int height)
        {
            string file = Path.Combine(Folder, name + ".jpg");
            using (Bitmap bitmap = new Bitmap(width, height))
                bitmap.Save(file, ImageFormat.Jpeg);
            return file;
        }
    }

    /// <summary>
    /// Answers the modal dialogs that an action opens, one after another, as a user would.
    /// </summary>
    static class Dialogs
    {
        /// <summary>
        /// Runs the action; each dialog it opens is handed to the next answer, or closed when none is
        /// left. Returns the type and title of each dialog, in the order they opened.
        /// </summary>
        public static List<string> Answer(Action action, params Action<Form>[] answers)
        {
            List<string> seen = new List<string>();
            List<Form> handled = new List<Form>();
            Timer timer = new Timer { Interval = 150 };
            timer.Tick += delegate
            {
                Form dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible && !handled.Contains(f));
                if (dialog == null)
                    return;
                handled.Add(dialog);
                seen.Add(dialog.GetType().Name + ": " + dialog.Text);
                // Answered after this tick returns, since a dialog the answer opens needs the timer again.
                Action<Form> answer = seen.Count <= answers.Length ? answers[seen.Count - 1] : Close;
                dialog.BeginInvoke(answer, dialog);
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return seen;
        }

        public static readonly Action<Form> Close = form => form.DialogResult = DialogResult.Cancel;

        public static Action<Form> Type(string text)
        {
            return form =>
            {
                ((PELVORIO.Boundary.InputForm)form).inputTextBox.Text = text;
                form.DialogResult = DialogResult.OK;
            };
        }

        /// <summary>Picks the node of a TreeForm at the given path below its top node, and confirms it.</summary>
        public static Action<Form> Pick(string path)
        {
            return form =>
            {
                TreeView tree = ((PELVORIO.Boundary.TreeForm)form).treeView1;
                tree.SelectedNode = Find(tree.Nodes[0], path);
                form.DialogResult = DialogResult.OK;
            };
        }

        /// <summary>Picks the node of a TreeForm and presses its Create New button.</summary>
        public static Action<Form> CreateNew(string path)
        {
            return form =>
            {
                TreeView tree = ((PELVORIO.Boundary.TreeForm)form).treeView1;
                tree.SelectedNode = Find(tree.Nodes[0], path);
                Button(form, "Create New...").PerformClick();
                // A form that made a folder or a student stays open under Mono; the user then cancels it.
                if (form.Visible && form.DialogResult != DialogResult.OK)
                    form.DialogResult = DialogResult.Cancel;
            };
        }

        public static Button Button(Control parent, string text)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is Button && control.Text == text)
                    return (Button)control;
                Button inside = Button(control, text);
                if (inside != null)
                    return inside;
            }
            return null;
        }

        /// <summary>Chooses a command of the main window's menu and answers the dialogs it opens.</summary>
        public static List<string> Command(PELVORIO.Boundary.MainWindow window, string text, params Action<Form>[] answers)
        {
            ToolStripMenuItem item = window.menuStrip1.Items.Cast<ToolStripMenuItem>()
                .SelectMany(menu => menu.DropDownItems.Cast<ToolStripItem>()).OfType<ToolStripMenuItem>().First(i => i.Text == text);
            return Answer(() => item.PerformClick(), answers);
        }

        public static TreeNode Find(TreeNode top, string path)
        {
            TreeNode node = top;
            foreach (string name in path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                node = node.Nodes.Cast<TreeNode>().First(n => n.Text == name);
            return node;
        }
    }
}
