using System;
using System.IO;
using System.Text;

namespace Belnotro.UIComponents.Dialogs
{
    /// <summary>
    /// Text writer that takes the place of the console (see Console.SetOut): it keeps all that is
    /// written, so a ConsoleForm opened later shows the earlier output too, and tells an open
    /// ConsoleForm of each new piece of text.
    /// </summary>
    public class ConsoleWriter : TextWriter
    {
        private readonly StringBuilder m_text = new StringBuilder();
        private readonly object m_lock = new object();

        /// <summary>Raised with each piece of text, on the thread that wrote it.</summary>
        internal event Action<string> TextWritten;

        public override Encoding Encoding
        {
            get { return Encoding.Unicode; }
        }

        /// <summary>All the text written so far.</summary>
        internal string Text
        {
            get
            {
                lock (m_lock)
                    return m_text.ToString();
            }
        }

        public override void Write(char value)
        {
            Write(value.ToString());
        }

        public override void Write(char[] buffer, int index, int count)
        {
            Write(new string(buffer, index, count));
        }

        public override void Write(string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            lock (m_lock)
                m_text.Append(value);

            Action<string> handler = TextWritten;
            if (handler != null)
                handler(value);
        }
    }
}
