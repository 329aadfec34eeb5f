/*
 * Simulates the receiving end of a serial transfer: it opens a serial port, answers a handshake
 * and then reads framed packets, checks a one-byte additive checksum and replies with single-byte
 * acknowledgements, logging every byte to the GUI logger. All reading happens in the port's
 * DataReceived handler, which keeps its progress in fields, so a handshake or packet split across
 * several events carries on where it stopped. The handshake branch runs until a 14-byte header has
 * been counted and byte 84 is sent. After that the packet branch runs until reset() sets
 * _handshakePhase again, either after a closing 255 or after more than five checksum failures in a
 * row. openPort() calls reset(), so every newly opened port starts at the handshake.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;

using Utils;

namespace TransmitterLib
{
    public class simTransmitter
    {
        private TransmitterGUI _gui;
        private Color _logColor;
        private byte[] _checksum;
        private int _eventCount = 0;
        private bool _handshakePhase = false;
        private bool _startReceived;
        private bool _headerStarted;
        private bool _headerComplete;
        private int _headerByteCount;
        private bool _packetStarted;
        private bool _resending;
        private iComTransmitterListener _listener;
        private int _packetByteCount = 0;
        private int _errorCount;
        private SerialPort _port;
        private int _byteCount;
        public bool sonlandir = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public simTransmitter(iComTransmitterListener _app, TransmitterGUI gui)
        {
            _checksum = new byte[1];
            _checksum[0] = 0;
            _handshakePhase = true;
            _listener = _app;
            _gui = gui;
            _logColor = Color.Red;
            // The port name, 9600 baud and 8N1 set here are only initial values; openPort replaces
            // the name and baud rate with the GUI selection before opening.
            _port = new SerialPort(GetText(804), 9600, Parity.None, 8, StopBits.One);
            _port.DataReceived += new SerialDataReceivedEventHandler(this.portTestReceive_DataReceived);
            _port.ReadBufferSize = 1024;
            _port.WriteBufferSize = 1024;
            // With a 10 ms read timeout, a ReadByte that finds no byte throws quickly; the read
            // loops below catch that, show an alert and carry on with the byte value 0.
            _port.ReadTimeout = 10;
            _port.WriteTimeout = 500;
        }

        /// <summary>
        /// Logs one incoming data byte, using a red colour for resent bytes and AntiqueWhite
        /// otherwise, and dimming the colour on every odd _byteCount so that consecutive bytes
        /// alternate in shade.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void testByteReceived(int b, bool resend)
        {
            if (resend == false)
            {
                _logColor = Color.AntiqueWhite;
            }
            else
            {
                _logColor = Color.Red;
            }
            if ((_byteCount % 2) != 0)
            {
                // Each channel is integer-divided before doubling, so AntiqueWhite (250,235,215)
                // becomes (166,156,142) and Red (255,0,0) becomes (170,0,0).
                _gui._logger.SetLogText(b, Color.FromArgb(_logColor.R / 3 * 2, _logColor.G / 3 * 2, _logColor.B / 3 * 2), LoggerId.simIn);
            }
            else
            {
                _gui._logger.SetLogText(b, _logColor, LoggerId.simIn);
            }
            // Resent bytes do not advance _byteCount, so the count shown in the log only includes
            // first-time bytes, and a resent byte keeps the shade of the byte before it.
            if (resend == false)
            {
                _byteCount++;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool isPortTestReceiveOpen()
        {
            return _port.IsOpen;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool openPort()
        {
            // Resets state before opening, so bytes from an earlier session are never matched
            // against an unfinished packet.
            this.reset();
            try
            {
                _port.PortName = _gui.getSelectedTestCom();
                _port.BaudRate = _gui.getBaudRate();
                _port.Open();
            }
            catch
            {
                Functions.showUserAlert((GetText(810) + _port.PortName), GetText(858), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Clearing the GUI selection after a failed open means the same port is not
                // retried without the user picking it again.
                _gui.setSelectedTestCom("");
                return false;
            }
            return true;
        }

        /// <summary>
        /// Blocks the calling thread for about a second in total. When called from the DataReceived
        /// handler, that wait happens on the port's event thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool closePort()
        {
            if (_port.IsOpen == true)
            {
                try
                {
                    Thread.Sleep(400);
                    _port.DiscardOutBuffer();
                    _port.DiscardInBuffer();
                }
                catch
                {
                }
                try
                {
                    Thread.Sleep(350);
                    _port.Close();
                    Thread.Sleep(300);
                }
                catch
                {
                    return false;
                }
            }
            else
            {
                // State is reset only when the port is already closed; an open port that gets
                // closed keeps its state until the next openPort.
                reset();
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void reset()
        {
            _packetByteCount = 0;
            sonlandir = false;
            _errorCount = 0;
            _handshakePhase = true;
            _startReceived = false;
            _headerStarted = false;
            _headerComplete = false;
            _headerByteCount = 0;
            _packetStarted = false;
            _resending = false;
            _byteCount = 0;
        }

        /// <summary>
        /// Runs on the thread that SerialPort uses to raise DataReceived, so each state field here
        /// is read and written outside the GUI thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void portTestReceive_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            int i = 0;
            int b = 0;
            byte[] reply = null;
            byte[] handshakeReply = null;
            if (sonlandir == true)
            {
                return;
            }
            // Waiting 200 ms before reading lets bytes that arrive during the wait be handled in
            // this same event.
            Thread.Sleep(200);
            if (!this._port.IsOpen)
            {
                return;
            }
            // More than 500 bytes waiting means the peer is running ahead of the acknowledgements.
            // The port is closed, the write count of the closed port is not read, and the loops
            // below then stop because IsOpen is false.
            if (_port.BytesToRead > 500)
            {
                Functions.showUserAlert(GetText(912), GetText(858), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                closePort();
            }
            else if (_port.BytesToWrite > 500)
            {
                Functions.showUserAlert(GetText(958), GetText(858), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                closePort();
            }
            _eventCount++;
            if (_handshakePhase == true)
            {
                while ((sonlandir == false) && _port.IsOpen && (_port.BytesToRead != 0) && (_handshakePhase == true))
                {
                    try
                    {
                        b = _port.ReadByte();
                        _gui._logger.SetLogText(b, Color.GreenYellow, LoggerId.simIn);
                    }
                    catch (Exception)
                    {
                        Functions.showUserAlert(GetText(1004), GetText(858), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        b = 0;
                    }
                    // Returns after one pass when _handshakePhase is true; otherwise it falls
                    // through to the packet branch.
                    _gui._logger.SetLogText(GetText(1056), Color.YellowGreen, LoggerId.simIn, true);
                    if (_startReceived == false)
                    {
                        // The first handshake byte must equal the start value; any other byte
                        // keeps the handshake at its first step, so the next byte is checked as a
                        // start byte again.
                        if (b == Functions.getint(GetText(1076)))
                        {
                            _gui._logger.SetLogText(GetText(1106), Color.YellowGreen, LoggerId.simIn, true);
                            _startReceived = true;
                        }
                        else
                        {
                            _gui._logger.SetLogText(GetText(1132), Color.YellowGreen, LoggerId.simIn, true);
                            _handshakePhase = true;
                            _startReceived = false;
                            _headerStarted = false;
                            _headerComplete = false;
                        }
                    }
                    else if (b != Functions.getint(GetText(1076)))
                    {
                        if (_headerStarted == true)
                        {
                            if (_headerComplete == false)
                            {
                                _headerByteCount++;
                                // The byte between 1 and 99 that opened the header is not counted,
                                // so the reply goes out after 14 more bytes, that is 16 bytes
                                // after the start byte in all.
                                if (_headerByteCount == 14)
                                {
                                    _headerComplete = true;
                                    // Clearing _handshakePhase here also ends the while loop, so
                                    // any bytes still waiting are left for the next DataReceived
                                    // event and are read by the packet branch.
                                    _handshakePhase = false;
                                    _gui._logger.SetLogText(GetText(1256), Color.YellowGreen, LoggerId.simIn, true);
                                    handshakeReply = new byte[1];
                                    handshakeReply[0] = 84;
                                    _port.Write(handshakeReply, 0, 1);
                                    _gui._logger.SetLogText(handshakeReply[0], Color.Orange, LoggerId.simOut);
                                    _gui._logger.SetLogText(GetText(1302), Color.Orange, LoggerId.simOut, true);
                                }
                            }
                        }
                        else if ((b >= 1) && (b < 100))
                        {
                            _headerStarted = true;
                            _gui._logger.SetLogText(GetText(1180), Color.YellowGreen, LoggerId.simIn, true);
                        }
                        else
                        {
                            _gui._logger.SetLogText(GetText(1198), Color.YellowGreen, LoggerId.simIn, true);
                            _handshakePhase = true;
                            _startReceived = false;
                            _headerStarted = false;
                            _headerComplete = false;
                        }
                    }
                }
                return;
            }
            _gui._logger.SetLogText(GetText(1356) + _eventCount, Color.Violet, LoggerId.simIn, true);
            reply = new byte[1];
            reply[0] = 0;
            // Returns when no bytes are left to read. Packet state lives in fields, so a packet
            // split across events carries on in the next event. A reset ends the loop, and the
            // call after it hands the bytes still waiting to the handshake branch.
            while ((sonlandir == false) && (_handshakePhase == false))
            {
                if (!_port.IsOpen)
                {
                    return;
                }
                try
                {
                    if (_port.BytesToRead == 0)
                    {
                        return;
                    }
                    i = _port.ReadByte();
                }
                catch (Exception)
                {
                    Functions.showUserAlert(GetText(1004), GetText(858), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    i = 0;
                }
                // Byte 253 opens a packet. Bytes before it are dropped, and a 253 inside an open
                // packet is treated as data.
                if ((i == 253) && (_packetStarted == false))
                {
                    _gui._logger.SetLogText(i, Color.Blue, LoggerId.simIn);
                    _gui._logger.SetLogText(GetText(1372), Color.Blue, LoggerId.simIn, true);
                    _packetStarted = true;
                    continue;
                }
                if (_packetStarted == false)
                {
                    continue;
                }
                _packetByteCount++;
                // Positions in a packet are counted from 1 after the 253. With packetSize 4,
                // positions 1 to 4 are data, position 5 is the checksum and position 6 is the
                // closing byte.
                if (_packetByteCount == Settings.packetSize + 1)
                {
                    _gui._logger.SetLogText(i, Color.Blue, LoggerId.simIn);
                    _gui._logger.SetLogText(GetText(1386), Color.Blue, LoggerId.simIn, true);
                    _gui._logger.SetLogText(GetText(1426) + _checksum[0] + GetText(1476), Color.Blue, LoggerId.simIn, true);
                    if (_checksum[0] != i)
                    {
                        // 69 asks for a resend and 68 acknowledges. _resending keeps which was sent,
                        // also when the closing byte comes in the next event, and that byte checks it.
                        reply[0] = 69;
                        _resending = true;
                        _errorCount++;
                        if (_errorCount > 5)
                        {
                            // After six mismatches in a row, the state goes back to the handshake.
                            // The reply 69 is still written below and, because the loop then ends,
                            // the closing byte of this packet is read by the handshake branch.
                            this.reset();
                        }
                    }
                    else
                    {
                        reply[0] = 68;
                        _resending = false;
                        _errorCount = 0;
                    }
                    // The sum is cleared before the next packet whether or not it matched.
                    _checksum[0] = 0;
                    try
                    {
                        _port.Write(reply, 0, 1);
                    }
                    catch (Exception)
                    {
                        Functions.showUserAlert(GetText(1482), GetText(858), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    _gui._logger.SetLogText(reply[0], Color.Purple, LoggerId.simOut);
                    _gui._logger.SetLogText(GetText(1538), Color.Purple, LoggerId.simOut, true);
                    continue;
                }
                if (_packetByteCount != Settings.packetSize + 2)
                {
                    testByteReceived(i, _resending);
                    if (_resending == true)
                    {
                        _gui._logger.SetLogText(GetText(1742), Color.Red, LoggerId.simIn, true);
                    }
                    else
                    {
                        _gui._logger.SetLogText(GetText(1790) + _byteCount, Color.Green, LoggerId.simIn, true);
                    }
                    // Byte addition wraps modulo 256: data bytes 200 and 100 give a checksum of
                    // 44.
                    _checksum[0] += (byte)i;
                    if (_packetByteCount == 1)
                    {
                        _gui._logger.SetLogText(GetText(1824), Color.Green, LoggerId.simIn, true);
                    }
                    if (_packetByteCount == Settings.packetSize)
                    {
                        _gui._logger.SetLogText(GetText(1848), Color.Green, LoggerId.simIn, true);
                    }
                    continue;
                }
                _gui._logger.SetLogText(i, Color.Blue, LoggerId.simIn);
                // 255 closes the transfer: without a pending resend the state returns to the
                // handshake, and with one pending the state is kept and only a log line is
                // written.
                if (i == 255)
                {
                    _gui._logger.SetLogText(GetText(1584), Color.Blue, LoggerId.simIn, true);
                    if (_resending == false)
                    {
                        this.reset();
                    }
                    else
                    {
                        _gui._logger.SetLogText(GetText(1640), Color.Red, LoggerId.simIn, true);
                    }
                }
                else if (i == Functions.getint(GetText(1076)))
                {
                    _gui._logger.SetLogText(GetText(1686), Color.Blue, LoggerId.simIn, true);
                    if (_resending == true)
                    {
                        _gui._logger.SetLogText(GetText(1640), Color.Red, LoggerId.simIn, true);
                    }
                }
                // Any closing byte, including a value that is neither 255 nor the start value,
                // ends the packet, and the next data is ignored until another 253.
                _packetByteCount = 0;
                _packetStarted = false;
            }
            if (_handshakePhase == true)
            {
                // The recursive call goes through the termination check, the 200 ms wait and the
                // buffer checks again before reading the waiting bytes in the handshake branch.
                portTestReceive_DataReceived(sender, e);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static string GetText(int id)
        {
            return KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(id);
        }
    }
}
