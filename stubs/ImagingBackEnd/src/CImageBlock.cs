// Stand-in for the native image block structure of the imaging back end (LCSDataStructures): one
// channel of a 2D plane or 3D volume in image memory, given by its start, sizes and byte strides.
namespace LCSDataStructures
{
	using System;

	/// <summary>
	/// One channel of a plane or volume in image memory.
	/// </summary>
	public unsafe struct CImageBlock
	{
		/// <summary>Address of the first sample.</summary>
		public byte*	Data;
		/// <summary>Number of samples along x, y and z (z is 1 for a plane).</summary>
		public int		SizeX, SizeY, SizeZ;
		/// <summary>Byte step from one sample to the next along x, y and z.</summary>
		public long		IncX, IncY, IncZ;
		/// <summary>Bits per sample: up to 8 is one byte, up to 16 two bytes, above that a 4 byte float.</summary>
		public int		Resolution;

		/// <summary>
		/// Number of samples of the block.
		/// </summary>
		public int Count
		{
			get { return SizeX * SizeY * SizeZ; }
		}

		/// <summary>
		/// Largest value a sample can hold, e.g. 4095 for 12 bit.
		/// </summary>
		public double MaxValue
		{
			get { return (Resolution > 16) ? float.MaxValue : (double)((1 << Resolution) - 1); }
		}

		/// <summary>
		/// Reads the sample at x, y, z.
		/// </summary>
		public double Get(int x, int y, int z)
		{
			byte* p = Data + x * IncX + y * IncY + z * IncZ;
			if (Resolution <= 8)
				return *p;
			if (Resolution <= 16)
				return *(ushort*)p;
			return *(float*)p;
		}

		/// <summary>
		/// Writes the sample at x, y, z, rounded and clamped to the range of the resolution.
		/// </summary>
		public void Set(int x, int y, int z, double value)
		{
			byte* p = Data + x * IncX + y * IncY + z * IncZ;
			if (Resolution > 16)
			{
				*(float*)p = (float)value;
				return;
			}
			double max = MaxValue;
			if (double.IsNaN(value) || value < 0.0)
				value = 0.0;
			else if (value > max)
				value = max;
			if (Resolution <= 8)
				*p = (byte)(value + 0.5);
			else
				*(ushort*)p = (ushort)(value + 0.5);
		}

		/// <summary>
		/// Copies the block into an array, x fastest, then y, then z.
		/// </summary>
		public double[] Read()
		{
			double[] values = new double[Count];
			int i = 0;
			for (int z = 0; z < SizeZ; ++z)
				for (int y = 0; y < SizeY; ++y)
					for (int x = 0; x < SizeX; ++x)
						values[i++] = Get(x, y, z);
			return values;
		}

		/// <summary>
		/// Writes an array laid out as by Read into the block.
		/// </summary>
		public void Write(double[] values)
		{
			int i = 0;
			for (int z = 0; z < SizeZ; ++z)
				for (int y = 0; y < SizeY; ++y)
					for (int x = 0; x < SizeX; ++x)
						Set(x, y, z, values[i++]);
		}
	}
}
