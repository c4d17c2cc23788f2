/*
 * Shows a filter wheel's current filter as an image with a clickable label beneath it, and lets
 * the user pick another filter from a context menu. After construction, RegisterObserver binds a
 * filter-wheel node, registers it with this control's observer and builds the menu. Each observer
 * update event rebuilds the menu from the node. Picking a menu entry writes the new slot to the
 * node, calls the observer's Update and then refreshes only the check marks and label text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

using HWServerConnection;
using SoftwarePatterns;
using ResLibrary;
using VelmeTro.GUI;
using VelmeTro.SubControls;


namespace LASLife.Modules
{
	public class ModuleBeamPathFilter : Control
	{

		#region Member
		private IObserver						m_Observer = null;
		ServerStateNode_FilterWheel				m_FilterNode		= null;
		private PictureBox						m_PictureBox		= null;
		private LMSLinkLabel					m_LLabelFilter		= null;

		private RALVONOContextMenu					m_ContextMenu		= null;

		#endregion

		#region Constructor
		public ModuleBeamPathFilter()
		{
			m_FilterNode			= null;
			
			// Call CreateObserver as often as the module is created to have a new observer instance
			// created to avoid conflicting updates. 
			
			CreateControls();
			// The observer is created after the controls exist, so an update handler never meets a
			// missing label or menu.
			m_Observer				= SubjectManager.CreateObserver("ModuleBeamPathFilter");
			m_Observer.UpdateEvent	+= new ObserverUpdateHandler(this.OnUpdateObserver);
		}

		#endregion

		#region CleanUp

		protected override void Dispose( bool disposing )
		{
			if(m_Observer != null)			m_Observer.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		private void OnUpdateObserver(object sender, EventArgs e)
		{
			// Updates that arrive before RegisterObserver has bound a node are ignored.
			if (m_FilterNode != null)
				InitFilterWheel();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Height of the image-plus-label stack; for example, a 32-pixel image, a 20-pixel
			// label and a 200-pixel control give 62, placing the picture at y = (200 - 62) / 2 -
			// 20 = 49. This needs the image set in CreateControls.
			int height = m_PictureBox.Image.Height + 10 + m_LLabelFilter.Height;

			m_PictureBox.Location	= new System.Drawing.Point (ClientRectangle.X + 1, ClientRectangle.Y + (Height - height)/2 - 20);
			m_PictureBox.Size		= new System.Drawing.Size (Width - 2, m_PictureBox.Image.Height);
			// The label sits 5 pixels below the picture.
			m_LLabelFilter.Location	= new System.Drawing.Point (ClientRectangle.X + 1, m_PictureBox.Bottom + 5);
			m_LLabelFilter.Width	= Width - 2;
		}

		private void CreateControls ()
		{
			// Context Menu
			//
			m_ContextMenu = new RALVONOContextMenu ();

			// Beam path filter
			//
			m_PictureBox			= new PictureBox ();
			m_PictureBox.Anchor		= AnchorStyles.Top | AnchorStyles.Left ;
			m_PictureBox.SizeMode	 = PictureBoxSizeMode.CenterImage ;
			m_PictureBox.Image		= ResLibrary.ResObj.Instance.GetBitmap ("ID_Config_GreyFilter_enable");

			m_LLabelFilter			= new LMSLinkLabel ();
			m_LLabelFilter.Name		= "m_LLabelFilter";
			m_LLabelFilter.Anchor	= AnchorStyles.Top | AnchorStyles.Left ;
			m_LLabelFilter.TextAlign= System.Drawing.ContentAlignment.MiddleCenter;
			m_LLabelFilter.AutoSize = false;
			m_LLabelFilter.Text		= "Test";
			m_LLabelFilter.LinkClicked += new LinkLabelLinkClickedEventHandler(m_LLabelFilter_LinkClicked);


			Controls.Add ((Control) m_PictureBox);
			Controls.Add ((Control) m_LLabelFilter);
		}

		public void RegisterObserver (ServerStateNode_FilterWheel FilterWheelNode)
		{
			m_FilterNode = FilterWheelNode;
			m_Observer.Register (m_FilterNode);
			// The menu is built at once, without waiting for the first observer update.
			InitFilterWheel ();
		}

		private void m_LLabelFilter_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			// The menu opens just under the label, 3 pixels right and 2 down, in this control's
			// coordinates.
			if (m_ContextMenu!=null)
				m_ContextMenu.Show ((Control)this, new Point (m_LLabelFilter.Left+3, m_LLabelFilter.Bottom+2));
		}


		private void OnChangedFilter (object sender, EventArgs e)
		{
			if (m_FilterNode != null)
			{
				MenuCommand	menu = (MenuCommand) sender;			
				if (menu.Tag != null)
				{
					// The tag is the zero-based position the entry had when InitFilterWheel
					// enumerated the node.
					int  newSel = (int)menu.Tag;

					int  oldSel = (int)m_FilterNode.CurrentSlotPosition.Get();
					int  maxSel = (int)m_FilterNode.SlotIndexMax.Get ();
					int  minSel = (int)m_FilterNode.SlotIndexMin.Get ();

					// With slots 0 to 5 and slot 2 current, choosing 2 does nothing and a tag of 7
					// is rejected.
					if ((oldSel != newSel) && (maxSel >= newSel) && (minSel <= newSel))
					{
						m_FilterNode.CurrentSlotPosition.Set (newSel);
						m_Observer.Update ();

						// Only check marks and label text are refreshed here; the menu items are
						// not rebuilt.
						UpdateFilterWheel ();
					}
				}
			}
		}


		protected void InitFilterWheel ()
		{
			try 
			{
				if (m_ContextMenu != null)
				{
					if (m_FilterNode != null)
					{
						// Clearing first keeps repeated updates from adding duplicate entries.
						m_ContextMenu.MenuCommands.Clear ();

						bool canDo = (bool)m_FilterNode.CanDo.Get ();
						if (canDo == true)
						{
							int  currentSlot = (int)m_FilterNode.CurrentSlotPosition.Get ();


							// Menu index n is compared against slot position n, so the enumeration
							// order of the node's filters must match slot numbering.
							int  indexM = 0;

							foreach (ServerStateNode_Filter filter in m_FilterNode)
							{
								MenuCommand	menu = new MenuCommand ();
								menu.Text		= (string)filter.FilterName.Get ();
								menu.Tag		= indexM;
								menu.Click	   += new EventHandler(this.OnChangedFilter);						
								menu.Checked	= (indexM == currentSlot);
								m_ContextMenu.MenuCommands.Add (menu);

								if (indexM == currentSlot)
									m_LLabelFilter.Text = (string)filter.FilterName.Get ();

								indexM ++;
							}
						}
						// When CanDo is false the menu stays empty and the label is hidden and
						// disabled, so it cannot be clicked.
						m_LLabelFilter.Enabled = m_LLabelFilter.Visible = canDo;
					}
				}
			}
			catch (Exception ex) 
			{
				// Any failure while reading the node is traced, written to the console and
				// reported to the user.
				DebugSystem.Trace (ex.ToString());
				Console.WriteLine	("Exception :" +	 ex.Message);
				RALVONOMessageBox.Show ("Can't initialize filterwheel.");
			}
		}


		protected void UpdateFilterWheel ()
		{
			try 
			{
				if (m_FilterNode != null)
				{
					int  currentSlot = (int)m_FilterNode.CurrentSlotPosition.Get ();

					foreach (MenuCommand menu in m_ContextMenu.MenuCommands)
					{
						// Every tag was set to an int in InitFilterWheel. Exceptions here are only
						// traced, and no message is shown.
						int  slot = (int)menu.Tag;
						menu.Checked	= (slot == currentSlot);

						if (slot == currentSlot)
							m_LLabelFilter.Text	= menu.Text;
					}
				}
			}
			catch (Exception ex) 
			{
				DebugSystem.Trace (ex.ToString());		
			}
		}
	}
}
