using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GUISubject.Interfaces;
using VelmeTro.GUI;
using TaldeVel;
using Quantification;
using SoftwarePatterns;
using VelmeTro.General;


namespace LASAF.Common
{
	///<summary>
	///	Creates a QuantificationSingleChartObserver dynamically.
    ///             In the moment standard parameters only are set. e.g. hard coded.
	///</summary>
	class QuantificationSingleChartObserverCreator : IQuantificationSingleChartObserverCreator
    {

        /// <summary>
        /// The chart
        /// </summary>
        private QuantificationSingleChartObserver chart;

        /// <summary>
        /// Gets or sets the context menu.
        /// </summary>
        /// <value>The context menu.</value>
        public RALVONOContextMenu ContextMenu
        {
            get { return chart.LMSContextMenu; }
            set { chart.LMSContextMenu = value; }
        }

        /// <summary>
        /// Gets or sets the color of the back.
        /// </summary>
        /// <value>The color of the back.</value>
        public System.Drawing.Color BackColor
        {
            get { return chart.BackColor; }
            set { chart.BackColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the chart back.
        /// </summary>
        /// <value>The color of the chart back.</value>
        public System.Drawing.Color ChartBackColor
        {
            get { return chart.ChartBackColor; }
            set { chart.ChartBackColor = value; }
        }

        /// <summary>
        /// Gets or sets the color of the grid.
        /// </summary>
        /// <value>The color of the grid.</value>
        public System.Drawing.Color GridColor
        {
            get { return chart.GridColor; }
            set { chart.GridColor = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [activ renger].
        /// </summary>
        /// <value><c>true</c> if [activ renger]; otherwise, <c>false</c>.</value>
        public bool ActivRanger
        {
            get { return chart.ActivRanger; }
            set { chart.ActivRanger = value; }
        }

        /// <summary>
        /// Gets or sets the Name.
        /// </summary>
        /// <value>The Name.</value>
        public string Name
        {
            get { return chart.Name; }
            set { chart.Name = value; }
        }

        /// <summary>
        /// Gets or sets the name of the chart.
        /// </summary>
        /// <value>The name of the chart.</value>
        public string ChartName
        {
            get { return chart.ChartName; }
            set { chart.ChartName = value; }
        }

        /// <summary>
        /// Contructs the specified chart subject entries.
        /// </summary>
        /// <param name="chartSubjectEntries">The chart subject entries.</param>
        /// <param name="eventMarkers">The event markers.</param>
        /// <param name="positionMarkerAxisValue">The position marker axis value.</param>
        /// <param name="positionMarkerEnabled">The position marker enabled.</param>
        public void Contruct(
            ChartSubjectEntries chartSubjectEntries, 
            EventMarkers eventMarkers,
            SoftwarePatterns.ITSubjectEntry<double> positionMarkerAxisValue, 
            SoftwarePatterns.ITSubjectEntry<bool> positionMarkerEnabled)
        {
			// Contruct must run before any property or method on this creator, since every member
			// dereferences chart.
			chart = new QuantificationSingleChartObserver(chartSubjectEntries,
                                                          eventMarkers, 
                                                          positionMarkerAxisValue,
                                                          positionMarkerEnabled);
			// Fixed colours and a disabled ranger are applied on every construction and replace
			// whatever the new chart started with.
			chart.BackColor     = LMSColor.GrayWhite;
			chart.ChartBackColor= System.Drawing.Color.White;
			chart.GridColor		= LMSColor.GrayWhite;
			chart.ActivRanger   = false;

        }

        /// <summary>
        /// Initializes the specified graph list.
        /// </summary>
        /// <param name="graphList">The graph list.</param>
        /// <param name="colorSelector">The color selector.</param>
        public void Initialize(ArrayList graphList, String colorSelector)
        {
            chart.Init(graphList, colorSelector);
        }

        /// <summary>
        /// Creates the chart bitmap.
        /// </summary>
        /// <returns></returns>
        public Bitmap CreateChartBitmap()
        {
            return chart.CreateChartBitmap();
        }

    }
}
