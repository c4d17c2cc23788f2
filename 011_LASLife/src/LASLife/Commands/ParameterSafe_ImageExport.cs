/*
 * Holds the image export settings as one shared instance and persists them through the
 * ParameterSafe archive under "ImageProcessing"/"Export". OnSerialize works in both directions:
 * each field is passed by ref, so the same call writes the field when storing and overwrites it
 * when loading. Annotation settings go through overloads that reduce enums and colors to Int32
 * values. Reset supplies the defaults. Both loading and the LastSaveDirectory getter fall back to
 * the default save path when the stored folder no longer exists.
 */
using System;
using SoftwarePatterns;
using System.Drawing;
using ImageConversion.Markers;
using CommonDataStructures;
using System.IO;

namespace GUISubject.ParameterSafes
{
	/// <summary>
	/// Summary description for ParameterSafe_ImageExport.
	/// </summary>
	public class ParameterSafe_ImageExport : ParameterSafe
	{
		/// <summary>
		/// Created when the class is first used; the private constructor leaves Instance as the
		/// only way to reach the settings.
		/// </summary>
		private static ParameterSafe_ImageExport m_Instance				= new ParameterSafe_ImageExport();
		private String							 m_LastSaveDirectory;
		public  double							 LastFrameRate;
		public  AnnotationInfo					 TimeStampInfo;
		public  AnnotationInfo					 RelativeTimeStampInfo;
		public  AnnotationInfo					 MicronScaleInfo;
		public  AnnotationInfo					 DimensionDataInfo;
		public	bool							 OverlayChannels;
		public  bool                             UseAVICompression;
		public  bool							 UseStoredAnnotations;
		public  bool							 RAWImage;
		public  bool							 ExportLUT;
		public  bool							 UseDirectories;
		public  bool							 ExportViews;
		public  bool							 ExportROIs;
		public  Int32							 Quality					= 100;
		/// <summary>
		/// Reading this property can change the stored folder: a path that no longer exists is
		/// replaced by the default save path before it is returned.
		/// </summary>
		public  String LastSaveDirectory
				{
					get { if (!Directory.Exists(m_LastSaveDirectory))
							 m_LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
						  return m_LastSaveDirectory; }
					set	{ m_LastSaveDirectory = value; }
				}

		/// <summary>
		/// Only Show, Position and Color are saved; BackColor and FontSize are reset to their
		/// defaults on load.
		/// </summary>
		public struct AnnotationInfo
		{
			public Boolean         Show;
			public Color           BackColor;
			public Color           Color;
			public MarkerEntryDockingLocations Position;
			/// <summary>
			/// Size in points of the annotation's text; 12 when none is given.
			/// </summary>
			public int             FontSize;
			/// <summary>
			/// Reset uses this constructor for all four annotations, so each one starts with a
			/// black background.
			/// </summary>
			public AnnotationInfo(Boolean Show, MarkerEntryDockingLocations Position, System.Drawing.Color Color)
			{
				this.Show		= Show;
				this.Position	= Position;
				this.Color		= Color;
				BackColor = Color.Black;
				FontSize		= DefaultFontSize;
			}
			public AnnotationInfo(Boolean Show, MarkerEntryDockingLocations Position, System.Drawing.Color Color, System.Drawing.Color BColor)
			{
				this.Show		= Show;
				this.Position	= Position;
				this.Color		= Color;
				BackColor		= BColor;
				FontSize		= DefaultFontSize;
				
			}
			public AnnotationInfo(Boolean Show, MarkerEntryDockingLocations Position, System.Drawing.Color Color, System.Drawing.Color BColor, int FontSize)
			{
				this.Show		= Show;
				this.Position	= Position;
				this.Color		= Color;
				BackColor		= BColor;
				this.FontSize	= FontSize;
			}
			/// <summary>
			/// The font size of the export markers when none is chosen.
			/// </summary>
			public const int DefaultFontSize = 12;
		}

		private ParameterSafe_ImageExport() : base(ESystem.eAllSystems, "ImageProcessing", "Export")
		{
		}
		public static ParameterSafe_ImageExport Instance
		{
			get {return m_Instance; }
		}

		/// <summary>
		/// Round-trips the enum through an Int32 copy: the archive writes or fills the copy, and
		/// the result is cast back into Value.
		/// </summary>
		public void SerializeParam(ParameterSafeArchive ar, String Name, ref MarkerEntryDockingLocations Value)
		{
			Int32 Int32Value = (Int32) Value;
			ar.SerializeParam(Name, ref Int32Value);
			Value = (MarkerEntryDockingLocations)Int32Value;
		}
		public void SerializeParam(ParameterSafeArchive ar, String Name, ref Color Value)
		{
			// The color is stored as one packed ARGB integer. Loading rebuilds it with FromArgb,
			// which keeps the channel values but not a known-color name.
			Int32 Int32Value = Value.ToArgb();
			ar.SerializeParam(Name, ref Int32Value);
			Value = Color.FromArgb(Int32Value);
		}
		public void SerializeParam(ParameterSafeArchive ar, String Name, ref AnnotationInfo Value)
		{
			// Keys are built as "Show"+Name but Name+"Position" and Name+"Color", for example
			// "ShowTimeStamp" and "TimeStampPosition"; renaming them would leave settings stored
			// earlier unread.
			ar.SerializeParam("Show" + Name, ref Value.Show);
			SerializeParam(ar, Name + "Position", ref Value.Position);
			SerializeParam(ar, Name + "Color" , ref Value.Color);					
		}

		public override void OnSerialize(ParameterSafeArchive ar)
		{
			// A version other than 1 is only traced, and reading carries on with the same keys.
			if (ar.SerializeAndCheckVersion(1) != 1)
			{
				DebugSystem.Trace("Wrong Version in " + this.GetType().ToString() + "::OnSerialize\r\n");
			}

			ar.SerializeParam ("LastSaveDirectory", ref m_LastSaveDirectory);
			ar.SerializeParam ("LastFrameRate", ref LastFrameRate);
			SerializeParam    (ar, "TimeStamp", ref TimeStampInfo);
			SerializeParam    (ar, "RelativeTimeStamp", ref RelativeTimeStampInfo);
			SerializeParam    (ar, "MicronScale", ref MicronScaleInfo);
			SerializeParam    (ar, "DimensionData", ref DimensionDataInfo);
			ar.SerializeParam ("OverlayChannels", ref OverlayChannels);
			ar.SerializeParam ("UseAVICompression", ref UseAVICompression);
			ar.SerializeParam ("UseStoredAnnotations", ref UseStoredAnnotations);
			ar.SerializeParam ("ExportViews", ref ExportViews);
			ar.SerializeParam ("ExportROIs", ref ExportROIs);
			ar.SerializeParam ("RAWImage", ref RAWImage);
			ar.SerializeParam ("UseDirectories", ref UseDirectories);
			ar.SerializeParam ("Quality", ref Quality );
			ar.SerializeParam ("ExportLUT", ref ExportLUT );
			// After loading, a stored folder that has since been removed is replaced at once by
			// the default save path.
			if (!ar.IsStoring)
			{
				if (!Directory.Exists(m_LastSaveDirectory))
					m_LastSaveDirectory = AppEnvironment.GetDefaultSavePath();
			}
		}

		public override void Reset()
		{
			LastSaveDirectory		= AppEnvironment.GetDefaultSavePath();
			// The frame rate defaults to 3; every annotation starts hidden and white, one in each
			// corner.
			LastFrameRate			= 3;
			TimeStampInfo			= new AnnotationInfo(false, MarkerEntryDockingLocations.TOP_LEFT,  Color.White);
			RelativeTimeStampInfo	= new AnnotationInfo(false, MarkerEntryDockingLocations.BOTTOM_LEFT, Color.White);
			MicronScaleInfo			= new AnnotationInfo(false, MarkerEntryDockingLocations.BOTTOM_RIGHT, Color.White);
			DimensionDataInfo		= new AnnotationInfo(false, MarkerEntryDockingLocations.TOP_RIGHT, Color.White);
			OverlayChannels			= true;
			UseAVICompression		= true;
			UseStoredAnnotations	= true;
			ExportViews				= false;
			ExportROIs				= false;
			RAWImage				= true;
			ExportLUT				= true;
			UseDirectories			= true;
			Quality					= 100;
		}
	}
}
