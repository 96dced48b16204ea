// Stand-in for the KMain control library (not available here): update check dialog.
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace KMain.KUtility
{
    public class AppUpdate : KForm
    {
        private readonly Version currentVersion;
        private readonly string updateSource;
        private readonly Label lblMessage = new Label();
        private readonly Button btnOk = new Button();

        public AppUpdate(Version currentVersion, string updateSource)
        {
            this.currentVersion = currentVersion;
            this.updateSource = updateSource;

            Text = "Check for updates";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(360, 110);

            lblMessage.Name = "lblMessage";
            lblMessage.AutoSize = false;
            lblMessage.TextAlign = ContentAlignment.MiddleLeft;
            lblMessage.Bounds = new Rectangle(12, 12, 336, 50);

            btnOk.Name = "btnOk";
            btnOk.Text = "OK";
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Bounds = new Rectangle(273, 73, 75, 25);

            Controls.Add(lblMessage);
            Controls.Add(btnOk);
            AcceptButton = btnOk;
            CancelButton = btnOk;
        }

        public void CheckForUpdate()
        {
            try
            {
                string text;
                using (WebClient client = new WebClient())
                {
                    text = client.DownloadString(SourceUri());
                }
                Version newest = new Version(text.Trim());
                if (newest > currentVersion)
                {
                    lblMessage.Text = "Version " + newest + " is available (you have " + currentVersion + ").";
                }
                else
                {
                    lblMessage.Text = "You have the newest version (" + currentVersion + ").";
                }
            }
            catch (Exception ex)
            {
                lblMessage.Text = "The update check failed: " + ex.Message;
            }
        }

        private Uri SourceUri()
        {
            if (Path.IsPathRooted(updateSource))
            {
                return new Uri(Path.GetFullPath(updateSource));
            }
            Uri uri;
            if (Uri.TryCreate(updateSource, UriKind.Absolute, out uri))
            {
                return uri;
            }
            return new Uri(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, updateSource));
        }
    }
}
