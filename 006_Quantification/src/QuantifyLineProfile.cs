using System;
using System.Drawing;
using CommonDataStructures;
using SoftwarePatterns;
using System.Collections;

namespace Quantification
{
	/// <summary>
	/// Quantifies the intensity profile along a line.
	/// </summary>
	public class QuantifyLineProfile : IDisposable
	{		
		/// <summary>
		/// This QuantifyLineProfile's Subject
		/// </summary>
		protected ISubject m_Subject;		
		/// <summary>
		/// The basic source definition. This is the source (data) used for calculating a new value.
		/// </summary>
		private CalculatorSourceData m_ResourceInfo;
		private CalculatorLineProfile m_Calculator;
		/// <summary>
		/// Collection of current results
		/// </summary>
		private QuantificationResultsCollection m_ResultCollection;
		/// <summary>
		/// Entry for oversampling
		/// </summary>
		private ITSubjectEntry<uint> m_Oversampling;

		
		/// <summary>
		/// Current Image Subject entry
		/// </summary>
		public ITSubjectEntry<int> CurrentImage
		{
			get{
				return m_ResourceInfo.ViewerCurrentImage;
			}
		}
		/// <summary>
		/// ViewerDimPositions entry
		/// </summary>
		public ITSubjectEntry<int[]> ViewerDimPositions
		{
			get{
				return m_ResourceInfo.ViewerDimPositions;
			}
		}
		/// <summary>
		/// ROISet entry
		/// </summary>
		public ITSubjectEntry<ObjectChangeDescription> ROISet
		{
			get{
				return m_ResourceInfo.ROISetEntry;
			}
		}
		/// <summary>
		/// Get the current resutls collection
		/// </summary>
		public QuantificationResultsCollection ResultsCollection
		{
			get
			{
				return m_ResultCollection;
			}
		}
		/// <summary>
		/// Get the qualifycalculator current results
		/// </summary>
		public QuantificationResults ROIChannelResults
		{
			get
			{
				return m_Calculator.Results;
			}
		}
		/// <summary>
		/// Get the ROIChannelResults ID
		/// </summary>
		public uint ROIChannelResultsID
		{
			get
			{
				return m_Calculator.Results.ID;
			}
		}
		/// <summary>
		/// Getting the oversampling subject
		/// </summary>
		public ITSubjectEntry<uint> Oversampling
		{
			get{
				return m_Oversampling;
			}
		}

		#region CTOR-DTOR
		public QuantifyLineProfile(CalculatorSourceData	ResourceInfo)
		{
			m_Subject = SubjectManager.CreateSubject("QuantifyLineProfile");
		
			// Oversampling starts at 1. The calculator reads this entry, so callers change the
			// oversampling through the Oversampling property.
			m_Oversampling = m_Subject.CreateEntry("Oversampling",(uint)1);
			
			m_ResourceInfo = ResourceInfo;

			m_ResultCollection = new QuantificationResultsCollection();
			//initialize categories of results
			System.Collections.ArrayList categories = new System.Collections.ArrayList();
			categories.Add("Channels");
			categories.Add("ROIs");
			// Both the category list and the results are created before the calculator, which
			// receives the results as its output target.
			QuantificationResults res = m_ResultCollection.CreateQuantificationResults(categories);
			
			res.Name = "Line Profile";
			// The calculator shares m_ResourceInfo with this instance, so changes to the viewer
			// and ROI entries exposed above reach it.
			m_Calculator = new CalculatorLineProfile(
				m_ResourceInfo,
				res,
				m_Oversampling
				);
			
		}
		public void Dispose()
		{
			// The calculator is disposed before the collection that holds its results.
			m_Calculator.Dispose();
			m_ResultCollection.Dispose();
		}
		#endregion		
		
	}
}
