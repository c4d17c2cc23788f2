/*
 * Groups the six instrument setting masks under one node. Callers can reach each mask either
 * through its field or through its EIPSType with the indexer. The constructor creates every mask
 * with a node name equal to its enum name and connects it as a child. It then records the mask in
 * a Hashtable keyed by type, which holds the same objects as the fields.
 */
using System;

namespace HWServerConnection
{
    public class ServerStateNode_SetOfInstrumentSettingMasks
        : ServerStateNode
    {
        /// <summary>
        /// A new value here needs a matching field, a child connection and a table entry in the
        /// constructor; otherwise the indexer returns null for it.
        /// </summary>
        public enum EIPSType { Camera, ConfocalApply, ConfocalLoad, ConfocalATL, ConfocalSequentialFrame, ConfocalSequentialStack };
        /// <summary>
        /// Hashtable returns null for an absent key and the cast passes null through, so an
        /// undefined value such as (EIPSType)6 yields null instead of throwing.
        /// </summary>
        public ServerStateNode_InstrumentSettingMask this[EIPSType Type] { get { return (ServerStateNode_InstrumentSettingMask)m_IPSTable[Type]; } }

        /// <summary>
        /// Filled only in the constructor. Hashtable.Add throws on a duplicate key, so each type
        /// can be registered once.
        /// </summary>
        private System.Collections.Hashtable m_IPSTable = new System.Collections.Hashtable();

        public ServerStateNode_InstrumentSettingMask Camera;
        public ServerStateNode_InstrumentSettingMask ConfocalApply;
        public ServerStateNode_InstrumentSettingMask ConfocalLoad;
        public ServerStateNode_InstrumentSettingMask ConfocalATL;
        public ServerStateNode_InstrumentSettingMask ConfocalSequentialFrame;
        public ServerStateNode_InstrumentSettingMask ConfocalSequentialStack;

        public static string StaticNodeName
        {
            get { return "SetOfInstrumentSettingMasks"; }
        }
        public ServerStateNode_SetOfInstrumentSettingMasks()
            : base(StaticNodeName)
        {
            Camera = new ServerStateNode_InstrumentSettingMask("Camera", EIPSType.Camera);
            CreateChildConnection(Camera);

            ConfocalApply = new ServerStateNode_InstrumentSettingMask("ConfocalApply", EIPSType.ConfocalApply);
            CreateChildConnection(ConfocalApply);

            ConfocalLoad = new ServerStateNode_InstrumentSettingMask("ConfocalLoad", EIPSType.ConfocalLoad);
            CreateChildConnection(ConfocalLoad);

            ConfocalATL = new ServerStateNode_InstrumentSettingMask("ConfocalATL", EIPSType.ConfocalATL);
            CreateChildConnection(ConfocalATL);

            ConfocalSequentialFrame = new ServerStateNode_InstrumentSettingMask("ConfocalSequentialFrame", EIPSType.ConfocalSequentialFrame);
            CreateChildConnection(ConfocalSequentialFrame);

            ConfocalSequentialStack = new ServerStateNode_InstrumentSettingMask("ConfocalSequentialStack", EIPSType.ConfocalSequentialStack);
            CreateChildConnection(ConfocalSequentialStack);


            // The table is filled after all six children have been created and connected.
            m_IPSTable.Add(EIPSType.Camera, Camera); 
            m_IPSTable.Add(EIPSType.ConfocalApply, ConfocalApply);
            m_IPSTable.Add(EIPSType.ConfocalLoad, ConfocalLoad);
            m_IPSTable.Add(EIPSType.ConfocalATL, ConfocalATL);
            m_IPSTable.Add(EIPSType.ConfocalSequentialFrame, ConfocalSequentialFrame);
            m_IPSTable.Add(EIPSType.ConfocalSequentialStack, ConfocalSequentialStack);
        }

    }
}
