namespace Swan.ProcessingEngine.SprayDriftModification
{
    /// <summary>
    /// Describes a buffer available to reduce spray drift deposition.
    /// </summary>
    public struct BufferWidth
    {
        /// <summary>
        /// As a struct, a default BufferWidth has a null label and a width of zero, so callers must
        /// not assume WidthText is set.
        /// </summary>
        private string widthText;
        private float widthValue;

        /// <summary>
        /// Initializes a new instance of the <see cref="BufferWidth"/> struct.
        /// </summary>
        /// <param name="widthText">Buffer width label.</param>
        /// <param name="widthValue">Buffer width in metres.</param>
        public BufferWidth(string widthText, float widthValue)
        {
            // The width is kept in metres and is not range-checked here.
            this.widthText = widthText;
            this.widthValue = widthValue;
        }

        /// <summary>
        /// Gets buffer width label.
        /// </summary>
        public readonly string WidthText
        {
            get
            {
                return this.widthText;
            }
        }

        /// <summary>
        /// Gets buffer width in metres.
        /// </summary>
        public readonly float WidthValue
        {
            get
            {
                return this.widthValue;
            }
        }
    }
}
