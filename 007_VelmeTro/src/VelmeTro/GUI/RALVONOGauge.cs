using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using VelmeTro.General;

namespace VelmeTro.GUI
{
	public class RALVONOGauge : UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private int _Value;
		private int _MinValue;
		private int _MaxValue;
		
		private Graphics _gr;
		
		private int _StripHeight = 5;
		private int _StripHorizontalBorder = 3;
		
		private Brush _BackBrush;
		private Brush _DisabledBackBrush;
		
		public RALVONOGauge()
		{
			InitializeComponent();
			BackColor = Color.White;
			BorderStyle = BorderStyle.FixedSingle;
			// The Graphics is created once and used for all drawing. This lets the property
			// setters redraw immediately instead of waiting for a paint message.
			_gr = CreateGraphics();
			_BackBrush = new SolidBrush( BackColor );

			LMSColor c 	 = new LMSColor(Enabled);
			_DisabledBackBrush	= new System.Drawing.SolidBrush(c.GetGrayWhite());
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Draw();
		}
		
		/// <summary>
		/// Draws the strips on the controls
		/// </summary>
		private void Draw() 
		{
			// The strip starts at the bottom and moves up before each fill. It is inset 3 px on
			// each side and leaves a 2 px gap between strips.
			Rectangle       recStrip = new Rectangle( _StripHorizontalBorder,
										             ClientRectangle.Bottom,
										             ClientRectangle.Width - 2*_StripHorizontalBorder,
										             _StripHeight - 2);
			if (Enabled) 
			{
				_gr.FillRectangle(_BackBrush, ClientRectangle);

				// Height / _StripHeight uses integer division. With a height of 100, a value of 50
				// and a range of 0 to 100, 20 × 50 / 100 gives 10 strips.
				for (int i = 0; _MaxValue != _MinValue && i < (double)(ClientRectangle.Height / _StripHeight * (_Value - _MinValue)) / (double)(_MaxValue - _MinValue); i++)
				{
					recStrip.Y -= _StripHeight;
					_gr.FillRectangle( Brushes.Brown, recStrip );
				}
			} else 
			{
				_gr.FillRectangle( _DisabledBackBrush, ClientRectangle );
			}
		}
		
		/// <summary>
		/// Gets or sets the current value of this control.
		/// </summary>
		public int Value 
		{
			get { return _Value; }
			set 
			{
				// The value is clamped to the range. If MinValue is greater than MaxValue, the
				// result is MaxValue.
				_Value = Math.Min( Math.Max( value, _MinValue), _MaxValue);
				Draw();
			}
		}

		/// <summary>
		/// Gets or sets the minimum value of this control.
		/// </summary>
		public int MinValue
		{
			get { return _MinValue; }
			set 
			{
				_MinValue = value; 
				Draw();
			}
		}

		/// <summary>
		/// Gets or sets the maximum value of this control.
		/// </summary>
		public int MaxValue
		{
			get { return _MaxValue; }
			set 
			{
				_MaxValue = value;
				Draw();
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			// The Graphics from CreateGraphics is released on both dispose paths.
			_gr.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	}
}
