using System.Linq;
using System.Windows.Forms;
using Xunit;

public class TransmitterGUITests
{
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

    [Theory]
    [InlineData("0")]
    [InlineData("abc")]
    public void sendRefusesAnInvalidPanelNumber(string panelNo)
    {
        using (Host h = new Host())
        {
            h.find<TextBox>("panelNoTextBox").Text = panelNo;
            h.find<Button>("sendButton").PerformClick();
            h.pump(() => h.alerts.Count > 0);

            Assert.Equal(new[] { "Enter a valid panel number" }, h.alerts);
            Assert.Equal(0, h.sendDataCalls);
            Assert.False(h.gui._transmitter.isPortOpen());
        }
    }
}
