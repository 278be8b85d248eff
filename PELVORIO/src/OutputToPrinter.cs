/*
 * Queues images, each paired with lines of text, and prints them one per page after the user
 * confirms a print dialog. addItem appends to an array, and print resets the page cursor and
 * starts the job. The document calls the PrintPage handler once per page; it scales the current
 * item's image between the side margins, draws the text below it and advances the cursor until the
 * queue is used up. The queue is emptied after every print call, whether or not the dialog was
 * confirmed.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

namespace PELVORIO
{
    public class OutputToPrinter
    {
        PrintDocument printDocument;
        PrintDialog printDialog;
        Font printFont;
        /// <summary>
        /// Null until the first addItem and again after print; when set, its length equals
        /// numItems.
        /// </summary>
        ItemToPrint[] itemsArray;
        int numItems;
        /// <summary>
        /// Index of the item the next page prints; print resets it and each PrintPage call advances
        /// it.
        /// </summary>
        int itemIndex;

        public OutputToPrinter()
        {
            // Create new PrintDocument object
            printDocument = new PrintDocument();

            // Create new PrintDialog object
            printDialog = new PrintDialog();

            // Associate PrintDialog with the PrintDocument
            printDocument.PrintPage += new PrintPageEventHandler(printDocument_PrintPage);

            // Associate the PrintDocument with the PrintDialog
            printDialog.Document = printDocument;

            // Create font to be used for printing
            printFont = new Font("Arial", 12);

            numItems = 0;
        }

        // Method to add an image and lines of text to the print queue
        public void addItem(Image image, string[] lines)
        {
            // A null image or a null line array shows an error message and leaves the queue
            // unchanged.
            if (image == null)
            {
                MessageBox.Show("Error: PELVORIO.OutputToPrinter.addItem(Image, string[])\nnull value for Image\n");
                return;
            }
            if (lines == null)
            {
                MessageBox.Show("Error: PELVORIO.OutputToPrinter.addItem(Image, string[])\nnull value for string[]\n");
                return;
            }

            // Increase size of queue by 1
            numItems++;

            // Create temporary array to store current version of items to print
            ItemToPrint[] tempArray = new ItemToPrint[numItems];

            // Copy existing elements to temporary array
            for (int i=0; i<numItems-1; i++)
            {
                // Each add copies the whole queue into an array one longer, so adding n items
                // copies about n*n/2 references in total.
                tempArray[i] = itemsArray[i];
            }

            // Add new item's image and lines to temporary array
            tempArray[numItems - 1] = new ItemToPrint(image, lines);

            // Assign reference of array objects to temporary array
            itemsArray = tempArray;
        }

        // Print all items in the queue
        public void print()
        {
            // Initialize currently processed item to be the first
            itemIndex = 0;

            // Check for items to print
            if (numItems == 0)
            {
                MessageBox.Show("Error: PELVORIO.OutputToPrinter.print()\nnothing to print\n");
                return;
            }

            // Display the print dialog box
            if (printDialog.ShowDialog() == DialogResult.OK)
            {
                // Print raises PrintPage repeatedly until a handler call leaves HasMorePages
                // false.
                printDocument.Print();
            }

            // Clear queue after printing job is done
            numItems = 0;
            itemsArray = null;
        }

        // Carry out the print job
        private void printDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Image image = itemsArray[itemIndex].getImage();
            string[] lines = itemsArray[itemIndex].getLines();

            // Image variables
            int imgWidth = image.Width , imgHeight = image.Height;
            double imgHeightDbl = imgHeight, imgWidthDbl= imgWidth;

            // Page variables
            int pageHeight = e.PageBounds.Height, pageWidth = e.PageBounds.Width;
            double pageHeightDbl = pageHeight, pageWidthDbl = pageWidth;

            // Place image alongside left margin
            double pageMarginPct = 10.0;

            // Point variables
            int pointOneX, pointOneY, pointTwoX, pointTwoY, pointThreeX, pointThreeY;
            Point pointOne, pointTwo, pointThree;

            // Text variables 
            int textAreaY, textAreaX;

            // Margins and size for image
            int leftMargin, topMargin, pageMargins;
            double horizAreaForImg, ratio;

            // Verify Portrait layout
            if (pageHeight > pageWidth)
            {
                // Every margin is 10 percent of the page width, the top one included; on an 850 by
                // 1100 page each margin is 85 and horizAreaForImg is 850 - 170 = 680.
                leftMargin = (int)((pageMarginPct / 100.0) * pageWidthDbl);
                topMargin = (int)((pageMarginPct / 100.0) * pageWidthDbl);
                pageMargins = (int)((pageMarginPct / 100.0) * pageWidthDbl);
                horizAreaForImg = pageWidth - (pageWidth * 2.0 * (pageMarginPct / 100.0));
            }
            // Landscape orientation not supported
            else
            {
                // The handler stops here with HasMorePages false, so a page wider than tall ends
                // the whole job, including items not yet printed.
                MessageBox.Show("Landscape orientation not supported");
                e.HasMorePages = false;
                return;
            }

            // Expand/shrink image to fit on the page
            if (imgWidthDbl > imgHeightDbl)
            {
                // The image's longer side is set to horizAreaForImg and the other side keeps the
                // aspect ratio; on that page a 400 by 300 image becomes 680 by 510, and a 300 by
                // 400 image becomes 510 by 680.
                ratio = imgHeightDbl / imgWidthDbl;

                imgWidth = (int)horizAreaForImg;
                imgHeight = (int)(ratio * horizAreaForImg);
            }
            else
            {
                ratio = imgWidthDbl/imgHeightDbl;

                imgHeight = (int)horizAreaForImg;
                imgWidth = (int)(ratio * horizAreaForImg);
            }

            // Calculate placement of image on page
            pointOneX = leftMargin;
            pointOneY = topMargin;
            pointTwoX = leftMargin + imgWidth;
            pointTwoY = topMargin;
            pointThreeX = leftMargin;
            pointThreeY = topMargin + imgHeight;
            // These are the image's upper-left, upper-right and lower-left corners, an unrotated
            // rectangle; in the 400 by 300 example they are (85,85),
            // (765,85) and (85,595).
            pointOne = new Point(pointOneX, pointOneY);
            pointTwo = new Point(pointTwoX, pointTwoY);
            pointThree = new Point(pointThreeX, pointThreeY);

            // Draw image on the page, as the rectangle the points span: on a printer page, Mono's
            // libgdiplus stretches an image drawn by three points
            e.Graphics.DrawImage(image, new Rectangle(pointOne.X, pointOne.Y, pointTwo.X - pointOne.X, pointThree.Y - pointOne.Y));

            // Allow drawing text 
            // Set to print only 1 item on one page
            e.HasMorePages = false;
            // Ready to print out the lines of text, starting below image
            textAreaY = pointThreeY + pageMargins;
            // Text begins one margin below the image's bottom edge, at 595 + 85 = 680 in the
            // example, and at the left margin.
            textAreaX = pageMargins;

            // Set margins: draw under the image and in horizontal step area
            for (int i = 0; i < lines.Length; i++)
            {
                // Each line sits one font height below the previous one; with a height of 20 units
                // the third line (i = 2) is drawn 40 below textAreaY. Lines are not wrapped or
                // carried onto another page.
                float fontAreaY = i * printFont.GetHeight(e.Graphics);
                int yPosition = (int)fontAreaY;
                yPosition = yPosition + textAreaY;
                // Filled as a path: on a printer page, Mono's libgdiplus draws a string at 100/72 of
                // its place. The font's size in points becomes hundredths of an inch, the page's unit.
                GraphicsPath linePath = new GraphicsPath();
                linePath.AddString(lines[i], printFont.FontFamily, (int)printFont.Style, printFont.SizeInPoints * 100 / 72,
                    new PointF(textAreaX, yPosition), new StringFormat());
                e.Graphics.FillPath(Brushes.Black, linePath);
            }

            // Process next item on queue after printing
            itemIndex++;
            // Check for more items to print
            if (itemIndex >= itemsArray.Length)
            {
                // This decision overrides the earlier false assignment; with three queued items,
                // the third call sees itemIndex 3 and ends the job.
                e.HasMorePages = false;
            }
            else
            {
                e.HasMorePages = true;
            }
        }

        /// <summary>
        /// Holds one queued image with its text lines, keeping the references it is given.
        /// </summary>
        public class ItemToPrint
        {
            private Image image;
            private string[] lines;

            public ItemToPrint(Image inputImage, string[] inputLines)
            {
                image = inputImage;
                lines = inputLines;
            }

            public Image getImage()
            {
                return image;
            }

            public string[] getLines()
            {
                return lines;
            }


        }

    }
}
