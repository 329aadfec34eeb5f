/*
 * Checks the simulator side, which listens on a test port chosen in the log window: what it logs
 * of the main port's send, the send stopping when the test port cannot open, and its handler
 * closing the port when too many bytes wait.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Reflection;
using System.Threading;
using TransmitterLib;
using Xunit;

public class simTransmitterTests
{
    [Fact]
    public void testPortLogsWhatTheMainPortSent()
    {
        using (Host h = Host.onLine())
        {
            Settings.loggerOn = true;
            h.gui._logger.Show();
            h.gui._logger.isTest.Checked = true;
            // /dev/ttyS81 is the far end of /dev/ttyS80, so the test port hears the handshake
            // start; the panel never answers, so the send ends in a timeout that also closes the
            // test port.
            h.gui.detectTestPorts();
            h.gui._logger.TestComSelectionComboBox.SelectedItem = "/dev/ttyS81";
            h.data = new byte[] { 1, 2, 3 };
            h.send();

            Assert.True(h.gui._simTransmitter.isPortTestReceiveOpen());
            Assert.True(h.pump(() => h.gui._logger.getLogTextBox(LoggerId.simIn).Text.Contains("255")));
            Assert.Contains("254", h.gui._logger.getLogTextBox(LoggerId.simIn).Text);
            Assert.True(h.pump(() => h.alerts.Count > 0, 6000));
            Assert.Equal(new[] { "Timeout" }, h.alerts);
            Assert.False(h.gui._simTransmitter.isPortTestReceiveOpen());
        }
    }

    [Fact]
    public void aTestPortThatCannotOpenStopsTheSend()
    {
        using (Host h = Host.onLine())
        {
            h.gui._logger.isTest.Checked = true;
            h.gui._logger.TestComSelectionComboBox.Items.Add("/dev/ttyS99");
            h.gui.setSelectedTestCom("/dev/ttyS99");
            h.send();

            // The alert names the port, the host is never asked for data, and the test port choice
            // is reset to -1.
            Assert.True(h.pump(() => h.alerts.Count > 0));
            Assert.Contains("/dev/ttyS99", h.alerts[0]);
            Assert.Equal(0, h.sendDataCalls);
            Assert.False(h.gui._transmitter.isPortOpen());
            Assert.Equal("-1", h.gui.getSelectedTestCom());
        }
    }

    [Fact]
    public void moreThan500WaitingBytesCloseTheTestPortAndEndTheEvent()
    {
        using (Host h = Host.onLine())
        using (SerialPort far = new SerialPort("/dev/ttyS80", 2400))
        {
            h.gui._logger.TestComSelectionComboBox.Items.Add("/dev/ttyS81");
            h.gui.setSelectedTestCom("/dev/ttyS81");
            // a simulator of its own, whose DataReceived this test raises as the serial thread does
            simTransmitter sim = new simTransmitter(h, h.gui);
            Assert.True(sim.openPort());
            far.Open();
            // 600 bytes written at /dev/ttyS80 arrive at the simulator's /dev/ttyS81, more than
            // the 500 the handler accepts.
            far.Write(new byte[600], 0, 600);

            Exception thrown = null;
            // The handler runs on its own thread so this thread can pump messages while Host's
            // timer records and closes the alert; any exception, wrapped by Invoke, is kept for
            // the assert.
            Thread events = new Thread(() =>
            {
                try
                {
                    typeof(simTransmitter).GetMethod("portTestReceive_DataReceived", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sim, new object[] { null, null });
                }
                catch (Exception e)
                {
                    thrown = e;
                }
            });
            events.Start();

            Assert.True(h.pump(() => !events.IsAlive));
            Assert.Null(thrown);
            Assert.Equal(new[] { "912" }, h.alerts);
            Assert.False(sim.isPortTestReceiveOpen());
        }
    }
}
