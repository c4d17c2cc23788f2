namespace ImageProcessing
{
	/// <summary>
	/// Extent in x (Width), y (Height) and z (Depth).
	/// </summary>
	public struct Size3D
	{
		public int Width;

		public int Height;

		public int Depth;

		public Size3D(int width, int height, int depth)
		{
			Width = width;
			Height = height;
			Depth = depth;
		}
	}
}
