namespace TransmitterLib
{
    // Where a log line goes: the PC side, the simulator side, or the general log
    public enum LoggerId
    {
        pcIn,
        pcOut,
        simIn,
        simOut,
        log
    }
}
