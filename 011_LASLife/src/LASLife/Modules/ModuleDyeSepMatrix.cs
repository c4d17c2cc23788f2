/*
 * Shows a dye-by-channel matrix of doubles in an editable grid. The user can load it from an XML
 * file, save it to one, reset it or apply it to a shared dye-separation parameter entry. Matrices
 * arrive through the constructor, the Values setter or the observed parameter entry, and each path
 * ends in SetupGrid. SetupGrid sizes the grid to m_Dyes rows by m_Channels columns, writes the
 * cells and keeps a copy for Reset. Apply reads the cells back into m_Values and pushes a clone
 * into the entry; changes made elsewhere to that entry come back through OnUpdateObserver.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

using ResLibrary;
using VelmeTro.GUI;
using guis = GUISubject.GUISubjectNode;
using VelmeTro.BaseControls;
using SoftwarePatterns;


namespace LASLife.Modules
{
	public class ModuleDyeSepMatrix : UserControl
	{

		private const int DEFAULT_DYES = 2;
		/// <summary>
		/// Rows (dyes) and columns (channels) of the matrix; the constructor and
		/// UpdateGridFromParameters replace the default of 2, and SetupGrid and SetValues trust
		/// them to fit inside the current array.
		/// </summary>
		private short m_Dyes = DEFAULT_DYES;
		private short m_Channels = DEFAULT_DYES;

		protected System.Drawing.Bitmap m_Bitmap_Chain;

		private RALVONOFrameLabel lmsfraMatrix;
		private LMSButton lmscmdSave;
		private LMSButton lmscmdLoad;
		private LMSButton lmscmdResetMatrix;
		private OpenFileDialog dlgLoadMatrix;
		private SaveFileDialog dlgSaveMatrix;
		private LMSButton lmsButtonApply;
		private ModuleGridEdit lmsgrdedtMatrix;

		private double[,] m_Values;
		/// <summary>
		/// Snapshot taken whenever the grid is set up, which Reset Matrix restores.
		/// </summary>
		private double[,] m_TempValue;

		private int m_TotalWidth;
		/// <summary>
		/// When true, SetupGrid enlarges this control and the grid so every cell fits without
		/// scrolling; it only takes effect on the next SetupGrid.
		/// </summary>
		private bool m_DisplayAllCells = false;
		
		protected IObserver m_Observer;
		protected ITSubjectEntry<ImageProcessing.ManualDyeSeparationFilter.ParameterSet> m_EntryDyeSepFilterParams = null;
		
		/// <summary>
		/// The array is stored, not copied, so until a load or a parameter update replaces it,
		/// Apply writes edited values straight into the caller's array.
		/// </summary>
		public ModuleDyeSepMatrix(double[,] dValues, short nRows, short nCols)
		{
			m_Observer = SubjectManager.CreateObserver("ModuleDyeSepAuto");
			// default code support:
			m_Observer.UpdateEvent += new ObserverUpdateHandler(OnUpdateObserver);

			InitializeComponent();

			//create resources
			this.lmsfraMatrix.Text = ResObj.Instance.GetString("ID_Form_DialogDyeSepMatrix_Matrix");
			this.lmscmdSave.Text = ResObj.Instance.GetString("ID_Form_DialogDyeSepMatrix_Save");
			this.lmscmdLoad.Text = ResObj.Instance.GetString("ID_Form_DialogDyeSepMatrix_Load");
			this.lmscmdResetMatrix.Text = ResObj.Instance.GetString("ID_Form_DialogDyeSepMatrix_ResetMatrix");

			//prepare the lmsGridEdit
			this.lmsgrdedtMatrix.InputType = InputOptions.Numeric;

			// The sizes come from the arguments, not from the array; they must not exceed its
			// bounds or SetValues fails with an index error.
			m_Dyes = nRows;
			m_Channels = nCols;
			
			m_Values = dValues;
			SetupGrid(dValues);

		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent() {
			this.lmsfraMatrix = new VelmeTro.GUI.RALVONOFrameLabel();
			this.lmsgrdedtMatrix = new ModuleGridEdit();
			this.lmscmdSave = new VelmeTro.GUI.LMSButton();
			this.lmscmdLoad = new VelmeTro.GUI.LMSButton();
			this.lmscmdResetMatrix = new VelmeTro.GUI.LMSButton();
			this.dlgLoadMatrix = new System.Windows.Forms.OpenFileDialog();
			this.dlgSaveMatrix = new System.Windows.Forms.SaveFileDialog();
			this.lmsButtonApply = new VelmeTro.GUI.LMSButton();
			this.lmsfraMatrix.SuspendLayout();
			this.SuspendLayout();
			// 
			// lmsfraMatrix
			// 
			this.lmsfraMatrix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lmsfraMatrix.Controls.Add(this.lmsgrdedtMatrix);
			this.lmsfraMatrix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lmsfraMatrix.LMSContextMenu = null;
			this.lmsfraMatrix.Location = new System.Drawing.Point(16, 16);
			this.lmsfraMatrix.Name = "lmsfraMatrix";
			this.lmsfraMatrix.Size = new System.Drawing.Size(632, 176);
			this.lmsfraMatrix.TabIndex = 7;
			this.lmsfraMatrix.Text = "Matrix";
			// 
			// lmsgrdedtMatrix
			// 
			this.lmsgrdedtMatrix.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lmsgrdedtMatrix.BackColor = System.Drawing.SystemColors.Control;
			this.lmsgrdedtMatrix.DecimalPlacesAllowed = 0; 
			this.lmsgrdedtMatrix.Font = new System.Drawing.Font("UniversCond", 8F);
			this.lmsgrdedtMatrix.GridLines = true;
			this.lmsgrdedtMatrix.HeightCell = 24;
			this.lmsgrdedtMatrix.ImageList = null;
			this.lmsgrdedtMatrix.InputType = InputOptions.Numeric;
			this.lmsgrdedtMatrix.Location = new System.Drawing.Point(8, 24);
			this.lmsgrdedtMatrix.Name = "lmsgrdedtMatrix";
			this.lmsgrdedtMatrix.ResizableCells = false;
			this.lmsgrdedtMatrix.SelectedColumnIndex = 0;
			this.lmsgrdedtMatrix.SelectedRowIndex = 0;
			this.lmsgrdedtMatrix.SelectionMode = VelmeTro.GUI.EnumGridSelectionMode.CheckOne;
			this.lmsgrdedtMatrix.Size = new System.Drawing.Size(616, 144);
			this.lmsgrdedtMatrix.SystemImageList = null;
			this.lmsgrdedtMatrix.TabIndex = 0;
			this.lmsgrdedtMatrix.Text = "lmsGridEdit1";
			this.lmsgrdedtMatrix.UseTooltips = false;
			this.lmsgrdedtMatrix.WidthCell = 96;
			this.lmsgrdedtMatrix.XHeaderHeight = 24;
			this.lmsgrdedtMatrix.YHeaderWidth = 48;
			// 
			// lmscmdSave
			// 
			this.lmscmdSave.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.lmscmdSave.BackColor = System.Drawing.SystemColors.Control;
			this.lmscmdSave.FixAlignment = true; 
			this.lmscmdSave.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmscmdSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lmscmdSave.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmscmdSave.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lmscmdSave.LMSContextMenu = null;
			this.lmscmdSave.Location = new System.Drawing.Point(344, 200);
			this.lmscmdSave.Name = "lmscmdSave";
			this.lmscmdSave.SecondTextLine = "";
			this.lmscmdSave.Size = new System.Drawing.Size(88, 25);
			this.lmscmdSave.TabIndex = 8;
			this.lmscmdSave.Text = "Save";
			this.lmscmdSave.Valid = false;
			this.lmscmdSave.Click += new System.EventHandler(this.lmscmdSave_Click);
			// 
			// lmscmdLoad
			// 
			this.lmscmdLoad.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.lmscmdLoad.BackColor = System.Drawing.SystemColors.Control;
			this.lmscmdLoad.FixAlignment = true; 
			this.lmscmdLoad.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmscmdLoad.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lmscmdLoad.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmscmdLoad.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lmscmdLoad.LMSContextMenu = null;
			this.lmscmdLoad.Location = new System.Drawing.Point(448, 200);
			this.lmscmdLoad.Name = "lmscmdLoad";
			this.lmscmdLoad.SecondTextLine = "";
			this.lmscmdLoad.Size = new System.Drawing.Size(88, 25);
			this.lmscmdLoad.TabIndex = 9;
			this.lmscmdLoad.Text = "Load";
			this.lmscmdLoad.Valid = false;
			this.lmscmdLoad.Click += new System.EventHandler(this.lmscmdLoad_Click);
			// 
			// lmscmdResetMatrix
			// 
			this.lmscmdResetMatrix.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.lmscmdResetMatrix.BackColor = System.Drawing.SystemColors.Control;
			this.lmscmdResetMatrix.FixAlignment = true; 
			this.lmscmdResetMatrix.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmscmdResetMatrix.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lmscmdResetMatrix.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmscmdResetMatrix.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lmscmdResetMatrix.LMSContextMenu = null;
			this.lmscmdResetMatrix.Location = new System.Drawing.Point(208, 200);
			this.lmscmdResetMatrix.Name = "lmscmdResetMatrix";
			this.lmscmdResetMatrix.SecondTextLine = "";
			this.lmscmdResetMatrix.Size = new System.Drawing.Size(120, 25);
			this.lmscmdResetMatrix.TabIndex = 10;
			this.lmscmdResetMatrix.Text = "Reset Matrix";
			this.lmscmdResetMatrix.Valid = false;
			this.lmscmdResetMatrix.Click += new System.EventHandler(this.lmscmdResetMatrix_Click);
			// 
			// dlgLoadMatrix
			// 
			this.dlgLoadMatrix.DefaultExt = "xml";
			this.dlgLoadMatrix.Filter = "Matrix files(*.sdm & *.xml)|*.sdm;*.xml";
			// 
			// dlgSaveMatrix
			// 
			this.dlgSaveMatrix.DefaultExt = "xml";
			this.dlgSaveMatrix.Filter = "Matrix files(*.sdm)|*.sdm";
			// 
			// lmsButtonApply
			// 
			this.lmsButtonApply.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.lmsButtonApply.BackColor = System.Drawing.SystemColors.Control;
			this.lmsButtonApply.FixAlignment = true; 
			this.lmsButtonApply.FixButtonSize = VelmeTro.GUI.ButtonSize.Medium;
			this.lmsButtonApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F);
			this.lmsButtonApply.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(255)));
			this.lmsButtonApply.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lmsButtonApply.LMSContextMenu = null;
			this.lmsButtonApply.Location = new System.Drawing.Point(552, 200);
			this.lmsButtonApply.Name = "lmsButtonApply";
			this.lmsButtonApply.SecondTextLine = "";
			this.lmsButtonApply.Size = new System.Drawing.Size(88, 25);
			this.lmsButtonApply.TabIndex = 11;
			this.lmsButtonApply.Text = "Apply";
			this.lmsButtonApply.Valid = false;
			this.lmsButtonApply.Click += new System.EventHandler(this.lmsButtonApply_Click);
			// 
			// ModuleDyeSepMatrix
			// 
			this.Controls.Add(this.lmsButtonApply);
			this.Controls.Add(this.lmscmdResetMatrix);
			this.Controls.Add(this.lmscmdLoad);
			this.Controls.Add(this.lmscmdSave);
			this.Controls.Add(this.lmsfraMatrix);
			this.Name = "ModuleDyeSepMatrix";
			this.Size = new System.Drawing.Size(664, 240);
			this.Resize += new System.EventHandler(this.ModuleDyeSepMatrix_Resize);
			this.lmsfraMatrix.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Properties

		/// <summary>
		/// Setting this only changes the count; the grid keeps its shape until SetupGrid runs
		/// again.
		/// </summary>
		public short Dyes
		{
			get { return m_Dyes; }
			set { m_Dyes = value; }
			
		}

		public short Channels
		{
			get { return m_Channels; }
			set { m_Channels = value; }
		}

		public double[,] Values
		{
			get 
			{ return m_Values;}
			// SetupGrid sizes the grid from the current Dyes and Channels, so set those first when
			// the matrix size changes.
			set
			{ 
				m_Values = value; 
				SetupGrid(value); 
			}
		}


		public bool DisplayAllCells
		{
			get{return m_DisplayAllCells;}
			set{m_DisplayAllCells = value;}
		}
		public ITSubjectEntry<ImageProcessing.ManualDyeSeparationFilter.ParameterSet> ParamSubjectEntry
		{
			// Registering makes later changes to the entry reach OnUpdateObserver; the immediate
			// reload also resets Dyes and Channels to the entry's matrix size.
			set 
			{
				m_EntryDyeSepFilterParams = value;
				m_Observer.Register(m_EntryDyeSepFilterParams);
				UpdateGridFromParameters();
			}
		}

		public int TotalWidth
		{
			get { return m_TotalWidth; }
		}
		#endregion

		#region Overriden methods

		protected override void Dispose( bool disposing )
		{
			// Release the event and observer
			if( disposing && m_Observer != null )
			{ 
				// A new delegate instance still unsubscribes, because delegates compare equal when
				// they have the same target and method.
				m_Observer.UpdateEvent -= new ObserverUpdateHandler(OnUpdateObserver);
				m_Observer.Dispose();
				m_Observer = null;
			}
			base.Dispose (disposing);
		}
		#endregion

		#region Helper methods

		private void ModuleDyeSepMatrix_HelpClicked(object sender, System.EventArgs e)
		{
			// Publishes this control's name as the help ID, then updates through the observer.
			guis.Instance.HelpID.Set(this.Name); 
			m_Observer.Update();

		}

		/// <summary>
		/// Values are gathered in document order into a flat buffer of 100, so at most 100 cells
		/// load. Rows are counted from elements with the row-header prefix; columns are counted
		/// only under the first row. A 2-by-3 file therefore gives 2 rows, 3 columns and 6 values.
		/// </summary>
		private void lmscmdLoad_Click(object sender, System.EventArgs e)
		{
			//the calibration matrix
			double[] dMatrix = new double[100];
			int intNumRows = 0, intNumCols = 0, intCount = 0;
			string strTestRow = "";

			if (dlgLoadMatrix.ShowDialog() == DialogResult.OK)
			{
				try
				{
					XmlDocument xmldoc = new XmlDocument();
					// With no resolver, external resources that the file references are not
					// fetched.
					xmldoc.XmlResolver = null;
			
					//load the document
					xmldoc.Load(dlgLoadMatrix.FileName);

					// Create an XmlNodeReader object
					XmlNodeReader xmlrdr = new XmlNodeReader(xmldoc);

					// Read nodes in a loop
					while (xmlrdr.Read())
					{
						switch (xmlrdr.NodeType)
						{
							case XmlNodeType.Element:
								String strElement = xmlrdr.Name;
								if (strElement.StartsWith(ResObj.Instance.GetString("ID_Form_DialogDyeSepMatrix_RowHeader")) && strElement != ResObj.Instance.GetString("ID_Form_DialogDyesepMatrix_RootNode"))
								{
									intNumRows++;
									strTestRow = strElement;
								}
								else if (strElement.StartsWith(ResObj.Instance.GetString("ID_Form_DialogDyeSepMatrix_ColumnHeader")))
								{
									// Only column elements under row 1 are counted, so the other
									// rows' columns do not add to the column count.
									if (strTestRow == ResObj.Instance.GetString("ID_Form_DialogDyeSepMatrix_RowHeader") + "1")
									{
										intNumCols++;
									}
								}
								else if (strElement != ResObj.Instance.GetString("ID_Form_DialogDyesepMatrix_RootNode"))
								{
									throw new XmlException(ResObj.Instance.GetString("ID_Form_DialogDyesepMatrix_InvalidFileError"));
								}
								break;
							case XmlNodeType.Text:
								double dCell;
								// Text after the 100th value, or text that does not parse as a
								// number in the current culture, rejects the whole file.
								if (intCount >= dMatrix.Length || !Double.TryParse(xmlrdr.Value, out dCell))
								{
									throw new XmlException(ResObj.Instance.GetString("ID_Form_DialogDyesepMatrix_InvalidFileError"));
								}
								dMatrix[intCount] = dCell;
								intCount++;
								break;
							case XmlNodeType.EndElement:
								break;
							case XmlNodeType.XmlDeclaration:
								break;
							default:
								// Any other node type, such as a comment or processing
								// instruction, makes the file invalid.
								throw new XmlException(ResObj.Instance.GetString("ID_Form_DialogDyesepMatrix_InvalidFileError"));
						} // end switch
					} // end while

					// A file cannot resize the matrix; its row and column counts must equal the
					// current ones.
					if (m_Dyes != intNumRows || m_Channels != intNumCols) 
					{
						throw new XmlException(ResObj.Instance.GetString("ID_Form_DialogDyesepMatrix_IncompaitbleError"));
					}
					else
					{
						// A fresh array ends any sharing with the caller's array, and SetupGrid
						// then makes the loaded matrix the new reset snapshot.
						m_Values = new double[m_Dyes, m_Channels];
						int intI = 0;
						for (int intRow = 0; intRow < m_Dyes; intRow++)
						{
							for (int intCol = 0; intCol < m_Channels; intCol++)
							{
								m_Values[intRow, intCol] = dMatrix[intI];
								intI++;
							}
						}
					
						SetupGrid(m_Values);					
					}

					// close the reader
					xmlrdr.Close();

				
				} // end try
				catch (XmlException ex)
				{
					RALVONOMessageBox.Show(ex.Message, ResObj.Instance.GetString("ID_Form_DialogDyesepMatrix_ErrorCaption"));
				
				} // end catch
				
			} // end if

		} // end subroutine

		/// <summary>
		/// Writes a root element, then one element per row and one child per column, named from the
		/// grid headers. Each child holds the cell's displayed text, so edits not yet applied are
		/// saved too. This layout is the one the Load handler accepts.
		/// </summary>
		private void lmscmdSave_Click(object sender, System.EventArgs e)
		{
			if (dlgSaveMatrix.ShowDialog() == DialogResult.OK)
			{
				try
				{
					string strHeader = "", strSingleValue = "";

					//create the xml doc
					XmlWriter xmlWriter = new XmlTextWriter(dlgSaveMatrix.FileName, System.Text.Encoding.UTF8);
					xmlWriter.WriteStartDocument();
					xmlWriter.WriteStartElement(ResObj.Instance.GetString("ID_Form_DialogDyesepMatrix_RootNode"));
					for (int intRow = 0; intRow < m_Dyes; intRow++)
					{
						//get the row header text
						lmsgrdedtMatrix.GetHeaderText_Y(intRow, ref strHeader);
						xmlWriter.WriteStartElement(strHeader);
					
						for (int intCol = 0; intCol < m_Channels; intCol++)
						{
							//get the column header text
							lmsgrdedtMatrix.GetHeaderText_X(intCol, ref strHeader);
							xmlWriter.WriteStartElement(strHeader);
						
							//get the value
							lmsgrdedtMatrix.GetTextAt(intRow, intCol, ref strSingleValue);
							xmlWriter.WriteString(strSingleValue);
						
							//close the column element
							xmlWriter.WriteEndElement();
						}
					
						//close the row element
						xmlWriter.WriteEndElement();
					}
					
					//close the root element
					xmlWriter.WriteEndElement();					
					xmlWriter.WriteEndDocument();

					xmlWriter.Close();

				} // end try
				catch (Exception ex)
				{
					RALVONOMessageBox.Show(ex.Message, "Error");

				} // end catch
				
			} // end if

		} // end subroutine

		private void lmscmdResetMatrix_Click(object sender, System.EventArgs e)
		{
			//restore the old matrix and display it
			this.m_Values = (double[,])m_TempValue.Clone();
			// Cloning keeps the snapshot unchanged when a later Apply edits m_Values; the
			// parameter entry is not touched until Apply.
			this.SetValues(m_Dyes, m_Channels, m_Values);
		}

		private void lmsButtonApply_Click(object sender, System.EventArgs e)
		{
			//get the matrix from the grid
			string strCellText = "";			
			// Loops over the grid's own row and column counts, which SetupGrid keeps equal to
			// m_Dyes and m_Channels.
			for (int intRow = 0; intRow < lmsgrdedtMatrix.RowNumber; intRow ++)
			{
				for (int intCol = 0; intCol < lmsgrdedtMatrix.ColumnNumber; intCol ++)
				{
					lmsgrdedtMatrix.GetTextAt(intRow, intCol, ref strCellText);
					double dCellValue;
					if (Double.TryParse(strCellText, out dCellValue))
					{
						m_Values[intRow, intCol] = dCellValue;
					}
					else
					{
						// A cell that cannot be read keeps its previous value.
						lmsgrdedtMatrix.SetTextAt(intRow, intCol, Convert.ToString(m_Values[intRow, intCol]));
					}
				}
			}

			// Read-modify-write of the entry's parameter set; the clone keeps the entry from
			// sharing its array with this control. ParamSubjectEntry must have been set first.
			var pars = m_EntryDyeSepFilterParams.Get();
			pars.IntensityMatrix = (double[,])m_Values.Clone();
			m_EntryDyeSepFilterParams.Set(pars);
			// Passes this control's observer to SubjectManager along with the change.
			SubjectManager.Update(m_Observer);
		}
		#endregion

		#region Observers
		/// <summary>
		/// Called by the module manager when an observer entry value is changed
		/// </summary>
		protected virtual void OnUpdateObserver(object sender, EventArgs e)
		{

			// Other entries watched through the same observer are ignored; only a change to the
			// dye-separation parameters redraws the grid.
			if (m_Observer.HasEntryChanged(m_EntryDyeSepFilterParams))
			{
				UpdateGridFromParameters();
			}

		} // OnUpdateObserver()		
		#endregion

		#region public functions
		/// <summary>
		/// Adds rows and columns as needed, labels them with the header prefix plus a 1-based
		/// index, snapshots and writes the values, then trims the extra rows and columns the grid
		/// starts with. For example, a grid with 3 rows and m_Dyes of 2 keeps rows 0 and 1 and
		/// removes one.
		/// </summary>
		public void SetupGrid(double[,] values)
		{
			//show the right number of rows
			for (int intRowCount = 0; intRowCount < m_Dyes; intRowCount++) 
			{
				if (intRowCount > lmsgrdedtMatrix.RowNumber - 1) 
				{
					lmsgrdedtMatrix.AddRow("");
				}
				lmsgrdedtMatrix.SetHeaderText_Y(intRowCount, ResObj.Instance.GetString("ID_Form_DialogDyeSepMatrix_RowHeader") + Convert.ToString(intRowCount + 1));
			}
			//show the right number of columns
			for (int intColCount = 0; intColCount < m_Channels; intColCount++) 
			{
				if (intColCount > lmsgrdedtMatrix.ColumnNumber - 1)
				{
					lmsgrdedtMatrix.AddColumn("");
				}
				lmsgrdedtMatrix.SetHeaderText_X(intColCount, ResObj.Instance.GetString("ID_Form_DialogDyeSepMatrix_ColumnHeader") + Convert.ToString(intColCount + 1));
  			}
			//save the values in the temp matrix and display them
			this.m_TempValue = (double[,])values.Clone();
			this.SetValues(m_Dyes, m_Channels, values);
		
			//grid has some default columns and rows, so remove them
			while (lmsgrdedtMatrix.ColumnNumber != m_Channels)
			{
				lmsgrdedtMatrix.RemoveLastColumn();
			}
			while (lmsgrdedtMatrix.RowNumber != m_Dyes)
			{
				lmsgrdedtMatrix.RemoveLastRow();
			}

			if (this.m_DisplayAllCells == true)
			{
				// The control grows by the overflow plus the scrollbar width. For example, a grid
				// 616 wide with an AllCellsWidth of 700 and a 17-pixel bar gains 101 pixels, and
				// the grid becomes 717 wide.
				foreach (Control controlCurrent in lmsgrdedtMatrix.Controls) 
				{
					if (controlCurrent.Name == "VScroll" && lmsgrdedtMatrix.Width < lmsgrdedtMatrix.AllCellsWidth)
					{
						this.Width = this.Width + lmsgrdedtMatrix.AllCellsWidth - lmsgrdedtMatrix.Width + controlCurrent.Width;
						lmsgrdedtMatrix.Width = lmsgrdedtMatrix.AllCellsWidth + controlCurrent.Width;
					}
				}
			} 

			if (this.m_DisplayAllCells == true)
			{
				foreach (Control controlCurrent in lmsgrdedtMatrix.Controls) 
				{
					if (controlCurrent.Name == "HScroll" && lmsgrdedtMatrix.Height < lmsgrdedtMatrix.AllCellsHeight)
					{
						this.Height = this.Height + lmsgrdedtMatrix.AllCellsHeight - lmsgrdedtMatrix.Height + controlCurrent.Height;
						lmsgrdedtMatrix.Height = lmsgrdedtMatrix.AllCellsHeight + controlCurrent.Height;
					}
				}
			} 
		
			lmsgrdedtMatrix.Refresh();

			// The new bar serves as a type sample and as a fallback whose own width is used if the
			// grid has no vertical bar.
			LMSVScrollBar lmsvscrlbVertical = new LMSVScrollBar();
			foreach (Control controlCurrent in lmsgrdedtMatrix.Controls)
			{
				if (controlCurrent.GetType() == lmsvscrlbVertical.GetType())
				{
					lmsvscrlbVertical = (LMSVScrollBar) controlCurrent;
				}
			}
			// Adds up the offsets from the parent's left edge to the right end of the cells, plus
			// room for the vertical bar.
			this.m_TotalWidth = this.Left +  this.lmsfraMatrix.Left + this.lmsgrdedtMatrix.Left + this.lmsgrdedtMatrix.AllCellsWidth + lmsvscrlbVertical.Width;
		}

		#endregion

		#region private functions

		/// <summary>
		/// Loops through all grid cells and sets the value in the cells accordingly
		/// </summary>
		/// <param name="dyes">rows</param>
		/// <param name="channels">columns</param>
		/// <param name="values">values</param>
		private void SetValues(int dyes, int channels, double[,] values)
		{
			string strCellText;
			
			for (int intRow = 0; intRow < dyes; intRow++)
			{
				for (int intCol = 0; intCol < channels; intCol++)
				{
					// Formats with the current culture, which matches the Double.TryParse used by
					// Apply and Load.
					strCellText = Convert.ToString(values[intRow, intCol]);
					lmsgrdedtMatrix.SetTextAt(intRow, intCol, strCellText);
				}
			}

		}//SetValues()

		/// <summary>
		/// Calls Setup grid with parameters set by the user
		/// </summary>
		private void UpdateGridFromParameters()
		{

			// Both copies are clones, so later grid edits do not change the entry's matrix until
			// Apply.
			var pars = m_EntryDyeSepFilterParams.Get();
			m_Values = (double[,])pars.IntensityMatrix.Clone();
			this.m_TempValue = (double[,])pars.IntensityMatrix.Clone();
			

			//get the matrix size from the parameters
			this.m_Dyes = (short)(m_Values.GetUpperBound(0) + 1);
			this.m_Channels = (short)(m_Values.GetUpperBound(1) + 1);
			SetupGrid(m_Values);
		}


		#endregion

		/// <summary>
		/// When a scrollbar is hidden after a resize, its value returns to 0 so the grid is not
		/// left scrolled with no bar to undo it.
		/// </summary>
		private void ModuleDyeSepMatrix_Resize(object sender, System.EventArgs e)
		{
			LMSHScrollBar lmshscrlbHorizontal = new LMSHScrollBar();
			LMSVScrollBar lmsvscrlbVertical = new LMSVScrollBar();
			foreach (Control controlCurrent in lmsgrdedtMatrix.Controls)
			{
				if (controlCurrent.GetType() == lmshscrlbHorizontal.GetType())
				{
					lmshscrlbHorizontal = (LMSHScrollBar) controlCurrent;
					if (!lmshscrlbHorizontal.Visible)
					{ 
						lmshscrlbHorizontal.Value = 0;
					}
				}
				else if (controlCurrent.GetType() == lmsvscrlbVertical.GetType())
				{
					lmsvscrlbVertical = (LMSVScrollBar) controlCurrent;
					if (!lmsvscrlbVertical.Visible)
					{ 
						lmsvscrlbVertical.Value = 0;
					}
				}
			
			}//foreach 
		
		}//ModuleDyeSepMatrix_Resize
	}
}
