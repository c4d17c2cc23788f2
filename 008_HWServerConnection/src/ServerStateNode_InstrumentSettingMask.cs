/*
 * Node for one instrument setting mask. The caller chooses its node name and EIPSType, the type
 * cannot change after construction, and each dynamically created child is a new
 * ServerStateNode_ISMValue.
 */
using System;

namespace HWServerConnection
{
    public class ServerStateNode_InstrumentSettingMask
        :ServerStateNode
    {
        private ServerStateNode_SetOfInstrumentSettingMasks.EIPSType m_MaskType;
        public ServerStateNode_InstrumentSettingMask(string NodeName, ServerStateNode_SetOfInstrumentSettingMasks.EIPSType Type) : base(NodeName)
        {
            m_MaskType = Type;
            CreateDynamicChildrenConnection(ServerStateNode_ISMValue.StaticNodeName);
        }

        public ServerStateNode_SetOfInstrumentSettingMasks.EIPSType MaskType
        {
            get { return m_MaskType; }
        }

        public override ServerStateNode CreateDynamicChildNode()
        {
            return new ServerStateNode_ISMValue();
        }
    }
}
