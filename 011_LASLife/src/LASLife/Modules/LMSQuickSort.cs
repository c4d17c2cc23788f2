using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;
using VelmeTro.SubControls;

namespace LASLife.Modules
{
	#region LMSQuickSort

	/// <summary>
	/// Sorts the cells of a grid column by their text, in the direction and the comparison the
	/// grid sets before each sort.
	/// </summary>
	internal class LMSQuickSort
	{
		#region Fields

		private bool			m_bNumericCompare = false;
		private SortDirections	m_eSortDirection = SortDirections.Undefined;

		#endregion Fields

		#region Properties

		/// <summary>
		/// True compares the texts as numbers where both parse as numbers; false compares them as
		/// text, so "10" sorts before "9".
		/// </summary>
		public bool NumericCompare
		{
			get { return m_bNumericCompare; }
			set { m_bNumericCompare = value; }
		}

		/// <summary>
		/// LMSSORT_DESCENDING sorts from the largest to the smallest; any other value sorts
		/// ascending.
		/// </summary>
		public SortDirections SortDirection
		{
			get { return m_eSortDirection; }
			set { m_eSortDirection = value; }
		}

		#endregion Properties

		#region Sorting

		/// <summary>
		/// Sorts the entries from index nLow to index nHigh (both included) in place by insertion.
		/// Equal entries keep their order. A control is sorted by its Text, any other entry by its
		/// string form.
		/// </summary>
		public void LMSInsertionSort(IList list, int nLow, int nHigh)
		{
			for (int i = nLow + 1; i <= nHigh; i++)
			{
				object oEntry = list[i];
				int j = i - 1;
				while (j >= nLow && Compare(list[j], oEntry) > 0)
				{
					list[j + 1] = list[j];
					j--;
				}
				list[j + 1] = oEntry;
			}
		}

		/// <summary>
		/// Order of two entries in the sort direction: greater than zero when a comes after b.
		/// </summary>
		private int Compare(object a, object b)
		{
			string sA = GetText(a);
			string sB = GetText(b);
			int nResult;

			double dA;
			double dB;
			if (m_bNumericCompare
				&& double.TryParse(sA, NumberStyles.Float, CultureInfo.CurrentCulture, out dA)
				&& double.TryParse(sB, NumberStyles.Float, CultureInfo.CurrentCulture, out dB))
			{
				nResult = dA.CompareTo(dB);
			}
			else
			{
				nResult = string.Compare(sA, sB, StringComparison.CurrentCulture);
			}

			if (m_eSortDirection == SortDirections.LMSSORT_DESCENDING)
				nResult = -nResult;

			return nResult;
		}

		private static string GetText(object oEntry)
		{
			if (oEntry == null)
				return string.Empty;

			Control control = oEntry as Control;
			if (control != null)
				return control.Text;

			return oEntry.ToString();
		}

		#endregion Sorting
	}

	#endregion LMSQuickSort
}
