/*
 * Defines an abstract buffered user control with a black background that serves as the base for
 * viewer displays. It comes with a SubjectNode that holds the display's observable state entries
 * and a SubjectNodeArray that creates and indexes such nodes. The protected m_NaturalSize field
 * and the Fire methods let derived classes report size changes and decorator painting. The Fire
 * methods catch and trace any exception a subscriber throws instead of passing it on to the
 * caller. The event proxy and the context menu are created on first property access and released
 * in Dispose.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using SoftwarePatterns;
using VelmeTro.GUI;
using VelmeTro.Drawing;
using ImageProcessing;

namespace LASLife.Viewer
{
	/// <summary>
	/// Summary description for LASAFViewerDisplay.
	/// </summary>
	public abstract class ViewerDisplay : LMSBufferedUserControl, IViewerPositionable, IViewerDecoratable, IViewerContextMenuOwner
	{
		#region Classes
		//-------------------------------------------------------------------------------------------------------
		// Class     : SubjectNode
		//-------------------------------------------------------------------------------------------------------
		public class SubjectNode : SoftwarePatterns.SubjectNode
		{
            public ITSubjectEntry<int> InputImageID;
            public ITSubjectEntry<int> OutputImageID;
            public ITSubjectEntry<int> InputImageStatus;
            public ITSubjectEntry<int> FrameIndex;
            public ITSubjectEntry<uint> ActiveChannels;
            public ITSubjectEntry<string> QLUT;
            public ITSubjectEntry<int> LUTSettingsStatus; 
            public ITSubjectEntry<byte[,]> ScatterplotMatrix;
            public ITSubjectEntry<ImageProcessing.EScatterplotLookupMode> ColocDisplayMode;

			/// <summary>
			/// The base constructor receives the node name "ViewerDisplay", and every entry field
			/// is assigned right after, before construction returns.
			/// </summary>
			public SubjectNode() : base("ViewerDisplay")
			{
				InitializeEntries();
			}

			private void InitializeEntries()
			{
                // Each entry is created under its string key with a starting value: zero for the
                // IDs, the statuses, the frame index and the channel mask, an empty string for
                // QLUT, an empty 0-by-0 matrix for the scatterplot and Off for the coloc display
                // mode.
                InputImageID = m_Subject.CreateEntry<int>("InputImageID", 0);
                OutputImageID = m_Subject.CreateEntry<int>("OutputImageID", 0);
                InputImageStatus = m_Subject.CreateEntry<int>("InputImageStatus", 0);
                FrameIndex = m_Subject.CreateEntry<int>("FrameIndex", 0);
                ActiveChannels = m_Subject.CreateEntry<uint>("ActiveChannels", 0);
                QLUT = m_Subject.CreateEntry<string>("QLUT", string.Empty);
                ScatterplotMatrix = m_Subject.CreateEntry<byte[,]>("ScatterplotMatrix", new byte[0, 0]);
                ColocDisplayMode = m_Subject.CreateEntry<ImageProcessing.EScatterplotLookupMode>("ColocDisplayMode", ImageProcessing.EScatterplotLookupMode.Off);
                LUTSettingsStatus = m_Subject.CreateEntry<int>("LUTSettingsStatus", 0);
				
			}
		}
		#endregion

		#region Classes
		//-------------------------------------------------------------------------------------------------------
		// Class     : SubjectNodeArray
		//-------------------------------------------------------------------------------------------------------
		public class SubjectNodeArray : SoftwarePatterns.SubjectNodeArray
		{
			public SubjectNodeArray() : base("ViewerDisplayArray")
			{
			}

			 public SubjectNode AddNode()
			{
				SubjectNode newNode = new SubjectNode();
				// The node is passed to the base AddNode before it is returned, so the caller gets
				// a node that is already added, typed as this SubjectNode.
				base.AddNode( newNode );
				return newNode;
			}

			public SubjectNode this[int index]
			{
				get
				{
					// The as cast gives null instead of throwing when the stored node is not a
					// ViewerDisplay.SubjectNode.
					return m_SubjectNodes[index] as SubjectNode;
				}
			}
		}
		#endregion

		#region Events
		public event NaturalSizeChangedHandler NaturalSizeChanged;
		#endregion

		#region Fields
		/// <summary>
		/// Starts at 1 by 1 rather than 0 by 0, so NaturalSize reports a nonzero width and height
		/// until a derived class changes it.
		/// </summary>
		protected System.Drawing.Size m_NaturalSize = new System.Drawing.Size(1,1);
		#endregion

		#region Constructor
		public ViewerDisplay() : base()
		{
				
			this.BackColor = Color.Black;

		}
		#endregion

		#region Components Initialization
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The proxy and the menu are disposed only if they were ever requested, and their
			// fields are set to null so a repeated Dispose call skips them; this happens whatever
			// the disposing flag is.
			if( m_EventProxy != null )
			{
				m_EventProxy.Dispose();
				m_EventProxy = null;
			}

			if (m_ContextMenu != null )
			{
				m_ContextMenu.Dispose();
				m_ContextMenu = null;
			}

			base.Dispose( disposing );
		}




		#endregion

		#region Methods
		protected void FireNaturalSizeChangedEvent(System.Drawing.Size newNaturalSize)
		{
			try
			{
				if ( NaturalSizeChanged != null )
				{
					NaturalSizeChanged(newNaturalSize);					
				}
			}
			catch ( System.Exception e )
			{
				DebugTracer debuginfo = new DebugTracer();
				debuginfo.Write(e);
				debuginfo.Trace();
			}
		}

		protected void FireDecoratorPaintEvent(System.Drawing.Graphics g)
		{
			try
			{
				if (DecoratorPaint != null)
				{
					DecoratorPaint(this, g);					
				}
			}
			catch ( System.Exception e )
			{
				DebugTracer debuginfo = new DebugTracer();
				debuginfo.Write(e);
				debuginfo.Trace();
			}
		}

		#endregion

		#region Properties
		public System.Drawing.Size NaturalSize
		{
			get
			{
				return m_NaturalSize;
			}
		}

		#endregion

		#region IViewerDecoratable Members

		public event DecoratorPaintHandler DecoratorPaint;

		#endregion

		#region IViewerContextMenuOwner Members
		private ViewerEventProxy m_EventProxy = null;
		public ViewerEventProxy EventProxy
		{
			get
			{
				// The proxy is built on first access around this control and then reused, so every
				// caller gets the same instance until Dispose clears it.
				if ( m_EventProxy == null )
				{
					m_EventProxy = new ViewerEventProxy(this);
				}
				return m_EventProxy;
			}
		}

		private VelmeTro.GUI.RALVONOContextMenu m_ContextMenu = null;
		public VelmeTro.GUI.RALVONOContextMenu CustomContextMenu
		{
			get
			{
				if ( m_ContextMenu == null )
				{
					m_ContextMenu = new VelmeTro.GUI.RALVONOContextMenu();
				}
				return m_ContextMenu;
			}
		}
		#endregion
	}
}
