using System;
using SoftwarePatterns;

namespace HWServerConnection {
	/// <summary>
	/// The bias (phase shift) of the stand's DIC prism and its range.
	/// </summary>
	public class ServerStateNode_DIC : ServerStateNode {
		public ITSubjectEntry<int> BiasValue;
		public ITSubjectEntryReadOnly<int> BiasRangeMin;
		public ITSubjectEntryReadOnly<int> BiasRangeMax;

		public static string StaticNodeName { get { return "DIC"; } }

		public ServerStateNode_DIC() : base(StaticNodeName) {
			BiasValue = CreateConnectedEntry("BiasValue", 0);
			BiasRangeMin = CreateConnectedEntry("BiasRangeMin", 0);
			BiasRangeMax = CreateConnectedEntry("BiasRangeMax", 0);
		}
	}

	/// <summary>
	/// The stand's incident light LEDs: their wavelengths, and the light mode of the coded LED
	/// slider (BRABETIX.EMicroscopeILLedLightMode). The camera channels hold each LED's intensity
	/// and state.
	/// </summary>
	public class ServerStateNode_ILLEDIllumination : ServerStateNode {
		public ITSubjectEntryReadOnly<Array> ILLEDWavelengthList;
		public ITSubjectEntryReadOnly<int> CodedSliderMode;

		public static string StaticNodeName { get { return "ILLEDIllumination"; } }

		public ServerStateNode_ILLEDIllumination() : base(StaticNodeName) {
			ILLEDWavelengthList = CreateConnectedEntry("ILLEDWavelengthList", Array.CreateInstance(typeof(int), 0));
			CodedSliderMode = CreateConnectedEntry("CodedSliderMode", 0);
		}
	}
}
