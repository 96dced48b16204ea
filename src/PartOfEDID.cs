using System;

namespace _840HXL_Controller
{
    /// <summary>
    /// class for partial of EDID data.
    /// </summary>
    class PartOfEDID
    {
        private byte[] data;  //including header
        private byte index;

        public byte Index
        {
            get { return index; }
            set { index = value; }
        }

        public byte[] getBytes()
        {
            return data;
        }

        public void parseBytes(byte[] bytes, int data_length)
        {
            data = new byte[data_length];
            // Reading starts at offset 6 and packs two input bytes into one, high nibble first:
            // 0x0A, 0x03 gives 0xA3. bytes needs 6 + 2*data_length entries.
            for (int i = 0, j = CommandsComposer.HeaderLength; i < data_length; i++, j += 2)
            {
                data[i] = (byte)((bytes[j] << 4) | bytes[j + 1]);
            }
        }
    }
}
