/*
 * Paints a thumbnail tile made of a shadowed black box with an aspect-fitted image, a name text, a
 * format text and a red rounded frame when selected. The control either paints itself in OnPaint
 * or is painted onto an owner's surface through DrawThumb or DrawSizableThumb; the owner variants
 * shift coordinates by Location along the layout direction. SizeType sets the image box and the
 * control size together, and OnResize holds the control to that size; in Sizable mode the size is
 * derived from the image size plus paddings, the same formula that GetThumbnailSize uses. A left
 * click toggles selection and raises the select or unselect event, and a right click shows the
 * custom context menu. Property setters repaint through internalInvalidate, which goes to the
 * ThumbOwner panel when one is set.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.ComponentModel;

using VelmeTro.Drawing;
using VelmeTro.General;


namespace VelmeTro.GUI
{
	/// <summary>
	/// Selected and IsActive are separate flags. Selected decides whether a red frame appears at
	/// all. IsActive then chooses between the double frame with red text and the single frame with
	/// black text.
	/// </summary>
	[ToolboxItem(true)]
	[ToolboxBitmap(typeof(RALVONOThumbnail), "RALVONOThumbnail.bmp")]
	/// <summary>
	/// Summary description for Thumbnail.
	/// </summary>
	public class RALVONOThumbnail: System.Windows.Forms.Control
	{
		#region public Events
		/// <summary> 
        /// occurs if the thumb gets selected
        /// </summary>
        [Description("Occurs when the thumb is selected")]
        [Browsable(true)]
        [Category("Action")]
		public event EventHandler SelectItemEventHandler;

        /// <summary> 
        /// occurs if the thumb gets unselected
        /// </summary>
        [Category("Action")]
        [Description("Occurs when the thumb is deselected")]
        [Browsable(true)]
        public event EventHandler UnSelectItemEventHandler;

        /// <summary>
        /// occurs, if tha value of thumbnail index changes
        /// </summary>
        [Category("Action")]
        [Description("Occurs when the value of the control changes.")]
        [Browsable(true)]
        public event EventHandler IndexChangedEventHandler;
        #endregion

		#region Member

        /// <summary>
        /// Sets or returns the string representing the filename
        /// </summary>
        protected string                m_NameText;

        /// <summary>
        /// Sets or returns the string representing the filetype
        /// </summary>
		protected string                m_FormatText;

        /// <summary>
        /// Sets or returns the value indicating whether the thumb is selected or not
        /// </summary>
		protected bool                  m_bSelected;

        /// <summary>
        /// true when the user can select the thumbs
        /// </summary>
        protected bool                  m_bIsSelectable;

        /// <summary>
        /// Sets or returns the thumb's picture
        /// </summary>
		protected Bitmap			    m_Bitmap;

        /// <summary>
        /// Sets or returns the thumb's image
        /// </summary>
		protected Image				    m_Image;

        /// <summary>
        /// Sets or returns the img size
        /// </summary>
		protected ThumbnailSize	        m_eSizeType;

        /// <summary>
        /// Sets or returns the value, whether to draw a border
        /// </summary>
		protected bool                  m_bHasBorder;

        /// <summary>
        /// Sets or returns the thumb index
        /// </summary>
		protected int                   m_index;

        /// <summary>
        /// Sets or returns the last index value from thumb
        /// </summary>
		protected int                   m_OldIndex;

		/// <summary>
		/// Set to Location each time OnPaint or DrawThumb runs; DrawSizableThumb leaves it
		/// untouched.
		/// </summary>
		protected Point                 OldLocation;

        /// <summary>
        /// Sets or returns the value indicating whether the thumb is active or not
        /// </summary>
        protected bool                  m_bActive;

        /// <summary>
        /// When set, repaint requests go to this panel and its children instead of to the control
        /// itself (see internalInvalidate and internalUpdate).
        /// </summary>
        protected Panel                 m_ThumbOwner;

        /// <summary>
        /// if the thumb shoud be drawn (e.g. extern panel)
        /// </summary>
		protected bool                  m_bVisible;

        /// <summary>
        /// Shown at the mouse position when the right button is released over the control.
        /// </summary>
        protected RALVONOContextMenu        m_ContextMenu;

        // tooltip text defined in the thumbnail property window
        private string                  m_tooltipText;

        /// <summary>
        /// Size of the black image box in pixels, before the one extra pixel each way that the
        /// painting code adds for the white frame; SizeType presets fix it for every type except
        /// Sizable, where ImageWidth and ImageHeight set it.
        /// </summary>
        private int                     m_nImageWidth;
        private int                     m_nImageHeight;
        /// <summary>
        /// Used only in Sizable mode: width is image width + 2*left + right padding + max text
        /// width, and height is image height + top + bottom padding; OnResize resets the control to
        /// this size.
        /// </summary>
        private int                     m_nThumbWidth;
        private int                     m_nThumbHeight;

        /// <summary>
        /// Defaults for the Sizable layout. With a 100x80 image they give a thumb of 100+20+20+100
        /// = 240 by 80+10+10 = 100. PaddingHorizontal keeps right at twice left, and
        /// PaddingVertical keeps top and bottom equal.
        /// </summary>
        private int                     m_nLeftBorderPadding = 10;
        private int                     m_nRightBorderPadding = 20;
        private int                     m_nTopBorderPadding = 10;
        private int                     m_nBottomBorderPadding = 10;
        /// <summary>
        /// Size of the name text box in DrawSizableThumb; the constructor replaces the 26 with a
        /// value taken from the font height.
        /// </summary>
        private int                     m_nMaxTextWidth = 100;
        private int                     m_nMinTextHeight  = 26;
        #endregion

		#region Constructor

		public RALVONOThumbnail() : base()
		{
            // With these styles every layer drawn in OnPaint goes into an off-screen buffer and
            // reaches the screen in one pass.
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);

            m_eSizeType         = ThumbnailSize.Large;
            OldLocation         = new Point(0,0);
            // Name and format start as localized placeholder strings from the shared resources.
            m_NameText          = ResourceObjects.Instance.GetString("Thumbnail_ImageName");
            m_FormatText        = ResourceObjects.Instance.GetString("Thumbnail_Format");
            m_bSelected         = false;
            m_bIsSelectable     = true;
            m_nImageWidth       = 100;
            m_nImageHeight      = 100;
            this.Font           = VelmeTro.General.FontHelper.GetUnivers57Font( 8, FontStyle.Regular );

            // set all standard user settings
            SizeType            = ThumbnailSize.Large;
            FixedBorder         = false;
            // LMSColor is built from Enabled here and in every paint method, so the palette
            // follows the enabled state.
            LMSColor ralvonoColor   = new LMSColor(this.Enabled);
            this.BackColor      = ralvonoColor.GetGrayWhite();
            // m_index is already 0 at this point, so this assignment sets OldIndex to 0 and raises
            // no IndexChanged event.
            Index               = 0;
            // Without this, DrawThumb and DrawSizableThumb would return at once, because
            // m_bVisible defaults to false.
            IsVisible           = true;
            TabStop             = false;
            TabIndex            = 0;
        
            m_nImageWidth       = 100;
            m_nImageHeight      = 18;
            // One pixel more than a single line of the current font, so at least one line of the
            // name fits in the Sizable text box.
            m_nMinTextHeight    = ((int)Font.GetHeight())+1;
        }


        #endregion

		/// <summary>
		/// Only forwards to the base; the size rules are applied in OnResize.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);			
		}

        /// <summary>
        /// Draws the red rounded frame around the image box. When inactive it uses one frame 4 px
        /// outside the box. When active it adds a gray frame one pixel further out, with offsets
        /// starting at 6 px. In Vertical appearance the vertical offset shrinks by however much the
        /// top padding is below 10, and never goes below 3: padding 10 keeps 6, and padding 5 gives
        /// 1, which is raised to 3.
        /// </summary>
        private void DrawSelection(System.Drawing.Rectangle rBorderPicture, 
                                    Graphics g,
                                    LMSColor col,
                                    EnumAppearance eAppearance)
		{
			int width_off = 6, height_off =6;
			if (this.IsActive)
			{				
				if(eAppearance== EnumAppearance.Vertical)
				{
					height_off -= (10-m_nTopBorderPadding);
					if(height_off < 3)
					{
						height_off=3;
					}
				}
				// r1 is the red frame; with rBorderPicture 101 wide and an offset of 6, it is 113
				// wide.
				System.Drawing.Rectangle r1 = new System.Drawing.Rectangle(rBorderPicture.X-width_off, rBorderPicture.Y-height_off, 
					rBorderPicture.Width+width_off*2, rBorderPicture.Height+height_off*2);
				// Growing both offsets by one makes r2 exactly one pixel larger than r1 on every
				// side.
				height_off++;width_off++;
				System.Drawing.Rectangle r2 = new System.Drawing.Rectangle(rBorderPicture.X-width_off, rBorderPicture.Y-height_off, 
					rBorderPicture.Width+width_off*2, rBorderPicture.Height+height_off*2);

			    // The gray frame is drawn first so the red one lands on top and leaves only a
			    // one-pixel gray rim outside it.
			    Draw.OutlinedRoundedRectangle(g, col.GetSignalGray(), col.GetSignalGray(), r2, new System.Drawing.Size(3,3));
				Draw.OutlinedRoundedRectangle(g, col.GetCoralRed(), col.GetCoralRed(), r1, new System.Drawing.Size(3,3));					
			}
			else
			{
				// Inactive selection: a single red frame 4 px outside the box, with no appearance
				// adjustment.
				System.Drawing.Rectangle r1 = new System.Drawing.Rectangle(rBorderPicture.X-4, rBorderPicture.Y-4, 
					rBorderPicture.Width+8, rBorderPicture.Height+8);
				Draw.OutlinedRoundedRectangle(g, col.GetCoralRed(), col.GetCoralRed(), r1, new System.Drawing.Size(3,3));									
			}
		}


		/// <summary>
		/// paint picture, name and db format
		/// </summary>		
		protected override void OnPaint(PaintEventArgs e)
		{					
			// Layer order matters here: border, shadow, selection frame, black fill, texts, image,
			// white frame. The black fill comes after the selection so it hides the inner part of
			// the frame, and the white frame comes last so it sits over the image edge.
			Graphics graphContext = e.Graphics;
			{                
                // Records the position the control had at this paint.
                this.OldLocation = Location;
            
                LMSColor        LMSColor    = new LMSColor(this.Enabled);
				Pen				p1          = new Pen(LMSColor.GetWhite());
				StringFormat	sf          = new StringFormat();

				// Texts are centred both ways, lines that do not fit are dropped, and cut words
				// end with an ellipsis.
				sf.LineAlignment    = StringAlignment.Center;
				sf.Alignment        = StringAlignment.Center;
                sf.Trimming         = StringTrimming.EllipsisWord;
				sf.FormatFlags      = StringFormatFlags.LineLimit;

                // The optional border runs along the client edge, one pixel in from the right and
                // bottom so it stays visible.
                if( this.m_bHasBorder == true )
                    graphContext.DrawRectangle(new Pen(LMSColor.GetSignalGray()), ClientRectangle.X, ClientRectangle.Y,
                                            ClientRectangle.Width-1, ClientRectangle.Height-1);

                // --- draw the image background ---

                int x_pos, y_pos;
                // The Large type centres the image with the name above and the format below. Every
                // other type puts the image at the left and both texts to its right. Example:
                // width 146 and image 100 give x = (146-101)/2 = 22.
                if( this.m_eSizeType == ThumbnailSize.Large )
                {
                    x_pos =(int)((float)(ClientRectangle.Width - this.m_nImageWidth-1)/2.0);					
                    // Vertical centring. Height 160 and image 100 give y = (160-101)/2 = 29.
                    y_pos =(int)((float)(ClientRectangle.Height - this.m_nImageHeight-1)/2.0);						
                }			
                else
                {                
                    // Non-Large types put the box 5 px from the left edge and centre it
                    // vertically. For Normal (82 high, image 64) this gives y = (82-65)/2 = 8.
                    x_pos = ClientRectangle.X+5;
                    y_pos = (int)((float)(ClientRectangle.Height - this.m_nImageHeight-1)/2.0);	
                }
                // The box is one pixel larger than the image area, so the image drawn at +1 fits
                // inside the white frame.
                Rectangle rectImg   = new Rectangle(new Point(x_pos,y_pos), 
                    new Size(this.m_nImageWidth+1,this.m_nImageHeight+1));

                GraphicsPath gp = new GraphicsPath();
                gp.AddRectangle(rectImg);
                // The shadow is built from the box outline and offset to the bottom right.
                Shadow shadow = new Shadow(gp, Shadow.ShadowStyle.BottomRight);
                shadow.Enabled = this.Enabled;
                shadow.Render(graphContext, LMSColor.GetColor(Color.FromArgb(45,49,52)), LMSColor.GetColor(Color.FromArgb(12,14,13)));

                // draw the selection around the image
                if( this.Selected == true )
                    this.DrawSelection(rectImg, graphContext, LMSColor, EnumAppearance.Horizontal);


                // Black fill that covers the middle of the selection frame and shows around an
                // image narrower or shorter than the box.
                graphContext.FillRectangle(new SolidBrush(LMSColor.GetBlack()), rectImg);


                // --- draw the image names ---				

                Rectangle textRect=new Rectangle();
                Rectangle textRect2 = new Rectangle();
                if( this.m_eSizeType != ThumbnailSize.Large )
                {
                    // The two texts sit 8 px right of the box, each half the box height high. The
                    // name starts 3 px above the box top, and the format starts 3 px below the
                    // middle. For Normal the width is 190-64-14 = 112.
                    textRect.Size       = new Size(ClientRectangle.Width-this.m_nImageWidth-8-6, this.m_nImageHeight/2);
                    textRect.Location   = new Point(rectImg.Right+8, rectImg.Y-3);

                    textRect2.Size      = new Size(ClientRectangle.Width-this.m_nImageWidth-8-6, this.m_nImageHeight/2);
                    textRect2.Location  = new Point(rectImg.Right+8, rectImg.Y+(this.m_nImageHeight/2)+3);
                }
                else
                {
                    // Large uses bands across the full width. The name band runs from 2 px below
                    // the top to 4 px above the box: with the box at y 29 it is 25 high. The
                    // format band starts 3 px below the box bottom: with the bottom at 130 it is
                    // 160-130-4 = 26 high.
                    textRect.Size       = new Size((ClientRectangle.Width) -1,rectImg.Top - ClientRectangle.Top-4);
                    textRect.Location   = new Point(ClientRectangle.X,ClientRectangle.Y+2);

                    textRect2.Size      = new Size(ClientRectangle.Width-1,ClientRectangle.Bottom - rectImg.Bottom -4);
                    textRect2.Location  = new Point(ClientRectangle.X,rectImg.Bottom+3);
                }

                // Text rendering quality comes from the shared resources, so every thumb renders
                // text the same way.
                graphContext.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
                 
                // Text is coral red only when the thumb is both selected and active; in every
                // other state it is black.
                if( this.m_bSelected == true )
                {
                    if(this.IsActive == true)
                    {
                        graphContext.DrawString(this.FormatName, Font, new SolidBrush(LMSColor.GetCoralRed()), textRect2, sf);
                        graphContext.DrawString(this.ImageName, Font, new SolidBrush(LMSColor.GetCoralRed()), textRect, sf);
                    }
                    else
                    {
                        graphContext.DrawString(this.FormatName, Font, new SolidBrush(LMSColor.GetBlack()), textRect2, sf);
                        graphContext.DrawString(this.ImageName, Font, new SolidBrush(LMSColor.GetBlack()), textRect, sf);                    
                    }                        
                }
                else
                {
                    graphContext.DrawString(this.FormatName, Font, new SolidBrush(LMSColor.GetBlack()), textRect2, sf);
                    graphContext.DrawString(this.ImageName, Font, new SolidBrush(LMSColor.GetBlack()), textRect, sf);
                }                    


                // --- draw the image ---

                if(this.m_Image != null)
                {
                    // Drawing starts one pixel inside the box, just past the white frame.
                    double yPos = rectImg.Y+1;
                    double xPos = rectImg.X+1;
                    double pWidth = 0;
                    double pHeight = 0;

                    // Aspect fit. Images relatively wider than the box fill the width and are
                    // centred vertically; the others fill the height and are centred horizontally.
                    // Example: 200x100 into 100x100 gives 100x50, moved down by 25.
                    double ratio = ( (double)this.m_Image.Width / (double)this.m_Image.Height );
                    double boxRatio = ( (double)this.m_nImageWidth / (double)this.m_nImageHeight );
                    // Both branches need a positive ratio, so the box's own ratio decides which
                    // side is filled. Equal ratios take the first branch and fill the box exactly.
                    if( ratio >= boxRatio && ratio > 0)
                    {
                        pWidth      = this.m_nImageWidth;
                        pHeight     = this.m_nImageWidth/ratio;
                        yPos        += (this.m_nImageHeight - pHeight) / 2; 
                    }
                    else if( ratio < boxRatio && ratio > 0)
                    {
                        pHeight     = this.m_nImageHeight;
                        pWidth      = this.m_nImageHeight*ratio;
                        xPos        += (this.m_nImageWidth - pWidth) / 2;
                    }					

                    // Rounds to whole pixels before the bitmap is scaled.
                    pWidth = Math.Round(pWidth,0);
                    pHeight = Math.Round(pHeight,0);

                    // A new scaled copy is made into m_Bitmap on every paint, so a changed Image
                    // or box size shows up on the next paint.
                    this.m_Bitmap = new Bitmap(this.m_Image, new Size((int)pWidth, (int)pHeight));
                    // When disabled, ControlPaint draws a greyed version at the same place.
                    if (Enabled)
                        graphContext.DrawImage(this.m_Bitmap, (float)xPos, (float)yPos);
                    else
                        ControlPaint.DrawImageDisabled(graphContext, this.m_Bitmap, (int)xPos, (int)yPos, LMSColor.GetBlack());           
                }
                else
                {                
                    // With no image the box simply stays black.
                    graphContext.FillRectangle(new SolidBrush(LMSColor.GetBlack()), rectImg);
                }

                rectImg.Size        = new Size(rectImg.Width,rectImg.Height);
                rectImg.Location    = new Point(rectImg.X,rectImg.Y);	
                // The white frame is drawn last, over the outer pixel of the image area.
                graphContext.DrawRectangle(p1, rectImg);
				
				p1.Dispose();
			}
		}


		/// <summary>
		/// Only forwards to the base; repainting on a move is requested by the Location setter
		/// instead.
		/// </summary>
		protected override void OnLocationChanged(System.EventArgs e)
		{
			base.OnLocationChanged (e);
		}

		/// <summary>
		/// Holds the control to its SizeType size. When the width or height differs from the values
		/// checked for the current type, Size is assigned the preset again. Sizable uses
		/// m_nThumbWidth by m_nThumbHeight, which must therefore be updated before Size is changed
		/// elsewhere.
		/// </summary>
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);
		
			// change the size depending on the size type
			if(m_eSizeType == ThumbnailSize.Large)
			{
				if(Size.Width != 145 || Size.Height != 160)
				{
					Size = new Size(146,160);
				}
			}
			else if(m_eSizeType == ThumbnailSize.Normal)
			{
				if(Size.Width != 180 || Size.Height != 95)
				{
					Size = new Size(190,82);
				}
			}
			else if(m_eSizeType == ThumbnailSize.Small)
			{
				if(Size.Width != 170 || Size.Height != 66)
				{
					Size = new Size(170,66);
				}
			}
			else if(m_eSizeType == ThumbnailSize.Mini)
			{
				if(Size.Width != 160 || Size.Height != 50)
				{
					Size = new Size(160,50);
				}
			}
			else if(m_eSizeType == ThumbnailSize.Sizable)
			{
				// Sizable mode has no fixed preset, so it compares against the size last derived
				// from the image size and paddings.
				if(Size.Width != this.m_nThumbWidth || Size.Height != this.m_nThumbHeight)
				{
					Size = new Size(this.m_nThumbWidth,this.m_nThumbHeight);
				}
			}			
		}

		/// <summary>
		/// A left click toggles selection. The flag is changed before the event is raised, so
		/// handlers read the new state. Both events pass null as the event arguments.
		/// </summary>
		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown (e);

			if(e.Button == MouseButtons.Left)
			{
				// change selection flag
				if(this.Selected == true)
				{
					// Clearing the flag here also repaints through the Selected setter.
					this.Selected = false;
					if(this.UnSelectItemEventHandler != null)
						this.UnSelectItemEventHandler(this, null);
				}
				else
				{				
					this.Selected = true;
					if(this.SelectItemEventHandler != null)
						this.SelectItemEventHandler(this, null);				
				}
            
                // One more repaint request after the handlers have run.
                internalInvalidate();
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

			// Only the right button acts on release; the position is in the control's own
			// coordinates.
			if(e.Button == MouseButtons.Right)
			{
				if (m_ContextMenu != null)
					m_ContextMenu.Show(this, new System.Drawing.Point(e.X, e.Y));
			}
		}

		/// <summary>
		/// external drawing for group
		/// </summary>
        public virtual void DrawThumb(Graphics g, EnumAppearance eAppearance)
        {
			// Lets an owner paint this thumb onto its own Graphics. It returns without drawing
			// when IsVisible is false. Only the coordinate along the layout direction is shifted
			// by Location: X for Horizontal, Y for Vertical. The other coordinate comes from the
			// control's own client area.
			if(!IsVisible)
				return;

			{                
                this.OldLocation = Location;
            
                LMSColor        LMSColor    = new LMSColor(this.Enabled);
				Pen				p1          = new Pen(LMSColor.GetWhite());
				StringFormat	sf          = new StringFormat();

				sf.LineAlignment    = StringAlignment.Center;
				sf.Alignment        = StringAlignment.Center;
                sf.Trimming         = StringTrimming.EllipsisWord;
				sf.FormatFlags      = StringFormatFlags.LineLimit;

                if( this.m_bHasBorder == true )
                    g.DrawRectangle(new Pen(LMSColor.GetSignalGray()), ClientRectangle.X, ClientRectangle.Y,
                        ClientRectangle.Width-1, ClientRectangle.Height-1);

                // --- draw the image background ---

                int x_pos, y_pos;
                // Non-Large types keep the image 6 px from the thumb's left edge. Horizontally,
                // Location.X 200 gives x = 206; vertically, x is simply 6.
                if( this.m_eSizeType != ThumbnailSize.Large )
                {
					if(eAppearance==EnumAppearance.Horizontal)
					{
						x_pos = (int)((float)(Location.X + 6));
						y_pos = (int)((float)(ClientRectangle.Height - this.m_nImageHeight-1)/2.0);	
					}
					else
					{
						x_pos =  6;
						y_pos = (int)((float)(ClientRectangle.Height - this.m_nImageHeight-1)/2.0) + Location.Y;
					}
                }			
                else
                {
					// Large types centre the image as OnPaint does, then add Location on the axis
					// of the layout.
					if(eAppearance==EnumAppearance.Horizontal)
					{
						x_pos = (int)((float)(ClientRectangle.Width - this.m_nImageWidth-1)/2.0) + Location.X;
						y_pos = (int)((float)(ClientRectangle.Height - this.m_nImageHeight-1)/2.0);
					}
					else
					{
						x_pos = (int)((float)(ClientRectangle.Width - this.m_nImageWidth-1)/2.0);					
						y_pos = (int)((float)(ClientRectangle.Height - this.m_nImageHeight-1)/2.0) + Location.Y;
					}
                }
                Rectangle rectImg   = new Rectangle(new Point(x_pos,y_pos), 
                    new Size(this.m_nImageWidth+1,this.m_nImageHeight+1));

                GraphicsPath gp = new GraphicsPath();
                gp.AddRectangle(rectImg);
                Shadow shadow = new Shadow(gp, Shadow.ShadowStyle.BottomRight);
                shadow.Enabled = this.Enabled;
                shadow.Render(g, LMSColor.GetColor(Color.FromArgb(45,49,52)), LMSColor.GetColor(Color.FromArgb(12,14,13)));

                // draw the selection around the image
                if( this.Selected == true )
                    this.DrawSelection(rectImg, g, LMSColor, eAppearance);

                g.FillRectangle(new SolidBrush(LMSColor.GetBlack()), rectImg);


                // --- draw the image names ---				

                Rectangle textRect=new Rectangle();
                Rectangle textRect2 = new Rectangle();
				if( this.m_eSizeType != ThumbnailSize.Large )
                {
					// Same side-by-side text layout as in OnPaint, positioned relative to the
					// shifted image box.
					textRect.Size       = new Size(ClientRectangle.Width-this.m_nImageWidth-8-6, this.m_nImageHeight/2);
					textRect.Location   = new Point(rectImg.Right+8, rectImg.Y-3);

					textRect2.Size      = new Size(ClientRectangle.Width-this.m_nImageWidth-8-6, this.m_nImageHeight/2);
					textRect2.Location  = new Point(rectImg.Right+8, rectImg.Y+(this.m_nImageHeight/2)+3);          
                }
                else
                {
					// For Large the space outside the box is split in two. With height 160 and a
					// box 101 high, the name band is (160-101)/2-2 = 27 high and the format band
					// is 25 high, starting 2 px below the box.
					textRect.Size       = new Size(ClientRectangle.Width-1,(this.Height -rectImg.Height)/2 -2);
					textRect.Location   = new Point(Location.X,Location.Y+2);	

					textRect2.Size      = new Size(ClientRectangle.Width-1,(this.Height -rectImg.Height)/2-4);
					textRect2.Location  = new Point(Location.X,rectImg.Bottom+2);
				}					

                g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
                 
                if( this.m_bSelected == true )
                {
                    if(this.IsActive == true)
                    {
                        g.DrawString(this.FormatName, Font, new SolidBrush(LMSColor.GetCoralRed()), textRect2, sf);
                        g.DrawString(this.ImageName, Font, new SolidBrush(LMSColor.GetCoralRed()), textRect, sf);
                    }
                    else
                    {
                        g.DrawString(this.FormatName, Font, new SolidBrush(LMSColor.GetBlack()), textRect2, sf);
                        g.DrawString(this.ImageName, Font, new SolidBrush(LMSColor.GetBlack()), textRect, sf);                  
                    }                        
                }
                else
                {
                    g.DrawString(this.FormatName, Font, new SolidBrush(LMSColor.GetBlack()), textRect2, sf);
                    g.DrawString(this.ImageName, Font, new SolidBrush(LMSColor.GetBlack()), textRect, sf);
                }                    


                // --- draw the image ---

                if(this.m_Image != null)
                {
                    // Same aspect fit as in OnPaint, applied to the shifted box.
                    double yPos = rectImg.Y+1;
                    double xPos = rectImg.X + 1;
                    double pWidth = 0;
                    double pHeight = 0;

                    double ratio = ( (double)this.m_Image.Width / (double)this.m_Image.Height );
                    double boxRatio = ( (double)this.m_nImageWidth / (double)this.m_nImageHeight );
                    if( ratio >= boxRatio && ratio > 0)
                    {
                        pWidth      = this.m_nImageWidth;
                        pHeight     = this.m_nImageWidth/ratio;
                        yPos        += (this.m_nImageHeight - pHeight) / 2; 
                    }
                    else if( ratio < boxRatio && ratio > 0)
                    {
                        pHeight     = this.m_nImageHeight;
                        pWidth      = this.m_nImageHeight*ratio;
                        xPos        += (this.m_nImageWidth - pWidth) / 2; 
                    }					

                    pWidth  = Math.Round(pWidth,0);
                    pHeight = Math.Round(pHeight,0);

                    // Scaled copy for this draw, replacing the one kept from the previous paint.
                    this.m_Bitmap = new Bitmap(this.m_Image, new Size((int)pWidth, (int)pHeight));
                    if (Enabled)
                        g.DrawImage(this.m_Bitmap, (float)xPos, (float)yPos);
                    else
                        ControlPaint.DrawImageDisabled(g, this.m_Bitmap, (int)xPos, (int)yPos, LMSColor.GetBlack());
                }
                else
                {                
                    g.FillRectangle(new SolidBrush(LMSColor.GetBlack()), rectImg);
                }

                rectImg.Size        = new Size(rectImg.Width,rectImg.Height);
				rectImg.Location =new Point(rectImg.X,rectImg.Y);			
				g.DrawRectangle(p1, rectImg);				
				// Only the white pen is disposed here; the brushes and other pens created above
				// are left to the garbage collector.
				p1.Dispose();
			}
		}

        public virtual void DrawSizableThumb(Graphics g, EnumAppearance eAppearance)
        {
            // Sizable layout for an owner: the image box sits at a fixed padding from the top
            // left, and only the name is drawn to its right; there is no format text. It returns
            // without drawing when IsVisible is false.
            if(!IsVisible)
                return;


            LMSColor        LMSColor    = new LMSColor(this.Enabled);
            Pen				p1          = new Pen(LMSColor.GetWhite());
            StringFormat	sf          = new StringFormat();

            sf.LineAlignment    = StringAlignment.Center;
            sf.Alignment        = StringAlignment.Center;
            sf.Trimming         = StringTrimming.EllipsisWord;
            sf.FormatFlags      = StringFormatFlags.LineLimit;

            if( this.m_bHasBorder == true )
                g.DrawRectangle(new Pen(LMSColor.GetSignalGray()), ClientRectangle.X, ClientRectangle.Y,
                    ClientRectangle.Width-1, ClientRectangle.Height-1);

            // --- draw the image background ---
            int x_pos, y_pos;
            // The box starts one pixel inside the left and top paddings; with the defaults it is
            // at (9, 9) before Location is added along the layout direction.
            if( eAppearance == EnumAppearance.Horizontal )
            {
                x_pos = (this.m_nLeftBorderPadding - 1)+ Location.X;					
                y_pos = (this.m_nTopBorderPadding-1);						
            }			
            else
            {
                x_pos = (this.m_nLeftBorderPadding - 1);					
                y_pos = (this.m_nTopBorderPadding-1) + Location.Y;						
            }
            Rectangle rectImg   = new Rectangle(new Point(x_pos,y_pos), 
                new Size(this.m_nImageWidth+1,this.m_nImageHeight+1));

            GraphicsPath gp = new GraphicsPath();
            gp.AddRectangle(rectImg);
            Shadow shadow = new Shadow(gp, Shadow.ShadowStyle.BottomRight);
            shadow.Enabled = this.Enabled;
            shadow.Render(g, LMSColor.GetColor(Color.FromArgb(45,49,52)), LMSColor.GetColor(Color.FromArgb(12,14,13)));

            // draw the selection around the image
            if( this.Selected == true )
                this.DrawSelection(rectImg, g, LMSColor, eAppearance);


            g.FillRectangle(new SolidBrush(LMSColor.GetBlack()), rectImg);


            // --- draw the image names ---				

            Rectangle textRectImgName = new Rectangle();
            // The name box is m_nMaxTextWidth wide and one line high, and is centred vertically on
            // the image box. With the box at y 9, 81 high, and a text height of 15, it starts at
            // 9+40-7 = 42.
            textRectImgName.Size      = new Size(this.m_nMaxTextWidth, this.m_nMinTextHeight);
            textRectImgName.Location  = new Point(rectImg.Right+8, rectImg.Top + rectImg.Height/2 - this.m_nMinTextHeight/2);

            g.TextRenderingHint = ResourceObjects.Instance.TextRenderingHint;
                 
            if( this.m_bSelected == true )
            {
                if(this.IsActive == true)
                {
                    g.DrawString(this.ImageName, Font, new SolidBrush(LMSColor.GetCoralRed()), textRectImgName, sf);
                }
                else
                {
                    g.DrawString(this.ImageName, Font, new SolidBrush(LMSColor.GetBlack()), textRectImgName, sf);                    
                }                        
            }
            else
            {
                g.DrawString(this.ImageName, Font, new SolidBrush(LMSColor.GetBlack()), textRectImgName, sf);
            }                    


            // --- draw the image ---

            if(this.m_Image != null)
            {
                double yPos = rectImg.Y+1;
                double xPos = rectImg.X+1;
                double pWidth = 0;
                double pHeight = 0;

                double ratio = ( (double)this.m_Image.Width / (double)this.m_Image.Height );
                double boxRatio = ( (double)this.m_nImageWidth / (double)this.m_nImageHeight );
                // Same aspect fit as the other paint paths, using the Sizable image dimensions.
                if( ratio >= boxRatio && ratio > 0)
                {
                    pWidth      = this.m_nImageWidth;
                    pHeight     = this.m_nImageWidth/ratio;
                    yPos        += (this.m_nImageHeight - pHeight) / 2; 
                }
                else if( ratio < boxRatio && ratio > 0)
                {
                    pHeight     = this.m_nImageHeight;
                    pWidth      = this.m_nImageHeight*ratio;
                    xPos        += (this.m_nImageWidth - pWidth) / 2;
                }					

                pWidth = Math.Round(pWidth,0);
                pHeight = Math.Round(pHeight,0);

                // Scaled copy for this draw; the image is scaled again on every call.
                this.m_Bitmap = new Bitmap(this.m_Image, new Size((int)pWidth, (int)pHeight));
                if (Enabled)
                    g.DrawImage(this.m_Bitmap, (float)xPos, (float)yPos);
                else
                    ControlPaint.DrawImageDisabled(g, this.m_Bitmap, (int)xPos, (int)yPos, LMSColor.GetBlack());           
            }
            else
            {                
                g.FillRectangle(new SolidBrush(LMSColor.GetBlack()), rectImg);
            }

            rectImg.Size        = new Size(rectImg.Width,rectImg.Height);
            rectImg.Location    = new Point(rectImg.X,rectImg.Y);	
            g.DrawRectangle(p1, rectImg);

            // Only the white pen is disposed; the brushes and the border pen are not.
            p1.Dispose();
        }

		/// <summary>
		/// Computes the Sizable thumb size for a given image size. It builds a temporary instance
		/// to read the default paddings, so padding changes made on other instances are not
		/// reflected. Example: 100x80 gives ThumbSize 240x100, written into the caller's Size.
		/// </summary>
		public static void GetThumbnailSize(int nImageWidth, int nImageHeight, ref Size ThumbSize)
		{
            RALVONOThumbnail thumb      = new RALVONOThumbnail();
            ThumbSize.Width         = nImageWidth + (2* thumb.m_nLeftBorderPadding) + thumb.m_nRightBorderPadding + thumb.m_nMaxTextWidth;
            ThumbSize.Height        = nImageHeight + thumb.m_nTopBorderPadding + thumb.m_nBottomBorderPadding;
        }

        /// <summary>
        /// The setter is ignored unless SizeType is Sizable; in other modes the preset value stays
        /// in place.
        /// </summary>
        public int ImageWidth
        {
            get { return m_nImageWidth;}
            set 
            {
                if( SizeType == ThumbnailSize.Sizable)
                {
                    m_nImageWidth = value; 
                    // Derived sizes are stored before Size is assigned, so the check in OnResize
                    // already matches and does not reset the new size.
                    m_nThumbWidth  = m_nImageWidth + 2*m_nLeftBorderPadding + m_nRightBorderPadding + m_nMaxTextWidth;
                    m_nThumbHeight = m_nImageHeight + m_nTopBorderPadding+m_nBottomBorderPadding;
                    this.Size      = new Size(this.m_nThumbWidth, this.m_nThumbHeight);                
                    // Invalidate followed by Update makes the owner repaint at once instead of on
                    // a later message.
                    internalInvalidate();
                    internalUpdate();
                }
            }
        }

        /// <summary>
        /// Same rules as ImageWidth: it acts only in Sizable mode, and the derived sizes are
        /// updated before Size.
        /// </summary>
        public int ImageHeight
        {
            get {return m_nImageHeight;}
            set 
            {
                if(SizeType == ThumbnailSize.Sizable)
                {
                    m_nImageHeight = value; 
                    m_nThumbWidth  = m_nImageWidth + 2*m_nLeftBorderPadding + m_nRightBorderPadding + m_nMaxTextWidth;
                    m_nThumbHeight = m_nImageHeight + m_nTopBorderPadding+m_nBottomBorderPadding;
                    this.Size      = new Size(this.m_nThumbWidth, this.m_nThumbHeight);
                    internalInvalidate();
                    internalUpdate();
                }
            }
        }

		/// <summary>
		/// set position
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(true)]
		public new Point Location
		{
			// Hides the base property with new, so only calls made through this type trigger the
			// extra repaint, which also reaches the owner panel.
			get{return base.Location;}
			set
			{				
				base.Location = value;
                internalInvalidate();
			}
		}		
		
		/// <summary>
		/// don't show in properties
		/// </summary>
		[Browsable(false)]
		public bool IsVisible
		{
			// This is not Control.Visible. Only DrawThumb and DrawSizableThumb check it; OnPaint
			// draws regardless.
			get{return m_bVisible;}
			set{m_bVisible = value;internalInvalidate();}
		}

		/// <summary>
		/// don't show in properties
		/// </summary>
		[Browsable(false)]
		public Panel ThumbOwner
		{
			// Assigning it changes where later repaint requests go; no repaint happens on
			// assignment.
			get{return m_ThumbOwner;}
			set{m_ThumbOwner = value;}
		}

		/// <summary>
		/// set a flag, indicating whether the control is active or not
		/// </summary>
		[Browsable(true)]
		public bool IsActive
		{
			// Stores the flag that DrawSelection and the text colour choice read, and sets
			// BackColor; the owner panel is not invalidated here.
			get {return m_bActive;}
			set
			{	
				LMSColor LMSColor = new LMSColor(this.Enabled);		
                this.m_bActive = value;
				if(value == true)
				{
					this.BackColor = LMSColor.GetGrayWhite();					
				}
				else
				{
					this.BackColor = LMSColor.GetGrayWhite();
				}
			}
		}

		/// <summary>
		/// set the image name
		/// </summary>
		[Browsable(true)]
		public string ImageName
		{			
			// Invalidate plus Update repaints the name immediately. FormatName below only
			// invalidates, so its repaint waits for the next paint message.
			get {return m_NameText;}
			set 
			{
				m_NameText = value;								
                internalInvalidate();
                internalUpdate();
			}
		}

		/// <summary>
		/// set the format type
		/// </summary>
		[Browsable(true)]
		public string FormatName
		{			
			get {return m_FormatText;}
			set 
			{
				m_FormatText = value;				
                internalInvalidate();
			}
		}

		/// <summary>
		/// set the thumb state
		/// </summary>
		[Browsable(false)]
		public bool Selected
		{
			// While IsSelectable is false, any assignment leaves the thumb unselected. A repaint
			// is requested even when nothing changed.
			get{return m_bSelected;}
			set
			{
				if(m_bIsSelectable == true)
				{
					if(this.m_bSelected != value)
					{
						this.m_bSelected = value;					
					}
				}
                else
					m_bSelected = false;
                        
                internalInvalidate();
			}
		}

        public bool IsSelectable
        {
            // Turning selection off does not clear an existing selection; that happens only on the
            // next assignment to Selected.
            get{ return m_bIsSelectable;}
            set 
            {
                m_bIsSelectable = value;
                internalInvalidate();
            }
        }

		/// <summary>
		/// set the picture
		/// </summary>
		[Browsable(true)]
		public Image Image
		{
			// Only the reference is stored; scaling happens at paint time, so the image must stay
			// usable for as long as the thumb is painted.
			get{return m_Image;}
			set
			{
				this.m_Image = value;
                internalInvalidate();
			}
		}

		/// <summary>
		/// set the picture size, don't use getter
		/// </summary>
		[Browsable(true)]
		public virtual ThumbnailSize SizeType
		{
			// Each preset sets the image box and the control size together. The type is stored
			// before Size is assigned, so OnResize compares against the new type. Sizable keeps
			// the current image size and derives the thumb size from it.
			get{return m_eSizeType;}					
			set			
            { 
				m_eSizeType = value;
                switch(value)
                {
                    case ThumbnailSize.Large:
                        this.m_nImageWidth = 100;
                        this.m_nImageHeight = 100;
                        this.Size = new Size(146,160);
                        break;

                    case ThumbnailSize.Normal:
                        this.m_nImageWidth = 64;
                        this.m_nImageHeight = 64;                
                        this.Size = new Size(190,82);
                        break;

                    case ThumbnailSize.Small:
                        this.m_nImageWidth = 48;
                        this.m_nImageHeight = 48;                                           
                        this.Size = new Size(170,66);
                        break;

                    case ThumbnailSize.Mini:
                        m_nImageWidth = 32;
                        m_nImageHeight = 32;
                        this.Size = new Size(160,50);                                                                                      
                        break;

                    case ThumbnailSize.Sizable:
                        // Uses the image size currently stored, so switching from Large to Sizable
                        // starts from a 100x100 box: 240 by 120 with the default paddings.
                        this.m_nThumbWidth  = m_nImageWidth + 2*m_nLeftBorderPadding + m_nRightBorderPadding + m_nMaxTextWidth;
                        this.m_nThumbHeight = m_nImageHeight + m_nTopBorderPadding+m_nBottomBorderPadding;
                        this.Size           = new Size(this.m_nThumbWidth, this.m_nThumbHeight);
                        break;
                }
                internalInvalidate();
            }            
		}

		/// <summary>
		/// show, wether a border shows the
		/// </summary>
		[Browsable(false)]
		public bool FixedBorder 
		{
			// Read by the paint paths only; changing it does not request a repaint.
			get{return m_bHasBorder;}
			set{m_bHasBorder = value;}
		}

		/// <summary>
		/// set the thumb index
		/// </summary>
		[Browsable(false)]
		public int Index 
		{
			// OldIndex always takes the previous value, even when the index does not change. Going
			// from 3 to 5 sets OldIndex to 3 and raises IndexChanged; assigning 5 again sets
			// OldIndex to 5 and raises nothing.
			get{return m_index;}
			set
			{
				this.OldIndex = m_index;
				if(value != m_index)
				{
					m_index = value;

                    EventArgs ea = new EventArgs();
                    // call event handler
                    if(this.IndexChangedEventHandler != null)			
                        this.IndexChangedEventHandler(this, ea);                   
                }
			}
		}

		/// <summary>
		/// set the old index
		/// </summary>
		[Browsable(false)]
		public int OldIndex 
		{
			// Holds the value stored before the last Index assignment.
			get{return m_OldIndex;}
			set{if(value != m_OldIndex)
					m_OldIndex = value;}
		}

        /// <summary>
        /// Sets the top and bottom paddings together. The Sizable thumb size is recalculated only
        /// on the next ImageWidth, ImageHeight or SizeType assignment.
        /// </summary>
        [Browsable(false)]
        public int PaddingVertical 
        {
            get{return m_nTopBorderPadding;}
            set
            {
                m_nTopBorderPadding    = value;
                m_nBottomBorderPadding = value;
            }
        }

        /// <summary>
        /// The right padding always becomes twice the left: 8 gives 16. Like PaddingVertical, it
        /// does not resize the control by itself.
        /// </summary>
        [Browsable(false)]
        public int PaddingHorizontal 
        {
            get{return m_nLeftBorderPadding;}
            set
            {
                m_nLeftBorderPadding   = value;
                m_nRightBorderPadding =value*2;
            }
        }

		#region ContextMenu

		/// <summary>
		/// Gets or sets the RALVONOContextMenu associated with the control.
		/// </summary>
		[Browsable(false)]
		[Description("Gets or sets the RALVONOContextMenu associated with the control.")]
		[Category("Behavior")]
		[DefaultValue("")]
		public RALVONOContextMenu RALVONOContextMenu
		{
			// Read only when the right button is released in OnMouseUp; null shows no menu.
			get	{ return m_ContextMenu; }
			set { m_ContextMenu = value; }
		}
		
		/// <summary>
		/// These attributes keep the property out of IntelliSense, the property grid and
		/// designer-generated code.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never), Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public new  ContextMenu ContextMenu
		{
			// Hides the standard menu, which always returns null; right click uses
			// RALVONOContextMenu instead.
			get{return  null; }
		}

		#endregion



        /// <summary>
        /// get or set the tooltiptext
        /// </summary>
        public string TooltipText
        {
            // Only stored; nothing in this class shows a tooltip.
            get { return m_tooltipText;}
            set { m_tooltipText = value;}
        }

        /// <summary>
        /// Wrapper invalidate function, because the control must also
        /// invalidate the parents thumb owner panel
        /// </summary>
        private void internalInvalidate()
        {
            // Invalidate(true) includes child controls, so the owner panel and every thumb it
            // contains are repainted, not just this one.
            if( this.ThumbOwner != null)
                this.ThumbOwner.Invalidate(true);
            else
                this.Invalidate();        
        }

        /// <summary>
        /// Wrapper update function, because the control must also
        /// invalidate the parents thumb owner panel
        /// </summary>
        private void internalUpdate()
        {
            // Update forces the owner's pending invalid region to paint now. Without an owner, the
            // control is only invalidated and paints on the next paint message.
            if( this.ThumbOwner != null)
                this.ThumbOwner.Update();
            else
                this.Invalidate();        
        }
    }
}
