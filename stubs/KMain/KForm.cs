// Stand-in for the KMain control library (not available here): base form with ShowKDialog.
using System.Windows.Forms;

namespace KMain
{
    public class KForm : Form
    {
        public bool FadeOnOpen { get; set; }
        public bool IsVisible { get { return Visible; } set { Visible = value; } }

        public DialogResult ShowKDialog()
        {
            Form owner = Form.ActiveForm;
            if (owner != null && owner != this)
            {
                return ShowDialog(owner);
            }
            return ShowDialog();
        }
    }
}
