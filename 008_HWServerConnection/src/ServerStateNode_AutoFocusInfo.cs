/*
 * Defines the autofocus child of the Acquire node. It holds capability flags and the chosen
 * channel, sequence, mode, subsystem and analyse type. It also holds the search range and
 * precision and the workflow settings, each created in the constructor and exposed as a public
 * field. The analyse types themselves live in a child list node,
 * ServerStateNode_AutoFocusAnalyseTypeList. The items of that list are
 * ServerStateNode_AutoFocusAnalyseType_Entry nodes, created on demand through
 * CreateDynamicChildNode, and both classes are defined here too.
 */
using System;

using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// Zusammenfassung für ServerStateNode_AutoFocusInfo.
	/// </summary>
	public class ServerStateNode_AutoFocusInfo : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "AutoFocusInfo"; }
		}
		/// <summary>
		/// The only fixed child, AFAnalyseTypeList, is created and attached between AFAnalyseType
		/// and FocusRange. Every entry before that point exists before the child is attached.
		/// </summary>
		public ServerStateNode_AutoFocusInfo() : base(StaticNodeName)
		{

			CanDoSeriesScanAutofocus = CreateConnectedEntry<bool>("CanDoSeriesScanAutofocus",false);
			IsSeriesScanAutofocusActive = CreateConnectedEntry<bool>("IsSeriesScanAutofocusActive",false);
			AutofocusChannel = CreateConnectedEntry<Int32>("AutofocusChannel",0);
            AutofocusSequence = CreateConnectedEntry<Int32>("AutofocusSequence", 0);
			CanDoAutoFocusSequence = CreateConnectedEntry<bool>("CanDoAutoFocusSequence",false);
			CanDoAutoChannelByUseOfChannelSelectionInViewer = CreateConnectedEntry<bool>("CanDoAutoChannelByUseOfChannelSelectionInViewer",false);
			IsAutoChannelByUseOfChannelSelectionInViewer = CreateConnectedEntry<bool>("IsAutoChannelByUseOfChannelSelectionInViewer",false);
			CanDoSweepDistance = CreateConnectedEntry<bool>("CanDoSweepDistance",false);
			UseSweepDistance = CreateConnectedEntry<bool>("UseSweepDistance",false);
			SweepDistance = CreateConnectedEntry<double>("SweepDistance",0);
			SweepDistanceUnit = CreateConnectedEntry<string>("SweepDistanceUnit","µm");
			CanDoRedoEveryNTimePoints = CreateConnectedEntry<bool>("CanDoRedoEveryNTimePoints",false);
			RedoEveryNTimePoints = CreateConnectedEntry<Int32>("RedoEveryNTimePoints",0);
			CanDoFirstPositionOnly = CreateConnectedEntry<bool>("CanDoFirstPositionOnly",false);
			// IsFirstPositionOnly is given true, while its capability flag CanDoFirstPositionOnly
			// is given false.
			IsFirstPositionOnly = CreateConnectedEntry<bool>("IsFirstPositionOnly",true);
			CurrentAutoFocusMode = CreateConnectedEntry<Int32>("CurrentAutoFocusMode",0);
			// AutoFocusModeList gets a one-element int array, while AutofocusChannelList and
			// SubsystemsArray get zero-length arrays.
			AutoFocusModeList = CreateConnectedEntry<Array>("AutoFocusModeList",Array.CreateInstance(typeof(int),1));
			AutofocusChannelList = CreateConnectedEntry<Array>("AutofocusChannelList",Array.CreateInstance(typeof(string),0));
			// The autofocus subsystem in use (EAutoFocusSubsystem) and those the system has.
			Subsystem = CreateConnectedEntry<Int32>("Subsystem",0);
			SubsystemsArray = CreateConnectedEntry<Array>("SubsystemsArray",Array.CreateInstance(typeof(int),0));
			AFAnalyseType = CreateConnectedEntry<Int32>("AFAnalyseType",0);
			AFAnalyseTypeList = new ServerStateNode_AutoFocusAnalyseTypeList();
			CreateChildConnection(AFAnalyseTypeList);
			FocusRange = CreateConnectedEntry<Int32>("FocusRange",0);
			Precision = CreateConnectedEntry<Int32>("Precision",0);
			PrecisionMin = CreateConnectedEntry<Int32>("PrecisionMin",0);
			PrecisionMax = CreateConnectedEntry<Int32>("PrecisionMax",0);
			UseFixSliceCount = CreateConnectedEntry<bool>("UseFixSliceCount",false);
			FixSliceCount = CreateConnectedEntry<Int32>("FixSliceCount",0);
			ZUseMode = CreateConnectedEntry<Int32>("ZUseMode",0);
			AFCOffset = CreateConnectedEntry<double>("AFCOffset",0);
			// When the focus is searched in tile scans (EAutoFocusHSWorkflowXY) and time lapses,
			// and at every how many positions or time points; -1 means not set.
			WorkflowXY = CreateConnectedEntry<Int32>("WorkflowXY",0);
			WorkflowXYIterator = CreateConnectedEntry<Int32>("WorkflowXYIterator",-1);
			WorkflowTimelapse = CreateConnectedEntry<Int32>("WorkflowTimelapse",0);
			WorkflowTimelapseIterator = CreateConnectedEntry<Int32>("WorkflowTimelapseIterator",-1);
		}
		/// <summary>
		/// SubjectEntries
		/// </summary>
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoSeriesScanAutofocus;
		public ITSubjectEntry<bool> IsSeriesScanAutofocusActive;
		/// <summary>
		/// AutofocusChannel is the writable choice, and AutofocusChannelList beside it is a
		/// read-only array.
		/// </summary>
		public ITSubjectEntry<Int32> AutofocusChannel;
		public ITSubjectEntryReadOnly<Array> AutofocusChannelList;
		public ITSubjectEntry<Int32> AutofocusSequence;
		public ITSubjectEntryReadOnly<Boolean> CanDoAutoFocusSequence;
		public ITSubjectEntryReadOnly<bool> CanDoAutoChannelByUseOfChannelSelectionInViewer;
		public ITSubjectEntryReadOnly<bool> IsAutoChannelByUseOfChannelSelectionInViewer;
		/// <summary>
		/// The sweep-distance entries, their unit and their capability flag are all read-only
		/// through these fields. RedoEveryNTimePoints and IsFirstPositionOnly are writable.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> CanDoSweepDistance;
		public ITSubjectEntryReadOnly<bool> UseSweepDistance;
		public ITSubjectEntryReadOnly<double> SweepDistance;
		public ITSubjectEntryReadOnly<string> SweepDistanceUnit;
		public ITSubjectEntryReadOnly<bool> CanDoRedoEveryNTimePoints;
		public ITSubjectEntry<Int32> RedoEveryNTimePoints;
		public ITSubjectEntryReadOnly<bool> CanDoFirstPositionOnly;
		public ITSubjectEntry<bool> IsFirstPositionOnly;
		public ITSubjectEntry<Int32> CurrentAutoFocusMode;
		public ITSubjectEntryReadOnly<Array> AutoFocusModeList;
		public ITSubjectEntry<Int32> Subsystem;
		public ITSubjectEntryReadOnly<Array> SubsystemsArray;
		/// <summary>
		/// How the focus is found in the images (EAutoFocusAnalyseType), out of the types the
		/// list offers.
		/// </summary>
		public ITSubjectEntry<Int32> AFAnalyseType;
		/// <summary>
		/// This is a child node, not an entry, so its items are created dynamically instead of
		/// being fixed fields.
		/// </summary>
		public ServerStateNode_AutoFocusAnalyseTypeList AFAnalyseTypeList;
		public ITSubjectEntry<Int32> FocusRange;
		/// <summary>
		/// The precision of the search, or a fixed number of slices instead of it.
		/// </summary>
		public ITSubjectEntry<Int32> Precision;
		/// <summary>
		/// PrecisionMin and PrecisionMax are read-only and both start from 0. Nothing in this class
		/// keeps Precision between them.
		/// </summary>
		public ITSubjectEntryReadOnly<Int32> PrecisionMin;
		public ITSubjectEntryReadOnly<Int32> PrecisionMax;
		public ITSubjectEntry<bool> UseFixSliceCount;
		public ITSubjectEntry<Int32> FixSliceCount;
		public ITSubjectEntry<Int32> ZUseMode;
		/// <summary>
		/// The focus stabilizer's offset kept for the autofocus.
		/// </summary>
		public ITSubjectEntry<double> AFCOffset;
		public ITSubjectEntry<Int32> WorkflowXY;
		public ITSubjectEntry<Int32> WorkflowXYIterator;
		public ITSubjectEntry<Int32> WorkflowTimelapse;
		public ITSubjectEntry<Int32> WorkflowTimelapseIterator;
	}

	/// <summary>
	/// One analyse type the autofocus offers, with the name the GUI shows for it.
	/// </summary>
	public class ServerStateNode_AutoFocusAnalyseType_Entry : ServerStateNode
	{
		/// <summary>
		/// This is the name under which each dynamic child of the analyse-type list is registered.
		/// </summary>
		public static string StaticNodeName
		{
			get { return "AutoFocusAnalyseType_Entry"; }
		}

		/// <summary>
		/// Both entries are read-only: a name string given an empty string and an Int32 type given
		/// 0.
		/// </summary>
		public ServerStateNode_AutoFocusAnalyseType_Entry() : base(StaticNodeName)
		{
			AnalyseName = CreateConnectedEntry<string>("AnalyseName","");
			AnalyseType = CreateConnectedEntry<Int32>("AnalyseType",0);
		}

		public ITSubjectEntryReadOnly<string> AnalyseName;
		public ITSubjectEntryReadOnly<Int32> AnalyseType;
	}

	/// <summary>
	/// The analyse types of the autofocus; the server toggles UpdateFlag when it changed them.
	/// </summary>
	public class ServerStateNode_AutoFocusAnalyseTypeList : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "AutoFocusAnalyseTypeList"; }
		}

		/// <summary>
		/// UpdateFlag is created first. The list then registers its dynamic children under the
		/// entry class's StaticNodeName.
		/// </summary>
		public ServerStateNode_AutoFocusAnalyseTypeList() : base(StaticNodeName)
		{
			UpdateFlag = CreateConnectedEntry<bool>("UpdateFlag",false);
			CreateDynamicChildrenConnection(ServerStateNode_AutoFocusAnalyseType_Entry.StaticNodeName);
		}

		/// <summary>
		/// This is the factory for those dynamic children. Each call returns a new
		/// ServerStateNode_AutoFocusAnalyseType_Entry instead of a shared instance.
		/// </summary>
		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_AutoFocusAnalyseType_Entry();
		}

		public ITSubjectEntryReadOnly<bool> UpdateFlag;
	}
}
