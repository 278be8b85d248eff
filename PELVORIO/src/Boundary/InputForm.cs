/*
 * Shows a small modal dialog whose labels, visible fields, title and OK handler depend on the mode
 * string given to the constructor. "login" shows a username and a masked password row. Every other
 * mode hides the password row and asks for a single name. OK closes the dialog with
 * DialogResult.OK, and callers read inputTextBox through its internal field, for example from a
 * FormClosing handler as TreeForm does.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using PELVORIO.Entity;

namespace PELVORIO.Boundary
{
	public class InputForm : System.Windows.Forms.Form
    {		
		#region Windows Forms
        ///<summary>
		/// Required designer variable.
		///</summary>
        private System.ComponentModel.IContainer components = null;

        internal TextBox inputTextBox;
        internal Label mainLabel;
        internal TextBox passwordBox;
        private Label label1;
        private Label label2;
        private Button okButton;
        private Button cancelButton;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(string typeOfInput)
        {
            this.inputTextBox = new TextBox();
            this.mainLabel = new Label();
            this.passwordBox = new TextBox();
            this.label1 = new Label();
            this.label2 = new Label();
            this.okButton = new Button();
            this.cancelButton = new Button();
            this.SuspendLayout();
            // 
            // inputTextBox
            // 
            this.inputTextBox.Location = new Point(90, 49);            
            this.inputTextBox.Name = "inputTextBox";
            this.inputTextBox.Size = new System.Drawing.Size(236, 20);            
            this.inputTextBox.TabIndex = 0;
            // 
            // mainLabel
            // 
            this.mainLabel.AutoSize = true;
            this.mainLabel.Location = new Point(18, 9);            
            this.mainLabel.Name = "mainLabel";
            this.mainLabel.Size = new System.Drawing.Size(35, 13);
            this.mainLabel.TabIndex = 1;
            if (typeOfInput.Equals("login"))
                this.mainLabel.Text = "Please enter a username and password";
            else
                this.mainLabel.Text = "Enter a name for your portfolio";            
            // 
            // passwordBox
            // 
            this.passwordBox.Location = new Point(90, 75);            
            this.passwordBox.Name = "passwordBox";
            this.passwordBox.Size = new System.Drawing.Size(236, 20);                        
            this.passwordBox.TabIndex = 2;
            this.passwordBox.PasswordChar = '*';
            if (!typeOfInput.Equals("login"))
                this.passwordBox.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(18, 49);            
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 3;
            if (typeOfInput.Equals("login"))
                this.label1.Text = "Username:";            
            else
                this.label1.Text = "Name:";            
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(18, 75);           
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Password:";
            if (!typeOfInput.Equals("login"))
                this.label2.Visible = false;
            // 
            // okButton
            // 
            this.okButton.Location = new Point(146, 115);
            this.okButton.Name = "okButton";
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 5;
            this.okButton.Text = "OK";
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.DialogResult = DialogResult.OK; 
            if (typeOfInput.Equals("create object"))
                this.okButton.Click += new System.EventHandler(this.okButtonCreateObj_Click);
            else
                this.okButton.Click += new System.EventHandler(this.okButtonSave_Click);
            // 
            // cancelButton
            // 
            this.cancelButton.Location = new Point(262, 115);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 6;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            
            // 
            // InputForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(349, 150);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.okButton);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.passwordBox);
            this.Controls.Add(this.mainLabel);
            this.Controls.Add(this.inputTextBox);
            this.AcceptButton = this.okButton;
            this.CancelButton = this.cancelButton;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.Name = "InputForm";
            if (typeOfInput.Equals("login"))
                this.Text = "Login to PELVORIO";
            else if(typeOfInput.Equals("create object"))
                this.Text = "Create New";            
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        /// <summary>
        /// Field initializers run before the constructor body, so this manager exists when
        /// InitializeComponent loads the form icon from it.
        /// </summary>
        private System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(InputForm));
        
        

        private void okButtonSave_Click(Object sender, EventArgs e)
        {                        
        }

        private void okButtonCreateObj_Click(Object sender, EventArgs e)
        {
        }
        
		#endregion

        /// <summary>
        /// typeOfInput must not be null, because InitializeComponent calls Equals on it. The match
        /// is exact and case-sensitive. "create object" wires OK to okButtonCreateObj_Click and any
        /// other value wires okButtonSave_Click.
        /// </summary>
        public InputForm(string typeOfInput)
        {
            InitializeComponent(typeOfInput);
        }
    }
}
