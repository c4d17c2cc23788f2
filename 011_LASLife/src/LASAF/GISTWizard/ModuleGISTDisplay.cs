/*
 * Builds a panel for making a high-resolution image from a GIST event list. It shows the event
 * list selected in the experiment tree, its event count and an editable pixel size, and offers
 * three drawing modes. The constructor registers an observer on the pixel size, the current GIST
 * step and the selected element, and OnUpdateObserver refreshes the labels or the text box when
 * these change. ButtonUpdate_Click reads the stored pixel size and chosen mode, creates the image
 * under the event list's parent, draws it and then selects it.
 */
using System;
using System.Windows.Forms;
using HWServerConnection;
using SoftwarePatterns;
using ResLibrary;
using TaldeVel;
using GUISubject;

namespace LASAF.GISTWizard 
{
	/// <summary>
	/// Display for the gistobject
	/// </summary>
	public class ModuleGISTDisplay : GISTDisplay
	{
		/// <summary>
		/// Exposes the inherited ControlPanelDisplay so a host can place this panel.
		/// </summary>
		public VelmeTro.GUI.LMSControlPanel Panel
		{
			get
			{
				return ControlPanelDisplay;
			}
		}

		/// <summary>
		/// Shared GIST state node: its PixelSizeInImage backs the text box and its CurrentGISTStep
		/// gates the event list refresh.
		/// </summary>
		ServerStateNode_GIST gistNode = ServerStateNode_Root.Instance.Acquire.GIST;

		IObserver observer;

		public ModuleGISTDisplay()
		{	
			// The form's events are registered last, so UpdatePixelSize writing the text box here
			// does not run TextBoxPixelSize_TextChanged.
			ControlPanelDisplay.LinkHelp("ModuleGISTDisplay.html");
			
			observer = SubjectManager.CreateObserver("ModuleGISTDisplay");
			observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			observer.Register(gistNode.PixelSizeInImage);

			observer.Register(gistNode.CurrentGISTStep);
			observer.Register(ExpTreeSubjectNode.Instance.SelectedElementID);

			LabelEventlistName.Text = "";
			
			InitComboBoxHistogramMode();
			UpdatePixelSize();
			
			// This runs after the label is cleared and overwrites LabelEventlistName with its
			// resource string.
			SetControlNamesFromResLibrary();

			RegisterEvents();
		}

		bool disposed = false;

		protected override void Dispose( bool disposing )
		{
			if( ! disposed )
			{
				// Only managed disposal releases the observer, and the disposed flag makes
				// repeated calls skip it.
				if( disposing )
				{
					if(observer != null)
					{
						observer.Dispose();
					}
				}
				disposed = true;
			}
			base.Dispose( disposing );
		}

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			bool selectedElementChanged = this.observer.HasEntryChanged(ExpTreeSubjectNode.Instance.SelectedElementID);
			bool gistStepChanged        = this.observer.HasEntryChanged(gistNode.CurrentGISTStep);

			// The labels are refreshed only while the step is event list detection, even if the
			// selection changes at another step.
			if( (selectedElementChanged == true) || ( gistStepChanged == true) )
			{
				if(gistNode.CurrentGISTStep.Value == (int)BRABETIX.EGIST_Step.GISTEventListDetection)
				{
					UpdateEventListValues();
				}
			}

			if( this.observer.HasEntryChanged(gistNode.PixelSizeInImage) == true )
			{
				double shownValue;
				// Rewriting while the text already parses to the stored value would round what the
				// user is typing: if "12.34" is typed, the stored value is 12.34, so nothing is
				// written; otherwise it would become "12.3".
				if( !double.TryParse(TextBoxPixelSize.Text, out shownValue) || shownValue != gistNode.PixelSizeInImage.Value )
				{
					UpdatePixelSize();
				}
			}
		}

		/// <summary>
		/// This function registers all form events
		/// </summary>
		protected void RegisterEvents()
		{
			this.TextBoxPixelSize.TextChanged += new System.EventHandler(this.TextBoxPixelSize_TextChanged);
			this.ComboBoxHistogramMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxHistogramMode_SelectedIndexChanged);
			this.ButtonUpdate.Click += new System.EventHandler(this.ButtonUpdate_Click);
		}

		private void TextBoxPixelSize_TextChanged(object sender, System.EventArgs e)
		{			
			try
			{
				// Empty or non-numeric text throws here and is only logged, leaving the text and
				// stored value unchanged.
				double newValue = Convert.ToDouble(TextBoxPixelSize.Text);
				if(newValue > 0.0)
				{
					// observer.Update lets other observers of PixelSizeInImage see the new value;
					// this panel's own handler leaves the text box as typed when it shows that value.
					gistNode.PixelSizeInImage.Value = newValue;
					observer.Update();
				}
				else
				{
					// A value of zero or less is rejected, and the text box goes back to the
					// stored size rounded to one decimal.
					newValue = gistNode.PixelSizeInImage.Value;
					TextBoxPixelSize.Text = Math.Round(newValue,1).ToString();
				}				
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		private void ComboBoxHistogramMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void ButtonUpdate_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.Cursor = Cursors.WaitCursor;

				double pixelSize = gistNode.PixelSizeInImage.Value;

				// Indices 0, 1 and 2 follow the item order added in InitComboBoxHistogramMode; any
				// other index, such as -1, keeps histogram mode.
				int histogramModeIndex = ComboBoxHistogramMode.SelectedIndex;

				EDrawMode edm = EDrawMode.DM_HISTOGRAM_MODE;
				if(histogramModeIndex == 0)
				{
					edm = EDrawMode.DM_HISTOGRAM_MODE;								
				}
				else if(histogramModeIndex == 1)
				{
					edm = EDrawMode.DM_GAUSS_MODE;								
				}
				else if(histogramModeIndex == 2)
				{
					edm = EDrawMode.DM_NORMALIZED_GAUSS_MODE;								
				}

				int selectedElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();
               
				DMGISTEventList eventList = DataManager.Instance.Factory.GetElement(selectedElementID) as DMGISTEventList;
				// If the selected element is not a GIST event list, the click does nothing.
				if(eventList != null)
				{
					string description = string.Format("High resolution image created from \"{0}\" .",eventList.GetName());

					DMImageDescription imgDesc = eventList.CalculateHightresImageDesc(pixelSize);

					DMImage ng = DMImage.CreateNewImage(eventList.GetNewHighresImageName(),description, imgDesc, imgDesc.RequiredMemorySize, eventList.GetParentElement().GetElementID());
				
					if(ng != null)
					{					
						CommonDataStructures.Attachments.ViewerScalingAttachment vsa =
							new CommonDataStructures.Attachments.ViewerScalingAttachment();
							// Histogram mode gets a different second scaling value from the two
							// Gauss modes, which use 1.0.
							CommonDataStructures.Attachments.ChannelScalingInfo csi =
							new CommonDataStructures.Attachments.ChannelScalingInfo(
							0.0,edm == EDrawMode.DM_HISTOGRAM_MODE ? 0.00015259021896696422 : 1.0,
							1.0, false);
						vsa.ChannelScalingInfoList.Add(csi);
						ng.SetAttachment(vsa, true);

						// Selecting the new image only after a successful draw changes
						// SelectedElementID, which triggers OnUpdateObserver.
						if( eventList.DrawHighresImage(ng, 0, ulong.MaxValue, edm) == true)
						{
							ExpTreeSubjectNode.Instance.SelectedElementID.Set(ng.GetElementID());
						}
					}
				}
			}
			catch (Exception ex)
			{	
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
			finally
			{
				// The cursor is restored even when creating or drawing the image throws.
				this.Cursor = Cursors.Default;
			}
		}

		protected void InitComboBoxHistogramMode()
		{
			try
			{
				// Items are added in the order that ButtonUpdate_Click maps to drawing modes.
				ComboBoxHistogramMode.Items.Add(ResObj.Instance.GetString("ID_GIST_HistogramMode"));
				ComboBoxHistogramMode.Items.Add(ResObj.Instance.GetString("ID_GIST_GaussMode"));
				ComboBoxHistogramMode.Items.Add(ResObj.Instance.GetString("ID_GIST_NormalizedGaussMode"));

				ComboBoxHistogramMode.SelectedIndex = 0; // Histogramm Mode
			}
			catch (Exception ex)
			{
				DebugSystem.Trace(ex.ToString());
				Console.WriteLine("Exception :" + ex.Message);
			}
		}

		protected void UpdatePixelSize()
		{
			double pixelSize = gistNode.PixelSizeInImage.Value;
			// Shows the size rounded to one decimal, so 12.345 is displayed as "12.3".
			TextBoxPixelSize.Text = Math.Round(pixelSize,1).ToString();
		}

		protected void UpdateEventListValues()
		{
			// The panel stays disabled and the labels stay empty unless the selected element turns
			// out to be a GIST event list.
			this.ControlPanelDisplay.Enabled = false;

			DMObject registeringElement = null;
			LabelEventlistName.Text = "";
			LabelNoOfEvents.Text = "";

			try
			{
				int selectedElementID = ExpTreeSubjectNode.Instance.SelectedElementID.Get();

				registeringElement = DataManager.Instance.Factory.GetElement(selectedElementID);
			}
			catch(DMException ex)
			{
				DebugTracer debugTracer = new DebugTracer();
				debugTracer.Write(ex);
				debugTracer.Trace();
			}

			if(registeringElement != null)
			{
				if(registeringElement is DMGISTEventList)
				{
					DMGISTEventList eventList = null;
					eventList = registeringElement as DMGISTEventList;

					DMGISTEventListDescription desc = eventList.GetGISTEventListDescription();
					ulong noOfEvents = desc.NumberOfEvents;

					LabelNoOfEvents.Text = noOfEvents.ToString();
					LabelEventlistName.Text = eventList.Name;

					ControlPanelDisplay.Enabled = true;
				}
			}
		}

		protected void SetControlNamesFromResLibrary()
		{
			ControlPanelDisplay.Text = ResObj.Instance.GetString("ID_GIST_HighResImageCalculation");

			ButtonUpdate.Text = ResObj.Instance.GetString("ID_GIST_CreateHighResImage");
			ComboBoxHistogramMode.Text = ResObj.Instance.GetString("ID_GIST_HistogramMode");

			Labelnm.Text				= ResObj.Instance.GetString("ID_GIST_UnitNM");
			LabelEventlistName.Text		= ResObj.Instance.GetString("ID_GIST_Eventlist");
			LabelPixelSize.Text			= ResObj.Instance.GetString("ID_GIST_PixelSizeInImage");
			LabelEventCounter.Text		= ResObj.Instance.GetString("ID_GIST_TotalNoOfEvents");
			LabelEventlist.Text			= ResObj.Instance.GetString("ID_GIST_SelectedEventlist");
		}
	}
}
