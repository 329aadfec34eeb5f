using System.Drawing;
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
            h.gui._logger.TestComSelectionComboBox.SelectedItem = "/dev/ttyS99";
            h.send();

            Assert.True(h.pump(() => h.alerts.Count > 0));
            Assert.Contains("/dev/ttyS99", h.alerts[0]);
            Assert.Equal(0, h.sendDataCalls);
            Assert.False(h.gui._transmitter.isPortOpen());
        }
    }
}
