namespace TransmitterLib
{
    // Implemented by the host program, which shows or hides the log window
    public interface iLoggerListener
    {
        void toggleLog();
    }
}
