/*
 * Keeps every ROI set in one process-wide map keyed by set ID and hands out the well-known sets
 * through static properties. Each property reads its cached ID field on the singleton. On first
 * access, while that field is still 0, it creates the set through CreateROISet or
 * CreateChannelROISet, stores the new ID and returns it. Callers then fetch the ROISet object with
 * GetROISet. Sets made by calling the instance Create methods directly go into the same map but
 * are not cached in any field.
 */
using System.Collections;
using System.Windows.Forms;

using TaldeVel;

namespace CommonDataStructures.ROIs
{
	/// <summary>
	/// central ROIStore
	/// </summary>
	public class ROIRepository
	{
		/// <summary>
		/// Cached set IDs, one per well-known set; 0 means the set has not been created yet, and
		/// each field is written only by its own static property.
		/// </summary>
		private ulong m_ROISetID_Quantification = 0;
		private ulong m_ROISetID_Crop = 0;
		private ulong m_ROISetID_Camera = 0;
		private ulong m_ROISetID_Camera_Calibration = 0;
		private ulong m_ROISetID_FRETCalc_DonorBG = 0;
		private ulong m_ROISetID_FRETCalc_DonorSignal = 0;
		private ulong m_ROISetID_FRETCalc_AcceptorBG = 0;
		private ulong m_ROISetID_FRETCalc_AcceptorSignal = 0;
		private ulong m_ROISetID_FRETApp_Background = 0;
		private ulong m_ROISetID_Crosshair = 0;
		private ulong m_ROISetID_ScaleBar = 0;
		private ulong m_ROISetID_LiveDataMode = 0;
		private ulong m_ROISetID_FRET_AB = 0;
		private ulong m_ROISetID_Colocalization = 0;
		private ulong m_ROISetID_Scatterplot = 0;
		private ulong m_ROISetID_Annotation = 0;
		private ulong m_ROISetID_Background = 0;
		private ulong m_ROISetID_RatioBackground = 0;
		private ulong m_ROISetID_ROIScaling = 0;
		private ulong m_ROISetID_RectangleBeadMeas = 0;
		private ulong m_ROISetID_ConfocalROIScan = 0;
		private ulong m_ROISetID_BeamparkROIScan = 0;
		private ulong m_ROISetID_FCSBeamparkROIScan = 0;
		private ulong m_ROISetID_ConfocalZoomIn = 0;
		private ulong m_ROISetID_CellManipulationROI = 0;
		private ulong m_ROISetID_SingleSquareROI = 0;
		private ulong m_ROISetID_ContourPlot = 0;
		private ulong m_ROISetID_NoROI = 0;

		/// <summary>
		/// Maps each set's ID (a boxed ulong) to its ROISet; it is filled only by the Create
		/// methods and nothing here removes entries, so sets stay registered for the repository's
		/// lifetime.
		/// </summary>
		Hashtable m_ROISetMap = new Hashtable();

		/// <summary>
		/// Built once at type initialization; with the constructor private this is the only
		/// instance, so all static properties share one map.
		/// </summary>
		private static readonly ROIRepository m_Instance = new ROIRepository();

		/// <summary>
		/// Created with the calibration ROI type, both flip actions, flip and rotate
		/// transformations and the channel set type, on the first read only.
		/// </summary>
		public static ulong ROISetID_Camera_Calibration
		{
			get
			{
				if(0 == Instance.m_ROISetID_Camera_Calibration) {
					Instance.m_ROISetID_Camera_Calibration = Instance.CreateROISet(EROIType.E_ROITYPE_CALIBRATION,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_FLIP | EROITransformationType.E_ROITRANS_ROTATE,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_Camera_Calibration;
			}
		}

		/// <summary>
		/// Passes the ANY value for all four arguments (ANY_ALL for transformations);
		/// ROISetID_ContourPlot shares these except for its single set type.
		/// </summary>
		public static ulong ROISetID_Quantification 
		{
			get 
			{
				if(0 == Instance.m_ROISetID_Quantification) {
					Instance.m_ROISetID_Quantification = Instance.CreateROISet(EROIType.E_ROITYPE_ANY,
						EROIAction.E_ROIACTION_ANY,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_Quantification;
			}
		}

		/// <summary>
		/// Camera type, both flip actions, flip and rotate transformations and the channel set
		/// type; Crop, Background and RatioBackground pass exactly these arguments too, but each
		/// gets a separate set and ID.
		/// </summary>
		public static ulong ROISetID_Camera
		{
			get
			{
				if(0 == Instance.m_ROISetID_Camera) {
					Instance.m_ROISetID_Camera = Instance.CreateROISet(EROIType.E_ROITYPE_CAMERA,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_FLIP | EROITransformationType.E_ROITRANS_ROTATE,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_Camera;
			}
		}

		/// <summary>
		/// Differs from the camera-style sets in its ROI type (FRET_AB_STRUCT) and in using the ANY
		/// set type instead of the channel one.
		/// </summary>
		public static ulong ROISetIDScaleBar
		{
			get
			{
				if(0 == Instance.m_ROISetID_ScaleBar) {
					Instance.m_ROISetID_ScaleBar = Instance.CreateROISet(EROIType.E_ROITYPE_FRET_AB_STRUCT,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_FLIP | EROITransformationType.E_ROITRANS_ROTATE,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_ScaleBar;
			}
		}
		/// <summary>
		/// A set of its own even though its arguments match ROISetID_Camera, so cropping ROIs and
		/// camera ROIs are held in different ROISet objects.
		/// </summary>
		public static ulong ROISetID_Crop
		{
			get
			{
				if(0 == Instance.m_ROISetID_Crop) {
					Instance.m_ROISetID_Crop = Instance.CreateROISet(EROIType.E_ROITYPE_CAMERA,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_FLIP | EROITransformationType.E_ROITRANS_ROTATE,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_Crop;
			}
		}

		/// <summary>
		/// Created on first read like the others; its arguments match ROISetID_Camera, yet the set
		/// is distinct from that one and from RatioBackground.
		/// </summary>
		public static ulong ROISetID_Background {
			get {
				if (Instance.m_ROISetID_Background == 0) {
					Instance.m_ROISetID_Background = Instance.CreateROISet(
						EROIType.E_ROITYPE_CAMERA,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_FLIP | EROITransformationType.E_ROITRANS_ROTATE,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_Background;
			}
		}

		/// <summary>
		/// Kept apart from ROISetID_Background although it is created with identical arguments; the
		/// two properties return different IDs.
		/// </summary>
		public static ulong ROISetID_RatioBackground {
			get {
				if (Instance.m_ROISetID_RatioBackground == 0) {
					Instance.m_ROISetID_RatioBackground = Instance.CreateROISet(
						EROIType.E_ROITYPE_CAMERA,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_FLIP | EROITransformationType.E_ROITRANS_ROTATE,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_RatioBackground;
			}
		}

		/// <summary>
		/// The one property that goes through CreateChannelROISet, so the map holds a ChannelROISet
		/// under this ID; it also passes ANY_ALL transformations where ROISetID_Camera passes only
		/// flip and rotate.
		/// </summary>
		public static ulong ROISetID_ROIScaling{
			get {
				if (Instance.m_ROISetID_ROIScaling == 0) {
					Instance.m_ROISetID_ROIScaling = Instance.CreateChannelROISet(
						EROIType.E_ROITYPE_CAMERA,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_ROIScaling;
			}
		}
		/// <summary>
		/// Four-channel (ABCD) type with both flips, all transformations and the channel set type;
		/// DonorSignal, AcceptorBG, AcceptorSignal, FRETApp_Background, Colocalization and
		/// Scatterplot use the same arguments, each as its own set.
		/// </summary>
		public static ulong ROISetID_FRETCalc_DonorBG
		{
			get
			{
				if(0 == Instance.m_ROISetID_FRETCalc_DonorBG) {
					Instance.m_ROISetID_FRETCalc_DonorBG = Instance.CreateROISet(EROIType.E_ROITYPE_CHANNEL_ABCD,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_FRETCalc_DonorBG;
			}
		}
		/// <summary>
		/// Separate from ROISetID_FRETCalc_DonorBG despite matching arguments, so signal and
		/// background regions live in different sets.
		/// </summary>
		public static ulong ROISetID_FRETCalc_DonorSignal
		{
			get
			{
				if(0 == Instance.m_ROISetID_FRETCalc_DonorSignal) {
					Instance.m_ROISetID_FRETCalc_DonorSignal = Instance.CreateROISet(EROIType.E_ROITYPE_CHANNEL_ABCD,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_FRETCalc_DonorSignal;
			}
		}
		/// <summary>
		/// Same creation arguments as the other FRET calculation sets; its own cached ID keeps it a
		/// distinct set.
		/// </summary>
		public static ulong ROISetID_FRETCalc_AcceptorBG
		{
			get
			{
				if(0 == Instance.m_ROISetID_FRETCalc_AcceptorBG) {
					Instance.m_ROISetID_FRETCalc_AcceptorBG = Instance.CreateROISet(EROIType.E_ROITYPE_CHANNEL_ABCD,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_FRETCalc_AcceptorBG;
			}
		}
		/// <summary>
		/// Last of the four FRET calculation sets, created with the same arguments and cached in
		/// its own field.
		/// </summary>
		public static ulong ROISetID_FRETCalc_AcceptorSignal
		{
			get
			{
				if(0 == Instance.m_ROISetID_FRETCalc_AcceptorSignal) {
					Instance.m_ROISetID_FRETCalc_AcceptorSignal = Instance.CreateROISet(EROIType.E_ROITYPE_CHANNEL_ABCD,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_FRETCalc_AcceptorSignal;
			}
		}
		/// <summary>
		/// Shares the FRET calculation arguments but is a further, independent set.
		/// </summary>
		public static ulong ROISetID_FRETApp_Background
		{
			get
			{
				if(0 == Instance.m_ROISetID_FRETApp_Background) {
					Instance.m_ROISetID_FRETApp_Background = Instance.CreateROISet(EROIType.E_ROITYPE_CHANNEL_ABCD,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_FRETApp_Background;
			}
		}

		/// <summary>
		/// Draw-type set created with the NONE action and NONE transformation values and the
		/// channel set type.
		/// </summary>
		public static ulong ROISetID_Crosshair
		{
			get
			{
				if(0 == Instance.m_ROISetID_Crosshair) {
					Instance.m_ROISetID_Crosshair = Instance.CreateROISet(EROIType.E_ROITYPE_DRAW,
						EROIAction.E_ROIACTION_NONE,
						EROITransformationType.E_ROITRANS_NONE,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_Crosshair;
			}
		}

		/// <summary>
		/// Same ABCD arguments as the FRET calculation sets, in a set of its own.
		/// </summary>
		public static ulong ROISetID_Colocalization {
			get {
				if (0 == Instance.m_ROISetID_Colocalization) {
					Instance.m_ROISetID_Colocalization = Instance.CreateROISet (
						EROIType.E_ROITYPE_CHANNEL_ABCD,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_Colocalization;
			}
		}

		/// <summary>
		/// Identical arguments to ROISetID_Colocalization, but a separate set with its own ID.
		/// </summary>
		public static ulong ROISetID_Scatterplot {
			get {
				if (0 == Instance.m_ROISetID_Scatterplot) {
					Instance.m_ROISetID_Scatterplot = Instance.CreateROISet (
						EROIType.E_ROITYPE_CHANNEL_ABCD,
						EROIAction.E_ROIACTION_FLIP_HORIZ | EROIAction.E_ROIACTION_FLIP_VERT,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_Scatterplot;
			}
		}

		/// <summary>
		/// The ROI type combines four type flags (FRAP, FBLEACH, BLEACH, BLANKING) with bitwise OR;
		/// action, transformation and set type are all ANY.
		/// </summary>
		public static ulong ROISetID_ConfocalROIScan{
			get{
				if (0 == Instance.m_ROISetID_ConfocalROIScan)
				{
					Instance.m_ROISetID_ConfocalROIScan = Instance.CreateROISet(EROIType.E_ROITYPE_FRAP|EROIType.E_ROITYPE_FBLEACH|EROIType.E_ROITYPE_BLEACH|
						EROIType.E_ROITYPE_BLANKING,
						EROIAction.E_ROIACTION_ANY,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_ConfocalROIScan;
			}
		}
		/// <summary>
		/// The only property that uses the five-argument CreateROISet, passing false for
		/// bTransformToRealWorld where every other property's set gets true.
		/// </summary>
		public static ulong ROISetID_ConfocalZoomIn{
			get{
				if (0 == Instance.m_ROISetID_ConfocalZoomIn) {
					Instance.m_ROISetID_ConfocalZoomIn = Instance.CreateROISet (
						EROIType.E_ROITYPE_CAMERA,
						EROIAction.E_ROIACTION_DRAW_OPAQUE | EROIAction.E_ROIACTION_FIXED_ROTATION | EROIAction.E_ROIACTION_GEOMETRIC,
						EROITransformationType.E_ROITRANS_FLIP | EROITransformationType.E_ROITRANS_ROTATE,
						EROISetType.E_ROISETTYPE_CHANNEL,
						false).ID;
				}
				return Instance.m_ROISetID_ConfocalZoomIn;
			}
		}
		/// <summary>
		/// NONE type and NONE action, with translation as its only transformation value and the ANY
		/// set type.
		/// </summary>
		public static ulong ROISetID_FCSBeamparkROIScan{
			get{
				if (0 == Instance.m_ROISetID_FCSBeamparkROIScan)
				{
					Instance.m_ROISetID_FCSBeamparkROIScan = Instance.CreateROISet(EROIType.E_ROITYPE_NONE,
						EROIAction.E_ROIACTION_NONE,
						EROITransformationType.E_ROITRANS_TRANSLATE,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_FCSBeamparkROIScan;
			}
		}
		/// <summary>
		/// Beampark type with the opaque-draw and removable actions, translation only, and the ANY
		/// set type.
		/// </summary>
		public static ulong ROISetID_BeamparkROIScan{
			get{
				if (0 == Instance.m_ROISetID_BeamparkROIScan)
				{
					Instance.m_ROISetID_BeamparkROIScan = Instance.CreateROISet(EROIType.E_ROITYPE_BEAMPARK,
						EROIAction.E_ROIACTION_DRAW_OPAQUE | EROIAction.E_ROIACTION_REMOVABLE,
						EROITransformationType.E_ROITRANS_TRANSLATE,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_BeamparkROIScan;
			}
		}
		/// <summary>
		/// ABCD type with the opaque-draw and removable actions and all transformations;
		/// ROISetID_FRET_AB passes the same arguments as a separate set.
		/// </summary>
		public static ulong ROISetID_LiveDataMode{
			get{
				if( 0 == Instance.m_ROISetID_LiveDataMode) {
					Instance.m_ROISetID_LiveDataMode = Instance.CreateROISet( EROIType.E_ROITYPE_CHANNEL_ABCD,
						EROIAction.E_ROIACTION_DRAW_OPAQUE | EROIAction.E_ROIACTION_REMOVABLE,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_LiveDataMode;
			}
		}
		/// <summary>
		/// Matches ROISetID_LiveDataMode's arguments but is kept as its own set and ID.
		/// </summary>
		public static ulong ROISetID_FRET_AB{
			get{
				if (0 == Instance.m_ROISetID_FRET_AB) {
					Instance.m_ROISetID_FRET_AB = Instance.CreateROISet (
						EROIType.E_ROITYPE_CHANNEL_ABCD,
						EROIAction.E_ROIACTION_DRAW_OPAQUE | EROIAction.E_ROIACTION_REMOVABLE,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_FRET_AB;
			}
		}

		/// <summary>
		/// Combines the camera and annotation type flags, with opaque-draw and removable actions,
		/// all transformations and the ANY set type.
		/// </summary>
		public static ulong ROISetID_Annotation
		{
			get
			{
				if (0 == Instance.m_ROISetID_Annotation) {
					Instance.m_ROISetID_Annotation = Instance.CreateROISet (EROIType.E_ROITYPE_CAMERA | EROIType.E_ROITYPE_ANNOTATION,
						EROIAction.E_ROIACTION_DRAW_OPAQUE | EROIAction.E_ROIACTION_REMOVABLE,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_Annotation;
			}
		}

		/// <summary>
		/// Camera type like ROISetID_Camera, but with opaque-draw and removable actions and all
		/// transformations instead of the flip pair.
		/// </summary>
		public static ulong ROISetID_RectangleBeadMeas {
			get {
				if (0 == Instance.m_ROISetID_RectangleBeadMeas) {
					Instance.m_ROISetID_RectangleBeadMeas = Instance.CreateROISet (
						EROIType.E_ROITYPE_CAMERA,
						EROIAction.E_ROIACTION_DRAW_OPAQUE | EROIAction.E_ROIACTION_REMOVABLE,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_CHANNEL).ID;
				}
				return Instance.m_ROISetID_RectangleBeadMeas;
			}
		}

		/// <summary>
		/// The bleach regions drawn for cell manipulation (FRAP and bleach modules).
		/// </summary>
		public static ulong ROISetID_CellManipulationROI {
			// FRAP and BLEACH type flags ORed together, with ANY action, transformation and set
			// type.
			get {
				if (0 == Instance.m_ROISetID_CellManipulationROI) {
					Instance.m_ROISetID_CellManipulationROI = Instance.CreateROISet (
						EROIType.E_ROITYPE_FRAP | EROIType.E_ROITYPE_BLEACH,
						EROIAction.E_ROIACTION_ANY,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_CellManipulationROI;
			}
		}

		/// <summary>
		/// One small square bleach region; as a single set it holds at most one ROI.
		/// </summary>
		public static ulong ROISetID_SingleSquareROI {
			// Differs from the cell manipulation set in taking only the FRAP type and the
			// EROISetSingle set type.
			get {
				if (0 == Instance.m_ROISetID_SingleSquareROI) {
					Instance.m_ROISetID_SingleSquareROI = Instance.CreateROISet (
						EROIType.E_ROITYPE_FRAP,
						EROIAction.E_ROIACTION_ANY,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.EROISetSingle).ID;
				}
				return Instance.m_ROISetID_SingleSquareROI;
			}
		}

		/// <summary>
		/// The one region a contour plot is computed in.
		/// </summary>
		public static ulong ROISetID_ContourPlot {
			// Same arguments as ROISetID_Quantification except for the EROISetSingle set type.
			get {
				if (0 == Instance.m_ROISetID_ContourPlot) {
					Instance.m_ROISetID_ContourPlot = Instance.CreateROISet (
						EROIType.E_ROITYPE_ANY,
						EROIAction.E_ROIACTION_ANY,
						EROITransformationType.E_ROITRANS_ANY_ALL,
						EROISetType.EROISetSingle).ID;
				}
				return Instance.m_ROISetID_ContourPlot;
			}
		}

		/// <summary>
		/// A set in which no ROI can be drawn, for steps that show images without ROIs.
		/// </summary>
		public static ulong ROISetID_NoROI {
			// Uses NONE for ROI type, action and transformation, with the ANY set type.
			get {
				if (0 == Instance.m_ROISetID_NoROI) {
					Instance.m_ROISetID_NoROI = Instance.CreateROISet (
						EROIType.E_ROITYPE_NONE,
						EROIAction.E_ROIACTION_NONE,
						EROITransformationType.E_ROITRANS_NONE,
						EROISetType.E_ROISETTYPE_ANY).ID;
				}
				return Instance.m_ROISetID_NoROI;
			}
		}

		/// <summary>
		/// Returns the one repository built at type initialization; the static ID properties go
		/// through it as well.
		/// </summary>
		public static ROIRepository Instance
		{
			get { return m_Instance; }
		}

		/// <summary>
		/// Private, so no other code can create a repository; m_Instance is the only one.
		/// </summary>
		private ROIRepository()
		{
		}

		/// <summary>
		/// Builds a ROISet with its default constructor and registers it under its ID; no ID field
		/// caches it, so the caller must keep the ID to fetch the set again through GetROISet.
		/// </summary>
		public ROISet CreateROISet()
		{
			ROISet newROISet =  new ROISet();
			// Hashtable.Add throws ArgumentException if this ID key is already present.
			m_ROISetMap.Add(newROISet.ID, newROISet);
			return newROISet;
		}

		/// <summary>
		/// Always passes true for bTransformToRealWorld; the five-argument overload lets the caller
		/// choose.
		/// </summary>
		public ROISet CreateROISet(EROIType eRoiType,
			EROIAction eRoiAction,
			EROITransformationType eRoiTransform,
			EROISetType eROISetType)
		{
			ROISet newROISet =  new ROISet(eRoiType, eRoiAction, eRoiTransform, eROISetType, true);
			m_ROISetMap.Add(newROISet.ID, newROISet);
			return newROISet;				
		}

		/// <summary>
		/// Builds a ChannelROISet instead of a plain ROISet but registers and returns it the same
		/// way, typed as ROISet.
		/// </summary>
		public ROISet CreateChannelROISet(EROIType eRoiType,
			EROIAction eRoiAction,
			EROITransformationType eRoiTransform,
			EROISetType eROISetType)
		{
			ChannelROISet newROISet =  new ChannelROISet(eRoiType, eRoiAction, eRoiTransform, eROISetType, true);
			m_ROISetMap.Add(newROISet.ID, newROISet);
			return newROISet;				
		}

		/// <summary>
		/// Lets the caller set bTransformToRealWorld; ROISetID_ConfocalZoomIn is the property that
		/// passes false.
		/// </summary>
		public ROISet CreateROISet(EROIType eRoiType,
			EROIAction eRoiAction,
			EROITransformationType eRoiTransform,
			EROISetType eROISetType, bool bTransformToRealWorld)
		{
			ROISet newROISet =  new ROISet(eRoiType, eRoiAction, eRoiTransform, eROISetType, bTransformToRealWorld);
			m_ROISetMap.Add(newROISet.ID, newROISet);
			return newROISet;				
		}

		/// <summary>
		/// The ulong is boxed to match the keys stored by Add; the Hashtable indexer gives null for
		/// an ID that was never registered.
		/// </summary>
		public ROISet GetROISet(ulong ID)
		{
			return(ROISet)m_ROISetMap[ID];
		}

	}
}
