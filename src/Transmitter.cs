/*
 * Uploads the contents of byteListToSend to a device over a serial port, and also sends
 * configuration requests and scans ports for a responding device. send picks one of three paths.
 * Two of them write everything in one go: a fixed 16-byte framed dump (sendMahyaCubuk) or a plain
 * write (sendPlain). The third is a handshake: send writes a preamble and an 18-byte header, then
 * port_DataReceived answers each reply byte from the device ('T', 'D' or 'E') by calling sendStep,
 * which writes one framed block. Progress through the upload lives in the shared fields _count,
 * receiving, aborted, transmitting and _resendCount, and reset clears them all. send and
 * sendConfigRequest swap the DataReceived handler, so that replies go either to the block
 * handshake or to the config reader.
 */
using System.IO.Ports;
using System;
using System.Collections.Generic;
using System.Drawing;               //for Color
using System.Text;
using System.Windows.Forms;
using Utils;
using System.Threading;

namespace TransmitterLib
{
    public class Transmitter
    {
        //----------------------------------------------------		
        public List<byte> byteListToSend;
        /// <summary>
        /// Set only on the handshake path of send and cleared by reset; while it is true,
        /// sendConfigRequest does nothing.
        /// </summary>
        public bool transmitting;
        //----------------------------------------------------	
        private int _blinkCounter;
        /// <summary>
        /// Base colour for logging incoming bytes; byteReceived inverts it once every packet-size
        /// bytes.
        /// </summary>
        private Color _nextColor;
        /// <summary>
        /// Counts consecutive 'E' (resend) replies; a 'D' reply or any reset sets it back to zero.
        /// </summary>
        private int _resendCount;
        private SerialPort _port;
        private iComTransmitterListener app;
        /// <summary>
        /// Offset into byteListToSend where the next block starts; sendStep advances it by one
        /// packet size and moves it back one packet on a resend.
        /// </summary>
        private int _count;
        /// <summary>
        /// Becomes true when the device's 'T' start byte arrives; the 'D' and 'E' replies are acted
        /// on only while it is set.
        /// </summary>
        private bool receiving;
        /// <summary>
        /// Holds only the seconds part of the current time (0 to 59), not a full timestamp; it is
        /// refreshed on each successful write path and each recognised reply.
        /// </summary>
        public int lastValidDataTime;
        TransmitterGUI gui;
        /// <summary>
        /// Optional 14-byte header payload; getStartupProtocol uses it only when its length is
        /// exactly 14 and otherwise sends date and time digits.
        /// </summary>
        private byte[] prog14;
        /// <summary>
        /// Set at the start of closePort so that the read loop in port_DataReceived stops; reset
        /// clears it.
        /// </summary>
        private bool aborted;

        public Transmitter(iComTransmitterListener _app, TransmitterGUI gui)
        {
            // The port name and baud given here are placeholders in effect, because openPort takes
            // both from the GUI before each open.
            _nextColor = Color.Red;
            _port = new SerialPort("COM1", 9600, Parity.None, 8, StopBits.One);
            Functions.LogMethod("new");
            app = _app;
            byteListToSend = new List<byte>();
            this.gui = gui;

            // With 500 ms timeouts, a stalled ReadByte or Write throws TimeoutException instead of
            // blocking; the surrounding catch blocks turn that into a user alert.
            _port.ReadBufferSize = 1024;
            _port.WriteBufferSize = 1024;
            _port.ReadTimeout = 500;
            _port.WriteTimeout = 500;
        }
       
        public bool openPort()
        {
            Functions.LogMethod("openPort");
            gui.Cursor = Cursors.WaitCursor;
            try
            {
                // Name and baud are read again on every open, so a changed GUI selection takes
                // effect at the next open; on any failure the user is alerted and false is
                // returned, with the cursor restored on both paths.
                _port.PortName = gui.getSelectedCom();
                _port.BaudRate = gui.getBaudRate();
                _port.Open();
            }
            catch
            {
                Functions.showUserAlert("Can not open port " + _port.PortName, "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                gui.Cursor = Cursors.Default;
                return false;
            }
            gui.Cursor = Cursors.Default;
            return true;
        }


        public bool closePort()
        {
            Functions.LogMethod("closePort");
            // aborted is raised first so a running port_DataReceived loop stops taking bytes
            // before the buffers are discarded and the port is closed.
            aborted = true;

            gui.Cursor = Cursors.WaitCursor;

            // A port that is already closed only has its transfer state reset and counts as a
            // successful close.
            if (!_port.IsOpen)
            {
                reset();
                gui.Cursor = Cursors.Default;
                return true;
            }

            try
            {
                // Buffer discard and close together block the calling thread for about 1.05 s (400
                // + 350 + 300 ms). A discard failure alerts but still goes on to the close
                // attempt, and false is returned only when Close itself throws.
                Thread.Sleep(400);
                _port.DiscardOutBuffer();
                _port.DiscardInBuffer();
            }
            catch
            {
                Functions.showUserAlert("Port Can not be closed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                gui.Cursor = Cursors.Default;

                reset();
            }

            try
            {
                Thread.Sleep(350);
                _port.Close();
                Thread.Sleep(300);
                reset();
            }
            catch
            {
                Functions.showUserAlert("Port Can not be closed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                gui.Cursor = Cursors.Default;
                reset();
                return false;
               
            }
            gui.Cursor = Cursors.Default;
            return true;
        }


        public bool isPortOpen()
        {
            return _port.IsOpen;
        }


        public void setProgramData(byte[] prog14)
        {
            // Kept by reference and read by every later startup header, including the ones sent
            // during port detection.
            this.prog14 = prog14;
        }

        public static byte[] StringToByteArray(string hex)
        {
            // Each pair of hex digits becomes one byte, for example "0AFF" gives {0x0A, 0xFF}. An
            // odd-length string makes the last Substring call throw ArgumentOutOfRangeException,
            // and a non-hex pair makes Convert.ToByte throw FormatException.
            int NumberChars = hex.Length;
            byte[] bytes = new byte[NumberChars / 2];
            for (int i = 0; i < NumberChars; i += 2)
                bytes[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            return bytes;
        }



        public void sendConfigRequest(int i)
        {
            byte[] bytes = null;
            // Refused while a handshake upload is in progress; a closed port is opened first, and
            // the request is abandoned if that open fails.
            if (transmitting) return;

            if (!_port.IsOpen)
            {
                if (!openPort())
                {
                    return;
                }
            }

            // Removing both handlers before adding one leaves exactly one DataReceived handler
            // attached however often this runs, because removing a handler that is not attached
            // does nothing.
            _port.DataReceived -= port_DataReceived;
            _port.DataReceived -= port_DataReceived_Config;
            _port.DataReceived += port_DataReceived_Config;

            // 1 selects the 'D','M','H' request and 2 the date/time request; any other value
            // selects no request.
            if (i == 1)
            {
                bytes = getRequestConfigProtocolDMT();
            }
            else if (i == 2)
            {
                bytes = getRequestConfigProtocol();
            }

            try
            {
                // Nothing is written while the line is in break state, though lastValidDataTime is
                // still refreshed; the reply is read by port_DataReceived_Config.
                if (!_port.BreakState)
                {
                    if (_port.IsOpen)
                        _port.Write(bytes, 0, bytes.Length);
                }
                lastValidDataTime = DateTime.Now.Second;
            }
            catch (Exception)
            {
                Functions.showUserAlert("Port write failed", "error",
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }



        //-----------------SEND ZONE------------------------------------
        //--------------------------------------------------------------

        public void send(int totalBytes, bool nostart, int startupbyte)
        {
            // totalBytes only sets the progress bar maximum. nostart and startupbyte matter only
            // on the plain and handshake paths, and the handshake path takes its data from
            // byteListToSend, block by block.
            Functions.LogMethod("send");
            byte[] bytes = null;

            // The block-handshake handler is attached before the mode is chosen, so it stays
            // attached on the plain and fixed-frame paths too; on the plain path it returns at
            // once.
            _port.DataReceived -= port_DataReceived_Config;
            _port.DataReceived -= port_DataReceived;
            _port.DataReceived += port_DataReceived;
            gui.getProgressBar().Maximum = totalBytes;

            _blinkCounter = 0;

            // The fixed-frame and plain paths do not check transmitting and do not call reset
            // before writing.
            if (gui.mahyacubuk)
            {
                sendMahyaCubuk();
                return;
            }

            if (gui.isProtocolDisabled())
            {
                sendPlain(startupbyte, nostart);
                return;
            }

            // On the handshake path a closed port makes send return without any alert, unlike the
            // other write paths.
            if (!_port.IsOpen) return;
            reset();

            // Only the header is written here; the data blocks follow later from
            // port_DataReceived, once the device answers 'T'.
            transmitting = true;
            if (isPortOpen())
                gui.DisableSendButtons(true);
            _count = 0;

            byte[] buf = getStartupProtocol(prog14, startupbyte);
            bytes = new byte[buf.Length + 10];
            // The frame is five 0xFE bytes, then five 0xFF bytes, then the 18-byte startup header,
            // 28 bytes in all.
            bytes[0] = 0xFE;
            bytes[1] = 0xFE;
            bytes[2] = 0xFE;
            bytes[3] = 0xFE;
            bytes[4] = 0xFE;
            bytes[5] = 0xFF;
            bytes[6] = 0xFF;
            bytes[7] = 0xFF;
            bytes[8] = 0xFF;
            bytes[9] = 0xFF;

            int i;
            for (i = 0; i < buf.Length; i++)
            {
                bytes[i + 10] = buf[i];
            }

            try
            {
                if (!_port.BreakState)
                {
                    if (_port.IsOpen)
                        _port.Write(bytes, 0, bytes.Length);
                }
                lastValidDataTime = DateTime.Now.Second;
            }
            catch (Exception)
            {
                Functions.showUserAlert("Port write failed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private byte[] getStartupProtocol(byte[] prog14, int startupbyte)
        {
            // Builds 18 bytes: the startup byte three times, the panel number, then 14 bytes taken
            // either from prog14 or from the current date and time. The date and time are written
            // as single decimal digit values, not ASCII characters: 09:05:42 becomes 0,9,0,5,4,2
            // in bytes 12 to 17, and the year fills bytes 8 to 11 one digit each.
            Functions.LogMethod("getStartupProtocol");
            byte[] bytes = new byte[18];
            DateTime dt = DateTime.Now;
            int i;
            // The int values are cast to byte without a range check, so values above 255 keep only
            // their low 8 bits.
            bytes[0] = (byte)startupbyte;
            bytes[1] = (byte)startupbyte;
            bytes[2] = (byte)startupbyte;
            bytes[3] = (byte)gui.getPanelNo();
            // A null prog14 or one of the wrong length falls back to the timestamp; no error is
            // raised.
            if (prog14 == null || prog14.Length != 14)
            {
                bytes[4] = (byte)(dt.Day / 10);
                bytes[5] = (byte)(dt.Day % 10);
                bytes[6] = (byte)(dt.Month / 10);
                bytes[7] = (byte)(dt.Month % 10);
                bytes[8] = (byte)(dt.Year / 1000);
                bytes[9] = (byte)(dt.Year / 100 % 10);
                bytes[10] = (byte)(dt.Year % 100 / 10);
                bytes[11] = (byte)(dt.Year % 10);
                bytes[12] = (byte)(dt.Hour / 10);
                bytes[13] = (byte)(dt.Hour % 10);
                bytes[14] = (byte)(dt.Minute / 10);
                bytes[15] = (byte)(dt.Minute % 10);
                bytes[16] = (byte)(dt.Second / 10);
                bytes[17] = (byte)(dt.Second % 10);
            }
            else
            {
                bytes[4] = prog14[0];
                bytes[5] = prog14[1];
                bytes[6] = prog14[2];
                bytes[7] = prog14[3];
                bytes[8] = prog14[4];
                bytes[9] = prog14[5];
                bytes[10] = prog14[6];
                bytes[11] = prog14[7];
                bytes[12] = prog14[8];
                bytes[13] = prog14[9];
                bytes[14] = prog14[10];
                bytes[15] = prog14[11];
                bytes[16] = prog14[12];
                bytes[17] = prog14[13];
            }
            // Each outgoing byte is logged followed by a "-" separator.
            for (i = 0; i < bytes.Length; i++)
            {
                gui._logger.SetLogText(bytes[i], Color.GreenYellow, LoggerId.pcOut);
                gui._logger.SetLogText("-", Color.GreenYellow, LoggerId.pcOut, true);
            }
            return bytes;
        }

        private byte[] getRequestConfigProtocol()
        {
            // Builds 19 bytes: three 254 bytes, the panel number, the same 14 date/time digit
            // layout as the startup header, and a closing 255.
            Functions.LogMethod("getRequestConfigProtocol");
            byte[] bytes;
            bytes = new byte[19];
            DateTime dt = DateTime.Now;
            bytes[0] = 254;
            bytes[1] = 254;
            bytes[2] = 254;
            bytes[3] =(byte) gui.getPanelNo();
            bytes[4] = (byte)(dt.Day / 10);
            bytes[5] = (byte)(dt.Day % 10);
            bytes[6] = (byte)(dt.Month / 10);
            bytes[7] = (byte)(dt.Month % 10);
            bytes[8] = (byte)(dt.Year / 1000);
            bytes[9] = (byte)(dt.Year / 100 % 10);
            bytes[10] = (byte)(dt.Year % 100 / 10);
            bytes[11] = (byte)(dt.Year % 10);
            bytes[12] = (byte)(dt.Hour / 10);
            bytes[13] = (byte)(dt.Hour % 10);
            bytes[14] = (byte)(dt.Minute / 10);
            bytes[15] = (byte)(dt.Minute % 10);
            bytes[16] = (byte)(dt.Second / 10);
            bytes[17] = (byte)(dt.Second % 10);
            bytes[18] = 255;
            for (int i = 0; i < bytes.Length; i++)
            {
                gui._logger.SetLogText(bytes[i], Color.GreenYellow, LoggerId.pcOut);
                gui._logger.SetLogText("-", Color.GreenYellow, LoggerId.pcOut, true);
            }
            return bytes;
        }

        private byte[] getRequestConfigProtocolDMT()
        {
            // Same 19-byte layout as getRequestConfigProtocol, except that bytes 4 to 7 hold 'D',
            // 'M', 'H' and 11 in place of the day and month digits; the year and time digits and
            // the closing 255 are unchanged.
            Functions.LogMethod("getRequestConfigProtocolDMT");
            byte[] bytes;
            bytes = new byte[19];
            DateTime dt = DateTime.Now;
            bytes[0] = 254;
            bytes[1] = 254;
            bytes[2] = 254;
            bytes[3] = (byte)gui.getPanelNo();
            bytes[4] = (byte)'D';
            bytes[5] = (byte)'M';
            bytes[6] = (byte)'H';
            bytes[7] = 11;
            bytes[8] = (byte)(dt.Year / 1000);
            bytes[9] = (byte)(dt.Year / 100 % 10);
            bytes[10] = (byte)(dt.Year % 100 / 10);
            bytes[11] = (byte)(dt.Year % 10);
            bytes[12] = (byte)(dt.Hour / 10);
            bytes[13] = (byte)(dt.Hour % 10);
            bytes[14] = (byte)(dt.Minute / 10);
            bytes[15] = (byte)(dt.Minute % 10);
            bytes[16] = (byte)(dt.Second / 10);
            bytes[17] = (byte)(dt.Second % 10);
            bytes[18] = 255;
            for (int i = 0; i < bytes.Length; i++)
            {
                gui._logger.SetLogText(bytes[i], Color.GreenYellow, LoggerId.pcOut);
                gui._logger.SetLogText("-", Color.GreenYellow, LoggerId.pcOut, true);
            }
            return bytes;
        }
        //-----------------UPDATE SEND ZONE-----------------------------
        //--------------------------------------------------------------
        private void byteReceived(int b)
        {
            Functions.LogMethod("byteReceived");
            // For a non-negative counter this is true whenever _blinkCounter is a multiple of the
            // packet size, including the first byte. The initial Red (255,0,0) is therefore
            // inverted to Cyan (0,255,255) before anything is logged.
            if ((_blinkCounter + Settings.packetSize) % Settings.packetSize == 0) _nextColor = Color.FromArgb(255 - _nextColor.R, 255 - _nextColor.G, 255 - _nextColor.B);
            // Bytes alternate between the base colour and a darker shade; integer maths gives
            // 255/3*2 = 170, so Cyan alternates with (0,170,170).
            if (_blinkCounter % 2 == 0)
                gui._logger.SetLogText(b, _nextColor, LoggerId.pcIn);
            else
                gui._logger.SetLogText(b, Color.FromArgb(_nextColor.R / 3 * 2, _nextColor.G / 3 * 2, _nextColor.B / 3 * 2), LoggerId.pcIn);
            _blinkCounter++;
        }
        private void sendStep(bool resend)
        {
            // Writes one block frame: a 253 start byte, exactly packet-size data bytes padded with
            // 252, a one-byte checksum, then 255 if no data remains after this block or 254 if it
            // does. For example, with a packet size of 16 and 40 bytes, blocks start at offsets 0,
            // 16 and 32. The third block holds 8 data bytes and 8 pad bytes, after which _count is
            // 48 and the end marker is 255.
            Functions.LogMethod("sendStep");
            if (!resend)
                gui.UpdateProgressBar();
            if (resend)
            {
                // A resend moves _count back one packet so the block just sent is rebuilt and sent
                // again; the progress bar moves only for new blocks.
                _count -= Settings.packetSize;
                gui._logger.SetLogText("<------- " + "Resending...  ", Color.Red, LoggerId.pcOut, true);
            }

            // The rewind above takes effect even when the port is closed and the method returns
            // here.
            byte[] b = new byte[Settings.packetSize];
            if (!_port.IsOpen) return;

            int count = 0;

            //-------------fill the next block, pad the rest
            for (count = 0; count < Settings.packetSize && _count + count < byteListToSend.Count; count++)
                b[count] = byteListToSend[_count + count];
            // Any part of the buffer beyond the remaining data is padded with 252.
            for (; count < Settings.packetSize; count++)
                b[count] = 252;

            //-----------------send block start
            byte[] start = new byte[1];
            // Each of the four writes has its own try: a failure alerts the user and the method
            // still goes on to the next part of the frame.
            start[0] = 253;
            try
            {
                gui._logger.SetLogText(start[0], Color.Blue, LoggerId.pcOut);
                gui._logger.SetLogText("-", Color.Blue, LoggerId.pcOut, true);
                _port.Write(start, 0, 1);
            }
            catch (Exception)
            {
                Functions.showUserAlert("Port write failed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //-------------then send the block
            try
            {
                // Only the logging runs per byte; the block itself goes out in the single Write
                // after the loop.
                for (count = 0; count < b.Length; count++)
                {
                    if (resend)
                    {
                        gui._logger.SetLogText(b[count], Color.Red, LoggerId.pcOut);
                        gui._logger.SetLogText("<----- " + "Resend ", Color.Red, LoggerId.pcOut, true);
                    }
                    else
                    {
                        gui._logger.SetLogText(b[count], Color.AntiqueWhite, LoggerId.pcOut);
                        gui._logger.SetLogText("-", Color.AntiqueWhite, LoggerId.pcOut, true);
                    }
                }
                _port.Write(b, 0, Settings.packetSize);
            }
            catch (Exception)
            {
                Functions.showUserAlert("Port write failed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            //----------------send checksum
            byte[] checksum = new byte[1];
            // The checksum is the sum of all packet-size bytes, padding included, wrapping mod 256
            // because it is kept in a byte; for example 200 + 100 leaves 44.
            for (count = 0; count < Settings.packetSize; count++)
                checksum[0] += b[count];
            try
            {
                gui._logger.SetLogText(checksum[0], Color.Blue, LoggerId.pcOut);
                gui._logger.SetLogText("-", Color.Blue, LoggerId.pcOut, true);
                _port.Write(checksum, 0, 1);
            }
            catch (Exception)
            {
                Functions.showUserAlert("Port write failed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            // _count is advanced before the end marker is chosen, so isLastPacket reports whether
            // any data remains after this block.
            _count += Settings.packetSize;

            //----------------send end marker
            byte[] endMarker = new byte[1];
            if (isLastPacket())
                endMarker[0] = 255;
            else
                endMarker[0] = 254;
            try
            {
                gui._logger.SetLogText(endMarker[0], Color.Blue, LoggerId.pcOut);
                gui._logger.SetLogText("-", Color.Blue, LoggerId.pcOut, true);
                _port.Write(endMarker, 0, 1);
            }
            catch (Exception)
            {
                Functions.showUserAlert("Port write failed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }



        //send data for mahyacubuk
        private void sendMahyaCubuk()
        {
            // Writes without any handshake: the header FE FE 'e', then 17-byte frames (0xFD
            // followed by 16 data bytes), then a single 0xFF. With 20 bytes there are two frames,
            // and the second holds 4 data bytes and 12 0xFF fillers; an empty list sends only the
            // header and the closing 0xFF.
            Functions.LogMethod("sendMahyaCubuk");
            if (!_port.IsOpen) return;

            byte[] buf = new byte[3];
            buf[0] = 0xFE;
            buf[1] = 0xFE;
            buf[2] = (byte)'e';

            try
            {
                _port.Write(buf, 0, buf.Length);
                
                int i;
                for ( i = 0; i < byteListToSend.Count; i += 16)
                {
                    byte[] pbytes = new byte[16 + 1];
                    pbytes[0] = 0xfd;
                    for (int j = 0; j < 16; j++)
                    {
                        try
                        {
                        // An index past the end of the list throws, and the catch pads that
                        // position with 0xFF.
                        pbytes[j + 1] = byteListToSend[i + j];
                        }
                        catch
                        {
                            pbytes[j + 1] = 0xff;
                        }
                    }
                    _port.Write(pbytes, 0, pbytes.Length);
                }
                // A failed write anywhere alerts the user, signals the GUI to close the port and
                // skips sendComplete.
                _port.Write(new byte[] { 0xff }, 0, 1);
            }
            catch
            {
                Functions.showUserAlert("Port write failed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                gui.setClosePortSignal(true);
                return;
            }

            // When the always-open box is checked the port stays open and only the transfer state
            // is cleared; otherwise the GUI is asked to close the port.
            if (gui.checkBoxAllwaysOpen.Checked)
                reset();
            else
                gui.setClosePortSignal(true);

            sendComplete();
            _resendCount = 0;
        }

        private void sendPlain(int startupbyte, bool noStart = false)
        {
            // Writes the optional 18-byte startup header and then the whole list in one Write,
            // without waiting for replies; noStart skips the header.
            Functions.LogMethod("sendPlain");
            byte[] bytes = null;
            if (!_port.IsOpen) return;

            byte[] addArr = new byte[0];
            // With noStart the header array stays empty, so the first Write sends zero bytes.
            if (!noStart)
                addArr = getStartupProtocol(prog14, startupbyte);

            try
            {
                _port.Write(addArr, 0, addArr.Length);
                // The array has one slot beyond the data for a 255 terminator, which is written
                // into it only when the header was sent.
                bytes = new byte[byteListToSend.Count + 1];
                for (int i = 0; i < byteListToSend.Count; i++)
                {
                    bytes[i] = byteListToSend[i];
                    gui._logger.SetLogText(bytes[i], Color.Orange, LoggerId.pcOut);
                    gui._logger.SetLogText("-", Color.Orange, LoggerId.pcOut, true);
                }
                if (!noStart)
                {
                    bytes[byteListToSend.Count] = 255;
                    gui._logger.SetLogText(255, Color.Blue, LoggerId.pcOut);
                    gui._logger.SetLogText("-", Color.Blue, LoggerId.pcOut, true);

                }
                _port.Write(bytes, 0, bytes.Length);
            }
            catch
            {
                Functions.showUserAlert("Port write failed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                gui.setClosePortSignal(true);
                return;
            }

            // Completion works as on the fixed-frame path: the port is kept open or the GUI is
            // asked to close it, and then sendComplete notifies the listener.
            if (gui.checkBoxAllwaysOpen.Checked)
                reset();
            else
                gui.setClosePortSignal(true);

            sendComplete();
            _resendCount = 0;
        }



        private void reset()
        {
            // Returns to the idle state: no session and no abort, buttons enabled, offset,
            // progress and resend count at zero. closePort, the completion paths and the start of
            // a handshake send all call it.
            Functions.LogMethod("reset");
            aborted = false;
            receiving = false;
            gui.DisableSendButtons(false);
            _count = 0;
            gui.ZeroProgressBar();
            transmitting = false;
            _resendCount = 0;
        }



        //-----------------SEND/RECEIVE DATA-----------------
        private void port_DataReceived_Config(object sender, SerialDataReceivedEventArgs e)
        {
            // The 200 ms wait gives the device time to send its reply before reading starts; the
            // buffer is then drained byte by byte with a 5 ms pause before each read, until none
            // are left.
            Thread.Sleep(200);
            List<byte> byteList = new List<byte>();
            if (!_port.IsOpen) return;
            // A read error shows its message and the loop tries again, and the loop ends as soon
            // as BytesToRead is zero or the port closes.
            while (_port.IsOpen)
            {
                Thread.Sleep(5);
                try
                {
                    if (_port.BytesToRead == 0) break;
                    byteList.Add((byte)_port.ReadByte());
                }
                catch (Exception e1)
                {
                    MessageBox.Show(e1.Message);
                }
            }
            // Bytes are decoded as ASCII, so any byte above 127 becomes '?'.
            app.configDataReceived(Encoding.ASCII.GetString(byteList.ToArray()));
        }

        void port_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            // Does nothing when the protocol is disabled or after closePort has raised aborted; it
            // then reads bytes one at a time until the input buffer is empty.
            Functions.LogMethod("port_DataReceived");
            if (gui.isProtocolDisabled()) return;
            if (aborted) return;

            bool exception = false;
            if (_port.IsOpen == false) return;

            // A read failure sets exception and b = 0; no branch matches 0, so the loop ends after
            // the alert.
            while (!aborted && !exception)
            {
                if (_port.IsOpen == false) return;

                int b = 0;
                try
                {
                    if (_port.BytesToRead == 0) return;
                    b = _port.ReadByte();
                }
                catch (Exception)
                {
                    Functions.showUserAlert("Port read failed", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    exception = true;
                    b = 0x00;
                }

                // Replies are read as 84 'T' (start), 68 'D' (next block) and 69 'E' (resend), and
                // any other byte is skipped. With 16-byte packets and 40 bytes: 'T' sends block 0,
                // 'D' sends block 1, 'D' sends block 2 with end marker 255, and the next 'D' finds
                // isLastPacket true and completes the transfer.
                if (!receiving && b == 84)//T
                {
                    lastValidDataTime = DateTime.Now.Second;
                    receiving = true;
                    gui._logger.SetLogText(b, Color.Orange, LoggerId.pcIn);
                    gui._logger.SetLogText("<---------- START ----------> ", Color.Orange, LoggerId.pcIn, true);
                    sendStep(false);
                }
                else if (receiving && b == 68 && !isLastPacket())//D
                {
                    // This branch also resets the count of consecutive resend replies.
                    lastValidDataTime = DateTime.Now.Second;
                    gui._logger.SetLogText(b, Color.Purple, LoggerId.pcIn);
                    gui._logger.SetLogText("-", Color.Purple, LoggerId.pcIn, true);
                    sendStep(false);
                    _resendCount = 0;
                }
                else if (receiving && b == 69)//E
                {
                    lastValidDataTime = DateTime.Now.Second;
                    gui._logger.SetLogText(b, Color.Purple, LoggerId.pcIn);
                    gui._logger.SetLogText("<------------- RESEND ----------------> ", Color.Purple, LoggerId.pcIn, true);
                    sendStep(true);
                    _resendCount++;
                    // The count rises after each resend, so the fifth 'E' in a row takes it to 5
                    // and signals the GUI to close the port, after that block has already been
                    // resent.
                    if (_resendCount > 4)
                    {
                        gui.setClosePortSignal(true);
                        Functions.showUserAlert("Too many resend requests", "error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    // The method returns after an 'E', so any further bytes in the buffer are not
                    // read in this call.
                    return;
                }
                else if (receiving && b == 68)//D, last block
                {
                    // Ends the upload: the port is kept open and the state reset, or the GUI is
                    // asked to close the port, and then the listener is told the send is complete.
                    lastValidDataTime = DateTime.Now.Second;
                    gui._logger.SetLogText(b, Color.Purple, LoggerId.pcIn);
                    gui._logger.SetLogText("<---------- ALL ROUNDS COMPLETE ----------> ", Color.Purple, LoggerId.pcIn, true);
                    if (gui.checkBoxAllwaysOpen.Checked)
                        reset();
                    else
                        gui.setClosePortSignal(true);
                    sendComplete();
                    _resendCount = 0;
                    return;
                }
            }
        }



        private void sendComplete()
        {
            Functions.LogMethod("send complete called");
            app.sendComplete();
        }



        private bool isLastPacket()
        {
            // Also true at once for an empty list: 'T' then sends one block of pure padding, and
            // the first 'D' completes the upload.
            return (_count >= byteListToSend.Count);
        }

        private void setByteList(List<byte> _byteListToSend)
        {
            // Replaces the list reference rather than copying its contents.
            byteListToSend = _byteListToSend;
        }



        //----------------------------SCAN PORTS--------------------------------------
        //--------------------------- ------- ------- -------------------------

        public object detectPort(ComboBox.ObjectCollection oc)
        {
            // Probes each combo entry, whose Value is a port name, with a fresh SerialPort at the
            // GUI baud rate and 300 ms timeouts. Each probe sends a startup header with startup
            // byte 0 and returns the first entry whose first reply byte is 'T'.
            gui.Cursor = Cursors.WaitCursor;

            foreach (var v in oc)
            {
                // A fresh port is used for each entry, so the main _port and its handlers are not
                // affected by the scan.
                var _port1 = new SerialPort("COM1", 9600, Parity.None, 8, StopBits.One);
                try
                {
                    _port1.ReadTimeout = 300;
                    _port1.WriteTimeout = 300;
                    openPortForDetection(((KeyValuePair<string, string>)v).Value, _port1);
                    sendDetectionData(_port1);

                    // With no reply, ReadByte times out after 300 ms and throws, and the catch
                    // below closes the port and moves on to the next one.
                    if (_port1.ReadByte() == 'T')
                    {
                        Thread.Sleep(300);
                        // Once a device answers, five 0xFF bytes are written before that port is
                        // closed; a failure of this write is ignored.
                        byte[] seriBilgi = { 0xff, 0xff, 0xff, 0xff, 0xff };
                        try
                        {
                            _port1.Write(seriBilgi, 0, seriBilgi.Length);
                        }
                        catch
                        {
                        }
                        closePortDetection(_port1);
                        gui.Cursor = Cursors.Default;
                        return v;
                    }
                    closePortDetection(_port1);
                }
                catch
                {
                    closePortDetection(_port1);
                }
            }
            // The 5 s pause happens only when no port answered, just before null is returned.
            Thread.Sleep(5000);
            gui.Cursor = Cursors.Default;
            return null;
        }


        private void openPortForDetection(string s, SerialPort _port1)
        {
            // Open errors are ignored here; the caller then finds the port closed,
            // sendDetectionData skips the write, and ReadByte on the closed port throws into
            // detectPort's catch.
            try
            {
                _port1.PortName = s;
                _port1.BaudRate = gui.getBaudRate();
                _port1.Open();
            }
            catch { }
        }

        public void closePortDetection(SerialPort _port)
        {
            // Uses the same timed discard-and-close sequence as closePort, but ignores every
            // error, does nothing for a closed port and leaves the transfer state untouched.
            if (_port.IsOpen)
            {
                try
                {
                    Thread.Sleep(400);
                    _port.DiscardOutBuffer();
                    _port.DiscardInBuffer();
                }
                catch { }
                try
                {
                    Thread.Sleep(350);
                    _port.Close();
                    Thread.Sleep(300);
                }
                catch { }
            }
        }


        private void sendDetectionData(SerialPort _port1)
        {
            byte[] bytes;
            Functions.LogMethod("sendDetectionData");
            // Waits 200 ms after opening, then sends the startup header with startup byte 0; it
            // uses prog14 when that is set to 14 bytes and the timestamp otherwise.
            Thread.Sleep(200);
            if (!_port1.IsOpen)
            {
                return;
            }
            bytes = getStartupProtocol(prog14, 0);
            try
            {
                _port1.Write(bytes, 0, bytes.Length);
            }
            catch { }
        }

    }
}
