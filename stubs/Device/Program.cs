// Stands in for the device: opens the device end of a serial link (a pty) and answers the
// program's frames on it until the link ends.
using System;
using System.IO;

namespace DeviceStandIn
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string portPath;
            DeviceOptions options = DeviceOptions.Parse(args, out portPath);

            FileStream port;
            try
            {
                // Buffer size 1: replies go out on Flush, reads go straight to the pty.
                port = new FileStream(portPath, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Console.Error.WriteLine("cannot open " + portPath + ": " + e.Message);
                return 1;
            }

            string monitor = options.MonitorConnected ? "\"" + options.MonitorName + "\"" : "none";
            Console.WriteLine("device stand-in on " + portPath + ", address " + options.Address + ", monitor " + monitor);
            using (port)
            {
                new Device(options, Console.Out).Run(port);
            }
            Console.WriteLine("port ended, stand-in stops");
            return 0;
        }
    }
}
