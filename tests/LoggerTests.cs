/*
 * Checks the log window through a Host: which text box each LoggerId writes to, that nothing is
 * written while Settings.loggerOn is off, and that closing the window hands its visibility back to
 * the host.
 */
using System.Drawing;
using TransmitterLib;
using Xunit;

public class LoggerTests
{
    [Fact]
    public void logLinesLandInTheirPanesOnlyWhileLoggingIsOn()
    {
        using (Host h = new Host())
        {
            // Settings.loggerOn is off at this point, so these first writes must leave every pane
            // empty.
            Logger logger = h.gui._logger;
            logger.SetLogText("a", Color.White, LoggerId.pcIn);
            logger.writeGeneralLog("b", false);
            Assert.Equal("", logger.getLogTextBox(LoggerId.pcIn).Text + logger.getLogTextBox(LoggerId.log).Text);

            Settings.loggerOn = true;
            logger.SetLogText("a", Color.White, LoggerId.pcIn);
            logger.SetLogText("b", Color.White, LoggerId.pcOut);
            logger.SetLogText("c", Color.White, LoggerId.simIn);
            logger.SetLogText("d", Color.White, LoggerId.simOut);
            logger.SetLogText("e", Color.White, LoggerId.log);
            // pcIn and pcOut share one text box, as do simIn and simOut, so each pair is read
            // through one id and checked for order and for no lines from the other panes.
            string pc = logger.getLogTextBox(LoggerId.pcOut).Text;
            string sim = logger.getLogTextBox(LoggerId.simOut).Text;
            Assert.True(pc.IndexOf('a') < pc.IndexOf('b') && pc.IndexOf('a') >= 0 && !pc.Contains("c") && !pc.Contains("e"), pc);
            Assert.True(sim.IndexOf('c') < sim.IndexOf('d') && sim.IndexOf('c') >= 0 && !sim.Contains("b"), sim);
            Assert.Equal("e", logger.getLogTextBox(LoggerId.log).Text);

            // With true the general log is replaced, not appended to.
            logger.writeGeneralLog("only", true);
            Assert.Equal("only", logger.getLogTextBox(LoggerId.log).Text);

            // Clearing first lets the EndsWith check see only the number's own text.
            logger.getLogTextBox(LoggerId.pcIn).Clear();
            logger.SetLogText(321, Color.White, LoggerId.pcIn);
            string text = logger.getLogTextBox(LoggerId.pcIn).Text;
            Assert.True(text.Contains("321") && text.EndsWith("A"), text);
        }
    }

    [Fact]
    public void closingTheLogWindowLeavesItToTheHostAndEndsTestMode()
    {
        using (Host h = new Host())
        {
            h.gui._logger.Show();
            h.gui._logger.isTest.Checked = true;
            h.gui._logger.Close();

            Assert.Equal(1, h.toggles);
            Assert.False(h.gui._logger.IsDisposed);
            Assert.False(h.gui._logger.isTest.Checked);
        }
    }
}
