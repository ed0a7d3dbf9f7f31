/*
 * Stores MACRO rows in the compressing collection as 16 bytes each: the DateTime.ToBinary value at
 * offset 0 and Flux at offset 8, both in the machine's BitConverter byte order, with the cached
 * block written back when swapped out.
 */
namespace SWAN.FOCUSData.Data.Collections
{
    internal class CompressingMacroRowDataCollection : CompressingCollection<MACROData.RowData>
    {
        protected override bool DataAreMutable => true;

        protected override IEnumerable<MACROData.RowData> BytesToItems(byte[] bytes)
        {
            // Reads the layout written by ItemToBytes; row n starts at byte 16 × n, so row 2
            // begins at byte 32.
            for (int index = 0; index < bytes.Length; index += 16)
            {
                MACROData.RowData rowData = new MACROData.RowData()
                {
                    DateAndTime = DateTime.FromBinary(BitConverter.ToInt64(bytes, index)),
                    Flux = BitConverter.ToDouble(bytes, index + 8)
                };
                yield return rowData;
            }
        }

        protected override byte[] ItemsToBytes(IEnumerable<MACROData.RowData> items)
        {
            return items
                .SelectMany(item => ItemToBytes(item))
                .ToArray();
        }

        private IEnumerable<byte> ItemToBytes(MACROData.RowData item)
        {
            foreach (byte data in BitConverter.GetBytes(item.DateAndTime.ToBinary()))
            {
                yield return data;
            }

            foreach (byte data in BitConverter.GetBytes(item.Flux))
            {
                yield return data;
            }
        }
    }
}
