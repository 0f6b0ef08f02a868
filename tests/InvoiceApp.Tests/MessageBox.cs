// Test-side stand-in for WPF's System.Windows.MessageBox, which can't load here: it records each
// message that the reader shows, for the tests to read.
using System.Collections.Generic;

namespace System.Windows
{
    static class MessageBox
    {
        public static List<string> Shown { get; } = new List<string>();

        public static void Show(string messageBoxText)
        {
            Shown.Add(messageBoxText);
        }
    }
}
