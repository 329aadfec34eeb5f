namespace TransmitterLib
{
    // Implemented by the host program, which supplies the data and hears how a send ended
    public interface iComTransmitterListener
    {
        void sendDATA();

        void sendComplete();

        void configDataReceived(string data);
    }
}
