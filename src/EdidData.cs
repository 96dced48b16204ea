using System;
using System.Collections.Generic;
using System.Linq;

namespace _840HXL_Controller
{
    class EdidData
    {
        public EdidData()
        {
            ByteList = new List<byte>();
        }

        public List<byte> ByteList { get; set; }

        public int Index { get; set; }

        public bool IsGettingData
        {
            get
            {
                // Index 1 to 62 counts as in progress; 0 and values of 63 or more do not.
                return this.Index > 0 && this.Index < 63;
            }
        }
    }
}
