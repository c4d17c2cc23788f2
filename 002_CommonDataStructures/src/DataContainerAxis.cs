/*
 * Presents dimension 0 of an image as a graph axis. Min is the origin, Max is origin plus length,
 * and each element's position comes from the dimension description. The description is cached, so
 * UpdateImage must be called again after the image's description changes.
 */
using System;
using TaldeVel;

namespace CommonDataStructures
{
	#region DataContainerAxis
	/// <summary>
	/// Summary description for DataContainerAxis.
	/// </summary>
	public class DataContainerAxis : IAxis
	{
		IImage m_Image;
		DMImageDescription m_ImgDesc;
		DMDimensionDescription m_Dim0;
		/// <summary>
		/// Starts at -1 and is only stored and returned here.
		/// </summary>
		int m_ExtraPauseIndex = -1;

		public DataContainerAxis(IImage Image)
		{
			m_Image = Image;
			UpdateImage();
		}

		public void UpdateImage()
		{
			m_ImgDesc = m_Image.GetImageDescription();
			m_Dim0 = m_ImgDesc.GetDimDescription(0);
		}

		#region IAxis Members
		public double Min
		{
			get { return m_Dim0.Origin; }
		}

		/// <summary>
		/// Example: origin 2 and length 8 give Max 10.
		/// </summary>
		public double Max
		{
			get { return m_Dim0.Origin + m_Dim0.Length; }
		}

		public string Unit
		{
            get { return m_Dim0.Unit; }
			set { throw new System.Exception("The method or operation is not implemented."); }
		}

		public uint Count
		{
			get { return (uint)m_Dim0.NumberOfElements; }
		}

		public double this[uint index]
		{
            get { return m_Dim0.GetPhysicalValueOfElement(index); }
		}

		public object GetAttachment(string Name)
		{
			return null;
		}

		public int ExtraPauseIndex
		{
			get { return m_ExtraPauseIndex; }
			set { m_ExtraPauseIndex = value; }
		}
		#endregion
	}
	#endregion
}
