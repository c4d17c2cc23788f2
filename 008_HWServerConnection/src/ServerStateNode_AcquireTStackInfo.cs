/*
 * Defines the Acquire child node that holds the time and line settings of a time series. Its
 * constructor creates every entry with CreateConnectedEntry and stores it in a public field. Each
 * field is typed either as writable (ITSubjectEntry) or as read-only (ITSubjectEntryReadOnly).
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// AcquireTStackInfo 
	/// </summary>
	/// 
	public class ServerStateNode_AcquireTStackInfo : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "AcquireTStackInfo"; }
		}
		/// <summary>
		/// This field is declared ahead of the constructor but assigned last in it, after all the
		/// other entries.
		/// </summary>
		public ITSubjectEntryReadOnly<double> AutofocusTime;

		public ServerStateNode_AcquireTStackInfo() : base(StaticNodeName)
		{
			CompleteTime = CreateConnectedEntry<double>("CompleteTime",0.0);
			DelayTime = CreateConnectedEntry<double>("DelayTime",0.0);
			// The counts are UInt32 entries. RepeatCount and Pages are given 1, and Lines and
			// LinesPerPage are given 512, while all the time values are given 0.0.
			RepeatCount = CreateConnectedEntry<UInt32>("RepeatCount",1);
			Lines = CreateConnectedEntry<UInt32>("Lines",512);
			LinesPerPage = CreateConnectedEntry<UInt32>("LinesPerPage",512);
			Pages = CreateConnectedEntry<UInt32>("Pages",1);
			LineTime = CreateConnectedEntry<double>("LineTime",0.0);
			IsMaxLinesActive = CreateConnectedEntry<bool>("IsMaxLinesActive",true);
			TimeUnit = CreateConnectedEntry<String>("TimeUnit","");
			IsMinimized = CreateConnectedEntry<bool>("IsMinimized",false);
			IsAsyncScanPossible = CreateConnectedEntry<bool>("IsAsyncScanPossible",false);
			// The 3 is passed unchanged to CreateConnectedEntry, and nothing in this class
			// interprets it.
			CalculationMode = CreateConnectedEntry<UInt32>("CalculationMode",3);
			RecalculateTime = CreateConnectedEntry<bool>("RecalculateTime",false);
			ExperimentTime = CreateConnectedEntry<double>("ExperimentTime",0.0);
			CanDoAutomaticTSectionsCalculation = CreateConnectedEntry<bool>("CanDoAutomaticTSectionsCalculation",false);
			IsEnableAutomaticTSectionsCalculation = CreateConnectedEntry<bool>("IsEnableAutomaticTSectionsCalculation",false);
			AutofocusTime = CreateConnectedEntry<double>("AutofocusTime", 0.0);
		}
		/// <summary>
		/// SubjectEntries
		/// </summary>
		/// 
		public ITSubjectEntry<double> CompleteTime ;
		public ITSubjectEntry<double> DelayTime   ;
		public ITSubjectEntry<UInt32> RepeatCount  ;
		public ITSubjectEntry<UInt32> Lines   ;
		public ITSubjectEntry<UInt32> LinesPerPage   ;
		/// <summary>
		/// Pages, LineTime, TimeUnit, IsAsyncScanPossible and ExperimentTime are read-only here.
		/// CalculationMode and RecalculateTime are writable.
		/// </summary>
		public ITSubjectEntryReadOnly<UInt32> Pages   ;
		public ITSubjectEntryReadOnly<double> LineTime   ;
		public ITSubjectEntry<bool> IsMaxLinesActive;
		public ITSubjectEntryReadOnly<string> TimeUnit;
		public ITSubjectEntry<bool> IsMinimized;
		public ITSubjectEntryReadOnly<bool> IsAsyncScanPossible;
		public ITSubjectEntry<UInt32> CalculationMode  ;
		public ITSubjectEntry<bool> RecalculateTime  ;
		public ITSubjectEntryReadOnly<double> ExperimentTime ;
		public ITSubjectEntryReadOnly<bool> CanDoAutomaticTSectionsCalculation;
		public ITSubjectEntry<bool> IsEnableAutomaticTSectionsCalculation;   
	}
} 
