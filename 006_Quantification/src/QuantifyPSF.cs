/*
 * Holds the PSF analysis settings and wires them to a PSF calculator and its result store.
 * QuantifyPSFSubjectNode exposes the settings as named subject entries with defaults. QuantifyPSF
 * creates that node, a results collection with one result set selected by "Channels" and "ROIs",
 * and a CalculatorPSF built from the source data, that result set and the settings. The other
 * properties pass through entries of the source data and the calculator's results.
 */
using System;
using System.Collections.Generic;
using SoftwarePatterns;
using CommonDataStructures;
using CommonDataStructures.ROIs;
using System.Collections;

namespace Quantification
{
	public class QuantifyPSFSubjectNode :  SoftwarePatterns.SubjectNode
	{
		public ITSubjectEntry<EPSFAverageProjectionMode> AverProjectionMode;
		public ITSubjectEntry<double>   PeakFinder_Threshold;
		public ITSubjectEntry<uint> PeakFinder_Width;
		public ITSubjectEntry<bool> Show_Threshold;
		public ITSubjectEntry<bool> Show_HalfMaxima;
		public ITSubjectEntry<bool> Show_Weight;

		/// <summary>
		/// Defaults are horizontal projection, threshold 50, peak width 3 and all overlays off;
		/// only the projection mode entry is created with log file tracing.
		/// </summary>
		public QuantifyPSFSubjectNode()
			: base("QuantifyPSFSubjectNode")
		{
			// Analyse PSF parameters
			AverProjectionMode   = m_Subject.CreateEntryWithLogFileTrace<EPSFAverageProjectionMode>("AverProjectionMode", EPSFAverageProjectionMode.eHorizontal);
			PeakFinder_Threshold = m_Subject.CreateEntry<double>("PeakFinder_Threshold", 50);
			PeakFinder_Width     = m_Subject.CreateEntry<uint>("PeakFinder_Width", 3);
			Show_Threshold       = m_Subject.CreateEntry<bool>("Show_Threshold", false);
			Show_HalfMaxima      = m_Subject.CreateEntry<bool>("Show_HalfMaxima", false);
			Show_Weight          = m_Subject.CreateEntry<bool>("Show_Weight", false);
		}

	}

	public class QuantifyPSF: IDisposable
	{
		private CalculatorSourceData         m_ResourceInfo;
		private CalculatorPSF                m_Calculator;
		private QuantificationResultsCollection m_Results;
		private QuantifyPSFSubjectNode       m_Parameters;

		public QuantificationResultsCollection ResultsCollection
		{
			get
			{
				return m_Results;
			}
		}

		public QuantifyPSFSubjectNode Parameters
		{
			get
			{
				return m_Parameters;
			}
		}

		public ITSubjectEntry<int> CurrentImage
		{
			get
			{
				return m_ResourceInfo.ViewerCurrentImage;
			}
		}

		public ITSubjectEntry<int[]> ViewerDimPositions
		{
			get
			{
				return m_ResourceInfo.ViewerDimPositions;
			}
		}

		public ITSubjectEntry<ObjectChangeDescription> ROISet
		{
			get
			{
				return m_ResourceInfo.ROISetEntry;
			}
		}

		public QuantificationResults ROIChannelResults
		{
			get
			{
				return m_Calculator.Results;
			}
		}

		/// <summary>
		/// The parameter node and the result set must exist before the calculator, because it is
		/// constructed with both.
		/// </summary>
		public QuantifyPSF(CalculatorSourceData ResourceInfo)
		{
			m_Parameters = new QuantifyPSFSubjectNode();

			m_ResourceInfo                      = ResourceInfo;
			m_Results                           = new QuantificationResultsCollection();

			ArrayList List                      = new ArrayList();

			List.Add("Channels");
			List.Add("ROIs");
			QuantificationResults Results       = m_Results.CreateQuantificationResults(List);
			Results.Name                        = "Analyse PSF";
			m_Calculator                        = new CalculatorPSF(m_ResourceInfo, Results, m_Parameters);
		}

		#region IDisposable Members

		/// <summary>
		/// Disposes the calculator before the results collection its result set came from.
		/// </summary>
		public void Dispose()
		{
			m_Calculator.Dispose();
			m_Results.Dispose();
		}

		#endregion

	}
}
