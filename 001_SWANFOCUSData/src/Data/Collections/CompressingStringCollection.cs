/*
 * Stores text lines as UTF-8, each followed by Environment.NewLine, and never writes a cached
 * block back since DataAreMutable is false.
 */
using System.Text;

namespace SWAN.FOCUSData.Data.Collections
{
    internal class CompressingStringCollection : CompressingCollection<string>
    {
        private readonly byte[] newLineBytes = Encoding.UTF8.GetBytes(Environment.NewLine);
        private readonly string[] newLineStringArray = new string[] { Environment.NewLine };

        protected override bool DataAreMutable => false;
        
        protected override IEnumerable<string> BytesToItems(byte[] bytes)
        {
            // As every line ends with a separator, Split leaves one empty string after the last
            // line; it lies past the block's length and is never indexed.
            return Encoding.UTF8
                .GetString(bytes)
                .Split(newLineStringArray, StringSplitOptions.None);
        }

        protected override byte[] ItemsToBytes(IEnumerable<string> items)
        {
            var newData = new List<byte>();
            
            foreach (var item in items)
            {
                // A line holding the separator would split into extra items on reading and shift
                // every later index.
                if (item.Contains(Environment.NewLine))
                {
                    throw new InvalidOperationException("Line data should not contain new lines.");
                }

                newData.AddRange(Encoding.UTF8.GetBytes(item));
                newData.AddRange(newLineBytes);
            }

            return newData.ToArray();
        }
    }
}
