/*
 * Renders a strip of image thumbnails placed along the current chart's X axis and rerenders it
 * when the chart view or the viewed input element changes. The constructor registers an observer
 * on the global chart dimensions and on the viewer input element. OnUpdateObserver acts only with
 * the stack-profile tool and the ATLMode check passing; it caches the element and calls SetBitMap.
 * SetBitMap draws one frame per visible axis value into the inherited double buffer, and OnPaint
 * copies that buffer to the screen. The public m_bActive flag gates both rendering and painting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.GUI;
using VelmeTro.General;

using TaldeVel;

using CommonDataStructures;

using ImageProcessing;

using HWServerConnection;

using SoftwarePatterns;

namespace Quantification
{
	/// <summary>
	/// Observer for the current selected QuantifyTool (only Gallery Tool)
	///		Handling both single images and image collections
	/// </summary>
	public class QuantificationGalleryObserver : RALVONOPanel
	{
		/// The actual margin of this user control.
		private static int m_margin = 5;

		/// <summary>
		/// A corresponding observer.
		/// </summary>
		protected IObserver m_Observer;

		/// <summary>
		/// Chart view range read by SetBitMap; a change to it triggers a rerender.
		/// </summary>
		protected ITSubjectEntry<GlobalChartDimensions> m_GlobalChartDimensionEntry;
		protected ITSubjectEntry<int> m_CurrentImageID;

		/// <summary>
		/// Element loaded from the viewer input ID; it stays null until a nonzero ID arrives and is
		/// reused when only the chart range changes.
		/// </summary>
		private DMObject m_CurrentElement = null;

		private BitmapFilter m_BitmapFilter = null;

		/// <summary>
		/// Target rectangle reused for every thumbnail: X comes from the axis mapping, and the size
		/// comes from the frame's aspect ratio.
		/// </summary>
		private Rectangle m_imageRectangle;

		private ChartSubjectEntries m_Qentries;

		/// <summary>
		/// Pixel size of the last rendered frame, used by GetScaledImageRectangle to keep the
		/// aspect ratio.
		/// </summary>
		private Size m_naturalSize = Size.Empty;
		private double m_aspectRatio = 1.0;
		private Size m_textSize = Size.Empty;

		/// The minimum width of this control.
		private int m_minWidth = (QuantificationGalleryObserver.m_margin * 2) + 20;

		/// The minimum height of this control.
		private int m_minHeight = (QuantificationGalleryObserver.m_margin * 2) + 50;

		private IQuantificationResults m_ResultsCollection;

		/// <summary>
		/// Must be true for SetBitMap to render anything and for OnPaint to draw.
		/// </summary>
		public bool m_bActive = false;

		public QuantificationGalleryObserver(ChartSubjectEntries Qentries, IQuantificationResults ResultsCollection)
		{
			// Create observer and register to changes of the state nodes
			m_Observer = SubjectManager.CreateObserver("QuantificationGalleryObserver");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			m_Qentries = Qentries;
			m_ResultsCollection = ResultsCollection;

			m_GlobalChartDimensionEntry = Qentries.GlobalChartDimensionEntry;


			m_Observer.Register(m_GlobalChartDimensionEntry);
			m_Observer.Register(QuanificationLogic.Instance.SourceData.ViewerInputElementID);

		}

		/// <summary>
		/// Gets or sets the client size of this gallery panel.
		/// </summary>
		/// <value>The client size.</value>
		public Size ClientSize
		{
			get { return base.ClientSize; }
			// If either dimension is below its minimum, both are replaced. With margin 5 at
			// construction the minimum is 30x60, so a request for 100x40 becomes 30x60 and the
			// valid width is lost too.
			set
			{ 
				// Thin control is not supported.
				if ((value.Width < m_minWidth) || (value.Height < m_minHeight))
				{
					base.ClientSize = new Size(m_minWidth, m_minHeight);
				}
				else
				{
					base.ClientSize = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the margin of the panel.
		/// </summary>
		public static int Margin
		{
			get
			{
				return m_margin;
			}
			// Static, so a change affects GetScaledImageRectangle in every instance, but not the
			// minimum sizes each instance computed when it was built.
			set
			{
				m_margin = value;
			}
		}

		public void SetBitMap()
		{

			if (m_CurrentElement is DMImage)
			{
				uint currentResult = 0;

				IGraph graph = null;

				// Only the first result object is checked; if it is not an IGraph, nothing is
				// rendered and the buffer is left as it was.
				if (m_ResultsCollection.GetAllResultObjects().Count > 0)
				{
					graph = ((ResultObject)m_ResultsCollection.GetAllResultObjects()[0]).Object as IGraph;
				}

				if (graph == null)
				{
					return;
				}



				FrameFilter frames = new FrameFilter();

				// The buffer is cleared and sized to the client width by 100 pixels before the
				// activity and dimension checks, so an early return below leaves an empty strip.
				m_DoubleBuffer.ClearBuffer();
				m_BitmapFilter = new BitmapFilter();
				m_imageRectangle = new Rectangle();

				Size tempSize = ClientSize;
				Size bufferSize = new Size(tempSize.Width, 100);
				this.BackColor = LMSColor.GrayWhite;
				m_DoubleBuffer.GetBufferGraphicsDevice(this.BackColor, bufferSize);

				DMImage myImage = m_CurrentElement as DMImage;

				if (myImage == null || !m_bActive)
				{
					return;
				}

				// Images with fewer than two dimensions, or with a time dimension, are not shown.
				if (myImage.GetImageDescription().NumberOfDimensions < 2 ||
					myImage.GetImageDescription().HasDimension(EDimIdentifier.eTime))
				{
					return;
				}

				m_BitmapFilter.InputImage = myImage;
				BitmapFilter.ParameterSet parameters = m_BitmapFilter.Parameters;
				parameters.ChannelBitMask = (uint)QuanificationLogic.Instance.SourceData.ViewerActiveChannelMask.Get();
				m_BitmapFilter.Parameters = parameters;
				m_naturalSize = myImage.FrameRectangle.Size;

				frames.InputImage = myImage;
				int zCount = (int)frames.GetFrameCount();

				GlobalChartDimensions gcdims = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
				// xPos is the right edge of the last drawn thumbnail; starting at -10 lets a
				// thumbnail at X = 0 pass the overlap test.
				int xPos = -10;
				for (int i = 0; i < zCount; ++i)
				{
 					// currentResult advances once per frame on every path, so frame i pairs with
 					// axis value i; rendering stops when the axis values run out.
 					if (currentResult >= graph.Axis.Count)
					{
						return;
					}

					// Example: a view from 0 to 10, an axis value of 2.5 and a client width of 400
					// give X = 100. Values outside the view are skipped, and a GlobalXMax of zero
					// disables drawing altogether.
					if ((graph.Axis[currentResult] >= gcdims.ViewXMin) &&
						(graph.Axis[currentResult] < gcdims.ViewXMax) &&
						gcdims.GlobalXMax != 0)
					{
						m_imageRectangle.X = (int)((graph.Axis[currentResult] - gcdims.ViewXMin) / (gcdims.ViewXMax - gcdims.ViewXMin) * ClientSize.Width);

						//- don't overlapp

						if (m_imageRectangle.X < xPos + 10)
						{
							// A thumbnail that would start within 10 pixels of the previous one's
							// right edge is dropped; since thumbnails are 100 wide, the next one
							// needs an X at least 110 past the previous one.
							currentResult++;
							continue;
						}

						TaldeVel.IImage currentFrame = frames.GetFrame(i);
						m_BitmapFilter.InputImage = (TaldeVel.IImage)currentFrame;

						{
							// Thumbnails are 100 pixels wide, with height scaled by the frame's
							// aspect ratio: a 512x256 frame gives a height of 50.
							double heightRatio = (double)myImage.FrameRectangle.Height / myImage.FrameRectangle.Width;
							m_imageRectangle.Height = (int)(100 * heightRatio);
							m_imageRectangle.Width = 100;
							
						}

						// DoubleBuffer/ sourceRectangle / target Rectangle
						m_BitmapFilter.RenderBitmap(myImage.FrameRectangle, m_DoubleBuffer.GetBufferBitmap(bufferSize), m_imageRectangle);
						xPos = m_imageRectangle.X + m_imageRectangle.Width;
					}
 					currentResult++;
				}
				


			}
			else if (m_CurrentElement is DMCollection)
			{
				uint currentResult = 0;

				IGraph graph = null;

				if (m_ResultsCollection.GetAllResultObjects().Count > 0)
				{
					// The first result holding an IGraph is used.
					for (int m = 0; m < m_ResultsCollection.GetAllResultObjects().Count; ++m)
					{
						graph = ((ResultObject)m_ResultsCollection.GetAllResultObjects()[m]).Object as IGraph;
						if (graph != null)
							break;
					}
				}

				if (graph == null)
				{
					return;
				}



				FrameFilter frames = new FrameFilter();

				m_DoubleBuffer.ClearBuffer();
				m_BitmapFilter = new BitmapFilter();
				m_imageRectangle = new Rectangle();

				Size tempSize = ClientSize;
				Size bufferSize = new Size(tempSize.Width, 100);
				this.BackColor = LMSColor.GrayWhite;
				m_DoubleBuffer.GetBufferGraphicsDevice(this.BackColor, bufferSize);

				int xPos = -10;

				// currentResult is not reset between images, so axis values are consumed across
				// the frames of all images in input-list order.
				foreach (DCNode node in ExperimentManager.CreateInputList(m_CurrentElement.ElementID, typeof(DMImage), false))
				{
					// A null node or deactivation stops rendering, while unsupported images are
					// skipped without consuming axis values.
					if (node == null || !m_bActive)
					{
						return;
					}

					if (node.ImageDescription.NumberOfDimensions < 2 ||
						node.ImageDescription.HasDimension(EDimIdentifier.eTime))
					{
						continue;
					}

					// The frame count comes from the description, treating the first two
					// dimensions as the frame plane.
					int zCount = (int)FrameFilter.CalculateFrameCount(node.ImageDescription, node.ImageDescription.GetDimDescription(0).DimID, node.ImageDescription.GetDimDescription(1).DimID);

					GlobalChartDimensions gcdims = (GlobalChartDimensions)m_GlobalChartDimensionEntry.Get();
					for (int i = 0; i < zCount; ++i)
					{
						if (currentResult >= graph.Axis.Count)
						{
							return;
						}

						if ((graph.Axis[currentResult] >= gcdims.ViewXMin) &&
							(graph.Axis[currentResult] < gcdims.ViewXMax) &&
							gcdims.GlobalXMax != 0)
						{
							m_imageRectangle.X = (int)((graph.Axis[currentResult] - gcdims.ViewXMin) / (gcdims.ViewXMax - gcdims.ViewXMin) * ClientSize.Width);

							//- don't overlapp

							if (m_imageRectangle.X < xPos + 10)
							{
								currentResult++;
								continue;
							}
							// The image is fetched only for frames that will actually be drawn.
							DMImage myContainerImage = (DMImage)(DataContainerClient.Instance().GetFactory().GetElement(node.ElementID));

							frames.InputImage = myContainerImage;
							TaldeVel.IImage currentFrame = frames.GetFrame(i);
							m_BitmapFilter.InputImage = (TaldeVel.IImage)currentFrame;
							BitmapFilter.ParameterSet parameters = m_BitmapFilter.Parameters;
							parameters.ChannelBitMask = (uint)QuanificationLogic.Instance.SourceData.ViewerActiveChannelMask.Get();
							m_BitmapFilter.Parameters = parameters;
							this.m_naturalSize = currentFrame.FrameRectangle.Size;

							{
								double heightRatio = (double)currentFrame.FrameRectangle.Height / currentFrame.FrameRectangle.Width;
								m_imageRectangle.Height = (int)(100 * heightRatio);
								m_imageRectangle.Width = 100;

							}

							// DoubleBuffer/ sourceRectangle / target Rectangle
							m_BitmapFilter.RenderBitmap(currentFrame.FrameRectangle, m_DoubleBuffer.GetBufferBitmap(bufferSize), m_imageRectangle);
							xPos = m_imageRectangle.X + m_imageRectangle.Width;
						}
						currentResult++;
					}
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			// While inactive nothing is painted, not even the base background.
			if (!m_bActive)
			{
				return;
			}

			base.OnPaint(e);

			// Draw the gallery
			e.Graphics.Clear(VelmeTro.General.LMSColor.GrayWhite);

			m_DoubleBuffer.PaintBuffer(e.Graphics, 0, 0);
		}

		private Rectangle GetScaledImageRectangle()
		{
			Rectangle valArray;
			// if natural size is undefined, use client area
			if (m_naturalSize.Width >= 1 && m_naturalSize.Height >= 1)
			{
				int imageWidth = ClientSize.Width - Margin * 2;
				int imageHeight = ClientSize.Height - Margin * 2 - m_textSize.Height;

				double arX = (double)imageWidth / m_naturalSize.Width;
				double arY = (double)imageHeight / m_naturalSize.Height;

				m_aspectRatio = Math.Min(arX, arY);

				valArray = new Rectangle(m_margin, m_margin,
					(int)(m_naturalSize.Width * (m_aspectRatio)), (int)(m_naturalSize.Height * (m_aspectRatio)));
			}
			else
			{
				valArray = new Rectangle(m_margin, m_margin,
					ClientSize.Width - Margin * 2, ClientSize.Height - Margin * 2 - m_textSize.Height);
			}
				return valArray;
		}

		/// <summary>
		/// Clean up.
		/// </summary>
		/// <param name="disposing">If set, all managed resources will be disposed.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The observer is updated before base disposal and disposed after it.
				m_Observer.Update();
			}

			base.Dispose(disposing);

			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}
		}

		/// <summary>
		/// Called when something has changed in the state manager.
		/// </summary>
		/// <param name="sender">The sender of the event.</param>
		/// <param name="e">The parameters of the event.</param>
		protected void OnUpdateObserver(object sender, EventArgs e)
		{
			EQuantifyQuantifyToolType nToolId = (EQuantifyQuantifyToolType)QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool.Get();

			// The stack-profile tool must be current and ATLMode must equal 2 for either change to
			// trigger a rerender.
			if (m_Observer.HasEntryChanged(m_GlobalChartDimensionEntry) &&
				(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get() == 2 &&
				nToolId == EQuantifyQuantifyToolType.eStackProfile
				)
			{
				m_CurrentImageID = QuanificationLogic.Instance.SourceData.ViewerInputElementID;

				// A chart-range change reuses the cached element and loads one only if none is
				// cached yet.
				if (m_CurrentElement == null)
				{
					int id = (int)m_CurrentImageID.Get();
					// An ID of 0 returns from the whole handler, so the element check below is
					// skipped as well.
					if (id == 0)
						return;

					DMObject element = DataContainerClient.Instance().GetFactory().GetElement(id);
					m_CurrentElement = element;
				}
				SetBitMap();
				// Invalidate followed by Update paints immediately instead of waiting for the next
				// queued paint.
				this.Invalidate();
				this.Update();

			}

			if (m_Observer.HasEntryChanged(QuanificationLogic.Instance.SourceData.ViewerInputElementID) &&
				(int)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get() == 2 &&
				nToolId == EQuantifyQuantifyToolType.eStackProfile
				)
			{
				m_CurrentImageID = QuanificationLogic.Instance.SourceData.ViewerInputElementID;
				int id = (int)m_CurrentImageID.Get();
				if (id == 0)
					return;

				DMObject element = DataContainerClient.Instance().GetFactory().GetElement(id);
				// An input-element change always reloads the element, replacing the cached one.
				m_CurrentElement = element;
				SetBitMap();
				this.Invalidate();
				this.Update();

			}
		}

		/// <summary>
		/// Invokes the resize method and forces a redraw of the panel.
		/// </summary>
		/// <param name="e">The event arguments of this event handler.</param>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			// The buffer width follows ClientSize, so a resize rerenders the thumbnails at their
			// new X positions.
			SetBitMap();
			this.Invalidate();
			this.Update();
		}
	}
}
