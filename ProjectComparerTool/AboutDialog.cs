namespace ProjectComparerTool
{
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the program's name and version, the copyright and the vendor address.
    /// </summary>
    public class AboutDialog : Form
    {
        private readonly Label copyrightLabel = new Label { AutoSize = true };

        private readonly Label vendorAddressLabel = new Label { AutoSize = true };

        public AboutDialog()
        {
            // This button is also AcceptButton and CancelButton, so Enter and Escape both press
            // it.
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right };
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(12), ColumnCount = 1 };
            // With one column, each Add goes into a new row, so the order of these calls sets the
            // top-to-bottom order.
            layout.Controls.Add(new Label { AutoSize = true, Font = new Font(this.Font, FontStyle.Bold), Text = Application.ProductName + " " + Application.ProductVersion });
            layout.Controls.Add(this.copyrightLabel);
            layout.Controls.Add(this.vendorAddressLabel);
            layout.Controls.Add(okButton);

            this.Text = Application.ProductName;
            this.ClientSize = new Size(360, 170);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.AcceptButton = okButton;
            this.CancelButton = okButton;
            this.Controls.Add(layout);
        }

        public string Copyright
        {
            get { return this.copyrightLabel.Text; }
            set { this.copyrightLabel.Text = value; }
        }

        public string VendorAddress
        {
            get { return this.vendorAddressLabel.Text; }
            set { this.vendorAddressLabel.Text = value; }
        }
    }
}
