/*
 * Builds a quantification report as an XML file that links a stylesheet, JPEG snapshots, CSV chart
 * data and nested tables, all written into a new folder named after the chosen file. The
 * constructor takes a snapshot of the viewer's current image and frame, the result collection and
 * chart entries for the active quantification mode, and the loaded filter plugins. DoCommand asks
 * for a target first. It then calls SortResults to fill m_ResultGroups, which ChartOut and
 * CreateTables both read to add chart and table nodes. m_Path holds the output folder and must be
 * set before any image, chart or property file is written.
 */
using System;
using System.IO;
using System.Drawing;
using System.Xml;
using System.Drawing.Imaging;
using System.Reflection;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using VelmeTro.GUI;

using TaldeVel;
using ImageConversion;
using ImageProcessing;
using SoftwarePatterns;
using CommonDataStructures;
using Quantification;
using ChartControl;
using CommonDataStructures.ROIs;
using Quantification.GraphicsObjects;
using LASLife.Modules;
using LASLife.Viewer;
using GUISubject;

using GUISubject.Commands;
using ScaleTransform = CommonDataStructures.ScaleTransform;

namespace LASLife.Commands
{
	internal class CommandReportQuantification : Command
	{
		/// <summary>
		/// Image and frame are read from the viewer when the command is constructed, so the report
		/// shows what was current then, not when DoCommand runs.
		/// </summary>
		public int ImageID;
		public ulong FrameNr;
		public ulong ROISetID;
		/// <summary>
		/// Chosen in the constructor from the quantification type and, for measurements, the active
		/// tool.
		/// </summary>
		public QuantificationResultsCollection ResultCollection;
		public QuantificationResultsCollection ExtraResultCollection
		{
			get
			{
				return m_ExtraResultCollection;
			}
		}
		/// <summary>
		/// Holds the ROI selection, channel selection and sorting settings used to build groups and
		/// set up the chart observer; when null, SortResults adds no main groups.
		/// </summary>
		public ChartSubjectEntries Entries;
		/// <summary>
		/// Parallel lists: entry i here pairs with entry i of m_ExtraImageFrames, so both are
		/// appended together through AddExtraImage only.
		/// </summary>
		private ArrayList m_ExtraImageIDs = new ArrayList();
		private ArrayList m_ExtraImageFrames = new ArrayList();
		/// <summary>
		/// Copy of the viewer's filter plugins taken at construction; each non-null one adds a
		/// rendered view to the report.
		/// </summary>
		public ArrayList FilterPlugins = new ArrayList();
		/// <summary>
		/// Rebuilt from scratch by SortResults; each GroupInfo yields at most one chart and one sub
		/// table.
		/// </summary>
		public ArrayList m_ResultGroups = new ArrayList();
		/// <summary>
		/// Output folder for all report files; empty until DoCommand has created it.
		/// </summary>
		string m_Path="";
		private QuantificationResultsCollection m_ExtraResultCollection = new QuantificationResultsCollection();

		public CommandReportQuantification() : base()
		{
			ImageID = (int)ViewerControlMultiple.SubjectNode.Instance.CurrentImageID.Get();
			FrameNr = (ulong)(int)ViewerControlMultiple.SubjectNode.Instance.CurrentImageFrameIndex.Get();
			EQuantifyQuantifyToolType toolType = (EQuantifyQuantifyToolType)QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool.Get();
			ROISetID = ROIRepository.ROISetID_Quantification;
			EQuantification type = (EQuantification)QuanificationLogic.Instance.QuantifyEntries.QuantificationType.Get();

			// For measurements the tool picks the result collection and entries; a tool outside
			// these four cases leaves both unset.
			if(type==EQuantification.emeasure)
			{
				switch(toolType)
				{
					case(EQuantifyQuantifyToolType.eLineProfile): ResultCollection=QuanificationLogic.Instance.LineProfileResults;Entries=QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries;break;
					case(EQuantifyQuantifyToolType.eStackProfile): ResultCollection=QuanificationLogic.Instance.StackProfileResults;Entries=QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries;break;
					case(EQuantifyQuantifyToolType.eHistrogram): ResultCollection=QuanificationLogic.Instance.HistogramResults;Entries=QuanificationLogic.Instance.QuantifyEntries.HistogramEntries;break;
					case(EQuantifyQuantifyToolType.ePSF): ResultCollection=QuanificationLogic.Instance.PSFResults;Entries=QuanificationLogic.Instance.QuantifyEntries.PSFEntries;break;
				}
			}	
			// Colocalization and tracking both reuse the stack profile entries for sorting and
			// chart settings.
			if(type==EQuantification.ecoloc)
			{
				ResultCollection=QuanificationLogic.Instance.ColocalizationResults;
				Entries=QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries;
			}
			else if(type==EQuantification.etrack)
			{
				ResultCollection=QuanificationLogic.Instance.TrackingResultsCollection;
				Entries=QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries;
				// Tracking takes the element at index 4 of an unfiltered selection, sets its
				// object to "calc" and updates the subjects; only if that object is a DMImage
				// after the update is it queued as an extra image at frame 0.
				ArrayList elements = QuanificationLogic.Instance.TrackingResults.Select(new Hashtable(),"");
				ResultObject ro = (ResultObject)elements[4];
				ro.Object = "calc";
				SubjectManager.Update();
				if(ro.Object is DMImage)
				{
					AddExtraImage(((DMImage)ro.Object).ElementID,0);
				}
			}
			FilterPlugin[] PluginsLoaded = (FilterPlugin[])ViewerControlMultiple.SubjectNode.Instance.FilterPlugins.Get();
			for(int i=0;i<PluginsLoaded.Length;i++)
			{
				FilterPlugins.Add(PluginsLoaded[i]);
			}
		}

		/// <summary>
		/// Queued images are rendered in DoCommand as ExtraImage1.jpg, ExtraImage2.jpg and so on,
		/// in the order they were added.
		/// </summary>
		public void AddExtraImage(int ImageID,int FrameNr)
		{
			m_ExtraImageIDs.Add(ImageID);
			m_ExtraImageFrames.Add(FrameNr);
		}
		/// <summary>
		/// One report group: a display name, its result objects, a selector left out of row labels
		/// and the CSV, and the selector used to colour chart curves.
		/// </summary>
		class GroupInfo
		{
			public string Name="";
			public ArrayList Entries=new ArrayList();
			public string DoNotShowSelector = "";
			public string ColorSelector = "";
		}
		/// <summary>
		/// Crosses every outer selection entry with every inner one and selects results from the
		/// main quantification result with a two-key filter. Without bAllInOne, each outer entry
		/// closes its own group that hides the outer selector and is named after the last backslash
		/// segment of its name, so "Series\ROI 1" becomes "ROI 1". With bAllInOne, all results go
		/// into one group "All" coloured by "ROIs".
		/// </summary>
		private void CreateMainGroups(ArrayList OuterList,ArrayList InnerList,bool bAllInOne)
		{
			IQuantificationResults qr=ResultCollection.MainQuantResult;
			GroupInfo gi =new GroupInfo();
			foreach (ROIChannelInfo rci1 in OuterList)
			{
				foreach (ROIChannelInfo rci2 in InnerList)
				{
					Hashtable HashFilter = new Hashtable();
					HashFilter.Add(rci2.SelectorName,rci2.name);
					HashFilter.Add(rci1.SelectorName,rci1.name);
					// Each inner pass overwrites this, so the group's colour selector is the inner
					// selector of its last pair.
					gi.ColorSelector=rci2.SelectorName;
                    ArrayList results = qr.Select(HashFilter, "");
					gi.Entries.AddRange(results);

				}
				if(!bAllInOne)
				{
					gi.DoNotShowSelector=rci1.SelectorName;
					gi.Name=rci1.name;
					char[] sep = {'\\'};
					string[] names = gi.Name.Split(sep);
					gi.Name=names[names.Length-1];
					m_ResultGroups.Add(gi);
					// A fresh instance keeps the next outer entry from adding results to the group
					// just stored.
					gi =new GroupInfo();
				}
			}
			if(bAllInOne)
			{
				gi.Name="All";
				gi.ColorSelector="ROIs";
				m_ResultGroups.Add(gi);
			}

		}
		/// <summary>
		/// Groups are added in this order: main groups by the chosen sorting, then each other
		/// result of ResultCollection except the main one, then each result of
		/// ExtraResultCollection; chart and table positions follow this order.
		/// </summary>
		private void SortResults()
		{
			m_ResultGroups.Clear();
			if(Entries!=null)
			{
				ArrayList roisel = (ArrayList)Entries.ROISelection.Get();
				ArrayList chansel = (ArrayList)Entries.ChannelSelection.Get();
				EQuantifyDisplaySort sorting= (EQuantifyDisplaySort)Entries.Sorting.Get();

				switch(sorting)
				{
					// Channel-wise makes one group per channel holding all selected ROIs, ROI-wise
					// does the reverse, and combine-all makes a single group.
					case EQuantifyDisplaySort.eChannelWise : CreateMainGroups(chansel,roisel,false);break;
					case EQuantifyDisplaySort.eROIWise : CreateMainGroups(roisel,chansel,false);break;
					case EQuantifyDisplaySort.eCombineAll : CreateMainGroups(roisel,chansel,true);break;
				}
			}

			ArrayList otherresults =ResultCollection.GetExistingQuantificationResults();
			foreach(IQuantificationResults iqr in otherresults)
			{
				if(iqr.ID!=ResultCollection.MainQuantResultID)	
				{
					GroupInfo gi =new GroupInfo();
					gi.Name=iqr.Name;
					gi.Entries=iqr.GetAllResultObjects();
					m_ResultGroups.Add(gi);
				}
			}
			if(ExtraResultCollection!=null)
			{
				otherresults =ExtraResultCollection.GetExistingQuantificationResults();
				foreach(IQuantificationResults iqr in otherresults)
				{
					GroupInfo gi =new GroupInfo();
					gi.Name=iqr.Name;
					gi.Entries=iqr.GetAllResultObjects();
					m_ResultGroups.Add(gi);
				}
			}
		}

		/// <summary>
		/// For each group holding IGraph results, writes the graphs to Chart_N.csv and a rendered
		/// Chart_N.jpg in Path, then adds a Group node with a Link to both. N counts only groups
		/// that have graphs: with A holding only tables and B, C holding graphs, B gets Chart_0 and
		/// C gets Chart_1.
		/// </summary>
		private void ChartOut(string Path,XmlElement ImageNode)
		{
			XmlDocument doc=ImageNode.OwnerDocument;

			// One chart observer is styled once here and re-initialised for every group.
			QuantificationChartContextMenu cm          =new QuantificationChartContextMenu(Entries);
			QuantificationSingleChartObserver sco  =new QuantificationSingleChartObserver(Entries,ResultCollection.EventMarkers,ResultCollection.PositionMarkerAxisValue,ResultCollection.PositionMarkerEnabled);
																						
            ((RALVONOChartControl)sco).LMSContextMenu=cm;
			((Control)sco).BackColor = VelmeTro.General.LMSColor.GrayWhite;
            ((RALVONOChartControl)sco).ChartBackColor = Color.White;
            ((RALVONOChartControl)sco).GridColor =VelmeTro.General.LMSColor.GrayWhite;
              ((RALVONOChartControl)sco).ActivRanger = false;
            string name="";
			int Count=0;
			foreach(GroupInfo gi in m_ResultGroups)
			{
				((Control)sco).Name=gi.Name;
				((RALVONOChartControl)sco).ChartName=gi.Name;

				ArrayList GraphList=new ArrayList();
				foreach (ResultObject iro in gi.Entries)
				{
					if(iro.Object is IGraph)
					{
						GraphList.Add(iro);

					}
				}
				if(GraphList.Count>0)
				{
					string textname="Chart_"+Count+".csv";
					ExportExcel2 ee = new ExportExcel2(ParameterSafe_QuantificationExport.Instance.CVSExportInENEncoding);
                    ee.Export(GraphList, gi.Name, gi.DoNotShowSelector, Path + "\\" + textname,false);

					// Curves are coloured by the group's ColorSelector; the bitmap is disposed
					// once it has been saved.
					sco.Init(GraphList,gi.ColorSelector);
					Bitmap bmp=sco.CreateChartBitmap();
					name="Chart_"+Count+".jpg";
					bmp.Save(System.IO.Path.Combine(Path,name),ImageFormat.Jpeg);

					XmlElement ele = doc.CreateElement("Group");
					ele.SetAttribute("Category","Images");
					ImageNode.AppendChild(ele);
					XmlElement link = doc.CreateElement("Link");
					link.SetAttribute("Name",name);
					link.SetAttribute("Brief",((Control)sco).Name);
					// The link's Name is the JPEG and its Ref is the CSV with the same index.
					link.SetAttribute("Ref",textname);
					ele.AppendChild(link);
					Count++;
					bmp.Dispose();
				}
			}
		}
		/// <summary>
		/// Copies the embedded stylesheet, which the report's xml-stylesheet instruction references
		/// by file name, and the embedded logo image into TargetPath. Failures are only traced, so
		/// the report is still saved and opened without them.
		/// </summary>
		private void CopyTemplateFiles(string TargetPath)
		{
			try
			{
				Stream stream;
				Assembly ss= System.Reflection.Assembly.GetAssembly(ResLibrary.ResObj.Instance.GetType()); 

				string xsl= System.IO.Path.Combine(TargetPath,"LASAF_Report_StyleSheet.XSL");  
				stream = ss.GetManifestResourceStream("ResLibrary.LASAF_Report_StyleSheet.XSL");
				using(StreamReader sr=new StreamReader(stream))
				{
					using(StreamWriter sw=new StreamWriter(xsl))
					{
						sw.Write(sr.ReadToEnd());
					}
				}
				string jpg= System.IO.Path.Combine(TargetPath,"AlrinorLogo.jpg");  
				stream = ss.GetManifestResourceStream("ResLibrary.AlrinorLogo.jpg");
				using(BinaryReader sr=new BinaryReader(stream))
				{
					using(BinaryWriter sw=new BinaryWriter(File.Open(jpg,FileMode.Create)))
					{
						// The whole resource is read in one call, with its length taken from the
						// stream.
						byte[] buffer=sr.ReadBytes((int)stream.Length);

						sw.Write(buffer);
					}
				}
			}
			catch(Exception ex)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(ex);
				dt.Trace();
			}
		}
	
		/// <summary>
		/// Numbers written into the Hierarchy attribute: master 2, sub 1, subsub 0.
		/// </summary>
		private enum TableHierachy
		{
			eNone=-1,
			eSubSub=0,
			eSub=1,
			eMaster=2
		}
		/// <summary>
		/// Creates and appends a Table element; Position and the hierarchy level are written as
		/// decimal strings.
		/// </summary>
		private XmlElement CreateTable(XmlElement Parent,TableHierachy Hierarchy,int Position,string Head,string Brief)
		{
			XmlDocument doc = Parent.OwnerDocument;
			XmlElement table = doc.CreateElement("Table");
			table.SetAttribute("Status","1");
			table.SetAttribute("RealPosition",Position+"");
			table.SetAttribute("Hierarchy",((int)Hierarchy)+"");

			table.SetAttribute("Head",Head);
			table.SetAttribute("Brief",Brief);
			table.SetAttribute("CustomData","");
			Parent.AppendChild(table);
			return table;
		}
		/// <summary>
		/// Adds one name/value row with an empty unit and a fixed colour value.
		/// </summary>
		private XmlElement CreateTableEntry(XmlElement Parent,string Name,string Value)
		{
			XmlDocument doc=Parent.OwnerDocument;
			XmlElement entry = doc.CreateElement("Entry");
			entry.SetAttribute("Status","1");
			entry.SetAttribute("Name",Name);
			entry.SetAttribute("Value",Value);
			entry.SetAttribute("Unit","");
			entry.SetAttribute("Color","3735296");
			Parent.AppendChild(entry);
			return entry;
		}
		private XmlElement CreateEventTable(XmlElement Parent,string Head)
		{
			XmlDocument doc=Parent.OwnerDocument;
			XmlElement table = doc.CreateElement("EventTable");
			table.SetAttribute("Head",Head);
			Parent.AppendChild(table);
			return table;
		}
		/// <summary>
		/// Converts the event's Windows file time to local time and formats it with the current
		/// culture; an empty description is written as "-".
		/// </summary>
		private XmlElement CreateEventEntry(XmlElement Parent,AcquisitionEvent Event)
		{
			XmlDocument doc=Parent.OwnerDocument;
			XmlElement entry = doc.CreateElement("EventEntry");
			entry.SetAttribute("Name",Event.Name);
			DateTime dt= DateTime.FromFileTime(Event.FileTime);
			entry.SetAttribute("Time",dt.ToString());
			string eventtype = GUISubject.Helper.AcquisitionHelper.ExtractEventType(Event);
			entry.SetAttribute("Type",eventtype);
			string desc=Event.Description;
			if(desc.Length==0) desc="-";
			entry.SetAttribute("Description",desc);
			Parent.AppendChild(entry);
			return entry;
		}
		/// <summary>
		/// Builds a master table holding one sub table per group that contains any ITable, and
		/// inside each sub table one subsub table per distinct selector key. PosIndex counts only
		/// groups that got a sub table.
		/// </summary>
		private void CreateTables(XmlElement ReportNode)
		{
			XmlElement master = CreateTable(ReportNode,TableHierachy.eMaster,0,"","");
			// Set from the first result object met in any table group and kept for all later
			// groups; its keys decide which selectors build keys and labels, in the Hashtable's
			// enumeration order.
			Hashtable TableMap=null;
			int PosIndex=0;
			foreach(GroupInfo gi in m_ResultGroups)
			{
				bool bMakeTable=false;
				foreach (ResultObject iro in gi.Entries)
				{
					if(iro.Object is ITable)
					{
						bMakeTable=true;
					}
				}
				if(bMakeTable)
				{
					XmlElement sub = CreateTable(master,TableHierachy.eSub,PosIndex,gi.Name,"");
					ArrayList TableList=new ArrayList();
					TableMergeEvaluator tme = new TableMergeEvaluator();
					SortedList SubNameSubList = new SortedList();
					foreach (ResultObject iro in gi.Entries)
					{
						if(TableMap==null)
						{
							TableMap = (Hashtable)iro.SelectorMap;
						}
						if(iro.Object is ITable)
						{
							ITable itb=(ITable)iro.Object;
							TableList.Add(itb);
							// Key joins every selector value present, each followed by "/". Name
							// joins the last backslash segments of all values except the
							// DoNotShowSelector one. With values "Ch1" and "Img\ROI 2", and the
							// channel selector hidden, Key is "Ch1/Img\ROI 2/" and Name is "ROI
							// 2".
							string Key="";
							string Name="";
							bool bbb=true;
							foreach(string S in TableMap.Keys)
							{
								if(iro.SelectorMap.Contains(S))
								{
									string res=(string)iro.SelectorMap[S];
									Key+=res+"/";
									if(S.CompareTo(gi.DoNotShowSelector)!=0)
									{
										if(!bbb) Name+="/";
										bbb=false;
										char[] sep = {'\\'};
										string[] names = res.Split(sep);
										res=names[names.Length-1];
										Name+=res;
									}
								}
							}
							// Tables with equal keys share one subsub table; the SortedList orders
							// subsub tables by key text.
							if(!SubNameSubList.Contains(Key))
							{
								GroupInfo ggi = new GroupInfo();
								ggi.Name=Name;
								ggi.Entries.Add(itb);
								SubNameSubList.Add(Key,ggi);
							}
							else
							{
								GroupInfo ggi = (GroupInfo)SubNameSubList[Key];
								ggi.Entries.Add(itb);
							}
						}
					}
					// The evaluator yields the merged row names across all tables of this group
					// and each table's start row in that list.
					tme.Analyse(TableList);
					ArrayList Names=tme.NameList;
					int iLength=Names.Count;
					int iSubSubIndex=0;
					foreach(DictionaryEntry de in SubNameSubList)
					{
						GroupInfo ggi = (GroupInfo)de.Value;
						XmlElement subsub = CreateTable(sub,TableHierachy.eSubSub,iSubSubIndex,ggi.Name,"");

						// One slot per merged row, pre-filled with "" so rows a key lacks stay
						// blank. With 5 names, table A starting at row 0 with 3 rows and table B
						// starting at 3 with 2 rows fill slots 0 to 4.
						ArrayList Values = new ArrayList(iLength);
						for(int i=0;i<iLength;i++) Values.Add("");
						foreach(ITable itb in ggi.Entries)
						{
							int iStartRow=tme.GetStartRow(itb);
							for(int k=0;k<itb.Count;k++)
							{
								Values[iStartRow]=itb[k].ValueAsString;
								iStartRow++;
							}
						}
						for(int i=0;i<Values.Count;i++)
						{
							CreateTableEntry(subsub,(string)tme.NameList[i],(string)Values[i]);
						}
						iSubSubIndex++;
					}
					PosIndex++;
				}
			}
			//Now the events
			{
				// The event table is appended directly under ReportNode, and only when at least
				// one event exists.
				EventMarkers Events = ResultCollection.EventMarkers;
				if(Events.Events.Count>0)
				{
					XmlElement node=CreateEventTable(ReportNode,"Live Data Mode Events");
					for(int i=0;i<Events.Events.Count;i++)
					{
						AcquisitionEvent Event = Events.Events[i];
						CreateEventEntry(node,Event);
					}
				}
			}
		}
		/// <summary>
		/// Runs the properties command without a dialog, writing into m_Path, and returns the file
		/// name it produced.
		/// </summary>
		private string CreateDMObjectXMLDesc(int ElementID)
		{
			Command_ShowDMObjectProperties cmd = new Command_ShowDMObjectProperties();
			cmd.ID=ElementID;
			cmd.PathName=m_Path;
			cmd.ShowDialog=false;
			cmd.Do();
			return cmd.ResultFilename;
		}
		/// <summary>
		/// Renders the frame to a bitmap, draws the ROIs of ROISetID onto it and saves it as a JPEG
		/// in m_Path.
		/// </summary>
		private void CreateJpgImage(IImage imageSlice,string ImageFileName)
		{
			ImageCodecInfo myImageCodecInfo = ImageExportFilter.GetEncoderInfo("image/jpeg");
			Encoder myEncoder = Encoder.Quality;
			EncoderParameters myEncoderParameters = new EncoderParameters(1);
			EncoderParameter myEncoderParameter = new EncoderParameter(myEncoder, (byte)90);
			myEncoderParameters.Param[0] = myEncoderParameter;

			BitmapFilter bmp = new BitmapFilter();
			bmp.InputImage=imageSlice;

			ScaleTransform st = new ScaleTransform();
			DMImageDescription di = imageSlice.GetImageDescription();
			DMDimensionDescription yDim=di.GetDimDescription(1);
			DMDimensionDescription xDim=di.GetDimDescription(0);
			// Traced: x origin 0 and length 100 give a left edge of -50 and a width of 100. The
			// drawing area is the pixel count, for example 512 by 512, with Y counted from the
			// bottom.
			st.WorldCoordinates= new RectangleF((float)(-xDim.Origin-xDim.Length/2),(float)(yDim.Origin-yDim.Length/2),(float)xDim.Length,(float)yDim.Length);
			st.YStart = EnumYOrigin.Bottom;
			st.m_DrawingArea=new RectangleF(0,0,xDim.NumberOfElements,yDim.NumberOfElements);

			using(Bitmap b=bmp.GetBitmapKillBuffer())
			{
// add roi signs to the bitmap
				ROISet  roiList=ROIRepository.Instance.GetROISet(ROISetID);
				ArrayList grahpicsObjects=new ArrayList();
				foreach(ROI roi in roiList)
				{
					GraphicsObjectBase graphicsObject = ROIGraphicsObjectConverter.ROIToGraphicsObject(roi);
					graphicsObject.Transformation = st;
					grahpicsObjects.Add(graphicsObject);
				}
				using(Graphics graph=Graphics.FromImage(b))
				{

					// Drawing in reverse puts the first ROI of the set on top.
					for(int i=grahpicsObjects.Count-1;i>=0;i--)
					{
						GraphicsObjectBase obj = (GraphicsObjectBase)grahpicsObjects[i];
						obj.Draw(graph);
					}
				}
				// Each converted graphics object is disposed once drawing is done.
				while(grahpicsObjects.Count>0)
				{
					GraphicsObjectBase obj = (GraphicsObjectBase)grahpicsObjects[0];
					grahpicsObjects.RemoveAt(0);
					obj.Dispose();
				}
				b.Save(Path.Combine(m_Path,ImageFileName),System.Drawing.Imaging.ImageFormat.Jpeg);
			}
		


		}
		private void CreateLink(XmlElement GroupNode,string ImageName,string BriefDesc,string RefFileName)
		{

			XmlElement link = GroupNode.OwnerDocument.CreateElement("Link");
			link.SetAttribute("Name",ImageName);
			link.SetAttribute("Brief",BriefDesc);
			link.SetAttribute("Ref",BriefDesc+".xml");
			GroupNode.AppendChild(link);
		}
		/// <summary>
		/// Returns true on every path: cancelling, warnings and exceptions all just end the
		/// command.
		/// </summary>
		protected override bool DoCommand()
		{
			try
			{
				DialogResult res=DialogResult.OK;
				SaveFileDialog saveFileDialog=new SaveFileDialog();
				saveFileDialog.CheckPathExists=true;
				saveFileDialog.Filter="XML Files(*.xml)|*.xml";
				// The dialog starts in the last report directory, or in c:\ if that directory no
				// longer exists.
				string path =ParameterSafe_QuantifyReport.Instance.LastSaveDirectory;
				if(!Directory.Exists(path)) path="c:\\";
				saveFileDialog.InitialDirectory =path;
				m_Path="";
				bool bContinue=true;
				string fileName="";
				// The dialog reopens whenever the user confirms a warning with OK; Cancel in the
				// dialog or in a warning ends the command.
				while(res==DialogResult.OK)
				{
					bContinue=true;
					res = saveFileDialog.ShowDialog();
					fileName = saveFileDialog.FileName;
					if(res == DialogResult.OK)
					{
						#region check filenames
						if(File.Exists(fileName))
						{
							DialogResult dr = RALVONOMessageBox.Show("A report with the same name exists already please choose another name",ResLibrary.ResObj.Instance.GetString("ID_Save_Title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
							if(dr !=DialogResult.OK)
							{
								return true;
							}
							bContinue=false;
						}
						else
						{
							// Example: choosing C:\Data\Run.xml creates folder C:\Data\Run and
							// writes C:\Data\Run\Run.xml, while LastSaveDirectory remembers
							// C:\Data.
							m_Path = Path.GetDirectoryName(fileName);
							ParameterSafe_QuantifyReport.Instance.LastSaveDirectory=m_Path;
							string file =Path.GetFileNameWithoutExtension(fileName);
							m_Path=Path.Combine(m_Path,file);
							if(Directory.Exists(m_Path))
							{
								DialogResult dr = RALVONOMessageBox.Show("A folder with the same name exists already please choose another name",ResLibrary.ResObj.Instance.GetString("ID_Save_Title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
								if(dr !=DialogResult.OK)
								{
									return true;
								}
								bContinue=false;
							}
							else
							{
								try
								{
									Directory.CreateDirectory(m_Path);
									fileName=m_Path+"\\"+Path.GetFileName(fileName);
								}
								catch(Exception ex)
								{
									DebugTracer dt = new DebugTracer();
									dt.Write(ex);
									dt.Trace();
									bContinue=false;
									DialogResult dr = RALVONOMessageBox.Show("Cannot create folder please choose another folder\r\nDetails: "+ex.Message,ResLibrary.ResObj.Instance.GetString("ID_Save_Title"), MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
									if(dr !=DialogResult.OK)
									{
										return true;
									}
								}
							}
						}
						#endregion
						// The loop ends only once the new folder has been created.
						if(bContinue) break;
					}
					else
					{
						return true;
					}
				}

				DMImage img = (DMImage)DataManager.RetrieveImage(ImageID);
				FrameFilter imf= new FrameFilter();
				imf.InputImage=img;
				// Only frame FrameNr of the main image is rendered.
				IImage FrameImage=imf.GetFrame((long)FrameNr);
				// Must run before ChartOut and CreateTables, which both read m_ResultGroups.
				SortResults();


				XmlDocument doc = new XmlDocument();
				XmlDeclaration Decl = doc.CreateXmlDeclaration("1.0","UTF-8","yes");
				doc.AppendChild(Decl);
				// The stylesheet named here is written next to the report by CopyTemplateFiles.
				XmlProcessingInstruction Siy = doc.CreateProcessingInstruction("xml-stylesheet","type=\"text/xsl\" href=\"LASAF_Report_StyleSheet.XSL\"");
				doc.AppendChild(Siy);
				XmlElement RootNode = doc.CreateElement("ReportList");
				RootNode.SetAttribute("FileName",Path.GetFileNameWithoutExtension(fileName));
				RootNode.SetAttribute("Date",DateTime.Now.ToString());
				doc.AppendChild(RootNode);
				XmlElement UserInfoNode = doc.CreateElement("UserInfo");
				UserInfoNode.SetAttribute("Institute","");
				UserInfoNode.SetAttribute("User",CommonDataStructures.AppEnvironment.GetUserName());
				UserInfoNode.SetAttribute("Address1","");
				UserInfoNode.SetAttribute("Address2","");
				UserInfoNode.SetAttribute("Comment1","");
				UserInfoNode.SetAttribute("Comment2","");
				UserInfoNode.SetAttribute("Comment3","");
				UserInfoNode.SetAttribute("Comment4","");
				RootNode.AppendChild(UserInfoNode);
				XmlElement ReportNode = doc.CreateElement("Report");
				ReportNode.SetAttribute("Brief","Name");
				RootNode.AppendChild(ReportNode);
				XmlElement ImageNode = doc.CreateElement("Images");
				ReportNode.AppendChild(ImageNode);
				XmlElement GroupNode = doc.CreateElement("Group");
				GroupNode.SetAttribute("Category","Images");
				ImageNode.AppendChild(GroupNode);

				//do jpg
				string JpgName = "Image.jpg";
				CreateJpgImage(FrameImage,JpgName);
				string xmlFileName = CreateDMObjectXMLDesc(ImageID);
				CreateLink(GroupNode,JpgName,img.Name,xmlFileName);
				int ExtraImageCount=0;
				// Each extra image gets its own Group with category "Extras".
				for(int i=0;i<m_ExtraImageIDs.Count;i++)
				{
					int iID = (int)m_ExtraImageIDs[i];
					int iFrame = (int)m_ExtraImageFrames[i];
					ExtraImageCount++;

					DMImage exrimg = (DMImage)DataManager.RetrieveImage(iID);
					string ExtraJpgName = "ExtraImage"+ExtraImageCount+".jpg";

					FrameFilter exrimf= new FrameFilter();
					exrimf.InputImage=exrimg;
					IImage exrFrameImage=exrimf.GetFrame((long)iFrame);
					CreateJpgImage(exrFrameImage,ExtraJpgName);
					GroupNode = doc.CreateElement("Group");
					GroupNode.SetAttribute("Category","Extras");
					ImageNode.AppendChild(GroupNode);

					string exrxmlFileName = CreateDMObjectXMLDesc(iID);
					CreateLink(GroupNode,ExtraJpgName,exrimg.Name,exrxmlFileName);
			
				}
				//view from plugins
				int PluginCount=0;

				// Plugins receive the whole image, not only the frame; numbering counts only
				// non-null plugins, so ImageFilter1.jpg belongs to the first non-null one.
				foreach(FilterPlugin pl in FilterPlugins)
				{
					if(pl!=null)
					{
						PluginCount++;
						string PluginJpgName = "ImageFilter"+PluginCount+".jpg";
						pl.Filter.InputImage=img;
						pl.Filter.GenerateOutputData();
						CreateJpgImage(pl.Filter.OutputImage,PluginJpgName);
						GroupNode = doc.CreateElement("Group");
						GroupNode.SetAttribute("Category","Views");
						ImageNode.AppendChild(GroupNode);
						CreateLink(GroupNode,PluginJpgName,pl.Label,PluginJpgName);
					}
				}
				// Charts go under Images, while tables and events go under Report.
				ChartOut(m_Path,ImageNode);
				
				CreateTables(ReportNode);

				doc.Save(fileName);
				CopyTemplateFiles(m_Path);
				// Opens the saved XML with the program the shell associates with it.
				System.Diagnostics.Process.Start(fileName);
				return true;
				
			}
			catch(Exception ex)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(ex);
				dt.Trace();
				DialogResult dr = RALVONOMessageBox.Show("Cannot create report\r\nDetails: "+ex.Message,ResLibrary.ResObj.Instance.GetString("ID_Save_Title"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

			}
			return true;
		}
	}
}
