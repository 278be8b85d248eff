/*
 * A dialog whose Yes, No and Cancel buttons carry matching DialogResult values, so ShowDialog
 * returns the choice. Enter picks Yes and Escape picks Cancel; the constructors only replace the
 * message and button texts.
 */
using System.Windows.Forms;

namespace PELVORIO
{
    public partial class YesNoCancelBox : Form
    {
        public YesNoCancelBox()
        {
            InitializeComponent();
        }

        public YesNoCancelBox(string labelText)
        {
            InitializeComponent();
            this.label1.Text = labelText;
        }

        public YesNoCancelBox(string labelText, string yesButtonText, string noButtonText)
        {
            InitializeComponent();
            this.label1.Text = labelText;
            this.yesNoFormYesButton.Text = yesButtonText;
            this.yesNoFormNoButton.Text = noButtonText;
        }
    }
}
