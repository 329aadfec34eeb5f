/*
 * Plays the panel on Line to check the bytes the transmitter writes: the handshake start and
 * 67-byte frames answered by 'T', 'E' and 'D', the limit on resend requests, the timeout, the
 * plain and mahyaCubuk formats, a failed write, and config requests.
 */
using System;
using System.Linq;
using System.Text;
using Xunit;

public class TransmitterTests
{
    /// <summary>
    /// The values 3, 6, ..., 300 cut to a byte, so from i = 86 they wrap: 258 becomes 2.
    /// </summary>
    static byte[] data = Enumerable.Range(1, 100).Select(i => (byte)(i * 3)).ToArray();

    // 253, 64 data bytes padded with 252, their sum mod 256, the end marker
    static byte[] frame(int from, byte end)
    {
        // from 0 takes bytes 0 to 63; from 64 takes the last 36 and 28 bytes of 252 padding. The
        // byte cast keeps the sum mod 256, and the frame is 1 + 64 + 1 + 1 = 67 bytes.
        byte[] block = data.Skip(from).Concat(Enumerable.Repeat((byte)252, 64)).Take(64).ToArray();
        return new byte[] { 253 }.Concat(block).Concat(new[] { (byte)block.Sum(b => b), end }).ToArray();
    }

    [Fact]
    public void handshakeSendDeliversEveryFrameAndCompletes()
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            h.data = data;
            h.send();
            // Asking for 29 within 500 ms shows that only 28 arrive: ten marker bytes, then an
            // 18-byte header whose fourth byte is the panel number.
            byte[] start = line.read(29, 500);
            Assert.Equal(new byte[] { 254, 254, 254, 254, 254, 255, 255, 255, 255, 255, 0, 0, 0, 5 }, start.Take(14));
            Assert.Equal(28, start.Length);

            // 'T' starts the transfer, 'E' asks for the same frame again and 'D' moves on; the
            // last frame ends in 255, and only the 'D' after it completes the send and closes the
            // port.
            line.write((byte)'T');
            Assert.Equal(frame(0, 254), line.read(67));
            line.write((byte)'E');
            Assert.Equal(frame(0, 254), line.read(67));
            line.write((byte)'D');
            Assert.Equal(frame(64, 255), line.read(67));
            Assert.Equal(0, h.completes);
            line.write((byte)'D');

            Assert.True(h.pump(() => h.completes == 1 && !h.gui._transmitter.isPortOpen()));
            Assert.Empty(h.alerts);
        }
    }

    [Fact]
    public void fiveResendRequestsInARowEndTheSend()
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            h.data = data;
            h.send();
            line.read(28);
            line.write((byte)'T');
            line.read(67);
            // The first frame and four resends pass without an alert; the fifth 'E' in a row ends
            // the send.
            for (int i = 0; i < 4; i++)
            {
                line.write((byte)'E');
                Assert.Equal(frame(0, 254), line.read(67));
            }
            h.pump(() => false, 300);
            Assert.True(h.gui._transmitter.isPortOpen());
            Assert.Empty(h.alerts);

            line.write((byte)'E');
            Assert.True(h.pump(() => h.alerts.Count > 0 && !h.gui._transmitter.isPortOpen()));
            Assert.Equal(new[] { "Too many resend requests" }, h.alerts);
        }
    }

    [Fact]
    public void aSilentPanelEndsTheSendWithATimeout()
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            h.data = data;
            h.send();
            Assert.Equal(28, line.read(28).Length);

            // Without any reply the timeout comes within 6 s of the start.
            Assert.True(h.pump(() => h.alerts.Count > 0, 6000));
            Assert.Equal(new[] { "Timeout" }, h.alerts);
            Assert.False(h.gui._transmitter.isPortOpen());
            Assert.Equal(0, h.completes);
        }
    }

    [Fact]
    public void plainSendWritesHeaderDataAnd255OrDataAndZero()
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            h.gui.noProtocol(true);
            h.data = new byte[] { 1, 2, 3 };
            h.send();
            // Three bytes give 18 header bytes, the data and 255: 22, checked by asking for 23.
            byte[] sent = line.read(23, 500);
            Assert.Equal(22, sent.Length);
            Assert.Equal(new byte[] { 0, 0, 0, 5 }, sent.Take(4));
            Assert.Equal(new byte[] { 1, 2, 3, 255 }, sent.Skip(18));
            Assert.True(h.pump(() => h.completes == 1 && !h.gui._transmitter.isPortOpen()));

            // With nostart passed to send, only the data and a closing 0 go out: 4 bytes.
            h.nostart = true;
            h.send();
            Assert.Equal(new byte[] { 1, 2, 3, 0 }, line.read(23, 500));
        }
    }

    [Fact]
    public void mahyaCubukSendWritesFramesOf16PaddedWith255()
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            h.gui.mahyaCubuk(true);
            h.data = data.Take(20).ToArray();
            h.send();

            // Twenty bytes make FE FE 'e' FD, a first block of 16 and FD, then the last 4 and 13
            // bytes of 0xFF: 38 bytes, read with room for 39.
            byte[] expected = new byte[] { 0xFE, 0xFE, (byte)'e', 0xFD }.Concat(data.Take(16)).Concat(new byte[] { 0xFD })
                .Concat(data.Skip(16).Take(4)).Concat(Enumerable.Repeat((byte)0xFF, 13)).ToArray();
            Assert.Equal(expected, line.read(39, 500));
            Assert.True(h.pump(() => h.completes == 1 && !h.gui._transmitter.isPortOpen()));
        }
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void aPlainOrMahyaCubukSendWhoseWriteFailsIsNotCompleted(bool mahyaCubuk)
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            h.gui.noProtocol(true);
            h.gui.mahyaCubuk(mahyaCubuk);
            // more than the line holds while nobody reads it, so a write times out
            h.data = new byte[1 << 20];
            h.send();

            Assert.True(h.pump(() => h.alerts.Count > 0 && !h.gui._transmitter.isPortOpen(), 10000));
            Assert.Equal(new[] { "Port write failed" }, h.alerts);
            Assert.Equal(0, h.completes);
            // Reads until 300 ms pass with nothing arriving, so no bytes of the failed write are
            // left on the line.
            while (line.read(4096, 300).Length > 0)
            {
            }
        }
    }

    [Fact]
    public void configRequestsReachThePanelAndItsReplyTheListener()
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            h.gui._transmitter.sendConfigRequest(1);
            byte[] request = line.read(20, 500);
            // Request 1 carries 'D', 'M', 'H' and 11 after 254, 254, 254, 1 and is 19 bytes ending
            // in 255; the reply text reaches configDataReceived unchanged.
            Assert.Equal(new byte[] { 254, 254, 254, 1, (byte)'D', (byte)'M', (byte)'H', 11 }, request.Take(8));
            Assert.Equal(19, request.Length);
            Assert.Equal(255, request[18]);
            line.write(Encoding.ASCII.GetBytes("1:HELLO"));
            Assert.True(h.pump(() => h.config == "1:HELLO"));

            h.gui._transmitter.sendConfigRequest(2);
            DateTime now = DateTime.Now;
            request = line.read(20, 500);
            // Request 2 carries the day's tens and units, then the month's, so day 25 gives 2 and
            // 5.
            Assert.Equal(new byte[] { 254, 254, 254, 1, (byte)(now.Day / 10), (byte)(now.Day % 10), (byte)(now.Month / 10), (byte)(now.Month % 10) }, request.Take(8));
            Assert.Equal(19, request.Length);
            line.write(Encoding.ASCII.GetBytes("1:AGAIN"));
            Assert.True(h.pump(() => h.config == "1:AGAIN"));
        }
    }
}
