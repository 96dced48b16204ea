using System;
using System.IO.Ports;
using System.Threading;
using LandeNia;

namespace _840HXL_Controller
{
    /// <summary>
    /// The link over a serial port (115200 baud, 8N1, no handshake). Its reader thread tells the
    /// form of each complete frame.
    /// </summary>
    class RS232comm : Communication
    {
        private readonly SerialPort port;
        private readonly FrmMain m_form;
        private readonly FrameSplitter splitter = new FrameSplitter();
        private volatile bool connected;

        public RS232comm(string portName, FrmMain frm)
        {
            port = new SerialPort(portName, 115200, Parity.None, 8, StopBits.One);
            port.Handshake = Handshake.None;
            // The reader wakes up this often to see whether the port is being shut down.
            port.ReadTimeout = 100;
            m_form = frm;
        }

        public bool InitComPort()
        {
            try
            {
                port.Open();
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
                return false;
            }
            connected = true;
            new Thread(ReadData) { IsBackground = true }.Start();
            return true;
        }

        public byte[] ReadCmdFromComPort()
        {
            return splitter.Next();
        }

        /// <summary>
        /// A frame that cannot be written is dropped: the device then counts as silent, and the
        /// form's no-response check disconnects.
        /// </summary>
        public void WriteCmdToComPort(byte[] outBytes)
        {
            try
            {
                port.Write(outBytes, 0, outBytes.Length);
            }
            catch (Exception e)
            {
                Logger.Log(e.Message);
            }
        }

        /// <summary>
        /// The reader closes the port when it sees this, at its next read, so that no read runs
        /// on a closed port. It is not joined, as it may be waiting for the form's thread, which
        /// calls this.
        /// </summary>
        public void ShutdownComPort()
        {
            connected = false;
        }

        private void ReadData()
        {
            byte[] buffer = new byte[64];
            try
            {
                while (connected)
                {
                    int read;
                    try
                    {
                        read = port.Read(buffer, 0, buffer.Length);
                    }
                    catch (TimeoutException)
                    {
                        continue;
                    }
                    if (splitter.Add(buffer, read))
                        m_form.Invoke(new FrmMain.threadCallback(m_form.dataReceived));
                }
            }
            catch (Exception e)
            {
                // The link or the form went away.
                Logger.Log(e.Message);
            }
            finally
            {
                port.Close();
            }
        }
    }
}
