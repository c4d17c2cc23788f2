using System;
using SoftwarePatterns;

namespace HWServerConnection
{

	/// Proxy node that stores data belonging to the camera format node
	/// 
	public class ServerStateNode_CameraFormat :
		ServerStateNode
	{
		/// Name for a camera format node instance
		///
		public static string StaticNodeName
		{
			get
			{
				// This name is passed to the base constructor as the node's name, so it must stay
				// in step with the name used for this node on the server side.
				return "CameraFormat";
			}
		}

		/// Entry for image size in X (pixels)
		///
		public ITSubjectEntryReadOnly<uint> ImageSizeX;
		/// Entry for image size in Y (pixels)
		///
		public ITSubjectEntryReadOnly<uint> ImageSizeY;
		// Entry for resolution
		public ITSubjectEntry<uint> Resolution;
		// Entry for pixel format determining the colour
		public ITSubjectEntry<bool> IsColor;
		// Entry for binning
		public ITSubjectEntry<int> Binning;
		// Entry for ROI settings
		public ITSubjectEntry<uint> RoiLeftHightX;
		/// <summary>
		/// Together with RoiLeftHightX, these four entries give the two corners of the region of
		/// interest.
		/// </summary>
		public ITSubjectEntry<uint> RoiLeftHightY;
		public ITSubjectEntry<uint> RoiRightButtomX;
		public ITSubjectEntry<uint> RoiRightButtomY;
		/// <summary>
		/// All four corners default to 0 and the region starts disabled, so a zero-sized region
		/// appears only while IsRoiEnabled is false.
		/// </summary>
		public ITSubjectEntry<bool> IsRoiEnabled;
		/// Entry for Resolution list
		public ITSubjectEntryReadOnly<Array> ResolutionList;
		/// Entry for Binning list
		public ITSubjectEntryReadOnly<Array> BinningList;
		/// Entry for Gain list
		public ITSubjectEntryReadOnly<Array> GainList;

		/// Constructor
		///
		public ServerStateNode_CameraFormat()
			: base( StaticNodeName )
		{
			// The image size defaults to 512 by 512 pixels, and the resolution defaults to 8.
			ImageSizeX = CreateConnectedEntry<uint>( "ImageSizeX", 512 );
			ImageSizeY = CreateConnectedEntry<uint>( "ImageSizeY", 512 );
			Resolution = CreateConnectedEntry<uint>( "Resolution", 8 );
			IsColor = CreateConnectedEntry<bool>( "IsColor", false );
			// Binning defaults to 0, not 1.
			Binning = CreateConnectedEntry<int>( "Binning", 0 );
			RoiLeftHightX = CreateConnectedEntry<uint>( "RoiLeftHightX", 0 );
			RoiLeftHightY = CreateConnectedEntry<uint>( "RoiLeftHightY", 0 );
			RoiRightButtomX = CreateConnectedEntry<uint>( "RoiRightButtomX", 0 );
			RoiRightButtomY = CreateConnectedEntry<uint>( "RoiRightButtomY", 0 );
			IsRoiEnabled = CreateConnectedEntry<bool>( "IsRoiEnabled", false );
			// Each default list holds exactly one element, so none of them starts out empty.
			Array uList = Array.CreateInstance( typeof( uint ), 1 );
			ResolutionList = CreateConnectedEntry<Array>( "ResolutionList", uList );
			// The variable uList is reused but gets a fresh array each time, so each default list
			// is its own object. The element types are uint, then int, then float, whatever the
			// variable name suggests.
			uList = Array.CreateInstance( typeof( int ), 1 );
			BinningList = CreateConnectedEntry<Array>( "BinningList", uList );
			uList = Array.CreateInstance(typeof(float), 1);
			GainList = CreateConnectedEntry<Array>("GainList", uList);
		}
	};
	
}
