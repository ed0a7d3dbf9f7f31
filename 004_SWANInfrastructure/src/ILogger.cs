/*
 * Contract for a logger whose written text is readable as LogContents.
 */
namespace SWAN.Infrastructure
{
    public interface ILogger
    {
        string LogContents { get; }
        void Write(string text);
        void WriteLine(string line);
    }
}
