/*
 * Holds the byte codes for the device's predefined resolutions. Values 0 to 30 follow the order of
 * FrmUserResolutionConf's StandardResolutions, so a list position cast to byte is the code.
 */
namespace _840HXL_Controller
{
    /// <summary>
    /// Codes of the device's predefined resolutions, used to set up a user-defined slot.
    /// </summary>
    enum Resolution : byte
    {
        VGA_Tmg = 0,
        VGA_60 = 1,
        SVGA_Tmg = 2,
        SVGA_60 = 3,
        XGA_Tmg = 4,
        XGA_60 = 5,
        _720_Tmg = 6,
        WXGA_Tmg = 7,
        _720p_60 = 8,
        WXGA = 9,
        WXGAp = 10,
        SXGA_Tmg = 11,
        _1080_Tmg = 12,
        SXGA_60 = 13,
        UXGA_Tmg = 14,
        _1080i_60 = 15,
        _720p_50 = 16,
        UXGAp = 17,
        QXGA_Tmg = 18,
        _1080p_30 = 19,
        _1080p_25 = 20,
        QXGA_60 = 21,
        _1080i_50 = 22,
        _1080p_60 = 23,
        _2160 = 24,
        _2160p_30 = 25,
        _2160p_60 = 26,
        /// <summary>
        /// Position 27 in that list, the monitor's preferred timing.
        /// </summary>
        Auto = 27,
        _3840x2160p_60 = 28,
        _4096x2160p_60 = 29,
        _3840x2160p_50 = 30,
        /// <summary>
        /// SelectedResIndex returns this when a slot is given as a detailed timing.
        /// </summary>
        Custom = 255
    }
}
