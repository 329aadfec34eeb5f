using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

namespace Utils
{
    // Helpers shared by the transmitter, its control, the log window and the simulator
    public class Functions
    {
        // Control name to its texts: English, Turkish
        public static Dictionary<string, string[]> langs = new Dictionary<string, string[]>();

        public static void LogMethod(string text)
        {
            // Most callers pass "", so the calling method is taken from the stack.
            var method = new StackFrame(1).GetMethod();
            Trace.WriteLine(method.DeclaringType.Name + "." + method.Name + " " + text);
        }

        public static void showUserAlert(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            MessageBox.Show(text, caption, buttons, icon);
        }

        public static int getint(string s)
        {
            return int.Parse(s);
        }
    }
}
