namespace _840HXL_Controller
{
    /// <summary>
    /// A link to the device: opens it, sends whole frames and hands out the received ones.
    /// </summary>
    interface Communication
    {
        bool InitComPort();

        /// <summary>
        /// The next complete frame received, or null when there is none.
        /// </summary>
        byte[] ReadCmdFromComPort();

        void WriteCmdToComPort(byte[] outBytes);

        void ShutdownComPort();
    }
}
