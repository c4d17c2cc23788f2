using System;
using System.Drawing;
using System.Windows.Forms;
using CommonDataStructures;
using Quantification;
using VelmeTro.GUI;
using SoftwarePatterns;
using GUISubject;

namespace LASLife.Modules 
{
	/// <summary>
	/// Optional quantification module.
	/// Displays statistics.
	/// </summary>
	public class ModuleQuantifySingleStatisticsDisplay : LMSControlPanel
	{
		//Instance of displayed overlay analysis
		protected QuantificationStatisticsContainer m_StatisticsContainer;

		//Observer 
		protected IObserver				m_Observer;
		

		//constructor
		public ModuleQuantifySingleStatisticsDisplay(ChartSubjectEntries QEntries, QuantificationResultsCollection Results)
		{			
			// Register the context helpfile.
			LinkHelp("DLG_quantify_colocalization_statistics.html");
			
			//Register observer 
			m_Observer = SubjectManager.CreateObserver("ModuleQuantifySingleStatisticsDisplay");

			//Create view
			m_StatisticsContainer = new QuantificationStatisticsContainer(QEntries.ROISelection,QEntries.ChannelSelection, QEntries.Sorting, Results);

			//Add to controls
			Controls.Add (m_StatisticsContainer);

			//Init module
			InitModule();
		}

		// Init Module
		private void InitModule()
		{
			this.Name		= "ModuleQuantifySingleStatisticsDisplay";
			this.CaptionLine = true;
		}

		// Handle Destruction
		protected override void Dispose( bool disposing )
		{
			// The observer created in the constructor is not disposed here.
			base.Dispose(disposing);
		}

		// Handle resizes
		protected override void OnResize(EventArgs e)
		{
			base.OnResize (e);

			// Resize Inner UI classes:
			m_StatisticsContainer.Location	= new System.Drawing.Point(8,35);
			// Leaves an 8 pixel margin on each side and 35 pixels at the top for the caption.
			m_StatisticsContainer.Size		= new System.Drawing.Size(Width-16,Height-45);		
		}
	}
}
