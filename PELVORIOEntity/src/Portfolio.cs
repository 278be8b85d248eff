using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Collections;

    using System.Windows.Forms;
using System.Drawing.Printing;

using System.Runtime.Serialization.Formatters.Binary;
using PowerPoint = Microsoft.Office.Interop.PowerPoint;

using Office = Microsoft.Office.Core;


namespace PELVORIO.Entity
{
    [Serializable()]
    public class Portfolio : IContainer
    {
        private IDictionary<String, Item> Items;
        private String FileName;
        private ArrayList IndexItems;

       

        /// Used for creating an empty Portfolio/PresentationPath.
        public Portfolio() {
            Items = new Dictionary<String, Item>();
            IndexItems = new ArrayList();
        }

       
        public Portfolio(String name){
            FileName = name;
            Items = new Dictionary<String, Item>();
            IndexItems = new ArrayList();
        }
      
        /// <param name="items">Key: Name of Item Value: Item</param>
        public Portfolio(IDictionary<String,Item> items)
        {
            Items = new Dictionary<String,Item>(items);
            IndexItems = new ArrayList();
        }

        /// <param name="items">A collection containing the values of the item</param>
        public Portfolio(ICollection items)
        {
            Items= new Dictionary<String, Item>();
            IndexItems = new ArrayList();
            foreach (Item i in items) {
                Items.Add(i.GetName().ToLower(), i);
                IndexItems.Add(i);
            }
        }

        public Portfolio(IContainer cont)
        {
            ICollection<Item> items = cont.GetItems();

            Items = new Dictionary<String, Item>();
            IndexItems = new ArrayList();

            foreach (Item i in items)
            {
                Items.Add(i.GetName().ToLower(), i);
                IndexItems.Add(i);
            }
        }

        /// <summary>
        /// Returns the current indexing for the images in the portfolio
        /// </summary>
        /// <returns></returns>
        public ArrayList GetIndexItems() {
            return IndexItems;
        }

        /// <summary>
        /// Returns all the Items stored in the portfolio
        /// </summary>
        /// <returns></returns>
        public ICollection<Item> GetItems() {
            return Items.Values;
        }
        /// <summary>
        /// Adds an item to the portfolio
        /// </summary>
        /// <param name="item"></param>
        public void Add(Item item)
        {
            if (Items.ContainsKey(item.GetName().ToLower()))
            {
                throw new DuplicatedNameException("Item with name " + item.GetName() + " already in portfolio.");
            }
            Items.Add(item.GetName().ToLower(), item);
            IndexItems.Add(item);
        }

        /// <summary>
        /// Remove a single Item from the Portfolio
        /// </summary>
        /// <param name="item"></param>
        public void Remove(Item item) {
            if (!Items.ContainsKey(item.GetName().ToLower())) {
                throw new InvalidOperationException("No such an Item is stored in the portfolio");
            }
            this.Items.Remove(item.GetName().ToLower());
            this.IndexItems.Remove(item);
        }

        /// <summary>
        /// Reordes the index structure of the images
        /// </summary>
        /// <param name="items"></param>
        public void ReorderItems( ArrayList items){
            
            IndexItems = items;
        }
        public void SetName( String newName ) {
            System system = System.Instance();
            try {
                if (this.FileName != null) {
                    system.DeletePortfolioName(this.FileName);
                }
                system.AddPortfolioName( newName );
                this.FileName = newName;
            }
            catch(InvailidNameException inex) {
                throw inex;
            }
            catch(DuplicatedNameException dnex) {
                throw dnex;
            }
            finally {
                // A refused new name leaves the old one in the system's list.
                if (this.FileName != null && this.FileName != newName) {
                    system.AddPortfolioName(this.FileName);
                }
            }
        }

        /// <summary>
        /// Prints the portfolio in a given order
        /// </summary>
        public void PrintPowerPoint()
        {
            PrintPowerPoint(IndexItems.Cast<Item>().ToList());
        }

        /// <summary>
        /// Prints the presentation in a given order, passed as an arraylist
        /// </summary>
        /// <param name="items">The items in their order for printing. </param>
        public void PrintPowerPoint(ICollection<Item> items)
        {
            PowerPoint.Presentation pr = GetPowerPoint(items);
            
            PrintDialog printDialog = new PrintDialog();
            PrintDocument printDocument = new PrintDocument();
            printDialog.Document = printDocument;
            printDialog.ShowNetwork = true;

            printDialog.AllowSomePages = true;
            
            DialogResult dr = printDialog.ShowDialog();

            pr.PrintOptions.OutputType = PowerPoint.PpPrintOutputType.ppPrintOutputTwoSlideHandouts;


            if (dr == DialogResult.OK)
            {
                pr.PrintOptions.ActivePrinter = printDialog.PrinterSettings.PrinterName;

                pr.PrintOut(0, 9999, null, 1, Office.MsoTriState.msoFalse);
                
            }

            pr.Close();

        }
        /// <summary>
        /// Returns an object representing the Powerpoint for the portfolio in the given order
        /// </summary>
        /// <param name="items">The portfolio in the given order</param>
        /// <returns></returns>
        public Microsoft.Office.Interop.PowerPoint.Presentation GetPowerPoint(ICollection<Item> items)
        {
            PowerPoint.Application pp = new PowerPoint.ApplicationClass();


            PowerPoint.Presentation p = pp.Presentations.Add(Microsoft.Office.Core.MsoTriState.msoTrue);
            int no = 0;

            foreach (Item i in items)
            {
                no++;

                String link = i.GetContentLink();

                
                p.Slides.Add(no, PowerPoint.PpSlideLayout.ppLayoutBlank);

                PowerPoint.Shape shape = p.Slides.Item(no).Shapes.AddPicture(link, Office.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoTrue, 150, 10, 580, 350);

                PowerPoint.Shape text1 = p.Slides.Item(no).Shapes.AddTextbox(Office.MsoTextOrientation.msoTextOrientationHorizontal, 10, 370, 580, 30);
                PowerPoint.Shape text2 = p.Slides.Item(no).Shapes.AddTextbox(Office.MsoTextOrientation.msoTextOrientationHorizontal, 10, 405, 580, 25);
                PowerPoint.Shape text3 = p.Slides.Item(no).Shapes.AddTextbox(Office.MsoTextOrientation.msoTextOrientationHorizontal, 10, 432, 580, 25);
                PowerPoint.Shape text4 = p.Slides.Item(no).Shapes.AddTextbox(Office.MsoTextOrientation.msoTextOrientationHorizontal, 10, 460, 680, 70);

                text1.TextFrame.TextRange.Text = i.GetStudent().GetName();
                text2.TextFrame.TextRange.Text = i.GetCategory().GetName();
                text3.TextFrame.TextRange.Text = "Created: " + i.GetTime();
                text4.TextFrame.TextRange.Text = "Comment: " + i.GetPermanentComment();

                shape.ScaleHeight(1, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromMiddle);
                shape.ScaleWidth(1, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoScaleFrom.msoScaleFromMiddle);

                if (3 * shape.Width > 4 * shape.Height)
                {
                    shape.Width = p.PageSetup.SlideWidth;
                    shape.Top = (float)(0.5 * (p.PageSetup.SlideHeight - shape.Height));
                }
                else
                {
                    shape.Height = p.PageSetup.SlideHeight;
                    shape.Left = (float)(0.5 * (p.PageSetup.SlideWidth - shape.Width));
                }


                shape.Height = (float)(shape.Height * 0.8);
                shape.Width = (float)(shape.Width * 0.8);

                text1.Fill.ForeColor.RGB = 255 << 16 | 255 << 8 | 255 << 0;
                text2.Fill.ForeColor.RGB = 255 << 16 | 255 << 8 | 255 << 0;
                shape.Fill.ForeColor.RGB = 255 << 16 | 255 << 8 | 255 << 0;
                text4.Fill.ForeColor.RGB = 255 << 16 | 255 << 8 | 255 << 0;
            }
            return p;
        }

        /// <summary>
        /// Exports a the portfolio to a PowerPoint file with the given name
        /// </summary>
        /// <param name="name">The name of the file with which to save the PowerPoint</param>
        public void ExportPowerPoint(string name)
        {
            ExportToPowerPoint(IndexItems.Cast<Item>().ToList(), name);
        }

        /// <summary>
        /// Exports a given list of items to a powerpoint file
        /// </summary>
        /// <param name="items">That items to be exported</param>
        /// <param name="filename">The filename in which to export the parameter items</param>
        /// <returns></returns>
        public void ExportToPowerPoint(ICollection<Item> items, string filename)
        {
            try
            {
                PowerPoint.Presentation p = GetPowerPoint(items);

                p.SaveAs(filename, PowerPoint.PpSaveAsFileType.ppSaveAsPresentation,
                    Microsoft.Office.Core.MsoTriState.msoTrue);
            }
            catch (InvalidCastException exe)
            {
                throw exe;
            }
        }
        
        /// <summary>
        /// Saves a portfolio as a serializable object to the directory specified in the config of the system.
        /// </summary>
        /// <param name="filename">The filename of the portfolio to be serialized</param>
        /// <exception cref="Exception">If the portfolio is for some reason not serializable.</exception>
        public void Save(String filename)
        {
            System system = System.Instance();
            
            try
            {
                system.AddPortfolioName(filename);
            }
            catch (Exception)
            {
            }
            
            FileName = filename;
            String filePath = SystemConfig.Instance().GetSaveDirectoryPath()+Path.DirectorySeparatorChar+ SystemConfig.Instance().GetPortfolioDirectoryName()+ Path.DirectorySeparatorChar + filename;
            
            
            // The pictures are kept in their order, which Load gives back.
            Items = new Dictionary<String, Item>();
            foreach (Item item in IndexItems)
                Items.Add(item.GetName().ToLower(), item);
            FileStream fs = new FileStream(filePath, FileMode.Create);
            BinaryFormatter formatter = new BinaryFormatter();
            formatter.Serialize(fs, Items);
            fs.Close();
        }

        /// <summary>
        /// Loads a portfolio which has previously been serialized
        /// </summary>
        /// <param name="filename">The name of the portfolio to be loaded</param>
        /// <exception cref="FileNotFoundException">If a file with such a name does not exist in the saved portfolios directory</exception>
        /// <exception cref="ArgumentException">If something really chilling has happened</exception>
        public void Load(String filename)
        {
            FileStream fs = null;
            try
            {
                String filePath = SystemConfig.Instance().GetSaveDirectoryPath() + Path.DirectorySeparatorChar + SystemConfig.Instance().GetPortfolioDirectoryName()+Path.DirectorySeparatorChar+ filename;

                fs = new FileStream(filePath, FileMode.Open);
                BinaryFormatter formatter = new BinaryFormatter();
                Items = (Dictionary<String, Item>)formatter.Deserialize(fs);
                IndexItems = new ArrayList((ICollection)Items.Values);
                FileName = filename;

                fs.Close();
            }
            catch (FileNotFoundException)
            {
                throw new FileNotFoundException("Portfolio " + filename + " not found in PELVORIO system!");
            }
            catch (ArgumentException)
            {
                throw new ArgumentException("Argument exception thrown!");
                
            }
            finally
            {
                if (fs != null)
                    fs.Close();
            }

        }
    }
}
