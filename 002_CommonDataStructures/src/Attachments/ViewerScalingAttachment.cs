/*
 * ChannelScalingInfo stores one channel's black, white and gamma values and an automatic flag, and
 * reads or writes itself as a ChannelScalingInfo XML element. ViewerScalingAttachment keeps a list
 * of these structs and serializes them as child elements of its attachment node, so list order is
 * preserved on save and load.
 */
using System;
using System.Collections;
using SoftwarePatterns;
using TaldeVel;
using System.Xml;
using System.Globalization;



namespace CommonDataStructures.Attachments
{
	/// <summary>
	/// Summary description for ChannelScalingInfo.
	/// </summary>
	public struct ChannelScalingInfo
	{
		
		/// <summary>
		/// The fixed en-US culture keeps '.' as the decimal separator, so values written on one
		/// machine parse the same on any other, whatever its locale.
		/// </summary>
		private static readonly CultureInfo DefaultCultureInfo = new CultureInfo( "en-US", false );

		public double	WhiteValue;
		public double	BlackValue;
		public double	GammaValue;
		public bool		Automatic;
		public ChannelScalingInfo(double BlackValue, double WhiteValue, double GammaValue, bool Automatic)
		{
			this.WhiteValue = WhiteValue;
			this.BlackValue = BlackValue;
			this.GammaValue = GammaValue;
			this.Automatic  = Automatic;
		}
		public ChannelScalingInfo(System.Xml.XmlElement ChannelNode)
		{
			WhiteValue = 1.0f;
			BlackValue = 0.0f;
			GammaValue = 1.0f;
			Automatic = false;
			if(ChannelNode.Name.CompareTo("ChannelScalingInfo")!=0)
			{
				throw new Exception("Problem");
			}
			// A missing attribute gives an empty string and double.Parse throws;
			// InitializeFromXML's catch turns that into a failed load.
			WhiteValue = double.Parse(ChannelNode.GetAttribute("WhiteValue"), DefaultCultureInfo);
			BlackValue = double.Parse(ChannelNode.GetAttribute("BlackValue"), DefaultCultureInfo);
			GammaValue = double.Parse(ChannelNode.GetAttribute("GammaValue"), DefaultCultureInfo);
			// Any nonzero integer reads as true, for example "2" gives Automatic true; ToXML
			// writes back only 1 or 0.
			Automatic  = !(Int32.Parse(ChannelNode.GetAttribute("Automatic"), DefaultCultureInfo)==0);
		}
		public System.Xml.XmlElement ToXML(System.Xml.XmlElement ParentNode)
		{
			System.Xml.XmlDocument RootNode = ParentNode.OwnerDocument;

			System.Xml.XmlElement ThisNode = RootNode.CreateElement("ChannelScalingInfo");
			ThisNode.SetAttribute("WhiteValue", WhiteValue.ToString( DefaultCultureInfo ) );
			ThisNode.SetAttribute("BlackValue", BlackValue.ToString( DefaultCultureInfo ) );
			ThisNode.SetAttribute("GammaValue", GammaValue.ToString( DefaultCultureInfo ) );
			ThisNode.SetAttribute("Automatic", ((Automatic?1:0)).ToString( DefaultCultureInfo ));
			
			ParentNode.AppendChild(ThisNode);
			return ThisNode;
		}
	}
	public class ViewerScalingAttachment : DMAttachment
	{
		/// <summary>
		/// The list holds boxed ChannelScalingInfo values, and reading an entry yields a copy, so
		/// changing one means replacing the list item.
		/// </summary>
		public System.Collections.ArrayList ChannelScalingInfoList = new ArrayList();
		public ViewerScalingAttachment()
		{			
		}
		public override String Name
		{
			get
			{
				return "ViewerScaling";
			}
		}
		public override String Application
		{
			get
			{
				return "LAS AF";
			}
		}
		public override bool InitializeFromXML(System.Xml.XmlElement AttachmentNode)
		{
			bool Success = true;

			if (false == this.VerifyAttachmentNode(AttachmentNode))
			{
				return false;
			}
			// The list is cleared only after the node is accepted, so a rejected node keeps the
			// previous list, and a parse error part way leaves the entries read so far.
			this.ChannelScalingInfoList.Clear();
			try
			{
				// Each child is cast to XmlElement, so a comment or text child throws and the load
				// returns false; elements with other names are skipped.
				foreach (System.Xml.XmlElement aNode in AttachmentNode.ChildNodes)
				{
					if(aNode.Name == "ChannelScalingInfo")
					{
						ChannelScalingInfo aCSI = new ChannelScalingInfo(aNode);
						this.ChannelScalingInfoList.Add(aCSI);
					}
				}			

			}
			catch(Exception e)
			{
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(e);				
				Tracer.Trace();	 
				Success=false;
			}
			return Success;
		}
		public override System.Xml.XmlElement ToXML()
		{			
			System.Xml.XmlElement Node = CreateAttachmentNode();
			foreach(ChannelScalingInfo aCSI in this.ChannelScalingInfoList)
			{
				aCSI.ToXML(Node);
			}
			return Node;
		}
	}
}
