/*
 * Holds the shared state of the well plate acquisition wizard: layout constants, spacing values,
 * the slide editor, a meander counter and the scan-button visibility settings.
 * CalculateDisabledMargins scans the slide editor's matrices and caches the first and last global
 * row and column that hold an active element. The four read-only properties then return those
 * cached values. They stay zero until CalculateDisabledMargins runs, and they are not refreshed if
 * the matrices change later. Dispose releases the scan-button settings object.
 */
using GUISubject;
using GUISubject.SubjectNodes;
using System;
using BRABETIX;

namespace LASLife.WPSWizard
{
    internal class WPSData : IDisposable
    {
        //Messages
        public const string Title = "Well Plate Acquisition";
        //Constants
        public const int YOffset = 62;
        public const int Margin = 8;
        public const int LeftPanelWidth = 330;
        public const int ModuleScanButtonsHeight = 80;
        public const int LabelLeft = 5;
        public const int LabelTop = 35;
        public const int LabelHeight = 20;
        public const int FieldDistanceY = 7;
        public const int BoxOffsetY = 3;
        public double MatrixDistanceX;
        public double MatrixDistanceY;
        public double ElementDistanceX;
        public double ElementDistanceY;
        public EZUseMode AlignZUseMode;
        public SlideEditor SlideEditor = new SlideEditor();
        public SlideTemplateMeanderCounter MeanderCounter = new SlideTemplateMeanderCounter();
        public int CornersRead = 0;
        private int _FirstActiveCol;
        private int _FirstActiveRow;
        private int _LastActiveCol;
        private int _LastActiveRow;
        private CurrentScanButtonsDisableAndHide m_ScanButtonsDisableAndHide = new CurrentScanButtonsDisableAndHide();

        public WPSData()
        {
            // The best-focus scan button is hidden from the moment the data object is created.
            this.ScanButtonsDisableAndHide.BestFocus.Hide = true;
        }

        public CurrentScanButtonsDisableAndHide ScanButtonsDisableAndHide
        {
            get
            {
                return this.m_ScanButtonsDisableAndHide;
            }
        }

        /// <summary>
        /// Call this before reading FirstActiveRow, FirstActiveCol, LastActiveRow or LastActiveCol.
        /// Each call recomputes all four from the current matrices.
        /// </summary>
        public void CalculateDisabledMargins()
        {
            _FirstActiveCol = this.GetFirstActiveCol();
            _FirstActiveRow = this.GetFirstActiveRow();
            _LastActiveCol = this.GetLastActiveCol();
            _LastActiveRow = this.GetLastActiveRow();
        }

        /// <summary>
        /// Treats dimension 1 of all matrices as one flat run of element columns, sized from
        /// Matrices[0, 0], so every matrix is assumed to have the same element layout. For example,
        /// with 2 matrices across and 3 element columns each, nCols is 6, and global column 4 maps
        /// to matrix column 4 / 3 = 1 and element column 4 % 3 = 1. Each global column is checked
        /// across every matrix row and element row, and the first one holding an active element is
        /// returned.
        /// </summary>
        private int GetFirstActiveCol()
        {
            if (this.SlideEditor.Matrices != null)
            {
                Matrix m = this.SlideEditor.Matrices[0, 0];
                int nCols = this.SlideEditor.Matrices.GetLength(1) * m.Elements.GetLength(1);
                for (int col = 0; col < nCols; col++)
                    for (int m_col = 0; m_col < this.SlideEditor.Matrices.GetLength(0); m_col++)
                        for (int e_col = 0; e_col < m.Elements.GetLength(0); e_col++)
                            if (this.SlideEditor.Matrices[m_col, col / m.Elements.GetLength(1)].Elements[e_col, col % m.Elements.GetLength(1)].Active)
                                return col;
            }
            // A result of zero can mean there are no matrices, no active element, or that column 0
            // is the first active column.
            return 0;
        }

        /// <summary>
        /// Does the same scan along dimension 0: global row / element rows selects the matrix row
        /// and the remainder selects the element row.
        /// </summary>
        private int GetFirstActiveRow()
        {
            if (this.SlideEditor.Matrices == null)
                return 0;
            Matrix m = this.SlideEditor.Matrices[0, 0];
            int nRows = this.SlideEditor.Matrices.GetLength(0) * m.Elements.GetLength(0);
            for (int row = 0; row < nRows; row++)
                for (int m_row = 0; m_row < this.SlideEditor.Matrices.GetLength(1); m_row++)
                    for (int e_row = 0; e_row < m.Elements.GetLength(1); e_row++)
                        if (this.SlideEditor.Matrices[row / m.Elements.GetLength(0), m_row].Elements[row % m.Elements.GetLength(0), e_row].Active)
                            return row;
            return 0;
        }

        /// <summary>
        /// Uses the same column mapping but walks from the last global column down, so the result
        /// is the highest column holding an active element.
        /// </summary>
        private int GetLastActiveCol()
        {
            if (this.SlideEditor.Matrices == null)
                return 0;
            Matrix m = this.SlideEditor.Matrices[0, 0];
            int nCols = this.SlideEditor.Matrices.GetLength(1) * m.Elements.GetLength(1);
            for (int col = (nCols - 1); col >= 0; col--)
                for (int m_col = 0; m_col < this.SlideEditor.Matrices.GetLength(0); m_col++)
                    for (int e_col = 0; e_col < m.Elements.GetLength(0); e_col++)
                        if (this.SlideEditor.Matrices[m_col, col / m.Elements.GetLength(1)].Elements[e_col, col % m.Elements.GetLength(1)].Active)
                            return col;
            return 0;
        }

        private int GetLastActiveRow()
        {
            if (this.SlideEditor.Matrices == null)
                return 0;
            Matrix m = this.SlideEditor.Matrices[0, 0];
            int nRows = this.SlideEditor.Matrices.GetLength(0) * m.Elements.GetLength(0);

            // Walks from the last global row upward, so the first match is the highest active row.
            for (int row = (nRows - 1); row >= 0; row--)
                for (int m_row = 0; m_row < this.SlideEditor.Matrices.GetLength(1); m_row++)
                    for (int e_row = 0; e_row < m.Elements.GetLength(1); e_row++)
                        if (this.SlideEditor.Matrices[row / m.Elements.GetLength(0), m_row].Elements[row % m.Elements.GetLength(0), e_row].Active)
                            return row;
            return 0;
        }

        public int FirstActiveRow
        {
            get
            {
                return _FirstActiveRow;
            }
        }

        public int FirstActiveCol
        {
            get
            {
                return _FirstActiveCol;
            }
        }

        public int LastActiveCol
        {
            get
            {
                return _LastActiveCol;
            }
        }

        public int LastActiveRow
        {
            get
            {
                return _LastActiveRow;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            this.m_ScanButtonsDisableAndHide.Dispose();
        }

        #endregion
    }
}
