namespace SWAN.Infrastructure.Lookups
{
    /// <summary>
    /// The buffer and filter strip widths (m) that may be chosen.
    /// </summary>
    public static class BufferWidths
    {
        public static readonly float[] ValidBufferWidths = [0.75f, 1f, 2f, 3f, 5f, 10f, 12f, 15f, 18f, 20f, 25f, 30f];
    }
}
