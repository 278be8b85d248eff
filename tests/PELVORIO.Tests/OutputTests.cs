/*
 * Checks that a portfolio reaches PowerPoint export and the printers in the order the user set.
 * PortfolioOfThreePictures gives each test the same starting point. The print tests either capture
 * what printing writes to the console or give the print document a preview controller so its pages
 * can be counted in memory. Dialogs.Answer drives every modal print dialog, and ConfirmPrint is
 * the answer that lets printing go ahead.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PELVORIO.Boundary;
using PELVORIO.Entity;
using Xunit;

namespace PELVORIO.Tests
{
    /// <summary>These need the printer stand-in, stubs/printer/setup-printer.sh.</summary>
    public class OutputTests
    {
        /// <summary>
        /// Pictures a, b and c are named 1, 2 and 3 as they are added. New builds the portfolio in
        /// that order, and moving the first entry down gives 2, 1, 3, which is the order the export
        /// test reads back.
        /// </summary>
        static MainWindow PortfolioOfThreePictures()
        {
            Data.Tree();
            foreach (string name in new[] { "a", "b", "c" })
                Data.Picture(name).SetPermanentComment("comment " + name);
            MainWindow window = Data.Window();
            window.treeView1.SelectedNode = Dialogs.Find(window.treeView1.Nodes[0], "Category/Handwriting/November");
            Dialogs.Command(window, "&New");
            window.portfolioList.SelectedIndex = 0;
            Dialogs.Command(window, "Move &Down");
            return window;
        }

        /// <summary>
        /// Pressing OK lets the print dialog go ahead, whereas Dialogs.Close, the answer used when
        /// none is left, would cancel it.
        /// </summary>
        static readonly Action<Form> ConfirmPrint = form => form.DialogResult = DialogResult.OK;

        [Fact]
        public void ExportWritesASlideAPictureInThePortfoliosOrder()
        {
            using (MainWindow window = PortfolioOfThreePictures())
            {
                string file = Path.Combine(Data.Folder, "term.ppt");
                window.portfolio.ExportToPowerPoint(window.PortfolioInOrder(), file);

                // The file is split on the text that starts each slide, so each piece holds one
                // slide's picture path, size and captions.
                string[] slides = File.ReadAllText(file).Split(new[] { "Slide " }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(3, slides.Length);
                Assert.Contains(Path.Combine("Images", "2.jpg") + " (40x30)", slides[0]);
                Assert.Contains(Path.Combine("Images", "1.jpg"), slides[1]);
                Assert.Contains(Path.Combine("Images", "3.jpg"), slides[2]);
                Assert.Contains(": Pupil One", slides[0]);
                Assert.Contains(": November", slides[0]);
                Assert.Contains(": Created: ", slides[0]);
                Assert.Contains(": Comment: comment b", slides[0]);
            }
        }

        [Fact]
        public void PrintSendsTheSlidesToThePrinterChosenInThePrintDialog()
        {
            using (MainWindow window = PortfolioOfThreePictures())
            {
                // Printing writes to the console here, so its output is captured and the old
                // writer is put back in finally, even if the command throws.
                TextWriter console = Console.Out;
                StringWriter printed = new StringWriter();
                Console.SetOut(printed);
                try
                {
                    Dialogs.Command(window, "&Print...", ConfirmPrint);
                }
                finally
                {
                    Console.SetOut(console);
                }

                Assert.StartsWith("Printer: " + new PrinterSettings().PrinterName, printed.ToString());
                // Splitting with None keeps the text before the first slide, so three slides give
                // four pieces, and the count is the number of pieces less one.
                Assert.Equal(3, printed.ToString().Split(new[] { "Slide " }, StringSplitOptions.None).Length - 1);
            }
        }

        [Fact]
        public void PrintPicturesQueuesThePicturesListedAndNothingListedGetsItsMessage()
        {
            using (MainWindow window = PortfolioOfThreePictures())
            {
                // With no answers given, the print dialog is closed. The one dialog seen is that
                // dialog, whose title ends in Print.
                Assert.EndsWith(": Print", Dialogs.Command(window, "Print P&ictures...").Single());

                // With the top node selected, the command is expected to answer with just a
                // message box.
                window.treeView1.SelectedNode = window.treeView1.Nodes[0];
                Assert.StartsWith("MessageBoxForm", Dialogs.Command(window, "Print P&ictures...").Single());
            }
        }

        [Fact]
        public void OutputToPrinterPrintsAPageAPicture()
        {
            Data.Fresh();
            OutputToPrinter printer = new OutputToPrinter();
            printer.addItem(Image.FromFile(Data.Jpeg("wide", 40, 30)), new[] { "Pupil One", "November", "Created: now", "Comment: " });
            printer.addItem(Image.FromFile(Data.Jpeg("tall", 30, 40)), new[] { "Pupil One", "November", "Created: now", "Comment: " });
            // The private print document is reached by reflection and given a preview controller,
            // which renders pages into memory. One wide and one tall picture should then make two
            // pages.
            PreviewPrintController preview = new PreviewPrintController();
            ((PrintDocument)typeof(OutputToPrinter).GetField("printDocument", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(printer))
                .PrintController = preview;

            Dialogs.Answer(() => printer.print(), ConfirmPrint);

            Assert.Equal(2, preview.GetPreviewPageInfo().Length);
        }
    }
}
