/*
 * Main form of a picture-filing tool: a tree of categories and students on the left, the selected
 * container's pictures in itemList, the chosen picture zoomed with its details and an editable
 * comment, and the open portfolio's pictures in portfolioList. Selecting a tree node refills
 * shownItems and itemList together, so a row index in itemList is also an index into shownItems.
 * Menu actions work through the PELVORIO.Entity.System object in sys and the Portfolio in
 * portfolio, then rebuild the tree with populateTree or the portfolio list with showPortfolio.
 * portfolioName and portfolioChanged record whether the open portfolio is saved, and New, Open and
 * closing the window all pass through SaveOrDropPortfolioChanges first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PELVORIO.Entity;

namespace PELVORIO.Boundary
{
    public class MainWindow : System.Windows.Forms.Form
    {
        #region Windows Forms
        ///<summary>
        /// Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components = null;
        internal MenuStrip menuStrip1;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem portfolioMenu;
        private SplitContainer splitContainer1;
        internal TreeView treeView1;
        internal ListBox itemList;
        internal PictureBox pictureBox1;
        internal Label infoLabel;
        internal TextBox commentBox;
        internal ListBox portfolioList;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new MenuStrip();
            this.fileMenu = new ToolStripMenuItem("&File");
            this.portfolioMenu = new ToolStripMenuItem("&Portfolio");
            this.splitContainer1 = new SplitContainer();
            this.treeView1 = new TreeView();
            this.itemList = new ListBox();
            this.pictureBox1 = new PictureBox();
            this.infoLabel = new Label();
            this.commentBox = new TextBox();
            this.portfolioList = new ListBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.Add(this.fileMenu);
            this.fileMenu.DropDownItems.Add("New &Category...", null, this.newCategory_Click);
            this.fileMenu.DropDownItems.Add("New &Student...", null, this.newStudent_Click);
            this.fileMenu.DropDownItems.Add("&Rename...", null, this.rename_Click);
            this.fileMenu.DropDownItems.Add("Add &Picture...", null, this.addPicture_Click);
            this.fileMenu.DropDownItems.Add("Print P&ictures...", null, this.printPictures_Click);
            this.menuStrip1.Items.Add(this.portfolioMenu);
            this.portfolioMenu.DropDownItems.Add("&New", null, this.newPortfolio_Click);
            this.portfolioMenu.DropDownItems.Add("&Add Picture", null, this.addToPortfolio_Click);
            this.portfolioMenu.DropDownItems.Add("&Remove Picture", null, this.removeFromPortfolio_Click);
            this.portfolioMenu.DropDownItems.Add("Move &Up", null, delegate { movePicture(-1); });
            this.portfolioMenu.DropDownItems.Add("Move &Down", null, delegate { movePicture(1); });
            this.portfolioMenu.DropDownItems.Add("&Save...", null, delegate { SavePortfolio(); });
            this.portfolioMenu.DropDownItems.Add("&Open...", null, this.openPortfolio_Click);
            this.portfolioMenu.DropDownItems.Add("&Export to PowerPoint...", null, this.exportPortfolio_Click);
            this.portfolioMenu.DropDownItems.Add("&Print...", null, delegate { portfolio.PrintPowerPoint(PortfolioInOrder()); });
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel2.Controls.Add(this.pictureBox1);
            this.splitContainer1.Panel2.Controls.Add(this.portfolioList);
            this.splitContainer1.Panel2.Controls.Add(this.itemList);
            this.splitContainer1.Panel2.Controls.Add(this.infoLabel);
            this.splitContainer1.Panel2.Controls.Add(this.commentBox);
            this.splitContainer1.Size = new System.Drawing.Size(900, 536);
            this.splitContainer1.SplitterDistance = 220;
            // 
            // treeView1
            // 
            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.PathSeparator = "/";
            this.treeView1.HideSelection = false;
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // itemList
            // 
            this.itemList.Dock = DockStyle.Left;
            this.itemList.Width = 120;
            this.itemList.SelectedIndexChanged += new EventHandler(this.itemList_SelectedIndexChanged);
            // 
            // portfolioList
            // 
            this.portfolioList.Dock = DockStyle.Right;
            this.portfolioList.Width = 120;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            // 
            // infoLabel
            // 
            this.infoLabel.Dock = DockStyle.Bottom;
            this.infoLabel.Height = 64;
            // 
            // commentBox
            // 
            this.commentBox.Dock = DockStyle.Bottom;
            this.commentBox.TextChanged += new EventHandler(this.commentBox_TextChanged);
            // 
            // MainWindow
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(900, 560);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainWindow";
            this.Text = "PELVORIO";
            this.FormClosing += new FormClosingEventHandler(this.MainWindow_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Tree and Picture Events
        private void treeView1_AfterSelect(Object sender, TreeViewEventArgs e)
        {
            // shownItems and itemList are always cleared and filled together so that their indexes
            // stay aligned.
            shownItems.Clear();
            itemList.Items.Clear();
            pictureBox1.Image = null;
            infoLabel.Text = "";
            // itemList is already empty here, so SelectedItem gives null and
            // commentBox_TextChanged stores nothing; if the box were blanked first, the previously
            // shown picture's comment would be set to "".
            commentBox.Text = "";
            // This is null for a folder or when nothing is selected, and the view then stays
            // empty.
            IContainer container = SelectedContainer();
            if (container == null)
                return;
            foreach (Item item in container.GetItems())
            {
                shownItems.Add(item);
                itemList.Items.Add(item.GetName());
            }
        }
        private void itemList_SelectedIndexChanged(Object sender, EventArgs e)
        {
            Item item = SelectedItem();
            if (item == null)
                return;
            pictureBox1.Image = (Image)item.GetContent();
            // A null image is taken to mean the picture's file is missing. The item is dropped
            // from its student, and the list is rebuilt by calling the tree handler directly; that
            // handler reads neither of its arguments, so null is passed.
            if (pictureBox1.Image == null)
            {
                MessageBox.Show("The file of picture " + item.GetName() + " is missing; it is removed from "
                    + item.GetStudent().GetName() + ".");
                item.GetStudent().RemoveCorruptItem(item);
                treeView1_AfterSelect(this, null);
                return;
            }
            infoLabel.Text = "Student: " + item.GetStudent().GetName() + "\nCategory: " + item.GetCategory().GetName()
                + "\nCreated: " + item.GetTime() + "\nComment:";
            // Setting the text raises commentBox_TextChanged, which writes the same comment back
            // to this same item.
            commentBox.Text = item.GetPermanentComment();
        }
        private void commentBox_TextChanged(Object sender, EventArgs e)
        {
            // Every change to the text is passed to the selected item as it happens; with no item
            // selected, the text is stored nowhere.
            Item item = SelectedItem();
            if (item != null)
                item.SetPermanentComment(commentBox.Text);
        }
        #endregion

        #region Menu Events
        private void newCategory_Click(Object sender, EventArgs e)
        {
            new TreeForm(TopNode("Category"), "new category").ShowDialog();
            // The tree is rebuilt whatever the dialog returns, so anything created in it appears
            // in the main tree.
            populateTree();
        }
        private void newStudent_Click(Object sender, EventArgs e)
        {
            new TreeForm(TopNode("Student"), "students").ShowDialog();
            populateTree();
        }
        private void rename_Click(Object sender, EventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            // Level 0 is the System root and level 1 holds top nodes such as Category and Student,
            // so only their descendants can be renamed.
            if (node == null || node.Level < 2)
            {
                MessageBox.Show("Please select a folder, category or student to rename.");
                return;
            }
            InputForm nameForm = new InputForm("create object");
            nameForm.mainLabel.Text = "Please enter the new name";
            nameForm.inputTextBox.Text = node.Text;
            if (nameForm.ShowDialog() != DialogResult.OK)
                return;
            string path = node.FullPath;
            try
            {
                // Folders are checked first. After that, the path prefix decides, so any path
                // outside "System/Category/" is treated as a student.
                if (sys.isFolder(path))
                    sys.GetFolder(path).SetName(node.Parent.FullPath, nameForm.inputTextBox.Text);
                else if (path.StartsWith("System/Category/"))
                    sys.GetCategory(path).SetName(node.Parent.FullPath, nameForm.inputTextBox.Text);
                else
                    sys.GetStudent(path).SetName(node.Parent.FullPath, nameForm.inputTextBox.Text);
            }
            catch (Exception ex)
            {
                // A refused rename shows the exception's message, and the tree is rebuilt anyway.
                MessageBox.Show(ex.Message);
            }
            populateTree();
        }
        private void addPicture_Click(Object sender, EventArgs e)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.Filter = "JPEG pictures (*.jpg)|*.jpg";
            if (fileDialog.ShowDialog() == DialogResult.OK)
                AddPicture(fileDialog.FileName);
        }
        private void newPortfolio_Click(Object sender, EventArgs e)
        {
            if (!SaveOrDropPortfolioChanges())
                return;
            IContainer container = SelectedContainer();
            // With a category or student selected, the new portfolio starts from it; otherwise it
            // starts empty.
            portfolio = container != null ? new Portfolio(container) : new Portfolio();
            portfolioName = null;
            // A portfolio that starts with pictures counts as unsaved, while an empty one does
            // not.
            portfolioChanged = portfolio.GetIndexItems().Count > 0;
            showPortfolio();
        }
        private void addToPortfolio_Click(Object sender, EventArgs e)
        {
            Item item = SelectedItem();
            if (item == null)
                return;
            try
            {
                // On a DuplicatedNameException, portfolioChanged is left as it was, and the list
                // is redrawn either way.
                portfolio.Add(item);
                portfolioChanged = true;
            }
            catch (DuplicatedNameException ex)
            {
                MessageBox.Show(ex.Message);
            }
            showPortfolio();
        }
        private void removeFromPortfolio_Click(Object sender, EventArgs e)
        {
            if (portfolioList.SelectedIndex < 0)
                return;
            // showPortfolio fills portfolioList from GetIndexItems in the same order, so the
            // selected row's index picks the matching item.
            portfolio.Remove((Item)portfolio.GetIndexItems()[portfolioList.SelectedIndex]);
            portfolioChanged = true;
            showPortfolio();
        }
        private void movePicture(int step)
        {
            int index = portfolioList.SelectedIndex;
            // For example, with 3 rows, index 2 and step 1, the target 3 is not below 3, so
            // nothing moves.
            if (index < 0 || index + step < 0 || index + step >= portfolioList.Items.Count)
                return;
            // Order [A,B,C] with index 1 and step -1: removing B gives [A,C], and inserting it at
            // 0 gives [B,A,C].
            ArrayList order = new ArrayList(portfolio.GetIndexItems());
            object item = order[index];
            order.RemoveAt(index);
            order.Insert(index + step, item);
            portfolio.ReorderItems(order);
            portfolioChanged = true;
            showPortfolio();
            // showPortfolio clears the list and with it the selection; selecting the moved row
            // again lets repeated Move Up or Move Down keep acting on the same picture.
            portfolioList.SelectedIndex = index + step;
        }
        private void openPortfolio_Click(Object sender, EventArgs e)
        {
            if (!SaveOrDropPortfolioChanges())
                return;
            // The form's root is "Portfolio" with one child per saved name, so choosing the root
            // itself yields "System/Portfolio", which is rejected below.
            TreeNode names = new TreeNode("Portfolio");
            foreach (string name in sys.GetPortfolioNames())
                names.Nodes.Add(name);
            string path = ChoosePath(new TreeForm(names, "portfolio"));
            if (path == null || path == "System/Portfolio")
                return;
            Portfolio opened = new Portfolio();
            // The name is whatever follows "System/Portfolio/", so "System/Portfolio/Term1" loads
            // "Term1".
            opened.Load(path.Substring("System/Portfolio/".Length));
            // The open portfolio is replaced only after Load returns, so an exception from Load
            // leaves the old one in place.
            portfolio = opened;
            portfolioName = path.Substring("System/Portfolio/".Length);
            portfolioChanged = false;
            showPortfolio();
        }
        private void exportPortfolio_Click(Object sender, EventArgs e)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            if (fileDialog.ShowDialog() == DialogResult.OK)
                portfolio.ExportToPowerPoint(PortfolioInOrder(), fileDialog.FileName);
        }
        private void printPictures_Click(Object sender, EventArgs e)
        {
            // Every picture listed in itemList is queued, not only the selected one. An item with
            // null content is refused by addItem with a message, and an empty list ends in the
            // "nothing to print" message.
            OutputToPrinter printer = new OutputToPrinter();
            foreach (Item item in shownItems)
                printer.addItem((Image)item.GetContent(), new string[] { item.GetStudent().GetName(),
                    item.GetCategory().GetName(), "Created: " + item.GetTime(), "Comment: " + item.GetPermanentComment() });
            printer.print();
        }
        private void MainWindow_FormClosing(Object sender, FormClosingEventArgs e)
        {
            // Keeps the window open when the user cancels the question or the save fails.
            if (!SaveOrDropPortfolioChanges())
                e.Cancel = true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Asks a name for the open portfolio and saves it; false when cancelled or refused.
        /// </summary>
        internal bool SavePortfolio()
        {
            InputForm nameForm = new InputForm("portfolio name");
            // A never-saved portfolio has a null name, which leaves the box empty.
            nameForm.inputTextBox.Text = portfolioName;
            if (nameForm.ShowDialog() != DialogResult.OK)
                return false;
            return SavePortfolio(nameForm.inputTextBox.Text);
        }

        private bool SavePortfolio(string name)
        {
            try
            {
                // An InvailidNameException shows its message, and an ArgumentException is reported
                // as the name being taken; in both cases nothing is saved and portfolioChanged
                // stays as it was.
                portfolio.SetName(name);
            }
            catch (InvailidNameException ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            catch (ArgumentException)
            {
                MessageBox.Show("A portfolio named " + name + " already exists.");
                return false;
            }
            portfolio.Save(name);
            portfolioName = name;
            portfolioChanged = false;
            showPortfolio();
            return true;
        }

        /// <summary>
        /// While the open portfolio has unsaved changes, asks whether to save them: Yes saves, No
        /// drops them. False when the user cancels, or the save does not happen.
        /// </summary>
        private bool SaveOrDropPortfolioChanges()
        {
            if (!portfolioChanged)
                return true;
            DialogResult answer = new YesNoCancelBox("The portfolio has changes that are not saved. Save them?").ShowDialog();
            if (answer == DialogResult.Yes)
                return portfolioName != null ? SavePortfolio(portfolioName) : SavePortfolio();
            // Cancel, or closing the box any other way, gives false.
            return answer == DialogResult.No;
        }

        /// <summary>
        /// The open portfolio's pictures in their order.
        /// </summary>
        internal List<Item> PortfolioInOrder()
        {
            // ToList builds a new list, so changing the returned list does not reorder the
            // portfolio.
            return portfolio.GetIndexItems().Cast<Item>().ToList();
        }

        private void showPortfolio()
        {
            portfolioList.Items.Clear();
            foreach (Item item in portfolio.GetIndexItems())
                portfolioList.Items.Add(item.GetName());
            this.Text = portfolioName == null ? "PELVORIO" : "PELVORIO - " + portfolioName;
        }

        /// <summary>
        /// Asks a category and a student, then files a copy of the picture under both. A folder or
        /// Cancel at either step adds nothing.
        /// </summary>
        internal void AddPicture(string file)
        {
            TreeForm categoryForm = new TreeForm(TopNode("Category"), "categories");
            string categoryPath = ChoosePath(categoryForm);
            // The tree is rebuilt between the two steps so that a category created in the form is
            // in treeView1 when FindNode looks for it at the end.
            populateTree();
            if (categoryPath == null)
                return;
            // Create New leaves the new category's name in newObjName, under the selected folder.
            if (sys.isFolder(categoryPath) && categoryForm.newObjName != null)
                categoryPath += "/" + categoryForm.newObjName;
            // A folder that is still chosen, with no new category made under it, cancels the add.
            if (sys.isFolder(categoryPath))
                return;

            // A student made with Create New is chosen in the form that opens again.
            TreeForm studentForm;
            string studentPath;
            do
            {
                studentForm = new TreeForm(TopNode("Student"), "students");
                studentPath = ChoosePath(studentForm);
            } while (studentPath == null && studentForm.newObjName != null);
            populateTree();
            // Cancel with nothing created ends the loop with a null path, and so does choosing a
            // folder; either one adds nothing.
            if (studentPath == null || sys.isFolder(studentPath))
                return;

            // The name is the file name without its extension, so "C:\pics\cat.jpg" gives "cat".
            Item item = new Item(Path.GetFileNameWithoutExtension(file), file);
            // The same Item object goes to both the category and the student, so a comment set
            // from either view lands on that one object.
            sys.GetCategory(categoryPath).Add(item);
            sys.GetStudent(studentPath).Add(item);
            // Selecting the node raises AfterSelect, which refills shownItems from the category;
            // IndexOf then finds the new item, and selecting it shows the picture. If it is not
            // listed, IndexOf gives -1 and nothing is selected.
            treeView1.SelectedNode = FindNode(categoryPath);
            itemList.SelectedIndex = shownItems.IndexOf(item);
        }

        internal PELVORIO.Entity.System sys;
        /// <summary>
        /// The pictures listed in itemList, in the same order.
        /// </summary>
        private List<Item> shownItems = new List<Item>();
        /// <summary>
        /// Starts as an empty portfolio, so the Portfolio menu works before New or Open is used.
        /// </summary>
        internal Portfolio portfolio = new Portfolio();
        /// <summary>
        /// Null until the portfolio is saved or opened; it is both the default save name and the
        /// name shown in the window title.
        /// </summary>
        private string portfolioName;
        /// <summary>
        /// True once the portfolio differs from what was last saved or opened; while it is true,
        /// New, Open and closing the window ask first.
        /// </summary>
        private bool portfolioChanged;

        public MainWindow()
        {
            InitializeComponent();
            sys = PELVORIO.Entity.System.Instance();
            populateTree();
        }

        private void populateTree()
        {
            treeView1.Nodes.Clear();
            treeView1.Nodes.Add(sys.GetTreeViewRoot());
            // Every node is expanded again after each rebuild.
            treeView1.ExpandAll();
        }

        /// <summary>
        /// The "Category" or "Student" node of the tree, for a TreeForm to clone.
        /// </summary>
        private TreeNode TopNode(string name)
        {
            foreach (TreeNode node in sys.GetTreeViewRoot().Nodes)
                if (node.Text == name)
                    return node;
            // Null when no top node has that text.
            return null;
        }

        /// <summary>
        /// Shows the TreeForm and gives the path of the node chosen in it, or null when it was
        /// cancelled. The choice is read as the form closes: Mono forgets it once the form is gone.
        /// </summary>
        private string ChoosePath(TreeForm form)
        {
            string path = null;
            form.FormClosing += delegate
            {
                if (form.treeView1.SelectedNode != null)
                    path = "System/" + form.treeView1.SelectedNode.FullPath;
            };
            return form.ShowDialog() == DialogResult.OK ? path : null;
        }

        /// <summary>
        /// The node of the tree at the given path, such as "System/Category/Handwriting/November".
        /// </summary>
        private TreeNode FindNode(string path)
        {
            TreeNode node = treeView1.Nodes[0];
            // Skip(1) drops the root's own name. Each remaining name is matched case-insensitively
            // among the children, and First throws InvalidOperationException when no child
            // matches.
            foreach (string name in path.Split('/').Skip(1))
                node = node.Nodes.Cast<TreeNode>().First(child => child.Text.ToLower() == name.ToLower());
            return node;
        }

        /// <summary>
        /// The category or student selected in the tree, or null for a folder or nothing.
        /// </summary>
        internal IContainer SelectedContainer()
        {
            TreeNode node = treeView1.SelectedNode;
            if (node == null || sys.isFolder(node.FullPath))
                return null;
            if (node.FullPath.StartsWith("System/Category/"))
                return sys.GetCategory(node.FullPath);
            return sys.GetStudent(node.FullPath);
        }

        internal Item SelectedItem()
        {
            if (itemList.SelectedIndex < 0)
                return null;
            // The index is valid in shownItems because both lists are filled together in
            // treeView1_AfterSelect.
            return shownItems[itemList.SelectedIndex];
        }
    }
}
