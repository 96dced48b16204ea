using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using KMain;

namespace _840HXL_Controller
{
    /// <summary>
    /// Asks how to reach the device: RS232 and a port name (any name can be typed, such as a
    /// pseudo-terminal's path), or USB and one of the devices found.
    /// </summary>
    public partial class ConnectionDlg : KForm
    {
        public ConnectionDlg()
        {
            InitializeComponent();
            fillPorts();
        }

        internal DeviceCommunicator.ConnectionTypes ConnectionType
        {
            get { return rbUSB.Checked ? DeviceCommunicator.ConnectionTypes.USB : DeviceCommunicator.ConnectionTypes.RS232; }
        }

        public string ConnectionString
        {
            get { return cmbPort.Text.Trim(); }
        }

        private void fillPorts()
        {
            cmbPort.Items.Clear();
            cmbPort.Text = "";
            if (rbUSB.Checked)
            {
                cmbPort.DropDownStyle = ComboBoxStyle.DropDownList;
                cmbPort.Items.AddRange(getUsbDevices().ToArray());
            }
            else
            {
                cmbPort.DropDownStyle = ComboBoxStyle.DropDown;
                cmbPort.Items.AddRange(SerialPort.GetPortNames());
            }
            if (cmbPort.Items.Count > 0)
                cmbPort.SelectedIndex = 0;
        }

        /// <summary>
        /// The paths of the devices found; none where the USB driver's libraries are missing.
        /// </summary>
        private static IEnumerable<string> getUsbDevices()
        {
            try
            {
                return new USBcomm(null, null).GetDevicesList().Values;
            }
            catch (Exception)
            {
                return Enumerable.Empty<string>();
            }
        }

        private void rbConnectionType_CheckedChanged(object sender, EventArgs e)
        {
            fillPorts();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            if (ConnectionString.Length == 0)
            {
                FrmMain.showAlert(this, "Choose or type a port.");
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
