/*
 * Shows a modal picker over a copy of a caller-supplied tree. It either closes with a node
 * selected or creates a new Folder, Category or Student under the selected node. The constructor
 * builds the controls for the typeOfSelection mode, takes the shared Entity.System instance, then
 * clones theNode into the view. Selecting a node switches between Create New and Select Item.
 * Create New opens an InputForm whose FormClosing handler reads the typed name, adds the object
 * through sys at "System/" plus the node's FullPath, and closes this form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using PELVORIO.Entity;
using PELVORIO;

namespace PELVORIO.Boundary
{
    public class TreeForm : System.Windows.Forms.Form
    {
        #region Windows Forms
        ///<summary>
        /// Required designer variable.
        ///</summary>
        private System.ComponentModel.IContainer components = null;
        private SplitContainer splitContainer1;
        internal TreeView treeView1;
        /// <summary>
        /// For "students" this button creates students and for "portfolio" it is hidden. Any other
        /// mode makes it create a folder or category.
        /// </summary>
        private Button createNewButton;
        /// <summary>
        /// It starts disabled and is hidden for "students" and "new category";
        /// treeView1_AfterSelect enables it only for non-folder, non-root nodes.
        /// </summary>
        private Button selectNodeButton;
        private Button cancelButton;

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
        private void InitializeComponent(TreeNode theNode, string typeOfSelection)
        {
            this.theNode = theNode;
            this.splitContainer1 = new SplitContainer();
            this.createNewButton = new Button();
            this.selectNodeButton = new Button();
            this.cancelButton = new Button();
            this.treeView1 = new TreeView();            
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = Orientation.Horizontal;
            // 
            // Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel1.Name = "Panel1";
            this.splitContainer1.Panel1.Size = new System.Drawing.Size(331, 225);
            this.splitContainer1.Panel1.TabIndex = 0;
            // 
            // Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.cancelButton);
            this.splitContainer1.Panel2.Controls.Add(this.selectNodeButton);
            this.splitContainer1.Panel2.Controls.Add(this.createNewButton);
            this.splitContainer1.Size = new System.Drawing.Size(331, 270);
            this.splitContainer1.SplitterDistance = 225;
            this.splitContainer1.TabIndex = 0;
            // 
            // createNewButton
            // 
            this.createNewButton.Location = new Point(109, 6);            
            this.createNewButton.Name = "createNewButton";
            this.createNewButton.Size = new System.Drawing.Size(83, 23);
            this.createNewButton.TabIndex = 1;
            this.createNewButton.Text = "Create New...";
            this.createNewButton.UseVisualStyleBackColor = true;
            if(typeOfSelection.Equals("students"))
                this.createNewButton.Click += new System.EventHandler(this.createNewButtonStudent_Click);
            else if(typeOfSelection.Equals("portfolio"))
                this.createNewButton.Visible = false;
            else
                this.createNewButton.Click += new System.EventHandler(this.createNewButtonCat_Click);
            // 
            // selectNodeButton
            // 
            this.selectNodeButton.Location = new Point(12, 6);            
            this.selectNodeButton.Name = "selectNodeButton";
            this.selectNodeButton.Size = new System.Drawing.Size(75, 23);
            this.selectNodeButton.TabIndex = 2;
            this.selectNodeButton.Text = "Select Item";            
            this.selectNodeButton.UseVisualStyleBackColor = true;
            this.selectNodeButton.DialogResult = DialogResult.OK;
            this.selectNodeButton.Enabled = false;
            this.selectNodeButton.Click += new System.EventHandler(this.selectNodeButton_Click);
            if(typeOfSelection.Equals("students") || typeOfSelection.Equals("new category"))
                this.selectNodeButton.Visible = false;
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new Point(244, 6);           
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new System.EventHandler(this.cancelButton_Click);
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.Cursor = Cursors.Hand;                                    
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(331, 225);
            this.treeView1.TabIndex = 0;
            this.treeView1.DoubleClick +=new System.EventHandler(this.treeView1_DoubleClick);
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.PathSeparator = "/";                                                
            // 
            // TreeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(331, 270);
            this.Controls.Add(this.splitContainer1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "TreeForm";
            this.Text = "Select";
            this.CancelButton = cancelButton;
            this.AcceptButton = selectNodeButton;
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.HelpRequested += new HelpEventHandler(this.TreeForm_HelpRequested);
            this.PerformLayout();
        }
        /// <summary>
        /// Pressing F1 on this form opens the compiled help file at a fixed local path.
        /// </summary>
        private void TreeForm_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            Help.ShowHelp(this, @"c:\\pelvorio\\pelvorio.chm");        
        }
        #endregion        
        /// <summary>
        /// Field initializers run before the constructor, so the icon lookup in InitializeComponent
        /// finds this manager ready.
        /// </summary>
        private System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(TreeForm));
        
        

        #region Button Events
        private void createNewButtonCat_Click(Object sender, EventArgs e)
        {
            // A node is required because the new object's path is built from
            // SelectedNode.FullPath.
            if (treeView1.SelectedNode == null)
                MessageBox.Show("Please select a location for the new Category.");
            else
            {
                InputForm createNewForm = new InputForm("create object");
                createNewForm.mainLabel.Text = "Please enter a name";
                // treeView1.Nodes holds only top-level nodes, so this is true only for the cloned
                // root: the root gets a Folder and deeper nodes get a Category.
                if (treeView1.Nodes.Contains(treeView1.SelectedNode))
                    createNewForm.FormClosing += new FormClosingEventHandler(this.getObjNameFormFolder_FormClosing);
                else
                    createNewForm.FormClosing += new FormClosingEventHandler(this.getObjNameFormCat_FormClosing);
                // ShowDialog blocks until the input form closes, and by then its FormClosing
                // handler has already added the object.
                createNewForm.ShowDialog();
            }
        }
        internal void getObjNameFormFolder_FormClosing(System.Object sender, CancelEventArgs e)
        {
            // On Cancel nothing is added and this TreeForm stays open.
            if (((InputForm)sender).DialogResult == DialogResult.Cancel)
                return;
            
            newObjName = ((InputForm)sender).inputTextBox.Text;
            // FullPath joins node texts with the "/" PathSeparator; for example, child "Year1"
            // under root "Students" gives "System/Students/Year1".
            sys.AddFolder("System/" + treeView1.SelectedNode.FullPath, new PELVORIO.Entity.Folder(newObjName));
            this.Close();
        }
        internal void getObjNameFormCat_FormClosing(System.Object sender, CancelEventArgs e)
        {
            if (((InputForm)sender).DialogResult == DialogResult.Cancel)
                return;            
            newObjName = ((InputForm)sender).inputTextBox.Text;
            sys.AddCategory("System/" + treeView1.SelectedNode.FullPath, new PELVORIO.Entity.Category(newObjName));
            // Setting OK before closing makes this form's own ShowDialog return OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        private void createNewButtonStudent_Click(Object sender, EventArgs e)
        {
            if (treeView1.SelectedNode == null)
                MessageBox.Show("Please select a location for the new Student.");
            else
            {
                InputForm createNewForm = new InputForm("create object");
                createNewForm.mainLabel.Text = "Please enter a name for the new student";
                createNewForm.FormClosing += new FormClosingEventHandler(this.getObjNameFormStu_FormClosing);
                createNewForm.ShowDialog();
            }
        }
        internal void getObjNameFormStu_FormClosing(System.Object sender, CancelEventArgs e)
        {
            // Any result other than OK skips creation and falls through to dispose the input form
            // and close this one.
            if (((InputForm)sender).DialogResult == DialogResult.OK)
            {
                newObjName = ((InputForm)sender).inputTextBox.Text;
                try 
                {
                    // An empty name is rejected here, before any Student is constructed.
                    if (newObjName != null && !(newObjName.Equals("")))
                        sys.AddStudent("System/" + treeView1.SelectedNode.FullPath, new PELVORIO.Entity.Student(newObjName));
                    else
                    {
                        MessageBox.Show("No name entered, cannot create student with no name.");
                        this.Close();
                        createNewButtonStudent_Click(sender, e); //make it reappear, as a hack.
                        return;
                    }
                    this.Close();
                }
                catch(Exception ex) when (ex is ArgumentException || ex is InvailidNameException)
                {
                    // An ArgumentException or InvailidNameException from building or adding the
                    // Student lands here, and the name dialog then reopens. Passing the InputForm
                    // as sender does no harm, because the click handler does not read sender.
                    MessageBox.Show("Name invalid, Please enter a valid name not containing '\\' or '+' or '*'");
                    createNewButtonStudent_Click(sender, e);
                }  
            }
            ((InputForm)sender).Dispose();
            // This is reached after a success, a cancel or a caught exception, so this form always
            // closes once the input form is disposed.
            this.Close(); 
        }
        private void cancelButton_Click(Object sender, EventArgs e)
        {            
            this.Close();
        }
        private void selectNodeButton_Click(Object sender, EventArgs e)
        {
            this.Close();
        }
        private void treeView1_AfterSelect(Object sender, TreeViewEventArgs e)
        {
            // The root clone and any node that sys reports as a folder can hold new objects. Only
            // the other nodes can be returned through Select Item.
            if (treeView1.Nodes.Contains(treeView1.SelectedNode)
                        || sys.isFolder("System/" + treeView1.SelectedNode.FullPath))
            {
                createNewButton.Enabled = true;
                selectNodeButton.Enabled = false;
            }
            else
            {                          
                createNewButton.Enabled = false;
                selectNodeButton.Enabled = true;                
            }
        }
        /// <summary>
        /// Double-clicking closes with OK whatever node is selected, even while Select Item is
        /// disabled.
        /// </summary>
        private void treeView1_DoubleClick(Object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        #endregion
        #endregion

        /// <summary>
        /// This is the shared instance from Entity.System.Instance(), assigned in the constructor
        /// before any handler can run.
        /// </summary>
        private PELVORIO.Entity.System sys;
        /// <summary>
        /// It holds the last name read from an InputForm and is internal, so code elsewhere in the
        /// assembly can read it after this form closes.
        /// </summary>
        internal string newObjName;
        /// <summary>
        /// This is the caller's node, stored by InitializeComponent; populateTree shows only a
        /// clone of it.
        /// </summary>
        private System.Windows.Forms.TreeNode theNode;

        public TreeForm(System.Windows.Forms.TreeNode theNode, string typeOfSelection)
        {
            // This must run first, because it creates treeView1 and stores theNode, and
            // populateTree needs both.
            InitializeComponent(theNode, typeOfSelection);
            sys = PELVORIO.Entity.System.Instance();
            populateTree();
        }

        private void populateTree()
        {
            treeView1.Nodes.Clear();
            // Clone copies the node with its subtree, so the caller's tree is left untouched; a
            // TreeNode already in another tree cannot be added.
            TreeNode addNode = (TreeNode)theNode.Clone();
            treeView1.Nodes.Add(addNode);
            // Expanding everything shows every level, so a deep node can be picked without opening
            // its parents one by one.
            treeView1.ExpandAll();
        }
    }
}
