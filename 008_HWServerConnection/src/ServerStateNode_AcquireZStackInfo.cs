/*
 * Defines the z-stack child of the Acquire node. It holds begin and end positions with their set
 * flags, the section count and step sizes, and focus data. It also holds the bidirectional and
 * autofocus-plane entries. Each entry is made by CreateConnectedEntry in the constructor and kept
 * in a public field.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	/// <summary>
	/// AcquireZStackInfo 
	/// </summary>
	/// 
	public class ServerStateNode_AcquireZStackInfo : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "AcquireZStackInfo"; }
		}
		/// <summary>
		/// Bidirectional stacks, and the z position the autofocus defines the stack from.
		/// </summary>
		public ITSubjectEntry<bool> IsBidirectional;
		public ITSubjectEntry<bool> IsAFPlanePosition;
		public ITSubjectEntry<double> AFPlanePosition;

		/// <summary>
		/// IsBidirectional, IsAFPlanePosition and AFPlanePosition are declared above the
		/// constructor but created last in it.
		/// </summary>
		public ServerStateNode_AcquireZStackInfo() : base(StaticNodeName)
		{
			IsBeginSet = CreateConnectedEntry<bool>("IsBeginSet",false);
			IsEndSet = CreateConnectedEntry<bool>("IsEndSet",false);
			BeginValue = CreateConnectedEntry<double>("BeginValue",0.0);
			EndValue = CreateConnectedEntry<double>("EndValue",0.0);
			// SectionsCount and StepSize are writable. OptimalSectionsCount, OptimalStepSize,
			// CalcStepSize, CalcSteps and StartCalculation are read-only through their fields.
			SectionsCount = CreateConnectedEntry<UInt32>("SectionsCount",0);
			UseSystemOptimizedCalculation = CreateConnectedEntry<bool>("UseSystemOptimizedCalculation",false);
			OptimalSectionsCount = CreateConnectedEntry<UInt32>("OptimalSectionsCount",0);
			OptimalStepSize = CreateConnectedEntry<double>("OptimalStepSize",0);
			StepSize = CreateConnectedEntry<double>("StepSize",0);
			// Only the step size has a unit entry, given "µm". The begin, end and focus positions
			// carry no unit in this node.
			StepSizeUnit = CreateConnectedEntry<String>("StepSizeUnit","µm");
			CalcStepSize = CreateConnectedEntry<double>("CalcStepSize",0);
			CalcSteps = CreateConnectedEntry<UInt32>("CalcSteps",0);
			StartCalculation = CreateConnectedEntry<UInt32>("StartCalculation",0);

			StepSizeConstant = CreateConnectedEntry<bool>("StepSizeConstant",false);
			FocusPosition  = CreateConnectedEntry<double>("FocusPosition",0);
			// Boolean and bool are the same type, so this entry matches its bool field.
			IsFocus  = CreateConnectedEntry<Boolean>("IsFocus",false);
			IsBidirectional = CreateConnectedEntry<bool>("IsBidirectional", false);
			IsAFPlanePosition = CreateConnectedEntry<bool>("IsAFPlanePosition", false);
			AFPlanePosition = CreateConnectedEntry<double>("AFPlanePosition", 0.0);
		}

		/// <summary>
		/// SubjectEntries
		/// </summary>
		/// 
		public ITSubjectEntry<bool> IsBeginSet;
		public ITSubjectEntry<bool> IsEndSet;
		public ITSubjectEntry<double> BeginValue;
		public ITSubjectEntry<double> EndValue;
		public ITSubjectEntry<UInt32> SectionsCount;
		public ITSubjectEntry<bool> UseSystemOptimizedCalculation;
		public ITSubjectEntryReadOnly<UInt32> OptimalSectionsCount;
		public ITSubjectEntryReadOnly<double> OptimalStepSize;
		public ITSubjectEntry<double> StepSize;
		public ITSubjectEntryReadOnly<string> StepSizeUnit;
		public ITSubjectEntryReadOnly<double> CalcStepSize;
		public ITSubjectEntryReadOnly<UInt32> CalcSteps;
		public ITSubjectEntryReadOnly<UInt32> StartCalculation;
		public ITSubjectEntry<bool> StepSizeConstant;
		public ITSubjectEntry<double> FocusPosition;
		public ITSubjectEntry<bool> IsFocus;
	}
}
