/*
 * A dialog that edits one user resolution slot. The constructor puts the slot's name in the name
 * box. It selects the slot's standard resolution in the list when its index falls inside that
 * list, and checks the advanced option otherwise. It always loads the nine timing boxes and the
 * interlace box from the given timing bytes. btnOk_Click validates the input, builds
 * DetailedTimingBytes only in advanced mode and sets DialogResult to OK; the caller reads the
 * name, index, mode flags and bytes after that. A refusal is shown through FrmMain.showAlert and
 * leaves the dialog open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using EDIDManager;
using KMain;

namespace _840HXL_Controller
{
    /// <summary>
    /// Edits a user-defined resolution slot: its name, and either one of the device's standard
    /// resolutions or a detailed timing given field by field.
    /// </summary>
    public partial class FrmUserResolutionConf : KForm
    {
        /// <summary>
        /// The device's predefined resolutions, in the order that getProperResolutonValue maps.
        /// </summary>
        private static readonly string[] StandardResolutions =
        {
            "640x480 59.94Hz, 25.175 MHz", "640x480 60Hz, 25.2 MHz", "800x600 60.32Hz, 40 MHz",
            "800x600 59.84Hz, 35.5 MHz", "1024x768 60Hz, 65 MHz", "1024x768 59.87Hz, 56 MHz",
            "1280x720 59.98Hz, 64 MHz", "1280x768 59.87Hz, 79.5 MHz", "1280x720 60Hz, 74.25 MHz",
            "1280x800 59.81Hz, 83.5 MHz", "1366x768 59.79Hz, 85.5 MHz", "1280x1024 60.02Hz, 108 MHz",
            "1920x1080 59.93Hz, 138.5 MHz", "1280x1024 59.96Hz, 91 MHz", "1600x1200 60Hz, 162 MHz",
            "1920x1080i 60Hz, 74.25 MHz", "1280x720 50Hz, 74.25 MHz", "1600x1200 59.92Hz, 130.25 MHz",
            "2048x1536 59.98Hz, 209.25 MHz", "1920x1080 30Hz, 74.25 MHz", "1920x1080 25Hz, 74.25 MHz",
            "2048x1536 59.95Hz, 267.25 MHz", "1920x1080i 50Hz, 74.25 MHz", "1920x1080 60Hz, 148.5 MHz",
            "3840x2160 24Hz, 297 MHz", "3840x2160 30Hz, 297 MHz", "3840x2160 60Hz, 533.25 MHz",
            "Monitor's preferred timing", "3840x2160 60Hz, 594 MHz", "4096x2160 60Hz, 594 MHz",
            "3840x2160 50Hz, 594 MHz"
        };

        /// <summary>
        /// The nine advanced boxes, in the order of Detailed_Timing.ToBytes's leading arguments:
        /// pixel clock, then horizontal active, blanking, sync offset and sync width, then the same
        /// four vertical ones; btnOk_Click passes values[0] to values[8] by this order.
        /// </summary>
        private readonly TextBox[] timingFields;

        /// <summary>
        /// preDefResIndex is the position of the slot's standard resolution in the list, 255 for
        /// none.
        /// </summary>
        public FrmUserResolutionConf(byte preDefResIndex, string resName, string title, byte[] detailedTiming)
        {
            // Creates the designer controls, so it must run before any line below touches txtName,
            // the list or the radio buttons.
            InitializeComponent();
            Text = title;
            txtName.Text = resName;
            lstResolutions.Items.AddRange(StandardResolutions);
            // Any value from 31 upward, 255 included, falls to the advanced option. Example: 4
            // selects "1024x768 60Hz, 65 MHz", while 255 checks rbAdvanced.
            if (preDefResIndex < StandardResolutions.Length)
                lstResolutions.SelectedIndex = preDefResIndex;
            else
                rbAdvanced.Checked = true;

            // The timing boxes are filled in either mode, so switching to advanced starts from the
            // slot's stored timing rather than empty boxes.
            CEA_Editor.Detailed_Timing timing = new CEA_Editor.Detailed_Timing(detailedTiming);
            timingFields = new[] { txtPixelClock, txtHActive, txtHBlanking, txtHSyncOffset, txtHSyncWidth,
                                   txtVActive, txtVBlanking, txtVSyncOffset, txtVSyncWidth };
            // Lines up index for index with timingFields, so the loop below can copy it straight
            // across.
            string[] values = { timing.GetPixelClock(), timing.GetHorizontalAddressableVideo(), timing.GetHorizontalBlanking(),
                                timing.GetHorizontalSyncOffset(), timing.GetHorizontalSyncPulseWidth(),
                                timing.GetVerticalAddressableVideo(), timing.GetVerticalBlanking(),
                                timing.GetVerticalSyncOffset(), timing.GetVerticalSyncPulseWidth() };
            for (int i = 0; i < timingFields.Length; i++)
                timingFields[i].Text = values[i];
            chkInterlaced.Checked = timing.IsInterlaced();
        }

        public string SelectedResLabel
        {
            // Trimmed, so a name made only of spaces counts as empty and btnOk_Click refuses it.
            get { return txtName.Text.Trim(); }
        }

        /// <summary>
        /// The position of the chosen standard resolution, 255 when a detailed timing was given.
        /// </summary>
        public byte SelectedResIndex
        {
            // Example: standard mode with entry 23 selected gives 23 (_1080p_60); advanced mode
            // gives 255 whatever the list shows.
            get { return ChoosedStandardRes ? (byte)lstResolutions.SelectedIndex : (byte)Resolution.Custom; }
        }

        public bool ChoosedStandardRes
        {
            get { return rbStandard.Checked; }
        }

        public bool ChoosedAdvanced
        {
            get { return rbAdvanced.Checked; }
        }

        /// <summary>
        /// The 18-byte descriptor built from the advanced fields.
        /// </summary>
        public byte[] DetailedTimingBytes { get; private set; }

        private void lstResolutions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Picking an entry implies standard mode, so the user need not also click the option.
            rbStandard.Checked = true;
        }

        /// <summary>
        /// The checks run in order and only the first failing one is reported: the name, then a
        /// list selection in standard mode, then positive timing values in advanced mode.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            int value = 0;
            // A box that does not parse as an int gives 0, so an empty box or text such as "abc"
            // becomes a non-positive value and is refused in advanced mode. In standard mode the
            // values are parsed but not used.
            int[] values = timingFields.Select(box => int.TryParse(box.Text, out value) ? value : 0).ToArray();
            string refusal = null;
            if (SelectedResLabel.Length == 0)
                refusal = "Give the resolution a name.";
            else if (ChoosedStandardRes && lstResolutions.SelectedIndex < 0)
                refusal = "Choose a standard resolution.";
            else if (ChoosedAdvanced && values.Any(v => v <= 0))
                refusal = "Each timing field must be a positive number.";

            // On refusal DetailedTimingBytes and DialogResult stay as they were, so the dialog
            // stays open with the user's input intact.
            if (refusal != null)
            {
                FrmMain.showAlert(this, refusal);
                return;
            }
            // Only advanced mode builds a descriptor; in standard mode DetailedTimingBytes stays
            // as it was, null for a new dialog.
            if (ChoosedAdvanced)
                DetailedTimingBytes = CEA_Editor.Detailed_Timing.ToBytes(values[0], values[1], values[2], values[3], values[4],
                                                                         values[5], values[6], values[7], values[8], chkInterlaced.Checked);
            // Closes a dialog shown with ShowDialog, so the caller knows to read the properties.
            DialogResult = DialogResult.OK;
        }
    }
}
