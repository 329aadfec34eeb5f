/*
 * A WinForms user control for choosing a serial port, baud rate and panel number, then starting a
 * transmission by opening the ports and calling the listener's sendDATA. prepare must run before
 * most other members, because it creates the logger, transmitter and simTransmitter objects they
 * use, then fills the baud rates and the port list. Port state is tied together by
 * checkBoxAllwaysOpen, closeSignal and a 10 ms timer that runs only while ports are open. On each
 * tick the timer either performs a requested close or checks for a transmission timeout.
 * UpdateProgressBar, ZeroProgressBar and DisableSendButtons queue their work onto the control's UI
 * thread with BeginInvoke, so they can be called from any thread.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Utils;

namespace TransmitterLib
{
    public class TransmitterGUI : UserControl
    {
        /// <summary>
        /// These three public objects are created in prepare and stay null until then.
        /// </summary>
        public Logger _logger;
        public Transmitter _transmitter;
        public simTransmitter _simTransmitter;
        /// <summary>
        /// Set by both setNoProtocol and noProtocol, and read back through isProtocolDisabled.
        /// </summary>
        public bool _noProtocol = false;
        public bool mahyacubuk = false;
        /// <summary>
        /// Filled by int.TryParse in SendButton_Click and checkBoxAllwaysOpen_CheckedChanged. A
        /// failed parse writes 0 here, and a one-time number from oneTimePanelNo can replace it.
        /// </summary>
        int panelNo = 1;
        /// <summary>
        /// The value -1 means no one-time number is pending. SendButton_Click uses a pending value
        /// once and then resets it to -1.
        /// </summary>
        int oneTimePanelNo = -1;
        iComTransmitterListener listener = null;
        /// <summary>
        /// Consumed on the next timer tick. processTimer closes the ports and then clears this
        /// flag.
        /// </summary>
        bool closeSignal = false;
        /// <summary>
        /// Once disableSomeItems sets this flag, enablePortConfig no longer re-enables the baud
        /// rate box or the panel number box.
        /// </summary>
        bool keepPortConfigDisabled = false;
        Timer timer;
        /// <summary>
        /// Created by showProgressbarExternally and closed by processTimer when it handles a close
        /// signal.
        /// </summary>
        System.Windows.Forms.Form timerProgressForm;
        System.DateTime baslangicTime;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBoxMain;
        private System.Windows.Forms.Label labelNoProtocol;
        private System.Windows.Forms.Label labelPanelNo;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.TextBox panelNoTextBox;
        private System.Windows.Forms.ComboBox baudRateComboBox;
        private System.Windows.Forms.Button sendButton;
        private System.Windows.Forms.ComboBox comSelectionComboBox;
        private System.Windows.Forms.Label labelBaudRate;
        private System.Windows.Forms.Label labelPort;
        public System.Windows.Forms.CheckBox checkBoxAllwaysOpen;
        private System.Windows.Forms.Label labelStatus;
        private System.Windows.Forms.Button buttonDetectPort;
        private System.Windows.Forms.Button buttonRequestConfig;
        private System.Windows.Forms.Button buttonWebsite;
        private System.Windows.Forms.Button buttonRequestConfig2;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMain;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Panel panelTop;

        /// <summary>
        /// Matches DisableSend, so DisableSendButtons can pass its bool through BeginInvoke.
        /// </summary>
        private delegate void DisableSendButtonsCallback(bool b);

        /// <summary>
        /// Builds the controls and registers their texts in Functions.langs. The timer is created
        /// here but is started only by OpenPorts.
        /// </summary>
        public TransmitterGUI()
        {
            Functions.LogMethod("");

            InitializeComponent();

            prepareLangs();

            timer = new Timer();
            timer.Interval = 10;
            timer.Tick += new System.EventHandler(Timer_Tick);
        }
        ~TransmitterGUI()
        {
            Functions.LogMethod("");

            timer.Dispose();
        }
        /// <summary>
        /// The sender check means only this control's own timer triggers processTimer.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs eArgs)
        {
            if (sender == timer)
            {
                processTimer();
            }
        }
        /// <summary>
        /// Locks the panel number and baud rate boxes, and keeps them locked across later port
        /// closes.
        /// </summary>
        public void disableSomeItems()
        {
            Functions.LogMethod("");
            keepPortConfigDisabled = true;
            panelNoTextBox.Enabled = false;
            baudRateComboBox.Enabled = false;
        }
        /// <summary>
        /// A pending close takes precedence and ends the tick. Otherwise the timeout is checked
        /// only while the transmitter reports it is transmitting.
        /// </summary>
        private void processTimer()
        {
            if (closeSignal == true)
            {
                ClosePorts();
                if (timerProgressForm != null)
                {
                    timerProgressForm.Close();
                    timerProgressForm = null;
                }
                closeSignal = false;
                return;
            }

            if (!_transmitter.transmitting)
                return;

            // Only seconds within the minute are compared, so a minute rollover is handled by
            // adding 60. Example: last valid data at second 58 and now at second 1 gives 58 - 1 >
            // 0, so current becomes 61, and 61 - 58 = 3 triggers the timeout.
            int currentTime = System.DateTime.Now.Second;
            if (_transmitter.lastValidDataTime - currentTime > 0)
            {
                currentTime += 60;
            }

            // Three or more seconds without valid data close the ports (which also stops the
            // timer) and alert the user.
            if (currentTime - _transmitter.lastValidDataTime >= 3)
            {
                ClosePorts();
                Functions.showUserAlert("Timeout", "Timeout30", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        public void prepare(iComTransmitterListener iA, bool _hidePortAndPanel = false)
        {
            if (_hidePortAndPanel)
                hidePortAndPanel();

            Functions.LogMethod("");
            // The logger must exist before detectPorts runs, since detectPorts clears the logger's
            // test port combo box.
            _logger = new Logger(this);

            _transmitter = new Transmitter(iA, this);
            _simTransmitter = new simTransmitter(iA, this);
            listener = iA;

            prepareBaudRates();

            detectPorts();
        }
        /// <summary>
        /// Returns true when the main port (and the test port, if the logger's isTest box is
        /// checked) is open. If the ports are already open and stay-connected is checked, they are
        /// reused as they are.
        /// </summary>
        public bool OpenPorts()
        {
            Functions.LogMethod("");

            if (_transmitter.isPortOpen() && checkBoxAllwaysOpen.Checked)
                return true;

            // Without stay-connected, each call first closes everything so it starts from a clean
            // state.
            if (!checkBoxAllwaysOpen.Checked)
                ClosePorts();

            if (getSelectedCom().Equals(string.Empty))
                return false;

            if (isTestReceivePort() && getSelectedTestCom().Equals(string.Empty))
                return false;

            // Any failed open goes through ClosePorts, which re-enables the config controls and
            // unchecks stay-connected.
            if (!_transmitter.openPort())
            {
                ClosePorts();
                return false;
            }

            // The config is locked as soon as the main port opens. If the test port then fails,
            // ClosePorts unlocks it again.
            disablePortConfig();

            if (isTestReceivePort())
            {
                if (!_simTransmitter.openPort())
                {
                    ClosePorts();
                    return false;
                }
            }

            // The timer runs only while the ports are open. Both the timeout check and the
            // deferred close depend on it. A close asked for while the ports were closed is dropped.
            closeSignal = false;
            timer.Start();

            return true;
        }
        /// <summary>
        /// Shared by timeouts, deferred closes and failed opens. It marks the simulator to stop,
        /// closes both ports, unlocks the config controls and stops the timer.
        /// </summary>
        public void ClosePorts()
        {
            Functions.LogMethod("");
            _simTransmitter.sonlandir = true;
            _transmitter.closePort();
            _simTransmitter.closePort();
            enablePortConfig();
            // Unchecking raises checkBoxAllwaysOpen_CheckedChanged, which sets closeSignal. The
            // timer is stopped just below, and OpenPorts clears that signal before starting it again.
            checkBoxAllwaysOpen.Checked = false;

            timer.Stop();
        }
        /// <summary>
        /// Returns 0 when nothing is selected or the selected text is not an integer.
        /// </summary>
        public int getBaudRate()
        {
            Functions.LogMethod("");
            int baudRate;
            if (baudRateComboBox.SelectedItem != null)
            {
                if (int.TryParse(baudRateComboBox.SelectedItem.ToString(), out baudRate))
                    return baudRate;
            }
            return 0;
        }
        /// <summary>
        /// Each call queues UpdateBar on the UI thread and returns without waiting.
        /// </summary>
        public void UpdateProgressBar()
        {
            this.BeginInvoke(new MethodInvoker(UpdateBar));
        }
        public void ZeroProgressBar()
        {
            this.BeginInvoke(new MethodInvoker(ZeroBar));
        }
        public void DisableSendButtons(bool b)
        {
            this.BeginInvoke(
                              new DisableSendButtonsCallback(DisableSend),
                              new object[] { b }
              );
        }

        public ProgressBar getProgressBar()
        {
            return progressBar;
        }
        /// <summary>
        /// The close is not done here. It happens on the next timer tick.
        /// </summary>
        public void setClosePortSignal(bool b)
        {
            Functions.LogMethod("");
            closeSignal = b;
        }
        /// <summary>
        /// Returns the last value parsed from the text box, or 1 if no send or connect has parsed
        /// one yet.
        /// </summary>
        public int getPanelNo()
        {
            Functions.LogMethod("");
            return panelNo;
        }
        public bool isProtocolDisabled()
        {
            return _noProtocol;
        }
        public void setNoProtocol(bool protocol)
        {
            _noProtocol = protocol;
            labelNoProtocol.Visible = protocol;
        }

        /// <summary>
        /// Has the same effect as setNoProtocol, but also logs the call.
        /// </summary>
        public void noProtocol(bool b)
        {
            Functions.LogMethod("");
            if (b)
            {
                labelNoProtocol.Visible = true;
                _noProtocol = true;
            }
            else
            {
                _noProtocol = false;
                labelNoProtocol.Visible = false;
            }
        }

        /// <summary>
        /// Replaces the warning label's text. Because the text is never restored, a later
        /// noProtocol(true) shows this replaced text.
        /// </summary>
        public void mahyaCubuk(bool b)
        {
            Functions.LogMethod("");
            if (b)
            {
                labelNoProtocol.Text = "Mahya cubuk";
                labelNoProtocol.Visible = true;

                mahyacubuk = true;
            }
            else
            {
                mahyacubuk = false;
                labelNoProtocol.Visible = false;
            }
        }

        /// <summary>
        /// Keys are control names used by setTransmitterLang. Index 0 and index 1 of each array are
        /// the two language variants.
        /// </summary>
        private void prepareLangs()
        {
            Functions.LogMethod("");
            Functions.langs["sendButton"] = new[] { "Send", "Gonder" };
            Functions.langs["isTest"] = new[] { "Send via test port", "Test porttan gonder" };
            Functions.langs["labelPanelNo"] = new[] { "QR code", "QR kod" };
            Functions.langs["checkBoxAllwaysOpen"] = new[] { "Stay connected", "Haberlesmeyi surdur" };
            Functions.langs["labelPort"] = new[] { "LST", "LST" };
            Functions.langs["labelBaudRate"] = new[] { "Baud rate", "Baud hizi" };
            Functions.langs["buttonDetectPort"] = new[] { "List", "Liste" };
        }

        /// <summary>
        /// i picks the array index, so only 0 and 1 are valid. Entries whose key names no control
        /// inside this one are skipped, and the first control found gets the text.
        /// </summary>
        public void setTransmitterLang(int i)
        {
            Functions.LogMethod("");

            foreach (var entry in Functions.langs)
            {
                Control[] control = this.Controls.Find(entry.Key, true);

                if (control.Length == 0)
                    continue;

                control[0].Text = Functions.langs[entry.Key][i];
            }
        }

        /// <summary>
        /// Adding progressBar to the new form moves it out of this control, since a control has
        /// only one parent. ShowDialog blocks until the form closes, which processTimer does on a
        /// close signal.
        /// </summary>
        public void showProgressbarExternally()
        {
            //Create the popup to display the progress bar ontop of everyting
            timerProgressForm = new Form();
            timerProgressForm.Text = "Transmitting";
            timerProgressForm.StartPosition = FormStartPosition.CenterParent;
            timerProgressForm.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            timerProgressForm.Size = new Size(200, 100);
            timerProgressForm.Controls.Add(progressBar);

            progressBar.Dock = DockStyle.Fill;

            timerProgressForm.ShowDialog();
        }
        /// <summary>
        /// Returns false only when a transmission is already running. Checking the box raises
        /// CheckedChanged, which validates and opens the ports, so the send that follows reuses
        /// them through OpenPorts.
        /// </summary>
        public bool sendExternalSendSignal(bool stayConnected,int _oneTimePanelNo = -1)
        {
            oneTimePanelNo = _oneTimePanelNo;
            Functions.LogMethod("");

            if (_transmitter.transmitting)
                return false;

            if (stayConnected && !checkBoxAllwaysOpen.Checked)
            {
                checkBoxAllwaysOpen.Checked = true;
            }

            SendButton_Click(null, null);

            return true;
        }
        /// <summary>
        /// Changing the box raises checkBoxAllwaysOpen_CheckedChanged, which opens the ports or
        /// requests a close.
        /// </summary>
        public bool setStayConnectedExternally(bool stayConnected)
        {
            Functions.LogMethod("");

            if (_transmitter.transmitting)
                return false;

            checkBoxAllwaysOpen.Checked = stayConnected;

            return true;
        }
        /// <summary>
        /// Only sets the text. The number is validated when the next send or connect parses it.
        /// </summary>
        public void setPanelNoExternally(int i)
        {
            panelNoTextBox.Text = i.ToString();
        }

        /// <summary>
        /// Matches on the port name (the item's Value), not the displayed text, and returns false
        /// when the port is not in the current list.
        /// </summary>
        public bool setPortExternally(string s)
        {
            Functions.LogMethod("");

            // nothing can be changed while transmitting
            if (_transmitter.transmitting)
                return false;

            for (int i = 0; i < comSelectionComboBox.Items.Count; i++)
            {
                KeyValuePair<string, string> entry = (KeyValuePair<string, string>)comSelectionComboBox.Items[i];

                if (entry.Value == s)
                {
                    comSelectionComboBox.SelectedItem = comSelectionComboBox.Items[i];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the port list from the registry's SERIALCOMM key, where each value name is a
        /// device path and its data is a port name. Each item displays "port -&gt; device" and
        /// keeps the port name as its Value.
        /// </summary>
        public void detectPorts()
        {
            Functions.LogMethod("");
            comSelectionComboBox.Items.Clear();
            _logger.TestComSelectionComboBox.Items.Clear();
            _logger.TestComSelectionComboBox.SelectedItem = null;

            Microsoft.Win32.RegistryKey registryKey;
            registryKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("HARDWARE\\DEVICEMAP\\SERIALCOMM");

            if (registryKey == null)
                return;

            string[] valueNames = registryKey.GetValueNames();
            string[] keys = new string[registryKey.ValueCount];
            for (int i = 0; i < registryKey.ValueCount; i++)
            {
                string s = registryKey.GetValue(valueNames[i]).ToString();
                // Each string is copied through ASCII bytes, so characters outside ASCII become
                // '?'.
                byte[] char_tmp = new System.Text.ASCIIEncoding().GetBytes(s);
                for (int j = 0; j < char_tmp.Length; j++)
                    keys[i] += (char)char_tmp[j];
            }

            registryKey.Close();
            comSelectionComboBox.DisplayMember = "Key";
            comSelectionComboBox.ValueMember = "Value";
            comSelectionComboBox.Font = new Font("Consolas", 7f);

            for (int i = 0; i < keys.Length; i++)
            {
                // Trailing non-digit characters are removed, so "COM3:" becomes "COM3".
                while (keys[i][keys[i].Length - 1] < '0' || keys[i][keys[i].Length - 1] > '9')
                    keys[i] = keys[i].Remove(keys[i].Length - 1);

                int index = valueNames[i].LastIndexOf("\\");

                // For a value named "\Device\Serial0", the device name is "Serial0". Longer names
                // are cut to 8 characters.
                string deviceName = valueNames[i].Substring(index + 1);

                if (deviceName.Length > 8)
                    deviceName = deviceName.Substring(0, 8);

                comSelectionComboBox.Items.Add(new KeyValuePair<string, string>(keys[i] + " -> " + deviceName, keys[i]));
            }
        }
        public void setSelectedTestCom(string s)
        {
            Functions.LogMethod("");
            // IndexOf returns -1 for an unknown port, which clears the selection.
            _logger.TestComSelectionComboBox.SelectedIndex = _logger.TestComSelectionComboBox.Items.IndexOf(s);

        }
        /// <summary>
        /// Lists every port the system reports except the main selected port. If no main port is
        /// selected, the list stays empty.
        /// </summary>
        public void detectTestPorts()
        {
            Functions.LogMethod("");

            _logger.TestComSelectionComboBox.Items.Clear();

            string[] keys = System.IO.Ports.SerialPort.GetPortNames();

            for (int i = 0; i < keys.Length; i++)
            {
                while (keys[i][keys[i].Length - 1] < '0' || keys[i][keys[i].Length - 1] > '9')
                {
                    keys[i] = keys[i].Remove(keys[i].Length - 1);
                }
                if (comSelectionComboBox.SelectedItem != null)
                {
                    if (!((KeyValuePair<string, string>)comSelectionComboBox.SelectedItem).Value.Equals(keys[i]))
                    {
                        _logger.TestComSelectionComboBox.Items.Add(keys[i]);
                    }
                }
            }
        }
        /// <summary>
        /// Returns the selected port name, or "-1" when nothing is selected.
        /// </summary>
        public string getSelectedCom()
        {
            Functions.LogMethod("");

            if (comSelectionComboBox.SelectedItem != null)
            {
                KeyValuePair<string, string> entry = (KeyValuePair<string, string>)comSelectionComboBox.SelectedItem;
                return entry.Value;
            }
            else
                return "-1";
        }
        public string getSelectedTestCom()
        {
            Functions.LogMethod("");

            if (_logger.TestComSelectionComboBox.SelectedItem != null)
                return _logger.TestComSelectionComboBox.SelectedItem.ToString();
            else
                return "-1";
        }

        /// <summary>
        /// Each click rebuilds the list from the registry.
        /// </summary>
        private void ComSelectionComboBox_MouseClick(object sender, MouseEventArgs e)
        {
            Functions.LogMethod("");
            detectPorts();
        }
        /// <summary>
        /// Also called with null arguments by sendExternalSendSignal. It validates the text box,
        /// applies any one-time panel number, opens the ports, clears the logs and hands control to
        /// the listener's sendDATA.
        /// </summary>
        private void SendButton_Click(object sender, EventArgs e)
        {
            Functions.LogMethod("");

            if (!int.TryParse(panelNoTextBox.Text, out panelNo))
            {
                Functions.showUserAlert("Enter a valid panel number","Enter a valid panel number", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Only 1 to 254 passes, so "0" and "255" are rejected while "254" is accepted. The
            // text box allows at most 3 characters.
            if ((panelNo >= 255)||(panelNo <= 0))
            {
                Functions.showUserAlert("Enter a valid panel number","Enter a valid panel number", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // The text box is validated even when a one-time number is used in its place.
            if(oneTimePanelNo != -1)
            {
                panelNo = oneTimePanelNo;
                oneTimePanelNo = -1;
            }

            if(!OpenPorts()) {
                return;
            }

            _logger.getLogTextBox(LoggerId.pcIn).Clear();
            _logger.counter = 0;
            _logger.getLogTextBox(LoggerId.simIn).Clear();
            this.baslangicTime = System.DateTime.Now;

            listener.sendDATA();
        }
        /// <summary>
        /// Steps by 64 only while at least 64 remain. With the default Maximum of 100, the value
        /// goes 0 to 64 and then stays there.
        /// </summary>
        private void UpdateBar()
        {
            if (progressBar.Value < (progressBar.Maximum - 64))
                progressBar.Value = progressBar.Value + 64;
        }
        private void ZeroBar()
        {
            progressBar.Value = 0;
        }
        private void DisableSend(bool b)
        {
            Functions.LogMethod("");
            if (b)
            {
                sendButton.Enabled = false;
            }
            else
            {
                sendButton.Enabled = true;
            }
        }
        /// <summary>
        /// Items are strings, and getBaudRate parses them. 2400 is preselected.
        /// </summary>
        private void prepareBaudRates()
        {
            Functions.LogMethod("");
            baudRateComboBox.Items.Add("300");
            baudRateComboBox.Items.Add("2400");
            baudRateComboBox.Items.Add("10492");
            baudRateComboBox.Items.Add("38400");
            baudRateComboBox.Items.Add("1000000");

            baudRateComboBox.SelectedItem = "2400";
        }
        /// <summary>
        /// The test port box is re-enabled only when the logger's isTest box is checked.
        /// </summary>
        private void enablePortConfig()
        {
            Functions.LogMethod("");
            comSelectionComboBox.Enabled = true;

            if (_logger.isTest.Checked)
                _logger.TestComSelectionComboBox.Enabled = true;

            _logger.isTest.Enabled = true;

            if (keepPortConfigDisabled == true)
                return;

            baudRateComboBox.Enabled = true;
            panelNoTextBox.Enabled = true;
        }
        private bool isTestReceivePort()
        {
            return _logger.isTest.Checked;
        }
        /// <summary>
        /// The panel number box is not locked here, so it stays editable while the ports are open.
        /// </summary>
        private void disablePortConfig()
        {
            Functions.LogMethod("");
            comSelectionComboBox.Enabled = false;
            _logger.TestComSelectionComboBox.Enabled = false;
            baudRateComboBox.Enabled = false;
            _logger.isTest.Enabled = false;
        }
        /// <summary>
        /// Unchecking only requests a close, which the timer carries out. Checking validates the
        /// panel number the same way SendButton_Click does, then opens the ports.
        /// </summary>
        private void checkBoxAllwaysOpen_CheckedChanged(object sender, EventArgs e)
        {
            Functions.LogMethod("");

            if (!checkBoxAllwaysOpen.Checked)
            {
                setClosePortSignal(true);
                return;
            }

            if (!int.TryParse(panelNoTextBox.Text, out panelNo))
            {
                Functions.showUserAlert("Enter a valid panel number", "Enter a valid panel number", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            if ((panelNo >= 255)||(panelNo <= 0))
            {
                Functions.showUserAlert("Enter a valid panel number", "Enter a valid panel number", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // On failure OpenPorts has already unchecked the box through ClosePorts, so this
            // assignment raises no second event.
            if (!OpenPorts())
            {
                checkBoxAllwaysOpen.Checked = false;
                return;
            }

            _logger.getLogTextBox(LoggerId.pcIn).Clear();
            _logger.getLogTextBox(LoggerId.simIn).Clear();
        }
        private void ComSelectionComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// The transmitter picks a port from the current items, and that result becomes the
        /// selection.
        /// </summary>
        private void buttonDetectPort_Click(object sender, EventArgs e)
        {
            comSelectionComboBox.SelectedItem = _transmitter.detectPort(comSelectionComboBox.Items);
        }
        /// <summary>
        /// This button and buttonRequestConfig2 start hidden. They differ only in the argument
        /// passed to sendConfigRequest.
        /// </summary>
        private void buttonRequestConfig_Click(object sender, EventArgs e)
        {
            _transmitter.sendConfigRequest(1);
        }
        /// <summary>
        /// Collapses row 0, which holds panelTop with the panel number box, the baud rate box and
        /// the detect button. It also hides stay-connected and makes the send button 1.5 times
        /// taller, from 23 to 34 pixels.
        /// </summary>
        public void hidePortAndPanel()
        {
            tableLayoutPanelMain.RowStyles[0].Height = 0.0f;
            checkBoxAllwaysOpen.Visible = false;
            sendButton.Height = (int)(sendButton.Height * 1.5f);
        }

        /// <summary>
        /// Opens the address with the system shell. Any exception shows a message box instead.
        /// </summary>
        private void buttonWebsite_Click(object sender, System.EventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start("http://www.vendor.example/");
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("No account, check the internet connection");
            }
        }

        private void buttonRequestConfig2_Click(object sender, EventArgs e)
        {
            _transmitter.sendConfigRequest(2);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a one-column, two-row table with panelTop and panelBottom. The Name values
        /// matter, because setTransmitterLang finds controls by name.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxMain = new System.Windows.Forms.GroupBox();
            this.buttonWebsite = new System.Windows.Forms.Button();
            this.buttonRequestConfig2 = new System.Windows.Forms.Button();
            this.buttonRequestConfig = new System.Windows.Forms.Button();
            this.buttonDetectPort = new System.Windows.Forms.Button();
            this.labelStatus = new System.Windows.Forms.Label();
            this.checkBoxAllwaysOpen = new System.Windows.Forms.CheckBox();
            this.labelNoProtocol = new System.Windows.Forms.Label();
            this.labelPanelNo = new System.Windows.Forms.Label();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.panelNoTextBox = new System.Windows.Forms.TextBox();
            this.baudRateComboBox = new System.Windows.Forms.ComboBox();
            this.sendButton = new System.Windows.Forms.Button();
            this.comSelectionComboBox = new System.Windows.Forms.ComboBox();
            this.labelBaudRate = new System.Windows.Forms.Label();
            this.labelPort = new System.Windows.Forms.Label();
            this.tableLayoutPanelMain = new System.Windows.Forms.TableLayoutPanel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.panelTop = new System.Windows.Forms.Panel();
            this.groupBoxMain.SuspendLayout();
            this.tableLayoutPanelMain.SuspendLayout();
            this.panelBottom.SuspendLayout();
            this.panelTop.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxMain
            // 
            this.groupBoxMain.Controls.Add(this.tableLayoutPanelMain);
            this.groupBoxMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxMain.Location = new System.Drawing.Point(0, 0);
            this.groupBoxMain.Margin = new System.Windows.Forms.Padding(0);
            this.groupBoxMain.Name = "groupBoxMain";
            this.groupBoxMain.Padding = new System.Windows.Forms.Padding(0);
            this.groupBoxMain.Size = new System.Drawing.Size(143, 279);
            this.groupBoxMain.TabIndex = 54;
            this.groupBoxMain.TabStop = false;
            // 
            // buttonWebsite
            // 
            this.buttonWebsite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonWebsite.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F);
            this.buttonWebsite.Location = new System.Drawing.Point(102, 19);
            this.buttonWebsite.Name = "buttonWebsite";
            this.buttonWebsite.Size = new System.Drawing.Size(22, 21);
            this.buttonWebsite.TabIndex = 63;
            this.buttonWebsite.Text = "...";
            this.buttonWebsite.UseVisualStyleBackColor = true;
            this.buttonWebsite.Click += new System.EventHandler(this.buttonWebsite_Click);
            // 
            // buttonRequestConfig2
            // 
            this.buttonRequestConfig2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F);
            this.buttonRequestConfig2.Location = new System.Drawing.Point(80, 143);
            this.buttonRequestConfig2.Name = "buttonRequestConfig2";
            this.buttonRequestConfig2.Size = new System.Drawing.Size(44, 23);
            this.buttonRequestConfig2.TabIndex = 62;
            this.buttonRequestConfig2.Text = "Copy";
            this.buttonRequestConfig2.UseVisualStyleBackColor = true;
            this.buttonRequestConfig2.Visible = false;
            this.buttonRequestConfig2.Click += new System.EventHandler(this.buttonRequestConfig2_Click);
            // 
            // buttonRequestConfig
            // 
            this.buttonRequestConfig.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.25F);
            this.buttonRequestConfig.Location = new System.Drawing.Point(18, 143);
            this.buttonRequestConfig.Name = "buttonRequestConfig";
            this.buttonRequestConfig.Size = new System.Drawing.Size(44, 23);
            this.buttonRequestConfig.TabIndex = 61;
            this.buttonRequestConfig.Text = "Copy";
            this.buttonRequestConfig.UseVisualStyleBackColor = true;
            this.buttonRequestConfig.Visible = false;
            this.buttonRequestConfig.Click += new System.EventHandler(this.buttonRequestConfig_Click);
            // 
            // buttonDetectPort
            // 
            this.buttonDetectPort.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.2F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.buttonDetectPort.Location = new System.Drawing.Point(74, 18);
            this.buttonDetectPort.Margin = new System.Windows.Forms.Padding(2);
            this.buttonDetectPort.Name = "buttonDetectPort";
            this.buttonDetectPort.Size = new System.Drawing.Size(50, 23);
            this.buttonDetectPort.TabIndex = 60;
            this.buttonDetectPort.Text = "LST";
            this.buttonDetectPort.UseVisualStyleBackColor = true;
            this.buttonDetectPort.Click += new System.EventHandler(this.buttonDetectPort_Click);
            // 
            // labelStatus
            // 
            this.labelStatus.AutoSize = true;
            this.labelStatus.Location = new System.Drawing.Point(26, 110);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new System.Drawing.Size(0, 13);
            this.labelStatus.TabIndex = 59;
            // 
            // checkBoxAllwaysOpen
            // 
            this.checkBoxAllwaysOpen.AutoSize = true;
            this.checkBoxAllwaysOpen.Location = new System.Drawing.Point(23, 90);
            this.checkBoxAllwaysOpen.Name = "checkBoxAllwaysOpen";
            this.checkBoxAllwaysOpen.Size = new System.Drawing.Size(102, 17);
            this.checkBoxAllwaysOpen.TabIndex = 58;
            this.checkBoxAllwaysOpen.Text = "Stay connected";
            this.checkBoxAllwaysOpen.UseVisualStyleBackColor = true;
            this.checkBoxAllwaysOpen.CheckedChanged += new System.EventHandler(this.checkBoxAllwaysOpen_CheckedChanged);
            // 
            // labelNoProtocol
            // 
            this.labelNoProtocol.AutoSize = true;
            this.labelNoProtocol.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(162)));
            this.labelNoProtocol.ForeColor = System.Drawing.Color.Red;
            this.labelNoProtocol.Location = new System.Drawing.Point(18, 127);
            this.labelNoProtocol.Name = "labelNoProtocol";
            this.labelNoProtocol.Size = new System.Drawing.Size(55, 13);
            this.labelNoProtocol.TabIndex = 57;
            this.labelNoProtocol.Text = "Component TEST";
            this.labelNoProtocol.Visible = false;
            // 
            // labelPanelNo
            // 
            this.labelPanelNo.AutoSize = true;
            this.labelPanelNo.Location = new System.Drawing.Point(18, 4);
            this.labelPanelNo.Name = "labelPanelNo";
            this.labelPanelNo.Size = new System.Drawing.Size(51, 13);
            this.labelPanelNo.TabIndex = 6;
            this.labelPanelNo.Text = "QR code";
            // 
            // progressBar
            // 
            this.progressBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar.Location = new System.Drawing.Point(18, 114);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(106, 10);
            this.progressBar.TabIndex = 53;
            // 
            // panelNoTextBox
            // 
            this.panelNoTextBox.Location = new System.Drawing.Point(18, 19);
            this.panelNoTextBox.MaxLength = 3;
            this.panelNoTextBox.Name = "panelNoTextBox";
            this.panelNoTextBox.Size = new System.Drawing.Size(51, 20);
            this.panelNoTextBox.TabIndex = 3;
            this.panelNoTextBox.Text = "0";
            // 
            // baudRateComboBox
            // 
            this.baudRateComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.baudRateComboBox.FormattingEnabled = true;
            this.baudRateComboBox.Location = new System.Drawing.Point(18, 62);
            this.baudRateComboBox.Name = "baudRateComboBox";
            this.baudRateComboBox.Size = new System.Drawing.Size(106, 21);
            this.baudRateComboBox.TabIndex = 36;
            // 
            // sendButton
            // 
            this.sendButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.sendButton.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))));
            this.sendButton.ForeColor = System.Drawing.Color.White;
            this.sendButton.Location = new System.Drawing.Point(18, 53);
            this.sendButton.Name = "sendButton";
            this.sendButton.Size = new System.Drawing.Size(106, 23);
            this.sendButton.TabIndex = 1;
            this.sendButton.Text = "Send";
            this.sendButton.UseVisualStyleBackColor = false;
            this.sendButton.Click += new System.EventHandler(this.SendButton_Click);
            // 
            // comSelectionComboBox
            // 
            this.comSelectionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.comSelectionComboBox.FormattingEnabled = true;
            this.comSelectionComboBox.Location = new System.Drawing.Point(18, 19);
            this.comSelectionComboBox.Name = "comSelectionComboBox";
            this.comSelectionComboBox.Size = new System.Drawing.Size(78, 21);
            this.comSelectionComboBox.TabIndex = 5;
            this.comSelectionComboBox.SelectedIndexChanged += new System.EventHandler(this.ComSelectionComboBox_SelectedIndexChanged);
            this.comSelectionComboBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ComSelectionComboBox_MouseClick);
            // 
            // labelBaudRate
            // 
            this.labelBaudRate.AutoSize = true;
            this.labelBaudRate.Location = new System.Drawing.Point(18, 46);
            this.labelBaudRate.Name = "labelBaudRate";
            this.labelBaudRate.Size = new System.Drawing.Size(55, 13);
            this.labelBaudRate.TabIndex = 38;
            this.labelBaudRate.Text = "Baud rate";
            // 
            // labelPort
            // 
            this.labelPort.AutoSize = true;
            this.labelPort.Location = new System.Drawing.Point(18, 4);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(26, 13);
            this.labelPort.TabIndex = 39;
            this.labelPort.Text = "LST";
            // 
            // tableLayoutPanelMain
            // 
            this.tableLayoutPanelMain.ColumnCount = 1;
            this.tableLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanelMain.Controls.Add(this.panelBottom, 0, 1);
            this.tableLayoutPanelMain.Controls.Add(this.panelTop, 0, 0);
            this.tableLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanelMain.Location = new System.Drawing.Point(0, 13);
            this.tableLayoutPanelMain.Name = "tableLayoutPanelMain";
            this.tableLayoutPanelMain.RowCount = 2;
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 35.52124F));
            this.tableLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 64.47877F));
            this.tableLayoutPanelMain.Size = new System.Drawing.Size(143, 266);
            this.tableLayoutPanelMain.TabIndex = 64;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.labelPort);
            this.panelBottom.Controls.Add(this.buttonWebsite);
            this.panelBottom.Controls.Add(this.comSelectionComboBox);
            this.panelBottom.Controls.Add(this.buttonRequestConfig2);
            this.panelBottom.Controls.Add(this.sendButton);
            this.panelBottom.Controls.Add(this.buttonRequestConfig);
            this.panelBottom.Controls.Add(this.progressBar);
            this.panelBottom.Controls.Add(this.labelStatus);
            this.panelBottom.Controls.Add(this.labelNoProtocol);
            this.panelBottom.Controls.Add(this.checkBoxAllwaysOpen);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBottom.Location = new System.Drawing.Point(0, 94);
            this.panelBottom.Margin = new System.Windows.Forms.Padding(0);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(143, 172);
            this.panelBottom.TabIndex = 0;
            // 
            // panelTop
            // 
            this.panelTop.Controls.Add(this.labelPanelNo);
            this.panelTop.Controls.Add(this.labelBaudRate);
            this.panelTop.Controls.Add(this.baudRateComboBox);
            this.panelTop.Controls.Add(this.panelNoTextBox);
            this.panelTop.Controls.Add(this.buttonDetectPort);
            this.panelTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelTop.Location = new System.Drawing.Point(0, 0);
            this.panelTop.Margin = new System.Windows.Forms.Padding(0);
            this.panelTop.Name = "panelTop";
            this.panelTop.Size = new System.Drawing.Size(143, 94);
            this.panelTop.TabIndex = 1;
            // 
            // TransmitterGUI
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupBoxMain);
            this.Name = "TransmitterGUI";
            this.Size = new System.Drawing.Size(143, 279);
            this.groupBoxMain.ResumeLayout(false);
            this.tableLayoutPanelMain.ResumeLayout(false);
            this.panelBottom.ResumeLayout(false);
            this.panelBottom.PerformLayout();
            this.panelTop.ResumeLayout(false);
            this.panelTop.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
