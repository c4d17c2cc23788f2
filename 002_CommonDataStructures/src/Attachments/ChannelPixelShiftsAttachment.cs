/*
 * Holds an array of integer X/Y offsets and round-trips it through XML. InitializeFromXML rebuilds
 * the array from the "x" and "y" attributes of the child elements. ToXML writes one "PixelShift"
 * child per entry under the node from CreateAttachmentNode. Both paths and the PixelShiftArray
 * property share the same array, which starts empty.
 */
using System;
using System.Xml;
using System.Drawing;
using TaldeVel;

namespace CommonDataStructures.Attachments
{
	/// <summary>
	/// Class to store pixel shifts of all channels compared to absolute zero
	/// </summary>
	public class ChannelPixelShiftsAttachment : DMAttachment 
	{
		#region implementation


		public ChannelPixelShiftsAttachment()
		{
		}


		//--------------------------------------------------------------------------------

		public override System.String Name { get {return("ChannelPixelShifts"); } }

		//--------------------------------------------------------------------------------

		public override String Application { get { return "LAS AF";}}

		//--------------------------------------------------------------------------------

		public override bool InitializeFromXML(System.Xml.XmlElement AttachmentNode)
		{
			bool bSuccess = false;

			if (VerifyAttachmentNode(AttachmentNode))
			{
				try 
				{
					int Count = AttachmentNode.ChildNodes.Count;
					// The array is replaced before parsing. If parsing fails, it stays partly
					// filled while the method returns false. The element names are not checked,
					// and a non-element child node fails the cast, which the catch turns into
					// false.
					m_PixelShiftArray = new Point[Count];

					for(int i = 0; i < Count; i++)
					{
						XmlElement PixelShiftNode = (XmlElement)(AttachmentNode.ChildNodes[i]);

						// A missing attribute gives an empty string, which int.Parse rejects. For
						// example, x="3" y="-2" becomes Point(3, -2).
						m_PixelShiftArray[i].X = int.Parse(PixelShiftNode.GetAttribute("x"));
						m_PixelShiftArray[i].Y = int.Parse(PixelShiftNode.GetAttribute("y"));
					}

					bSuccess = true;
				}
				catch
				{
				}
			}

			return bSuccess;
		}

		//--------------------------------------------------------------------------------

		public override XmlElement ToXML()
		{
			XmlElement AttachmentNode = CreateAttachmentNode();
			// New elements must come from the node's own document, or AppendChild rejects them.
			XmlDocument Doc = AttachmentNode.OwnerDocument;

			foreach(Point Elem in m_PixelShiftArray)
			{
				XmlElement PixelShiftNode = Doc.CreateElement("PixelShift");
				PixelShiftNode.SetAttribute("x", Elem.X.ToString());
				PixelShiftNode.SetAttribute("y", Elem.Y.ToString());

				AttachmentNode.AppendChild(PixelShiftNode);
			}
			return(AttachmentNode);
		}

		//--------------------------------------------------------------------------------

		/// <summary>
		/// Gets or sets the pixel shifts to store
		/// </summary>
		public Point[] PixelShiftArray
		{
			get { return m_PixelShiftArray; }
			set { m_PixelShiftArray = value; }
		}

//--------------------------------------------------------------------------------
		#endregion implementation

		#region members
		private Point[] m_PixelShiftArray = new Point[0];
		#endregion members
	}
}
