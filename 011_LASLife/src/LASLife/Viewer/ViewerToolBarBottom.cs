/*
 * Bottom toolbar that hosts one frame navigator and keeps it in place. Size changes of either the
 * toolbar or the navigator call PositionPlayer, which places the navigator according to its
 * ControlAlignment.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using VelmeTro.Drawing;

namespace LASLife.Viewer
{
    public class ViewerToolBarBottom : LMSBufferedUserControl
    {
        private ViewerFrameNavigator m_Player;

        public ViewerToolBarBottom()
        {
            this.SizeChanged += new EventHandler(OnControlSizeChanged);
        }

        /// <summary>
        /// Adds viewer player.
        /// </summary>
        /// <param name="ViewerPlayer">The viewer player.</param>
        public void AddViewerSlicePlayer(ViewerFrameNavigator ViewerPlayer)
        {
            this.m_Player = ViewerPlayer;
            // Listening to the player's own SizeChanged repositions it when its size changes, not
            // only when the toolbar's does.
            this.m_Player.SizeChanged += new EventHandler(OnControlSizeChanged);
            this.Controls.Add(this.m_Player);
            PositionPlayer();
        }

        /// <summary>
        /// Stops playing.
        /// </summary>
        public void StopPlaying()
        {
            // Does nothing before a player has been added.
            this.m_Player?.StopPlaying();
        }

        private void OnControlSizeChanged(object sender, EventArgs e)
        {
            PositionPlayer();
        }

        private void PositionPlayer()
        {
            int x = 0;
            int y = 0;
            if (this.m_Player == null)
            {
                return;
            }
            switch (this.m_Player.ControlAlignment)
            {
                case EnumControlAlignment.eRight:
                    {
                        // Right alignment: a 400 by 40 toolbar and a 150 by 24 player give
                        // location (250,8).
                        x = base.Width - this.m_Player.Width;
                        y = (base.Height - this.m_Player.Height) / 2;
                        this.m_Player.Location = new Point(x, y);
                        break;
                    }
                // Left alignment uses the player's horizontal offset with the same vertical
                // centring. Any other alignment leaves the location unchanged.
                case EnumControlAlignment.eLeft:
                    {
                        x = this.m_Player.XYOffset.X;
                        y = (base.Height - this.m_Player.Height) / 2;
                        this.m_Player.Location = new Point(x, y);
                        break;
                    }
            }
        }
    }
}
