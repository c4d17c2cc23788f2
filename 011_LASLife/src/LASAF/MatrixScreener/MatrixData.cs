/*
 * Hands out the scan fields of one well one at a time, row by row, from the first slice of the
 * scanning template's matrix. Each NextElement call goes through StepNext, which starts a new row
 * after every CountOfScanFieldsX fields. Rows run left to right, or alternate direction when
 * meander is set, and null comes back once the row index reaches CountOfScanFieldsY.
 */
using System;
using System.Windows.Forms;
using FSGUILibrary.ScanningTemplate;

namespace LASAF.MatrixScreener
{
    /// <summary>
    /// MatrixData is used to iterate through a matrix
    /// </summary>
    public class MatrixData
    {
        private readonly ScanningTemplate scanningTemplate;
        private int iterateX;

        /// <summary>
        /// Number of StepNext calls so far; each multiple of CountOfScanFieldsX above zero marks
        /// the start of a new row.
        /// </summary>
        private int iterations;
        private readonly bool meander;

        /// <summary>
        /// xcount: Usable count
        /// </summary>
        public int CountOfScanFieldsX { private get; set; }

        public int CountOfScanFieldsY { private get; set; }

        private int IterateX
        {
            get { return iterateX; }
            // The clamp to 0..CountOfScanFieldsX-1 turns a meander around: with 3 columns, row 0
            // reads 0, 1, 2, the post-increment to 3 is held at 2, and row 1 starts at column 2.
            set { iterateX = Math.Max(0, Math.Min(CountOfScanFieldsX - 1, value)); }
        }

        private int IterateY { get; set; }

        public MatrixData(ScanningTemplate theScanningTemplate, bool meanderVal)
        {
            meander = meanderVal;
            scanningTemplate = theScanningTemplate;
            
            CountOfScanFieldsX = scanningTemplate.CountOfScanFieldsX;
            CountOfScanFieldsY = scanningTemplate.CountOfScanFieldsY;
        }

        public ScanField NextElement(int nWellX, int nWellY)
        {
            if (!meander)
                return NextElementLeftToRight(nWellX, nWellY);
            return NextElementMeander(nWellX, nWellY);
        }

        private ScanField NextElementMeander(int nWellX, int nWellY)
        {
            if (StepNext(false))
            {
                // Odd rows read right to left and even rows left to right; the column moves only
                // after the read.
                if (IterateY % 2 != 0)
                    return scanningTemplate.Matrix.Data[0][nWellX][nWellY][IterateX--][IterateY];
                return scanningTemplate.Matrix.Data[0][nWellX][nWellY][IterateX++][IterateY];
            }
            return null;
        }

        private bool StepNext(bool leftToRight)
        {
            if (iterations%CountOfScanFieldsX == 0 && iterations != 0)
            {
                IterateY++;
                if (leftToRight)
                    IterateX = 0;
            }
            iterations++;
            if (IterateY == CountOfScanFieldsY)
                return false;
            return true;
        }

        private ScanField NextElementLeftToRight(int nWellX, int nWellY)
        {
            if (!StepNext(true))
                return null;

            return scanningTemplate.Matrix.Data[0][nWellX][nWellY][IterateX++][IterateY];
        }
    }
}
