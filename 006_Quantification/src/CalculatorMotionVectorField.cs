/*
 * Keeps a motion vector field result in step with the image shown in a viewer. The constructor
 * registers an observer on the viewer's current image and dimension positions, and also on the
 * live-data and calculation-enabled entries when they exist. Each observer update runs
 * m_Observer_UpdateEvent. A changed image or enable flag runs Reset, which drops the results and
 * reloads the image. A changed position only rebuilds the sub image. ResetSubImage cuts out the
 * X/Y plane at the current position together with two neighbouring steps of the dimension with ID
 * 4, and the motion filter turns that sub image into the image stored in the result object.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using TaldeVel;
using CommonDataStructures;
using SoftwarePatterns;
using ImageProcessing;

namespace Quantification
{
	/// <summary>
	/// Summary description for CalculatorMotionVectorField.
	/// </summary>
	public class CalculatorMotionVectorField : IDisposable
	{

		protected CalculatorSourceData		m_ResourceInfoData;
		protected QuantificationResults		m_Results;
		protected IObserver					m_Observer;
		/// <summary>
		/// Owned by this object: disposed and replaced in Reset and released in Dispose.
		/// </summary>
		protected DMImage					m_CurrentImage;
		/// <summary>
		/// Null whenever no valid two-step sub image could be cut; the update handler then stops
		/// before filtering.
		/// </summary>
		protected IImage					m_CurrentSubImage;

		/// <summary>
		/// Created lazily on the first update that has a sub image, and disposed by Reset so that a
		/// new image gets a fresh result.
		/// </summary>
		private	ResultObject				m_MotionFieldResult;
		private	ResultObject				m_TableResult;
		/// <summary>
		/// Length of one step of the kept third dimension, recomputed on each filtered update.
		/// </summary>
		private double						m_DeltaT;
		
		/// <summary>
		/// One filter instance is reused: its input and parameters are overwritten before every
		/// GenerateOutputData call.
		/// </summary>
		protected					ImageProcessing.MotionFilter  m_MotionFilter = new ImageProcessing.MotionFilter();


		/// <summary>
		/// constructor
		/// </summary>
		/// <param name="ResourceInfoData">The source data</param>
		/// <param name="Results">The result set to write to</param>
		public CalculatorMotionVectorField(CalculatorSourceData ResourceInfoData, QuantificationResults Results)
		{
			m_Results				= Results;
			m_DeltaT				= 0;
			m_ResourceInfoData		= ResourceInfoData;
			m_Observer				= SubjectManager.CreateObserver(this.GetType().ToString());
			m_Observer.Register(m_ResourceInfoData.ViewerCurrentImage);
			m_Observer.Register(m_ResourceInfoData.ViewerDimPositions);


			// These entries are optional, so they are watched only when present; the update
			// handler checks the same nulls.
			if (m_ResourceInfoData.LiveImageDataCangendEntry != null)
				m_Observer.Register(m_ResourceInfoData.LiveImageDataCangendEntry);
			
			if(m_ResourceInfoData.CalculationEnabledEntry!=null)
				m_Observer.Register(m_ResourceInfoData.CalculationEnabledEntry);
			m_Observer.UpdateEvent	+= new ObserverUpdateHandler(m_Observer_UpdateEvent);
		}




		/// <summary>
		/// dispose
		/// </summary>
		public void Dispose()
		{
			// The sub image reference is only dropped here; only the parent image is disposed.
			m_CurrentSubImage	= null;
			if(m_CurrentImage != null)
				m_CurrentImage.Dispose();
			m_CurrentImage		= null;
			if(m_Observer != null)
				m_Observer.Dispose();
			m_Observer			 = null;
			m_Results			 = null;
			
			if(m_MotionFieldResult!=null)
				m_MotionFieldResult.Dispose();
			m_MotionFieldResult	 = null;
			if(m_TableResult!=null)
				m_TableResult.Dispose();
			m_TableResult		 = null;

		}
		/// <summary>
		/// gets the result set
		/// </summary>
		public QuantificationResults Results
		{
			get
			{
				return m_Results;
			}
		}
		/// <summary>
		/// update the sub image
		/// </summary>
		private void ResetSubImage()
		{
			m_CurrentSubImage = null;
			if(m_CurrentImage == null)
				return;
			int[] current = (int[])m_ResourceInfoData.ViewerDimPositions.Get();
			DMImageDescription imgDesc = m_CurrentImage.GetImageDescription();
			int numdims = imgDesc.NumberOfDimensions;

			// The position array holds one index for each dimension beyond X and Y; any other
			// count leaves no sub image.
			if(numdims != current.Length+2)
				return;

			DMImageDescription newImgDesc = (DMImageDescription)imgDesc.Clone();
			newImgDesc.RemoveAllDimDescriptions();
			ulong offset=0;
			bool foundZeroDim = false;
			for(int i=0;i<numdims;++i)
			{
				DMDimensionDescription dim = imgDesc.GetDimDescription(i);
				if(i<2)
				{
					// X and Y are kept whole, so the sub image is always a full plane.
					newImgDesc.AddDimDescription(dim, true);
				}
				else
				{
					uint pos = (uint)(current[i-2]);
					// Every higher dimension moves the start by position times its byte step, e.g.
					// position 3 with a step of 262144 bytes adds 786432.
					offset += pos*dim.MemoryIncrement.BytesInc;
					// Only the dimension with ID 4 is kept, cut to the current element and the
					// next one.
					if((int)dim.DimID == 4)
					{
						foundZeroDim = true;
						// At the last element there is no next one, so no sub image is made, e.g.
						// position 10 of 11 elements.
						if(pos+1 >= dim.NumberOfElements)
						{
							foundZeroDim = false;
						}
						// Length becomes the spacing of one step, e.g. a length of 5 over 11
						// elements gives 0.5.
						dim.Length=(double)dim.Length/(((ulong)dim.NumberOfElements-1));

						dim.NumberOfElements=2;
						newImgDesc.AddDimDescription(dim, true);
					}
					else
					{
						dim.NumberOfElements = 1;
					}
				}
			}


			if(!foundZeroDim)
				return;
			m_CurrentSubImage = m_CurrentImage.GetSubImage(offset,newImgDesc);
		}

		/// <summary>
		/// update the source image
		/// </summary>
		private void Reset()
		{
			try
			{
				if(m_MotionFieldResult!=null)
					m_MotionFieldResult.Dispose();
				m_MotionFieldResult	 = null;
				if(m_TableResult!=null)
					m_TableResult.Dispose();
				m_TableResult		 = null;

				
				m_CurrentSubImage = null;
				if(m_CurrentImage != null)
					m_CurrentImage.Dispose();
				m_CurrentImage = null;
				// An ID of 0 means no image is shown; the method then returns with everything
				// already cleared.
				int objectID = (int)m_ResourceInfoData.ViewerCurrentImage.Get();
				if(objectID==0)
					return;

				DMObject obj = DataContainerClient.Instance().GetFactory().GetElement(objectID);
				// Only images are kept; any other object fetched for the ID is disposed at once.
				if(obj is DMImage)
				{
					m_CurrentImage = (DMImage)obj;
					ResetSubImage();
				}
				else if(obj!=null)
				{
					obj.Dispose();
				}
			}
			catch(DMException)
			{
				// assume an invalid ID
			}
		}
		/// <summary>
		/// called on of the observed data has changed
		/// </summary>
		/// <param name="source">caller</param>
		/// <param name="e">argument</param>
		private void m_Observer_UpdateEvent(object source, EventArgs e)
		{
			bool reset = false;
			bool newPos = false;


			if(m_ResourceInfoData.LiveImageDataCangendEntry != null)
				newPos = m_Observer.HasEntryChanged(m_ResourceInfoData.LiveImageDataCangendEntry);


			// A new image forces a full reset; a change of position alone does not.
			reset |= m_Observer.HasEntryChanged(m_ResourceInfoData.ViewerCurrentImage);

			bool calc = true;
			if(m_ResourceInfoData.CalculationEnabledEntry != null)
			{
				reset |= m_Observer.HasEntryChanged(m_ResourceInfoData.CalculationEnabledEntry);
				calc = (bool)m_ResourceInfoData.CalculationEnabledEntry.Get();
			}
			// While calculation is disabled nothing is recomputed and the old results stay as they
			// are.
			if(!calc)
				return;


			if(reset != false)
			{
				Reset();
			}
			else 
			{
				if(m_Observer.HasEntryChanged(m_ResourceInfoData.ViewerDimPositions))
				{
					ResetSubImage();
					newPos=true;
				}
			}
			if(m_CurrentSubImage == null)
				return;

			if(m_MotionFieldResult == null)
			{
				Hashtable ht=new Hashtable();
 	
				ht.Add("Channels","Channel 1");
				m_MotionFieldResult = m_Results.CreateResultObject(ht,"MotionVectorField");
			} 
 
				


			DMImageDescription dim = m_CurrentSubImage.GetImageDescription();
			m_MotionFilter.InputImage = m_CurrentSubImage;


			ImageProcessing.MotionFilter.ParameterSet pars = new ImageProcessing.MotionFilter.ParameterSet();
			// get scale based on data size
			pars.BinningX							= (byte)Math.Max(1,dim.GetDimDescription(0).NumberOfElements/256);
			// Binning grows by one for each full 256 pixels, e.g. 512 columns give 2 and 300 give
			// 1.
			pars.BinningY							= (byte)Math.Max(1,dim.GetDimDescription(1).NumberOfElements/256);
			// In the sub image, dimension 2 is the kept two-element dimension, so e.g. a length of
			// 0.5 gives 0.25.
			m_DeltaT								= (double)dim.GetDimDescription(2).Length/dim.GetDimDescription(2).NumberOfElements;
			m_MotionFilter.Parameters				= pars;
			m_MotionFilter.GenerateOutputData();




			// The filter output replaces the result's object on every update.
			m_MotionFieldResult.Object	= m_MotionFilter.OutputImage;
	 

		}
	}
}
