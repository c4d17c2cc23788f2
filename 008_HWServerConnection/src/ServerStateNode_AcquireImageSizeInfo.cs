/*
 * Holds the acquired image's size along X, Y and Z as read-only double entries, each created with
 * 0. Each axis also has a unit string entry, created with "m".
 */
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// AcquireImageSizeInfo 
	/// </summary>
	/// 
	public class ServerStateNode_AcquireImageSizeInfo : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "AcquireImageSizeInfo"; }
		}
		/// <summary>
		/// The size entries get the int literal 0, which C# converts to 0.0 for a double.
		/// </summary>
		public ServerStateNode_AcquireImageSizeInfo() : base(StaticNodeName)
		{
			ImageSizeX = CreateConnectedEntry<double>("ImageSizeX",0);
			ImageSizeY = CreateConnectedEntry<double>("ImageSizeY",0);
			ImageSizeZ = CreateConnectedEntry<double>("ImageSizeZ",0);
			UnitImageSizeX = CreateConnectedEntry<string>("UnitImageSizeX","m");
			UnitImageSizeY = CreateConnectedEntry<string>("UnitImageSizeY","m");
			UnitImageSizeZ = CreateConnectedEntry<string>("UnitImageSizeZ","m");
		}
		/// <summary>
		/// SubjectEntries
		/// </summary>
		/// 
		public ITSubjectEntryReadOnly<double> ImageSizeX;
		public ITSubjectEntryReadOnly<double> ImageSizeY;
		public ITSubjectEntryReadOnly<double> ImageSizeZ;
		public ITSubjectEntryReadOnly<string> UnitImageSizeX;
		public ITSubjectEntryReadOnly<string> UnitImageSizeY;
		public ITSubjectEntryReadOnly<string> UnitImageSizeZ;
	}
} 
