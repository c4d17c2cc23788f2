/*
 * Holds a slide layout as a two-level grid: a grid of matrices, each itself a grid of elements
 * carrying a position and three flags, plus the spacing between matrices and between elements.
 * Create builds the grid, and LoadFile calls Create before setting the spacings. SaveFile writes
 * only the grid sizes and the four spacings to XML. LoadFile reads either that format or a second
 * one with a different root element.
 */
using System;
using VelmeTro.GUI;
using System.Xml;

namespace LASLife.WPSWizard
{
	/// <summary>
	/// One grid point; coordinates start at 0, Selected and Marked start false, and Active starts
	/// true.
	/// </summary>
	public class MatrixElement
	{
		/// <summary>x coordinate</summary>
		public double X;
		/// <summary>y coordinate</summary>
		public double Y;
		/// <summary>z coordinate</summary>
		public double Z;
		/// <summary>is element selected</summary>
		public bool Selected;
		/// <summary>is element marked</summary>
		public bool Marked;
		/// <summary>is element active</summary>
		public bool Active = true;
	}

	public class Matrix
	{
		/// <summary>matrix elements</summary>
		public MatrixElement[,] Elements;

		/// <summary>constructor</summary>
		/// <param name="nRows">number of rows</param>
		/// <param name="nCols">number of columns</param>
		public Matrix(int nRows, int nCols)
		{
			// First dimension is rows and second is columns, matching the constructor's argument
			// order.
			Elements = new MatrixElement[nRows, nCols];
			for(int i = 0; i < Elements.GetLength(0); i ++)
			{
				// Every cell gets its own new element, so no entry of Elements is left null after
				// construction.
				for(int j = 0; j < Elements.GetLength(1); j ++)
				{
					Elements[i, j] = new MatrixElement();
				}
			}
		}
	}

	public class SlideTemplate
	{
		/// <summary>matrices</summary>
		public Matrix[,] Matrices;
		/// <summary>x distance between two adjacent matrices</summary>
		public double MatrixDistanceX;
		/// <summary>y distance between two adjacent matrices</summary>
		public double MatrixDistanceY;
		/// <summary>x distance between two adjacent matrix elements</summary>
		public double ElementDistanceX;
		/// <summary>y distance between two adjacent matrix elements</summary>
		public double ElementDistanceY;

		/// <summary>create template</summary>
		/// <param name="nMatrixRows">matrix rows</param>
		/// <param name="nMatrixCols">matrix columns</param>
		/// <param name="nRows">element rows</param>
		/// <param name="nCols">element columns</param>
		public void Create(int nMatrixRows, int nMatrixCols, int nRows, int nCols)
		{
			// Replaces any earlier grid outright, so all previous element state is dropped; every
			// matrix gets the same nRows by nCols size.
			Matrices = new Matrix[nMatrixRows, nMatrixCols];
			for (int i = 0; i < nMatrixRows; i++)
			{
				for (int j = 0; j < nMatrixCols; j++)
				{
					Matrices[i, j] = new Matrix(nRows, nCols);
				}
			}
		}

		/// <summary>save template file</summary>
		/// <param name="sFileName">file name</param>
		public bool SaveFile(string sFileName)
		{
			// When the file exists the user must confirm; answering No returns false and nothing
			// is written.
			if (System.IO.File.Exists(sFileName))
			{
				if (RALVONOMessageBox.Show("Template '" + sFileName + "' already exists.\r\nReplace file?",
					"Well Plate Acquisition", System.Windows.Forms.MessageBoxButtons.YesNo) ==
					System.Windows.Forms.DialogResult.No)
				{
					return false;
				}
			}
			XmlDocument document = new XmlDocument();

			XmlElement root = document.CreateElement("SlideTemplate");
			document.AppendChild(root);

			XmlElement array = document.CreateElement("Array");
			root.AppendChild(array);
			// Only sizes and spacings are stored; element coordinates and flags are not written.
			array.SetAttribute("MatrixRows", Matrices.GetLength(0).ToString());
			array.SetAttribute("MatrixCols", Matrices.GetLength(1).ToString());
			// Element sizes come from the first matrix alone, which is valid because Create gives
			// all matrices the same size; Matrices must therefore exist and hold at least one
			// matrix.
			array.SetAttribute("ElementRows",
				Matrices[0, 0].Elements.GetLength(0).ToString());
			array.SetAttribute("ElementCols",
				Matrices[0, 0].Elements.GetLength(1).ToString());

			XmlElement distances = document.CreateElement("Distances");
			root.AppendChild(distances);
			// Invariant formatting writes 0.5 as "0.5" in any locale, so the invariant parse in
			// LoadFile reads it back unchanged.
			distances.SetAttribute("MatrixDistanceX",
				MatrixDistanceX.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
			distances.SetAttribute("MatrixDistanceY",
				MatrixDistanceY.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
			distances.SetAttribute("ElementDistanceX",
				ElementDistanceX.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));
			distances.SetAttribute("ElementDistanceY",
				ElementDistanceY.ToString(System.Globalization.NumberFormatInfo.InvariantInfo));

			// A failed save is shown to the user and reported as false rather than thrown.
			try
			{
				document.Save(sFileName);
				return true;
			}
			catch (Exception exception)
			{
				RALVONOMessageBox.Show(exception.Message, "Well Plate Acquisition");
				return false;
			}
		}


		/// <summary>load template file</summary>
		/// <param name="sFileName">file name</param>
		public bool LoadFile(string sFileName)
		{
			try
			{
				XmlDocument document = new XmlDocument();
				// With no resolver, external references in the file are not fetched while loading.
				document.XmlResolver = null;
				document.Load(sFileName);
				// The root element name selects which of the two layouts is parsed.
				if (document.DocumentElement.Name == "SlideTemplate")
				{
					XmlAttributeCollection attributes =
						document.DocumentElement.SelectSingleNode("Array").Attributes;
					// The saved row and column counts rebuild the grid through Create, so elements
					// come back with default values.
					Create(int.Parse(attributes.GetNamedItem("MatrixRows").Value),
						int.Parse(attributes.GetNamedItem("MatrixCols").Value),
						int.Parse(attributes.GetNamedItem("ElementRows").Value),
						int.Parse(attributes.GetNamedItem("ElementCols").Value));

					attributes = document.DocumentElement.SelectSingleNode("Distances").Attributes;
					this.MatrixDistanceX =
						Convert.ToDouble(attributes.GetNamedItem("MatrixDistanceX").Value,
						System.Globalization.NumberFormatInfo.InvariantInfo);
					this.MatrixDistanceY =
						Convert.ToDouble(attributes.GetNamedItem("MatrixDistanceY").Value,
						System.Globalization.NumberFormatInfo.InvariantInfo);
					this.ElementDistanceX =
						Convert.ToDouble(attributes.GetNamedItem("ElementDistanceX").Value,
						System.Globalization.NumberFormatInfo.InvariantInfo);
					this.ElementDistanceY =
						Convert.ToDouble(attributes.GetNamedItem("ElementDistanceY").Value,
						System.Globalization.NumberFormatInfo.InvariantInfo);
					return true;
				}
				else if (document.DocumentElement.Name == "FSSlideMultiEditor")
				{
					// In this format the matrix rows come from PreCountOfMatrizesEachPane and the
					// matrix columns from CountOfMatrixPanes; element rows come from FieldCountY
					// and element columns from FieldCountX.
					Create(int.Parse(document.DocumentElement.SelectSingleNode(
						"PreCountOfMatrizesEachPane").InnerText), 
						int.Parse(document.DocumentElement.SelectSingleNode(
						"CountOfMatrixPanes").InnerText), 
						int.Parse(document.DocumentElement.SelectSingleNode(
						"FieldCountY").InnerText), 
						int.Parse(document.DocumentElement.SelectSingleNode(
						"FieldCountX").InnerText));
					// Each spacing in this format is divided by 1e6, so a stored 2500000 becomes
					// 2.5.
					MatrixDistanceX =
						Convert.ToDouble(document.DocumentElement.SelectSingleNode(
						"ScanMatrixDistanceX").InnerText, 
						System.Globalization.NumberFormatInfo.InvariantInfo) / 1e6;
					MatrixDistanceY =
						Convert.ToDouble(document.DocumentElement.SelectSingleNode(
						"ScanMatrixDistanceY").InnerText, 
						System.Globalization.NumberFormatInfo.InvariantInfo) / 1e6;
					ElementDistanceX =
						Convert.ToDouble(document.DocumentElement.SelectSingleNode(
						"ScanMatrixFieldDistanceX").InnerText, 
						System.Globalization.NumberFormatInfo.InvariantInfo) / 1e6;
					ElementDistanceY =
						Convert.ToDouble(document.DocumentElement.SelectSingleNode
						("ScanMatrixFieldDistanceY").InnerText, 
						System.Globalization.NumberFormatInfo.InvariantInfo) / 1e6;
					return true;
				}
				else
				{
					// Any other root element is rejected with a message and no change to the grid.
					System.Windows.Forms.MessageBox.Show("No valid slide template");
					return false;
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
				return false;
			}
		}
	}
}
