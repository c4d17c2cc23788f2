/*
 * Shows one of four chart containers (line profile, stack profile, histogram, PSF), chosen by the
 * current quantify tool. All four are built once in the constructor, each bound to its entries and
 * results from QuanificationLogic.Instance. An observer registered on CurrentQuantifyTool calls
 * UpdateDisplay. UpdateDisplay puts the matching container into Controls, removes the other three,
 * and sets the caption and help ID. Resizing lays out all four containers, shown or not, and the
 * help button publishes whichever help ID UpdateDisplay set last.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using GUISubject;
using VelmeTro.General;
using VelmeTro.GUI;
using TaldeVel;
using Quantification;
using SoftwarePatterns;

namespace LASLife.Modules
{
    /// <summary>
    /// Control to show charts of quantification results.
    /// </summary>
	public class ModuleQuantifyIntensityChartDisplay : LMSControlPanel
	{
        /// <summary>
        /// Created in CreateObserver and disposed in Dispose; the panel owns it.
        /// </summary>
        protected SoftwarePatterns.IObserver m_Observer;
        /// <summary>
        /// Set only in UpdateDisplay; stays null if the current tool matches none of its cases.
        /// </summary>
        private string m_HelpID; 

		protected QuantificationChartContainer m_LineProfileCharts;
		protected QuantificationChartContainer m_StackProfileCharts;
		protected QuantificationChartContainer m_HistogramCharts;
		protected QuantificationChartContainer m_PSFCharts;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:ModuleQuantifyIntensityChartDisplay"/> class.
        /// </summary>
        public ModuleQuantifyIntensityChartDisplay()
		{
			// The containers must exist before UpdateDisplay runs below, because it adds and
			// removes them.
			m_LineProfileCharts= new QuantificationChartContainer(QuanificationLogic.Instance.QuantifyEntries.LineProfileEntries, QuanificationLogic.Instance.LineProfileResults, true);
			m_StackProfileCharts= new QuantificationChartContainer(QuanificationLogic.Instance.QuantifyEntries.StackProfileEntries, QuanificationLogic.Instance.StackProfileResults, true);
			m_HistogramCharts = new QuantificationChartContainer(QuanificationLogic.Instance.QuantifyEntries.HistogramEntries, QuanificationLogic.Instance.HistogramResults, true);
			m_PSFCharts = new QuantificationChartContainer(QuanificationLogic.Instance.QuantifyEntries.PSFEntries, QuanificationLogic.Instance.PSFResults, true);


			// Registers for tool changes so the shown container follows later switches.
			CreateObserver();
			
			// Called directly so the panel shows the current tool's charts at once, before any
			// tool change arrives.
			UpdateDisplay();

            this.HelpIcon = true;
            this.HelpClicked += new EventHandler(this.Panel_HelpClicked);
		}


        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.Control"></see> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            // Null when construction stopped before CreateObserver assigned it.
            if (this.m_Observer != null)
            {
                this.m_Observer.Dispose();
            }
            base.Dispose (disposing);
        }

        /// <summary>
        /// Creates the observer.
        /// </summary>
        private void CreateObserver()
        {
            // create on update observer
            this.m_Observer = SubjectManager.CreateObserver("ModuleQuantifyIntensityChartDisplay");
            this.m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);
            this.m_Observer.Register(QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool);
            this.m_Observer.Update();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Resize"></see> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"></see> that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize (e);

            // All four containers get the new size, so a hidden one already fits when it is
            // switched in.
            ResizeChartContainer();

        }

        /// <summary>
        /// Resizes the chart container.
        /// </summary>
        private void ResizeChartContainer()
        {
            // The same rectangle for every container: 10 px left, right and bottom, 35 px top. A
            // 400x300 panel gives a 380x255 container at (10,35).
            m_LineProfileCharts.Location = new System.Drawing.Point(10, 35);
            m_LineProfileCharts.Size = new System.Drawing.Size(this.Width-20, this.Height-45);

            m_StackProfileCharts.Location = new System.Drawing.Point(10, 35);
            m_StackProfileCharts.Size = new System.Drawing.Size(this.Width-20, this.Height-45);

            m_HistogramCharts.Location = new System.Drawing.Point(10, 35);
            m_HistogramCharts.Size = new System.Drawing.Size(this.Width-20, this.Height-45);

            m_PSFCharts.Location = new System.Drawing.Point(10, 35);
            m_PSFCharts.Size = new System.Drawing.Size(this.Width-20, this.Height-45);
        }

        /// <summary>
        /// Called when on update observer update.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">Event data.</param>
		protected void OnUpdateObserver(object sender, EventArgs e)
		{
			UpdateDisplay();
		}

        /// <summary>
        /// Updates the display.
        /// </summary>
        private void UpdateDisplay()
        {
            // Get returns an object that is cast to the tool enum; a value matching no case leaves
            // Controls, caption and help ID unchanged.
            EQuantifyQuantifyToolType currentQuantifyTool = (EQuantifyQuantifyToolType)QuanificationLogic.Instance.QuantifyEntries.CurrentQuantifyTool.Get();
            switch(currentQuantifyTool)
            {
                case EQuantifyQuantifyToolType.lineProfile:
                    // Only one container stays in Controls: the selected one is added and the
                    // other three are removed.
                    this.Controls.Add(m_LineProfileCharts);
                    this.Controls.Remove(m_StackProfileCharts);
                    this.Controls.Remove(m_HistogramCharts);
                    this.Controls.Remove(m_PSFCharts);
                    this.Text = "Line Profile Charts";
                    this.m_HelpID = "LineProfileCharts";
                    break;

                case EQuantifyQuantifyToolType.stackProfile:
                    this.Controls.Add(m_StackProfileCharts);
                    this.Controls.Remove(m_LineProfileCharts);
                    this.Controls.Remove(m_HistogramCharts);
                    this.Controls.Remove(m_PSFCharts);
                    this.Text = "Stack Profile Charts";
                    this.m_HelpID = "StackProfileCharts";
                    break;

                case EQuantifyQuantifyToolType.histogram:
                    this.Controls.Add(m_HistogramCharts);
                    this.Controls.Remove(m_LineProfileCharts);
                    this.Controls.Remove(m_StackProfileCharts);
                    this.Controls.Remove(m_PSFCharts);
                    this.Text = "Histogram Charts";
                    this.m_HelpID = "HistogramCharts";
                    break;

                case EQuantifyQuantifyToolType.psfAnalysis:
                    this.Controls.Add(m_PSFCharts);
                    this.Controls.Remove(m_LineProfileCharts);
                    this.Controls.Remove(m_StackProfileCharts);
                    this.Controls.Remove(m_HistogramCharts);
                    this.Text = "PSF Charts";
                    this.m_HelpID = "PSFCharts";
                    break;

            }
            // Lays out the container just added so it fills the panel at its current size.
            ResizeChartContainer();
            this.Refresh();
        }

        /// <summary>
        /// Handles the HelpClicked event of the Panel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">System.EventArgs.</param>
        private void Panel_HelpClicked(object sender, System.EventArgs e) 
        { 
            // Publishes the help ID chosen by UpdateDisplay for the tool currently shown.
            GUISubject.GUISubjectNode.Instance.HelpID.Set(this.m_HelpID);
            this.m_Observer.Update();
        } 
	}
}
