/*
 * Drives TransmitterGUI through a shown Host against the serial devices the tests expect:
 * /dev/ttyS80 with its far end /dev/ttyS81 held by Line, and /dev/ttyS82 where a panel answers and
 * writes what it receives to the file named by PANEL_LOG. Alerts are read after pumping, because
 * Host's timer records and closes message boxes only while the message loop runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Xunit;

public class TransmitterGUITests
{
    /// <summary>
    /// Controls whose Text the language test compares, in this order; labelPanelNo and
    /// buttonDetectPort carry the QR code and List texts.
    /// </summary>
    static readonly string[] named = { "sendButton", "checkBoxAllwaysOpen", "labelBaudRate", "labelPanelNo", "buttonDetectPort" };

    [Fact]
    public void setTransmitterLangSwitchesBetweenTurkishAndEnglish()
    {
        using (Host h = new Host())
        {
            h.gui.setTransmitterLang(1);
            Assert.Equal(new[] { "Gonder", "Haberlesmeyi surdur", "Baud hizi", "QR kod", "Liste" }, named.Select(n => h.find<Control>(n).Text));
            h.gui.setTransmitterLang(0);
            Assert.Equal(new[] { "Send", "Stay connected", "Baud rate", "QR code", "List" }, named.Select(n => h.find<Control>(n).Text));
        }
    }

    /// <summary>
    /// Zero and a non-number are both refused before any port opens or the host is asked for data.
    /// </summary>
    [Theory]
    [InlineData("0")]
    [InlineData("abc")]
    public void sendRefusesAnInvalidPanelNumber(string panelNo)
    {
        using (Host h = new Host())
        {
            h.find<TextBox>("panelNoTextBox").Text = panelNo;
            h.send();
            h.pump(() => h.alerts.Count > 0);

            Assert.Equal(new[] { "Enter a valid panel number" }, h.alerts);
            Assert.Equal(0, h.sendDataCalls);
            Assert.False(h.gui._transmitter.isPortOpen());
        }
    }

    [Fact]
    public void prepareListsTheDeviceMapPortsBaudRatesAndTestPorts()
    {
        using (Host h = new Host())
        {
            // Each item's Key is the shown text and its Value the port path; keys are sorted
            // because the list order is not asserted.
            IEnumerable<KeyValuePair<string, string>> ports = h.find<ComboBox>("comSelectionComboBox").Items.Cast<KeyValuePair<string, string>>();
            Assert.Equal(new[] { "/dev/ttyS80 -> Serial80", "/dev/ttyS82 -> Serial82" }, ports.Select(p => p.Key).OrderBy(k => k));
            Assert.Equal(new[] { "300", "2400", "10492", "38400", "1000000" }, h.find<ComboBox>("baudRateComboBox").Items.Cast<string>());
            Assert.Equal(2400, h.gui.getBaudRate());

            Assert.True(h.gui.setPortExternally("/dev/ttyS80"));
            // With /dev/ttyS80 chosen as the main port, the test port list holds the other two
            // devices but not it.
            h.gui.detectTestPorts();
            List<string> testPorts = h.gui._logger.TestComSelectionComboBox.Items.Cast<string>().ToList();
            Assert.Contains("/dev/ttyS81", testPorts);
            Assert.Contains("/dev/ttyS82", testPorts);
            Assert.DoesNotContain("/dev/ttyS80", testPorts);
        }
    }

    [Fact]
    public void listButtonChoosesThePortWhosePanelAnswers()
    {
        using (Host h = new Host())
        {
            // The click returns with the port already chosen, while the panel's log may be written
            // later, so that check is pumped for.
            h.find<Button>("buttonDetectPort").PerformClick();

            Assert.Equal("/dev/ttyS82", h.gui.getSelectedCom());
            Assert.True(h.pump(() => File.ReadAllText(Environment.GetEnvironmentVariable("PANEL_LOG")).Contains("5 bytes ff ff ff ff ff ")));
        }
    }

    [DllImport("libc")]
    static extern int readlink(string path, byte[] buffer, int size);

    /// <summary>
    /// Returns what a symbolic link points to, or null when readlink fails; readlink writes no
    /// terminator, so only length bytes are decoded, and a target longer than 256 bytes would come
    /// back cut.
    /// </summary>
    static string target(string path)
    {
        byte[] buffer = new byte[256];
        int length = readlink(path, buffer, buffer.Length);
        return length < 0 ? null : Encoding.ASCII.GetString(buffer, 0, length);
    }

    [Fact]
    public void listClosesAPortWhoseLineStaysSilent()
    {
        using (Host h = new Host())
        using (Line line = new Line())
        {
            ComboBox ports = h.find<ComboBox>("comSelectionComboBox");
            // Removing /dev/ttyS82 leaves only /dev/ttyS80, whose far end Line holds open but
            // never answers.
            ports.Items.Remove(ports.Items.Cast<KeyValuePair<string, string>>().First(p => p.Value == "/dev/ttyS82"));
            h.find<Button>("buttonDetectPort").PerformClick();

            Assert.Equal(18, line.read(18).Length);
            Assert.Equal("-1", h.gui.getSelectedCom());
            string device = target("/dev/ttyS80");
            // Each entry of /proc/self/fd links to a file this process has open, so no match with
            // the device behind /dev/ttyS80 means the probe closed it.
            Assert.DoesNotContain(Directory.GetFileSystemEntries("/proc/self/fd"), fd => target(fd) == device);
        }
    }

    [Fact]
    public void stayConnectedKeepsThePortOpenUntilUnchecked()
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            CheckBox stay = h.find<CheckBox>("checkBoxAllwaysOpen");
            stay.Checked = true;
            Assert.True(h.gui._transmitter.isPortOpen());

            // A plain send of one byte is the 18-byte header, the byte and 255: 20 bytes.
            h.gui.noProtocol(true);
            h.data = new byte[] { 1 };
            h.send();
            Assert.Equal(20, line.read(20).Length);
            h.pump(() => false, 300);
            Assert.Equal(1, h.completes);
            Assert.True(h.gui._transmitter.isPortOpen());

            stay.Checked = false;
            Assert.True(h.pump(() => !h.gui._transmitter.isPortOpen()));
        }
    }

    [Fact]
    public void aSendAfterATimeoutWithStayConnectedCompletes()
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            h.find<CheckBox>("checkBoxAllwaysOpen").Checked = true;
            h.data = new byte[] { 1, 2, 3 };
            h.send();
            // With no reply the send times out, yet the port stays open, and the next send writes
            // its start again and finishes on the panel's 'T' then 'D', three bytes fitting in one
            // 67-byte frame.
            Assert.Equal(28, line.read(28).Length);
            Assert.True(h.pump(() => h.alerts.Count > 0, 6000));
            Assert.Equal(new[] { "Timeout" }, h.alerts);

            h.send();
            Assert.Equal(28, line.read(28).Length);
            h.pump(() => false, 300);
            line.write((byte)'T');
            Assert.Equal(67, line.read(67).Length);
            line.write((byte)'D');
            Assert.True(h.pump(() => h.completes == 1));
        }
    }

    [Fact]
    public void externalCallsChoosePortProgramDataAndAOneTimePanelNumber()
    {
        using (Host h = Host.onLine())
        using (Line line = new Line())
        {
            Assert.False(h.gui.setPortExternally("/dev/ttyS99"));
            Assert.Equal("/dev/ttyS80", h.gui.getSelectedCom());

            byte[] program = Enumerable.Range(20, 14).Select(i => (byte)i).ToArray();
            h.gui._transmitter.setProgramData(program);
            h.gui.noProtocol(true);
            // Panel number 7 holds for this send only: it appears at byte 3 while the program data
            // fill bytes 4 to 17, and the next send carries 5 again. Host.data is empty, so 18
            // header bytes and 255 make 19.
            Assert.True(h.gui.sendExternalSendSignal(false, 7));
            byte[] header = line.read(19);
            Assert.Equal(7, header[3]);
            Assert.Equal(program, header.Skip(4).Take(14));

            h.send();
            Assert.Equal(5, line.read(19)[3]);

            h.gui.noProtocol(false);
            h.send();
            // While this handshake send waits for the panel, neither a port change nor an external
            // send is accepted.
            line.read(28);
            Assert.False(h.gui.setPortExternally("/dev/ttyS82"));
            Assert.False(h.gui.sendExternalSendSignal(false));
            Assert.Equal("/dev/ttyS80", h.gui.getSelectedCom());
        }
    }
}
