using System.Linq;

namespace _840HXL_Controller
{
    /// <summary>
    /// Builds the frames sent to the device: 0xAA, address, command, index, N, checksum, then the
    /// N data bytes, each as two bytes, high nibble first.
    /// </summary>
    class CommandsComposer
    {
        /// <summary>
        /// The items of the SetOutputStatus command; each is also the item's position in the
        /// output status reply.
        /// </summary>
        public enum OutputStatusOf2 : byte
        {
            Resolution = 1,
            Pattern = 2,
            DeepColor = 3,
            ColorSpace = 4,
            HdmiDvi = 5,
            AudioSample = 6,
            AudioBitRate = 7
        }

        public const byte StartOfFrame = 0xAA;
        public const int HeaderLength = 6;
        public const byte GetAllDetailedTiming = 0x08;
        /// <summary>
        /// The device's reply to a frame it refuses; its index is the refused command.
        /// </summary>
        public const byte Error = 0x7F;

        /// <summary>
        /// The address that the GetDevAddrSoftVersion reply gave; 0 before it.
        /// </summary>
        public byte DeviceAddress { get; set; }

        public byte[] cmdGetDevAddrSoftVer()
        {
            return compose((byte)CommandType.GetDevAddrSoftVersion, 0);
        }

        public byte[] cmdGetOutputStatus()
        {
            return compose((byte)CommandType.GetOutputStatus, 0);
        }

        public byte[] cmdGetActualOutputStatus()
        {
            return compose((byte)CommandType.GetActualOutputStatus, 0);
        }

        public byte[] cmdGetMonitorStatus()
        {
            return compose((byte)CommandType.GetMonitorStatus, 0);
        }

        public byte[] cmdSetOutputStatus(OutputStatusOf2 item, byte value)
        {
            return compose((byte)CommandType.SetOutputStatus, 0, (byte)item, value);
        }

        /// <summary>
        /// 1 turns HDCP on, 0 off.
        /// </summary>
        public byte[] cmdSetOutputEncDec(byte encrypt)
        {
            return compose((byte)CommandType.SetOutputEncDec, 0, encrypt);
        }

        public byte[] cmdGetDetailedTiming(byte settingIndex)
        {
            return compose((byte)CommandType.GetDetailedTiming, settingIndex);
        }

        /// <summary>
        /// The device answers with one GetDetailedTiming reply per user slot.
        /// </summary>
        public byte[] cmdGetAllDetailedTiming()
        {
            return compose(GetAllDetailedTiming, 0);
        }

        public byte[] cmdSetupDetailedTimingByHand(byte settingIndex, byte[] detailedTiming, bool apply)
        {
            return compose((byte)CommandType.SetDetailedTiming, settingIndex, new[] { apply ? (byte)1 : (byte)0 }.Concat(detailedTiming).ToArray());
        }

        public byte[] cmdSetupDetailedTimingByPredefinedRes(byte settingIndex, bool apply, byte resolution)
        {
            return compose((byte)CommandType.SetDetailedTiming, settingIndex, apply ? (byte)1 : (byte)0, resolution);
        }

        public byte[] cmdGetEDID()
        {
            return compose((byte)CommandType.GetMonitorEDID, 0);
        }

        public byte[] cmdResetDevice()
        {
            return compose((byte)CommandType.ResetDevice, 0);
        }

        public static byte Checksum(byte address, byte command, byte index, byte[] data)
        {
            return (byte)(address + command + index + data.Length + data.Sum(b => b));
        }

        private byte[] compose(byte command, byte index, params byte[] data)
        {
            byte[] frame = new byte[HeaderLength + 2 * data.Length];
            frame[0] = StartOfFrame;
            frame[1] = DeviceAddress;
            frame[2] = command;
            frame[3] = index;
            frame[4] = (byte)data.Length;
            frame[5] = Checksum(DeviceAddress, command, index, data);
            for (int i = 0; i < data.Length; i++)
            {
                frame[HeaderLength + 2 * i] = (byte)(data[i] >> 4);
                frame[HeaderLength + 2 * i + 1] = (byte)(data[i] & 0x0F);
            }
            return frame;
        }
    }
}
