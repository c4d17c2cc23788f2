/*
 * Builds a named set of chart settings, each created through the base class's m_Subject under a
 * string key with a default value. The constructor stores the name and then calls
 * InitializeEntries, so every public entry field is assigned before the constructor returns. The
 * entries hold selection lists, calculation and display sort modes, scaling and appearance
 * options, gallery and split toggles, a scroll position, oversampling choices and capability
 * flags. The name is exposed read-only through SubjectName.
 */
namespace Quantification
{
	using System;
	using System.Collections;

	using CommonDataStructures;
	
	using SoftwarePatterns;
	using ChartControl;
	using ImageProcessing;

	/// <summary>
	/// Sealed subclass of SubjectNode whose public ITSubjectEntry fields give typed access to
	/// entries registered in the shared subject.
	/// </summary>
	public sealed class ChartSubjectEntries : SubjectNode
	{
		/// <summary>
		/// The selection lists are untyped ArrayLists, so nothing in this class fixes what their
		/// elements are.
		/// </summary>
		public ITSubjectEntry< ArrayList >							ROISelection;
		public ITSubjectEntry< ArrayList >							ChannelSelection;
		public ITSubjectEntry< ArrayList >							OtherGraphSelection;
		public ITSubjectEntry< ECalculationSort >				CalculationSortType;
		public ITSubjectEntry< ArrayList >							CalculatorSelection;
		public ITSubjectEntry< ParamsImageRatioCalculator >	CalculatorImageRatioParameterSet;
		public ITSubjectEntry< ChartScalingParams >			ChartScaling;
		public ITSubjectEntry< TwoValues >							ChartCommonRangeData;
		public ITSubjectEntry< uint >									ChartMaxRangeSelections;
		public ITSubjectEntry< ArrayList >							ChartRangeSelection;
		public ITSubjectEntry< EQuantifyDisplaySort >			Sorting;
		public ITSubjectEntry< bool >									Sorting_SplitOtherCharts;
		public ITSubjectEntry< bool >									Show_SplitOtherCharts;
		public ITSubjectEntry< bool >									Sorting_ShowImageGallery;
		public ITSubjectEntry< bool >									Show_ShowImageGallery;
		public ITSubjectEntry< double > ScrollPos;

		public ITSubjectEntry< GlobalChartDimensions >			GlobalChartDimensionEntry;
		public ITSubjectEntry< EScalingType >							XScalingTypeEntry;
		public ITSubjectEntry< EScalingType >							YScalingTypeEntry;
		public ITSubjectEntry< EAutoScalingType >							XAutoScalingTypeEntry;
		public ITSubjectEntry< EAutoScalingType >							YAutoScalingTypeEntry;
		public ITSubjectEntry< EGraphAppearance >				DataAppearanceEntry;
		public ITSubjectEntry< bool > AutomaticDataFitEntry;
		public ITSubjectEntry< bool >									NormalizeEntry;
		public ITSubjectEntry< Array >									ListOversampling;
		public ITSubjectEntry< uint >									Oversampling;
		public ITSubjectEntry< bool >									DiscreteValues;
		public ITSubjectEntry< bool >									CanDoRangeMarkerEntry;
		public ITSubjectEntry< bool >									CanDoRangeSelectionEntry;
		public ITSubjectEntry< bool >									CanDoScalingEntry;
		public ITSubjectEntry< bool >									CanDoExportEntry;
		public ITSubjectEntry< bool >									CanDoExportAllChartsEntry;
		public ITSubjectEntry< bool >									CanDoDataPickerEntry;
		public ITSubjectEntry< bool >									CanDoChangeDataAppearanceEntry;
		public ITSubjectEntry< bool >									CanDoNormalizeEntry;

		public ITSubjectEntry< bool >									CanDoExportTODyeDB;

		/// <summary>
		/// Keeps its own copy of the name that is also passed to the base constructor.
		/// </summary>
		string							m_SubjectName;
		// --- main ----------------------
		public ChartSubjectEntries( string Name ) : base( Name )
		{
			m_SubjectName = Name;

			// The entry fields stay null until this call, so it must stay in the constructor.
			InitializeEntries();
		}

		void InitializeEntries()
		{
			// Each of the five list entries starts with its own empty ArrayList: ROI,
			// channel, other-graph, calculator and range selection.
			ArrayList AL = new ArrayList();
			ROISelection				= m_Subject.CreateEntry( "ROISelection",		AL );
			ChannelSelection			= m_Subject.CreateEntry( "ChannelSelection",	new ArrayList() );
			OtherGraphSelection	= m_Subject.CreateEntry( "OtherGraphSelection",	new ArrayList() );
			CalculatorSelection	= m_Subject.CreateEntry( "CalculatorSelection",	new ArrayList() );
			CalculationSortType	= m_Subject.CreateEntry( "CalculationSortType", ECalculationSort.eFree );
			CalculatorImageRatioParameterSet	= m_Subject.CreateEntry(	"CalculatorImageRatioParameterSet",	new ParamsImageRatioCalculator() );
			ChartScaling						= m_Subject.CreateEntry(	"ChartScaling",					new ChartScalingParams() );
			ChartCommonRangeData			= m_Subject.CreateEntry(	"ChartCommonRangeData",		new TwoValues() );
			// The uint cast makes CreateEntry produce an ITSubjectEntry<uint>; a plain int literal
			// would give ITSubjectEntry<int>, which cannot be assigned to this field.
			ChartMaxRangeSelections			= m_Subject.CreateEntry(	"ChartMaxRangeSelections",	(uint) 3);
			ChartRangeSelection				= m_Subject.CreateEntry(	"ChartRangeSelection",		new ArrayList() );
			Sorting						= m_Subject.CreateEntry( "Sorting",						EQuantifyDisplaySort.eChannnels );
			Sorting_SplitOtherCharts	= m_Subject.CreateEntry( "Sorting_SplitOtherCharts",	false );
			Show_SplitOtherCharts	= m_Subject.CreateEntry( "Show_SplitOtherCharts",	false );
			Sorting_ShowImageGallery	= m_Subject.CreateEntry( "Sorting_ShowImageGallery",	false );
			Show_ShowImageGallery	= m_Subject.CreateEntry( "Show_ShowImageGallery",	false );
			// The entry is registered under the key "ScrollPOsition", not the field name, so any
			// lookup by key must use that exact spelling.
			ScrollPos = m_Subject.CreateEntry("ScrollPOsition", 0.0);
			GlobalChartDimensionEntry		= m_Subject.CreateEntry(	"GlobalChartDimension",			new GlobalChartDimensions() );
			XScalingTypeEntry		= m_Subject.CreateEntry(	"XScalingType",		EScalingType.eNormal );
			// The X and Y scaling-type keys follow different patterns ("XScalingType" and
			// "YScalingTypeEntry"); code that looks entries up by key must match each one exactly.
			YScalingTypeEntry		= m_Subject.CreateEntry(	"YScalingTypeEntry",		EScalingType.eNormal );
			XAutoScalingTypeEntry = m_Subject.CreateEntry("XAutoScaling", EAutoScalingType.eAuto_x);
			// The cast gives the literal the enum type, so the entry is typed EAutoScalingType
			// like its field.
			YAutoScalingTypeEntry = m_Subject.CreateEntry("YAutoScaling", (EAutoScalingType) 2);
			DataAppearanceEntry		= m_Subject.CreateEntry(	"DataAppearanceEntry",		EGraphAppearance.eLine );
			AutomaticDataFitEntry = m_Subject.CreateEntry("AutomaticDataFitEntry", false);
			NormalizeEntry = m_Subject.CreateEntry("NormalizeEntry", false);

			// Array.CreateInstance with only a length gives a zero-based array of seven uint
			// slots.
			Array A = Array.CreateInstance( typeof(uint), 7 );

			// Each slot holds 2 to the power of its index: n = 0 gives 1, n = 3 gives 8, n = 6
			// gives 64, so the list is 1, 2, 4, 8, 16, 32, 64, and each double result converts to
			// uint exactly.
			for( int n = A.GetLowerBound( 0 ); n <= A.GetUpperBound( 0 ); n++ )
				A.SetValue( (uint) Math.Pow( 2, n ), n );

			ListOversampling		= m_Subject.CreateEntry(	"ListOversampling",			A );
			// The default of 1 matches the first value in ListOversampling; the uint cast is
			// needed for the same type-inference reason as ChartMaxRangeSelections.
			Oversampling			= m_Subject.CreateEntry(	"Oversampling",				(uint) 1 );
			DiscreteValues			= m_Subject.CreateEntry( "DiscreteValues",				false );
			// Among the capability flags, range marker, export, scaling and normalize start
			// enabled; range selection, export of all charts, appearance change, data picker and
			// export to the dye database start disabled.
			CanDoRangeMarkerEntry	= m_Subject.CreateEntry( "CanDoRangeMarkerEntry",		true  );
			CanDoRangeSelectionEntry= m_Subject.CreateEntry( "CanDoRangeSelectionEntry",	false  );
			CanDoExportEntry		= m_Subject.CreateEntry( "CanDoExportEntry",			true  );
			CanDoExportAllChartsEntry  = m_Subject.CreateEntry("CanDoExportAllChartsEntry", false);
			CanDoScalingEntry		= m_Subject.CreateEntry( "CanDoScalingEntry",			true  );
			CanDoChangeDataAppearanceEntry = m_Subject.CreateEntry("CanDoChangeDataAppearanceEntry", false);
			CanDoDataPickerEntry = m_Subject.CreateEntry("CanDoDataPickerEntry", false);
			CanDoNormalizeEntry = m_Subject.CreateEntry("CanDoNormalizeEntry", true );

			CanDoExportTODyeDB		= m_Subject.CreateEntry( "CanDoExportTODyeDB",			false );
		}

		// --- Properties ----------------------
		public string SubjectName
		{
			// Returns the name given to the constructor; there is no setter, so it cannot change
			// after construction.
			get { return m_SubjectName; }
		}
	}
}
