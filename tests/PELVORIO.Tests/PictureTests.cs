/*
 * Exercises adding a picture through the main window. AddPicture opens a tree dialog for the
 * category and then one for the student, and the answers decide whether the picture is copied into
 * Data/Images and filed under both. Other tests check that a typed comment survives a save and
 * restart, and that a picture whose file was deleted is dropped when it is selected.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PELVORIO.Boundary;
using PELVORIO.Entity;
using Xunit;

namespace PELVORIO.Tests
{
    public class PictureTests
    {
        [Fact]
        public void AddPictureCopiesTheFileAsTheNextNumberAndFilesItUnderTheCategoryAndStudent()
        {
            var sys = Data.Tree();
            using (MainWindow window = Data.Window())
            {
                // Answers go to the dialogs in the order they open: the category tree first, then
                // the student tree. The first picture added to a fresh system is expected to be
                // copied as 1.jpg.
                var seen = Dialogs.Answer(() => window.AddPicture(Data.Jpeg("wide", 40, 30)),
                    Dialogs.Pick("Handwriting/November"), Dialogs.Pick("Pupil One"));

                Assert.Equal(new[] { "TreeForm: Select", "TreeForm: Select" }, seen);
                Item item = sys.GetCategory("System/Category/Handwriting/November").GetItems().Single();
                Assert.Same(item, sys.GetStudent("System/Student/Pupil One").GetItems().Single());
                Assert.True(File.Exists(Path.Combine(Data.Folder, "Data", "Images", "1.jpg")));
                Assert.Same(item, window.SelectedItem());
                Assert.Contains("Student: Pupil One", window.infoLabel.Text);
            }
        }

        [Fact]
        public void ACategoryAndAStudentMadeWithCreateNewTakeThePicture()
        {
            var sys = Data.Tree();
            using (MainWindow window = Data.Window())
            {
                // The answers, in order, are: Create New under Handwriting in the category tree,
                // December in the name box, Create New at the top of the student tree, Pupil Two
                // in the name box, and then picking Pupil Two in the next tree dialog.
                Dialogs.Answer(() => window.AddPicture(Data.Jpeg("tall", 30, 40)),
                    Dialogs.CreateNew("Handwriting"), Dialogs.Type("December"),
                    Dialogs.CreateNew(""), Dialogs.Type("Pupil Two"), Dialogs.Pick("Pupil Two"));

                Assert.Single(sys.GetCategory("System/Category/Handwriting/December").GetItems());
                Assert.Single(sys.GetStudent("System/Student/Pupil Two").GetItems());
            }
        }

        [Theory]
        [InlineData(false, null)]
        [InlineData(true, null)]
        [InlineData(true, "")]
        public void CancelOrAFolderAtEitherStepAddsNothingAndCopiesNoFile(bool pickCategory, string student)
        {
            var sys = Data.Tree();
            using (MainWindow window = Data.Window())
            {
                // Picking Handwriting gives a folder, not a category. An empty student path
                // selects the top node of the student tree, and a null student cancels the second
                // dialog. Each case is expected to leave both lists and the image folder empty.
                var category = pickCategory ? Dialogs.Pick("Handwriting/November") : Dialogs.Pick("Handwriting");
                var studentAnswer = student == null ? Dialogs.Close : Dialogs.Pick(student);
                Dialogs.Answer(() => window.AddPicture(Data.Jpeg("wide", 40, 30)), category, studentAnswer);

                Assert.Empty(sys.GetCategory("System/Category/Handwriting/November").GetItems());
                Assert.Empty(sys.GetStudent("System/Student/Pupil One").GetItems());
                Assert.Empty(Directory.GetFiles(Path.Combine(Data.Folder, "Data", "Images")));
            }
        }

        [Fact]
        public void ATypedCommentIsKeptWithTheSystem()
        {
            var sys = Data.Tree();
            using (MainWindow window = Data.Window())
            {
                Dialogs.Answer(() => window.AddPicture(Data.Jpeg("wide", 40, 30)),
                    Dialogs.Pick("Handwriting/November"), Dialogs.Pick("Pupil One"));
                // The comment is typed while the window is open, and saving comes after the using
                // block disposes the window. Restart then drops the in-memory system, so the
                // comment has to come back from what was saved.
                window.commentBox.Text = "Neat letters";
            }
            sys.SaveSystem();

            sys = Data.Restart();
            Assert.Equal("Neat letters", sys.GetStudent("System/Student/Pupil One").GetItems().Single().GetPermanentComment());
        }

        [Fact]
        public void APictureWhoseFileIsGoneGetsAMessageAndIsDroppedFromItsStudent()
        {
            var sys = Data.Tree();
            using (MainWindow window = Data.Window())
            {
                Dialogs.Answer(() => window.AddPicture(Data.Jpeg("wide", 40, 30)),
                    Dialogs.Pick("Handwriting/November"), Dialogs.Pick("Pupil One"));
                File.Delete(Path.Combine(Data.Folder, "Data", "Images", "1.jpg"));
                window.treeView1.SelectedNode = Dialogs.Find(window.treeView1.Nodes[0], "Student/Pupil One");

                // Selecting the item whose file is gone opens a message box, which the default
                // answer closes.
                var seen = Dialogs.Answer(() => window.itemList.SelectedIndex = 0);

                Assert.StartsWith("MessageBoxForm", seen.Single());
                Assert.Empty(sys.GetStudent("System/Student/Pupil One").GetItems());
                Assert.Empty(window.itemList.Items);
            }
        }
    }
}
