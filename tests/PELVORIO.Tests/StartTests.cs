/*
 * Runs the login the way the program's entry does and checks what follows. The right user and
 * password open the main window and leave a saved system, while a wrong pair brings a message and
 * the login again. The other tests check that the tree, the pictures and the picture numbering
 * survive a restart, and that picking in the tree fills the picture list and its details.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PELVORIO.Boundary;
using PELVORIO.Entity;
using Xunit;

namespace PELVORIO.Tests
{
    public class StartTests
    {
        /// <summary>Starts the login as SubMain.Main does, and answers its dialogs.</summary>
        static List<string> Login(params Action<Form>[] answers)
        {
            // The main window is expected to open from the login's closing handler, so one is put
            // in SubMain.mainForm first.
            SubMain.mainForm = new MainWindow();
            InputForm login = new InputForm("login");
            login.FormClosing += SubMain.validateLogin;
            return Dialogs.Answer(() => login.ShowDialog(), answers);
        }

        static Action<Form> Pair(string user, string password)
        {
            return form =>
            {
                ((InputForm)form).inputTextBox.Text = user;
                ((InputForm)form).passwordBox.Text = password;
                form.DialogResult = DialogResult.OK;
            };
        }

        [Fact]
        public void TheRightPairOpensTheMainWindowAndClosingItSavesTheSystem()
        {
            Data.Fresh();
            var seen = Login(Pair("Teacher", "password"));

            // The main window opens modally after the login and is closed by the default answer.
            // Closing it is expected to save the system file.
            Assert.Equal(new[] { "InputForm: Login to PELVORIO", "MainWindow: PELVORIO" }, seen);
            Assert.True(File.Exists(Path.Combine(Data.Folder, "Data", "Serializable", "System")));
        }

        [Fact]
        public void AWrongPairSaysSoAndAsksAgainUntilCancelEndsWithoutTheMainWindow()
        {
            Data.Fresh();
            // The dialogs come in this order: login, message, login, a message for the lowercase
            // user name, then the login again, which the default answer cancels.
            var seen = Login(Pair("Teacher", "wrong"), Dialogs.Close, Pair("teacher", "password"));

            Assert.Equal(5, seen.Count);
            Assert.StartsWith("MessageBoxForm", seen[1]);
            Assert.Equal("InputForm: Login to PELVORIO", seen[2]);
            Assert.Equal("InputForm: Login to PELVORIO", seen[4]);
        }

        [Fact]
        public void TheTreeAndPicturesAreThereAgainAfterARestartAndNumberingGoesOn()
        {
            var sys = Data.Tree();
            Data.Picture("first");
            sys.SaveSystem();

            sys = Data.Restart();
            Assert.Equal("1", sys.GetCategory("System/Category/Handwriting/November").GetItems().Single().GetName());
            Assert.Equal("1", sys.GetStudent("System/Student/Pupil One").GetItems().Single().GetName());
            // Numbering is expected to carry on from the saved system: the next new item is 2 and
            // is copied as 2.jpg, and the one after it is 3.
            Assert.Equal("2", new Item("second", Data.Jpeg("second", 30, 40)).GetName());
            Assert.True(File.Exists(Path.Combine(Data.Folder, "Data", "Images", "2.jpg")));
            Assert.Equal("3", new Item("third", (object)Data.Jpeg("third", 30, 40)).GetName());
            Assert.True(SystemConfig.Instance().IsStorageStructure(Data.Folder));
        }

        [Fact]
        public void PickingACategoryListsItsPicturesAndPickingOneShowsIt()
        {
            Data.Tree();
            Data.Picture("first").SetPermanentComment("neat");

            MainWindow window = Data.Window();
            window.treeView1.SelectedNode = Dialogs.Find(window.treeView1.Nodes[0], "Category/Handwriting/November");
            Assert.Equal(new object[] { "1" }, window.itemList.Items.Cast<object>());
            window.itemList.SelectedIndex = 0;

            Assert.Contains("Student: Pupil One", window.infoLabel.Text);
            Assert.Contains("Category: November", window.infoLabel.Text);
            Assert.Equal("neat", window.commentBox.Text);
            Assert.NotNull(window.pictureBox1.Image);

            // Selecting the folder above the category is expected to empty the list.
            window.treeView1.SelectedNode = Dialogs.Find(window.treeView1.Nodes[0], "Category/Handwriting");
            Assert.Empty(window.itemList.Items);
            window.Dispose();
        }
    }
}
