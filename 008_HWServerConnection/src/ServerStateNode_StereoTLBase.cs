/*
 * Declares the state tree of a stereo transmitted-light base. The root node holds one flag and two
 * list nodes, and each list makes its items at run time. The scene list creates
 * CServerStateNode_StereoTLBaseScene children and the control list creates
 * CServerStateNode_StereoTLBaseFinetuningControl children; each is registered under the item's
 * static name and built by CreateDynamicChildNode. A scene names its controls in
 * AvailableFineTuningControlList as int values of the same kind as a control's Type entry.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection {
	/// <summary>
	/// The transmitted-light base of a stereo microscope: its scenes (contrast modes) and the fine
	/// tuning controls (aperture, balance, automatic zoom aperture) with their ranges.
	/// </summary>
	public class CServerStateNode_StereoTLBase : ServerStateNode {
		public ITSubjectEntryReadOnly<bool> IsStereoTLFinetuningBase;
		public CServerStateNode_StereoTLBaseSceneList SceneList;
		public CServerStateNode_StereoTLBaseFinetuningControlList FinetuningControlList;

		public static string StaticNodeName { get { return "StereoTLBase"; } }

		public CServerStateNode_StereoTLBase() : base(StaticNodeName) {
			// No type argument is given, so the generic type is inferred from the default: false
			// makes a bool entry and the 0 literals below make int entries. A 0.0 default would
			// yield a double entry and would no longer fit the int fields.
			IsStereoTLFinetuningBase = CreateConnectedEntry("IsStereoTLFinetuningBase", false);
			SceneList = new CServerStateNode_StereoTLBaseSceneList();
			CreateChildConnection(SceneList);
			FinetuningControlList = new CServerStateNode_StereoTLBaseFinetuningControlList();
			CreateChildConnection(FinetuningControlList);
		}
	}

	/// <summary>
	/// A scene of the base (BRABETIX.EStereoTLContrastMode) and the fine tuning controls
	/// (EStereoTLFinetuningControl) it offers.
	/// </summary>
	public class CServerStateNode_StereoTLBaseScene : ServerStateNode {
		public ITSubjectEntryReadOnly<int> SceneType;
		public ITSubjectEntryReadOnly<Array> AvailableFineTuningControlList;

		public static string StaticNodeName { get { return "StereoTLBaseScene"; } }

		public CServerStateNode_StereoTLBaseScene() : base(StaticNodeName) {
			SceneType = CreateConnectedEntry("SceneType", 0);
			// The default is an empty int array, so a scene lists no controls until the entry is
			// set.
			AvailableFineTuningControlList = CreateConnectedEntry("AvailableFineTuningControlList", Array.CreateInstance(typeof(int), 0));
		}
	}

	public class CServerStateNode_StereoTLBaseSceneList : ServerStateNode {
		public static string StaticNodeName { get { return "StereoTLBaseSceneList"; } }

		public CServerStateNode_StereoTLBaseSceneList() : base(StaticNodeName) {
			CreateDynamicChildrenConnection(CServerStateNode_StereoTLBaseScene.StaticNodeName);
		}

		/// <summary>
		/// Returns a fresh scene node per call, so no two scenes share entries.
		/// </summary>
		public override ServerStateNode CreateDynamicChildNode() {
			return new CServerStateNode_StereoTLBaseScene();
		}
	}

	/// <summary>
	/// A fine tuning control of the base (EStereoTLFinetuningControl) and its range.
	/// </summary>
	public class CServerStateNode_StereoTLBaseFinetuningControl : ServerStateNode {
		public ITSubjectEntryReadOnly<int> Type;
		public ITSubjectEntryReadOnly<int> RangeMin;
		/// <summary>
		/// RangeMin and RangeMax both start at 0, a range of zero width until they are set.
		/// </summary>
		public ITSubjectEntryReadOnly<int> RangeMax;

		public static string StaticNodeName { get { return "StereoTLBaseFinetuningControl"; } }

		public CServerStateNode_StereoTLBaseFinetuningControl() : base(StaticNodeName) {
			Type = CreateConnectedEntry("Type", 0);
			RangeMin = CreateConnectedEntry("RangeMin", 0);
			RangeMax = CreateConnectedEntry("RangeMax", 0);
		}
	}

	public class CServerStateNode_StereoTLBaseFinetuningControlList : ServerStateNode {
		public static string StaticNodeName { get { return "StereoTLBaseFinetuningControlList"; } }

		public CServerStateNode_StereoTLBaseFinetuningControlList() : base(StaticNodeName) {
			CreateDynamicChildrenConnection(CServerStateNode_StereoTLBaseFinetuningControl.StaticNodeName);
		}

		/// <summary>
		/// Returns a fresh control node per call, keeping each control's Type and range separate.
		/// </summary>
		public override ServerStateNode CreateDynamicChildNode() {
			return new CServerStateNode_StereoTLBaseFinetuningControl();
		}
	}
}
