using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TransmitterLib;

// The host program's part in the tests: a shown Form holding the control, and the listener it hands in
class Host : Form, iComTransmitterListener, iLoggerListener
{
    public TransmitterGUI gui = new TransmitterGUI();
    public List<string> alerts = new List<string>();
    public byte[] data = new byte[0];
    public bool nostart;
    public int sendDataCalls;
    public int completes;
    public string config;
    public int toggles;
    HashSet<Form> seen = new HashSet<Form>();
    System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();

    public Host()
    {
        Controls.Add(gui);
        Show();
        gui.prepare(this);
        SerialEvents.start(gui);
        gui._logger.setInterfaces(this);
        closer.Interval = 50;
        closer.Tick += closeAlerts;
        closer.Start();
    }

    // On /dev/ttyS80 with panel number 5
    public static Host onLine()
    {
        Host h = new Host();
        h.gui.setPortExternally("/dev/ttyS80");
        h.gui.setPanelNoExternally(5);
        return h;
    }

    public void send()
    {
        find<Button>("sendButton").PerformClick();
    }

    public T find<T>(string name) where T : Control
    {
        return (T)gui.Controls.Find(name, true)[0];
    }

    // Pumps the message loop until the condition holds or the time is up
    public bool pump(Func<bool> until, int ms = 5000)
    {
        Stopwatch watch = Stopwatch.StartNew();
        while (!until() && watch.ElapsedMilliseconds < ms)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return until();
    }

    // Closes each message box shown on any thread, keeping its text
    void closeAlerts(object sender, EventArgs e)
    {
        Form[] forms;
        try
        {
            forms = Application.OpenForms.Cast<Form>().ToArray();
        }
        catch (InvalidOperationException)
        {
            // a message box opened on another thread while the list was read: read it next tick
            return;
        }
        foreach (Form f in forms)
        {
            if (f.GetType().Name != "MessageBoxForm" || !seen.Add(f))
                continue;
            alerts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(f));
            f.BeginInvoke(new MethodInvoker(f.Close));
        }
    }

    public void sendDATA()
    {
        sendDataCalls++;
        gui._transmitter.byteListToSend = new List<byte>(data);
        gui._transmitter.send(data.Length, nostart, 0);
    }

    public void sendComplete()
    {
        completes++;
    }

    public void configDataReceived(string data)
    {
        config = data;
    }

    public void toggleLog()
    {
        toggles++;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            closer.Stop();
            gui.ClosePorts();
            gui._logger.Dispose();
            Settings.loggerOn = false;
        }
        base.Dispose(disposing);
    }
}
