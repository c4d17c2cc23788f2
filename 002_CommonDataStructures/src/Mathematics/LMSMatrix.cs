using System;

namespace CommonDataStructures.Mathematics
{
	/// <summary>
	/// Class implementing a 2d matrix
	/// The data is stored in a flat array where columns and rows are fused
	/// to support simple copying of the data.
	/// </summary>
	public class LMSMatrix : System.ICloneable
	{
		//
		// Constructors
		//
		public LMSMatrix()
		{
			m_nRows = 0;
			m_nColumns = 0;
			m_Size  = 0;
		}


		public LMSMatrix( int nRows , int nColumns )
		{
			SetSize( nRows , nColumns );
		}

		//
		// Define how to set the size of a matrix.
		// Afterwards , you must set the values,e.g. 
		//

		public bool SetSize( int nRows , int nColumns )
		{
			m_nRows = nRows;
			m_nColumns = nColumns;
			// The new array is zero-filled. Old contents are discarded even when the shape is
			// unchanged.
			m_Size  = nRows * nColumns;

			m_MatrixArray = new double[m_Size];
			bool bRet = ( m_MatrixArray != null );
			return( bRet );
		}

		//
		// Explicitly define zero method
		//
		public void SetZero()
		{
			if( m_MatrixArray != null )
			{
				for( int i = 0; i < m_Size; ++i )
					m_MatrixArray[i] = 0.0;
			}
		}


		//
		// Define access methods
		//

		public void SetAt( int nRow , int nCol , double value )
		{
			// Storage is column-major: element (row, col) sits at col * rows + row. In a 3x2
			// matrix, (1, 1) is index 4. No bounds check beyond the array's own.
			m_MatrixArray[nCol*m_nRows+nRow] = value;
		}

		public double GetAt( int nRow , int nCol )
		{
			return( m_MatrixArray[nCol*m_nRows+nRow] );
		}

		//
		// Transpose
		//

		public void Transpose()
		{
			// The copy is taken first because SetSize replaces the array that the loop reads from.
			LMSMatrix	tempMatrix = (LMSMatrix) this.Clone();      
			int			nRows, nColumns;
			int			i,j;

			// A square matrix keeps its array and is rewritten in place from the copy.
			if( m_nColumns != m_nRows )
				SetSize( m_nColumns, m_nRows );

			nColumns = tempMatrix.m_nColumns;
			nRows    = tempMatrix.m_nRows;
			int		 thisRows = m_nRows;

			for( i = 0; i < nColumns; i++ )
				for( j = 0; j < nRows; j++ )
					m_MatrixArray[j*thisRows+i] = tempMatrix.m_MatrixArray[i*nRows+j];
		}

		//
		// Multiply
		//
		public LMSMatrix Multiply( LMSMatrix TheOther )
		{
			double[]	thisMatrixArray = m_MatrixArray;

			int					nARows	 = m_nRows;
			int					nAColumns = m_nColumns;
			int					nBColumns = TheOther.m_nColumns;

			// Needs this.columns == TheOther.rows. This is not checked, and a mismatch reads out
			// of range or gives a wrong result.
			LMSMatrix	result = new LMSMatrix( nARows, nBColumns );

			int i;
			int j;
			int k;

			result.SetZero();

			for( i = 0; i < nARows; i++ )
			{
				for( j = 0; j < nBColumns; j++ )
				{
					for( k = 0; k < nAColumns; k++ )
					{
						// Each index uses its own matrix's row count, as required by column-major
						// storage.
						result.m_MatrixArray[j*nARows+i] +=
							thisMatrixArray[k*nARows+i] *
							TheOther.m_MatrixArray[j*nAColumns+k];
					}

				}
			}
			return( result );
		}

		// 
		// Matrix-Vector multiplication
		// Does not do the bounds setting
		//
		public void MultVector( double[] vector , ref double[] resultVector )
		{
			int		i;
			int		j;
			int		nRowsM;
			int		nColsM;

			// Comments: I don't check the sizes in order to speed things up
			// The caller of this function must ensure proper dimensions

			// Comments: The implementations assumes that the vector is a
			// column vector resp. a matrix with one column.

			if( m_MatrixArray == null )
				return;

			nColsM = m_nColumns;
			nRowsM = m_nRows;

			for( i=0; i<nRowsM; i++ )
			{
				resultVector[i] = 0.0;
				for( j=0; j<nColsM; j++ )
				{
					resultVector[i] += m_MatrixArray[j*nRowsM+i] * vector[j];
				}
			}
		}

		//
		// Define boolean operation for comparison
		//

		public static bool operator == ( LMSMatrix Ma , LMSMatrix Mb )
		{
			// Only the flat sizes and values are compared, so a 2x3 and a 3x2 with the same data
			// are equal. A null operand is equal only to another null.
			if( (object)Ma == null || (object)Mb == null )
				return( (object)Ma == (object)Mb );

			bool bCompareTag = ( Ma.m_Size == Mb.m_Size );
				
			if( bCompareTag )
			{

				for( int nIndex = 0; nIndex < Ma.m_Size ; ++nIndex )
				{
					bCompareTag &= 
						Ma.m_MatrixArray[nIndex] == 
						Mb.m_MatrixArray[nIndex];
				} 
				
			}


			return (bCompareTag );
		} 

		public static bool operator != ( LMSMatrix Ma , LMSMatrix Mb )
		{
			return !( Ma == Mb );
		} 

		//
		// Addition operation
		//

		public static LMSMatrix operator + ( LMSMatrix Ma , LMSMatrix Mb )
		{		
			// With differing sizes, the result is an all-zero matrix shaped like Ma.
			LMSMatrix Result = new LMSMatrix( Ma.m_nRows , Ma.m_nColumns );

			if( Ma.m_Size == Mb.m_Size )
			{
				for( int nIndex = 0 ; nIndex < Ma.m_Size ; ++nIndex )
				{
					Result.m_MatrixArray[nIndex] = 
						Ma.m_MatrixArray[nIndex] + 
						Mb.m_MatrixArray[nIndex];
				}
			}
			return( Result );

		}


		//
		// Subtraction operation
		//

		public static LMSMatrix operator - ( LMSMatrix Ma , LMSMatrix Mb )
		{		
			// As with +, differing sizes give an all-zero matrix shaped like Ma.
			LMSMatrix Result = new LMSMatrix( Ma.m_nRows , Ma.m_nColumns );

			if( Ma.m_Size == Mb.m_Size )
			{
				for( int nIndex = 0 ; nIndex < Ma.m_Size ; ++nIndex )
				{
					Result.m_MatrixArray[nIndex] = 
						Ma.m_MatrixArray[nIndex] - 
						Mb.m_MatrixArray[nIndex];
				}
			}
			return( Result );

		}

		//
		// Multiplication operation
		//

		public static LMSMatrix operator * ( LMSMatrix Ma , LMSMatrix Mb )
		{

			return Ma.Multiply( Mb );
		}

		public override bool Equals( object obj )
		{
			if( ! ( obj is LMSMatrix ) )
			{
				return false;
			}

			return this == (LMSMatrix) obj;
		}

		
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
		
		
		public int GetColums()
		{
			return( m_nColumns );
		}
		
		public int GetRows()
		{
			return( m_nRows );
		}
		

		/// <summary>
		/// The target must hold at least rows * columns values, in column-major order.
		/// </summary>
		public void CopyTo( double[] array )
		{
			for( int i = 0; i < m_Size; ++i )
				array[i] = m_MatrixArray[i];		
		}
		
		/// <summary>
		/// The source must hold at least rows * columns values, read in column-major order.
		/// </summary>
		public void FillWith( double[] array )
		{
			for( int i = 0; i < m_Size; ++i )
				m_MatrixArray[i] = array[i];		
		}
		
		public void Dump()
		{
			for( int i = 0; i < m_nRows; ++i )
			{
				for( int j = 0; j < m_nColumns; ++j )
				{
					Console.Write("{0}\t",GetAt( i , j ));
				}
				Console.WriteLine("\n");
			}	
		}


		///////////////////////////////////////////////////////////////////////////
		//
		// ICloneable-Interface
		//
		
		public object Clone()
		{
			LMSMatrix newMatrix	= new LMSMatrix();
			
			// SetSize gives the copy its own array, so the two matrices never share data.
			newMatrix.SetSize ( m_nRows, m_nColumns );
			
			for( int i = 0; i < m_Size; ++i )
				newMatrix.m_MatrixArray[i] = m_MatrixArray[i];
			
			return newMatrix;
		}

 
		//
		// Member data
		//

		int m_nRows;
		int m_nColumns;
		int m_Size;

		double[]  m_MatrixArray;
	}
}
