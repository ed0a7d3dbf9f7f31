using System.IO;
using System.Text;

namespace SWAN.Infrastructure
{
    /// <summary>
    /// Collects log text in memory. Everything written, directly or through TextWriter, lands in
    /// LogContents; calls from several threads are serialised.
    /// </summary>
    public class Logger : ILogger
    {
        private readonly StringWriter writer = new StringWriter(IOHelpers.IOHelper.IOCulture);

        public Logger()
        {
            TextWriter = TextWriter.Synchronized(writer);
        }

        public TextWriter TextWriter { get; }

        public string LogContents
        {
            get
            {
                lock (TextWriter)
                {
                    return writer.ToString();
                }
            }
        }

        public void Write(string text) => TextWriter.Write(text);

        public void WriteLine(string line) => TextWriter.WriteLine(line);
    }
}
