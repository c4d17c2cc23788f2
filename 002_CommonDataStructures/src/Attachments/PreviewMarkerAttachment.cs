using System;
using System.Xml;

using TaldeVel;
using SoftwarePatterns;

namespace CommonDataStructures.Attachments
{
	public class PreviewMarkerAttachment : TaldeVel.DMAttachment
	{
		// Member vars

		public  bool		bIsPreviewImage;	// if true it means that this image was created for 
												// preview purposes only

		public PreviewMarkerAttachment()
		{
		}

		// Overrides

		// Name of attachment connecting object:
		public override string Name
		{
			get{ return( "PreviewMarker" ); }
		}

		// Name of application writing this attachment (e.g., "LSM", "LSM310", ...):
		public override string Application
		{
			get{ return( "LAS AF" ); }
		}

		//////////////////////////////////////////////////////////////////////////////
		// Method: InitializeFromXML
		// Purpose: Init all member vars from an XML element
		// Return: TRUE on success, FALSE on failure
		public override bool InitializeFromXML( XmlElement AttachmentNode )
		{
			bool bRes = true;

			// Reset first, so every failure path leaves the flag false.
			bIsPreviewImage = false;

			// If the node does not verify, the method still returns true with the flag left false.
			if( VerifyAttachmentNode( AttachmentNode ) )
			{
				try
				{
					string strValue = AttachmentNode.GetAttribute( "IsPreviewImage" );
					// A missing attribute yields an empty string, and Convert.ToInt32 throws on
					// it. That path returns false.
					int nValue = Convert.ToInt32( strValue );

					// Any non-zero value counts as a preview, although ToXML only writes 1 or 0.
					bIsPreviewImage = ( 0 != nValue );
				}
				catch( Exception e )
				{
					DebugTracer trace = new DebugTracer();
					
					trace.Write( e );
					trace.Trace();

					bRes = false;
				}
			}

			return bRes;			
		}

		//////////////////////////////////////////////////////////////////////////////
		// Method: ToXML
		// Return: XML representation of this class
		public override XmlElement ToXML()
		{
			XmlElement Node = CreateAttachmentNode();
			// Stored as "1"/"0" so InitializeFromXML reads it back through Convert.ToInt32.
			Node.SetAttribute( "IsPreviewImage", bIsPreviewImage ? "1" : "0" );		
		
			return Node;
		}
	}
}
