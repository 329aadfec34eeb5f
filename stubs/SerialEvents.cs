// Stand-in for the event thread of .NET Framework's SerialPort. Mono never raises
// SerialPort.DataReceived, so under Mono one background thread a port of the control raises it,
// one call at a time, while the port is open and bytes wait to be read.
using System;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace TransmitterLib
{
    public class SerialEvents
    {
        public static void start(TransmitterGUI gui)
        {
            if (Type.GetType("Mono.Runtime") == null)
                return;

            foreach (object owner in new object[] { gui._transmitter, gui._simTransmitter })
            {
                SerialPort port = (SerialPort)owner.GetType().GetField("_port", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
                Thread thread = new Thread(() => watch(gui, port));
                thread.IsBackground = true;
                thread.Start();
            }
        }

        private static void watch(TransmitterGUI gui, SerialPort port)
        {
            MethodInfo raise = typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { typeof(SerialDataReceivedEventArgs) }, null);
            object args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { SerialData.Chars }, null);

            while (!gui.IsDisposed)
            {
                try
                {
                    if (port.IsOpen && port.BytesToRead > 0)
                        raise.Invoke(port, new object[] { args });
                }
                catch (Exception)
                {
                }
                Thread.Sleep(10);
            }
        }
    }
}
