/*
 * A user control that shows read-only details of a chosen source image: its name, refractive index
 * and voxel size, in labels grouped inside one frame. Callers push values through the properties,
 * and each setter stores the value and rewrites the label that shows it. The three voxel setters
 * share one label that joins all three dimensions. Captions come from the resource library in the
 * constructor, after InitializeComponent has created the labels.
 */
#region Using directives

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


#endregion

namespace LASLife.Modules
{
	public class ModuleSelectPSFImage : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.Container components;
		private string m_Image;
		/// <summary>
		/// These start at 0, so any dimension not yet set shows as 0.00 in the combined voxel text.
		/// </summary>
		private double m_VoxelLength, m_VoxelWidth, m_VoxelHeight;
		/// <summary>
		/// Two decimals, so a value of 1.333 is shown as "1.33".
		/// </summary>
		private const string NUMERIC_FORMAT_STRING = "0.00";
		private VelmeTro.GUI.RALVONOFrameLabel ralvonoFrameLabel1;
		private VelmeTro.GUI.LMSLabel lmslblVoxelSizeVal;
		private VelmeTro.GUI.LMSLabel lmslblVoxelSize;
		private VelmeTro.GUI.LMSLabel lmslblRefIndexVal;
		private VelmeTro.GUI.LMSLabel lmslblRefIndex;
		private VelmeTro.GUI.LMSLabel lmslblImageName;

		#region Image
		public string Image
		{
			get
			{
				return m_Image;
			}
			set
			{						
				m_Image = value;
				this.lmslblImageName.Text = m_Image;
			}
		}
		#endregion

		#region VoxelLength
		public double VoxelLength
		{
			get
			{
				return m_VoxelLength;
			}
			set
			{
				m_VoxelLength = value;

				// Each voxel setter rebuilds the whole string from all three fields. Setting only
				// the length to 0.25 shows "0.25 T 0.00 T 0.00", where T is this resource text.
				string unitTimes = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFImage_Times");
				string text = m_VoxelLength.ToString(NUMERIC_FORMAT_STRING) + " " + unitTimes + " "
					+ m_VoxelWidth.ToString(NUMERIC_FORMAT_STRING) + " " + unitTimes + " "
					+ m_VoxelHeight.ToString(NUMERIC_FORMAT_STRING);

				this.lmslblVoxelSizeVal.Text = text;
			}
		}
		#endregion

		#region VoxelWidth
		public double VoxelWidth
		{
			get
			{
				return m_VoxelWidth;
			}
			set
			{
				m_VoxelWidth = value;

				string unitTimes = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFImage_Times");
				string text = m_VoxelLength.ToString(NUMERIC_FORMAT_STRING) + " " + unitTimes + " "
					+ m_VoxelWidth.ToString(NUMERIC_FORMAT_STRING) + " " + unitTimes + " "
					+ m_VoxelHeight.ToString(NUMERIC_FORMAT_STRING);

				this.lmslblVoxelSizeVal.Text = text;
			}
		}
		#endregion

		#region VoxelHeight
		public double VoxelHeight
		{
			get
			{
				return m_VoxelHeight;
			}
			set
			{
				m_VoxelHeight = value;

				string unitTimes = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFImage_Times");
				string text = m_VoxelLength.ToString(NUMERIC_FORMAT_STRING) + " " + unitTimes + " "
					+ m_VoxelWidth.ToString(NUMERIC_FORMAT_STRING) + " " + unitTimes + " "
					+ m_VoxelHeight.ToString(NUMERIC_FORMAT_STRING);

				this.lmslblVoxelSizeVal.Text = text;
			}
		}
		#endregion

		double m_RefInd;
		
		#region RefInd
		public double RefInd
		{
			get
			{
				return m_RefInd;
			}
			set
			{
				m_RefInd = value;
				// Refresh repaints the label at once instead of waiting for the next paint. The
				// other setters only assign Text.
				this.lmslblRefIndexVal.Text = m_RefInd.ToString(NUMERIC_FORMAT_STRING);
				this.lmslblRefIndexVal.Refresh();
			}
		}
		#endregion
		
		#region Constructor
		public ModuleSelectPSFImage()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// This must run after InitializeComponent, so the resource texts replace the
			// designer's default captions.
			this.lmslblRefIndex.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFImage_RefIndex");
			this.ralvonoFrameLabel1.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFImage_SourceIm");
			this.lmslblVoxelSize.Text = ResLibrary.ResObj.Instance.GetString("ID_Module_SelectPSFImage_VoxelSize");
		}
		#endregion

		//Clean up any resources being used.
		#region Dispose
		protected override void Dispose( bool disposing )
		{
			// The designer container is released only on an explicit Dispose, not from the
			// finalizer path.
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.ralvonoFrameLabel1 = new VelmeTro.GUI.RALVONOFrameLabel();
			this.lmslblVoxelSizeVal = new VelmeTro.GUI.LMSLabel();
			this.lmslblVoxelSize = new VelmeTro.GUI.LMSLabel();
			this.lmslblRefIndexVal = new VelmeTro.GUI.LMSLabel();
			this.lmslblRefIndex = new VelmeTro.GUI.LMSLabel();
			this.lmslblImageName = new VelmeTro.GUI.LMSLabel();
			this.ralvonoFrameLabel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// ralvonoFrameLabel1
			// 
			this.ralvonoFrameLabel1.Controls.Add(this.lmslblVoxelSizeVal);
			this.ralvonoFrameLabel1.Controls.Add(this.lmslblVoxelSize);
			this.ralvonoFrameLabel1.Controls.Add(this.lmslblRefIndexVal);
			this.ralvonoFrameLabel1.Controls.Add(this.lmslblRefIndex);
			this.ralvonoFrameLabel1.Controls.Add(this.lmslblImageName);
			this.ralvonoFrameLabel1.Font = new System.Drawing.Font("UniversCond", 8F);
			this.ralvonoFrameLabel1.RALVONOContextMenu = null;
			this.ralvonoFrameLabel1.Location = new System.Drawing.Point(8, 8);
			this.ralvonoFrameLabel1.Name = "ralvonoFrameLabel1";
			this.ralvonoFrameLabel1.Size = new System.Drawing.Size(576, 96);
			this.ralvonoFrameLabel1.TabIndex = 5;
			this.ralvonoFrameLabel1.Text = "Source Image";
			// 
			// lmslblVoxelSizeVal
			// 
			this.lmslblVoxelSizeVal.Font = new System.Drawing.Font("Arial", 8F);
			this.lmslblVoxelSizeVal.ForeColor = System.Drawing.Color.Black;
			this.lmslblVoxelSizeVal.RALVONOContextMenu = null;
			this.lmslblVoxelSizeVal.Location = new System.Drawing.Point(368, 60);
			this.lmslblVoxelSizeVal.Name = "lmslblVoxelSizeVal";
			this.lmslblVoxelSizeVal.Size = new System.Drawing.Size(176, 13);
			this.lmslblVoxelSizeVal.TabIndex = 9;
			this.lmslblVoxelSizeVal.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// lmslblVoxelSize
			// 
			this.lmslblVoxelSize.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmslblVoxelSize.RALVONOContextMenu = null;
			this.lmslblVoxelSize.Location = new System.Drawing.Point(296, 60);
			this.lmslblVoxelSize.Name = "lmslblVoxelSize";
			this.lmslblVoxelSize.Size = new System.Drawing.Size(64, 13);
			this.lmslblVoxelSize.TabIndex = 8;
			this.lmslblVoxelSize.Text = "Voxel Size: ";
			// 
			// lmslblRefIndexVal
			// 
			this.lmslblRefIndexVal.Font = new System.Drawing.Font("Arial", 8F);
			this.lmslblRefIndexVal.ForeColor = System.Drawing.Color.Black;
			this.lmslblRefIndexVal.RALVONOContextMenu = null;
			this.lmslblRefIndexVal.Location = new System.Drawing.Point(368, 26);
			this.lmslblRefIndexVal.Name = "lmslblRefIndexVal";
			this.lmslblRefIndexVal.Size = new System.Drawing.Size(64, 13);
			this.lmslblRefIndexVal.TabIndex = 7;
			// 
			// lmslblRefIndex
			// 
			this.lmslblRefIndex.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmslblRefIndex.RALVONOContextMenu = null;
			this.lmslblRefIndex.Location = new System.Drawing.Point(296, 26);
			this.lmslblRefIndex.Name = "lmslblRefIndex";
			this.lmslblRefIndex.Size = new System.Drawing.Size(64, 13);
			this.lmslblRefIndex.TabIndex = 6;
			this.lmslblRefIndex.Text = "Refr. Index: ";
			// 
			// lmslblImageName
			// 
			this.lmslblImageName.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmslblImageName.RALVONOContextMenu = null;
			this.lmslblImageName.Location = new System.Drawing.Point(16, 26);
			this.lmslblImageName.Name = "lmslblImageName";
			this.lmslblImageName.Size = new System.Drawing.Size(264, 13);
			this.lmslblImageName.TabIndex = 5;
			// 
			// ModuleSelectPSFImage
			// 
			this.Controls.Add(this.ralvonoFrameLabel1);
			this.Name = "ModuleSelectPSFImage";
			this.Size = new System.Drawing.Size(600, 112);
			this.ralvonoFrameLabel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
