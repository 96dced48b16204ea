using System;
using LandeNia;

namespace _840HXL_Controller
{
    /// <summary>
    /// The form's side of the link: makes the link that the connection type names, and logs each
    /// frame sent and received.
    /// </summary>
    class DeviceCommunicator
    {
        public enum ConnectionTypes
        {
            RS232,
            USB
        }

        private readonly Communication communication;

        /// <summary>
        /// connectionString is the port name for RS232, the device path for USB.
        /// </summary>
        public DeviceCommunicator(ConnectionTypes connectionType, string connectionString, FrmMain form)
        {
            if (connectionType == ConnectionTypes.USB)
                communication = new USBcomm(connectionString, form);
            else
                communication = new RS232comm(connectionString, form);
        }

        /// <summary>
        /// False when the link cannot be opened, also where the USB driver's libraries are missing.
        /// </summary>
        public bool InitComPort()
        {
            try
            {
                return communication.InitComPort();
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
                return false;
            }
        }

        public void ShutdownComPort()
        {
            communication.ShutdownComPort();
        }

        public void WriteCmd(byte[] command)
        {
            Logger.LogBytesArray("tx:", command);
            communication.WriteCmdToComPort(command);
        }

        /// <summary>
        /// The next received frame, or null when there is none.
        /// </summary>
        public byte[] ReadCmd()
        {
            byte[] frame = communication.ReadCmdFromComPort();
            if (frame != null)
                Logger.LogBytesArray("rx:", frame);
            return frame;
        }
    }
}
