namespace _840HXL_Controller
{
    /// <summary>
    /// Output status data structure.
    /// Store the information for all video output status.
    /// Each txt method maps a raw status byte to display text and returns "ERROR" for any value
    /// that has no constant. Zero means Auto for every setting in this struct.
    /// </summary>
    struct OutputStatus
    {
        #region Constance Declaration
        //innitial value
        private const int valDecrypted = 0;
        private const int valEncrypted = 1;

        private const int valHdmiDvi_Auto = 0;
        /// <summary>
        /// HDMI is 1 and DVI is 2 here, while MonitorStatus uses DVI=0 and HDMI=1, so the raw bytes
        /// are not interchangeable.
        /// </summary>
        private const int valHdmiDvi_Hdmi = 1;
        private const int valHdmiDvi_Dvi = 2;

        private const int valAudSample_Auto = 0;
        /// <summary>
        /// Sample-rate codes are indices from 1 to 6, not frequencies: 1 means 44.1 kHz and 3 means
        /// 88.2 kHz.
        /// </summary>
        private const int valAudSample_44k = 1;
        private const int valAudSample_48k = 2;
        private const int valAudSample_88k = 3;
        private const int valAudSample_96k = 4;
        private const int valAudSample_176k = 5;
        private const int valAudSample_192k = 6;

        private const int valAudBit_Auto = 0;
        /// <summary>
        /// Bit-depth codes are the bit count itself (16, 20, 24), unlike the sample-rate indices.
        /// </summary>
        private const int valAudBit_16bit = 16;
        private const int valAudBit_20bit = 20;
        private const int valAudBit_24bit = 24;

        private const int valDeepColor_Auto = 0;
        /// <summary>
        /// Deep colour codes here are bit counts, whereas MonitorStatus uses indices 1 to 4 for its
        /// depths; compare them only through their text.
        /// </summary>
        private const int valDeepColor_24bit = 24;
        private const int valDeepColor_30bit = 30;
        private const int valDeepColor_36bit = 36;

        private const int valColorSpace_Auto = 0;
        private const int valColorSpace_RGB444 = 1;
        private const int valColorSpace_YUV444 = 2;
        private const int valColorSpace_YUV422 = 3;
        #endregion

        //encryption status
        private byte followencryMonitor; //0=decrypted  1=encrypted
        //resolution No. of out put, from 0-37
        private byte resolution;
        /// <summary>
        /// Pattern has no text method and is only stored and returned.
        /// </summary>
        private byte pattern;
        private byte deepColor;  //Deep Color:24, 30 or 36
        private byte colorSpace; //color space:RGB444, YUV444, YUV422  
        //redundant members
        private byte hdmiDvi;        //hdmi=1   dvi=2
        private byte audioSample;    //auto=0  44.1K=1  48K=2  88.2K=3  96K=4  176.4K=5  192K=6
        private byte audioBit;     //Auto=0  16 bit=16   20 bit=20  24 bit=24  

        public byte FollowencryMonitor
        {
            get { return followencryMonitor; }
            set { followencryMonitor = value; }
        }
        public byte Resolution
        {
            get { return resolution; }
            set { resolution = value; }
        }
        public byte Pattern
        {
            get { return pattern; }
            set { pattern = value; }
        }
        public byte DeepColor
        {
            get { return deepColor; }
            set { deepColor = value; }
        }
        public byte ColorSpace
        {
            get { return colorSpace; }
            set { colorSpace = value; }
        }
        public byte HdmiDvi
        {
            get { return hdmiDvi; }
            set { hdmiDvi = value; }
        }
        public byte AudioSample
        {
            get { return audioSample; }
            set { audioSample = value; }
        }
        public byte AudioBit
        {
            get { return audioBit; }
            set { audioBit = value; }
        }

        //print out the string for HDCP status 0 or 1
        public string txtHDCP()
        {
            // Any value other than 0 or 1 yields "ERROR"; the decrypted text starts with a space.
            if (followencryMonitor == valEncrypted)
            {
                return "HDCP";
            }
            else if (followencryMonitor == valDecrypted)
            {
                return " No HDCP";
            }
            else return "ERROR";
        }

        //print out string for hdmiDvi
        public string txtHdmiDvi()
        {
            if (hdmiDvi == valHdmiDvi_Auto)
            {
                return "Auto";
            }
            else if (hdmiDvi == valHdmiDvi_Dvi)
            {
                return "DVI";
            }
            else if (hdmiDvi == valHdmiDvi_Hdmi)
            {
                return "HDMI";
            }
            else return "ERROR";
        }

        //print out the string for audio sampling rate
        public string txtAudioFreq()
        {
            if (audioSample == valAudSample_Auto)
            {
                return "Auto";
            }
            else if (audioSample == valAudSample_44k)
            {
                // The shown text is rounded down, so 44.1 kHz prints "44K/s" and 88.2 kHz prints
                // "88K/s".
                return "44K/s";
            }
            else if (audioSample == valAudSample_48k)
            {
                return "48K/s";
            }
            else if (audioSample == valAudSample_88k)
            {
                return "88K/s";
            }
            else if (audioSample == valAudSample_96k)
            {
                return "96K/s";
            }
            else if (audioSample == valAudSample_176k)
            {
                return "176K/s";
            }
            else if (audioSample == valAudSample_192k)
            {
                return "192K/s";
            }
            else return "ERROR";
        }

        //print out the string for audio bit rate
        public string txtAudioBitrate()
        {
            if (audioBit == valAudBit_Auto)
            {
                return "Auto";
            }
            else if (audioBit == valAudBit_16bit)
            {
                return "16 bit";
            }
            else if (audioBit == valAudBit_20bit)
            {
                return "20 bit";
            }
            else if (audioBit == valAudBit_24bit)
            {
                return "24 bit";
            }
            else return "ERROR";
        }

        //print out the string of Deep Color signal
        public string txtDeepColor()
        {
            if (deepColor == valDeepColor_Auto)
            {
                return "Auto";
            }
            else if (deepColor == valDeepColor_24bit)
            {
                return "24 bit";
            }
            else if (deepColor == valDeepColor_30bit)
            {
                return "30 bit";
            }
            else if (deepColor == valDeepColor_36bit)
            {
                return "36 bit";
            }
            else
                return "ERROR";
        }

        //print out the string for Color space
        public string txtColorSpace()
        {
            if (colorSpace == valColorSpace_Auto)
            {
                return "Auto";
            }
            else if (colorSpace == valColorSpace_RGB444)
            {
                return "RGB444";
            }
            else if (colorSpace == valColorSpace_YUV444)
            {
                return "YUV444";
            }
            else if (colorSpace == valColorSpace_YUV422)
            {
                return "YUV422";
            }
            else return "ERROR";
        }
    }

    /// <summary>
    /// Actual Output status data structure.
    /// Store the data for all actual video status.
    /// This struct has no Auto code: a zero byte in any field prints "ERROR".
    /// </summary>
    struct ActualOutputStatus
    {
        #region Constance Declaration
        //innitial value
        private const int valAudSample_44k = 1;
        private const int valAudSample_48k = 2;
        private const int valAudSample_88k = 3;
        private const int valAudSample_96k = 4;
        private const int valAudSample_176k = 5;
        private const int valAudSample_192k = 6;

        private const int valAudBit_16bit = 16;
        private const int valAudBit_20bit = 20;
        private const int valAudBit_24bit = 24;

        private const int valDeepColor_24bit = 24;
        private const int valDeepColor_30bit = 30;
        private const int valDeepColor_36bit = 36;

        private const int valColorSpace_RGB444 = 1;
        private const int valColorSpace_YUV444 = 2;
        private const int valColorSpace_YUV422 = 3;
        #endregion

        //Deep Color:24, 30 or 36
        private byte deepColor;
        //color space:RGB444, YUV444, YUV422  
        private byte colorSpace;
        //redundant members

        private byte audioSample;    //44.1K=1  48K=2  88.2K=3  96K=4  176.4K=5  192K=6
        private byte audioBit;     //16 bit=16   20 bit=20  24 bit=24  

        public byte DeepColor
        {
            get { return deepColor; }
            set { deepColor = value; }
        }
        public byte ColorSpace
        {
            get { return colorSpace; }
            set { colorSpace = value; }
        }
        public byte AudioSample
        {
            get { return audioSample; }
            set { audioSample = value; }
        }
        public byte AudioBit
        {
            get { return audioBit; }
            set { audioBit = value; }
        }

        //print out the string for audio sampling rate
        public string txtAudioFreq()
        {
            // Codes match OutputStatus apart from the missing 0 = Auto.
            if (audioSample == valAudSample_44k)
            {
                return "44K/s";
            }
            else if (audioSample == valAudSample_48k)
            {
                return "48K/s";
            }
            else if (audioSample == valAudSample_88k)
            {
                return "88K/s";
            }
            else if (audioSample == valAudSample_96k)
            {
                return "96K/s";
            }
            else if (audioSample == valAudSample_176k)
            {
                return "176K/s";
            }
            else if (audioSample == valAudSample_192k)
            {
                return "192K/s";
            }
            else return "ERROR";
        }

        //print out the string for audio bit rate
        public string txtAudioBitrate()
        {
            if (audioBit == valAudBit_16bit)
            {
                return "16 bit";
            }
            else if (audioBit == valAudBit_20bit)
            {
                return "20 bit";
            }
            else if (audioBit == valAudBit_24bit)
            {
                return "24 bit";
            }
            else return "ERROR";
        }

        //print out the string of Deep Color signal
        public string txtDeepColor()
        {
            // The bytes are bit counts (24, 30, 36), the same as in OutputStatus and unlike
            // MonitorStatus.
            if (deepColor == valDeepColor_24bit)
            {
                return "24 bit";
            }
            else if (deepColor == valDeepColor_30bit)
            {
                return "30 bit";
            }
            else if (deepColor == valDeepColor_36bit)
            {
                return "36 bit";
            }
            else
                return "ERROR";
        }

        //print out the string for Color space
        public string txtColorSpace()
        {
            if (colorSpace == valColorSpace_RGB444)
            {
                return "RGB444";
            }
            else if (colorSpace == valColorSpace_YUV444)
            {
                return "YUV444";
            }
            else if (colorSpace == valColorSpace_YUV422)
            {
                return "YUV422";
            }
            else return "ERROR";
        }
    }

    /// <summary>
    /// Monitor Status data structure
    /// Store the data for the monitor status
    /// </summary>
    struct MonitorStatus
    {
        #region Constance Declaration
        //for monType
        private const int valMonitorType_DVI = 0;
        /// <summary>
        /// DVI is 0 and HDMI is 1, the reverse of the numbering in OutputStatus.HdmiDvi.
        /// </summary>
        private const int valMonitorType_HDMI = 1;

        //for HDCP Supported
        private const int valHdcpSupport_NO = 0;
        private const int valHdcpSupport_YES = 1;

        //Deep Color Support
        private const int valDeepColor_NotSupported = 0;
        /// <summary>
        /// Monitor deep colour uses indices: 1 means 24 bit up to 4 for 48 bit, and 0 means not
        /// supported.
        /// </summary>
        private const int valDeepColor_24bit = 1;
        private const int valDeepColor_30bit = 2;
        private const int valDeepColor_36bit = 3;
        private const int valDeepColor_48bit = 4;

        /// <summary>
        /// Zero also covers a display that is switched off, not only one that is disconnected.
        /// </summary>
        private const int valLoadStatus_NoHPD = 0; //Display not connect or power off
        private const int valLoadStatus_HPD = 1;   //HPD is signaled
        #endregion

        private byte monType;
        private byte monHdcpStatus;       //HDCP support
        private byte monDeepColorStatus;  //Deep Color Support
        private byte loadStatus;

        public byte Type
        {
            get { return monType; }
            set { monType = value; }
        }
        public byte HdcpStatus
        {
            get { return monHdcpStatus; }
            set { monHdcpStatus = value; }
        }
        public byte DeepColorStatus
        {
            get { return monDeepColorStatus; }
            set { monDeepColorStatus = value; }
        }
        public byte LoadStatus
        {
            get { return loadStatus; }
            set { loadStatus = value; }
        }

        //print out the string for the Type e.g.: DVI or HDMI
        public string txtType()
        {
            if (monType == valMonitorType_DVI)
            {
                return "DVI";
            }
            else if (monType == valMonitorType_HDMI)
            {
                return "HDMI";
            }
            else return "ERROR";
        }

        //print out the string for the HDCP status, support or not support
        public string txtHdcpStatus()
        {

            if (monHdcpStatus == valHdcpSupport_NO)
            {
                return "Not supported";
            }
            else if (monHdcpStatus == valHdcpSupport_YES)
            {
                return "Support HDCP";
            }
            else
            {
                return "ERROR";
            }
        }

        //print out the string for the Deep Color values
        public string txtDeepColor()
        {
            // A 48-bit depth exists only in this mapping; the output structs have no code for it.
            if (monDeepColorStatus == valDeepColor_NotSupported)
            {
                return "Not Supported";
            }
            else if (monDeepColorStatus == valDeepColor_24bit)
            {
                return "24 bit";
            }
            else if (monDeepColorStatus == valDeepColor_30bit)
            {
                return "30 bit";
            }
            else if (monDeepColorStatus == valDeepColor_36bit)
            {
                return "36 bit";
            }
            else if (monDeepColorStatus == valDeepColor_48bit)
            {
                return "48 bit";
            }
            else return "ERROR";
        }

        //print out the string for the load status
        public string txtLoadStatus()
        {
            if (loadStatus == valLoadStatus_NoHPD)
            {
                return "No HPD";
            }
            else if (loadStatus == valLoadStatus_HPD)
            {
                return "HPD";
            }
            else
            {
                return "ERROR";
            }
        }
    }
}
