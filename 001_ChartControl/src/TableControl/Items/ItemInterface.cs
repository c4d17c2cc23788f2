/*
 * Defines the common properties of table items: selection, text, size, colours, a free tag,
 * parent, an attached control and the last recorded rectangle. Also lists the embedded control
 * types a cell can activate, including a user-defined one.
 */
using System.Drawing;
using System.Windows.Forms;
namespace TableControl.Items
{
	/// <summary>
	/// Interface für CLItems - Items eines Listcontrol
	/// </summary>
	public interface ItemInterface
	{
		#region Properties
		bool		Selected
		{
			get;
			set;
		}
		string		Text
		{
			get;set;
		}
		int			Width
		{
			get;set;
		}
		int			Height
		{
			get;set;
		}
		Color		BackColor
		{
			get;set;
		}
		Color		BorderColor
		{
			get;set;
		}
		object		Tag
		{
			get;set;
		}
		object		Parent
		{
			get;set;
		}
		Control		Control
		{
			get;set;
		}
		Rectangle	LastRectangle
		{
			get;set;
		}
		#endregion Properties
	}

	#region Enumerations
	public enum ActivatedEmbeddedTypes
	{
		None			= 0,
		UserType		= 1,
		TextBox			= 2,
		ComboBox		= 3,
		DateTimePicker  = 4
	}
	#endregion Enumerations
}
