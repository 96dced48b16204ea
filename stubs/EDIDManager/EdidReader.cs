// Stand-in for the EDIDManager library (not available here): reads the identification of a
// 128-byte EDID base block.
using System;
using System.Linq;
using System.Text;

namespace EDIDManager.Tools
{
    public class EdidReader
    {
        private const int FirstDescriptor = 54;
        private const byte SerialNumberTag = 0xFF;
        private const byte ModelNameTag = 0xFC;

        private readonly byte[] block;

        public EdidReader(byte[] block)
        {
            this.block = block;
        }

        // Three letters of five bits each ('A' is 1) in bytes 8-9, big endian.
        public string GetManufacturerId()
        {
            int id = block[8] << 8 | block[9];
            return new string(new[] { 10, 5, 0 }.Select(shift => (char)('A' - 1 + (id >> shift & 0x1F))).ToArray());
        }

        public string GetProductCode()
        {
            return "0x" + (block[10] | block[11] << 8).ToString("X4");
        }

        /// <summary>
        /// The serial number descriptor when the block has one, else the number in bytes 12-15.
        /// </summary>
        public string GetSerialNumber()
        {
            return GetDescriptorText(SerialNumberTag) ?? BitConverter.ToUInt32(block, 12).ToString();
        }

        public string GetModelName()
        {
            return GetDescriptorText(ModelNameTag) ?? "";
        }

        public bool IsDigitalInput()
        {
            return (block[20] & 0x80) != 0;
        }

        public CEA_Editor.Detailed_Timing GetFirstDetailedTiming()
        {
            return new CEA_Editor.Detailed_Timing(block.Skip(FirstDescriptor).Take(18).ToArray());
        }

        // Display descriptors start with three zero bytes and their tag; the text ends at 0x0A.
        private string GetDescriptorText(byte tag)
        {
            for (int offset = FirstDescriptor; offset < FirstDescriptor + 4 * 18; offset += 18)
            {
                if (block[offset] == 0 && block[offset + 1] == 0 && block[offset + 3] == tag)
                    return Encoding.ASCII.GetString(block, offset + 5, 13).Split('\n')[0].TrimEnd();
            }
            return null;
        }
    }
}
