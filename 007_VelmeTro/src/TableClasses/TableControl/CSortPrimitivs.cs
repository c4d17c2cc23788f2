using System;

namespace TableClasses.TableControl
{
	/// <summary>
	/// CSortCellItem class which contains value and identification of CTableControl cell to be sorted.  
	/// </summary>
	class CSortCellItem : IComparable
	{
		public string sValue
		{
			get
			{
				return _sValue;
			}
		}

		public int iKey
		{
			get
			{
				return _iKey;
			}
		}

		private string _sValue = "";
		private int _iKey;


		public CSortCellItem(int iKey, string sValue)
		{
            _sValue = sValue;         
			_iKey = iKey;			
		}

		public int CompareTo(object obj)
		{
			// Passing anything other than a CSortCellItem throws InvalidCastException.
			CSortCellItem other = (CSortCellItem)obj;
			// Ordering uses culture-sensitive string comparison of the cell text; the key takes no
			// part.
			return _sValue.CompareTo(other._sValue);
		}
	}
	/// <summary>
	/// Comparer which orders CSortCellItem objects by their string values.
	/// </summary>

	public class ClassColumnItemStringSort : System.Collections.IComparer
	{
		public int Compare( object x, object y )
		{
			CSortCellItem ccX = (CSortCellItem)x;
			CSortCellItem ccY = (CSortCellItem)y;
			return ((IComparable)ccX).CompareTo(ccY);
		}
	}

	/// <summary>
	/// Comparer which orders CSortCellItem objects by their values read as numbers,
	/// using the given decimal separator.
	/// </summary>
	public class ClassColumnItemDoubleSort : System.Collections.IComparer
	{
		System.Globalization.NumberFormatInfo _nfi = null;
		string _sDecimalSeparator = "";


		public ClassColumnItemDoubleSort(string sDecimalSeparator)
		{
			_sDecimalSeparator = sDecimalSeparator;

			// An empty separator leaves the format null, so the current culture's number format is
			// used.
			if (_sDecimalSeparator != "")
			{
				_nfi = new System.Globalization.NumberFormatInfo();	
				_nfi.NumberDecimalSeparator = _sDecimalSeparator;
			}
		}

		public int Compare( object x, object y )
		{	
			float fTemp1;
			float fTemp2;
			CSortCellItem ccX = (CSortCellItem)x;
			CSortCellItem ccY = (CSortCellItem)y;
		
			fTemp1 = ParseValue(ccX.sValue);
			fTemp2 = ParseValue(ccY.sValue);

			return ((IComparable)fTemp1).CompareTo(fTemp2);
		}

		// Values that cannot be read as numbers are ordered before all numbers.
		private float ParseValue(string sValue)
		{
			if (sValue == null)
				return 0f;
			double dValue;
			if (double.TryParse(sValue, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, _nfi, out dValue))
				return (float)dValue;
			return float.NaN;
		}
	}




}
