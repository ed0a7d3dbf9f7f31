using System.IO;

namespace SWAN.Infrastructure.ProcessManagement
{
    public class PEHeadersHelper : IPEHeadersHelper
    {
        /// <summary>
        /// Reads the COFF header's TimeDateStamp: the PE signature's offset is at 0x3C, and the
        /// stamp follows the signature, the machine type and the section count.
        /// </summary>
        public int GetTimestampFromHeaders(string pathToExecutable)
        {
            using var reader = new BinaryReader(File.OpenRead(pathToExecutable));
            reader.BaseStream.Seek(0x3C, SeekOrigin.Begin);
            var peOffset = reader.ReadInt32();
            reader.BaseStream.Seek(peOffset, SeekOrigin.Begin);
            if (reader.ReadUInt32() != 0x00004550)
            {
                throw new InvalidDataException($"{pathToExecutable} is not a PE file.");
            }

            reader.BaseStream.Seek(4, SeekOrigin.Current);
            return reader.ReadInt32();
        }
    }
}
