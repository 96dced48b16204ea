// Stand-in for the EDIDManager library (not available here): the 18-byte EDID detailed timing
// descriptor, read field by field, and built back from its fields.
using System;

namespace EDIDManager
{
    public static class CEA_Editor
    {
        public class Detailed_Timing
        {
            private readonly byte[] descriptor;

            public Detailed_Timing(byte[] descriptor)
            {
                this.descriptor = descriptor;
            }

            // Bytes 0-1, little endian, count 10 kHz steps; the text is in kHz.
            public string GetPixelClock()
            {
                return ((descriptor[0] | descriptor[1] << 8) * 10).ToString();
            }

            public string GetHorizontalAddressableVideo()
            {
                return (descriptor[2] | (descriptor[4] >> 4) << 8).ToString();
            }

            public string GetHorizontalBlanking()
            {
                return (descriptor[3] | (descriptor[4] & 0x0F) << 8).ToString();
            }

            public string GetVerticalAddressableVideo()
            {
                return (descriptor[5] | (descriptor[7] >> 4) << 8).ToString();
            }

            public string GetVerticalBlanking()
            {
                return (descriptor[6] | (descriptor[7] & 0x0F) << 8).ToString();
            }

            public string GetHorizontalSyncOffset()
            {
                return (descriptor[8] | (descriptor[11] >> 6) << 8).ToString();
            }

            public string GetHorizontalSyncPulseWidth()
            {
                return (descriptor[9] | (descriptor[11] >> 4 & 0x03) << 8).ToString();
            }

            public string GetVerticalSyncOffset()
            {
                return (descriptor[10] >> 4 | (descriptor[11] >> 2 & 0x03) << 4).ToString();
            }

            public string GetVerticalSyncPulseWidth()
            {
                return (descriptor[10] & 0x0F | (descriptor[11] & 0x03) << 4).ToString();
            }

            public bool IsInterlaced()
            {
                return (descriptor[17] & 0x80) != 0;
            }

            /// <summary>
            /// Builds the descriptor: digital separate sync, no image size and no border.
            /// </summary>
            public static byte[] ToBytes(int pixelClockKHz, int hActive, int hBlanking, int hSyncOffset, int hSyncWidth,
                                         int vActive, int vBlanking, int vSyncOffset, int vSyncWidth, bool interlaced)
            {
                int clock = pixelClockKHz / 10;
                byte[] bytes = new byte[18];
                bytes[0] = (byte)clock;
                bytes[1] = (byte)(clock >> 8);
                bytes[2] = (byte)hActive;
                bytes[3] = (byte)hBlanking;
                bytes[4] = (byte)((hActive >> 8) << 4 | (hBlanking >> 8) & 0x0F);
                bytes[5] = (byte)vActive;
                bytes[6] = (byte)vBlanking;
                bytes[7] = (byte)((vActive >> 8) << 4 | (vBlanking >> 8) & 0x0F);
                bytes[8] = (byte)hSyncOffset;
                bytes[9] = (byte)hSyncWidth;
                bytes[10] = (byte)((vSyncOffset & 0x0F) << 4 | vSyncWidth & 0x0F);
                bytes[11] = (byte)((hSyncOffset >> 8 & 0x03) << 6 | (hSyncWidth >> 8 & 0x03) << 4 |
                                   (vSyncOffset >> 4 & 0x03) << 2 | vSyncWidth >> 4 & 0x03);
                bytes[17] = (byte)((interlaced ? 0x80 : 0) | 0x18);
                return bytes;
            }
        }
    }
}
