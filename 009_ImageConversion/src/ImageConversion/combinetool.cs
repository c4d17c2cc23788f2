using System;
using TaldeVel;			// I/DMImage
using ImageProcessing;					// filters
using SoftwarePatterns;					// for subject/Observer Thresholding interface

namespace ImageConversion
{
	/// <summary>
	/// Core tool to combine two images. Inputs: two images; output parameters
	/// to control the resulting image.
	/// </summary>
	public class CombineTool : Filter
	{
		public ParameterSet ParamSet;
		private ITSubjectEntry<double> m_Progress;

		public CombineTool( ITSubjectEntry<double> progressEntry )
		{
			ParamSet = new ParameterSet();
			m_Progress = progressEntry;
		}

		public DMImage GetOutputImage()
		{
			return null;
		}

		/// <summary>
		/// Settings for combining two images, or one image and a constant.
		/// </summary>
		public class ParameterSet : ICloneable
		{
			public bool		AbsoluteValue;		// use abs values? only calculation process
			public int		Operation;			// calculation operation, 0=subtract, 1=add, 2=multiply, 3=divide, 4=neutral
			public bool		Output12Bit;		// output 12bit values
			public bool		Rescale;			// rescale "combined" images
			public DMImage	FirstImageSource;	// first image to combine with operator
			public DMImage	SecondImageSource;	// second image to combine
			/// <summary>
			/// When set, ConstantValue takes the place of SecondImageSource as the second operand.
			/// </summary>
			public bool		ConstantMode;		// uses constant as operand for "SecondImageSource"
			public int		ConstantValue;		// value used for constant

			public ParameterSet()
			{
			}

			#region ICloneable Members
			public object Clone()
			{
				// Images are shared by reference, not duplicated; a null source simply stays null
				// in the copy.
				ParameterSet reval = new ParameterSet();
				if( FirstImageSource != null )
					reval.FirstImageSource = FirstImageSource;
				if( SecondImageSource != null )
					reval.SecondImageSource = SecondImageSource;
				reval.AbsoluteValue = AbsoluteValue;
				reval.Operation = Operation;
				reval.Output12Bit = Output12Bit;
				reval.Rescale = Rescale;
				reval.ConstantMode = ConstantMode;
				reval.ConstantValue = ConstantValue;
				return reval;
			}
			#endregion
		}
	}
}
