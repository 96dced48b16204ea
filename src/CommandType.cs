namespace _840HXL_Controller
{
    /// <summary>
    /// The commands whose replies the form waits for. Each value is the command's code in the
    /// frame, so a reply's code casts straight to its type.
    /// </summary>
    enum CommandType
    {
        Unknown = 0x00,
        GetDevAddrSoftVersion = 0x01,
        GetOutputStatus = 0x02,
        GetActualOutputStatus = 0x03,
        GetMonitorStatus = 0x04,
        SetOutputStatus = 0x05,
        SetOutputEncDec = 0x06,
        GetDetailedTiming = 0x07,
        SetDetailedTiming = 0x09,
        GetMonitorEDID = 0x0A,
        ResetDevice = 0x0B
    }
}
