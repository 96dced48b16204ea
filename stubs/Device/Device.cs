// Stands in for the video test-signal generator: reads the program's frames from a stream and
// answers them from a simulated state, in the frames that src/CommandsComposer.cs and src/FrameSplitter.cs fix.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace DeviceStandIn
{
    public class Device
    {
        private const byte StartOfFrame = 0xAA;

        private const byte CmdGetDevAddrSoftVersion = 0x01;
        private const byte CmdGetOutputStatus = 0x02;
        private const byte CmdGetActualOutput = 0x03;
        private const byte CmdGetMonitorStatus = 0x04;
        private const byte CmdSetOutputStatus = 0x05;
        private const byte CmdSetOutputEncDec = 0x06;
        private const byte CmdGetDetailedTiming = 0x07;
        private const byte CmdGetAllDetailedTimings = 0x08;
        private const byte CmdSetDetailedTiming = 0x09;
        private const byte CmdGetMonitorEDID = 0x0A;
        private const byte CmdResetDevice = 0x0B;
        private const byte CmdError = 0x7F;

        private const byte Ok = 0;
        private const byte ReasonBadFrame = 1;
        private const byte ReasonUnknownCommand = 2;
        private const byte ReasonOutOfRange = 3;
        private const byte ReasonNoMonitor = 4;
        private static readonly string[] ReasonTexts = { "", "bad frame", "unknown command", "value out of range", "no monitor" };

        private const int UserSlots = 7;
        private const byte FirstUserSlotResolution = 16;

        private readonly DeviceOptions options;
        private readonly TextWriter log;
        private Stream port;
        private readonly byte[] readBuffer = new byte[256];
        private int readLength;
        private int readPosition;

        // In the order of the 0x02 reply: FollowencryMonitor (HDCP), Resolution, Pattern, DeepColor,
        // ColorSpace, HdmiDvi, AudioSample, AudioBit. SetOutputStatus item k sets OutputStatus[k].
        public readonly byte[] OutputStatus = new byte[8];

        // The seven user slots, each an 18-byte detailed timing descriptor.
        public readonly byte[][] UserTimings = new byte[UserSlots][];

        public Device(DeviceOptions options, TextWriter log)
        {
            this.options = options;
            this.log = log;
            Reset();
        }

        // Back to the defaults: output status all 0 (Auto) but Resolution 3; slot i holds code 4*i.
        public void Reset()
        {
            Array.Clear(OutputStatus, 0, OutputStatus.Length);
            OutputStatus[1] = 3;
            for (int i = 0; i < UserSlots; i++)
            {
                UserTimings[i] = Resolutions.Descriptor(4 * i);
            }
        }

        // Answers the frames read from the port until the port ends or fails.
        public void Run(Stream port)
        {
            this.port = port;
            readLength = 0;
            readPosition = 0;
            try
            {
                byte[] frame;
                while ((frame = ReadFrame()) != null)
                {
                    Answer(frame);
                }
            }
            catch (IOException)
            {
            }
            catch (ObjectDisposedException)
            {
            }
        }

        // The monitor's 128-byte EDID base block.
        public byte[] BuildEdid()
        {
            byte[] edid = new byte[128];
            byte[] header = { 0x00, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0xFF, 0x00 };
            header.CopyTo(edid, 0);

            string id = options.ManufacturerId;
            int letters = (id[0] - 'A' + 1) << 10 | (id[1] - 'A' + 1) << 5 | (id[2] - 'A' + 1);
            edid[8] = (byte)(letters >> 8);
            edid[9] = (byte)letters;
            edid[10] = (byte)options.ProductCode;
            edid[11] = (byte)(options.ProductCode >> 8);
            edid[12] = (byte)options.SerialNumber;
            edid[13] = (byte)(options.SerialNumber >> 8);
            edid[14] = (byte)(options.SerialNumber >> 16);
            edid[15] = (byte)(options.SerialNumber >> 24);
            edid[16] = 10;            // week 10
            edid[17] = 2020 - 1990;   // of 2020
            edid[18] = 1;             // version 1.3
            edid[19] = 3;
            edid[20] = 0x80;          // digital input
            edid[21] = 53;            // 53 x 30 cm
            edid[22] = 30;
            edid[23] = 120;           // gamma 2.2
            edid[24] = 0x0A;          // RGB colour, preferred timing in the first descriptor
            byte[] chromaticity = { 0xEE, 0x91, 0xA3, 0x54, 0x4C, 0x99, 0x26, 0x0F, 0x50, 0x54 };
            chromaticity.CopyTo(edid, 25);
            for (int i = 38; i < 54; i++)
            {
                edid[i] = 0x01;       // no standard timings
            }

            Resolutions.Descriptor(options.PreferredTiming).CopyTo(edid, 54);

            byte[] name = { 0x00, 0x00, 0x00, 0xFC, 0x00, 0x0A, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20 };
            byte[] text = Encoding.ASCII.GetBytes(options.MonitorName);
            int length = Math.Min(text.Length, 13);
            Array.Copy(text, 0, name, 5, length);
            if (length < 13)
            {
                name[5 + length] = 0x0A;
            }
            name.CopyTo(edid, 72);

            // Range limits: 23-76 Hz, 15-136 kHz, 600 MHz, no secondary timing formula.
            byte[] limits = { 0x00, 0x00, 0x00, 0xFD, 0x00, 23, 76, 15, 136, 60, 0x00, 0x0A, 0x20, 0x20, 0x20, 0x20, 0x20, 0x20 };
            limits.CopyTo(edid, 90);
            byte[] dummy = { 0x00, 0x00, 0x00, 0x10, 0x00 };
            dummy.CopyTo(edid, 108);

            edid[126] = 0;            // no extension
            int sum = 0;
            for (int i = 0; i < 127; i++)
            {
                sum += edid[i];
            }
            edid[127] = (byte)(256 - sum % 256);
            return edid;
        }

        // Drops bytes until 0xAA, then reads the rest of the header and the 2N nibble bytes.
        // Returns null when the port has ended.
        private byte[] ReadFrame()
        {
            int b;
            do
            {
                b = ReadByte();
                if (b < 0)
                {
                    return null;
                }
            }
            while (b != StartOfFrame);

            byte[] header = new byte[6];
            header[0] = StartOfFrame;
            if (!ReadBytes(header, 1, 5))
            {
                return null;
            }
            byte[] frame = new byte[6 + 2 * header[4]];
            header.CopyTo(frame, 0);
            if (!ReadBytes(frame, 6, frame.Length - 6))
            {
                return null;
            }
            return frame;
        }

        private bool ReadBytes(byte[] bytes, int offset, int count)
        {
            for (int i = offset; i < offset + count; i++)
            {
                int b = ReadByte();
                if (b < 0)
                {
                    return false;
                }
                bytes[i] = (byte)b;
            }
            return true;
        }

        // Reads in blocks larger than any stream buffer, so nothing read waits in the stream
        // while a reply is written.
        private int ReadByte()
        {
            if (readPosition == readLength)
            {
                readLength = port.Read(readBuffer, 0, readBuffer.Length);
                readPosition = 0;
                if (readLength <= 0)
                {
                    readLength = 0;
                    return -1;
                }
            }
            return readBuffer[readPosition++];
        }

        private void Answer(byte[] frame)
        {
            byte address = frame[1];
            byte command = frame[2];
            byte index = frame[3];
            if (address != 0 && address != options.Address)
            {
                return;
            }

            byte[] data = Unpack(frame);
            if (data == null || Checksum(address, command, index, data) != frame[5])
            {
                Send(BuildFrame(CmdError, command, new[] { ReasonBadFrame }));
                log.WriteLine("rx bad frame (command 0x" + command.ToString("X2") + ") -> error 1 (bad frame)");
                return;
            }

            List<byte[]> replies = new List<byte[]>();
            byte reason = Execute(command, index, data, replies);
            string request = "rx " + Describe(command, index, data);
            if (reason == Ok)
            {
                foreach (byte[] reply in replies)
                {
                    Send(reply);
                }
                log.WriteLine(request + " -> ok");
            }
            else
            {
                Send(BuildFrame(CmdError, command, new[] { reason }));
                log.WriteLine(request + " -> error " + reason + " (" + ReasonTexts[reason] + ")");
            }
        }

        // Carries out a checked request: adds its replies and returns Ok, or returns the reason
        // for refusing it (and changes nothing).
        private byte Execute(byte command, byte index, byte[] data, List<byte[]> replies)
        {
            switch (command)
            {
                case CmdGetDevAddrSoftVersion:
                    if (data.Length != 0)
                    {
                        return ReasonOutOfRange;
                    }
                    replies.Add(BuildFrame(command, 0, new[] { options.Address, options.SoftwareMajor, options.SoftwareMinor }));
                    return Ok;

                case CmdGetOutputStatus:
                    if (data.Length != 0)
                    {
                        return ReasonOutOfRange;
                    }
                    replies.Add(BuildFrame(command, 0, OutputStatus));
                    return Ok;

                case CmdGetActualOutput:
                    if (data.Length != 0)
                    {
                        return ReasonOutOfRange;
                    }
                    replies.Add(BuildFrame(command, 0, ActualOutput()));
                    return Ok;

                case CmdGetMonitorStatus:
                    if (data.Length != 0)
                    {
                        return ReasonOutOfRange;
                    }
                    replies.Add(BuildFrame(command, 0, MonitorStatus()));
                    return Ok;

                case CmdSetOutputStatus:
                    if (data.Length != 2 || !IsOutputValue(data[0], data[1]))
                    {
                        return ReasonOutOfRange;
                    }
                    OutputStatus[data[0]] = data[1];
                    replies.Add(BuildFrame(command, 0, new[] { data[0], OutputStatus[data[0]] }));
                    return Ok;

                case CmdSetOutputEncDec:
                    if (data.Length != 1 || data[0] > 1)
                    {
                        return ReasonOutOfRange;
                    }
                    OutputStatus[0] = data[0];
                    replies.Add(BuildFrame(command, 0, new[] { OutputStatus[0] }));
                    return Ok;

                case CmdGetDetailedTiming:
                    if (data.Length != 0 || index >= UserSlots)
                    {
                        return ReasonOutOfRange;
                    }
                    replies.Add(BuildFrame(command, index, UserTimings[index]));
                    return Ok;

                case CmdGetAllDetailedTimings:
                    if (data.Length != 0)
                    {
                        return ReasonOutOfRange;
                    }
                    for (byte slot = 0; slot < UserSlots; slot++)
                    {
                        replies.Add(BuildFrame(CmdGetDetailedTiming, slot, UserTimings[slot]));
                    }
                    return Ok;

                case CmdSetDetailedTiming:
                    return SetDetailedTiming(index, data, replies);

                case CmdGetMonitorEDID:
                    if (data.Length != 0)
                    {
                        return ReasonOutOfRange;
                    }
                    if (!options.MonitorConnected)
                    {
                        return ReasonNoMonitor;
                    }
                    byte[] edid = BuildEdid();
                    for (byte part = 0; part < 64; part++)
                    {
                        replies.Add(BuildFrame(command, part, new[] { edid[2 * part], edid[2 * part + 1] }));
                    }
                    return Ok;

                case CmdResetDevice:
                    if (data.Length != 0)
                    {
                        return ReasonOutOfRange;
                    }
                    Reset();
                    replies.Add(BuildFrame(command, 0, new byte[0]));
                    return Ok;

                default:
                    return ReasonUnknownCommand;
            }
        }

        // By hand: apply, 18 descriptor bytes. By predefined resolution: apply, code.
        private byte SetDetailedTiming(byte slot, byte[] data, List<byte[]> replies)
        {
            if (slot >= UserSlots || (data.Length != 19 && data.Length != 2) || data[0] > 1)
            {
                return ReasonOutOfRange;
            }

            byte[] timing = new byte[18];
            if (data.Length == 19)
            {
                Array.Copy(data, 1, timing, 0, 18);
            }
            else if (data[1] == Resolutions.Auto)
            {
                if (!options.MonitorConnected)
                {
                    return ReasonNoMonitor;
                }
                Array.Copy(BuildEdid(), 54, timing, 0, 18);
            }
            else if (data[1] < Resolutions.Count)
            {
                timing = Resolutions.Descriptor(data[1]);
            }
            else
            {
                return ReasonOutOfRange;
            }

            UserTimings[slot] = timing;
            if (data[0] == 1)
            {
                OutputStatus[1] = (byte)(FirstUserSlotResolution + slot);
            }
            replies.Add(BuildFrame(CmdSetDetailedTiming, slot, new byte[0]));
            return Ok;
        }

        private static bool IsOutputValue(byte item, byte value)
        {
            switch (item)
            {
                case 1:   // Resolution: 0..15 presets, 16..22 user slots, 23 native
                    return value <= 23;
                case 2:   // Pattern
                    return value <= 31;
                case 3:   // DeepColor
                    return value == 0 || value == 24 || value == 30 || value == 36;
                case 4:   // ColorSpace
                    return value <= 3;
                case 5:   // HdmiDvi
                    return value <= 2;
                case 6:   // AudioSample
                    return value <= 6;
                case 7:   // AudioBit
                    return value == 0 || value == 16 || value == 20 || value == 24;
                default:
                    return false;
            }
        }

        // DeepColor, ColorSpace, AudioSample, AudioBit as really sent: Auto (0) resolved.
        private byte[] ActualOutput()
        {
            byte deepColor = OutputStatus[3];
            if (deepColor == 0)
            {
                bool dvi = OutputStatus[5] == 2 || !options.MonitorConnected || !options.MonitorHdmi;
                byte[] depths = { 24, 24, 30, 36, 36 };
                deepColor = dvi ? (byte)24 : depths[options.MonitorDeepColor];
            }
            byte colorSpace = OutputStatus[4] == 0 ? (byte)1 : OutputStatus[4];
            byte audioSample = OutputStatus[6] == 0 ? (byte)2 : OutputStatus[6];
            byte audioBit = OutputStatus[7] == 0 ? (byte)24 : OutputStatus[7];
            return new[] { deepColor, colorSpace, audioSample, audioBit };
        }

        // Type (DVI 0, HDMI 1), HdcpStatus, DeepColorStatus, LoadStatus (1 HPD); all 0 without a monitor.
        private byte[] MonitorStatus()
        {
            if (!options.MonitorConnected)
            {
                return new byte[4];
            }
            return new[]
            {
                options.MonitorHdmi ? (byte)1 : (byte)0,
                options.MonitorHdcp ? (byte)1 : (byte)0,
                options.MonitorDeepColor,
                (byte)1
            };
        }

        // The data bytes of a frame, or null when one of its bytes is not a nibble.
        private static byte[] Unpack(byte[] frame)
        {
            byte[] data = new byte[frame[4]];
            for (int i = 0; i < data.Length; i++)
            {
                byte high = frame[6 + 2 * i];
                byte low = frame[7 + 2 * i];
                if (high > 0x0F || low > 0x0F)
                {
                    return null;
                }
                data[i] = (byte)(high << 4 | low);
            }
            return data;
        }

        // (address + command + index + N + every data byte) & 0xFF
        private static byte Checksum(byte address, byte command, byte index, byte[] data)
        {
            int sum = address + command + index + data.Length;
            foreach (byte b in data)
            {
                sum += b;
            }
            return (byte)sum;
        }

        private byte[] BuildFrame(byte command, byte index, byte[] data)
        {
            byte[] frame = new byte[6 + 2 * data.Length];
            frame[0] = StartOfFrame;
            frame[1] = options.Address;
            frame[2] = command;
            frame[3] = index;
            frame[4] = (byte)data.Length;
            frame[5] = Checksum(options.Address, command, index, data);
            for (int i = 0; i < data.Length; i++)
            {
                frame[6 + 2 * i] = (byte)(data[i] >> 4);
                frame[7 + 2 * i] = (byte)(data[i] & 0x0F);
            }
            return frame;
        }

        private void Send(byte[] frame)
        {
            port.Write(frame, 0, frame.Length);
            port.Flush();
        }

        private static string Describe(byte command, byte index, byte[] data)
        {
            switch (command)
            {
                case CmdGetDevAddrSoftVersion:
                    return "GetDevAddrSoftVersion";
                case CmdGetOutputStatus:
                    return "GetOutputStatus";
                case CmdGetActualOutput:
                    return "GetActualOutput";
                case CmdGetMonitorStatus:
                    return "GetMonitorStatus";
                case CmdSetOutputStatus:
                    return data.Length == 2 ? "SetOutputStatus item=" + data[0] + " value=" + data[1] : "SetOutputStatus N=" + data.Length;
                case CmdSetOutputEncDec:
                    return data.Length == 1 ? "SetOutputEncDec value=" + data[0] : "SetOutputEncDec N=" + data.Length;
                case CmdGetDetailedTiming:
                    return "GetDetailedTiming slot=" + index;
                case CmdGetAllDetailedTimings:
                    return "GetAllDetailedTimings";
                case CmdSetDetailedTiming:
                    if (data.Length == 2)
                    {
                        return "SetDetailedTiming slot=" + index + " apply=" + data[0] + " code=" + data[1];
                    }
                    if (data.Length == 19)
                    {
                        return "SetDetailedTiming slot=" + index + " apply=" + data[0] + " by hand";
                    }
                    return "SetDetailedTiming slot=" + index + " N=" + data.Length;
                case CmdGetMonitorEDID:
                    return "GetMonitorEDID";
                case CmdResetDevice:
                    return "ResetDevice";
                default:
                    return "command 0x" + command.ToString("X2");
            }
        }
    }
}
