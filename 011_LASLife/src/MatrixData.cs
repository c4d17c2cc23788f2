/*
 * Walks the scan fields of one well in a scanning template's matrix, either row by row from left
 * to right or in meander order, where rows alternate direction. Each NextElement call advances a
 * call counter that is never reset. After every CountOfScanFieldsX calls, the row moves down one.
 * Null is returned once the row reaches CountOfScanFieldsY, so one instance makes a single pass
 * over the grid.
 */
using System;
using FSGUILibrary.ScanningTemplate;

public class MatrixData
{
    private ScanningTemplate _ST;
    private int _IterateX;
    private int IterateX
    {
        get
        {
            return _IterateX;
        }
        set
        {
            // Clamping to 0..CountOfScanFieldsX-1 is what turns the meander: with 3 columns, row 0
            // yields x 0,1,2 and the final increment to 3 is held at 2, so row 1 yields 2,1,0, and
            // the decrement to -1 is held at 0.
            _IterateX = value = Math.Max(0, Math.Min(CountOfScanFieldsX - 1, value));
        }
    }
    /// <summary>
    /// Not clamped; it only grows, and StepNext compares it with CountOfScanFieldsY.
    /// </summary>
    private int IterateY { get; set; }

    private int _Iterations;
    private bool _Meander;

    public int CountOfScanFieldsX;
    public int CountOfScanFieldsY;

    public MatrixData(ScanningTemplate theScanningTemplate, bool Meander)
    {
        _Meander = Meander;
        _ST = theScanningTemplate;
        CountOfScanFieldsX = _ST.CountOfScanFieldsX;
        CountOfScanFieldsY = _ST.CountOfScanFieldsY;
    }

    public ScanField NextElement(int nWellX, int nWellY)
    {
        if (_Meander)
        {
            return NextElementMeander(nWellX, nWellY);
        }
        else
        {
            return NextElementLeftToRight(nWellX, nWellY);
        }
    }

    private ScanField NextElementMeander(int nWellX, int nWellY)
    {
        // Even rows step right and odd rows step left, using the post-increment or post-decrement
        // on the clamped IterateX.
        if (StepNext(false))
        {
            if (IterateY % 2 == 0)
                return _ST.Matrix.Data[0][nWellX][nWellY][IterateX++][IterateY];
            else
                return _ST.Matrix.Data[0][nWellX][nWellY][IterateX--][IterateY];
        }
        return null;
    }

    private bool StepNext(bool LeftToRight)
    {
        // The first call is excluded so row 0 is used; CountOfScanFieldsX must be nonzero or the
        // modulo throws.
        if (_Iterations % CountOfScanFieldsX == 0 && _Iterations != 0)
        {
            IterateY++;
            if (LeftToRight)
                IterateX = 0;
        }
        _Iterations++;
        return (IterateY != CountOfScanFieldsY);
    }

    private ScanField NextElementLeftToRight(int nWellX, int nWellY)
    {
        if (StepNext(true))
        {
            // Data is indexed as [0][well x][well y][field x][field y]; StepNext(true) has already
            // reset IterateX to 0 at each new row.
            return _ST.Matrix.Data[0][nWellX][nWellY][IterateX++][IterateY];
        }
        return null;
    }
}
