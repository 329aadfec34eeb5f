namespace TransmitterLib
{
    // The class stores shared settings for transmitting and receiving data
    public class Settings
    {
        /// <summary>
        /// Mutable static shared by all readers; changes apply program-wide at run time.
        /// </summary>
        public static int packetSize = 64;


        // toggle on to write logs
        public static bool loggerOn = false;

    }
}
