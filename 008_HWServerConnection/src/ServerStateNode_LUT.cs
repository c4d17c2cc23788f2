/*
 * Describes the LUT node of Acquire. It owns no entries of its own, only dynamic children of type
 * ServerStateNode_LUT_Entry. Each of those holds a read-only channel and a writable LUT name with
 * white, black and gamma values.
 */
using System;
using SoftwarePatterns;

namespace HWServerConnection
{
	public class ServerStateNode_LUT_Entry : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "LUT_Entry"; }
		}
		public ServerStateNode_LUT_Entry() : base(StaticNodeName)
		{
			Channel = CreateConnectedEntry<Int32>("Channel",0);
			LUTName = CreateConnectedEntry<string>("LUTName","");
			WhiteValue = CreateConnectedEntry<Double>("WhiteValue",0.0);
			BlackValue = CreateConnectedEntry<Double>("BlackValue",1.0);
			GammaValue = CreateConnectedEntry<Double>("GammaValue",1.0);
			// An entry registers dynamic children under its own name, and its factory returns
			// another LUT_Entry. So entries can in turn hold entries of the same type.
			CreateDynamicChildrenConnection(StaticNodeName);
		}
		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_LUT_Entry();
		}
		public ITSubjectEntryReadOnly<int> Channel;
		public ITSubjectEntry<string> LUTName;
		public ITSubjectEntry<double> WhiteValue;
		public ITSubjectEntry<double> BlackValue;
		public ITSubjectEntry<double> GammaValue;
	}

	/// <summary>
	/// LUT 
	/// </summary>
	/// 
	public class ServerStateNode_LUT : ServerStateNode
	{
		public static string StaticNodeName
		{
			get { return "LUT"; }
		}
		public ServerStateNode_LUT() : base(StaticNodeName)
		{
			CreateDynamicChildrenConnection(ServerStateNode_LUT_Entry.StaticNodeName);
		}
		public override ServerStateNode CreateDynamicChildNode()
		{
			return new ServerStateNode_LUT_Entry();
		}
	}
}
