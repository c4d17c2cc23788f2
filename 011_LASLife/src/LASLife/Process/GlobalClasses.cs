namespace LASLife.Process
{
    /// <summary>
    /// Parameterless callback with no return value.
    /// </summary>
    public delegate void ProcessingActionDelegate();

    /// <summary>
    /// How the image dimensions are counted by the viewers.
    /// </summary>
    public static class DimensionNaming
    {
        /// <summary>
        /// Number of dimensions every image has and a viewer shows whole (x and y); the
        /// dimension positions of a viewer count the dimensions after them.
        /// </summary>
        public const int DimensionsDefault = 2;
    }
}
