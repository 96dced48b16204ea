/*
 * Checks the serial framing both ways: CommandsComposer builds frames of header, checksum and
 * nibble-split items, and FrameSplitter cuts a byte stream back into whole frames, holding partial
 * ones and dropping those that break the rules.
 */
using System.Linq;
using _840HXL_Controller;
using Xunit;

namespace ObteRa.Tests
{
    public class LinkTests
    {
        [Fact]
        public void ComposerBuildsSetAndByHandTimingFrames()
        {
            CommandsComposer composer = new CommandsComposer { DeviceAddress = 1 };

            // 0xAA, address, SetOutputStatus, index, N=2, checksum 1+5+0+2+2+18, item 2 and 18 as nibbles.
            Assert.Equal(new byte[] { 0xAA, 1, 0x05, 0, 2, 28, 0x0, 0x2, 0x1, 0x2 },
                         composer.cmdSetOutputStatus(CommandsComposer.OutputStatusOf2.Pattern, 18));

            byte[] timing = Enumerable.Range(0xF0, 18).Select(i => (byte)i).ToArray();
            byte[] frame = composer.cmdSetupDetailedTimingByHand(3, timing, false);
            // The apply flag plus the 18 timing bytes make 19 items, each sent as two nibbles
            // after the six header bytes.
            Assert.Equal(6 + 2 * 19, frame.Length);
            Assert.Equal(new byte[] { 0xAA, 1, 0x09, 3, 19 }, frame.Take(5));
            // The checksum keeps only the low byte of the sum, hence the cast.
            Assert.Equal((byte)(1 + 9 + 3 + 19 + 0 + timing.Sum(b => b)), frame[5]);
            // apply = 0, then the descriptor's first byte 0xF0 and its last 0x01 (0x101 cut to a byte).
            Assert.Equal(new byte[] { 0x0, 0x0, 0xF, 0x0 }, frame.Skip(6).Take(4));
            Assert.Equal(new byte[] { 0x0, 0x1 }, frame.Skip(frame.Length - 2));
        }

        [Fact]
        public void SplitterJoinsSplitFramesAndDropsBadOnes()
        {
            byte[] reply = new CommandsComposer { DeviceAddress = 1 }.cmdSetOutputStatus(CommandsComposer.OutputStatusOf2.Pattern, 18);
            FrameSplitter splitter = new FrameSplitter();

            // Add returns false until a whole frame has arrived, and the bytes received so far are
            // held.
            Assert.False(splitter.Add(reply.Take(4).ToArray(), 4));
            Assert.Null(splitter.Next());
            Assert.True(splitter.Add(reply.Skip(4).ToArray(), reply.Length - 4));
            Assert.Equal(reply, splitter.Next());

            byte[] badChecksum = (byte[])reply.Clone();
            badChecksum[5]++;
            byte[] notNibbles = (byte[])reply.Clone();
            // 0x10 is no nibble; raising the checksum by the same amount keeps the sum right, so
            // only the nibble rule can reject this frame.
            notNibbles[6] = 0x10;
            notNibbles[5] += 0x10;
            byte[] garbage = { 0x13, 0x00, 0x7F };
            byte[] stream = garbage.Concat(badChecksum).Concat(notNibbles).Concat(reply).ToArray();

            Assert.True(splitter.Add(stream, stream.Length));
            // The garbage and both bad frames are skipped, so only the valid reply comes out.
            Assert.Equal(reply, splitter.Next());
            Assert.Null(splitter.Next());
        }
    }
}
