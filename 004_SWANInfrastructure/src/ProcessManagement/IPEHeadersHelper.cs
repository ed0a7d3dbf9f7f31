/*
 * Contract for reading an integer timestamp from an executable's headers.
 */
namespace SWAN.Infrastructure.ProcessManagement
{
    public interface IPEHeadersHelper
    {
        int GetTimestampFromHeaders(string pathToExecutable);
    }
}
