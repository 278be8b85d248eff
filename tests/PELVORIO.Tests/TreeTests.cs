/*
 * Drives the New Category, New Student and Rename commands from the main window and checks both
 * the system and the tree shown. Create New at the top of the category tree makes a subject
 * folder, and Create New on that folder makes a category. Refused names are expected to bring a
 * message box, after which the tree and the system stay unchanged.
 */
using System.Linq;
using PELVORIO.Boundary;
using PELVORIO.Entity;
using Xunit;

namespace PELVORIO.Tests
{
    public class TreeTests
    {
        static void Select(MainWindow window, string path)
        {
            window.treeView1.SelectedNode = Dialogs.Find(window.treeView1.Nodes[0], path);
        }

        [Fact]
        public void NewCategoryMakesASubjectOnTheCategoryFolderAndACategoryInsideIt()
        {
            var sys = Data.Fresh();
            using (MainWindow window = Data.Window())
            {
                // An empty path selects the top node of the dialog's tree, so Handwriting becomes
                // a folder there; the second call then creates November inside it.
                Dialogs.Command(window, "New &Category...", Dialogs.CreateNew(""), Dialogs.Type("Handwriting"));
                Dialogs.Command(window, "New &Category...", Dialogs.CreateNew("Handwriting"), Dialogs.Type("November"));

                Assert.True(sys.isFolder("System/Category/Handwriting"));
                Assert.Equal("November", sys.GetCategory("System/Category/Handwriting/November").GetName());
                Assert.NotNull(Dialogs.Find(window.treeView1.Nodes[0], "Category/Handwriting/November"));
            }
        }

        [Fact]
        public void NewStudentMakesAStudent()
        {
            var sys = Data.Fresh();
            using (MainWindow window = Data.Window())
            {
                Dialogs.Command(window, "New &Student...", Dialogs.CreateNew(""), Dialogs.Type("Pupil One"));

                Assert.Equal("Pupil One", sys.GetStudent("System/Student/Pupil One").GetName());
                Assert.NotNull(Dialogs.Find(window.treeView1.Nodes[0], "Student/Pupil One"));
            }
        }

        [Theory]
        [InlineData("")]
        [InlineData("Ann-Marie")]
        [InlineData("Pupil One")]
        public void AnEmptyRefusedOrDuplicateStudentNameGetsAMessageAndTheFormAsksAgain(string name)
        {
            var sys = Data.Fresh();
            sys.AddStudent("System/Student", new Student("Pupil One"));
            using (MainWindow window = Data.Window())
            {
                // The dialogs come in this order: the tree, the name box, the message, then the
                // name box again, which the default answer closes.
                var seen = Dialogs.Command(window, "New &Student...", Dialogs.CreateNew(""), Dialogs.Type(name));

                Assert.StartsWith("MessageBoxForm", seen[2]);
                Assert.Equal("InputForm: Create New", seen[3]);
                // Nodes[1] under the top node is the Student branch, which should still hold only
                // Pupil One.
                Assert.Single(window.treeView1.Nodes[0].Nodes[1].Nodes);
            }
        }

        [Fact]
        public void RenamingAFolderKeepsItsCategoriesAndRenamingACategoryOrStudentShowsTheNewName()
        {
            var sys = Data.Tree();
            using (MainWindow window = Data.Window())
            {
                Select(window, "Category/Handwriting");
                // Renaming the folder should open only the name box, so skipping it leaves no
                // further dialogs. November is then found under the new folder name.
                Assert.Empty(Dialogs.Command(window, "&Rename...", Dialogs.Type("Writing")).Skip(1));
                Select(window, "Category/Writing/November");
                Dialogs.Command(window, "&Rename...", Dialogs.Type("Nov"));
                Select(window, "Student/Pupil One");
                Dialogs.Command(window, "&Rename...", Dialogs.Type("Pupil Two"));

                Assert.Equal("Nov", sys.GetCategory("System/Category/Writing/Nov").GetName());
                Assert.Null(sys.GetCategory("System/Category/Handwriting/November"));
                Assert.Equal("Pupil Two", sys.GetStudent("System/Student/Pupil Two").GetName());
                Assert.NotNull(Dialogs.Find(window.treeView1.Nodes[0], "Category/Writing/Nov"));
                Assert.NotNull(Dialogs.Find(window.treeView1.Nodes[0], "Student/Pupil Two"));
            }
        }

        [Theory]
        [InlineData("Category/Handwriting", "Drawings")]
        [InlineData("Category/Handwriting", "Hand;writing")]
        [InlineData("Category/Handwriting", "")]
        [InlineData("Student/Pupil One", "Pupil Two")]
        [InlineData("Student/Pupil One", "Ann-Marie")]
        public void ARefusedNewNameGetsAMessageAndTheTreeStaysAsItWas(string path, string newName)
        {
            // Drawings and Pupil Two are added so that renaming to either one clashes with an
            // existing name.
            var sys = Data.Tree();
            sys.AddFolder("System/Category", new Folder("Drawings"));
            sys.AddStudent("System/Student", new Student("Pupil Two"));
            using (MainWindow window = Data.Window())
            {
                Select(window, path);
                var seen = Dialogs.Command(window, "&Rename...", Dialogs.Type(newName));

                // The name box is the first dialog, so the message must be the second.
                Assert.StartsWith("MessageBoxForm", seen[1]);
                Assert.NotNull(Dialogs.Find(window.treeView1.Nodes[0], path));
                Assert.NotNull(sys.GetCategory("System/Category/Handwriting/November"));
                Assert.NotNull(sys.GetStudent("System/Student/Pupil One"));
            }
        }
    }
}
