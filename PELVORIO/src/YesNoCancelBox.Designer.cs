namespace PELVORIO
{
    partial class YesNoCancelBox
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.yesNoFormYesButton = new System.Windows.Forms.Button();
            this.yesNoFormNoButton = new System.Windows.Forms.Button();
            this.yesNoFormCancelButton = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // yesNoFormYesButton
            // 
            this.yesNoFormYesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.yesNoFormYesButton.Location = new System.Drawing.Point(13, 74);
            this.yesNoFormYesButton.Name = "yesNoFormYesButton";
            this.yesNoFormYesButton.Size = new System.Drawing.Size(75, 23);
            this.yesNoFormYesButton.TabIndex = 0;
            this.yesNoFormYesButton.Text = "&Yes";
            this.yesNoFormYesButton.UseVisualStyleBackColor = true;
            // 
            // yesNoFormNoButton
            // 
            this.yesNoFormNoButton.DialogResult = System.Windows.Forms.DialogResult.No;
            this.yesNoFormNoButton.Location = new System.Drawing.Point(144, 74);
            this.yesNoFormNoButton.Name = "yesNoFormNoButton";
            this.yesNoFormNoButton.Size = new System.Drawing.Size(75, 23);
            this.yesNoFormNoButton.TabIndex = 1;
            this.yesNoFormNoButton.Text = "&No";
            this.yesNoFormNoButton.UseVisualStyleBackColor = true;
            // 
            // yesNoFormCancelButton
            // 
            this.yesNoFormCancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.yesNoFormCancelButton.Location = new System.Drawing.Point(272, 74);
            this.yesNoFormCancelButton.Name = "yesNoFormCancelButton";
            this.yesNoFormCancelButton.Size = new System.Drawing.Size(75, 23);
            this.yesNoFormCancelButton.TabIndex = 2;
            this.yesNoFormCancelButton.Text = "&Cancel";
            this.yesNoFormCancelButton.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(13, 13);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(35, 13);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            // 
            // YesNoCancelBox
            // 
            this.AcceptButton = this.yesNoFormYesButton;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.yesNoFormCancelButton;
            this.ClientSize = new System.Drawing.Size(359, 109);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.yesNoFormCancelButton);
            this.Controls.Add(this.yesNoFormNoButton);
            this.Controls.Add(this.yesNoFormYesButton);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "YesNoCancelBox";
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "YesNoCancelBox";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button yesNoFormYesButton;
        private System.Windows.Forms.Button yesNoFormNoButton;
        private System.Windows.Forms.Button yesNoFormCancelButton;
        private System.Windows.Forms.Label label1;
    }
}
