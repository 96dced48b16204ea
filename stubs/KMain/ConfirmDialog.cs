// Stand-in for the KMain control library (not available here): small OK/Cancel message dialog.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KMain.KUtility
{
    public class ConfirmDialog : KForm
    {
        public enum DIALOG_ICON
        {
            None,
            Alert
        }

        private readonly PictureBox picIcon = new PictureBox();
        private readonly Label lblMessage = new Label();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();
        private DIALOG_ICON dialogIcon = DIALOG_ICON.None;

        public ConfirmDialog()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(340, 120);

            picIcon.Name = "picIcon";
            picIcon.Image = SystemIcons.Warning.ToBitmap();
            picIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            picIcon.Bounds = new Rectangle(12, 20, 32, 32);

            lblMessage.Name = "lblMessage";
            lblMessage.AutoSize = false;
            lblMessage.TextAlign = ContentAlignment.MiddleLeft;

            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Size = new Size(75, 25);

            btnCancel.Name = "btnCancel";
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Size = new Size(75, 25);
            btnCancel.Location = new Point(253, 83);

            Controls.Add(picIcon);
            Controls.Add(lblMessage);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            showCancelButton(true);
        }

        public DIALOG_ICON Dialog_icon { get { return dialogIcon; } set { dialogIcon = value; LayoutMessage(); } }

        public void setText(string title, string text)
        {
            Text = title;
            lblMessage.Text = text;
        }

        public void showCancelButton(bool show)
        {
            btnCancel.Visible = show;
            CancelButton = show ? btnCancel : btnOk;
            btnOk.Location = show ? new Point(172, 83) : btnCancel.Location;
        }

        protected override void OnLoad(EventArgs e)
        {
            LayoutMessage();
            base.OnLoad(e);
        }

        private void LayoutMessage()
        {
            bool icon = dialogIcon == DIALOG_ICON.Alert && ShowIcon;
            picIcon.Visible = icon;
            int left = icon ? 56 : 12;
            lblMessage.Bounds = new Rectangle(left, 12, ClientSize.Width - left - 12, 60);
        }
    }
}
