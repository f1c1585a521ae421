// Stand-in for the host program's (Melnotro Designer) prompt dialog: a text box with OK and Cancel.
using System.Drawing;
using System.Windows.Forms;

namespace Melnotro.DXP.Client.Preferences.Forms
{
    public class PromptForm : Form
    {
        private readonly TextBox textBox = new TextBox();

        public PromptForm(string caption, string prompt, string value)
        {
            this.Text = caption;
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ClientSize = new Size(360, 100);
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(190, 66) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(272, 66) };
            this.textBox.SetBounds(12, 34, 336, 20);
            this.textBox.Text = value;
            this.Controls.AddRange(new Control[] { new Label { Text = prompt, AutoSize = true, Location = new Point(12, 12) }, this.textBox, ok, cancel });
            this.AcceptButton = ok;
            this.CancelButton = cancel;
        }

        public string Value
        {
            get { return this.textBox.Text; }
        }
    }
}
