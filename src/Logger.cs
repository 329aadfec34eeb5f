/*
 * Shows a logging window that routes coloured text into three rich text boxes: one for pc traffic,
 * one for sim traffic and one for general messages. The public SetLogText overloads are the entry
 * points. Each returns early when Settings.loggerOn is false, and each re-posts itself to the UI
 * thread with BeginInvoke when called from another thread. Once on the UI thread, the call reaches
 * writeLog, which does the actual appending. Closing the window only hides it through the listener
 * registered by setInterfaces, and it also turns off the test-port controls.
 */
namespace TransmitterLib
{
    using System;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    public class Logger : Form
    {
        /// <summary>
        /// Matches the signature of SetLogText(string, bool), so that overload can hand itself to
        /// BeginInvoke when it is called off the UI thread.
        /// </summary>
        private delegate void SetLogTextClearCallback(string s, bool clear);

        /// <summary>
        /// Matches the four-argument SetLogText, which BeginInvoke re-enters on the UI thread.
        /// </summary>
        private delegate void SetLogTextCallback(string text, Color color, LoggerId id, bool special);

        private iLoggerListener loggerListener;

        private TransmitterGUI gui;

        /// <summary>
        /// Counts the pc-out messages that equal one particular text, and is shown beside each of
        /// them. Nothing in this class resets it.
        /// </summary>
        public int counter;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RichTextBox pcLogTextBox;
        private System.Windows.Forms.RichTextBox simLogTextBox;
        private System.Windows.Forms.Label simLogLabel;
        private System.Windows.Forms.RichTextBox generalLogTextBox;
        private System.Windows.Forms.Label generalLogLabel;
        private System.Windows.Forms.SplitContainer logSplitContainer;
        private System.Windows.Forms.SplitContainer mainSplitContainer;
        private System.Windows.Forms.Label pcLogLabel;
        private System.Windows.Forms.Label outPcBufferLabel;
        private System.Windows.Forms.Label outSimBufferLabel;
        private System.Windows.Forms.Label inPcBufferLabel;
        private System.Windows.Forms.Label inSimBufferLabel;
        public System.Windows.Forms.TextBox inSimBuffer;
        public System.Windows.Forms.TextBox outSimBuffer;
        public System.Windows.Forms.TextBox inPcBuffer;
        public System.Windows.Forms.TextBox outPcBuffer;
        private System.Windows.Forms.GroupBox buffersGroupBox;

        public System.Windows.Forms.CheckBox isTest;
        public System.Windows.Forms.ComboBox TestComSelectionComboBox;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Logger(TransmitterGUI gui)
        {
            // The method is logged before InitializeComponent runs, and gui is stored after it, so
            // every control exists by the time a handler can use gui.
            Utils.Functions.LogMethod(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(0));
            InitializeComponent();
            this.gui = gui;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public System.Windows.Forms.RichTextBox getLogTextBox(LoggerId id)
        {
            // Incoming and outgoing traffic share one box per side: pcIn and pcOut map to
            // pcLogTextBox, and simIn and simOut map to simLogTextBox. LoggerId.log and any
            // unlisted value fall back to the general box.
            switch (id)
            {
                case LoggerId.pcIn:
                    return pcLogTextBox;
                case LoggerId.pcOut:
                    return pcLogTextBox;
                case LoggerId.simIn:
                    return simLogTextBox;
                case LoggerId.simOut:
                    return simLogTextBox;
                case LoggerId.log:
                    return generalLogTextBox;
                default:
                    return generalLogTextBox;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void writeGeneralLog(string text, bool clear)
        {
            SetLogText(text, clear);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLogText(string s, bool clear)
        {
            if (Settings.loggerOn == false)
            {
                return;
            }

            // BeginInvoke only queues the call, so the caller returns before the text appears. The
            // queued call re-runs this method on the UI thread, where InvokeRequired is false.
            if (getLogTextBox(LoggerId.log).InvokeRequired)
            {
                SetLogTextClearCallback callback = SetLogText;

                this.BeginInvoke(callback, new object[] {s, clear});
            }
            else
            {
                // Clearing comes before the append, so with clear set the box ends up holding only
                // s.
                if (clear)
                {
                    getLogTextBox(LoggerId.log).Clear();
                }

                getLogTextBox(LoggerId.log).AppendText(s);
            }
        }

        /// <summary>
        /// Touches the controls directly, so it must run on the UI thread. The four-argument
        /// SetLogText is the way to reach it from other threads. In each case, the colour is set
        /// right before the append it styles.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void writeLog(string text, Color color, LoggerId id, bool specialMsg)
        {
            if (Settings.loggerOn == false)
            {
                return;
            }

            string prefix = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(16);

            switch (id)
            {
                case LoggerId.log:
                    generalLogTextBox.SelectionColor = color;
                    generalLogTextBox.AppendText(text);
                    return;
                case LoggerId.simOut:
                    // A special message gets only the prefix, in the caller's colour. Otherwise an
                    // uncoloured lead string is written, followed by a marker in red for outgoing
                    // traffic; the text then follows in the caller's colour.
                    if (specialMsg)
                    {
                        simLogTextBox.SelectionColor = color;
                        simLogTextBox.AppendText(prefix);
                    }
                    else
                    {
                        simLogTextBox.AppendText(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(26));
                        simLogTextBox.SelectionColor = Color.Red;
                        simLogTextBox.AppendText(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(52));
                    }

                    simLogTextBox.SelectionColor = color;
                    simLogTextBox.AppendText(text);
                    return;
                case LoggerId.pcOut:
                    if (specialMsg)
                    {
                        pcLogTextBox.SelectionColor = color;
                        pcLogTextBox.AppendText(prefix);
                    }
                    else
                    {
                        pcLogTextBox.AppendText(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(26));
                        pcLogTextBox.SelectionColor = Color.Red;
                        pcLogTextBox.AppendText(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(52));
                    }

                    pcLogTextBox.SelectionColor = color;

                    // Only this exact text advances counter. For example, with counter at 4, the
                    // label string and "5" are appended ahead of the text.
                    if (text == KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(70))
                    {
                        counter++;
                        pcLogTextBox.AppendText(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(80) + counter);
                    }

                    pcLogTextBox.AppendText(text);
                    return;
                case LoggerId.pcIn:
                    // Incoming traffic follows the same pattern as outgoing, but its marker is
                    // green and uses a different string.
                    if (specialMsg)
                    {
                        pcLogTextBox.SelectionColor = color;
                        pcLogTextBox.AppendText(prefix);
                    }
                    else
                    {
                        pcLogTextBox.AppendText(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(26));
                        pcLogTextBox.SelectionColor = Color.Green;
                        pcLogTextBox.AppendText(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(34));
                    }

                    pcLogTextBox.SelectionColor = color;
                    pcLogTextBox.AppendText(text);
                    return;
                case LoggerId.simIn:
                    if (specialMsg)
                    {
                        simLogTextBox.SelectionColor = color;
                        simLogTextBox.AppendText(prefix);
                    }
                    else
                    {
                        simLogTextBox.AppendText(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(26));
                        simLogTextBox.SelectionColor = Color.Green;
                        simLogTextBox.AppendText(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(34));
                    }

                    simLogTextBox.SelectionColor = color;
                    simLogTextBox.AppendText(text);
                    return;
                // IDs outside the four traffic channels and log write nothing here.
                default:
                    return;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLogText(int i, Color color, LoggerId id)
        {
            // Writes the value twice: first as a decimal number, then as a one-character string
            // built from its low byte. For example, i = 65 logs "65" and then "A", and i = 321
            // wraps to the same byte, 65. Byte 10 is swapped for a fixed string instead of its raw
            // character.
            this.SetLogText(i.ToString(), color, id, false);

            byte b = (byte)i;
            string s = new string(new char[] { (char)b });
            if (b == 10)
            {
                s = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(102);
            }

            this.SetLogText(s, color, id, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLogText(string s, Color color, LoggerId id)
        {
            this.SetLogText(s, color, id, false);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLogText(int i, Color color, LoggerId id, bool special)
        {
            this.SetLogText(i.ToString(), color, id, special);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLogText(string text, Color color, LoggerId id, bool special)
        {
            if (Settings.loggerOn == false)
            {
                return;
            }

            // The thread check uses the target box for id. If the call comes from a worker thread,
            // the arguments are boxed and the same overload is queued on the UI thread. Two calls
            // made in a row are queued in that order.
            if (getLogTextBox(id).InvokeRequired)
            {
                SetLogTextCallback callback = SetLogText;
                this.BeginInvoke(callback, new object[]
                {
                text,
                color,
                id,
                special
                });
            }
            else
            {
                writeLog(text, color, id, special);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setInterfaces(iLoggerListener iLL)
        {
            // Must be called before the user can close the window, because OnClosing calls
            // toggleLog on this listener unconditionally.
            this.loggerListener = iLL;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Logger_Load(object sender, System.EventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            // Cancelling keeps the form and its text boxes alive, so logging can go on after the
            // user closes the window. Hiding or showing is left to the listener's toggleLog.
            e.Cancel = true;
            loggerListener.toggleLog();
        }


        //////////////////////Tests

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void isTest_CheckedChanged(object sender, EventArgs e)
        {
            Utils.Functions.LogMethod(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(0));
            // The port list can be used only while the test box is ticked; InitializeComponent
            // starts it disabled.
            if (isTest.Checked)
            {
                TestComSelectionComboBox.Enabled = true;
            }
            else
            {
                TestComSelectionComboBox.Enabled = false;

            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void TestComSelectionComboBox_MouseClick(object sender, MouseEventArgs e)
        {
            Utils.Functions.LogMethod(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(0));
            // Every click on the combo box asks gui to look for test ports again.
            gui.detectTestPorts();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Logger_FormClosing(object sender, FormClosingEventArgs e)
        {
            Utils.Functions.LogMethod(KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(0));

            // Unticking here raises isTest_CheckedChanged, which disables the port list again
            // whenever the window is closed.
            isTest.Checked = false;
        }
        //////////////////////////


        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            // components may be null, because InitializeComponent never assigns it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two nested split containers. The top half splits into the pc log on the left and
        /// the sim log on the right. The bottom half holds the general log, the test controls and
        /// four buffer text boxes. Layout is suspended while properties are set and resumed at the
        /// end, and the closing and load handlers are attached here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            this.pcLogTextBox = new System.Windows.Forms.RichTextBox();
            this.simLogTextBox = new System.Windows.Forms.RichTextBox();
            this.simLogLabel = new System.Windows.Forms.Label();
            this.generalLogTextBox = new System.Windows.Forms.RichTextBox();
            this.generalLogLabel = new System.Windows.Forms.Label();
            this.logSplitContainer = new System.Windows.Forms.SplitContainer();
            this.pcLogLabel = new System.Windows.Forms.Label();
            this.mainSplitContainer = new System.Windows.Forms.SplitContainer();
            this.isTest = new System.Windows.Forms.CheckBox();
            this.TestComSelectionComboBox = new System.Windows.Forms.ComboBox();
            this.buffersGroupBox = new System.Windows.Forms.GroupBox();
            this.outPcBufferLabel = new System.Windows.Forms.Label();
            this.inPcBufferLabel = new System.Windows.Forms.Label();
            this.outPcBuffer = new System.Windows.Forms.TextBox();
            this.inSimBufferLabel = new System.Windows.Forms.Label();
            this.inPcBuffer = new System.Windows.Forms.TextBox();
            this.outSimBufferLabel = new System.Windows.Forms.Label();
            this.outSimBuffer = new System.Windows.Forms.TextBox();
            this.inSimBuffer = new System.Windows.Forms.TextBox();
            this.logSplitContainer.Panel1.SuspendLayout();
            this.logSplitContainer.Panel2.SuspendLayout();
            this.logSplitContainer.SuspendLayout();
            this.mainSplitContainer.Panel1.SuspendLayout();
            this.mainSplitContainer.Panel2.SuspendLayout();
            this.mainSplitContainer.SuspendLayout();
            this.buffersGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // logSplitContainer
            // 
            this.logSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.logSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.logSplitContainer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.logSplitContainer.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(254);
            // 
            // logSplitContainer.Panel1
            // 
            this.logSplitContainer.Panel1.Controls.Add(this.pcLogTextBox);
            this.logSplitContainer.Panel1.Controls.Add(this.pcLogLabel);
            // 
            // logSplitContainer.Panel2
            // 
            this.logSplitContainer.Panel2.Controls.Add(this.simLogTextBox);
            this.logSplitContainer.Panel2.Controls.Add(this.simLogLabel);
            this.logSplitContainer.Size = new System.Drawing.Size(1139, 448);
            this.logSplitContainer.SplitterDistance = 552;
            this.logSplitContainer.SplitterWidth = 5;
            this.logSplitContainer.TabIndex = 45;
            // 
            // pcLogTextBox
            // 
            this.pcLogTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pcLogTextBox.BackColor = System.Drawing.Color.Black;
            this.pcLogTextBox.ForeColor = System.Drawing.SystemColors.Window;
            this.pcLogTextBox.Location = new System.Drawing.Point(0, 26);
            this.pcLogTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.pcLogTextBox.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(112);
            this.pcLogTextBox.Size = new System.Drawing.Size(547, 418);
            this.pcLogTextBox.TabIndex = 39;
            this.pcLogTextBox.Text = "";
            this.pcLogTextBox.WordWrap = false;
            // 
            // pcLogLabel
            // 
            this.pcLogLabel.AutoSize = true;
            this.pcLogLabel.Location = new System.Drawing.Point(16, 6);
            this.pcLogLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.pcLogLabel.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(288);
            this.pcLogLabel.Size = new System.Drawing.Size(26, 17);
            this.pcLogLabel.TabIndex = 41;
            this.pcLogLabel.Text = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(304);
            // 
            // simLogTextBox
            // 
            this.simLogTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.simLogTextBox.BackColor = System.Drawing.Color.Black;
            this.simLogTextBox.ForeColor = System.Drawing.SystemColors.Window;
            this.simLogTextBox.Location = new System.Drawing.Point(4, 26);
            this.simLogTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.simLogTextBox.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(150);
            this.simLogTextBox.Size = new System.Drawing.Size(577, 418);
            this.simLogTextBox.TabIndex = 40;
            this.simLogTextBox.Text = "";
            this.simLogTextBox.WordWrap = false;
            // 
            // simLogLabel
            // 
            this.simLogLabel.AutoSize = true;
            this.simLogLabel.Location = new System.Drawing.Point(4, 6);
            this.simLogLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.simLogLabel.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(190);
            this.simLogLabel.Size = new System.Drawing.Size(67, 17);
            this.simLogLabel.TabIndex = 42;
            this.simLogLabel.Text = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(206);
            // 
            // generalLogTextBox
            // 
            this.generalLogTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.generalLogTextBox.BackColor = System.Drawing.Color.Black;
            this.generalLogTextBox.ForeColor = System.Drawing.SystemColors.Window;
            this.generalLogTextBox.Location = new System.Drawing.Point(4, 18);
            this.generalLogTextBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.generalLogTextBox.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(228);
            this.generalLogTextBox.Size = new System.Drawing.Size(720, 190);
            this.generalLogTextBox.TabIndex = 43;
            this.generalLogTextBox.Text = "";
            // 
            // generalLogLabel
            // 
            this.generalLogLabel.AutoSize = true;
            this.generalLogLabel.Location = new System.Drawing.Point(16, -1);
            this.generalLogLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.generalLogLabel.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(238);
            this.generalLogLabel.Size = new System.Drawing.Size(53, 17);
            this.generalLogLabel.TabIndex = 44;
            this.generalLogLabel.Text = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(0);
            // 
            // mainSplitContainer
            // 
            this.mainSplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainSplitContainer.Location = new System.Drawing.Point(0, 0);
            this.mainSplitContainer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.mainSplitContainer.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(312);
            this.mainSplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // mainSplitContainer.Panel1
            // 
            this.mainSplitContainer.Panel1.Controls.Add(this.logSplitContainer);
            // 
            // mainSplitContainer.Panel2
            // 
            this.mainSplitContainer.Panel2.AutoScroll = true;
            this.mainSplitContainer.Panel2.Controls.Add(this.isTest);
            this.mainSplitContainer.Panel2.Controls.Add(this.TestComSelectionComboBox);
            this.mainSplitContainer.Panel2.Controls.Add(this.buffersGroupBox);
            this.mainSplitContainer.Panel2.Controls.Add(this.generalLogTextBox);
            this.mainSplitContainer.Panel2.Controls.Add(this.generalLogLabel);
            this.mainSplitContainer.Size = new System.Drawing.Size(1139, 666);
            this.mainSplitContainer.SplitterDistance = 448;
            this.mainSplitContainer.SplitterWidth = 5;
            this.mainSplitContainer.TabIndex = 46;
            // 
            // isTest
            // 
            this.isTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.isTest.AutoSize = true;
            this.isTest.Location = new System.Drawing.Point(791, 21);
            this.isTest.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.isTest.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(346);
            this.isTest.Size = new System.Drawing.Size(125, 21);
            this.isTest.TabIndex = 59;
            this.isTest.Text = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(362);
            this.isTest.UseVisualStyleBackColor = true;
            this.isTest.CheckedChanged += new System.EventHandler(this.isTest_CheckedChanged);
            // 
            // TestComSelectionComboBox
            // 
            this.TestComSelectionComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.TestComSelectionComboBox.Enabled = false;
            this.TestComSelectionComboBox.FormattingEnabled = true;
            this.TestComSelectionComboBox.Location = new System.Drawing.Point(937, 18);
            this.TestComSelectionComboBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.TestComSelectionComboBox.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(396);
            this.TestComSelectionComboBox.Size = new System.Drawing.Size(125, 24);
            this.TestComSelectionComboBox.TabIndex = 57;
            this.TestComSelectionComboBox.MouseClick += new System.Windows.Forms.MouseEventHandler(this.TestComSelectionComboBox_MouseClick);
            // 
            // outPcBufferLabel
            // 
            this.outPcBufferLabel.AutoSize = true;
            this.outPcBufferLabel.Location = new System.Drawing.Point(8, 22);
            this.outPcBufferLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.outPcBufferLabel.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(470);
            this.outPcBufferLabel.Size = new System.Drawing.Size(130, 17);
            this.outPcBufferLabel.TabIndex = 49;
            this.outPcBufferLabel.Text = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(486);
            // 
            // outSimBufferLabel
            // 
            this.outSimBufferLabel.AutoSize = true;
            this.outSimBufferLabel.Location = new System.Drawing.Point(160, 22);
            this.outSimBufferLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.outSimBufferLabel.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(692);
            this.outSimBufferLabel.Size = new System.Drawing.Size(135, 17);
            this.outSimBufferLabel.TabIndex = 53;
            this.outSimBufferLabel.Text = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(708);
            // 
            // inSimBuffer
            // 
            this.inSimBuffer.Location = new System.Drawing.Point(161, 96);
            this.inSimBuffer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.inSimBuffer.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(778);
            this.inSimBuffer.Size = new System.Drawing.Size(125, 22);
            this.inSimBuffer.TabIndex = 48;
            // 
            // inPcBufferLabel
            // 
            this.inPcBufferLabel.AutoSize = true;
            this.inPcBufferLabel.Location = new System.Drawing.Point(8, 75);
            this.inPcBufferLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.inPcBufferLabel.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(526);
            this.inPcBufferLabel.Size = new System.Drawing.Size(139, 17);
            this.inPcBufferLabel.TabIndex = 55;
            this.inPcBufferLabel.Text = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(542);
            // 
            // outSimBuffer
            // 
            this.outSimBuffer.Location = new System.Drawing.Point(161, 43);
            this.outSimBuffer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.outSimBuffer.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(750);
            this.outSimBuffer.Size = new System.Drawing.Size(125, 22);
            this.outSimBuffer.TabIndex = 47;
            // 
            // outPcBuffer
            // 
            this.outPcBuffer.Location = new System.Drawing.Point(8, 43);
            this.outPcBuffer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.outPcBuffer.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(584);
            this.outPcBuffer.Size = new System.Drawing.Size(132, 22);
            this.outPcBuffer.TabIndex = 45;
            // 
            // inSimBufferLabel
            // 
            this.inSimBufferLabel.AutoSize = true;
            this.inSimBufferLabel.Location = new System.Drawing.Point(160, 75);
            this.inSimBufferLabel.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.inSimBufferLabel.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(610);
            this.inSimBufferLabel.Size = new System.Drawing.Size(133, 17);
            this.inSimBufferLabel.TabIndex = 54;
            this.inSimBufferLabel.Text = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(626);
            // 
            // inPcBuffer
            // 
            this.inPcBuffer.Location = new System.Drawing.Point(8, 96);
            this.inPcBuffer.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.inPcBuffer.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(668);
            this.inPcBuffer.Size = new System.Drawing.Size(132, 22);
            this.inPcBuffer.TabIndex = 46;
            // 
            // buffersGroupBox
            // 
            this.buffersGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buffersGroupBox.Controls.Add(this.outPcBufferLabel);
            this.buffersGroupBox.Controls.Add(this.inPcBufferLabel);
            this.buffersGroupBox.Controls.Add(this.outPcBuffer);
            this.buffersGroupBox.Controls.Add(this.inSimBufferLabel);
            this.buffersGroupBox.Controls.Add(this.inPcBuffer);
            this.buffersGroupBox.Controls.Add(this.outSimBufferLabel);
            this.buffersGroupBox.Controls.Add(this.outSimBuffer);
            this.buffersGroupBox.Controls.Add(this.inSimBuffer);
            this.buffersGroupBox.Location = new System.Drawing.Point(776, 57);
            this.buffersGroupBox.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buffersGroupBox.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(448);
            this.buffersGroupBox.Padding = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.buffersGroupBox.Size = new System.Drawing.Size(315, 142);
            this.buffersGroupBox.TabIndex = 56;
            this.buffersGroupBox.TabStop = false;
            // 
            // Logger
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1139, 666);
            this.Controls.Add(this.mainSplitContainer);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(0);
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = KwwEQ2M6hhbrjmwdsx.n6u3hYqL6ebsBnngZg.x18ZyIKtY(0);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Logger_FormClosing);
            this.Load += new System.EventHandler(this.Logger_Load);
            this.logSplitContainer.Panel1.ResumeLayout(false);
            this.logSplitContainer.Panel1.PerformLayout();
            this.logSplitContainer.Panel2.ResumeLayout(false);
            this.logSplitContainer.Panel2.PerformLayout();
            this.logSplitContainer.ResumeLayout(false);
            this.mainSplitContainer.Panel1.ResumeLayout(false);
            this.mainSplitContainer.Panel2.ResumeLayout(false);
            this.mainSplitContainer.Panel2.PerformLayout();
            this.mainSplitContainer.ResumeLayout(false);
            this.buffersGroupBox.ResumeLayout(false);
            this.buffersGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
