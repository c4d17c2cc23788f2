using System.Drawing;
using LCSDataStructures;
using TaldeVel;
using ProgressInformation;
namespace ImageProcessing
{
	public class IntensityProfileFilter : ImageFilter
	{
		public struct ParameterSet
		{
			public Point XYPosition; 

			public int Height; 

			public bool Sum; 

			public ParameterSet()
			{
				Point xYPosition = new Point(0, 0);
				XYPosition = xYPosition;
				Height = 0;
				Sum = false;
			}
		}

		protected ImageProcessing.IntensityProfileFilter.ParameterSet m_Parameters;

		protected DMImage m_pXZSection;

		protected DMImage m_pZYSection;

		public ImageProcessing.IntensityProfileFilter.ParameterSet Parameters
		{
			get
			{
				return m_Parameters;
			}
			set
			{
				// Changing only Sum is ignored, and the cached sections are kept. Any position or
				// height change clears both sections so they are recomputed.
				if (m_Parameters.XYPosition != value.XYPosition || m_Parameters.Height != value.Height)
				{
					m_pXZSection = null;
					m_pZYSection = null;
					m_Parameters = value;
				}
			}
		}

		public DMImage XZSection
		{
			get
			{
				// Lazy: the section is built on first access after a parameter change.
				if (m_pXZSection == null)
				{
					GenerateOutputData();
				}
				return m_pXZSection;
			}
		}

		public DMImage ZYSection
		{
			get
			{
				if (m_pZYSection == null)
				{
					GenerateOutputData();
				}
				return m_pZYSection;
			}
		}
	}
}
