/*
 * Stores PRZM rows in the compressing collection as 40 bytes each, an 8-byte DateTime.ToBinary
 * value followed by four doubles, and has the cached block recompressed when it is swapped out.
 */
namespace SWAN.FOCUSData.Data.Collections
{
    internal class CompressingPrzmRowDataCollection : CompressingCollection<PRZMData.RowData>
    {
        protected override bool DataAreMutable => true;

        protected override IEnumerable<PRZMData.RowData> BytesToItems(byte[] bytes)
        {
            // Offsets 0, 8, 16, 24 and 32 must match the order in which ItemToBytes writes the
            // fields; row 3 starts at byte 120 and its ErosionFlux at byte 152.
            for (int index = 0; index < bytes.Length; index += 40)
            {
                PRZMData.RowData rowData = new PRZMData.RowData()
                {
                    DateAndTime = DateTime.FromBinary(BitConverter.ToInt64(bytes, index)),
                    RunOffVolume = BitConverter.ToDouble(bytes, index + 8),
                    RunOffFlux = BitConverter.ToDouble(bytes, index + 16),
                    ErosionMass = BitConverter.ToDouble(bytes, index + 24),
                    ErosionFlux = BitConverter.ToDouble(bytes, index + 32),
                };
                yield return rowData;
            }
        }

        protected override byte[] ItemsToBytes(IEnumerable<PRZMData.RowData> items)
        {
            return items
                .SelectMany(item => ItemToBytes(item))
                .ToArray();
        }

        /// <summary>
        /// ToBinary keeps the DateTime's Kind as well as its ticks, and DateTime.FromBinary
        /// restores both on reading.
        /// </summary>
        private IEnumerable<byte> ItemToBytes(PRZMData.RowData item)
        {
            foreach (byte data in BitConverter.GetBytes(item.DateAndTime.ToBinary()))
            {
                yield return data;
            }

            foreach (byte data in BitConverter.GetBytes(item.RunOffVolume))
            {
                yield return data;
            }

            foreach (byte data in BitConverter.GetBytes(item.RunOffFlux))
            {
                yield return data;
            }

            foreach (byte data in BitConverter.GetBytes(item.ErosionMass))
            {
                yield return data;
            }

            foreach (byte data in BitConverter.GetBytes(item.ErosionFlux))
            {
                yield return data;
            }
        }
    }
}
