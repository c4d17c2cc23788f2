/*
 * Walks a grid of MatrixRows by MatrixCols sub-matrices, each ElementRows by ElementCols, in a
 * meander. Even global rows run left to right and odd rows right to left; at each row end it moves
 * down one row and keeps the column. Reset must run first. Each Increment moves one position and
 * returns false once MatrixRow passes the last sub-matrix row, and SubMatrixChanged tells whether
 * the step crossed into another sub-matrix.
 */
namespace LASLife.WPSWizard 
{
  public class SlideTemplateMeanderCounter
  {
    public int MatrixRows;
    public int MatrixCols;

    public int ElementRows;//number of elements in one matrix
    public int ElementCols;

    public int MatrixRow;
    public int MatrixCol;

    public int ElementRow;
    public int ElementCol;

    public bool SubMatrixChanged;

    public bool Increment()
    {
      // Global position. Example: ElementCols 2, MatrixCol 1 and ElementCol 1 give column 3, the
      // last column of a 4-wide grid, so row 0 turns down there.
      int Row = ElementRows * MatrixRow + ElementRow;
      int Col = ElementCols * MatrixCol + ElementCol;

      if (IsEven(Row)) 
      {
        if (Col < (ElementCols*MatrixCols)-1)
          SetNextElement(true);
        else
          SetNextRow();
      }
      else
      {
        if (Col > 0)
          SetNextElement(false);
        else
          SetNextRow();
      }
      return (MatrixRow < MatrixRows);
    }

    public void Reset()
    {
      MatrixRow    = 0;
      MatrixCol    = 0;
      ElementRow   = 0;
      ElementCol   = 0;
      SubMatrixChanged = true;
    }
    private void SetNextElement(bool LeftToRight)
    {
      if(LeftToRight == true)
      {
        if (ElementCol < ElementCols - 1)
        {
          ElementCol ++;
          SubMatrixChanged = false;
        }
        else
        {
          MatrixCol ++;
          ElementCol = 0;
          SubMatrixChanged = true;
        }
      }
      else
      {
        if (ElementCol > 0)
        {
          ElementCol --;
          SubMatrixChanged = false;
        }
        else
        {
          MatrixCol --;
          ElementCol = ElementCols-1;
          SubMatrixChanged = true;
        }
      }
    }

    private void SetNextRow()
    {
      if(ElementRow < ElementRows-1)
      {
        ElementRow ++;
        SubMatrixChanged = false;
      }
      else
      {
        MatrixRow ++;
        ElementRow = 0;
        SubMatrixChanged = true;
      }

    }

    private bool IsEven(int n)
    {
      // True for even n; for n = 3, 3/2.0 is 1.5, which does not equal 1.
      return (n/2.0 == (int)(n/2.0));
    }
  }
}
