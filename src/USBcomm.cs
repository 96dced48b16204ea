using System;
using System.Text; 
using System.Collections.Generic;
using System.Threading;

using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using System.IO;

namespace _840HXL_Controller
{
    /// <summary>
    /// Finds the device through SetupAPI by interface GUID, opens a read pipe and a write pipe, and
    /// hands both handles to a USBcommThread that does the actual transfers.
    /// </summary>
    class USBcomm : Communication
    {
        private USBcommThread usbCommThread; //USB thread
        private System.Threading.Thread threading;

        // Constants
        protected const int DIGCF_DEVICEINTERFACE = 0x00000010;
        protected const int DIGCF_PRESENT = 0x00000002;

        //for I/O operations
        protected const uint GENERIC_READ = 0x80000000;
        protected const uint GENERIC_WRITE = 0x40000000;
        protected const uint FILE_SHARE_WRITE = 0x00000002;
        protected const uint FILE_SHARE_READ = 0x00000001;
        protected const uint OPEN_EXISTING = 3;

        /// <summary>
        /// CreateFile reports failure with -1, not zero, so Initialise compares against this value.
        /// </summary>
        protected static IntPtr InvalidHandleValue = new IntPtr(-1);

        public IntPtr m_ReadHandle;
        public IntPtr m_WriteHandle;
        // FormMain class - to update graphical display of buttons
        private FrmMain m_form;

        //connection string
        private string connString;

        // Structures for Windows API Functions ***************************************
        //these structures passed to API functions by reference
        //http://msdn.microsoft.com/en-us/library/system.runtime.interopservices.layoutkind.aspx

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        protected struct DeviceInterfaceData
        {
            /// <summary>
            /// Size must be set to Marshal.SizeOf of this struct before enumeration, or SetupAPI
            /// rejects the call.
            /// </summary>
            public int Size;
            public Guid InterfaceClassGuid;
            public int Flags;
            public IntPtr Reserved;
        }

        /// <summary>
        /// The path is read into a fixed inline buffer of 256 characters, and longer paths are cut
        /// off by the marshaller.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DeviceInterfaceDetailData
        {
            public int Size;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string DevicePath;
        }

        //http://msdn.microsoft.com/en-us/library/aa363216(v=vs.85).aspx
        //dll for USB interface
        [DllImport("setupapi.dll", SetLastError = true)]
        protected static extern IntPtr SetupDiGetClassDevs(
        ref Guid gClass, [MarshalAs(UnmanagedType.LPStr)] string strEnumerator, IntPtr hParent, uint nFlags);

        //http://msdn.microsoft.com/en-us/library/aa363022(VS.85).aspx
        [DllImport("Setupapi.dll", SetLastError = true)]
        protected static extern bool SetupDiEnumDeviceInterfaces(IntPtr lpDeviceInfoSet,
            uint nDeviceInfoData, ref Guid gClass, uint nIndex,
            ref DeviceInterfaceData oInterfaceData);

        //http://msdn.microsoft.com/en-us/library/aa363330(v=vs.85).aspx
        [DllImport("setupapi", SetLastError = true)]
        protected static extern int SetupDiDestroyDeviceInfoList(IntPtr lpInfoSet);

        //http://msdn.microsoft.com/en-us/library/aa363238(v=vs.85).aspx
        [DllImport("setupapi.dll", SetLastError = true)]
        protected static extern bool SetupDiGetDeviceInterfaceDetail(
            IntPtr lpDeviceInfoSet, ref DeviceInterfaceData oInterfaceData,
            IntPtr lpDeviceInterfaceDetailData, uint nDeviceInterfaceDetailDataSize,
            ref uint nRequiredSize, IntPtr lpDeviceInfoData);

        //http://msdn.microsoft.com/en-us/library/aa363238(v=vs.85).aspx
        [DllImport("setupapi.dll", SetLastError = true)]
        protected static extern bool SetupDiGetDeviceInterfaceDetail(
            IntPtr lpDeviceInfoSet, ref DeviceInterfaceData oInterfaceData,
            ref DeviceInterfaceDetailData oDetailData, uint nDeviceInterfaceDetailDataSize,
            ref uint nRequiredSize, IntPtr lpDeviceInfoData);

        //API function: http://msdn.microsoft.com/en-us/library/aa363858(v=vs.85).aspx
        //useful I/O routines
        [DllImport("kernel32.dll", SetLastError = true)]
        protected static extern IntPtr CreateFile(
        [MarshalAs(UnmanagedType.LPStr)] string strName, uint nAccess, uint nShareMode,
            uint SecurityAttributes, uint nCreationFlags, uint nAttributes, IntPtr hTemplateFile);

        // Delphi function: function CloseHandle(hObject: THandle): BOOL; stdcall;
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern int CloseHandle(IntPtr hFile);

        [DllImport("Setupapi", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern IntPtr SetupDiOpenDevRegKey(IntPtr hDeviceInfoSet, ref DeviceInterfaceData deviceInfoData, UInt32 scope, UInt32 hwProfile, UInt32 parameterRegistryValueKind, UInt32 samDesired);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int RegQueryValueEx(IntPtr hKey, string lpValueName, int lpReserved, out uint lpType, StringBuilder lpData, ref uint lpcbData);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern int RegCloseKey(IntPtr hKey);

        // Constants
        private const uint DICS_FLAG_GLOBAL = 0x00000001;
        private const uint DIREG_DEV = 0x00000001; // Open/Create/Delete device key
        private const uint KEY_QUERY_VALUE = 0x0001;
        //*********************************** API *****************************

        //get path of device interface
        private static String GetDevicePath(IntPtr hInfoSet, ref DeviceInterfaceData oInterface)
        {
            //gets the required buffer size
            uint nRequiredSize = 0;
            // The first call has no buffer and is expected to fail while reporting the needed
            // size. A path is returned only after that failure and a successful second call; any
            // other outcome returns null.
            if (!SetupDiGetDeviceInterfaceDetail(hInfoSet, ref oInterface,
                IntPtr.Zero, 0, ref nRequiredSize, IntPtr.Zero))
            {
                //allocate a DeviceInterfaceDetailData structure
                DeviceInterfaceDetailData oDetail = new DeviceInterfaceDetailData();
                //size = 5 if 32 bit system ... 8 if 64 bit system        
                oDetail.Size = IntPtr.Size == 8 ? 8 : 5;

                //now call it with the DeviceInterfaceDetailData structure
                if (SetupDiGetDeviceInterfaceDetail(hInfoSet, ref oInterface,
                        ref oDetail, nRequiredSize, ref nRequiredSize, IntPtr.Zero))
                {
                    // Now we have the device path.
                    return oDetail.DevicePath;
                }
            }
            return null;
        }

        /// <summary>
        /// Walks every present interface of the GUID and returns the path of the last one
        /// enumerated, or null if there are none or the walk throws.
        /// </summary>
        private String FindDevice()
        {
            // values to be used in determining GUID
            //subkeys in registry
            Guid gClass = new Guid("{e6ef7dcd-1795-4a08-9fbf-aa78423c26f0}");
            int nIndex = 0;

            // DIGCF_PRESENT limits the set to devices that are currently attached.
            IntPtr hInfoSet = SetupDiGetClassDevs(
                ref gClass, null, IntPtr.Zero, DIGCF_DEVICEINTERFACE | DIGCF_PRESENT);

            string pth = null;
            // The finally block frees the info set even when path lookup throws.
            try
            {
                // continue to iterate interfaces
                DeviceInterfaceData oInterface = new DeviceInterfaceData();
                oInterface.Size = Marshal.SizeOf(oInterface);

                // The loop ends when the call fails at the first index past the last interface.
                while (SetupDiEnumDeviceInterfaces(hInfoSet, 0, ref gClass, (uint)nIndex, ref oInterface))
                {
                    //here gets the deivce path
                    pth = GetDevicePath(hInfoSet, ref oInterface);


                    Console.WriteLine(pth + " " + nIndex.ToString());

                    // continue to next
                    nIndex++;
                }
            }
            catch (Exception e)
            {
                // do nothing
            }
            finally
            {
                // Clean up the unmanaged memory allocations.

                SetupDiDestroyDeviceInfoList(hInfoSet);
            }
            return pth;
        }

        /// <summary>
        /// connString must be a device interface path; Initialise appends the pipe suffixes to it.
        /// </summary>
        public USBcomm(string connString, FrmMain frm)
        {
            m_form = frm;
            this.connString = connString;
        }

        #region USB API

        //set up USB port
        public bool InitComPort()
        {
            // The reader thread is created only when both pipes opened.
            if (Initialise())  //Find the driver location and set up PIPE
            {
                //create thread
                usbCommThread = new USBcommThread(m_form, m_ReadHandle, m_WriteHandle);
                threading = new System.Threading.Thread(new ThreadStart(usbCommThread.ReadData));
                System.Threading.Thread.Sleep(500);
                // The flag is set before Start, so it is already true when ReadData begins.
                usbCommThread.tConnected = true;
                threading.Start();
                return true; //handle USB port success
            }
            else return false; //handle USB port became NG
        }

        public byte[] ReadCmdFromComPort()
        {
            // This works only after InitComPort returned true; before that usbCommThread is null.
            return usbCommThread.GetData();
        }

        //send data to COM port
        public void WriteCmdToComPort(byte[] outBytes)
        {
                //write data to the PIPE of USB
                usbCommThread.SendData(outBytes);
        }

        //Find Device Path
        private bool Initialise()
        {
            //open the read pipe of the device
            string deviceName = connString + "\\PIPE01";
            // The read pipe is opened with read and write access but shared for reading only.
            m_ReadHandle = CreateFile(deviceName, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ, 0, OPEN_EXISTING, 0, IntPtr.Zero);
            System.Threading.Thread.Sleep(100);

            // On failure the field holds -1, and the write pipe is not attempted.
            if (m_ReadHandle == InvalidHandleValue)
            {
                return false;
            }

            //open the write pipe of the device
            deviceName = connString + "\\PIPE00";
            m_WriteHandle = CreateFile(deviceName, GENERIC_WRITE, FILE_SHARE_WRITE, 0, OPEN_EXISTING, 0, IntPtr.Zero);
            System.Threading.Thread.Sleep(100);

            if (m_WriteHandle == InvalidHandleValue)
            {
                return false;
            }

            return true;
        }

        //Shutdown port
        public void ShutdownComPort()
        {
            // The thread is stopped before the handles are closed, so the reader never works on a
            // closed handle.
            StopUSB_Thread(); // Stop the Thread of USB port
            StopUSB_RW_Files();
        }

        //Stop Thread of USB port
        private void StopUSB_Thread()
        {
            try
            {
                if (threading != null && threading.IsAlive)
                {
                    // Join waits for the aborted reader to finish before control returns and the
                    // handles are closed.
                    threading.Abort();
                    threading.Join();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        //Close USB PIPE
        private void StopUSB_RW_Files()
        {
            try
            {
                // Zero means Initialise never assigned the handle.
                if (m_ReadHandle != IntPtr.Zero)
                {
                    CloseHandle(m_ReadHandle);
                }

                if (m_WriteHandle != IntPtr.Zero)
                {
                    CloseHandle(m_WriteHandle);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }
        }

        /// <summary>
        /// Get list of all devices connected
        /// </summary>
        /// <returns>return the dictionary of name and path pair</returns>
        public Dictionary<string, string> GetDevicesList()
        {
            // Keys are running indices "0", "1" and so on in match order, and values are device
            // paths.
            Dictionary<string, string> dictionary = new Dictionary<string, string>();

            // values to be used in determining GUID
            string ven_prod = string.Format("vid_{0:x4}&pid_{1:x4}", 0x03EB, 0x6124);
            // Only paths that contain the lower-case substring "vid_03eb&pid_6124" are listed, and
            // the match is case-sensitive.
            Guid gClass = new Guid("{e6ef7dcd-1795-4a08-9fbf-aa78423c26f0}");
            int nIndex = 0;
            //find all interface matching GUID and info structure

            IntPtr hInfoSet = SetupDiGetClassDevs(ref gClass, null, IntPtr.Zero, DIGCF_DEVICEINTERFACE | DIGCF_PRESENT);

            string path = null;
            try
            {
                // continue to iterate interfaces
                DeviceInterfaceData oInterface = new DeviceInterfaceData();
                oInterface.Size = Marshal.SizeOf(oInterface);

                while (SetupDiEnumDeviceInterfaces(hInfoSet, 0, ref gClass, (uint)nIndex, ref oInterface))
                {
                    // get path of interface
                    path = GetDevicePath(hInfoSet, ref oInterface);

                    // An interface without a path is skipped.
                    if (path != null && path.IndexOf(ven_prod) >= 0)
                    {
                        dictionary.Add(dictionary.Count.ToString(), path);
                    }
                    ++nIndex;
                }
            }
            catch (Exception e)
            {
            }
            finally
            {
                // Clean up the unmanaged memory allocations.

                SetupDiDestroyDeviceInfoList(hInfoSet);
            }
            return dictionary;
        }

        #endregion
    }
}
