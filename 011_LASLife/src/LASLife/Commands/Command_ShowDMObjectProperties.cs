/*
 * Turns the stored settings of one image into an annotated XML report and, on request, shows that
 * report in a properties window. DoCommand fetches the image by ID and calls GetImageDescription.
 * That method builds the XML document, chooses the wide-field or the confocal branch, adds a
 * header section, then rewrites and enriches the raw setting records in place before the document
 * is saved to a temporary directory. CopyTemplateFiles then writes the matching stylesheet and a
 * logo image next to that file, because the stylesheet instruction inside the XML names the
 * stylesheet by bare file name. The helpers share m_propertyDoc and m_formatter, so they only work
 * after GetImageDescription has created the document. Many helpers catch their own exceptions, so
 * one malformed record leaves the rest of the report intact.
 */
using System;
using System.Xml;
using System.IO;
using System.Windows.Forms;
using System.Globalization;
using System.Reflection;
using HWServerConnection;
using SoftwarePatterns;
using TaldeVel;
using VelmeTro.GUI;
using ResLibrary;
using XMLImageProperties = CommonDataStructures.XMLImageProperties;
using DebugTracer = SoftwarePatterns.DebugTracer;
using SpectralDataBaseSpectrum = CommonDataStructures.SpectralDataBase.Spectrum;
using BRABETIX;
using VelmeTro.SubControls;
using LASLife.Forms;
using LASLife;

namespace GUISubject.Commands
{
	/// <summary>
	/// Shows the image dialog.
	/// </summary>
	internal class Command_ShowDMObjectProperties : Command
	{
		/// <summary>
		/// Fixed en-US culture with user overrides disabled, used by the int.Parse and double.Parse
		/// calls on attribute text, so values written with a '.' decimal point parse the same way
		/// whatever regional settings the machine has.
		/// </summary>
		public static readonly System.Globalization.CultureInfo Culture = new System.Globalization.CultureInfo("en-US", false);

		/// <summary>
		/// The image with the given ID is displayed.
		/// </summary>
		public int ID = 0;

		/// <summary>
		/// The image properties are stored temporarily in this directory.
		/// </summary>
		public string PathName = "";

		/// <summary>
		/// If true the Image Properties Form is shown, otherwise only the xml file is prepared.
		/// </summary>
		public bool ShowDialog = true;


		/// <summary>
		/// The name of the temporary xml file.
		/// </summary>
		public string ResultFilename
		{
			get
			{
				// Holds the path of the XML file written by DoCommand, but DoCommand clears it in
				// its finally block whenever ShowDialog is true, so callers only get a usable path
				// from a run with ShowDialog set to false.
				return this.m_tempFilename;
			}
		}

		/// <summary>
		/// Directory that receives the XML file, the stylesheet and the logo; all three must end up
		/// side by side for the stylesheet's relative reference to resolve.
		/// </summary>
		private string m_tempDirName = "";
		private string m_tempFilename = "";
		/// <summary>
		/// Full path of the stylesheet copied by CopyTemplateFiles; it is handed to the properties
		/// form.
		/// </summary>
		private string m_templateFilename = "";
		private string m_logoFilename = "";
		/// <summary>
		/// The report being built. It is created in GetImageDescription, and every later helper
		/// reads and mutates this single instance.
		/// </summary>
		private XmlDocument m_propertyDoc;
		DMImage m_image;
		/// <summary>
		/// Number format shared by the parsing and formatting helpers. The fix-up methods set its
		/// decimal separator to '.' and clear its group separator before any conversion runs, so
		/// values are read and written independently of the current culture.
		/// </summary>
		System.Globalization.NumberFormatInfo m_formatter = new System.Globalization.NumberFormatInfo();

		/// <summary>
		/// Collects all property values of the image and creates the appropriate nodes in the XML document.
		/// </summary>
		private void GetImageDescription()
		{
			if (m_image.Comment.Length == 0)
			{
				m_image.Comment = "";
			}

			// The document built from the image supplies every ScannerSettingRecord,
			// FilterSettingRecord and DimensionDescription node that the later steps query by
			// XPath; it must be assigned before WideFieldImage is read, because that property
			// inspects this document.
			XMLImageProperties properties = new XMLImageProperties(m_image);
			m_propertyDoc = properties.Document;

			// The branch picks both the stylesheet instruction and the set of unit conversions;
			// CopyTemplateFiles later repeats the same test to copy the stylesheet whose file name
			// the header refers to.
			if (this.WideFieldImage)
			{
				this.AddWFImageHeader();
				this.FixWFPropertyValues();
			}
			else
			{
				this.AddConfocalImageHeader();
				this.FixConfocalPropertyValues();
			}

			// SelectSingleNode is re-run after every removal rather than iterating a node list, so
			// the loop keeps deleting placeholder filter records until none is left; with no such
			// record it runs once and exits.
			XmlNode node = null;
			do
			{
				node = m_propertyDoc.SelectSingleNode("//FilterSettingRecord[@Attribute='DUMMYNAME']");
				if (node != null)
				{
					node.ParentNode.RemoveChild(node);
				}
			}
			while (node != null);
		}

		/// <summary>
		/// Determines the kind of images (WF or confocal)
		/// on the base of characteristic XML node.
		/// </summary>
		private bool WideFieldImage
		{
			get
			{
				// With no document loaded the node stays null and the property reports wide-field.
				XmlNode node = null;

				if (m_propertyDoc != null)
				{
					// The data-source record decides the kind directly when present: Variant 1
					// means wide-field, any other integer means confocal, and a non-numeric
					// Variant throws out of the getter.
					node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='eDataSource']");
					if (node != null)
					{
						// new method, better
						if (System.Convert.ToInt32(node.Attributes["Variant"].InnerText) == 1)
						{
							// wide-field
							return true;
						}
						return false;
					}
					else
					{
						// Without the data-source record, the presence of a scan speed setting on
						// the scan control unit is taken as the sign of a confocal image, so only
						// its absence yields wide-field.
						node = m_propertyDoc.SelectSingleNode("//FilterSettingRecord[@ClassName='CScanCtrlUnit' and @Attribute='Speed']");
					}
				}
				return (node == null);
			}
		}

		/// <summary>
		/// Calculates the size of image and writes it head section.
		/// </summary>
		private XmlElement ImageSizeNode
		{
			get
			{
				float fMemSize;
				string valueKB;
				string valueMB;

				// Builds a new Size element that is not yet attached; AddXmlHeader places it at
				// the top of the head section.
				XmlElement element = m_propertyDoc.CreateElement("Size");

				// Bytes are divided by 1000, not 1024. For example 2,500,000 bytes give 2500 KB,
				// which reaches the threshold and is divided again to "2.50 MB", while 512,000
				// bytes stay as "512.00 KB". The decimal mark follows the current culture because
				// no formatter is passed.
				fMemSize = ((float)m_image.GetMemorySize()) / 1000.0F;
				if (fMemSize >= 1000)
				{
					fMemSize /= 1000.0F;
					valueMB = fMemSize.ToString("0.00 MB");
					element.InnerText = valueMB;
				}
				else
				{
					valueKB = fMemSize.ToString("0.00 KB");
					element.InnerText = valueKB;
				}
				return element;
			}
		}


		/// <summary>
		/// Determines the starttime of the experiment.
		/// </summary>
		private XmlElement ExperimentStartTime
		{
			get
			{
				XmlElement element;
				long lHigh;
				long lLow;

				// The first TimeStamp node in document order is taken as the start;
				// ExperimentEndTime uses the last one, so a document with a single stamp reports
				// the same start and end time.
				XmlNode node = m_propertyDoc.SelectSingleNode("//TimeStamp");
				if (node == null)
				{
					return null;
				}
				// Both halves are required attributes; a missing one throws a
				// NullReferenceException that ends up in DoCommand's error handler.
				lHigh = System.Convert.ToInt64(node.Attributes["HighInteger"].InnerText);
				lLow = System.Convert.ToInt64(node.Attributes["LowInteger"].InnerText);

				// The two 32-bit halves are joined into one file-time tick count, for example high
				// 1 and low 5 give 4294967301; FromFileTime then converts it to local time.
				DateTime end = DateTime.FromFileTime((lHigh << 32) + lLow);

				element = m_propertyDoc.CreateElement("StartTime");
				// The general date pattern of the current culture has no fractions of a second, so
				// the milliseconds are appended separately, producing text ending like ":07.123".
				element.InnerText = end.ToString("G") + end.ToString(".fff");
				return element;
			}
		}

		/// <summary>
		/// Determines the endtime of the experiment.
		/// </summary>
		private XmlElement ExperimentEndTime
		{
			get
			{
				XmlElement element;
				long lHigh;
				long lLow;

				// Returns null when there is no stamp at all, and AddXmlHeader then simply omits
				// the EndTime element.
				XmlNodeList nodeList = m_propertyDoc.SelectNodes("//TimeStamp");
				if (nodeList.Count == 0)
				{
					return null;
				}
				// Index of the last stamp; with one stamp this is 0, the same node the start time
				// uses.
				int nLast = nodeList.Count - 1;
				lHigh = System.Convert.ToInt64(nodeList[nLast].Attributes["HighInteger"].InnerText);
				lLow = System.Convert.ToInt64(nodeList[nLast].Attributes["LowInteger"].InnerText);

				DateTime end = DateTime.FromFileTime((lHigh << 32) + lLow);

				element = m_propertyDoc.CreateElement("EndTime");
				element.InnerText = end.ToString("G") + end.ToString(".fff");
				return element;
			}
		}

		/// <summary>
		/// Determines whether the relative focus correction was used.
		/// </summary>
		private XmlElement UsedRFC
		{
			get
			{
				XmlElement element;
				string value;
				bool versionZero = false;

				// A missing record yields null so the header simply has no RelativeFocusCorrection
				// entry.
				XmlNode node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='bUsedRFC']");

				if (node == null)
				{
					return null;
				}
				value = node.Attributes["Variant"].InnerText;
				// Only the exact text "1" counts as used; "0", "true" or anything else is reported
				// as "No".
				versionZero = (value == "1");

				element = m_propertyDoc.CreateElement("RelativeFocusCorrection");
				element.InnerText = versionZero ? "Yes" : "No";
				return element;
			}
		}

		/// <summary>
		/// Calculates the total number of frames.
		/// </summary>
		private XmlElement TotalFrameCount
		{
			get
			{
				DMImageDescription desc = m_image.GetImageDescription();
				// Starts at 1 so an image with only X and Y dimensions and one channel reports one
				// frame.
				UInt64 numElementsTotal = 1;
				int i;
				DMDimensionDescription dimDesc;

				// Multiplies the element counts of every dimension other than X and Y; for example
				// Z with 10 planes and T with 5 repeats give 50.
				for (i = 0; i < desc.NumberOfDimensions; i++)
				{
					dimDesc = desc.GetDimDescription(i);
					if ((dimDesc.DimID != EDimIdentifier.DimID_X) &&
						(dimDesc.DimID != EDimIdentifier.DimID_Y))
					{
						numElementsTotal *= dimDesc.NumberOfElements;
					}
				}

				// Channels multiply in only when there are several, so the 50 frames above with 3
				// channels become 150.
				if (desc.NumberOfChannels > 1)
				{
					numElementsTotal *= (UInt64)desc.NumberOfChannels;
				}

				XmlElement element = m_propertyDoc.CreateElement("FrameCount");
				element.InnerText = numElementsTotal.ToString();
				return element;
			}
		}


		/// <summary>
		/// Adds the size and capture time nodes to head section.
		/// </summary>
		private void AddXmlHeader()
		{
			XmlElement element;
			// Uses the first ImageDescription element; if the document has none, headSection is
			// null and the first insert throws into DoCommand's handler.
			XmlNode headSection = m_propertyDoc.GetElementsByTagName("ImageDescription")[0];

			// Size goes in as the first child here, and Name is inserted in front of it at the
			// end, so the head section starts with Name followed by Size.
			headSection.InsertBefore(ImageSizeNode, headSection.FirstChild);

			element = m_propertyDoc.CreateElement("FileLocation");
			// The file location is the path of the experiment that owns the image, or empty text
			// when the image has no parent experiment.
			DMExperiment file = DMExperiment.GetParentExperiment(m_image);
			if (file != null)
			{
				element.InnerText = file.Path;
			}
			else
			{
				element.InnerText = "";
			}
			// FileLocation, start time, end time, frame count and the focus-correction flag are
			// appended in this order after whatever the head section already holds; the optional
			// ones are skipped when their getters return null.
			headSection.AppendChild(element);

			XmlElement startTimeNode = this.ExperimentStartTime;
			if (startTimeNode != null)
			{
				headSection.AppendChild(startTimeNode);
			}

			XmlElement endTimeNode = this.ExperimentEndTime;
			if (endTimeNode != null)
			{
				headSection.AppendChild(endTimeNode);
			}

			headSection.AppendChild(this.TotalFrameCount);

			XmlElement rfcNode = this.UsedRFC;
			if (rfcNode != null)
			{
				headSection.AppendChild(rfcNode);
			}

			// Inserted last but placed before the first child, so it ends up in front of the Size
			// element added above.
			element = m_propertyDoc.CreateElement("Name");
			element.InnerText = m_image.Name;
			headSection.InsertBefore(element, headSection.FirstChild);
		}

		/// <summary>
		/// Adds the xsl processing instruction node for wide-field images.
		/// </summary>
		private void AddWFImageHeader()
		{
			AddXmlHeader();

			// The stylesheet instruction is inserted at the very front, then the xml instruction
			// is inserted in front of it, so the document begins with the version line followed by
			// the stylesheet reference.
			XmlProcessingInstruction pi = m_propertyDoc.CreateProcessingInstruction(@"xml-stylesheet",
											"type=\"text/xsl\" href=\"LASAF_WFIP.xsl\"");
			// The href is a bare file name, so it resolves only if CopyTemplateFiles writes the
			// stylesheet with exactly this name into the same directory as the saved XML.
			m_propertyDoc.InsertBefore(pi, m_propertyDoc.FirstChild);

			pi = m_propertyDoc.CreateProcessingInstruction("xml",
											"version=\"1.0\"");
			m_propertyDoc.InsertBefore(pi, m_propertyDoc.FirstChild);
		}

		/// <summary>
		/// Adds the xsl processing instruction node for confocal images.
		/// </summary>
		private void AddConfocalImageHeader()
		{
			AddXmlHeader();

			// Same two-step insertion as the wide-field header, differing only in the stylesheet
			// file named, which must match the file CopyTemplateFiles writes for the confocal
			// case.
			XmlProcessingInstruction pi = m_propertyDoc.CreateProcessingInstruction(@"xml-stylesheet",
				"type=\"text/xsl\" href=\"LASAF_CIP.xsl\"");
			m_propertyDoc.InsertBefore(pi, m_propertyDoc.FirstChild);

			pi = m_propertyDoc.CreateProcessingInstruction("xml",
				"version=\"1.0\"");
			m_propertyDoc.InsertBefore(pi, m_propertyDoc.FirstChild);
		}

		/// <summary>
		/// Changes the values of the properties according to set units.
		/// </summary>
		private void FixWFPropertyValues()
		{
			// These separators must be set before the first conversion below, because every parse
			// and format in the helpers goes through m_formatter.
			m_formatter.NumberDecimalSeparator = ".";
			m_formatter.NumberGroupSeparator = "";

			// Dimension Descriptions
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='1']", 1000000.0, "0.0", "m", "X", "dblVoxelX", "pixels");
			// Each call relabels one dimension and attaches its voxel step and logical unit; X and
			// Y read their voxel size records, and Z reads the step size record.
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='2']", 1000000.0, "0.0", "m", "Y", "dblVoxelY", "pixels");
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='3']", 1000000.0, "0.0", "m", "Z", "dblStepSize", "sections");
			// For T the voxel query only has to be non-empty: ChangeDimensionDescriptionNode
			// builds the T entry from the delay-time records and never looks the query up.
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='4']", 1.0, "0.000", "s", "T", "dummy", "repeats");
			// An empty voxel query skips the Voxel attribute entirely for the wavelength and
			// rotation dimensions.
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='5']", 1000000000.0, "0.0", "m", "Lambda", "", "");
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='6']", 1000000000.0, "0.0", "°", "Rotation", "", "");

			// SizeX, SizeY, Z Rotation

			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblZoom']", 1.0, "0.0", "");
			// Sizes stored in metres are multiplied by 1,000,000 to give micrometres, for example
			// 0.000123 becomes "123.0" with unit µm.
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblSizeX']", 1000000.0, "0.0", "µm");
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblSizeY']", 1000000.0, "0.0", "µm");
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblSizeZ']", 1000000.0, "0.0", "µm");

			// Voxel

			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblVoxelX']", 1000000000.0, "0.0", "nm");
			// Voxel sizes are scaled by 1,000,000,000 from metres to nanometres, for example
			// 0.0000002 becomes "200.0" nm.
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblVoxelY']", 1000000000.0, "0.0", "nm");
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblVoxelZ']", 1000000000.0, "0.0", "nm");

			//z-stack / time series

			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblStepSize']", 1000000.0, "0.00", "µm");

			//AOTF and laser lines

			ChangeAOTFNodes();

			// filterwheel(s)

			ChangeNodes("//FilterSettingRecord[@ClassName='CSpectrophotometerUnit']", 1.0, "0.0", "");

			// 3 digits objective

			ChangeSingleNode("//FilterSettingRecord[@Attribute='NumericalAperture']", 1.0, "0.00", "");
			// These values keep their magnitude and are only reformatted to two decimals.
			ChangeSingleNode("//FilterSettingRecord[@Attribute='RefractionIndex']", 1.0, "0.00", "");

			ChangeSingleNode("//FilterSettingRecord[@Description='Z Scan Actuator (POS)' and @Attribute='Position']", 1000000.0, "0.0", "");

			// Stage positions are multiplied by 1000, which turns metres into the millimetres
			// named by the unit.
			ChangeSingleNode("//FilterSettingRecord[@ClassName='CXYZStage' and @Attribute='XPos']", 1000.0, "0.0", "mm");
			ChangeSingleNode("//FilterSettingRecord[@ClassName='CXYZStage' and @Attribute='YPos']", 1000.0, "0.0", "mm");
			ChangeSingleNode("//FilterSettingRecord[@ClassName='CXYZStage' and @Attribute='ZPos']", 1000.0, "0.0", "mm");

			ChangeSingleNode("//FilterSettingRecord[@ClassName='CXYZStage' and @Attribute='XPosOrigin']", 1000.0, "0.0", "mm");
			ChangeSingleNode("//FilterSettingRecord[@ClassName='CXYZStage' and @Attribute='YPosOrigin']", 1000.0, "0.0", "mm");
			ChangeSingleNode("//FilterSettingRecord[@ClassName='CXYZStage' and @Attribute='ZPosOrigin']", 1000.0, "0.0", "mm");

			// Only channel 0's resolution is consulted, so all channels are treated as having its
			// bit depth.
			DMImageDescription cImgDescr = m_image.GetImageDescription();
			uint bitDepth = cImgDescr.GetChannelDescription(0).Resolution;
			// At 8 bits the white and black values are left as stored.
			if (bitDepth != 8)
			{
				// The factor spreads the 0–255 scale over the full range of the bit depth: at 12
				// bits, 1 << 12 is 4096 and the factor is 4095 / 255, about 16.06, so a white
				// value of 255 becomes 4095 and a black value of 0 stays 0.
				uint nMax = 1u << (int)bitDepth;
				double factor = (nMax - 1) / 255.0;
				this.ChangeSingleNode("//ScannerSettingRecord[@Identifier='nWhiteValue']", factor, "0", "");
				this.ChangeSingleNode("//ScannerSettingRecord[@Identifier='nBlackValue']", factor, "0", "");
			}

			// Fluorochrome records are built only on this wide-field path; they read the
			// per-channel wide-field records.
			CreateFluoChromes();

			CreateChannelInfo();

			CreateDelayEntry();
		}
		
		/// <summary>
		/// Changes the values of the properties according to set units.
		/// </summary>
		private void FixConfocalPropertyValues()
		{
			// As on the wide-field path, the separators must be fixed before any helper parses or
			// formats a value.
			m_formatter.NumberDecimalSeparator = ".";
			m_formatter.NumberGroupSeparator = "";

			// Dimension Descriptions
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='1']", 1000000.0, "0.0", "m", "X", "dblVoxelX", "pixels");
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='2']", 1000000.0, "0.0", "m", "Y", "dblVoxelY", "pixels");
			// Z is labelled in planes here, whereas the wide-field path calls the same dimension
			// sections.
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='3']", 1000000.0, "0.0", "m", "Z", "dblStepSize", "planes");
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='4']", 1.0, "0.000", "s", "T", "dummy", "");
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='5']", 1000000000.0, "0.0", "m", "Lambda", "", "");
			ChangeDimensionDescriptionNode("//DimensionDescription[@DimID='6']", 1000000000.0, "0.0", "°", "Rotation", "", "");

			// Pinholes

			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblPinhole']", 1000000.0, "0.0", "µm");
			// The pinhole diameter becomes micrometres; the Airy-unit value is only reformatted.
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblPinholeAiry']", 1.0, "0.00", "");

			// SizeX, SizeY, Z Rotation

			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblZoom']", 1.0, "0.0", "");
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblSizeX']", 1000000.0, "0.0", "µm");
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblSizeY']", 1000000.0, "0.0", "µm");
			// Unit and factor stay at empty and 1 unless the third dimension is found, so images
			// without a third dimension only get the size Z value reformatted.
			string unit = "";
			double factor = 1.0;
			DMImageDescription cImgDescr = m_image.GetImageDescription();
			// The third dimension decides what size Z measures: with unit "m" the value is turned
			// into micrometres, with "s" it is kept in seconds, and any other unit falls through
			// to factor 1 with no unit text.
			if (cImgDescr.NumberOfDimensions >= 3)
			{
				string dimUnit = cImgDescr.GetDimDescription(2).Unit;
				if (dimUnit.CompareTo("m") == 0)
				{
					factor = 1000000.0;
					unit = "µm";
				}
				else if (dimUnit.CompareTo("s") == 0)
				{
					factor = 1.0;
					unit = "s";
				}
			}
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblSizeZ']", factor, "0.0", unit);

			// Voxel

			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblVoxelX']", 1000000000.0, "0.0", "nm");
			// These conversions must run before CreateVoxelVolume, which multiplies the already
			// converted nanometre values and reads the unit written here.
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblVoxelY']", 1000000000.0, "0.0", "nm");
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblVoxelZ']", 1000000000.0, "0.0", "nm");

			//z-stack / time series

			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblStepSize']", 1000000.0, "0.00", "µm");

			// Lambda bandwidths

			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblLambdaBeginLeft_0']", 1.0, "0.00", "nm");
			// The lambda bounds are only reformatted; CreateLambdaEntry later reads these
			// formatted values back.
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblLambdaBeginRight_0']", 1.0, "0.00", "nm");
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblLambdaEndLeft_0']", 1.0, "0.00", "nm");
			ChangeSingleNode("//ScannerSettingRecord[@Identifier='dblLambdaEndRight_0']", 1.0, "0.00", "nm");

			//AOTF and laser lines

			ChangeAOTFNodes();

			// filterwheel(s)

			ChangeNodes("//FilterSettingRecord[@ClassName='CSpectrophotometerUnit']", 1.0, "0.0", "");

			// 3 digits objective

			ChangeSingleNode("//FilterSettingRecord[@Attribute='NumericalAperture']", 1.0, "0.00", "");
			// Objective values and the scan rotation are reformatted in place with no unit added.
			ChangeSingleNode("//FilterSettingRecord[@Attribute='RefractionIndex']", 1.0, "0.00", "");
			ChangeSingleNode("//FilterSettingRecord[@Attribute='Scan Rotation']", 1.0, "0", "");

			// Unlike the wide-field path, the Z actuator position is not scaled here, only
			// formatted to three decimals.
			ChangeSingleNode("//FilterSettingRecord[@Description='Z Scan Actuator (POS)' and @Attribute='Position']", 1.0, "##0.000", "");

			// decimal places for gain

			ChangeNodes("//FilterSettingRecord[@Attribute='HighVoltage' and @ClassName='CDetectionUnit']", 1.0, "##0.0", "");
			// ChangeNodes updates every matching record, so all detection units get one-decimal
			// gain and offset values.
			ChangeNodes("//FilterSettingRecord[@Attribute='VideoOffset' and @ClassName='CDetectionUnit']", 1.0, "##0.0", "");
			// Laser output power is rounded to a whole number and tagged with a percent unit on
			// each laser record.
			ChangeNodes("//FilterSettingRecord[@ClassName='CLaser' and @Attribute='Output Power']", 1.0, "0", "%");

			// The entries created from here on are built from values the steps above have already
			// converted and formatted, so this order must stay.
			CreateVoxelVolume();

			CreateDelayEntry();

			CreateLambdaEntry();

			CreateSpMirrorEntries();

			CreateChannelInfo();

			// CheckSequential runs last and only adds display attributes, so it does not disturb
			// the records the earlier steps created.
			CheckSequential();
		}

		/// <summary>
		/// Maps an AOTF qualifier to display text, falling back to "Unknown" for values not listed.
		/// </summary>
		private string GetEAotfQualifierString(EAotfQualifier Qualifier)
		{
			string qualiName = "";
			switch (Qualifier)
			{
				case EAotfQualifier.eVisible: qualiName = "Visible"; break;
				case EAotfQualifier.eUV: qualiName = "UV"; break;
				case EAotfQualifier.eIR: qualiName = "IR"; break;
				case EAotfQualifier.eVisibleAndUV: qualiName = "Visible And UV"; break;
				case EAotfQualifier.eMP: qualiName = "MP"; break;
				case EAotfQualifier.eBS: qualiName = "BS"; break;
				case EAotfQualifier.eChaserVisible: qualiName = "Chaser Visible"; break;
				case EAotfQualifier.eChaserUV: qualiName = "Chaser UV"; break;
				case EAotfQualifier.eSupercontinuumVisible: qualiName = "Supercontinuum Visible"; break;
				default: qualiName = "Unknown"; break;
			}
			return qualiName;
		}

		/// <summary>
		/// Maps a detector channel to display text; every value not listed, including unexpected
		/// integers cast to the enum, becomes "Unknown".
		/// </summary>
		private string GetEChannelString(EChannel Channel)
		{
			string channelName = "";
			switch (Channel)
			{
				case EChannel.eChannel1: channelName = "PMT 1"; break;
				case EChannel.eChannel2: channelName = "PMT 2"; break;
				case EChannel.eChannel3: channelName = "PMT 3"; break;
				case EChannel.eChannel4: channelName = "PMT 4"; break;
				case EChannel.eChannel5: channelName = "PMT 5"; break;
				case EChannel.eChannel6: channelName = "PMT 6"; break;
				case EChannel.eChannel7: channelName = "PMT 7"; break;
				case EChannel.eChannel8: channelName = "PMT 8"; break;
				case EChannel.eChannel9: channelName = "PMT 9"; break;
				case EChannel.eChannel10: channelName = "PMT 10"; break;
				case EChannel.eChannelTransmission: channelName = "Transmission"; break;
				case EChannel.eChannelNDD1: channelName = "NDD 1"; break;
				case EChannel.eChannelNDD2: channelName = "NDD 2"; break;
				case EChannel.eChannelNDD3: channelName = "NDD 3"; break;
				case EChannel.eChannelNDD4: channelName = "NDD 4"; break;
				case EChannel.eChannelLPVis: channelName = "LPVis"; break;
				case EChannel.eChannelAPD1: channelName = "APD 1"; break;
				case EChannel.eChannelAPD2: channelName = "APD 2"; break;
				case EChannel.eChannelAPD3: channelName = "APD 3"; break;
				case EChannel.eChannelAPD4: channelName = "APD 4"; break;
				// All of these lifetime channel variants are shown with the same label.
				case EChannel.FLS_ALLETAGS:
				case EChannel.FLS_CH1ALLTAGS:
				case EChannel.FLS_CH1TAG32:
				case EChannel.FLS_CH1TAG12:
				case EChannel.FLS_CH1TAG2:
				case EChannel.FLS_CH1TAG1: channelName = "Channel 1"; break;
				default: channelName = "Unknown"; break;
			}
			return channelName;
		}

		/// <summary>
		/// Adds readable descriptions to the detector, filter wheel, AOTF and laser line nodes.
		/// </summary>
		private void CheckSequential()
		{
			string xquery;

			// Each sequential setting definition is processed inside its own try block, so a
			// malformed definition stops only its own remaining detectors; detectors already
			// handled keep the attributes written so far.
			xquery = "//ATLConfocalSettingDefinition";
			XmlNodeList nodeList = m_propertyDoc.SelectNodes(xquery);
			foreach (XmlNode node in nodeList)
			{
				try
				{
					// If Spectro, DetectorList or LUT_List is missing, the matching variable is
					// null and the foreach below throws, which the catch turns into skipping this
					// definition.
					XmlElement Element = node as XmlElement;
					XmlElement Specto = Element["Spectro"] as XmlElement;
					XmlElement DetectorList = Element["DetectorList"] as XmlElement;
					XmlElement LUT_List = Element["LUT_List"] as XmlElement;

					foreach (XmlElement Detectorinfo in DetectorList)
					{
						// Any non-zero IsActive counts as active; parsing uses the fixed en-US
						// culture.
						bool Active = (int.Parse(Detectorinfo.GetAttribute("IsActive"), Culture) != 0);
						EChannel Channel = (EChannel)int.Parse(Detectorinfo.GetAttribute("Channel"), Culture);
						String ChannelString = GetEChannelString(Channel);

						Detectorinfo.SetAttribute("Type", ChannelString);
						// Offset and gain are rounded to whole numbers for display; Math.Round
						// rounds halves to even, so 2.5 shows as 2.
						double sw = double.Parse(Detectorinfo.GetAttribute("Offset"), Culture);
						Detectorinfo.SetAttribute("OffsetShow", Math.Round(sw).ToString());
						sw = double.Parse(Detectorinfo.GetAttribute("Gain"), Culture);
						Detectorinfo.SetAttribute("GainShow", Math.Round(sw).ToString());

						String sActive = "Inactive";
						if (Active) sActive = "Active";

						Detectorinfo.SetAttribute("ActiveShow", sActive);

						// The raw channel text is compared exactly with the Spectro and LUT
						// entries, so "1" and "01" would not match.
						String sChannel = Detectorinfo.GetAttribute("Channel");
						String sBand = "";
						// The first Spectro entry with the same channel supplies the band; with no
						// match the Band attribute is set to empty text.
						foreach (XmlElement Spectroinfo in Specto)
						{
							if (Spectroinfo.GetAttribute("Channel").CompareTo(sChannel) == 0)
							{
								double leftBound = double.Parse(Spectroinfo.GetAttribute("LeftWorld"), Culture);
								double rightBound = double.Parse(Spectroinfo.GetAttribute("RightWorld"), Culture);
								// For example LeftWorld 500.4 and RightWorld 550.6 give "(500nm -
								// 551nm)".
								sBand = String.Format("({0}nm - {1}nm)", Math.Round(leftBound).ToString(), Math.Round(rightBound).ToString());
								break;
							}
						}
						Detectorinfo.SetAttribute("Band", sBand);
						String sLutName = "";
						// The first LUT entry with a matching channel names the lookup table; no
						// match leaves LutName empty.
						foreach (XmlElement LUTinfo in LUT_List)
						{
							if (LUTinfo.GetAttribute("Channel").CompareTo(sChannel) == 0)
							{
								sLutName = LUTinfo.GetAttribute("LutName");
								break;
							}
						}
						Detectorinfo.SetAttribute("LutName", sLutName);

					}
				}
				catch { }
			}

			// Each wheel is handled separately, so one bad wheel does not stop the others.
			xquery = "//Wheel";
			XmlNodeList WheelnodeList = m_propertyDoc.SelectNodes(xquery);
			foreach (XmlNode node in WheelnodeList)
			{
				try
				{
					XmlElement Element = node as XmlElement;
					// FilterIndex counts positions in ChildNodes, which holds every child node,
					// not just elements; a position out of range or one that lands on a
					// non-element leaves Selected null, the next line throws, and the wheel is
					// skipped.
					int selIndex = int.Parse(Element.GetAttribute("FilterIndex"), Culture);
					XmlElement Selected = node.ChildNodes[selIndex] as XmlElement;
					// FilterName is written before the qualifier is parsed, so a bad Qualifier
					// leaves a wheel with a filter name but no FilterType.
					Element.SetAttribute("FilterName", Selected.GetAttribute("FilterName"));
					String filterString = "";
					EFilterWheel Qualifier = (EFilterWheel)int.Parse(Element.GetAttribute("Qualifier"), Culture);
					switch (Qualifier)
					{
						case EFilterWheel.eExcitationFilterUV: filterString = "ExcitationFilter UV"; break;
						case EFilterWheel.eExcitationFilterVisible: filterString = "Excitation Filter Visible"; break;
						case EFilterWheel.eExcitationFilterMP: filterString = "Excitation Filter MP"; break;
						case EFilterWheel.eFCSFilterWheel: filterString = "FCS Filter Wheel"; break;
						case EFilterWheel.eUVLensWheel: filterString = "UV Lens Wheel"; break;
						case EFilterWheel.eExcitationBeamSplitter: filterString = "Excitation Beam Splitter"; break;
						case EFilterWheel.eDetectionBeamSplitterChannel1: filterString = "Detection Beam Splitter Channel1"; break;
						case EFilterWheel.eDetectionBeamSplitterChannel2: filterString = "Detection Beam Splitter Channel2"; break;
						case EFilterWheel.eDetectionBeamSplitterChannel3: filterString = "Detection Beam Splitter Channel3"; break;
						case EFilterWheel.eBarrierFilterChannel1: filterString = "Barrier Filter Channel1"; break;
						case EFilterWheel.eBarrierFilterChannel2: filterString = "Barrier Filter Channel2"; break;
						case EFilterWheel.eBarrierFilterChannel3: filterString = "Barrier Filter Channel3"; break;
						case EFilterWheel.eBarrierFilterChannel4: filterString = "Barrier Filter Channel4"; break;
						case EFilterWheel.eBeamExpander: filterString = "Beam Expander"; break;
						case EFilterWheel.ePolarizationFW: filterString = "Polarization FW"; break;
						case EFilterWheel.eExternalDetectionFW: filterString = "ExternalDetection FW"; break;
						case EFilterWheel.eHalfWavePlateFW: filterString = "HalfWavePlate FW"; break;
						case EFilterWheel.eGalvoSlider: filterString = "Galvo Slider"; break;
						case EFilterWheel.eTargetSlider: filterString = "Target Slider"; break;
						case EFilterWheel.eMultiFunctionPort: filterString = "Multi Function Port"; break;
						case EFilterWheel.eExcitationFilter405: filterString = "Excitation Filter 405"; break;
						case EFilterWheel.eGalvoResonantPan: filterString = "Galvo Resonant Pan"; break;
						case EFilterWheel.eFRETEmissionFW: filterString = "FRETEmission FW"; break;
						default: filterString = "Unknown Filter"; break;
					}
					Element.SetAttribute("FilterType", filterString);
				}
				catch { }
			}


			// AOTF nodes only gain a readable AotfType; a non-numeric qualifier skips the node.
			xquery = "//Aotf";
			XmlNodeList AotfnodeList = m_propertyDoc.SelectNodes(xquery);
			foreach (XmlNode node in AotfnodeList)
			{
				try
				{
					XmlElement Element = node as XmlElement;
					String aotfString = "";
					EAotfQualifier Qualifier = (EAotfQualifier)int.Parse(Element.GetAttribute("AotfQualifier"), Culture);
					aotfString = GetEAotfQualifierString(Qualifier);
					Element.SetAttribute("AotfType", aotfString);

				}
				catch { }
			}

			// Laser lines get both the AOTF type text and a display copy of the intensity.
			xquery = "//LaserLineSetting";
			XmlNodeList laserNodeList = m_propertyDoc.SelectNodes(xquery);
			foreach (XmlNode node in laserNodeList)
			{
				try
				{
					XmlElement laserElement = node as XmlElement;
					String aotfString = "";
					EAotfQualifier Qualifier = (EAotfQualifier)int.Parse(laserElement.GetAttribute("Qualifier"), Culture);
					aotfString = GetEAotfQualifierString(Qualifier);
					laserElement.SetAttribute("AotfType", aotfString);

					// The intensity is rounded to two places and printed with '.' as the decimal
					// point, for example 7.5 becomes "7.50".
					double laserIntensity = double.Parse(laserElement.GetAttribute("IntensityDev"), Culture);
					laserElement.SetAttribute("IntensityShow", Math.Round(laserIntensity, 2).ToString("0.00", m_formatter));

				}
				catch { }
			}

		}



		/// <summary>
		/// Appends the FluoDescription container to the head section before any records exist, so
		/// it is present even when no channel has fluorochrome data.
		/// </summary>
		private void CreateFluoChromes()
		{
			XmlNode Chrome = CreateFluochromeNode(0);
			XmlElement FluoDescriptionList = m_propertyDoc.CreateElement("FluoDescription");

			XmlNode headSection = m_propertyDoc.SelectSingleNode("//ImageDescription");
			headSection.AppendChild(FluoDescriptionList);
			int Index = 0;
			// Channels are read from 0 upward until the first channel that has none of the
			// records, so a gap stops the scan: with data for channels 0 and 2 only, channel 2 is
			// never reached.
			while (Chrome != null)
			{
				FluoDescriptionList.AppendChild(Chrome);
				Index++;
				Chrome = CreateFluochromeNode(Index);
			}
		}

		/// <summary>
		/// Collects up to seven per-channel wide-field records and returns a FluoDescriptionRecord
		/// when at least one exists, otherwise null, which ends the loop in CreateFluoChromes.
		/// </summary>
		private XmlNode CreateFluochromeNode(int channelNum)
		{
			string intensity = string.Empty;
			string cube = string.Empty;
			string contrastNumber = string.Empty;
			string intensityMode = string.Empty;
			string excitation = string.Empty;
			string userName = string.Empty;
			string fluoName = string.Empty;
			string emission = "0";
			bool valTest = false;

			XmlNode valNode = null;
			XmlNode fluoNode = null;
			// Record identifiers embed the channel number, for example channel 1 looks up
			// nWFC1Intensity.
			string query = "//ScannerSettingRecord[@Identifier='nWFC" + channelNum.ToString() + "Intensity']";
			fluoNode = m_propertyDoc.SelectSingleNode(query);
			if (null != fluoNode)
			{
				intensity = fluoNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			query = "//ScannerSettingRecord[@Identifier='sWFC" + channelNum.ToString() + "FluoCubeName']";
			fluoNode = m_propertyDoc.SelectSingleNode(query);
			if (null != fluoNode)
			{
				cube = fluoNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			query = "//ScannerSettingRecord[@Identifier='nWFC" + channelNum.ToString() + "ContrastMethod']";
			fluoNode = m_propertyDoc.SelectSingleNode(query);
			if (null != fluoNode)
			{
				contrastNumber = fluoNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			query = "//ScannerSettingRecord[@Identifier='nWFC" + channelNum.ToString() + "IntensityMode']";
			fluoNode = m_propertyDoc.SelectSingleNode(query);
			if (null != fluoNode)
			{
				intensityMode = fluoNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			query = "//ScannerSettingRecord[@Identifier='nWFC" + channelNum.ToString() + "WaveLength']";
			fluoNode = m_propertyDoc.SelectSingleNode(query);
			if (null != fluoNode)
			{
				excitation = fluoNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			query = "//ScannerSettingRecord[@Identifier='sWFC" + channelNum.ToString() + "UserDefName']";
			fluoNode = m_propertyDoc.SelectSingleNode(query);
			if (null != fluoNode)
			{
				userName = fluoNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			query = "//ScannerSettingRecord[@Identifier='sWFC" + channelNum.ToString() + "FluoChromeName']";
			fluoNode = m_propertyDoc.SelectSingleNode(query);
			if (null != fluoNode)
			{
				fluoName = fluoNode.Attributes["Variant"].InnerText;
				valTest = true;
			}

			// Missing records leave their value as empty text; emission starts as "0" because no
			// setting record provides it.
			if (valTest == true)
			{
				valNode = m_propertyDoc.CreateElement("FluoDescriptionRecord");

				// Identifier
				XmlAttribute valAttribute = m_propertyDoc.CreateAttribute("Identifier");
				valAttribute.InnerText = "Channel " + channelNum;
				valNode.Attributes.Append(valAttribute);

				// Name
				valAttribute = m_propertyDoc.CreateAttribute("Name");
				valAttribute.InnerText = userName;
				valNode.Attributes.Append(valAttribute);

				// Contrast
				valAttribute = m_propertyDoc.CreateAttribute("Contrast");
				int nIndex;
				try
				{
					// An empty contrast value, which is what a missing record leaves, makes
					// ToInt32 throw, so the catch sets the attribute to empty text.
					nIndex = Convert.ToInt32(contrastNumber);
					// -1 means no contrasting method and is shown as "none".
					if (nIndex == -1)
					{
						valAttribute.InnerText = "none";
					}
					else
					{
						// Compares the stored number with the microscope's method list as text and
						// takes the name at the same position; the loop does not stop at a match,
						// so the last equal entry wins, and with no match the attribute stays
						// empty.
						for (int i = 0; i < ServerStateNode_Root.Instance.Microscope.ContrastingMethodList.Value.Length; i++)
						{
							if (ServerStateNode_Root.Instance.Microscope.ContrastingMethodList.Value.GetValue(i).ToString() == contrastNumber)
							{
								valAttribute.InnerText = ServerStateNode_Root.Instance.Microscope.ContrastingMethodNameList.Value.GetValue(i).ToString();
							}
						}
					}
				}
				catch
				{
					valAttribute.InnerText = string.Empty;
				}
				valNode.Attributes.Append(valAttribute);
				
				// Excitation and Emission
				SpectralDataBaseSpectrum dye = CommonDataStructures.SpectralDataBase.SpectralDataBase.Instance.GetDye(fluoName);
				// When the spectral database knows the dye, its excitation and emission replace
				// the wavelength read from the settings and the default emission of "0".
				if (dye != null)
				{
					excitation = dye.Excitation.ToString();
					emission = dye.Emission.ToString();
				}

				valAttribute = m_propertyDoc.CreateAttribute("Excitation");
				valAttribute.InnerText = excitation;
				valNode.Attributes.Append(valAttribute);

				valAttribute = m_propertyDoc.CreateAttribute("Emission");
				valAttribute.InnerText = emission;
				valNode.Attributes.Append(valAttribute);

				// cube
				valAttribute = m_propertyDoc.CreateAttribute("Cube");
				valAttribute.InnerText = cube;
				valNode.Attributes.Append(valAttribute);

				// Intensity
				valAttribute = m_propertyDoc.CreateAttribute("Intensity");
				valAttribute.InnerText = intensity;
				valNode.Attributes.Append(valAttribute);
			}
			return valNode;
		}

		/// <summary>
		/// Fills the Channels element in two passes, first with exposure and gain records, then
		/// with fast filter wheel records; each pass stops at the first channel number that yields
		/// no record.
		/// </summary>
		private void CreateChannelInfo()
		{
			XmlNode node = CreateChannelInfoNode(0);
			// If the document has no Channels element, infoList is null and the first append
			// throws, which reaches DoCommand's error handler.
			XmlNode infoList = m_propertyDoc.SelectSingleNode("//Channels");
			int i = 0;
			while (node != null)
			{
				infoList.AppendChild(node);
				i++;
				node = CreateChannelInfoNode(i);
			}

			// The counter restarts at 0 because the second pass enumerates the channels
			// independently of the first.
			node = CreateChannelInfoNode3(0);
			i = 0;
			while (node != null)
			{
				infoList.AppendChild(node);
				i++;
				node = CreateChannelInfoNode3(i);
			}
		}

		/// <summary>
		/// Returns the Variant text of the first node matching the query. ValueOK is false and the
		/// result empty when the node is missing or has no Variant attribute, because the
		/// NullReferenceException from the lookup is caught.
		/// </summary>
		private string GetVariantValue(string xquery, out bool ValueOK)
		{
			ValueOK = false;
			string value = "";
			try
			{
				XmlNode node = m_propertyDoc.SelectSingleNode(xquery);
				if (node == null)
				{
					return "";
				}

				value = node.Attributes["Variant"].InnerText;
				ValueOK = true;
			}
			catch { }

			return value;
		}

		/// <summary>
		/// Builds on GetVariantValue; a missing node or text that is not an integer gives 0 with
		/// ValueOK false.
		/// </summary>
		private int GetVariantInt(string xquery, out bool ValueOK)
		{
			string sValue = GetVariantValue(xquery, out ValueOK);
			if (!ValueOK) return 0;

			int Value = 0;
			try
			{
				Value = int.Parse(sValue, Culture);
			}
			catch
			{
				ValueOK = false;
			}
			return Value;
		}

		/// <summary>
		/// Any non-zero integer is true; missing or unparsable values come back as 0 and therefore
		/// false, with ValueOK telling them apart.
		/// </summary>
		private bool GetVariantBool(string xquery, out bool ValueOK)
		{
			int Value = GetVariantInt(xquery, out ValueOK);
			return (Value == 0) ? false : true;
		}


		/// <summary>
		/// Builds a fast filter wheel record for one channel, or null when no such wheel is enabled
		/// or none of the enabled ones has a value for this channel; that null ends the loop in
		/// CreateChannelInfo.
		/// </summary>
		private XmlNode CreateChannelInfoNode3(int channelNum)
		{
			bool FF1, FF2, FE1, FE2, anyWithFF;

			// The four enable flags are global, not per channel, and are re-read for every
			// channel; anyWithFF only absorbs the out value here and is recomputed below.
			FF1 = GetVariantBool("//ScannerSettingRecord[@Identifier='bWFIsFastFilterWheelEmission1']", out anyWithFF);
			FF2 = GetVariantBool("//ScannerSettingRecord[@Identifier='bWFIsFastFilterWheelEmission2']", out anyWithFF);
			FE1 = GetVariantBool("//ScannerSettingRecord[@Identifier='bWFIsFastFilterWheelExcitation1']", out anyWithFF);
			FE2 = GetVariantBool("//ScannerSettingRecord[@Identifier='bWFIsFastFilterWheelExcitation2']", out anyWithFF);

			anyWithFF = (FF1 || FF2 || FE1 || FE2);
			if (!anyWithFF) return null;

			string sFF1, sFF2, sFE1, sFE2;
			sFF1 = "-";
			sFF2 = "-";
			sFE1 = "-";
			sFE2 = "-";

			// For each enabled wheel the flag is replaced by whether this channel has a value,
			// while disabled wheels keep the "-" placeholder.
			if (FF1)
			{
				sFF1 = GetVariantValue("//ScannerSettingRecord[@Identifier='sWFC" + channelNum.ToString() + "FFWEmission1']", out FF1);
			}
			if (FF2)
			{
				sFF2 = GetVariantValue("//ScannerSettingRecord[@Identifier='sWFC" + channelNum.ToString() + "FFWEmission2']", out FF2);
			}

			if (FE1)
			{
				sFE1 = GetVariantValue("//ScannerSettingRecord[@Identifier='sWFC" + channelNum.ToString() + "FFWExcitation1']", out FE1);
			}
			if (FE2)
			{
				sFE2 = GetVariantValue("//ScannerSettingRecord[@Identifier='sWFC" + channelNum.ToString() + "FFWExcitation2']", out FE2);
			}

			// For example, with only emission wheel 1 enabled and no sWFC2FFWEmission1 record,
			// channel 2 yields null and the second pass stops there.
			anyWithFF = (FF1 || FF2 || FE1 || FE2);
			if (!anyWithFF) return null;

			XmlElement cNode = null;
			cNode = m_propertyDoc.CreateElement("ChannelDescription3");
			cNode.SetAttribute("Name", "Channel " + channelNum.ToString());
			cNode.SetAttribute("FFWEmission1", sFF1);
			cNode.SetAttribute("FFWEmission2", sFF2);
			cNode.SetAttribute("FFWExcitation1", sFE1);
			cNode.SetAttribute("FFWExcitation2", sFE2);

			return cNode;
		}

		/// <summary>
		/// Builds the ChannelDescription2 record for one wide-field channel from exposure, gain, EM
		/// gain and focus-correction records; null when none of the per-channel records exists.
		/// </summary>
		private XmlNode CreateChannelInfoNode(int channelNum)
		{
			string exTime = string.Empty;
			string useAllExTime = string.Empty;
			string gain = string.Empty;
			string emGain = string.Empty;
			string relFocCorZPosition = string.Empty;
			string lutName = string.Empty;
			bool valTest = false;
			XmlNode valNode = null;

			bool useSameExTime = false;
			// A non-zero shared-exposure flag makes every channel display the common exposure time
			// instead of its own.
			string query = "//ScannerSettingRecord[@Identifier='bWFUseSameExposureTime']";
			XmlNode exNode = m_propertyDoc.SelectSingleNode(query);
			if (null != exNode)
			{
				useAllExTime = exNode.Attributes["Variant"].InnerText;
				// A non-numeric flag is treated as not using the shared time.
				try
				{
					int useAllExposureTime = int.Parse(useAllExTime, Culture);
					useSameExTime = (0 != useAllExposureTime);
				}
				catch
				{
					useSameExTime = false;
				}
			}

			query = "//ScannerSettingRecord[@Identifier='fWFC" + channelNum.ToString() + "ExposureTime']";
			exNode = m_propertyDoc.SelectSingleNode(query);
			if (null != exNode)
			{
				exTime = exNode.Attributes["Variant"].InnerText;
				valTest = true;
			}

			// The shared time overrides the value read above but does not set valTest, so a
			// channel still needs one of its own records to produce a node.
			if (useSameExTime)
			{
				query = "//ScannerSettingRecord[@Identifier='fWFSameExposureTime']";
				exNode = m_propertyDoc.SelectSingleNode(query);
				if (null != exNode)
				{
					exTime = exNode.Attributes["Variant"].InnerText;
				}
			}

			// This repeats the per-channel lookup, but only applies the channel's own value when
			// the shared exposure is not in use.
			query = "//ScannerSettingRecord[@Identifier='fWFC" + channelNum.ToString() + "ExposureTime']";
			exNode = m_propertyDoc.SelectSingleNode(query);
			if (null != exNode && !useSameExTime)
			{
				exTime = exNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			query = "//ScannerSettingRecord[@Identifier='fWFC" + channelNum.ToString() + "Gain']";
			exNode = m_propertyDoc.SelectSingleNode(query);
			if (null != exNode)
			{
				gain = exNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			query = "//ScannerSettingRecord[@Identifier='nWFC" + channelNum.ToString() + "EMGain']";
			exNode = m_propertyDoc.SelectSingleNode(query);
			if (null != exNode)
			{
				emGain = exNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			query = "//ScannerSettingRecord[@Identifier='dblWFC" + channelNum.ToString() + "RelFocCorZPosition']";
			exNode = m_propertyDoc.SelectSingleNode(query);
			if (null != exNode)
			{
				relFocCorZPosition = exNode.Attributes["Variant"].InnerText;
				valTest = true;
			}
			//getting lut name for channel
			query = "//ChannelDescription";
			// The LUT name comes from the ChannelDescription node at the same position as the
			// channel number; channels past the end of that list get an empty name.
			XmlNodeList lutName_s = m_propertyDoc.SelectNodes(query);
			if (lutName_s != null && lutName_s.Count > 0 && lutName_s.Count > channelNum)
			{
				lutName = lutName_s[channelNum].Attributes["LUTName"].InnerText;
			}

			// At this point at least one per-channel record was found.
			if (true == valTest)
			{
				valNode = m_propertyDoc.CreateElement("ChannelDescription2");

				// Name
				XmlAttribute valAttribute = m_propertyDoc.CreateAttribute("Name");
				valAttribute.InnerText = "Channel " + channelNum;
				valNode.Attributes.Append(valAttribute);

				//lut name
				valAttribute = m_propertyDoc.CreateAttribute("LutName");
				valAttribute.InnerText = lutName;
				valNode.Attributes.Append(valAttribute);

				// Exposure (ms or µs)
				valAttribute = m_propertyDoc.CreateAttribute("Exposure");
				try
				{
					// The stored time is in seconds and is turned into milliseconds here; for
					// example "0.05" gives 50 and is shown as "50 ms".
					double exposureTime = System.Convert.ToDouble(exTime, m_formatter) * 1000.0; // ms
					// Times of 3 ms or less are shown in microseconds instead: "0.002" gives 2 ms,
					// which becomes "2000 µs". The "0" pattern rounds to a whole number.
					if (exposureTime > 3.0)
					{
						valAttribute.InnerText = exposureTime.ToString("0 ms", m_formatter);
					}
					else
					{
						exposureTime = exposureTime * 1000.0;  // us
						valAttribute.InnerText = exposureTime.ToString("0 µs", m_formatter);
					}
				}
				catch (Exception except)
				{
					// An exposure that cannot be parsed, including the empty text left by a
					// missing record, is shown as unknown and also triggers a trace entry, a
					// console line and a message box about regional settings.
					valAttribute.InnerText = "unknown";
					SoftwarePatterns.DebugSystem.Trace(except.ToString());
					Console.WriteLine("Exception :" + except.Message);
					RALVONOMessageBox.Show(" Setup the Regional and Language Options to 'en' or 'en-US'.\n\r Details: the input string was not in a correct format. ");
				}
				valNode.Attributes.Append(valAttribute);

				// Gain
				valAttribute = m_propertyDoc.CreateAttribute("Gain");
				try
				{
					// Gain is shown with one decimal; text that does not parse is replaced by a
					// placeholder.
					double g = System.Convert.ToDouble(gain, m_formatter);
					valAttribute.InnerText = g.ToString("0.0", m_formatter);
				}
				catch
				{
					valAttribute.InnerText = "unkown";
				}
				valNode.Attributes.Append(valAttribute);

				// EM-Gain
				if (emGain.Length != 0)
				{
					valAttribute = m_propertyDoc.CreateAttribute("EMGain");
					valAttribute.InnerText = emGain;
				}
				valNode.Attributes.Append(valAttribute);

				// RFCZPos
				if (relFocCorZPosition.Length != 0)
				{
					valAttribute = m_propertyDoc.CreateAttribute("RFCZPos");
					try
					{
						double rfc = System.Convert.ToDouble(relFocCorZPosition, m_formatter);
						// The focus-correction position is treated as metres and turned into an SI
						// string with a suitable prefix and two decimals, for example "1.50 µm"
						// style output followed by its unit.
						CommonDataStructures.SISystem.LMSQuantity quantity = new CommonDataStructures.SISystem.LMSQuantity();
						quantity.BaseUnit = "m";
						quantity.Value = rfc;
						quantity.ForceNiceTableOutput = true;
						quantity.CreateFullSIString(CommonDataStructures.SISystem.EnumSIPotentials.eNone, 2);
						valAttribute.InnerText = quantity.ValueString + " " + quantity.Unit;
					}
					catch
					{
						valAttribute.InnerText = "unknown";
					}
				}
				valNode.Attributes.Append(valAttribute);

			}
			return valNode;
		}



		/// <summary>
		/// Changes the values of each child XML node in the selected XML document to a factor of the dimension description node.
		/// Adds decimal separators and units. Combines attribute origin and length values to a "from - to" string.
		/// </summary>
		/// <param name="xquery">
		/// The node selector expression the elements have to corressponds.
		/// </param>
		/// <param name="multiplier">
		/// A factor that should multiplied with the given values. May be used to convert units etc.
		/// </param>
		/// <param name="format">
		/// The string that describes the number format of the voxel size units.
		/// </param>
		/// <param name="BaseUnit">
		/// String with the base physical unit of the Z Step (meters, seconds)
		/// </param>
		/// <param name="descrip">
		/// String of the Z Step description
		/// </param>
		/// <param name="logicalUnit">
		/// String with the description of the images dimensions (pixel, planes, repeats)
		/// </param>
		private void ChangeDimensionDescriptionNode(string xquery, double multiplier, string format, string BaseUnit, string descrip, string voxelQuery, string logicalUnit)
		{
			// Does nothing when the dimension is absent. Any exception inside, such as a missing
			// Origin or NumberOfElements attribute, abandons the remaining steps for this
			// dimension without affecting others.
			XmlElement Element = m_propertyDoc.SelectSingleNode(xquery) as XmlElement;

			// gather all necessary values

			double lengthValue = 0.0;
			double nrOfElements = 1.0;
			double exponent = 1.0;

			if (Element != null)
			{
				try
				{
					// DimID's numeric value is replaced by the display label, so later code can no
					// longer select this element by its number.
					Element.SetAttribute("DimID", descrip);

					// The Length and Origin conversion runs only when Length is present; otherwise
					// exponent stays 1 and lengthValue 0.
					string value = Element.GetAttribute("Length");
					double origin = 0.0;
					if (value.Length != 0)
					{
						lengthValue = System.Convert.ToDouble(value, this.m_formatter);

						CommonDataStructures.SISystem.LMSQuantity length = new CommonDataStructures.SISystem.LMSQuantity();
						length.BaseUnit = BaseUnit;
						length.Value = lengthValue;
						length.CreateFullSIString(CommonDataStructures.SISystem.EnumSIPotentials.eNone, 2);

						// Length is rewritten as an SI string whose prefix LMSQuantity chooses,
						// and the resulting unit is stored alongside.
						Element.SetAttribute("Length", length.ValueString);
						Element.SetAttribute("Unit", length.Unit);
						// the exponent of the scale has to be considered in the r/o conversion method
						// so only the scale part is used here
						exponent = Math.Pow(10.0, length.MagExponent);


						// Origin is converted with the prefix already chosen for the length, so
						// both values share the unit written just above.
						value = Element.Attributes["Origin"].InnerText;
						origin = 0.0;
						origin = System.Convert.ToDouble(value, this.m_formatter);
						length.BaseUnit = BaseUnit;
						length.Value = origin;
						length.CreateFullSIString((CommonDataStructures.SISystem.EnumSIPotentials)length.MagExponent, 2);
						Element.SetAttribute("Origin", length.ValueString);
					}
					// A value that cannot be parsed falls back to 1 element, which keeps the
					// division below from using 0.
					value = Element.Attributes["NumberOfElements"].InnerText;
					if (value.Length != 0)
					{
						try
						{
							nrOfElements = System.Convert.ToDouble(value, this.m_formatter);
						}
						catch
						{
							nrOfElements = 1.0;
						}
					}
					// LogicalUnit is appended even when empty, as for the wavelength and rotation
					// dimensions.
					XmlAttribute attItem = m_propertyDoc.CreateAttribute("LogicalUnit");
					attItem.InnerText = logicalUnit;
					Element.Attributes.Append(attItem);

					// voxel size query is empty for the boxcar-dimension...
					if (voxelQuery.Length != 0)
					{
						// T takes its step from the delay-time records; every other dimension with
						// a voxel query takes it from that voxel record.
						if (descrip != "T")
						{
							XmlNode voxNode = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='" + voxelQuery + "']");
							if (voxNode != null)
							{
								// The record's unit gives the factor to metres, and multiplying by
								// the length's prefix power then inverting expresses the voxel
								// size in the same prefixed unit as Length. For example, with a
								// nanometre record, a micrometre length (power 10^-6) gives 1e9 ×
								// 1e-6 = 1000, so 250 nm becomes "0.25". An unrecognised unit
								// keeps the factor at 1 before the prefix is applied.
								double scale = 1.0;
								string myUnit = voxNode.Attributes["Unit"].InnerText;
								if (myUnit.CompareTo("nm") == 0)
								{
									scale = 1000000000.0;
								}
								else if (myUnit.CompareTo("µm") == 0)
								{
									scale = 1000000.0;
								}
								else if (myUnit.CompareTo("mm") == 0)
								{
									scale = 1000.0;
								}
								else if (myUnit.CompareTo("m") == 0)
								{
									scale = 1.0;
								}
								scale *= exponent;
								scale = 1.0 / scale;
								value = voxNode.Attributes["Variant"].InnerText;
								double voxelsize_value = System.Convert.ToDouble(value, this.m_formatter) * scale;
								value = voxelsize_value.ToString("0.00", this.m_formatter);
							}
							else
							{
								// Without a voxel record the step is the raw Length value, still
								// in base units, divided by the number of elements.
								value = (lengthValue / nrOfElements).ToString("0.00", this.m_formatter);
							}
						}
						else
						{
							// Each missing delay part counts as 0.
							XmlNode hr = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='nDelayTime_h']");
							XmlNode min = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='nDelayTime_min']");
							XmlNode sec = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='nDelayTime_s']");
							XmlNode msec = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='nDelayTime_ms']");
							int nHr = 0;
							int nMin = 0;
							int nSec = 0;
							int nMsec = 0;
							if (hr != null) nHr = Convert.ToInt32(hr.Attributes["Variant"].InnerText, this.m_formatter);
							if (min != null) nMin = Convert.ToInt32(min.Attributes["Variant"].InnerText, this.m_formatter);
							if (sec != null) nSec = Convert.ToInt32(sec.Attributes["Variant"].InnerText, this.m_formatter);
							if (msec != null) nMsec = Convert.ToInt32(msec.Attributes["Variant"].InnerText, this.m_formatter);
							// The parts are combined as days 0 plus hours, minutes, seconds and
							// milliseconds; for example 1 h, 2 min, 3 s and 500 ms print as
							// "01:02:03.500".
							TimeSpan ts = new TimeSpan(0, nHr, nMin, nSec, nMsec);
							value = String.Format("{0}:{1}:{2}.{3}", ts.Hours.ToString("00"), ts.Minutes.ToString("00"), ts.Seconds.ToString("00"), ts.Milliseconds);
						}
						attItem = m_propertyDoc.CreateAttribute("Voxel");
						attItem.InnerText = value;
						Element.Attributes.Append(attItem);
					}

				}
				catch
				{
				}
			}
		}


		/// <summary>
		/// Adds an emission bandwidth record for each of PMT 1 to 5 whose state record is Active;
		/// each PMT has its own try block, so a failure affects only that PMT.
		/// </summary>
		private void CreateSpMirrorEntries()
		{
			for (int i = 1; i < 6; i++)
			{
				try
				{
					String sQuery = String.Format("//FilterSettingRecord[@ObjectName='PMT {0}' and @Attribute='State' and @Variant='Active']", i.ToString());

					XmlNode SPNode = m_propertyDoc.SelectSingleNode(sQuery);
					if (SPNode != null)
					{
						// Two naming schemes for the mirror records are supported; the shorter
						// name is tried first and the channel name is the fallback, for each bound
						// separately.
						string spMirrorQueryOld = "//FilterSettingRecord[@ObjectName='SP Mirror " + i + "'" + " and @Attribute='Wavelength'";
						string spMirrorQuery = "//FilterSettingRecord[@ObjectName='SP Mirror Channel " + i + "'" + " and @Attribute='Wavelength'";
						double start = 0;
						double end = 0;
						double value = 0;

						// start wave length

						SPNode = m_propertyDoc.SelectSingleNode(spMirrorQueryOld + " and @Data='0']");
						// Data 0 holds the start wavelength and Data 1 the end; a bound that
						// exists under neither name stays 0.
						if (SPNode == null)
						{
							SPNode = m_propertyDoc.SelectSingleNode(spMirrorQuery + " and @Data='0']");
						}

						if (SPNode != null)
						{
							String sValue = SPNode.Attributes["Variant"].InnerText;
							value = System.Convert.ToDouble(sValue, this.m_formatter);
							start = value;
						}

						//end wave length

						SPNode = m_propertyDoc.SelectSingleNode(spMirrorQueryOld + " and @Data='1']");
						if (SPNode == null)
						{
							SPNode = m_propertyDoc.SelectSingleNode(spMirrorQuery + " and @Data='1']");
						}

						if (SPNode != null)
						{
							String sValue = SPNode.Attributes["Variant"].InnerText;
							value = System.Convert.ToDouble(sValue, this.m_formatter);
							end = value;
						}

						// For example a start of 500.4 and an end of 550 give "500nm - 550nm".
						string variant = String.Format("{0}nm - {1}nm", start.ToString("0", m_formatter), end.ToString("0", m_formatter));
						string description = String.Format("Emission bandwidth PMT {0}: begin - end", i);
						string objectname = String.Format("PMT {0}", i);

						// The new record goes into the first FilterSetting element; if there is
						// none, the insert throws and this PMT's entry is skipped.
						CreateFilterSettingsNode(objectname, "CSpectrophotometerUnit", "Bandwidth", description, "0", variant, "8");
					}
				}
				catch
				{
				}
			}
		}


		/// <summary>
		/// Combines the left and right bounds of the lambda scan's begin and end bands into two
		/// readable scanner records; the two halves are independent, so a failure in one still lets
		/// the other be written.
		/// </summary>
		private void CreateLambdaEntry()
		{
			try
			{
				// A begin band is created only if its left bound exists; a missing right bound
				// leaves the end at 0, giving for example "480.0nm - 0.0nm".
				XmlNode node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='dblLambdaBeginLeft_0']");
				if (node != null)
				{
					String sValue = node.Attributes["Variant"].InnerText;
					double value = 0;
					double begin = 0;
					double end = 0;
					value = System.Convert.ToDouble(sValue, this.m_formatter);
					begin = value;
					node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='dblLambdaBeginRight_0']");
					if (node != null)
					{
						sValue = node.Attributes["Variant"].InnerText;
						value = System.Convert.ToDouble(sValue, this.m_formatter);
						end = value;
					}
					// The values were already formatted to two decimals during the confocal fix-up
					// and are printed again here with one decimal.
					String variant = string.Format("{0}nm - {1}nm", begin.ToString("0.0", m_formatter), end.ToString("0.0", m_formatter));
					CreateScannerSettingsNode("LambdaBeginBW", "", "Lambda Scan Begin bandwidth", "0", variant, "8");
				}
			}
			catch
			{
			}
			try
			{
				XmlNode node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='dblLambdaEndLeft_0']");
				if (node != null)
				{
					String sValue = node.Attributes["Variant"].InnerText;
					double value = 0;
					double begin = 0;
					double end = 0;
					value = System.Convert.ToDouble(sValue, this.m_formatter);
					begin = value;
					node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='dblLambdaEndRight_0']");
					if (node != null)
					{
						sValue = node.Attributes["Variant"].InnerText;
						value = System.Convert.ToDouble(sValue, this.m_formatter);
						end = value;
					}
					String variant = string.Format("{0}nm - {1}nm", begin.ToString("0.0", m_formatter), end.ToString("0.0", m_formatter));
					CreateScannerSettingsNode("LambdaEndBW", "", "Lambda Scan End bandwidth", "0", variant, "8");
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Concatenates the hour, minute, second and millisecond delay parts that exist into one
		/// text such as "0hr 1min 30s 0ms"; each part has its own try block, so a bad part is
		/// simply left out.
		/// </summary>
		private void CreateDelayEntry()
		{

			string variant = "";
			try
			{
				XmlNode node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='nDelayTime_h']");
				if (node != null)
				{
					String sValue = node.Attributes["Variant"].InnerText;
					double value = 0;
					value = System.Convert.ToDouble(sValue, this.m_formatter);
					variant += String.Format("{0}hr ", value.ToString("0", m_formatter));
				}
			}
			catch
			{
			}

			try
			{
				XmlNode node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='nDelayTime_min']");
				if (node != null)
				{
					String sValue = node.Attributes["Variant"].InnerText;
					double value = 0;
					value = System.Convert.ToDouble(sValue, this.m_formatter);
					variant += String.Format("{0}min ", value.ToString("0", m_formatter));
				}
			}
			catch
			{
			}

			try
			{
				XmlNode node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='nDelayTime_s']");
				if (node != null)
				{
					String sValue = node.Attributes["Variant"].InnerText;
					double value = 0;
					value = System.Convert.ToDouble(sValue, this.m_formatter);
					variant += String.Format("{0}s ", value.ToString("0", m_formatter));
				}
			}
			catch
			{
			}

			try
			{
				XmlNode node = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='nDelayTime_ms']");
				if (node != null)
				{
					String sValue = node.Attributes["Variant"].InnerText;
					double value = 0;
					value = System.Convert.ToDouble(sValue, this.m_formatter);
					variant += String.Format("{0}ms", value.ToString("0", m_formatter));
				}
			}
			catch
			{
			}
			// The record is created even when no part was found, in which case its Variant is
			// empty text.
			CreateScannerSettingsNode("nDelayTime", "", "Delay Time", "0", variant, "8");
		}


		/// <summary>
		/// Creates a FilterSettingRecord with the given attributes inside the first FilterSetting
		/// element. If no FilterSetting exists, node is null and the insert throws to the caller.
		/// </summary>
		private void CreateFilterSettingsNode(string objectName, string className, string attribute, string description, string data, string variant, string variantType)
		{
			XmlElement ItemNode = m_propertyDoc.CreateElement("FilterSettingRecord");
			XmlNode node = m_propertyDoc.SelectSingleNode("//FilterSetting");
			// Inserting before the last child keeps whatever node is last in the section, in that
			// position.
			node.InsertBefore(ItemNode, node.LastChild);

			// create slider item

			XmlAttribute attItem = m_propertyDoc.CreateAttribute("ObjectName");
			attItem.InnerText = objectName;
			ItemNode.Attributes.Append(attItem);

			attItem = m_propertyDoc.CreateAttribute("ClassName");
			attItem.InnerText = className;
			ItemNode.Attributes.Append(attItem);

			attItem = m_propertyDoc.CreateAttribute("Attribute");
			attItem.InnerText = attribute;
			ItemNode.Attributes.Append(attItem);

			attItem = m_propertyDoc.CreateAttribute("Description");
			attItem.InnerText = description;
			ItemNode.Attributes.Append(attItem);

			attItem = m_propertyDoc.CreateAttribute("Data");
			attItem.InnerText = data;
			ItemNode.Attributes.Append(attItem);

			attItem = m_propertyDoc.CreateAttribute("Variant");
			attItem.InnerText = variant;
			ItemNode.Attributes.Append(attItem);

			attItem = m_propertyDoc.CreateAttribute("VariantType");
			attItem.InnerText = variantType;
			ItemNode.Attributes.Append(attItem);
		}


		/// <summary>
		/// Adds a voxel volume record directly after the Z voxel size, but only when both the
		/// ScannerSetting section and the Z voxel record exist.
		/// </summary>
		private void CreateVoxelVolume()
		{
			XmlElement scannerSettingRecordNode = m_propertyDoc.CreateElement("ScannerSettingRecord");
			XmlNode scannerSettingNode = m_propertyDoc.SelectSingleNode("//ScannerSetting");
			XmlNode voxNode = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='dblVoxelZ']");
			if (scannerSettingNode != null && voxNode != null)
			{
				scannerSettingNode.InsertAfter(scannerSettingRecordNode, voxNode);

				XmlAttribute attItem = m_propertyDoc.CreateAttribute("Identifier");
				attItem.InnerText = "dblVoxelVolume";
				scannerSettingRecordNode.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("Unit");
				// The unit is the Z voxel unit, "nm" after the confocal conversion, with a cube
				// sign appended.
				attItem.InnerText = voxNode.Attributes["Unit"].Value + "³";
				scannerSettingRecordNode.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("Description");
				attItem.InnerText = "Voxel-Volume";
				scannerSettingRecordNode.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("Data");
				attItem.InnerText = "0";
				scannerSettingRecordNode.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("Variant");
				double dVoxelX, dVoxelY, dVoxelZ;
				XmlNode voxNodeX = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='dblVoxelX']");
				// The X and Y voxel records are assumed present; if either is missing, the
				// exception propagates out of this method, since nothing here catches it. The
				// values are parsed in en-US format, which matches the '.' separator used when
				// they were written.
				dVoxelX = double.Parse(voxNodeX.Attributes["Variant"].Value, Culture);
				voxNodeX = m_propertyDoc.SelectSingleNode("//ScannerSettingRecord[@Identifier='dblVoxelY']");
				dVoxelY = double.Parse(voxNodeX.Attributes["Variant"].Value, Culture);
				dVoxelZ = double.Parse(voxNode.Attributes["Variant"].Value, Culture);
				// The volume is the product of the already converted sizes, for example 200 × 200
				// × 500 gives 20000000.
				attItem.InnerText = (dVoxelX * dVoxelY * dVoxelZ).ToString();
				scannerSettingRecordNode.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("VariantType");
				attItem.InnerText = voxNode.Attributes["VariantType"].Value;
				scannerSettingRecordNode.Attributes.Append(attItem);
			}
		}

		/// <summary>
		/// Adds a scanner record with the given attributes to the first ScannerSetting element;
		/// without that element nothing is added.
		/// </summary>
		private void CreateScannerSettingsNode(string identifier, string unit, string description, string data, string variant, string variantType)
		{
			XmlElement settingRecord = m_propertyDoc.CreateElement("ScannerSettingRecord");
			XmlNode scannerSettingNode = m_propertyDoc.SelectSingleNode("//ScannerSetting");
			if (scannerSettingNode != null)
			{
				// Placed before the section's last child, as in CreateFilterSettingsNode.
				scannerSettingNode.InsertBefore(settingRecord, scannerSettingNode.LastChild);

				XmlAttribute attItem = m_propertyDoc.CreateAttribute("Identifier");
				attItem.InnerText = identifier;
				settingRecord.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("Unit");
				attItem.InnerText = unit;
				settingRecord.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("Description");
				attItem.InnerText = description;
				settingRecord.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("Data");
				attItem.InnerText = data;
				settingRecord.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("Variant");
				attItem.InnerText = variant;
				settingRecord.Attributes.Append(attItem);
				attItem = m_propertyDoc.CreateAttribute("VariantType");
				attItem.InnerText = variantType;
				settingRecord.Attributes.Append(attItem);
			}
		}

		/// <summary>
		/// Formats the values of each selected XML node in the XML document.
		/// Adds decimal separators and units.
		/// </summary>
		/// <param name="xquery">
		/// The node selector expression the elements have to corressponds.
		/// </param>
		/// <param name="multiplier">
		/// A factor that should multiplied with the given values. May be used to convert units etc.
		/// </param>
		/// <param name="format">
		/// The string that describes the number format of the actuator units.
		/// </param>
		/// <param name="unit">
		/// The string that describes the unit the source values are stored. 
		/// Is used to add the correct extension to the converted values.
		/// If the unit is an empty string, no unit is added at the end.
		/// </param>
		private void ChangeNodes(string xquery, double multiplier, string format, string unit)
		{
			// Applies only the number format and optional unit to every matching record; the
			// multiplier is not applied here.
			XmlNodeList nodeList = m_propertyDoc.SelectNodes(xquery);
			double val = 0.0;
			foreach (XmlNode node in nodeList)
			{
				try
				{
					string value = node.Attributes["Variant"].InnerText;
					// Any number style is accepted when parsing; values that do not parse are left
					// untouched and get no unit.
					if(double.TryParse(value, NumberStyles.Any, m_formatter, out val))
					{
						node.Attributes["Variant"].InnerText = val.ToString(format, this.m_formatter);
						if (unit.Length != 0)
						{
							XmlElement element = node as XmlElement;
							if (element != null)
							{
								element.SetAttribute("Unit", unit);
							}
						}
					}
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// Formats the values in the AOTF nodes and shortens their object names at the separator.
		/// Adds decimal separators.
		/// </summary>
		private void ChangeAOTFNodes()
		{
			XmlNodeList nodeList;
			double val = 0.0;

			// Only AOTF records whose description starts with AOTF, AOM or MP in any letter case
			// are changed. A record without a Description attribute throws before the try block,
			// so the exception reaches the caller.
			nodeList = m_propertyDoc.SelectNodes("//FilterSettingRecord[@ClassName='CAotf']");
			foreach (XmlNode node in nodeList)
			{
				string description = node.Attributes["Description"].InnerText; 
				string upperDescription = description.ToUpper();
				if(upperDescription.StartsWith("AOTF", StringComparison.Ordinal) || 
					upperDescription.StartsWith("AOM", StringComparison.Ordinal) || 
					upperDescription.StartsWith("MP", StringComparison.Ordinal))
				{
					try
					{				
						string objName = node.Attributes["ObjectName"].InnerText;
						// A dash at position 0 is ignored; otherwise the dash and the character
						// after it are removed, so "A- B" becomes "AB". A dash in last position
						// makes Remove throw, and the catch skips the record.
						int index = objName.IndexOf("-");					
						if (index > 0)
						{
							objName = objName.Remove(index,2);
							node.Attributes["ObjectName"].InnerText = objName;
						}

						string value = node.Attributes["Variant"].InnerText;

						// The numeric value is reformatted to two decimals; non-numeric text makes
						// the conversion throw, but the name change above has already been stored.
						val = System.Convert.ToDouble(value, this.m_formatter);
						node.Attributes["Variant"].InnerText = val.ToString("0.00", this.m_formatter);
					}
					catch
					{
					}
				}
			}
		}



		/// <summary>
		/// Changes the value of the XML node in the selected XML document to a multiple of itself.
		/// Adds decimal separators and units.
		/// </summary>
		/// <param name="xquery">
		/// The node selector expression the element have to corressponds.
		/// </param>
		/// <param name="multiplier">
		/// A factor that should multiplied with the given value. May be used to convert units etc.
		/// </param>
		/// <param name="format">
		/// The string that describes the number format of the ScannerSetting units.
		/// </param>
		/// <param name="unit">
		/// The string that describes the unit the source value is stored. 
		/// Is used to add the correct extension to the converted value.
		/// If the unit is an empty string, no unit is added at the end.
		/// </param>
		private void ChangeSingleNode(string xquery, double multiplier, string format, string unit)
		{
			// Does nothing when no node matches; a missing Variant or unparsable text is caught
			// and leaves the node as it was.
			XmlNode node = m_propertyDoc.SelectSingleNode(xquery);
			if (node != null)
			{
				try
				{
					string value = node.Attributes["Variant"].InnerText;

					double val = 0.0;

					// For example Variant "0.000123" with multiplier 1000000 and format "0.0"
					// becomes "123.0".
					val = System.Convert.ToDouble(value, this.m_formatter) * multiplier;
					node.Attributes["Variant"].InnerText = val.ToString(format, this.m_formatter);

					// A Unit attribute is guaranteed afterwards, even if empty, because the
					// stylesheet output may expect it; an existing unit is kept when no new unit
					// is given.
					XmlAttribute attItem = node.Attributes["Unit"];
					if (attItem == null)
					{
						attItem = m_propertyDoc.CreateAttribute("Unit");
						node.Attributes.Append(attItem);
					}
					if (unit.Length != 0)
					{
						node.Attributes["Unit"].InnerText = unit;
					}
				}
				catch
				{
				}
			}
		}


		/// <summary>
		/// Converts the value of the XML node in the selected XML document to an SI quantity.
		/// Sets the value and the resulting unit.
		/// </summary>
		/// <param name="xquery">
		/// The node selector expression the element have to corressponds.
		/// </param>
		/// <param name="format">
		/// The string that describes the number format of the ScannerSetting units.
		/// </param>
		/// <param name="BaseUnit">
		/// The base physical unit of the value.
		/// </param>
		private void ChangeSingleNode(string xquery, string format, string BaseUnit)
		{
			// Converts the Variant into an SI string with a prefix chosen by LMSQuantity and two
			// decimals, and overwrites both the value and the unit; failures leave the element
			// unchanged.
			XmlElement Element = m_propertyDoc.SelectSingleNode(xquery) as XmlElement;
			if (Element != null)
			{
				try
				{
					string value = Element.GetAttribute("Variant");

					double val = 0.0;

					val = System.Convert.ToDouble(value, this.m_formatter);
					CommonDataStructures.SISystem.LMSQuantity length = new CommonDataStructures.SISystem.LMSQuantity();
					length.BaseUnit = BaseUnit;
					length.Value = val;
					length.ForceNiceTableOutput = true;
					length.CreateFullSIString(CommonDataStructures.SISystem.EnumSIPotentials.eNone, 2);
					Element.SetAttribute("Variant", length.ValueString);
					Element.SetAttribute("Unit", length.Unit);
				}
				catch
				{
				}
			}
		}


		/// <summary>
		/// Writes the stylesheet and the logo image from the resources of the assembly that holds
		/// ResObj into the temporary directory. Failures are only traced, so DoCommand goes on and
		/// the report may then open without its styling.
		/// </summary>
		private void CopyTemplateFiles()
		{
			try
			{
				System.Reflection.Assembly myAssembly;
				myAssembly = System.Reflection.Assembly.GetAssembly(ResObj.Instance.GetType());

				// This must choose the same stylesheet that the header instruction refers to, so
				// it repeats the test GetImageDescription used on the same document.
				if (this.WideFieldImage)
				{
					// The target name must equal the href written by AddWFImageHeader, because the
					// saved XML locates the stylesheet by this bare file name.
					m_templateFilename = Path.Combine(m_tempDirName, "LASAF_WFIP.xsl");
					Stream xslStream = myAssembly.GetManifestResourceStream("ResLibrary.LASAF_WFIP.xsl");

					// read the text resource file and write it
					using (StreamReader xslreader = new StreamReader(xslStream))
					{
						using (StreamWriter xslwriter = new StreamWriter(m_templateFilename, false))
						{
							xslwriter.Write(xslreader.ReadToEnd());
							xslwriter.Close();
						}
						xslreader.Close();
					}
				}
				else
				{
					// Must match the href written by AddConfocalImageHeader.
					m_templateFilename = Path.Combine(m_tempDirName, "LASAF_CIP.xsl");
					Stream xslStream = myAssembly.GetManifestResourceStream("ResLibrary.LASAF_CIP.xsl");

					// read the text resource file and write it
					using (StreamReader xslreader = new StreamReader(xslStream))
					{
						using (StreamWriter xslwriter = new StreamWriter(m_templateFilename, false))
						{
							xslwriter.Write(xslreader.ReadToEnd());
							xslwriter.Close();
						}
						xslreader.Close();
					}
				}

				//copy the logo resource file
				m_logoFilename = Path.Combine(m_tempDirName, "AlrinorLogo.jpg");
				// The logo is copied byte for byte; its length is read from the resource stream
				// and cast to int for ReadBytes.
				Stream logoStream = myAssembly.GetManifestResourceStream("ResLibrary.AlrinorLogo.jpg");

				using (BinaryReader br = new BinaryReader(logoStream))
				{
					using (BinaryWriter bw = new BinaryWriter(File.Open(m_logoFilename, FileMode.Create)))
					{
						bw.Write(br.ReadBytes((int)logoStream.Length));
						bw.Close();
					}
					br.Close();
				}
			}
			catch (Exception ex)
			{
				// An exception here, such as a missing resource stream, is only written to the
				// debug trace.
				DebugTracer trace = new DebugTracer();
				trace.Write(ex);
				trace.Trace();
			}
		}

		/// <summary>
		/// Implement the command using the Do pattern.
		/// </summary>
		protected override bool DoCommand()
		{
			try
			{
				// The wait cursor is reset in the finally block, whatever path the command takes.
				MainFrame.Instance.Cursor = Cursors.WaitCursor;

				// get image and its desription

				m_image = DataManager.Instance.Factory.GetElement(ID) as DMImage;
				if (m_image != null)
				{
					// An empty PathName selects the system temporary directory.
					if (PathName.Length == 0)
					{
						m_tempDirName = System.IO.Path.GetTempPath();
					}
					else
					{
						m_tempDirName = PathName;
					}

					// The XML file is named after the image, so a second run for the same image
					// overwrites the earlier file.
					m_tempFilename = System.IO.Path.Combine(m_tempDirName, m_image.Name + ".xml");
					// Builds and fixes up the whole document; it must finish before the save so
					// that the file holds the final report.
					GetImageDescription();
					// The file is saved before the templates are copied; the stylesheet is only
					// needed once the file is viewed.
					m_propertyDoc.Save(m_tempFilename);

					//copy .xsl template and logo to tempdir
					CopyTemplateFiles();

					if (ShowDialog == true)
					{
						// show the window
						FormImageProperties form = new FormImageProperties();
						form.Owner = MainFrame.Instance;
						// The form receives the three paths and the image name so it can show and
						// save the report.
						form.DisplayedXmlFilename = m_tempFilename;
						form.DisplayedXslName = m_templateFilename;
						form.DisplayedLogoName = m_logoFilename;
						form.SaveAsFilename = m_image.Name;
						form.DCImageID = (UInt32)ID;

						form.Shadow = false;

						// Navigate2 takes its arguments by reference as objects, hence the boxed
						// locals; the XML path is opened and the browser applies the referenced
						// stylesheet.
						object open = m_tempFilename;
						object anEmptyString = "";
						object one = 0;
						form.m_infoBrowser.Navigate2(ref open, ref one, ref one, ref anEmptyString, ref anEmptyString);
						form.ID = ID;
						form.Show();
					}
				}
			}
			catch (Exception ex)
			{
				// Any exception escaping the steps above is traced and reported in an error
				// message box built from resource strings.
				DebugTracer trace = new DebugTracer();
				trace.Write(ex);
				trace.Trace();
				RALVONOMessageBox.Show(ResObj.Instance.GetString("ID_ImagePropertiesError"), ResObj.Instance.GetString("ID_Error_Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			finally
			{
				// Runs on every path, restoring the cursor set at the start.
				MainFrame.Instance.Cursor = Cursors.Default;
				if (ShowDialog == true)
				{
					try
					{
						// After a shown dialog the stored path is cleared, so ResultFilename
						// returns empty text; only a run with ShowDialog false keeps it for the
						// caller.
						m_tempFilename = "";
					}
					catch
					{
					}
				}

			}
			// The command reports success in every case, including when the image was not found or
			// an error was shown.
			return true;
		}
	}
}
