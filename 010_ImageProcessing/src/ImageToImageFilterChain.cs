/*
 * Runs a list of filters one after another, and each stage's output image becomes the next stage's
 * input. The chain's InputImage belongs to the first filter and its output comes from the last
 * one. Parameter changes of added filters are passed on as the chain's own notification.
 */
using System.Collections;
using System.Drawing;
using System.Runtime.CompilerServices;
using LCSImagingWrapper;
using TaldeVel;
namespace ImageProcessing
{
	public class ImageToImageFilterChain : ImageToImageFilter
	{
		protected ArrayList m_pFilterChain;

		public ImageToImageFilterChain(ImageToImageFilter firstFilter)
		{
			ArrayList filterChain = new ArrayList();
			m_pFilterChain = filterChain;
			// The first filter is not subscribed to ParametersChanged here; only AddFilter
			// subscribes.
			filterChain.Add(firstFilter);
		}

		public void AddFilter(ImageToImageFilter filter)
		{
			m_pFilterChain.Add(filter);
			filter.ParametersChanged += OnParametersChanged;
		}

		public void RemoveFilter(ImageToImageFilter filter)
		{
			// Removing the first filter makes the next one receive InputImage; removing all
			// filters makes index 0 throw on the next use.
			m_pFilterChain.Remove(filter);
			filter.ParametersChanged -= OnParametersChanged;
		}

		public override IImage InputImage
		{
			set
			{
				(m_pFilterChain[0] as ImageToImageFilter).InputImage = value;
			}
			get
			{
				return (m_pFilterChain[0] as ImageToImageFilter).InputImage;
			}
		}

		public override void GenerateOutputData()
		{
			ImageToImageFilter stage = m_pFilterChain[0] as ImageToImageFilter;
			for (int i = 1; i < m_pFilterChain.Count; i++)
			{
				ImageToImageFilter previousStage = m_pFilterChain[i - 1] as ImageToImageFilter;
				stage = m_pFilterChain[i] as ImageToImageFilter;
				// Each stage runs before its output is handed on, and the last stage runs after
				// the loop; with a single filter the loop is skipped.
				previousStage.GenerateOutputData();
				stage.InputImage = previousStage.OutputImage;
			}
			stage.GenerateOutputData();
			m_pOutputImage = stage.OutputImage;
		}

		public override void UpdateOutputData()
		{
			ImageToImageFilter stage = m_pFilterChain[0] as ImageToImageFilter;
			for (int i = 1; i < m_pFilterChain.Count; i++)
			{
				ImageToImageFilter previousStage = m_pFilterChain[i - 1] as ImageToImageFilter;
				stage = m_pFilterChain[i] as ImageToImageFilter;
				previousStage.UpdateOutputData();
				stage.InputImage = previousStage.OutputImage;
			}
			stage.UpdateOutputData();
			m_pOutputImage = stage.OutputImage;
		}

		public override void UpdateOutputDataRegion(Rectangle region)
		{
			ImageToImageFilter stage = m_pFilterChain[0] as ImageToImageFilter;
			for (int i = 1; i < m_pFilterChain.Count; i++)
			{
				ImageToImageFilter previousStage = m_pFilterChain[i - 1] as ImageToImageFilter;
				stage = m_pFilterChain[i] as ImageToImageFilter;
				// Every stage receives the same region rectangle.
				previousStage.UpdateOutputDataRegion(region);
				stage.InputImage = previousStage.OutputImage;
			}
			stage.UpdateOutputDataRegion(region);
			m_pOutputImage = stage.OutputImage;
		}

		protected override DMImageDescription CreateOutputImageDescription()
		{
			// The chain creates no output of its own; it takes the last stage's image.
			return null;
		}

		private void OnParametersChanged(object sender)
		{
			InvokeParametersChanged(sender);
		}
	}
}
