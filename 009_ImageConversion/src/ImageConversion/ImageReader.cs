using System;

using TaldeVel;

namespace ImageConversion
{
	/// <summary>
	/// Reads the pixels of the first plane of an image; the image memory stays open until Dispose.
	/// </summary>
	public class ImageReader : IDisposable
	{
		/// <summary>
		/// The description of the image read.
		/// </summary>
		public DMImageDescription m_idesc;

		private MemoryAccess m_Access;

		public ImageReader(IImage Image)
		{
			m_idesc = Image.GetImageDescription();
			m_Access = Image.GetMemory(false);
		}

		public int Width
		{
			get { return (int)m_idesc.GetDimDescription(0).NumberOfElements; }
		}

		public int Height
		{
			get { return (int)m_idesc.GetDimDescription(1).NumberOfElements; }
		}

		/// <summary>
		/// The value of the first channel at x, y.
		/// </summary>
		public unsafe double GetPixel(int x, int y)
		{
			DMChannelDescription Channel = m_idesc.GetChannelDescription(0);
			byte* p = (byte*)m_Access.GetMemoryPtr() + Channel.MemoryOffset.BytesInc
				+ (ulong)x * m_idesc.GetDimDescription(0).MemoryIncrement.BytesInc
				+ (ulong)y * m_idesc.GetDimDescription(1).MemoryIncrement.BytesInc;
			if (Channel.DataType == EDataType.eFloat)
				return *(float*)p;
			if (Channel.Resolution <= 8)
				return *p;
			if (Channel.Resolution <= 16)
				return *(ushort*)p;
			return *(uint*)p;
		}

		public void Dispose()
		{
			if (m_Access != null)
				m_Access.Dispose();
			m_Access = null;
		}
	}
}
