/*
 * Shows a dialog that lists licence entries parsed from a CRLF-separated text block, with an
 * optional button that opens a local web address. The content constructor chains to the default
 * one, which wires the button's click handler, then uses the first line as the window title and
 * the remaining lines as list items. Any exception while filling the dialog goes to a debug tracer
 * instead of propagating.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LASAF.Configuration
{
	public class FormLicences : FormLicencesDesigner
	{
		#region Constructors			
		
		public FormLicences() :
			base()
		{			
			StartCodeMeter.Click += new EventHandler(this.StartCodeMeter_Click);
		}
		
		
		public FormLicences(string content, bool ShowCodemeterButton) :
			this()			
		{		
			try
			{
				// Empty lines are dropped. Empty content leaves no entries, so split[0] throws and
				// the button keeps its default visibility.
				string[] split = content.Split(new String[] {"\r\n"}, StringSplitOptions.RemoveEmptyEntries);
				this.ListViewLicences.Items.Clear();
				this.Text = split[0];				
				// Blanking the title entry makes the length check in the loop skip it.
				split[0] = "";

				this.ListViewLicences.Columns[0].Text = "License:";
				foreach(string word in split)
				{
					if (word.Length>0)
					{
                        // Every occurrence of " License: " is removed, so " License: Base" becomes
                        // "Base".
                        this.ListViewLicences.Items.Add(word.Replace(" License: ",""));
					}
				}
				StartCodeMeter.Visible = ShowCodemeterButton;
			}
			catch(Exception ex)
			{
				SoftwarePatterns.DebugTracer Trace = new SoftwarePatterns.DebugTracer();
				Trace.Write(ex);
				Trace.Trace();
			}
		}
		#endregion	
		private void StartCodeMeter_Click(object sender, System.EventArgs e)
		{
			System.Diagnostics.Process.Start("http://localhost:22350/");
		}
	}
}
