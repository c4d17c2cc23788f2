using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// How the GUI shows one advanced feature of the camera (BRABETIX.ECameraAdvancedFeature):
	/// its control type, texts, range, and whether it holds one value for all channels
	/// (ECameraAdvancedFeatureScope).
	/// </summary>
	public class ServerStateNode_CameraAdvancedFeatureProperties :
		ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "CameraAdvancedFeatureProperties"; }
		}

		public ServerStateNode_CameraAdvancedFeatureProperties( ) :
			base( StaticNodeName )
		{
			FeatureID               = CreateConnectedEntry<int>( "FeatureID", 0 );
			Scope                   = CreateConnectedEntry<int>( "Scope", 0 );
			LiveChangeEnabled       = CreateConnectedEntry<bool>( "LiveChangeEnabled", false );
			UIType                  = CreateConnectedEntry<int>( "UIType", 0 );
			UIText                  = CreateConnectedEntry<string>( "UIText", "" );
			UIDescriptionText       = CreateConnectedEntry<string>( "UIDescriptionText", "" );
			UIButtonText            = CreateConnectedEntry<string>( "UIButtonText", "" );
			RangeMin                = CreateConnectedEntry<double>( "RangeMin", 0.0 );
			RangeMax                = CreateConnectedEntry<double>( "RangeMax", 0.0 );
			// The choices of a list feature, as the texts its combo box shows.
			RangeValueList          = CreateConnectedEntry<Array>( "RangeValueList", Array.CreateInstance( typeof( string ), 0 ) );
		}

		public ITSubjectEntryReadOnly<int>          FeatureID                       = null;
		public ITSubjectEntryReadOnly<int>          Scope                           = null;
		public ITSubjectEntryReadOnly<bool>         LiveChangeEnabled               = null;
		public ITSubjectEntryReadOnly<int>          UIType                          = null;
		public ITSubjectEntryReadOnly<string>       UIText                          = null;
		public ITSubjectEntryReadOnly<string>       UIDescriptionText               = null;
		public ITSubjectEntryReadOnly<string>       UIButtonText                    = null;
		public ITSubjectEntryReadOnly<double>       RangeMin                        = null;
		public ITSubjectEntryReadOnly<double>       RangeMax                        = null;
		public ITSubjectEntryReadOnly<Array>        RangeValueList                  = null;
	};

	/// <summary>
	/// The properties of every advanced feature the camera has.
	/// </summary>
	public class ServerStateNode_CameraAdvancedFeaturePropertiesList :
		ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "CameraAdvancedFeaturePropertiesList"; }
		}

		public ServerStateNode_CameraAdvancedFeaturePropertiesList( ) :
			base( StaticNodeName )
		{
			CreateDynamicChildrenConnection( ServerStateNode_CameraAdvancedFeatureProperties.StaticNodeName );
		}

		public override ServerStateNode CreateDynamicChildNode( )
		{
			return new ServerStateNode_CameraAdvancedFeatureProperties();
		}
	};

	/// <summary>
	/// The setting of one advanced feature: in the channel list for features of universal scope,
	/// in each channel for features set separately.
	/// </summary>
	public class ServerStateNode_CameraAdvancedFeatureData :
		ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "CameraAdvancedFeatureData"; }
		}

		public ServerStateNode_CameraAdvancedFeatureData( ) :
			base( StaticNodeName )
		{
			FeatureID               = CreateConnectedEntry<int>( "FeatureID", 0 );
			IsEnabled               = CreateConnectedEntry<bool>( "IsEnabled", false );
			DoubleValue             = CreateConnectedEntry<double>( "DoubleValue", 0.0 );
			StringValue             = CreateConnectedEntry<string>( "StringValue", "" );
		}

		public ITSubjectEntryReadOnly<int>          FeatureID                       = null;
		public ITSubjectEntry<bool>                 IsEnabled                       = null;
		public ITSubjectEntry<double>               DoubleValue                     = null;
		public ITSubjectEntry<string>               StringValue                     = null;
	};

	/// <summary>
	/// The settings of the advanced features, one node per feature.
	/// </summary>
	public class ServerStateNode_CameraAdvancedFeatureDataList :
		ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "CameraAdvancedFeatureDataList"; }
		}

		public ServerStateNode_CameraAdvancedFeatureDataList( ) :
			base( StaticNodeName )
		{
			CreateDynamicChildrenConnection( ServerStateNode_CameraAdvancedFeatureData.StaticNodeName );
		}

		public override ServerStateNode CreateDynamicChildNode( )
		{
			return new ServerStateNode_CameraAdvancedFeatureData();
		}
	};
}
