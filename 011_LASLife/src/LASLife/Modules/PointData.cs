using SoftwarePatterns;
using CommonDataStructures.ROIs;

namespace LASLife.Modules
{
	/// <summary>
	/// The PointData Structure used in the IPointCurveWindowEx interface
	/// </summary>
	public struct PointData 
	{
		/// <summary>
		/// The Duration of the actual point
		/// </summary>
        public ulong Duration;
        
        /// <summary>
		/// The Unit index of the actual point.
		/// </summary>
        public ulong UnitSelector;

		/// <summary>
		/// The Z-Position of the actual point.
		/// </summary>
		public double ZPosition;

        /// <summary>
        /// For scanning with adaptive duration
        /// </summary>
        public SingleROI pROI;
	}
}
