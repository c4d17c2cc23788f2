using System.Drawing;
using System.Windows.Forms;

namespace Quantification.GraphicsObjects
{
    /// <summary>
    /// interface to deal with a cell indpendent from the real implementation
    /// </summary>
	public interface ICellElement
	{
		int RowIndex { get; set; }

        int ColumnIndex { get; set; }

		/// <summary>
		/// Position of a header cell. It is meaningful together with IsHeaderElement.
		/// </summary>
		int HeaderIndex { get; set; }

		string CellText { get; set; }

		Color ColorBack { get; set; }

		Color ColorText { get; set; }

		Color ColorHeader { get; set; }

		/// <summary>
		/// Read-only, because whether a cell is a header cannot be changed through this interface.
		/// </summary>
		bool IsHeaderElement { get; }

		bool UseTooltip { get; set; }
	}

	/// <summary>defines the possible types of headers</summary>
	public enum EnumHeaderType{xHeader,yHeader,None};
}
