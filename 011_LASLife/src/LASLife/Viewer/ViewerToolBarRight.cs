/*
 * Lays out a panel with a channel button bar above a frame player. The buttons are placed by their
 * alignment and offset. The player goes m_YOffset pixels below them and fills the remaining
 * height, capped by MaxPlayerHeight when that is positive. Layout is skipped until both children
 * are added and is redone on resize.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using TaldeVel;
using SoftwarePatterns;
using VelmeTro.Drawing;
using ImageConversion;

namespace LASLife.Viewer 
{
	public class ViewerToolBarRight : LMSBufferedUserControl
	{
		
		int m_MaxPlayerHeight;

		ViewerFrameNavigator m_Player;
		LMSBufferedUserControl m_Buttons;

		public ViewerToolBarRight()
		{
			
		}

        public event EventHandler EventPlayerSizeChanged;

		public void AddChannelButtons(LMSBufferedUserControl Buttons)
		{
			m_Buttons = Buttons;
			m_Buttons.SizeChanged += new EventHandler(OnControlSizeChanged);
			// Under Mono a late position message of the buttons' X window can move them back to
			// an earlier place; they are placed again.
			m_Buttons.LocationChanged += new EventHandler(OnControlSizeChanged);

			this.Controls.Add(m_Buttons);
			PositionControls();
		}
		public void AddViewerSlicePlayer(ViewerFrameNavigator ViewerPlayer)
		{
			m_Player = ViewerPlayer;
			m_Player.SizeChanged += new EventHandler(OnControlSizeChanged);
		
			this.Controls.Add(m_Player);
			PositionControls();
		}
		public void StopPlaying()
		{
			if (m_Player != null)
				m_Player.StopPlaying();
		}

		public int m_YOffset = 50;
		/// <summary>
		/// Only a ViewerButtonsChannel sender triggers relayout, so the player's SizeChanged,
		/// raised when PositionControls sets its height, starts no new layout unless the player is
		/// of that type.
		/// </summary>
		private void OnControlSizeChanged(object sender, EventArgs e)
		{
			if (sender is ViewerButtonsChannel)
				PositionControls();
		}

		private int GetPossibleTrackbarHeight()
		{
			int nAvailableHeight = 0;

			// E.g. height 600, buttons ending at 150 and offset 50 leave 400; with MaxPlayerHeight
			// 300 the result is 300; a negative result is clamped to zero by PositionControls.
			nAvailableHeight = this.Height - (m_Buttons.Bottom + m_YOffset);

			if (m_MaxPlayerHeight > 0)
				nAvailableHeight = Math.Min(m_MaxPlayerHeight, nAvailableHeight);

			return nAvailableHeight;
		}
		public int MaxPlayerHeight
		{
			// Only repaints; the new cap takes effect on the next PositionControls call, such as
			// on resize.
			set 
			{ 
				this.m_MaxPlayerHeight = value;
				Invalidate();
				Update();
			}
			get { return this.m_MaxPlayerHeight; }
		}


        public virtual void PositionControls()
		{
			int nX = 0;
			int nY = 0;

			if (m_Buttons == null || m_Player == null)
				return;

			// position of the channels onscreen switches
			switch (m_Buttons.ControlAlignment)
			{
				case EnumControlAlignment.TopLeft:
					nX = m_Buttons.XYOffset.X;
					nY = m_Buttons.XYOffset.Y;
					m_Buttons.Location = m_Buttons.XYOffset;
					break;

				case EnumControlAlignment.Center:
					// E.g. panel width 200, button bar 80 and X offset 5 give X = 65; Right
					// alignment ignores the X offset, and unlisted alignments leave the buttons in
					// place.
					nX = ((this.Width - m_Buttons.Width) / 2) + m_Buttons.XYOffset.X;
					nY = m_Buttons.XYOffset.Y;
					m_Buttons.Location = new System.Drawing.Point(nX, nY);
					break;

				case EnumControlAlignment.Right:
					nX = this.Width - m_Buttons.Width;
					nY = m_Buttons.XYOffset.Y;
					m_Buttons.Location = new System.Drawing.Point(nX, nY);
					break;
			}
            m_Player.Location = new System.Drawing.Point(m_Player.Left, m_Buttons.Bottom + m_YOffset);
            m_Player.Height = Math.Max(0, GetPossibleTrackbarHeight());
        }


		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			PositionControls();
		}
	}
}
