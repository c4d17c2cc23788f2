using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using CommonDataStructures.License;

using VelmeTro.Drawing;
using VelmeTro.General;
using VelmeTro.SubControls;
using VelmeTro.Win32;

using TaldeVel;

using SoftwarePatterns;


using HWServerConnection;
using ImageProcessing;

using LASLife.Commands;
using LASLife.GUI;
using GUISubject;

namespace LASLife.Viewer
{
	public class ViewerButtonsChannel : LMSBufferedUserControl
	{
		const int nButtonDist = 6;

		////////////////////////////////////////////////
		#region private vars and consts

		private GalleryEnabledHandler dc;
		protected System.Windows.Forms.ToolTip m_ToolTip;
		private System.Collections.ArrayList m_Buttons;
		private ToolBarBtn m_ButtonOverlay;
		private ToolBarBtn m_ButtonMaxProj;
		private ToolBarBtn m_ButtonOrthoSectioning;
		private ToolBarBtn m_ButtonGallery;
		private CommandViewerMaxProjection m_MaxProjectionCommand;
		private CommandViewerUndoMaxProjection m_UndoMaxProjectionCommand;
		private CommandViewerOnlineMaxProjection m_OnlineMaxProjectionCommand;
		private CommandViewerUndoOnlineMaxProjection m_UndoOnlineMaxProjectionCommand;
		private int m_CurrentImageDimCount = 2;

		private eButtonOrientation m_eButtonOrientation;

		private IObserver m_Observer;
		private ITSubjectEntry<FilterPlugin[]> m_FilterPluginsEntry;
		private ITSubjectEntry<bool> m_GalleryEnabledEntry;
		private ITSubjectEntry<bool> m_HistogramEnabledEntry;
		private ViewerControl.SubjectNode m_ViewerSubject;
		private GUISubjectNode m_GUISubject;
		private EAvailableButtons m_AvailableButtons;
		private DMImageDescription m_CurrentImageDescription;
		private Point m_StartDrawPoint;
		#endregion

		////////////////////////////////////////////////
		#region Public Construction/Destruction
		//if no available button is set the default behavior is to use the overlay button
		public ViewerButtonsChannel(ViewerControl.SubjectNode viewerSubject)
			: this(viewerSubject, EAvailableButtons.eOverlay)
		{
		}

		public ViewerButtonsChannel(ViewerControl.SubjectNode viewerSubject, EAvailableButtons availableButtons)
		{
			m_ViewerSubject = viewerSubject;
			m_GUISubject = GUISubjectNode.Instance;
			// Only the multiple-viewer subject provides plugin, gallery and histogram entries;
			// otherwise they stay null and their features are unavailable.
			if ((object)viewerSubject is ViewerControlMultiple.SubjectNode)
			{
				m_FilterPluginsEntry = ((object)viewerSubject as ViewerControlMultiple.SubjectNode).FilterPlugins;
				m_GalleryEnabledEntry = ((object)viewerSubject as ViewerControlMultiple.SubjectNode).GalleryEnabled;
				m_HistogramEnabledEntry = ((object)viewerSubject as ViewerControlMultiple.SubjectNode).HistogramEnabled;
			}
			m_AvailableButtons = availableButtons;

			m_Observer = SubjectManager.CreateObserver("ViewerButtonsChannel");
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
			{
				// Registrate us for the SubjectEntries that we are interested in...
				m_Observer.Register(m_ViewerSubject.ChannelCount);
				m_Observer.Register(m_ViewerSubject.ActiveChannels);
				m_Observer.Register(m_ViewerSubject.Overlay);
				m_Observer.Register(m_ViewerSubject.OrthoSectioning);
				m_Observer.Register(m_ViewerSubject.MaxProjection);
				m_Observer.Register(m_ViewerSubject.ShowChannelButtons);
				m_Observer.Register(m_GUISubject.IsProductCodeELF);
				m_Observer.Register(m_GUISubject.IsAF6000EWithoutLicense);
				m_ToolTip = new System.Windows.Forms.ToolTip();
				m_ToolTip.AutoPopDelay = 5000;
				m_ToolTip.InitialDelay = 300;
				m_ToolTip.ReshowDelay = 500;
				m_ToolTip.ShowAlways = true;
				//online maximum projection part
				m_Observer.Register(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentOnlineProjectionDCImageID);
				if (m_FilterPluginsEntry != null)
				{
					m_Observer.Register(m_FilterPluginsEntry);
				}
				if (m_GalleryEnabledEntry != null)
				{
					m_Observer.Register(m_GalleryEnabledEntry);
				}
				if (m_HistogramEnabledEntry != null)
				{
					m_Observer.Register(m_HistogramEnabledEntry);
				}
			}

			SetStyle(ControlStyles.UserPaint, true);
			SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			SetStyle(ControlStyles.DoubleBuffer, true);
			eOrientation = eButtonOrientation.Vertical;
			m_Buttons = new ArrayList();
			CreateAllButtons();
			//if a max projection button is enabled create creating the command to show max projections
			if ((m_AvailableButtons & EAvailableButtons.eMaxProjection) != 0)
			{
				m_MaxProjectionCommand = new CommandViewerMaxProjection(m_ViewerSubject);
				m_UndoMaxProjectionCommand = new CommandViewerUndoMaxProjection(m_ViewerSubject);
				m_Observer.Register(m_ViewerSubject.MaxProjectionButtonEnabled);
				m_MaxProjectionCommand.m_FastMaxProjectionFilter.frameEvent += new FastMaxProjectionFilter.__Delegate_frameEvent(DoCancelTest);
				//online max project
				m_OnlineMaxProjectionCommand = new CommandViewerOnlineMaxProjection(m_ViewerSubject);
				m_UndoOnlineMaxProjectionCommand = new CommandViewerUndoOnlineMaxProjection(m_ViewerSubject);
			}
			// The image ID is observed only when some button depends on the image dimensions.
			if ((m_AvailableButtons & (EAvailableButtons.eGallery | EAvailableButtons.eMaxProjection | EAvailableButtons.eOrthoSectioning)) != 0)
			{
				m_Observer.Register(m_ViewerSubject.CurrentImageID);
			}
			// Initial visibility follows the shared entry; later changes arrive through
			// OnUpdateObserver.
			Visible = m_ViewerSubject.ShowChannelButtons.Get();
		}
		#endregion

		///////////////////////////////////////
		#region Public Interface/ eventhandling

		//Event raised when the gallery state of the gallery button changes.
		public event GalleryEnabledHandler GalleryEnabled
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add { dc += value; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove { dc -= value; }
		}

		protected override void Dispose(bool disposing)
		{
			// Meaning: this is a guard against calling Dispose() on something
			// that wasn't properly Constructed (i.e. threw exception in the CTOR)
			if (m_Observer != null)
			{
				m_Observer.Dispose();
			}

			RemoveAllButtons();
			base.Dispose(disposing);

			if (m_Observer != null)
			{
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
		}

		#region Internal Properties

		/// <summary>
		/// Get the total height of all buttons including the distance between the buttons
		/// </summary>
		[Browsable(false)]
		public int AllButtonsHeight
		{
			get
			{
				int iRet = 0;
				// Every button adds its size plus nButtonDist. Example: three 24-pixel buttons
				// give 3 * (24 + 6) = 90.
				if (m_Buttons.Count > 0)
				{
					for (int i = 0; i < m_Buttons.Count; i++)
					{
						ToolBarBtn tBtn = (ToolBarBtn)m_Buttons[i];
						iRet += tBtn.Height + nButtonDist;
					}
				}
				return iRet;
			}
		}

		/// <summary>
		/// Determines the width of all buttons including the distance between the buttons
		/// </summary>
		[Browsable(false)]
		public int AllButtonsWidth
		{
			get
			{
				int iRet = 0;
				if (m_Buttons.Count > 0)
				{
					for (int i = 0; i < m_Buttons.Count; i++)
					{
						ToolBarBtn tBtn = (ToolBarBtn)m_Buttons[i];
						iRet += tBtn.Width + nButtonDist;
					}
				}
				return iRet;
			}
		}

		public eButtonOrientation eOrientation
		{
			get { return m_eButtonOrientation; }
			set { m_eButtonOrientation = value; }
		}
		#endregion


		#endregion

		#region Protected Overrides
		protected override void OnParentBackColorChanged(EventArgs e)
		{
			base.OnParentBackColorChanged(e);
			if (Parent != null)
			{
				this.BackColor = Parent.BackColor;
			}
		}

		protected override void OnBackColorChanged(EventArgs e)
		{
			base.OnBackColorChanged(e);
			if (Parent != null)
			{
				this.BackColor = Parent.BackColor;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			
			LMSColor col = new LMSColor(Enabled);
			Pen borderPen = new Pen(col.GetSignalGray());
			borderPen.Width = 2f;

			if (eOrientation == eButtonOrientation.Vertical)
			{
				int iX = ClientRectangle.X;
				int iY = m_StartDrawPoint.Y;

				//loop through all subbuttons and adjust their position
				int iButtonHeight = 0;
				for (int i = 0; i < m_Buttons.Count; i++)
				{
					ToolBarBtn tBtn = (ToolBarBtn)m_Buttons[i];
					iButtonHeight = tBtn.Height;
					int iTmpX = 0;
					// Buttons are right-aligned with nButtonDist of margin, and pinned to the left
					// edge if the control is too narrow.
					if (ClientRectangle.Width - tBtn.Width - nButtonDist > 0)
					{
						iTmpX = ClientRectangle.Width - tBtn.Width - nButtonDist;
					}
					// A button is refreshed only when its place changes: under Mono refreshing a
					// button repaints this control too, which would come back here.
					bool bMoved = tBtn.Location != new Point(iX + iTmpX, iY);
					tBtn.Location = new Point(iX + iTmpX, iY);
					iY = tBtn.Bottom + nButtonDist;
					if (bMoved) tBtn.Refresh();
				}
				// Separator ticks start 3 pixels above the first button and use the last button's
				// height as the step for all rows, one more tick than buttons.
				iY = m_StartDrawPoint.Y - 3;
				if (m_Buttons.Count > 0)
				{
					for (int i = 0; i < m_Buttons.Count + 1; i++)
					{
						g.DrawLine(borderPen, new Point(ClientRectangle.Right, iY), new Point(ClientRectangle.Right - nButtonDist, iY));
						iY += (iButtonHeight + nButtonDist);
					}
				}
			} //if vertical orientation is enabled
			else if (eOrientation == eButtonOrientation.Horizontal)
			{
				int iX = ClientRectangle.Y;
				int iY = m_StartDrawPoint.X;

				//Draws the separators for the buttons
				int iButtonWidth = 0;
				for (int i = 0; i < m_Buttons.Count; i++)
				{
					ToolBarBtn tBtn = (ToolBarBtn)m_Buttons[i];
					iButtonWidth = tBtn.Width;
					// Bottom alignment offset: (6 - 2) / 2 = 2 pixels, or 0 when the button does
					// not fit the height.
					int iHeight = (int)((nButtonDist - borderPen.Width) / 2);
					if (iHeight > ClientRectangle.Height - tBtn.Height)
					{
						iHeight = 0;
					}
					else
					{
						iHeight = ClientRectangle.Height - tBtn.Height - iHeight;
					}
					tBtn.Location = new Point(iY, iX + iHeight);
					iY = tBtn.Right + nButtonDist;
				}
				iY = m_StartDrawPoint.X - 3;
				for (int i = 0; i < m_Buttons.Count + 1; i++)
				{
					g.DrawLine(borderPen, new Point(iY, ClientRectangle.Bottom), new Point(iY, ClientRectangle.Bottom - 15));
					iY += (iButtonWidth + nButtonDist);
				}
			}
		}
		protected override void OnSizeChanged(EventArgs e)
		{
			// Buttons start 12 pixels in from the top-left; SetControlSize and OnPaint both rely
			// on this point.
			m_StartDrawPoint = new Point(ClientRectangle.X + 12, ClientRectangle.Y + 12);
			base.OnSizeChanged(e);
		}

		#endregion

		////////////////////////////////////////
		#region Private Methods needed for the controll
		
		//Creates all buttons
		private void CreateAllButtons()
		{
			int iChannelCount = m_ViewerSubject.ChannelCount.Get();
			uint uiActiveChannels = m_ViewerSubject.ActiveChannels.Get();

			int iActiveChannelCount = 0;
			for (int i = 0; i < iChannelCount; i++)
			{
				if ((uiActiveChannels & (1 << i)) != 0)
				{
					iActiveChannelCount++;
				}
			}

			// With zero channels no buttons are built at all, not even overlay, projection or
			// gallery, and the control size is left unchanged.
			if (iChannelCount > 0)
			{
				ToolBarBtn tButton = null; // Dummy to save last button to re-set control size to its size
				int i;
				//create default channel buttons
				for (i = 1; i <= iChannelCount; i++)
				{
					tButton = CreateChannelButton(i.ToString());
					tButton.CheckState = (0 != (uiActiveChannels & 1 << i - 1));
					tButton.Index = m_Buttons.Count;
					m_Buttons.Add(tButton);
					Controls.Add(tButton);
					m_ToolTip.SetToolTip(tButton, "Show channel " + i.ToString());
				}
				//create the overlay button
				if ((m_AvailableButtons & EAvailableButtons.eOverlay) != 0 && iActiveChannelCount > 1)
				{
					m_ButtonOverlay = CreateOverlayButton();
					m_ButtonOverlay.CheckState = m_ViewerSubject.Overlay.Get();
					m_ButtonOverlay.Index = m_Buttons.Count;
					m_Buttons.Add(m_ButtonOverlay);
					Controls.Add(m_ButtonOverlay);
					m_ToolTip.SetToolTip(m_ButtonOverlay, "Show overlay image of selected channels");
				}
				//create buttons for the filter plugins that are found by the AddinLoader
				if (m_FilterPluginsEntry != null)
				{
					FilterPlugin[] filterPlugins = m_FilterPluginsEntry.Get();
					for (i = 0; i < filterPlugins.Length; i++)
					{
						tButton = CreateFilterPluginButton(filterPlugins[i]);
						// Plugin buttons use the plugin array index as Index, not the list
						// position, because OnFilterPluginButtonClicked uses Index to look up the
						// plugin in the array.
						tButton.Index = i;
						m_Buttons.Add(tButton);
						Controls.Add(tButton);
					}
				}

				//create fix max projection button
				if ((m_AvailableButtons & EAvailableButtons.eMaxProjection) != 0
					&& m_CurrentImageDimCount > 2)
				{
					m_ButtonMaxProj = CreateMaxProjButton();
					m_ButtonMaxProj.CheckState = m_ViewerSubject.MaxProjection.Get();
					m_ButtonMaxProj.Enabled = m_ViewerSubject.MaxProjectionButtonEnabled.Get();

					m_ButtonMaxProj.Index = m_Buttons.Count;
					m_Buttons.Add(m_ButtonMaxProj);
					Controls.Add(m_ButtonMaxProj);
					m_ToolTip.SetToolTip(m_ButtonMaxProj, "Maximum projection");
				}

				bool bELF = m_GUISubject.IsProductCodeELF.Get() || m_GUISubject.IsAF6000EWithoutLicense.Get();

				//create ortho sectioning button
				if ((m_AvailableButtons & EAvailableButtons.eOrthoSectioning) != 0
					&& m_CurrentImageDimCount == 3
					&& m_CurrentImageDescription.HasDimension(EDimIdentifier.DimIdX)
					&& m_CurrentImageDescription.HasDimension(EDimIdentifier.DimIdY)
					&& m_CurrentImageDescription.HasDimension(EDimIdentifier.DimIdZ)
					&& !bELF)
				{
					m_ButtonOrthoSectioning = CreateOrthoSectioningButton();
					m_ButtonOrthoSectioning.CheckState = m_ViewerSubject.OrthoSectioning.Get();
					m_ButtonOrthoSectioning.Index = m_Buttons.Count;

					// Ortho sectioning and max projection exclude each other; the button stays
					// disabled while the projection is checked. m_ButtonMaxProj keeps its last
					// reference across rebuilds, so it can still point to an earlier button.
					m_ButtonOrthoSectioning.Enabled = (m_ButtonMaxProj == null || !m_ButtonMaxProj.CheckState);

					m_Buttons.Add(m_ButtonOrthoSectioning);
					Controls.Add(m_ButtonOrthoSectioning);
					m_ToolTip.SetToolTip(m_ButtonOrthoSectioning, "Orthogonal sectioning");
				}

				//create gallery button
				if ((m_AvailableButtons & EAvailableButtons.eGallery) != 0
					&& m_CurrentImageDimCount > 2)
				{
					m_ButtonGallery = CreateGalleryButton();
					// Assumes the gallery and histogram entries exist whenever eGallery is
					// requested, which the constructor ensures only for a
					// ViewerControlMultiple.SubjectNode.
					m_ButtonGallery.CheckState = m_GalleryEnabledEntry.Get();

					//if histogram is enabled the gallery mode must be deactivated
					if (m_HistogramEnabledEntry.Get())
					{
						m_ButtonGallery.Enabled = false;
					}
					else
					{
						m_ButtonGallery.Enabled = true;
					}

					m_ButtonGallery.Index = m_Buttons.Count;
					m_Buttons.Add(m_ButtonGallery);
					Controls.Add(m_ButtonGallery);
					m_ToolTip.SetToolTip(m_ButtonGallery, "Show gallery");
				}//end gallery button creation

				// tButton is the last channel or plugin button created; the control width is taken
				// from it. It is non-null here because iChannelCount > 0 creates at least one
				// channel button.
				SetControlSize(tButton.Size);
			}
		}

		//build a default channel button
		private ToolBarBtn CreateChannelButton(string Name)
		{
			ToolBarBtn lsmToolBarbutton = new ToolBarBtn();
			lsmToolBarbutton.CheckState = false;
			lsmToolBarbutton.Click += new EventHandler(this.OnChannelButtonClicked);
			lsmToolBarbutton.BtnSize = ToolBarBtnSize.Small;
			lsmToolBarbutton.Style = ToolBarBtnStyle.WindowsStandard;
			lsmToolBarbutton.SetButtonBorder(ToolBarBtnBorder.VektorMerge);
			lsmToolBarbutton.Text = Name;
			lsmToolBarbutton.ForeColor = Color.White;

			return lsmToolBarbutton;
		}

		//create a overlay button
		private ToolBarBtn CreateOverlayButton()
		{
			ToolBarBtn lsmToolBarbutton = new ToolBarBtn();
			lsmToolBarbutton.CheckState = false;
			lsmToolBarbutton.Click += new EventHandler(this.OnOverlayButtonClicked);
			lsmToolBarbutton.BtnSize = ToolBarBtnSize.Small;
			lsmToolBarbutton.Style = ToolBarBtnStyle.WindowsStandard;
			lsmToolBarbutton.SetButtonBorder(ToolBarBtnBorder.VektorMerge);
			lsmToolBarbutton.Image = (System.Drawing.Bitmap)ResLibrary.ResObj.Instance.GetObject("ID_ICON_Overlay_24x24");
			lsmToolBarbutton.ForeColor = Color.White;

			return lsmToolBarbutton;
		}

		//create filter plugin button
		private ToolBarBtn CreateFilterPluginButton(FilterPlugin filterPlugin)
		{
			ToolBarBtn lsmToolBarbutton = new ToolBarBtn();
			lsmToolBarbutton.CheckState = filterPlugin.bActive;
			lsmToolBarbutton.Click += new EventHandler(this.OnFilterPluginButtonClicked);
			lsmToolBarbutton.BtnSize = ToolBarBtnSize.Small;
			lsmToolBarbutton.Style = ToolBarBtnStyle.WindowsStandard;
			lsmToolBarbutton.SetButtonBorder(ToolBarBtnBorder.VektorMerge);
			lsmToolBarbutton.Text = filterPlugin.Label;
			lsmToolBarbutton.ForeColor = Color.White;

			return lsmToolBarbutton;
		}

		//create the projection button with the ID_ICON_Projection_fix_max_24x24 icon
		private ToolBarBtn CreateMaxProjButton()
		{
			ToolBarBtn lsmToolBarbutton = new ToolBarBtn();
			lsmToolBarbutton.CheckState = false;
			lsmToolBarbutton.Click += new EventHandler(this.OnMaxProjButtonClicked);
			lsmToolBarbutton.BtnSize = ToolBarBtnSize.Small;
			lsmToolBarbutton.Style = ToolBarBtnStyle.WindowsStandard;
			lsmToolBarbutton.SetButtonBorder(ToolBarBtnBorder.VektorMerge);
			lsmToolBarbutton.Image = (System.Drawing.Bitmap)ResLibrary.ResObj.Instance.GetObject("ID_ICON_Projection_fix_max_24x24");
			lsmToolBarbutton.ForeColor = Color.White;

			return lsmToolBarbutton;
		}

		//create othogonal sectioning button with the image ID_ICON_OrthoSectioning_24x24
		private ToolBarBtn CreateOrthoSectioningButton()
		{
			ToolBarBtn lsmToolBarbutton = new ToolBarBtn();
			lsmToolBarbutton.CheckState = false;
			lsmToolBarbutton.Click += new EventHandler(this.OnOrthoSectioningButtonClicked);
			lsmToolBarbutton.BtnSize = ToolBarBtnSize.Small;
			lsmToolBarbutton.Style = ToolBarBtnStyle.WindowsStandard;
			lsmToolBarbutton.SetButtonBorder(ToolBarBtnBorder.VektorMerge);
			lsmToolBarbutton.Image = (System.Drawing.Bitmap)ResLibrary.ResObj.Instance.GetObject("ID_ICON_OrthoSectioning_24x24");
			lsmToolBarbutton.ForeColor = Color.White;

			return lsmToolBarbutton;
		}
		//create the gallery button and assign the buttons handler
		private ToolBarBtn CreateGalleryButton()
		{
			ToolBarBtn lsmToolBarbutton = new ToolBarBtn();
			//distinguish if gallery mode is enabled by default checkstate false
			lsmToolBarbutton.CheckState = m_GalleryEnabledEntry.Get();
			lsmToolBarbutton.Click += new EventHandler(this.OnGalleryButtonClicked);
			lsmToolBarbutton.BtnSize = ToolBarBtnSize.Small;
			lsmToolBarbutton.Style = ToolBarBtnStyle.WindowsStandard;
			lsmToolBarbutton.SetButtonBorder(ToolBarBtnBorder.VektorMerge);
			lsmToolBarbutton.Image = (System.Drawing.Bitmap)ResLibrary.ResObj.Instance.GetObject("ID_ICON_Gallery_24x24");
			lsmToolBarbutton.ForeColor = Color.White;
			return lsmToolBarbutton;
		}

		//removes all buttons
		private void RemoveAllButtons()
		{
			if (m_Buttons.Count == 0)
				return;
			for (int i = 0; i < m_Buttons.Count; i++)
			{
				ToolBarBtn tBtn = (ToolBarBtn)m_Buttons[i];
				RemoveButton(tBtn);
			}
			m_Buttons.Clear();
		}

		//removes the corresponding button and its handler
		private void RemoveButton(ToolBarBtn Btn)
		{
			// Removing every handler is harmless for handlers that were never attached, so one
			// routine serves every button kind.
			Btn.Click -= new EventHandler(this.OnChannelButtonClicked);
			Btn.Click -= new EventHandler(this.OnFilterPluginButtonClicked);
			Btn.Click -= new EventHandler(this.OnGalleryButtonClicked);
			Btn.Click -= new EventHandler(this.OnMaxProjButtonClicked);
			Btn.Click -= new EventHandler(this.OnOrthoSectioningButtonClicked);
			Btn.Click -= new EventHandler(this.OnOverlayButtonClicked);
			Controls.Remove(Btn);
			Btn.Dispose();
		}

		//sets the control size corresponding to the vertical or horizontal mode
		private void SetControlSize(System.Drawing.Size ButtonSize)
		{
			if (eOrientation == eButtonOrientation.Vertical)
			{
				// Height covers the start offset, all buttons with their gaps, and a final gap;
				// width is the last button plus 12 pixels.
				Height = m_StartDrawPoint.Y + AllButtonsHeight + nButtonDist;
				Width = ButtonSize.Width + 12;
			}
			if (eOrientation == eButtonOrientation.Horizontal)
			{
				Width = m_StartDrawPoint.X + AllButtonsWidth + nButtonDist;
				Height = ButtonSize.Height;
			}
		}
		#endregion

		//////////////////////////////
		#region observer update and entries

		// Observer: On Entry Changed
		// The update-calls (HasEntryChanged) to the DataChangeEventManager are needed to let the SubjectNode know
		// that it's entry connected to this control has been changed by the user. It is necessary when its connected
		// to a ViewerSubjectNode, otherwise the MultipleViewerSubjNode wont get the event.
		// The other calls (Set) are setting the entry connected to this control.
		private void OnUpdateObserver(object sender, EventArgs e)
		{
			//Init flags
			bool bUpdateContolSize = false;
			bool bUpdateButtons = false;

			if (m_Observer.HasEntryChanged(m_ViewerSubject.ShowChannelButtons))
			{
				Visible = m_ViewerSubject.ShowChannelButtons.Get(); 
			}

			if (m_Observer.HasEntryChanged(m_ViewerSubject.ChannelCount) == true)
			{
				int iChannelCount = (int)m_ViewerSubject.ChannelCount.Get();
				bUpdateContolSize = true;
				bUpdateButtons = true;
			} //if  ==ChannelCount

			if (m_Observer.HasEntryChanged(m_ViewerSubject.ActiveChannels) == true)
			{
				uint activeChannelMask = m_ViewerSubject.ActiveChannels.Get();
				bUpdateButtons |= ProcessActiveChanneMask(activeChannelMask);
				bUpdateContolSize = true;
			} //if active channels

			if (m_Observer.HasEntryChanged(m_ViewerSubject.Overlay) == true)
			{
				if (m_ButtonOverlay != null)
				{
					m_ButtonOverlay.CheckState = m_ViewerSubject.Overlay.Get();
				}
				bUpdateContolSize = true;
			}

			if ((m_AvailableButtons & (EAvailableButtons.eGallery | EAvailableButtons.eMaxProjection | EAvailableButtons.eOrthoSectioning)) != 0
				&& m_Observer.HasEntryChanged(m_ViewerSubject.CurrentImageID) == true) 
			{
				int iImgId = (int)m_ViewerSubject.CurrentImageID.Get();
				DMImage image = DataManager.RetrieveImage(iImgId);
				
				// Images without a parent element are ignored; the dimension count and buttons
				// keep their previous state.
				if(image != null)
				{
					if (image.GetParentElement() != null)
					{
						m_CurrentImageDimCount = image.GetImageDescription().NumberOfDimensions;
						m_CurrentImageDescription = image.GetImageDescription();
						// A new image always resets max projection and keeps ortho sectioning and
						// gallery only if the new image still supports them. These Set calls feed
						// back into this handler through the observer.
						m_ViewerSubject.MaxProjection.Set(false);
						m_ViewerSubject.OrthoSectioning.Set(m_CurrentImageDimCount == 3
								&& image.GetImageDescription().HasDimension(EDimIdentifier.DimIdX)
								&& image.GetImageDescription().HasDimension(EDimIdentifier.DimIdY)
								&& image.GetImageDescription().HasDimension(EDimIdentifier.DimIdZ)
								&& m_ViewerSubject.OrthoSectioning.Get());
						if (m_GalleryEnabledEntry != null && m_HistogramEnabledEntry != null)
						{
							m_GalleryEnabledEntry.Set(m_CurrentImageDimCount > 2
										&& m_GalleryEnabledEntry.Get()
										&& !m_HistogramEnabledEntry.Get());
						}
						bUpdateButtons = true;
						bUpdateContolSize = true;
					}//if (image.GetParentElement() != null)
				}
			}

			if (m_Observer.HasEntryChanged(m_ViewerSubject.OrthoSectioning) == true)
			{
				if (m_ButtonOrthoSectioning != null)
				{
					m_ButtonOrthoSectioning.CheckState = m_ViewerSubject.OrthoSectioning.Get();
				}
				bUpdateContolSize = true;
			}

			//used by orthogonal sectioning
			if (m_ButtonMaxProj != null)
			{
				//enable / disable fixed max projection button
				if (m_Observer.HasEntryChanged(m_ViewerSubject.MaxProjection) == true)
				{
					m_ButtonMaxProj.CheckState = m_ViewerSubject.MaxProjection.Get();
					bUpdateContolSize = true;
				}

				//enable / disable fixed max projection button
				if (m_Observer.HasEntryChanged(m_ViewerSubject.MaxProjectionButtonEnabled))
				{
					m_ButtonMaxProj.Enabled = (bool)m_ViewerSubject.MaxProjectionButtonEnabled.Get();

					//disable max projection if it reqirements arent fullfilled
					if (!m_ButtonMaxProj.Enabled && m_ButtonMaxProj.CheckState)
					{
						m_ViewerSubject.MaxProjection.Set(false);
					}
				}
			}
			//disable/enables gallery button
			if (m_Observer.HasEntryChanged(m_GalleryEnabledEntry) == true)
			{
				if (m_ButtonGallery != null)
				{
					m_ButtonGallery.CheckState = m_GalleryEnabledEntry.Get();
					//fires event for the function in ViewerButtonsControl
					if (dc != null)
						dc(this, m_ButtonGallery.CheckState);
				}
				bUpdateContolSize = true;
			}
			//disable/enables gallery button
			if (m_Observer.HasEntryChanged(m_HistogramEnabledEntry) == true)
			{
				if (m_HistogramEnabledEntry != null && m_ButtonGallery != null)
				{
					if (m_HistogramEnabledEntry.Get())
					{
						m_ButtonGallery.Enabled = false;
					}
					else
					{
						m_ButtonGallery.Enabled = true;
					}
				}
				bUpdateContolSize = true;
			}
			if (m_Observer.HasEntryChanged(m_FilterPluginsEntry) == true)
			{
				bUpdateButtons = true;
				bUpdateContolSize = true;
			} //if filterPluginsEntry

			// Reapplies the online projection each time the acquisition publishes a new projection
			// image, but only while projection is on and the image ID is non-zero.
			if (m_Observer.HasEntryChanged(HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentOnlineProjectionDCImageID)
				&& m_ViewerSubject.MaxProjection.Get()
				&& HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive.Get()
				&& (uint)HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentOnlineProjectionDCImageID.Get() != 0)
			{
				m_OnlineMaxProjectionCommand.Do();
			}

			//If "IsProductCodeELF" or "IsAF6000EWithoutLicense" were changed and ortho sectioning is enabled
			//than it is necessary to remove or add the orthosectioning button dependingon what was changed
			if (m_Observer.HasEntryChanged(m_GUISubject.IsProductCodeELF)
				|| m_Observer.HasEntryChanged(m_GUISubject.IsAF6000EWithoutLicense))
			{
				if ((m_AvailableButtons & EAvailableButtons.eOrthoSectioning) != 0)
				{
					// The ortho button is present exactly when its reference is still in
					// m_Buttons; a rebuild is needed only when license state and presence
					// disagree.
					bool bEnabled = false;
					//check if orthogonal sectioning is enabled
					for (int i = 0; i < m_Buttons.Count; i++)
					{
						ToolBarBtn tBtn = (ToolBarBtn)m_Buttons[i];
						if (tBtn == m_ButtonOrthoSectioning)
						{
							bEnabled = true;
						}
					}
					bool bELF = m_GUISubject.IsProductCodeELF.Get() || m_GUISubject.IsAF6000EWithoutLicense.Get();
					//if it is active and product code or AF6000E without license ist set the orthosectioning has to be hidden
					if (bEnabled == true)
					{
						if (bELF == true)
						{
							bUpdateButtons = true;
							bUpdateContolSize = true;
						}
					}//if licence is enabled and no Name = "ELF" license and button not visible
					if (bEnabled == false && !bELF)
					{
						bUpdateButtons = true;
						bUpdateContolSize = true;
					}
				}
			}

			//Update Buttons (recreate)
			if (bUpdateButtons == true)
			{
				// Buttons are rebuilt, never patched, so every button reference and Index is
				// recomputed from the current subject state.
				RemoveAllButtons();
				CreateAllButtons();
			}

			//Update Control size
			if (bUpdateContolSize)
			{
				this.Refresh();
			}

		}//update handler
		#endregion

		#region ActiveChannels Update
		private bool ProcessActiveChanneMask(uint activeChannelMask)
		{
			//investigate the active channels that are set
			int iChannelCount = m_ViewerSubject.ChannelCount.Get();
			int iActiveChannels = 0;
			bool bUpdateControl = false;
			for (int i = 0; i < iChannelCount; i++)
			{
				if ((activeChannelMask & (1 << i)) != 0)
				{
					iActiveChannels++;
				}
			}
			//create the overlay button if more than 1 channel is selected and it is not existing
			//remove it if less than 2 active channels are left and it is existing
			if (((iActiveChannels > 1) && (!m_Buttons.Contains(m_ButtonOverlay)))
				|| ((iActiveChannels <= 1) && (m_Buttons.Contains(m_ButtonOverlay))))
			{
				// Overlay is turned off when its button is about to disappear, so the viewer does
				// not stay in overlay mode with no way to leave it.
				if (iChannelCount > 1)//if overlay is existing in the non baseElement version and set reset it
				{
					if (m_Buttons.Contains(m_ButtonOverlay))
					{
						m_ViewerSubject.Overlay.Set(false);
						// Pushes the overlay change at once, before the caller rebuilds the
						// buttons.
						SubjectManager.Update();
					}
				}
				bUpdateControl = true;
			}

			for (int i = 0; i < m_Buttons.Count; i++)
			{
				ToolBarBtn tBtn = (ToolBarBtn)m_Buttons[i];
				if (tBtn != m_ButtonOverlay
						&& tBtn != m_ButtonMaxProj
						&& tBtn != m_ButtonGallery
						&& tBtn != m_ButtonOrthoSectioning
						&& i < iChannelCount)
				{
					// Uses the list position as the channel bit, which holds only for the leading
					// channel buttons. Buttons past the channel count, such as filter plugin
					// buttons, are skipped.
					tBtn.CheckState = (0 != (activeChannelMask & 1 << i));
				}
			}
			return bUpdateControl;
		}
		#endregion

		#region Button Handler

		//handles the click event for the channel buttons
		private void OnChannelButtonClicked(object sender, EventArgs e)
		{
			uint aC = m_ViewerSubject.ActiveChannels.Get();
			int iChannelCount = m_ViewerSubject.ChannelCount.Get();
			int newActiveChannelsCount = 0;
			for (int i = 0; i < iChannelCount; i++)
			{
				if ((aC & (1 << i)) != 0)
				{
					newActiveChannelsCount++;
				}
			}
			ToolBarBtn tBtn = (ToolBarBtn)sender;
			if (tBtn.CheckState == true)
			{
				if ((aC & (1 << tBtn.Index)) == 0)
				{
					// The mask bit is chosen by the button's Index, which equals its position in
					// m_Buttons; channel buttons are added first, so Index 0..count-1 matches
					// channel bits 0..count-1. Example: button "3" has Index 2 and toggles bit 2
					// (value 4).
					aC |= (uint)(1u << tBtn.Index);
				}
			}
			else
			{
				if ((aC & (1 << tBtn.Index)) != 0)
				{
					// At least one channel must stay active: unchecking the last active channel
					// re-checks its button and leaves the mask unchanged.
					if (newActiveChannelsCount > 1)
					{
						aC &= (uint)~(1u << tBtn.Index);
					}
					else
					{
						tBtn.CheckState = true;
					}
				}
			}
			m_ViewerSubject.ActiveChannels.Set(aC);
			// The mask is applied locally right away, so the buttons and overlay match before
			// observers are notified.
			ProcessActiveChanneMask(aC);
			this.Refresh();
			SubjectManager.Update();
		}

		//handles the click event for the overlay button
		private void OnOverlayButtonClicked(object sender, EventArgs e)
		{
			m_ViewerSubject.Overlay.Set(m_ButtonOverlay.CheckState);
			SubjectManager.Update();
		}

		//handles the click event for the filterplugins buttons
		private void OnFilterPluginButtonClicked(object sender, EventArgs e)
		{
			FilterPlugin[] filterPlugins = m_FilterPluginsEntry.Get();
			ToolBarBtn tBtn = (ToolBarBtn)sender;
			// Guards against a button left over from an older plugin array that is longer than the
			// current one.
			if (tBtn.Index < filterPlugins.Length)
			{
				filterPlugins[tBtn.Index].bActive = tBtn.CheckState;
			}
			m_FilterPluginsEntry.Set(filterPlugins);
			SubjectManager.Update();
		}

		/// <summary>
		/// This method is called by the event frameEvent.
		/// This means that on every FastMaxProjectionFilter processed frame this method is called.
		/// Using this method for the check if now the cancel button has been pressed. So it will be
		/// last called if the FastMaxProjectionFilter is finished.
		/// </summary>
		public void DoCancelTest()
		{
			try
			{
				MSG cMSG = new MSG();
				// Polls and removes pending left-click messages for the projection button only; a
				// button-up during filtering asks the filter to stop. Runs on the filter's frame
				// callback.
				WindowsAPI.PeekMessage
				(
					ref cMSG,
					m_ButtonMaxProj.Handle.ToInt32(),
					(uint)WindowMessages.WM_LBUTTONDOWN,
					(uint)WindowMessages.WM_LBUTTONUP,
					(uint)PeekMessageRemove.PM_REMOVE
				);
				if (cMSG.message == (int)WindowMessages.WM_LBUTTONUP)
				{
					m_MaxProjectionCommand.m_FastMaxProjectionFilter.StopExecution = true;
				}
			} //try
			catch (Exception)
			{
				//Failed DoCancelTest, no canceling possible
			} //catch
		}

		//handles the click event for the projection buttons (currently only the fix one that is available)
		private void OnMaxProjButtonClicked(object sender, EventArgs e)
		{
			m_ViewerSubject.MaxProjection.Set(m_ButtonMaxProj.CheckState);
			// The shared entry is set before the command runs, so observers see the requested
			// state even if the projection later fails.
			SubjectManager.Update();
			if (m_ButtonMaxProj.CheckState == true && m_MaxProjectionCommand != null)
			{
				{
					//uncheck gallery if max projection is selected and disable it
					if (m_ButtonGallery != null)
					{
						if (m_ButtonGallery.CheckState == true)
						{
							m_ButtonGallery.CheckState = false;
							OnGalleryButtonClicked(this, null);
						}
						// Gallery stays usable under projection only for images with more than
						// three dimensions.
						m_ButtonGallery.Enabled = m_CurrentImageDimCount > 3;
					}
					//uncheck ortho sectioning if max projection is selected and disable it
					if (m_ButtonOrthoSectioning != null)
					{
						if (m_ButtonOrthoSectioning.CheckState == true)
						{
							m_ButtonOrthoSectioning.CheckState = false;
							// Calling the click handler directly pushes the unchecked state into
							// the shared entry, just as a user click would.
							OnOrthoSectioningButtonClicked(this, null);
						}
						m_ButtonOrthoSectioning.Enabled = false;
					}

					//online max projection part
					if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive.Get()
						&& HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentOnlineProjectionDCImageID.Get() !=
						0)
					{
						// Online projection takes priority over the offline filter while
						// acquisition provides a projection image.
						m_OnlineMaxProjectionCommand.Do();
						return;
					}
					//start FastMaxProjectionFilter
					if (!m_MaxProjectionCommand.Do())
					{
						//if failed disable maxprojection switch and the corresponding entry
						m_ButtonMaxProj.CheckState = false;
						m_ViewerSubject.MaxProjection.Set(m_ButtonMaxProj.CheckState);
						SubjectManager.Update();
						return;
					}
				}
			}
			//disable fix max projection if switch is not checked
			else if (m_ButtonMaxProj.CheckState == false && m_UndoMaxProjectionCommand != null)
			{
				if (HWServerConnection.ServerStateNode_Root.Instance.Acquire.IsOnlineMaxProjectionActive.Get()
					&& HWServerConnection.ServerStateNode_Root.Instance.Acquire.ScanUpdate.CurrentOnlineProjectionDCImageID.Get() !=
					0)
				{
					// Undo uses the same online/offline test as the do path, so the matching
					// command is reverted.
					m_UndoOnlineMaxProjectionCommand.Do();
				}
				else
				{
					m_UndoMaxProjectionCommand.Do();
				}
				if (m_ButtonGallery != null)
				{
					if (m_HistogramEnabledEntry.Get())
					{
						m_ButtonGallery.Enabled = false;
					}
					else
					{
						m_ButtonGallery.Enabled = true;
					}
				}
				if (m_ButtonOrthoSectioning != null)
				{
					m_ButtonOrthoSectioning.Enabled = true;
				}
			}
		}//end projection buttons

		//handles the click event for the ortho sectioning button
		private void OnOrthoSectioningButtonClicked(object sender, EventArgs e)
		{
			m_ViewerSubject.OrthoSectioning.Set(m_ButtonOrthoSectioning.CheckState);
			SubjectManager.Update();
		}

		private void OnGalleryButtonClicked(object sender, EventArgs e)
		{
			// Listeners are told before the entry changes; the observer update that follows raises
			// the event again with the same state.
			if (dc != null)
				dc(this, m_ButtonGallery.CheckState);
			m_GalleryEnabledEntry.Set(m_ButtonGallery.CheckState);
			SubjectManager.Update();
		}

		#endregion
	} // public class ViewerButtonsChannel : LMSBufferedUserControl
}
