using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using TransmitterLib;

namespace TransmitterExample
{
    // The host program's part: a window with the transmitter control and a Log button, and the
    // listeners that the library is handed. It sends the bytes of the file named by the first
    // argument, else those of "HELLO".
    public class Program : Form, iComTransmitterListener, iLoggerListener
    {
        private TransmitterGUI transmitterGUI = new TransmitterGUI();
        private byte[] data;

        public Program(byte[] data)
        {
            this.data = data;
            Text = "Transmitter";

            Button buttonLog = new Button();
            buttonLog.Text = "Log";
            buttonLog.Dock = DockStyle.Bottom;
            buttonLog.Click += new EventHandler(buttonLog_Click);
            transmitterGUI.Dock = DockStyle.Fill;
            Controls.Add(transmitterGUI);
            Controls.Add(buttonLog);
            ClientSize = new Size(transmitterGUI.Width, transmitterGUI.Height + buttonLog.Height);

            transmitterGUI.prepare(this);
            transmitterGUI._logger.setInterfaces(this);
            SerialEvents.start(transmitterGUI);
        }

        private void buttonLog_Click(object sender, EventArgs e)
        {
            toggleLog();
        }

        public void sendDATA()
        {
            transmitterGUI._transmitter.byteListToSend = new List<byte>(data);
            transmitterGUI._transmitter.send(data.Length, false, 0);
        }

        public void sendComplete()
        {
            Console.WriteLine("Send complete: " + data.Length + " bytes");
        }

        public void configDataReceived(string text)
        {
            Console.WriteLine("Config data: " + text);
        }

        // Shows or hides the log window; nothing is logged while it is hidden
        public void toggleLog()
        {
            transmitterGUI._logger.Visible = !transmitterGUI._logger.Visible;
            Settings.loggerOn = transmitterGUI._logger.Visible;
        }

        [STAThread]
        public static void Main(string[] args)
        {
            byte[] data = args.Length > 0 ? File.ReadAllBytes(args[0]) : Encoding.ASCII.GetBytes("HELLO");
            Application.Run(new Program(data));
        }
    }
}
