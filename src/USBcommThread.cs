using System;
using System.Runtime.InteropServices;

namespace _840HXL_Controller
{
    /// <summary>
    /// Does the transfers on the two pipes that USBcomm opened: ReadData runs on its own thread
    /// and tells the form of each complete frame.
    /// </summary>
    class USBcommThread
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ReadFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToRead, out uint lpNumberOfBytesRead, IntPtr lpOverlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteFile(IntPtr hFile, byte[] lpBuffer, uint nNumberOfBytesToWrite, out uint lpNumberOfBytesWritten, IntPtr lpOverlapped);

        /// <summary>
        /// ReadData reads while this is true.
        /// </summary>
        public volatile bool tConnected;

        private readonly FrmMain m_form;
        private readonly IntPtr m_ReadHandle;
        private readonly IntPtr m_WriteHandle;
        private readonly FrameSplitter splitter = new FrameSplitter();

        public USBcommThread(FrmMain form, IntPtr readHandle, IntPtr writeHandle)
        {
            m_form = form;
            m_ReadHandle = readHandle;
            m_WriteHandle = writeHandle;
        }

        //thread body: read the read pipe
        public void ReadData()
        {
            byte[] buffer = new byte[64];
            uint read;
            while (tConnected && ReadFile(m_ReadHandle, buffer, (uint)buffer.Length, out read, IntPtr.Zero))
            {
                if (splitter.Add(buffer, (int)read))
                    m_form.Invoke(new FrmMain.threadCallback(m_form.dataReceived));
            }
        }

        //write to the write pipe
        public void SendData(byte[] outBytes)
        {
            uint written;
            WriteFile(m_WriteHandle, outBytes, (uint)outBytes.Length, out written, IntPtr.Zero);
        }

        public byte[] GetData()
        {
            return splitter.Next();
        }
    }
}
