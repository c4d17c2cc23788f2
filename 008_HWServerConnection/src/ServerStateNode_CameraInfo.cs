using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// One camera at a port of the stand; PortIndex is what Camera.DefaultCameraIndex names.
	/// </summary>
	public class ServerStateNode_CameraInfo :
		ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "CameraInfo"; }
		}

		public ServerStateNode_CameraInfo( ) :
			base( StaticNodeName )
		{
			Name                    = CreateConnectedEntry<string>( "Name", "" );
			PortIndex               = CreateConnectedEntry<int>( "PortIndex", 0 );
		}

		public ITSubjectEntryReadOnly<string>       Name                            = null;
		public ITSubjectEntryReadOnly<int>          PortIndex                       = null;
	};

	/// <summary>
	/// The cameras of the stand in the order of Camera.ActiveCameraIndex.
	/// </summary>
	public class ServerStateNode_CameraList :
		ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "CameraList"; }
		}

		public ServerStateNode_CameraList( ) :
			base( StaticNodeName )
		{
			CreateDynamicChildrenConnection( ServerStateNode_CameraInfo.StaticNodeName );
		}

		public override ServerStateNode CreateDynamicChildNode( )
		{
			return new ServerStateNode_CameraInfo();
		}
	};
}
