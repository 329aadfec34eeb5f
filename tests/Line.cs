using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO.Ports;

// The far end of /dev/ttyS80 (stubs/serial.sh), where a test plays the panel itself
class Line : IDisposable
{
    SerialPort port = new SerialPort("/dev/ttyS81", 2400);

    public Line()
    {
        port.ReadTimeout = 50;
        port.Open();
        port.DiscardInBuffer();
    }

    // What arrives within the time, up to count bytes
    public byte[] read(int count, int ms = 3000)
    {
        List<byte> bytes = new List<byte>();
        Stopwatch watch = Stopwatch.StartNew();
        while (bytes.Count < count && watch.ElapsedMilliseconds < ms)
        {
            try
            {
                bytes.Add((byte)port.ReadByte());
            }
            catch (TimeoutException)
            {
            }
        }
        return bytes.ToArray();
    }

    public void write(params byte[] bytes)
    {
        port.Write(bytes, 0, bytes.Length);
    }

    public void Dispose()
    {
        port.Close();
    }
}
