/*
 * DoNotEvaluateAttachment is a named attachment for the LAS AF application that marks a frame
 * range, given as start position and frame count, together with a channel bit mask.
 * InitializeFromXML and ToXML map StartPos, NumberOfFrames and ChannelMask to attributes of the
 * attachment node, while IsSequential is kept only in memory by this class.
 */
using System;
using TaldeVel;
using SoftwarePatterns;

namespace CommonDataStructures.Attachments
{
	/// <summary>
	/// Summary description for DoNotEvaluateAttachment.
	/// </summary>
	public class DoNotEvaluateAttachment : DMAttachment
	{
		public DoNotEvaluateAttachment()
		{
		}
		public override String Name
		{
			get
			{
				return "DoNotEvaluate";
			}
		}
		public override String Application
		{
			get
			{
				return "LAS AF";
			}
		}

		#region attributes
		private int m_StartPos = 0;
		public int StartPos
		{
			get
			{
				return m_StartPos;
			}
			set
			{
				m_StartPos = value;
			}
		}
		private bool m_IsSequential = false;
		public bool IsSequential
		{
			get
			{
				return m_IsSequential;
			}
			set
			{
				m_IsSequential = value;
			}
		}
		private int m_NumberOfFrames = 0;
		public int NumberOfFrames
		{
			get
			{
				return m_NumberOfFrames;
			}
			set
			{
				m_NumberOfFrames = value;
			}
		}
		/// <summary>
		/// All bits are set by default, which is also the value used when the XML has no
		/// ChannelMask or one that does not parse.
		/// </summary>
		private uint m_ChannelMask = UInt32.MaxValue;
		public uint ChannelMask
		{
			get
			{
				return m_ChannelMask;
			}
			set
			{
				m_ChannelMask = value;
			}
		}
		#endregion
		#region Methodes
		public override bool InitializeFromXML(System.Xml.XmlElement AttachmentNode)
		{
			bool Success = true;
			// These are reset first, so a rejected node or a failed parse leaves zeros. StartPos
			// still keeps its parsed value if only NumberOfFrames fails.
			m_StartPos       = 0;
			m_NumberOfFrames = 0;

			if (false == this.VerifyAttachmentNode(AttachmentNode))
			{
				return false;
			}

			try
			{
				// A missing attribute yields an empty string, which Int32.Parse rejects, so the
				// load is traced and returns false.
				m_StartPos = Int32.Parse(AttachmentNode.GetAttribute("StartPos"));
				m_NumberOfFrames  = Int32.Parse(AttachmentNode.GetAttribute("NumberOfFrames"));
				try
				{
					m_ChannelMask=UInt32.MaxValue;
					if(AttachmentNode.HasAttribute("ChannelMask"))
					{
						m_ChannelMask = UInt32.Parse(AttachmentNode.GetAttribute("ChannelMask"));
					}
				}
				catch
				{
					m_ChannelMask=UInt32.MaxValue;
				}
			}
			catch (Exception ex)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(ex);				
				Tracer.Trace();	 
				Success=false;
			}	
			return Success;		
		}
		public override System.Xml.XmlElement ToXML()
		{
			System.Xml.XmlElement Node = CreateAttachmentNode();
			Node.SetAttribute("StartPos", m_StartPos.ToString());
			Node.SetAttribute("NumberOfFrames", m_NumberOfFrames.ToString());
			Node.SetAttribute("ChannelMask", m_ChannelMask.ToString());
			return Node;
		}
		#endregion
	}
}
