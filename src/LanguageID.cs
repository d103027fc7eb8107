using System.Windows.Forms;

namespace Wave_Remaker
{
    public class LanguageID : Form
    {
        private TextBox textBox1;

        public string TBX1 { get { return textBox1.Text; } }

        public LanguageID()
        {
            Button ok = new Button(), cancel = new Button();
            textBox1 = new TextBox();
            textBox1.SetBounds(12, 12, 180, 20);
            ok.SetBounds(12, 44, 85, 25);
            ok.Text = "OK";
            ok.DialogResult = DialogResult.OK;
            cancel.SetBounds(107, 44, 85, 25);
            cancel.Text = "Cancel";
            cancel.DialogResult = DialogResult.Cancel;
            Text = "Language ID";
            ClientSize = new System.Drawing.Size(204, 81);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            AcceptButton = ok;
            CancelButton = cancel;
            Controls.AddRange(new Control[] { textBox1, ok, cancel });
        }
    }
}
