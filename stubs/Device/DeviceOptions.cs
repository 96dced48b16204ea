// Stands in for the device: the settings of the stand-in and of its simulated monitor,
// read from the command line.
using System;
using System.Globalization;

namespace DeviceStandIn
{
    public class DeviceOptions
    {
        public byte Address = 1;
        public byte SoftwareMajor = 1;
        public byte SoftwareMinor = 0;
        public bool MonitorConnected = true;
        public string MonitorName = "Bench 24";
        public string ManufacturerId = "ABC";
        public ushort ProductCode = 0x1234;
        public uint SerialNumber = 987654;
        public bool MonitorHdmi = true;
        public bool MonitorHdcp = true;
        public byte MonitorDeepColor = 3;   // MonitorStatus index: 0 none, 1 24 bit, 2 30, 3 36, 4 48
        public byte PreferredTiming = 23;   // a predefined resolution code, _1080p_60

        private const string Usage =
            "usage: DeviceStandIn.exe --port PATH [--address N] [--name TEXT] [--manufacturer ABC]\n" +
            "       [--product 0x1234] [--serial N] [--dvi] [--no-hdcp] [--deep-color 0..4]\n" +
            "       [--preferred CODE] [--no-monitor]";

        // Reads the options; prints the usage and exits with 2 on anything it cannot use.
        public static DeviceOptions Parse(string[] args, out string portPath)
        {
            DeviceOptions options = new DeviceOptions();
            portPath = null;
            try
            {
                for (int i = 0; i < args.Length; i++)
                {
                    switch (args[i])
                    {
                        case "--port":
                            portPath = Value(args, ref i);
                            break;
                        case "--address":
                            options.Address = (byte)Number(Value(args, ref i), byte.MaxValue);
                            break;
                        case "--name":
                            options.MonitorName = Value(args, ref i);
                            break;
                        case "--manufacturer":
                            options.ManufacturerId = Value(args, ref i).ToUpperInvariant();
                            if (options.ManufacturerId.Length != 3 || !IsLetters(options.ManufacturerId))
                            {
                                throw new FormatException();
                            }
                            break;
                        case "--product":
                            options.ProductCode = (ushort)Number(Value(args, ref i), ushort.MaxValue);
                            break;
                        case "--serial":
                            options.SerialNumber = (uint)Number(Value(args, ref i), uint.MaxValue);
                            break;
                        case "--dvi":
                            options.MonitorHdmi = false;
                            break;
                        case "--no-hdcp":
                            options.MonitorHdcp = false;
                            break;
                        case "--deep-color":
                            options.MonitorDeepColor = (byte)Number(Value(args, ref i), 4);
                            break;
                        case "--preferred":
                            options.PreferredTiming = (byte)Number(Value(args, ref i), Resolutions.Count - 1);
                            if (options.PreferredTiming == Resolutions.Auto)
                            {
                                throw new FormatException();
                            }
                            break;
                        case "--no-monitor":
                            options.MonitorConnected = false;
                            break;
                        default:
                            throw new FormatException();
                    }
                }
                if (portPath == null)
                {
                    throw new FormatException();
                }
            }
            catch (Exception e) when (e is FormatException || e is OverflowException)
            {
                Console.Error.WriteLine(Usage);
                Environment.Exit(2);
            }
            return options;
        }

        private static string Value(string[] args, ref int i)
        {
            if (i + 1 >= args.Length)
            {
                throw new FormatException();
            }
            i++;
            return args[i];
        }

        // A number in decimal or, with 0x, in hex, from 0 to max.
        private static long Number(string text, long max)
        {
            long value;
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
            {
                value = long.Parse(text.Substring(2), NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture);
            }
            else
            {
                value = long.Parse(text, NumberStyles.None, CultureInfo.InvariantCulture);
            }
            if (value > max)
            {
                throw new OverflowException();
            }
            return value;
        }

        private static bool IsLetters(string text)
        {
            foreach (char c in text)
            {
                if (c < 'A' || c > 'Z')
                {
                    return false;
                }
            }
            return true;
        }
    }
}
