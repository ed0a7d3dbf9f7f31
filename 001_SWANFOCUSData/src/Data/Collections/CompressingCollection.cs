/*
 * Keeps a growing sequence of items in memory as deflate-compressed blocks of 10000, leaving only
 * the newest items uncompressed. Add fills the write buffer, and a full buffer that meets another
 * item is serialized through the subclass's ItemsToBytes and compressed into a block. Reads go
 * through the private indexer: indices from writeBufferStartingIndex on come straight from the
 * write buffer, and older ones make PopulateReadBuffer decompress the block that holds them into
 * one cached read buffer. Subclasses choose the byte format and whether the cached block is
 * recompressed when it is swapped out.
 */
using System.Collections;
using System.IO.Compression;

namespace SWAN.FOCUSData.Data.Collections
{
    internal abstract class CompressingCollection<T> : ICollection<T>
    {
        /// <summary>
        /// Each block holds exactly this many items, because a flush happens only when the write
        /// buffer reaches this count; PopulateReadBuffer relies on that when it treats
        /// readBufferStartingIndex + BlockSize as the end of the cached block.
        /// </summary>
        private const int BlockSize = 10000;
        private readonly IList<T> writeBuffer = new List<T>(BlockSize);
        private readonly IList<CompressedBlock> compressedBlocks = new List<CompressedBlock>();

        /// <summary>
        /// Collection index of writeBuffer[0], moved forward by each flush; after 25000 adds it is
        /// 20000 and writeBuffer holds items 20000 to 24999.
        /// </summary>
        private int writeBufferStartingIndex = 0;
        /// <summary>
        /// Either the cached decompressed block or the write buffer itself when no block is cached,
        /// as set in the constructor and Clear.
        /// </summary>
        private IList<T> readBuffer;
        private int readBufferStartingIndex = 0;

        public CompressingCollection()
        {
            readBuffer = writeBuffer;
        }

        protected abstract bool DataAreMutable { get; }
        protected abstract byte[] ItemsToBytes(IEnumerable<T> items);
        protected abstract IEnumerable<T> BytesToItems(byte[] bytes);

        /// <summary>
        /// Sums every block on each call, and the enumerator calls it on each step.
        /// </summary>
        public int Count => compressedBlocks.Sum(x => x.BlockLength) + writeBuffer.Count;

        public bool IsReadOnly => false;

        private T this[int index]
        {
            get
            {
                // With blocks at 0 and 10000 and writeBufferStartingIndex 20000, index 12345
                // decompresses the block starting at 10000 and returns readBuffer[2345].
                if (index >= writeBufferStartingIndex)
                {
                    return writeBuffer[index - writeBufferStartingIndex];
                }
                else
                {
                    PopulateReadBuffer(index);
                    return readBuffer[index - readBufferStartingIndex];
                }
            }
        }

        public void Add(T item)
        {
            // Flushing before adding cuts a block only when the 10001st item arrives, so the write
            // buffer is never empty after an Add.
            if (writeBuffer.Count >= BlockSize)
            {
                FlushWriteBuffer();
            }

            writeBuffer.Add(item);
        }

        public void Clear()
        {
            writeBuffer.Clear();
            writeBufferStartingIndex = 0;
            compressedBlocks.Clear();
            readBuffer = writeBuffer;
            readBufferStartingIndex = 0;
        }

        public bool Contains(T item)
        {
            return this.Any(x => x.Equals(item));
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            int index = 0;
            foreach (T item in this)
            {
                array[arrayIndex + index] = item;
                index++;
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            return new Enumerator(this);
        }

        public bool Remove(T item)
        {
            throw new NotSupportedException();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void FlushWriteBuffer()
        {
            int blockLength = writeBuffer.Count;

            compressedBlocks.Add(
                new CompressedBlock(ItemsToBytes(writeBuffer),
                writeBufferStartingIndex,
                blockLength));

            // While the read buffer is the write buffer, its start index must move with it, so
            // cached reads line up with the items that fill the cleared list next.
            if (readBufferStartingIndex == writeBufferStartingIndex)
            {
                readBufferStartingIndex += blockLength;
            }

            writeBufferStartingIndex += blockLength;
            writeBuffer.Clear();
        }

        private void PopulateReadBuffer(int desiredIndex)
        {
            if (desiredIndex >= Count)
            {
                throw new IndexOutOfRangeException();
            }

            // The index already lies in the cached block, so nothing is decompressed.
            if (desiredIndex >= readBufferStartingIndex &&
                desiredIndex < readBufferStartingIndex + BlockSize)
            {
                return;
            }

            // Before the cached block is replaced, its items are recompressed into the matching
            // block so their current state is kept; when the read buffer is the write buffer, no
            // block starts at its index and nothing is written.
            if (DataAreMutable)
            {
                compressedBlocks
                    .SingleOrDefault(x => x.BlockStartingIndex == readBufferStartingIndex)
                    ?.UpdateData(ItemsToBytes(readBuffer));
            }

            if (desiredIndex >= writeBufferStartingIndex)
            {
                readBuffer = writeBuffer;
                readBufferStartingIndex = writeBufferStartingIndex;
            }
            else
            {
                // Blocks never overlap, so exactly one covers the index; ToList materializes the
                // subclass's lazily produced items so they can be indexed.
                CompressedBlock compressedBlock = compressedBlocks
                    .Single(x => x.BlockStartingIndex <= desiredIndex &&
                           x.BlockEndIndex >= desiredIndex);

                readBuffer = BytesToItems(compressedBlock.ToByteArray()).ToList();

                readBufferStartingIndex = compressedBlock.BlockStartingIndex;
            }
        }

        private struct Enumerator : IEnumerator<T>
        {
            private readonly CompressingCollection<T> collection;
            private int index;
            private T current;

            internal Enumerator(CompressingCollection<T> collection)
            {
                this.collection = collection;
                index = 0;
                current = default(T);
            }

            public T Current => current;

            object IEnumerator.Current => current;

            public void Dispose()
            {
            }

            /// <summary>
            /// Each step goes through the indexer, so walking the collection in order decompresses
            /// each block once.
            /// </summary>
            public bool MoveNext()
            {
                if (index < collection.Count)
                {
                    current = collection[index];
                    index++;
                    return true;
                }
                else
                {
                    index = collection.Count + 1;
                    current = default(T);
                    return false;
                }
            }

            public void Reset()
            {
                index = 0;
                current = default(T);
            }
        }

        private class CompressedBlock
        {
            private const CompressionLevel LevelOfCompression = CompressionLevel.Optimal;

            private byte[] compressedBytes;

            public CompressedBlock(byte[] data, int blockStartingIndex, int blockLength)
            {
                BlockStartingIndex = blockStartingIndex;
                BlockLength = blockLength;
                compressedBytes = Compress(data);
            }

            public int BlockStartingIndex { get; private set; }

            /// <summary>
            /// Inclusive: a block starting at 10000 with length 10000 ends at 19999.
            /// </summary>
            public int BlockEndIndex => BlockStartingIndex + BlockLength - 1;
            public int BlockLength { get; private set; }

            public byte[] ToByteArray()
            {
                return Decompress(compressedBytes);
            }

            public void UpdateData(byte[] data)
            {
                compressedBytes = Compress(data);
            }

            private static byte[] Compress(byte[] data)
            {
                using (MemoryStream writeStream = new MemoryStream())
                {
                    using (MemoryStream readStream = new MemoryStream(data.ToArray()))
                    {
                        // The deflate stream is disposed before writeStream.ToArray so its last
                        // compressed bytes have been written out.
                        using (DeflateStream compressStream = new DeflateStream(writeStream, LevelOfCompression))
                        {
                            readStream.CopyTo(compressStream);
                        }
                    }

                    return writeStream.ToArray();
                }
            }

            private static byte[] Decompress(byte[] data)
            {
                using (MemoryStream writeStream = new MemoryStream())
                {
                    using (MemoryStream readStream = new MemoryStream(data.ToArray()))
                    {
                        using (DeflateStream decompressStream = new DeflateStream(readStream, CompressionMode.Decompress))
                        {
                            decompressStream.CopyTo(writeStream);
                        }
                    }

                    return writeStream.ToArray();
                }
            }
        }
    }
}
