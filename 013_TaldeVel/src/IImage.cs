using System;
using System.Runtime.InteropServices;

namespace TaldeVel
{
#region IImage

	/// <summary>
	/// Image view over a container element.
	/// </summary>
	public interface IImage
	{
		//extended Methods
		MemoryAccess GetMemory(UInt64 Offset, UInt64 Size, [MarshalAs(UnmanagedType.U1)] bool	bFlushOnRelease);
		/// <summary>
		/// Each bool is marshaled as a single byte, not the default four-byte Win32 BOOL.
		/// </summary>
		MemoryAccess GetMemory([MarshalAs(UnmanagedType.U1)] bool bFlushOnRelease);
		SubImage GetSubImage(UInt64 Offset, DMImageDescription Desc);
		SubImage GetRegion(System.Drawing.Rectangle region);

		//DCImage Methods
		DMImageDescription GetImageDescription();
		CPPDCImageRef GetDCImageRef();
		/// <summary>
		/// The flag is marshaled as one byte, like the flush flags above.
		/// </summary>
		MemoryLock LockMemory([MarshalAs(UnmanagedType.U1)] bool bChangeMemoryFlagAfterRelease);
		UInt64 GetMemorySize();
		UInt64 GetMemoryOffset();

		void CopyAttachmentsTo(DMObject Target);

		System.Drawing.Rectangle FrameRectangle
		{
			get;
		}

		/// <summary>
		/// The name of the image element.
		/// </summary>
		string Name
		{
			get;
			set;
		}

		/// <summary>
		/// The ID of the image element.
		/// </summary>
		int ElementID
		{
			get;
		}
	}
#endregion
}
