/*
 * Covers building a portfolio from the selected student's pictures, reordering and removing
 * entries, saving it under a name and opening it again after a restart. Each test starts from
 * StudentWithThreePictures and drives the menu commands through Dialogs.Command, answering the
 * name box or tree dialog that each command opens. The number and kind of dialogs seen show
 * whether a message was raised.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PELVORIO.Boundary;
using PELVORIO.Entity;
using Xunit;

namespace PELVORIO.Tests
{
    public class PortfolioTests
    {
        /// <summary>A student with three pictures, and a window with that student selected.</summary>
        static MainWindow StudentWithThreePictures()
        {
            Data.Tree();
            foreach (string name in new[] { "a", "b", "c" })
                Data.Picture(name);
            MainWindow window = Data.Window();
            window.treeView1.SelectedNode = Dialogs.Find(window.treeView1.Nodes[0], "Student/Pupil One");
            return window;
        }

        /// <summary>
        /// The list shows item names as strings, so the cast holds; here the names are the picture
        /// numbers.
        /// </summary>
        static string[] Listed(MainWindow window)
        {
            return window.portfolioList.Items.Cast<string>().ToArray();
        }

        [Fact]
        public void APortfolioIsBuiltOrderedSavedAndOpenedAgainAfterARestart()
        {
            using (MainWindow window = StudentWithThreePictures())
            {
                Dialogs.Command(window, "&New");
                Assert.Equal(new[] { "1", "2", "3" }, Listed(window));
                // Moving index 0 down twice takes 1, 2, 3 to 2, 1, 3 and then to 2, 3, 1. Removing
                // the first entry then leaves 3, 1, both on screen and in the portfolio itself.
                window.portfolioList.SelectedIndex = 0;
                Dialogs.Command(window, "Move &Down");
                Dialogs.Command(window, "Move &Down");
                window.portfolioList.SelectedIndex = 0;
                Dialogs.Command(window, "&Remove Picture");
                Assert.Equal(new[] { "3", "1" }, Listed(window));
                Assert.Equal(new[] { "3", "1" }, window.portfolio.GetIndexItems().Cast<Item>().Select(i => i.GetName()));

                var seen = Dialogs.Command(window, "&Save...", Dialogs.Type("Term 1"));
                Assert.Single(seen);
                Assert.True(File.Exists(Path.Combine(Data.Folder, "Data", "Portfolios", "Term 1")));
                window.Close();
            }

            // SubMain saves the system when the main window closes.
            PELVORIO.Entity.System.Instance().SaveSystem();
            // Restart drops the in-memory system, so the portfolio has to come back from what was
            // saved.
            Data.Restart();
            using (MainWindow window = Data.Window())
            {
                Dialogs.Command(window, "&Open...", Dialogs.Pick("Term 1"));
                Assert.Equal(new[] { "3", "1" }, Listed(window));

                // Saving again under the same name is expected to raise no message, and the name
                // stays listed only once.
                Assert.Single(Dialogs.Command(window, "&Save...", Dialogs.Type("Term 1")));
                Assert.Equal(new[] { "Term 1" }, PELVORIO.Entity.System.Instance().GetPortfolioNames().Cast<string>());
            }
        }

        [Fact]
        public void AnEmptyOrTakenNameAndAPictureAddedTwiceGetTheirMessages()
        {
            using (MainWindow window = StudentWithThreePictures())
            {
                Dialogs.Command(window, "&New");
                Dialogs.Command(window, "&Save...", Dialogs.Type("Term 1"));
                Dialogs.Command(window, "&New");
                Dialogs.Command(window, "&Save...", Dialogs.Type("Term 2"));

                // The first dialog is the name box, so a message as the second dialog means the
                // name was refused. The lowercase term 1 is expected to be refused as taken, so
                // names are matched without regard to case.
                var seen = Dialogs.Command(window, "&Save...", Dialogs.Type(""));
                Assert.StartsWith("MessageBoxForm", seen[1]);
                seen = Dialogs.Command(window, "&Save...", Dialogs.Type("term 1"));
                Assert.StartsWith("MessageBoxForm", seen[1]);
                Assert.Equal(2, Directory.GetFiles(Path.Combine(Data.Folder, "Data", "Portfolios")).Length);
                // A refused name leaves the portfolio listed under its old one.
                Assert.Equal(new[] { "Term 1", "Term 2" }, PELVORIO.Entity.System.Instance().GetPortfolioNames().Cast<string>().OrderBy(n => n));

                // The portfolio already holds all three pictures, so adding the first one again
                // should bring a message and leave the count at three.
                window.itemList.SelectedIndex = 0;
                seen = Dialogs.Command(window, "&Add Picture");
                Assert.StartsWith("MessageBoxForm", seen.Single());
                Assert.Equal(3, window.portfolioList.Items.Count);
            }
        }

        [Fact]
        public void APortfolioOfACategoryFindsItsPicturesWhateverTheCaseOfTheirNames()
        {
            var sys = Data.Tree();
            Data.Picture("a");
            // A picture already in Data/Images keeps the name it is given.
            Item named = new Item("Best", (object)Path.Combine(Data.Folder, "Data", "Images", "1.jpg"));
            sys.GetCategory("System/Category/Handwriting/November").Add(named);

            // The portfolio is built from the category, which now holds both pictures. Adding Best
            // again is therefore expected to throw, and removing it leaves one picture.
            Portfolio portfolio = new Portfolio(sys.GetCategory("System/Category/Handwriting/November"));
            Assert.Throws<DuplicatedNameException>(() => portfolio.Add(named));
            portfolio.Remove(named);
            Assert.Single(portfolio.GetIndexItems());
        }

        [Theory]
        [InlineData(DialogResult.Yes, 0, true)]
        [InlineData(DialogResult.No, 0, false)]
        [InlineData(DialogResult.Cancel, 3, false)]
        public void NewWithUnsavedChangesAsksFirst(DialogResult answer, int picturesAfter, bool saved)
        {
            using (MainWindow window = StudentWithThreePictures())
            {
                Dialogs.Command(window, "&New");
                // The top node has no pictures of its own, so a portfolio made after Yes or No is
                // expected to be empty, while Cancel keeps the three-picture one.
                window.treeView1.SelectedNode = window.treeView1.Nodes[0];

                // The first answer goes to the Yes/No/Cancel box. The name answer is used only
                // when Yes opens the save dialog.
                var seen = Dialogs.Command(window, "&New", form => form.DialogResult = answer, Dialogs.Type("Term 1"));

                Assert.StartsWith("YesNoCancelBox", seen[0]);
                Assert.Equal(picturesAfter, window.portfolioList.Items.Count);
                Assert.Equal(saved, File.Exists(Path.Combine(Data.Folder, "Data", "Portfolios", "Term 1")));
            }
        }
    }
}
