// Stands in for the device: its table of predefined resolutions (the codes of src/Resolution.cs and getProperResolutonValue in src/frmMain.cs),
// turned into 18-byte detailed timing descriptors.
using EDIDManager;

namespace DeviceStandIn
{
    internal static class Resolutions
    {
        public const int Count = 31;
        public const byte Auto = 27;

        // One row per code: pixel clock kHz, H active, H blank, H sync offset, H sync width,
        // V active (per field), V blank, V sync offset, V sync width, interlaced (1) or not (0).
        // Code 27 (Auto) has no row: it is the monitor's preferred timing.
        private static readonly int[][] Table =
        {
            new[] { 25175, 640, 160, 16, 96, 480, 45, 10, 2, 0 },        // 0 VGA_Tmg
            new[] { 25200, 640, 160, 16, 96, 480, 45, 10, 2, 0 },        // 1 VGA_60
            new[] { 40000, 800, 256, 40, 128, 600, 28, 1, 4, 0 },        // 2 SVGA_Tmg
            new[] { 35500, 800, 160, 48, 32, 600, 18, 3, 4, 0 },         // 3 SVGA_60
            new[] { 65000, 1024, 320, 24, 136, 768, 38, 3, 6, 0 },       // 4 XGA_Tmg
            new[] { 56000, 1024, 160, 48, 32, 768, 22, 3, 4, 0 },        // 5 XGA_60
            new[] { 64000, 1280, 160, 48, 32, 720, 21, 3, 5, 0 },        // 6 _720_Tmg
            new[] { 79500, 1280, 384, 64, 128, 768, 30, 3, 7, 0 },       // 7 WXGA_Tmg
            new[] { 74250, 1280, 370, 110, 40, 720, 30, 5, 5, 0 },       // 8 _720p_60
            new[] { 83500, 1280, 400, 72, 128, 800, 31, 3, 6, 0 },       // 9 WXGA
            new[] { 85500, 1366, 426, 70, 143, 768, 30, 3, 3, 0 },       // 10 WXGAp
            new[] { 108000, 1280, 408, 48, 112, 1024, 42, 1, 3, 0 },     // 11 SXGA_Tmg
            new[] { 138500, 1920, 160, 48, 32, 1080, 31, 3, 5, 0 },      // 12 _1080_Tmg
            new[] { 91000, 1280, 160, 48, 32, 1024, 30, 3, 7, 0 },       // 13 SXGA_60
            new[] { 162000, 1600, 560, 64, 192, 1200, 50, 1, 3, 0 },     // 14 UXGA_Tmg
            new[] { 74250, 1920, 280, 88, 44, 540, 22, 2, 5, 1 },        // 15 _1080i_60
            new[] { 74250, 1280, 700, 440, 40, 720, 30, 5, 5, 0 },       // 16 _720p_50
            new[] { 130250, 1600, 160, 48, 32, 1200, 35, 3, 4, 0 },      // 17 UXGAp
            new[] { 209250, 2048, 160, 48, 32, 1536, 44, 3, 4, 0 },      // 18 QXGA_Tmg
            new[] { 74250, 1920, 280, 88, 44, 1080, 45, 4, 5, 0 },       // 19 _1080p_30
            new[] { 74250, 1920, 720, 528, 44, 1080, 45, 4, 5, 0 },      // 20 _1080p_25
            new[] { 267250, 2048, 752, 152, 224, 1536, 56, 3, 4, 0 },    // 21 QXGA_60
            new[] { 74250, 1920, 720, 528, 44, 540, 22, 2, 5, 1 },       // 22 _1080i_50
            new[] { 148500, 1920, 280, 88, 44, 1080, 45, 4, 5, 0 },      // 23 _1080p_60
            new[] { 297000, 3840, 1660, 176, 88, 2160, 90, 8, 10, 0 },   // 24 _2160
            new[] { 297000, 3840, 560, 176, 88, 2160, 90, 8, 10, 0 },    // 25 _2160p_30
            new[] { 533250, 3840, 160, 48, 32, 2160, 62, 3, 5, 0 },      // 26 _2160p_60
            null,                                                        // 27 Auto
            new[] { 594000, 3840, 560, 176, 88, 2160, 90, 8, 10, 0 },    // 28 _3840x2160p_60
            new[] { 594000, 4096, 304, 88, 88, 2160, 90, 8, 10, 0 },     // 29 _4096x2160p_60
            new[] { 594000, 3840, 1440, 176, 88, 2160, 90, 8, 10, 0 },   // 30 _3840x2160p_50
        };

        // The descriptor of a predefined code 0..30 other than Auto.
        public static byte[] Descriptor(int code)
        {
            int[] t = Table[code];
            return CEA_Editor.Detailed_Timing.ToBytes(t[0], t[1], t[2], t[3], t[4], t[5], t[6], t[7], t[8], t[9] == 1);
        }
    }
}
