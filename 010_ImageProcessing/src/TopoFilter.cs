using System;
using System.Windows.Forms;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using TaldeVel;
using CommonDataStructures;

namespace ImageProcessing
{
	public class TopoFilter : ImageToImageFilter                
	{
	#region struct definitions
	/// <summary>
	/// definition of the 'ParameterSet' structure
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public struct ParameterSet
	{
		// constructor
		public ParameterSet()
		{
			Operation = default(Int32);
			// Default threshold is 120; every other field defaults to zero or false.
			Threshold = 120;
			resize = default(bool);
			invert = default(bool);
		} // public ParameterSet()

		// variables
		/// <summary>
		/// Initial value: Int32 Operation = 0
		/// </summary>		
		public Int32 Operation;                                
		/// <summary>
		/// Initial value: Int32 Threshold = 120
		/// </summary>
		public Int32 Threshold;                                 
		/// <summary>
		/// Initial value: Boolean resize = False
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool resize;                                 
		/// <summary>
		/// Initial value: Boolean invert = False
		/// </summary>
		[MarshalAs(UnmanagedType.U1)]
		public bool invert;                                 
	} // public struct ParameterSet

	#endregion

	    protected TopoFilter.ParameterSet m_Parameters = new TopoFilter.ParameterSet();
	/// <summary>
	/// properties
	/// </summary>
	public TopoFilter.ParameterSet Parameters       
	{
		get
		{
			// Returns a copy of the struct, so changing the result does not affect the filter
			// until it is assigned back.
			return m_Parameters;
		} // get

		set
		{
			// No change event fires and no check is made here, unlike ThresholdFilter.
			m_Parameters = value;
		} // set
		
	} // public TopoFilter.ParameterSet Parameters

	/// <summary>
	/// Every update regenerates the output in full.
	/// </summary>
	public override void UpdateOutputData()
	{
		GenerateOutputData();

	} // public override void UpdateOutputData()
} // public class TopoFilter : ImageToImageFilter
}
