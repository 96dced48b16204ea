/*
 * Keeps the main form's controls in line with device state: the combine buttons follow their
 * panel's enabled state, and the HDCP and load-status labels get a warning style when they show a
 * problem. It also releases the form's components when the form is disposed.
 */
namespace _840HXL_Controller
{
    using System;
    using System.Configuration.Install;
    using System.Drawing;
    using System.Timers;
    using System.Windows.Forms;
    using KMain;
    using KMain.KControls;
    using _840HXL_Controller.Properties;

    /// <summary>
    /// Main form for the application.
    /// </summary>
    public partial class FrmMain : KForm
    {
        #region Private Functions
        /// <summary>
        /// Sets the combine buttons' enabled state to match their panel,
        /// unless a combine operation is in progress.
        /// </summary>
        private void SetCombineButtonsEnable()
        {
            // Only KButton children are touched. While _isCombining is set, each button keeps its
            // current state, so a change to the panel does not flip them during a combine.
            foreach (var item in pnlCombineButtons.Controls)
            {
                if (item is KMain.KControls.KButton)
                {
                    if (!_isCombining)
                    {
                        ((KMain.KControls.KButton)item).ButtonEnabled = pnlCombineButtons.Enabled;
                    }
                }
            }
        }

        private void UpdateKLblDevHDCPStyle()
        {
            try
            {
                // The text must match exactly, case included. For example, "Not supported" gets
                // the warning style, but "not supported" falls through to the normal style.
                if (!String.IsNullOrWhiteSpace(kLblDevHDCP.LabelText) &&
                    (kLblDevHDCP.LabelText == "Not supported" ||
                    kLblDevHDCP.LabelText == "ERROR"))
                {
                    kLblDevHDCP.ForeColor = Color.Maroon;
                    // The new Font is based on the current font, so the family and size stay the
                    // same and only the style changes.
                    kLblDevHDCP.Font = new Font(kLblDevHDCP.Font, FontStyle.Bold | FontStyle.Underline);
                }
                else
                {
                    kLblDevHDCP.ForeColor = Color.DimGray;
                    kLblDevHDCP.Font = new Font(kLblDevHDCP.Font, FontStyle.Regular);
                }
            }
            catch { }
        }

        private void UpdateKLblDevLoadStatusStyle()
        {
            // Any exception is swallowed, so a failure leaves the label styled as it was.
            try
            {
                // Same rule as the HDCP label, except that "No HPD" replaces "Not supported" as
                // the warning text.
                if (!String.IsNullOrWhiteSpace(kLblDevLoadStatus.LabelText) &&
                    (kLblDevLoadStatus.LabelText == "No HPD" ||
                    kLblDevLoadStatus.LabelText == "ERROR"))
                {
                    kLblDevLoadStatus.ForeColor = Color.Maroon;
                    kLblDevLoadStatus.Font = new Font(kLblDevLoadStatus.Font, FontStyle.Bold | FontStyle.Underline);
                }
                else
                {
                    kLblDevLoadStatus.ForeColor = Color.DimGray;
                    kLblDevLoadStatus.Font = new Font(kLblDevLoadStatus.Font, FontStyle.Regular);
                }
            }
            catch { }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // The components are released only on an explicit Dispose, not from a finalizer. The
            // base class then finishes its own cleanup.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
