using System.Collections.Generic;
using System.Linq;
using LandeNia;

namespace _840HXL_Controller
{
    /// <summary>
    /// Cuts the bytes that a link reads into whole frames and keeps them until the form takes
    /// them. Bytes before 0xAA are dropped; a frame whose checksum does not match or whose data
    /// bytes are not nibbles is dropped and logged, and the search goes on after its 0xAA.
    /// </summary>
    class FrameSplitter
    {
        private readonly List<byte> pending = new List<byte>();
        private readonly Queue<byte[]> frames = new Queue<byte[]>();

        /// <summary>
        /// Takes count bytes of buffer; true when a complete frame was added.
        /// </summary>
        public bool Add(byte[] buffer, int count)
        {
            bool added = false;
            pending.AddRange(buffer.Take(count));
            while (true)
            {
                int start = pending.IndexOf(CommandsComposer.StartOfFrame);
                pending.RemoveRange(0, start < 0 ? pending.Count : start);
                if (pending.Count < CommandsComposer.HeaderLength)
                    return added;
                int length = CommandsComposer.HeaderLength + 2 * pending[4];
                if (pending.Count < length)
                    return added;

                byte[] frame = pending.GetRange(0, length).ToArray();
                if (isValid(frame))
                {
                    lock (frames)
                        frames.Enqueue(frame);
                    pending.RemoveRange(0, length);
                    added = true;
                }
                else
                {
                    Logger.LogBytesArray("dropped:", frame);
                    pending.RemoveAt(0);
                }
            }
        }

        /// <summary>
        /// The next complete frame, or null when there is none.
        /// </summary>
        public byte[] Next()
        {
            lock (frames)
                return frames.Count > 0 ? frames.Dequeue() : null;
        }

        private static bool isValid(byte[] frame)
        {
            if (frame.Skip(CommandsComposer.HeaderLength).Any(b => b > 0x0F))
                return false;
            PartOfEDID part = new PartOfEDID();
            part.parseBytes(frame, frame[4]);
            return frame[5] == CommandsComposer.Checksum(frame[1], frame[2], frame[3], part.getBytes());
        }
    }
}
