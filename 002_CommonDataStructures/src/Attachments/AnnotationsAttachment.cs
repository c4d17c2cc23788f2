/*
 * Reads and writes a list of annotation ROIs as XML beneath an attachment node. InitializeFromXML
 * turns each child element into a SingleROI or one of its annotation subclasses, chosen by the
 * "type" attribute. It then fills in the name, colour, Vertex children, five transformation
 * attributes and the extra attributes for that type. ToXML writes the same attributes back from
 * m_AnnList, so the two methods must stay in step attribute by attribute. The list is shared with
 * callers through AnnotationArray.
 */
using System;
using TaldeVel;

using System.Xml;
using System.Drawing;
using System.Collections;
using CommonDataStructures.ROIs;

namespace CommonDataStructures.Attachments
{
	public class AnnotationsAttachment : DMAttachment
	{
		public AnnotationsAttachment()
		{
		}

		#region Implementation of DMAttachment

		public override string Name
		{
			get { return "Annotations"; }
		}

		public override string Application
		{
			get { return "LAS AF"; }
		}

		/// <summary>
		/// Returns true when all children were read. Any bad child, missing attribute or parse
		/// error stops reading, keeps the annotations read so far and returns false.
		/// </summary>
		public override bool InitializeFromXML(XmlElement AttachmentNode)
		{
			// Stays false when the node fails verification or when any parse or cast throws.
			bool ret = false;
			// check if this is a correct attachment node, and not just some random node
			if (VerifyAttachmentNode(AttachmentNode))
			{

				// all ROIs are in in CommonDataStructures.ROIs.SingleROI and may have
				// transformation
	
				// all child nodes are annotation, only initialize items which have a
				// correct childnodecount
				try
				{
					int childCount = AttachmentNode.ChildNodes.Count;
					// With no children the old list is kept unchanged, and the method still
					// reports success.
					if(childCount>0)
					{
						// Replaces any earlier list. If a later child fails, the list holds only
						// the annotations read before it.
						m_AnnList = new ArrayList();
					
						for(int i=0;i<childCount;i++)
						{
							// Any child that is not an element, such as a comment, makes this cast
							// throw, which ends reading.
							XmlElement annElement = (XmlElement)AttachmentNode.ChildNodes[i];
						
							// get type
							int type = int.Parse(annElement.GetAttribute("type"));
							SingleROI singleROI;
							// Unknown type numbers still load, as a plain SingleROI with no
							// type-specific attributes.
							switch((EROIType)type)
							{
								case EROIType.eShapeAnnotationROI:
									singleROI = new AnnotationShapeROI();
									break;
								case EROIType.eTextAnnotationROI:
								case EROIType.eTimeDateAnnotationROI:
									singleROI = new AnnotationROI();
									break;
								default:
									singleROI = new SingleROI();
									break;
							}
							// name and color
							singleROI.Name = annElement.GetAttribute("name");
							// The colour is an ARGB integer, matching ToArgb in ToXML. For
							// example, -65536 is opaque red.
							int col = int.Parse(annElement.GetAttribute("color"));
							singleROI.ROIColor = Color.FromArgb(col);
						
							// read ROI vertices
							singleROI.ROIType = (EROIType)type;
						
							// Every child node is taken as a vertex. With none, Vertices is not
							// assigned, so it keeps whatever the constructor gave it.
							int numVert = annElement.ChildNodes.Count;
							if(numVert>0)
							{
								System.Drawing.PointF[] vertices = 
									new System.Drawing.PointF[numVert];
								for(int iCtr=0;iCtr<numVert;iCtr++)
								{
									XmlElement singleVert = (XmlElement)annElement.ChildNodes[iCtr];
									// Single.Parse uses the current culture, as does ToString in
									// ToXML, so a file reads back only under the same decimal
									// separator.
									vertices[iCtr].X = 
										System.Single.Parse(singleVert.GetAttribute("x"));
									vertices[iCtr].Y = 
										System.Single.Parse(singleVert.GetAttribute("y"));
								}
								singleROI.Vertices = (System.Drawing.PointF[])vertices.Clone();
							}
						
							// read transformation values
							ROITransformation trans;
							// All five transformation attributes are required for every type. A
							// missing one makes Parse throw.
							trans = new ROITransformation();
							trans.Rotation = 
								System.Single.Parse(annElement.GetAttribute("transRotation"));
							trans.Translation.X = 
								System.Single.Parse(annElement.GetAttribute("transTransX"));
							trans.Translation.Y = 
								System.Single.Parse(annElement.GetAttribute("transTransY"));
							trans.Scaling.XScale  = 
								System.Single.Parse(annElement.GetAttribute("transScalingX"));
							trans.Scaling.YScale  = 
								System.Single.Parse(annElement.GetAttribute("transScalingY"));
						
							singleROI.Transformation = trans;

							// any specialties
							AnnotationROI annROI;
							switch(singleROI.ROIType)
							{
								// These casts match the objects built in the first switch, because
								// both switches key on the same type.
								case EROIType.eShapeAnnotationROI:
									AnnotationShapeROI annShROI =
										(AnnotationShapeROI)singleROI;
									annShROI.AnnLineWidth = 
										uint.Parse(annElement.GetAttribute("linewidth")); 
									break;
								case EROIType.eTextAnnotationROI:
									annROI = (AnnotationROI)singleROI;
									// The text colour is taken from "color". For text types ToXML
									// writes AnnTextColour into that attribute, so the two
									// round-trip.
									annROI.AnnTextColour = singleROI.ROIColor;
									annROI.AnnText = annElement.GetAttribute("text");
									string fonName = annElement.GetAttribute("fontName");
									float fonSize = float.Parse(
										annElement.GetAttribute("fontSize"));
									annROI.AnnFont = new Font(fonName,fonSize);
									// bool.Parse accepts "True"/"False" in any case, which is what
									// ShowBorder.ToString writes.
									annROI.ShowBorder = bool.Parse(annElement.GetAttribute("showBorder"));
									break;
								// Time/date annotations have no showBorder attribute, so it is
								// neither read nor written for them.
								case EROIType.eTimeDateAnnotationROI:
									annROI = (AnnotationROI)singleROI;
									annROI.AnnTextColour = singleROI.ROIColor;
									annROI.AnnText = annElement.GetAttribute("text");
									// The date is parsed with the culture-dependent DateTime.Parse
									// and written back with the default ToString.
									annROI.AnnDateTime = DateTime.Parse(
										annElement.GetAttribute("date"));
									annROI.AnnDateTimeFormat = 
										annElement.GetAttribute("dateFormat");
									string fonName1 = annElement.GetAttribute("fontName");
									float fonSize1 = float.Parse(
										annElement.GetAttribute("fontSize"));
									annROI.AnnFont = new Font(fonName1,fonSize1);
									break;
							}

							//add to list
							m_AnnList.Add(singleROI);
						}
					}
					// Set only after every child has been read.
					ret = true;
				}
				catch(Exception ex)
				{
					// The error is only logged. The caller sees false.
					System.Diagnostics.Debug.WriteLine(ex.Message);
				}
			}
				
			return ret;
		}

		public override XmlElement ToXML()
		{
			// New elements come from the attachment node's own document, so they can be appended
			// without ImportNode.
			XmlElement ret = CreateAttachmentNode();
			XmlDocument doc = ret.OwnerDocument;

			// Needs m_AnnList to be set, either by InitializeFromXML with at least one child or by
			// the AnnotationArray setter.
			foreach(SingleROI annROI in m_AnnList)
			{
				// create new node and set values
				XmlElement annNode = doc.CreateElement("Annotation");
				// For text and time/date types this value is overwritten below with AnnTextColour.
				annNode.SetAttribute("color",annROI.ROIColor.ToArgb().ToString());
				int type = (int)annROI.ROIType;
				annNode.SetAttribute("type",type.ToString());
				annNode.SetAttribute("name",annROI.Name);

				// set vertices
				if(annROI.m_Vertices.Length>0)
				{
					// Each vertex becomes a Vertex child element, in list order, which the reader
					// relies on for vertex order.
					foreach(PointF vertex in annROI.m_Vertices)
					{
						XmlElement annVertex = doc.CreateElement("Vertex");
						annVertex.SetAttribute("x",vertex.X.ToString());
						annVertex.SetAttribute("y",vertex.Y.ToString());
						annNode.AppendChild(annVertex);
					}
				}

				// set transformation
				annNode.SetAttribute("transRotation",
					annROI.Transformation.Rotation.ToString());
				annNode.SetAttribute("transTransX",
					annROI.Transformation.Translation.X.ToString());
				annNode.SetAttribute("transTransY",
					annROI.Transformation.Translation.Y.ToString());
				annNode.SetAttribute("transScalingX",
					annROI.Transformation.Scaling.XScale.ToString());
				annNode.SetAttribute("transScalingY",
					annROI.Transformation.Scaling.YScale.ToString());

				// specialties
				AnnotationROI annROI2;
				AnnotationShapeROI annShapeROI;
				switch(annROI.ROIType)
				{
					case EROIType.eShapeAnnotationROI:	
						annShapeROI = (AnnotationShapeROI)annROI;
						annNode.SetAttribute("linewidth",
							annShapeROI.AnnLineWidth.ToString());
						break;
					case EROIType.eTextAnnotationROI:	
						annROI2 = (AnnotationROI)annROI;
						annNode.SetAttribute("text",	
							annROI2.AnnText);
						annNode.SetAttribute("fontName",
							annROI2.AnnFont.Name);
						annNode.SetAttribute("fontSize",
							annROI2.AnnFont.Size.ToString());
						// SetAttribute replaces the earlier "color", so the text colour is what
						// gets saved.
						annNode.SetAttribute("color",
							annROI2.AnnTextColour.ToArgb().ToString());
						annNode.SetAttribute("showBorder",
							annROI2.ShowBorder.ToString());
			
						break;
					case EROIType.eTimeDateAnnotationROI:
						annROI2 = (AnnotationROI)annROI;
						annNode.SetAttribute("text",	
							annROI2.AnnText);
						// Written with the default culture format, to be read back by
						// DateTime.Parse.
						annNode.SetAttribute("date",
							annROI2.AnnDateTime.ToString());
						annNode.SetAttribute("dateFormat",
							annROI2.AnnDateTimeFormat);
						annNode.SetAttribute("fontName",
							annROI2.AnnFont.Name);
						annNode.SetAttribute("fontSize",
							annROI2.AnnFont.Size.ToString());
						annNode.SetAttribute("color",
							annROI2.AnnTextColour.ToArgb().ToString());
						break;
				}

				// append to element node
				ret.AppendChild(annNode);
			}

			return ret;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Hands out the live list itself, so callers' changes show up in the next ToXML.
		/// </summary>
		public ArrayList AnnotationArray
		{
			get{ return m_AnnList;}
			set{ m_AnnList = value;}
		}
		#endregion

 
		private ArrayList m_AnnList;

	}
}
