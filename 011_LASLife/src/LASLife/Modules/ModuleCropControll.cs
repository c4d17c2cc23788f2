/*
 * A panel that edits one cropping dimension through three numeric fields: start ("From"), stop
 * ("To") and step ("Every"). Each change handler clamps its own field so that From stays at or
 * below To and Every never exceeds the inclusive span To − From + 1. When a parameter entry has
 * been supplied, the handler writes the value into slot m_EntryNum of the shared crop parameter
 * set, stores the set back and calls SubjectManager.Update. Set MaxValue first to size the ranges,
 * then ParamsSubjectEntry and EntryNum so that edits are passed on.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

namespace LASLife.Modules
{
	/// <summary>
	/// Summary description for ModuleCropControll.
	/// </summary>
	public class ModuleCropControll : VelmeTro.GUI.RALVONOPanel
	{
		private System.ComponentModel.Container components;
		private VelmeTro.GUI.RALVONOFrameLabel lmsFrameLabelDim;
		private VelmeTro.GUI.LMSLabel lmsLabelEvery2;
		private VelmeTro.GUI.LMSNumericUpDown lmsNumericUpDownEvery;
		private VelmeTro.GUI.LMSLabel lmsLabelEvery;
		private VelmeTro.GUI.LMSNumericUpDown lmsNumericUpDownTo;
		private VelmeTro.GUI.LMSLabel lmsLabelTo;
		private VelmeTro.GUI.LMSNumericUpDown lmsNumericUpDownFrom;
		private VelmeTro.GUI.LMSLabel lmsLabelFrom;

		/// <summary>
		/// Shared crop parameters; while null, edits only change the on-screen fields.
		/// </summary>
		private SoftwarePatterns.ITSubjectEntry<ImageConversion.CropTool.ParameterSet> m_EntryCropParams;
		/// <summary>
		/// Index into the StartDim, StopDim and EveryDim arrays that this panel writes.
		/// </summary>
		private int m_EntryNum;
		private string m_LabelText;
				
		public ModuleCropControll()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lmsFrameLabelDim = new VelmeTro.GUI.RALVONOFrameLabel();
			this.lmsLabelEvery2 = new VelmeTro.GUI.LMSLabel();
			this.lmsNumericUpDownEvery = new VelmeTro.GUI.LMSNumericUpDown();
			this.lmsLabelEvery = new VelmeTro.GUI.LMSLabel();
			this.lmsNumericUpDownTo = new VelmeTro.GUI.LMSNumericUpDown();
			this.lmsLabelTo = new VelmeTro.GUI.LMSLabel();
			this.lmsNumericUpDownFrom = new VelmeTro.GUI.LMSNumericUpDown();
			this.lmsLabelFrom = new VelmeTro.GUI.LMSLabel();
			this.lmsFrameLabelDim.SuspendLayout();
			this.SuspendLayout();
			// 
			// lmsFrameLabelDim
			// 
			this.lmsFrameLabelDim.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsFrameLabelDim.LMSContextMenu = null;
			this.lmsFrameLabelDim.Location = new System.Drawing.Point(1, 1);
			this.lmsFrameLabelDim.Name = "lmsFrameLabelDim";
			this.lmsFrameLabelDim.Size = new System.Drawing.Size(498, 60);
			this.lmsFrameLabelDim.TabIndex = 1;
			this.lmsFrameLabelDim.Text = "  ";
			// 
			// lmsLabelEvery2
			// 
			this.lmsLabelEvery2.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelEvery2.LMSContextMenu = null;
			this.lmsLabelEvery2.Location = new System.Drawing.Point(430, 24);
			this.lmsLabelEvery2.Name = "lmsLabelEvery2";
			this.lmsLabelEvery2.Size = new System.Drawing.Size(64, 24);
			this.lmsLabelEvery2.TabIndex = 13;
			this.lmsLabelEvery2.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Crop_Position");
			this.lmsLabelEvery2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsNumericUpDownEvery
			// 
			this.lmsNumericUpDownEvery.DecimalPlaces = 0;
			this.lmsNumericUpDownEvery.Hexadecimal = false;
			this.lmsNumericUpDownEvery.Increment = new decimal(1);
			this.lmsNumericUpDownEvery.InterceptArrowKeys = false;
			this.lmsNumericUpDownEvery.LMSContextMenu = null;
			this.lmsNumericUpDownEvery.Location = new System.Drawing.Point(360, 25);
			this.lmsNumericUpDownEvery.Maximum = new decimal(1);
			this.lmsNumericUpDownEvery.Minimum = new decimal(1);
			this.lmsNumericUpDownEvery.Name = "lmsNumericUpDownEvery";
			this.lmsNumericUpDownEvery.ReadOnly = false;
			this.lmsNumericUpDownEvery.Size = new System.Drawing.Size(60, 23);
			this.lmsNumericUpDownEvery.TabIndex = 12;
			this.lmsNumericUpDownEvery.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.lmsNumericUpDownEvery.ThousandsSeparator = false;
			this.lmsNumericUpDownEvery.Value = new decimal(1);
			this.lmsNumericUpDownEvery.ValueChanged += new System.EventHandler(this.lmsNumericUpDownEvery_ValueChanged);
			// 
			// lmsLabelEvery
			// 
			this.lmsLabelEvery.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelEvery.ForeColor = System.Drawing.Color.Black;
			this.lmsLabelEvery.LMSContextMenu = null;
			this.lmsLabelEvery.Location = new System.Drawing.Point(280, 24);
			this.lmsLabelEvery.Name = "lmsLabelEvery";
			this.lmsLabelEvery.Size = new System.Drawing.Size(64, 24);
			this.lmsLabelEvery.TabIndex = 11;
			this.lmsLabelEvery.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Crop_Every");
			this.lmsLabelEvery.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lmsNumericUpDownTo
			// 
			this.lmsNumericUpDownTo.DecimalPlaces = 0;
			this.lmsNumericUpDownTo.Hexadecimal = false;
			this.lmsNumericUpDownTo.Increment = new decimal(1);
			this.lmsNumericUpDownTo.InterceptArrowKeys = false;
			this.lmsNumericUpDownTo.LMSContextMenu = null;
			this.lmsNumericUpDownTo.Location = new System.Drawing.Point(184, 24);
			this.lmsNumericUpDownTo.Maximum = new decimal(1);
			this.lmsNumericUpDownTo.Minimum = new decimal(1);
			this.lmsNumericUpDownTo.Name = "lmsNumericUpDownTo";
			this.lmsNumericUpDownTo.ReadOnly = false;
			this.lmsNumericUpDownTo.Size = new System.Drawing.Size(60, 23);
			this.lmsNumericUpDownTo.TabIndex = 10;
			this.lmsNumericUpDownTo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.lmsNumericUpDownTo.ThousandsSeparator = false;
			this.lmsNumericUpDownTo.Value = new decimal(1);
			this.lmsNumericUpDownTo.ValueChanged += new System.EventHandler(this.lmsNumericUpDownTo_ValueChanged);
			// 
			// lmsLabelTo
			// 
			this.lmsLabelTo.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelTo.LMSContextMenu = null;
			this.lmsLabelTo.Location = new System.Drawing.Point(160, 24);
			this.lmsLabelTo.Name = "lmsLabelTo";
			this.lmsLabelTo.Size = new System.Drawing.Size(28, 24);
			this.lmsLabelTo.TabIndex = 9;
			this.lmsLabelTo.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Crop_To");
			this.lmsLabelTo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsNumericUpDownFrom
			// 
			this.lmsNumericUpDownFrom.DecimalPlaces = 0;
			this.lmsNumericUpDownFrom.Hexadecimal = false;
			this.lmsNumericUpDownFrom.Increment = new decimal(1);
			this.lmsNumericUpDownFrom.InterceptArrowKeys = false;
			this.lmsNumericUpDownFrom.LMSContextMenu = null;
			this.lmsNumericUpDownFrom.Location = new System.Drawing.Point(52, 25);
			this.lmsNumericUpDownFrom.Maximum = new decimal(1);
			this.lmsNumericUpDownFrom.Minimum = new decimal(1);
			this.lmsNumericUpDownFrom.Name = "lmsNumericUpDownFrom";
			this.lmsNumericUpDownFrom.ReadOnly = false;
			this.lmsNumericUpDownFrom.Size = new System.Drawing.Size(60, 23);
			this.lmsNumericUpDownFrom.TabIndex = 8;
			this.lmsNumericUpDownFrom.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.lmsNumericUpDownFrom.ThousandsSeparator = false;
			this.lmsNumericUpDownFrom.Value = new decimal(1);
			this.lmsNumericUpDownFrom.ValueChanged += new System.EventHandler(this.lmsNumericUpDownFrom_ValueChanged);
			// 
			// lmsLabelFrom
			// 
			this.lmsLabelFrom.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsLabelFrom.LMSContextMenu = null;
			this.lmsLabelFrom.Location = new System.Drawing.Point(16, 24);
			this.lmsLabelFrom.Name = "lmsLabelFrom";
			this.lmsLabelFrom.Size = new System.Drawing.Size(36, 24);
			this.lmsLabelFrom.TabIndex = 7;
			this.lmsLabelFrom.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_Crop_From");
			this.lmsLabelFrom.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lmsFrameLabelDim
			// 
			this.lmsFrameLabelDim.Controls.Add(this.lmsNumericUpDownEvery);
			this.lmsFrameLabelDim.Controls.Add(this.lmsLabelEvery);
			this.lmsFrameLabelDim.Controls.Add(this.lmsNumericUpDownTo);
			this.lmsFrameLabelDim.Controls.Add(this.lmsLabelTo);
			this.lmsFrameLabelDim.Controls.Add(this.lmsLabelFrom);
			this.lmsFrameLabelDim.Controls.Add(this.lmsNumericUpDownFrom);
			this.lmsFrameLabelDim.Controls.Add(this.lmsLabelEvery2);
			this.lmsFrameLabelDim.ResumeLayout(false);
			// 
			// ModuleCropControl
			// 
			this.Controls.Add(this.lmsFrameLabelDim);
			this.Name = "ModuleCropControl";
			this.Size = new System.Drawing.Size(lmsFrameLabelDim.Width+2, lmsFrameLabelDim.Height+2);
			this.ResumeLayout(false);

		}
		#endregion
		public SoftwarePatterns.ITSubjectEntry<ImageConversion.CropTool.ParameterSet> ParamsSubjectEntry
		{
			set { m_EntryCropParams = value; } 
		}
		public int EntryNum
		{
			get{return m_EntryNum;}
			set{m_EntryNum = value;}
		}
		/// <summary>
		/// The getter reads Every's maximum, which the setter keeps equal to From's and To's.
		/// </summary>
		public int MaxValue
		{
			get{return (int)lmsNumericUpDownEvery.Maximum;}
			// All three values drop to 1 before the maxima change, so no current value lies
			// outside the new range; To is then set to the maximum, giving the full span 1..value
			// with step 1.
			set{lmsNumericUpDownEvery.Value = 1;
					lmsNumericUpDownFrom.Value = 1;
					lmsNumericUpDownTo.Value = 1;

					lmsNumericUpDownFrom.Maximum = value;
					lmsNumericUpDownTo.Maximum = value;
					lmsNumericUpDownTo.Value = value;
					lmsNumericUpDownEvery.Maximum = value;}
		}
		public int FromValue
		{
			get{return (int)lmsNumericUpDownFrom.Value;}
			set{lmsNumericUpDownFrom.Value = (int)value;}
		}
		public int ToValue
		{
			get{return (int)lmsNumericUpDownTo.Value;}
			set{lmsNumericUpDownTo.Value = (int)value;}
		}
		public int EveryValue
		{
			get{return (int)lmsNumericUpDownEvery.Value;}
			set{lmsNumericUpDownEvery.Value = (int)value;}
		}	
		public string DisplayText
		{
			set{m_LabelText = value;lmsFrameLabelDim.Text = m_LabelText;}
	
		}
		private void lmsNumericUpDownEvery_ValueChanged(object sender, System.EventArgs e)
		{
			// Every is capped at the inclusive span; with From=3 and To=10 the span is 8, so
			// entering 12 becomes 8.
			if (lmsNumericUpDownEvery.Value > lmsNumericUpDownTo.Value - lmsNumericUpDownFrom.Value +1)
			{
				lmsNumericUpDownEvery.Value = lmsNumericUpDownTo.Value - lmsNumericUpDownFrom.Value +1;
			}
			if (m_EntryCropParams != null)
			{
				// Read-modify-write: fetch the whole set, change one slot, store it back, then
				// notify observers.
				ImageConversion.CropTool.ParameterSet cropParams = m_EntryCropParams.Get();
				cropParams.EveryDim[m_EntryNum] = (uint)lmsNumericUpDownEvery.Value;
				m_EntryCropParams.Set(cropParams);
				SoftwarePatterns.SubjectManager.Update();

			}
		}
		private void lmsNumericUpDownTo_ValueChanged(object sender, System.EventArgs e)
		{
			// First keep To ≥ From, then make the span fit Every; with From=5 and Every=4, a To of
			// 6 is raised to 8.
			if (lmsNumericUpDownTo.Value < lmsNumericUpDownFrom.Value )
			{
				lmsNumericUpDownTo.Value = lmsNumericUpDownFrom.Value;
			}
			if (lmsNumericUpDownTo.Value - lmsNumericUpDownFrom.Value +1 < lmsNumericUpDownEvery.Value)
			{
				lmsNumericUpDownTo.Value = lmsNumericUpDownFrom.Value + lmsNumericUpDownEvery.Value -1;
			}
			if (m_EntryCropParams != null)
			{
				ImageConversion.CropTool.ParameterSet cropParams = m_EntryCropParams.Get();
				cropParams.StopDim[m_EntryNum] = (uint)lmsNumericUpDownTo.Value;
				m_EntryCropParams.Set(cropParams);
				SoftwarePatterns.SubjectManager.Update();
			}
		}
		private void lmsNumericUpDownFrom_ValueChanged(object sender, System.EventArgs e)
		{
			// Mirrors the To handler but moves From: with To=10 and Every=4, a From of 9 drops to
			// 7.
			if (lmsNumericUpDownTo.Value < lmsNumericUpDownFrom.Value )
			{
				lmsNumericUpDownFrom.Value = lmsNumericUpDownTo.Value;
			}
			if (lmsNumericUpDownTo.Value - lmsNumericUpDownFrom.Value +1 < lmsNumericUpDownEvery.Value)
			{
				lmsNumericUpDownFrom.Value = lmsNumericUpDownTo.Value - lmsNumericUpDownEvery.Value+1;
			}
			if (m_EntryCropParams != null)
			{
				ImageConversion.CropTool.ParameterSet cropParams = m_EntryCropParams.Get();
				cropParams.StartDim[m_EntryNum] = (uint)lmsNumericUpDownFrom.Value;
				m_EntryCropParams.Set(cropParams);
				SoftwarePatterns.SubjectManager.Update();
			}
		}
	}
}
