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
		/// Node holding the autofocus capabilities and settings used during series scans.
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
			// The only flag here that defaults to true; every other bool starts false.
			IsFirstPositionOnly = CreateConnectedEntry<bool>("IsFirstPositionOnly",true);
			CurrentAutoFocusMode = CreateConnectedEntry<Int32>("CurrentAutoFocusMode",0);
			// Mode list starts as a one-element int array, but the channel list below starts
			// empty, so a count check must allow for both.
			AutoFocusModeList = CreateConnectedEntry<Array>("AutoFocusModeList",Array.CreateInstance(typeof(int),1));
			AutofocusChannelList = CreateConnectedEntry<Array>("AutofocusChannelList",Array.CreateInstance(typeof(string),0));
		}
		/// <summary>
		/// SubjectEntries
		/// </summary>
		/// 
		public ITSubjectEntryReadOnly<bool> CanDoSeriesScanAutofocus;
		public ITSubjectEntry<bool> IsSeriesScanAutofocusActive;
		public ITSubjectEntry<Int32> AutofocusChannel;
		public ITSubjectEntryReadOnly<Array> AutofocusChannelList;
		public ITSubjectEntry<Int32> AutofocusSequence;
		public ITSubjectEntryReadOnly<Boolean> CanDoAutoFocusSequence;
		public ITSubjectEntryReadOnly<bool> CanDoAutoChannelByUseOfChannelSelectionInViewer;
		public ITSubjectEntryReadOnly<bool> IsAutoChannelByUseOfChannelSelectionInViewer;
		public ITSubjectEntryReadOnly<bool> CanDoSweepDistance;
		/// <summary>
		/// Read-only here, although the matching flags in other nodes are writable.
		/// </summary>
		public ITSubjectEntryReadOnly<bool> UseSweepDistance;
		public ITSubjectEntryReadOnly<double> SweepDistance;
		public ITSubjectEntryReadOnly<string> SweepDistanceUnit;
		public ITSubjectEntryReadOnly<bool> CanDoRedoEveryNTimePoints;
		public ITSubjectEntry<Int32> RedoEveryNTimePoints;
		public ITSubjectEntryReadOnly<bool> CanDoFirstPositionOnly;
		public ITSubjectEntry<bool> IsFirstPositionOnly;
		public ITSubjectEntry<Int32> CurrentAutoFocusMode;
		public ITSubjectEntryReadOnly<Array> AutoFocusModeList;
	}
}
