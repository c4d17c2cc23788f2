/*
 * Declares the property set shared by table items: selection state, text, size, background and
 * border colours, a free Tag object, an untyped Parent, an optional hosted Control and a
 * LastRectangle.
 */
using System.Drawing;
using System.Windows.Forms;

namespace TableClasses.Items
{
    public interface ItemInterface
    {
        bool Selected
        {
            get;
            set;
        }
        string Text
        {
            get;
            set;
        }
        int Width
        {
            get;
            set;
        }
        int Height
        {
            get;
            set;
        }
        Color BackColor
        {
            get;
            set;
        }
        Color BorderColor
        {
            get;
            set;
        }
        object Tag
        {
            get;
            set;
        }
        /// <summary>
        /// Parent is typed object, so callers must cast it to the owner type they expect.
        /// </summary>
        object Parent
        {
            get;
            set;
        }
        Control Control
        {
            get;
            set;
        }
        Rectangle LastRectangle
        {
            get;
            set;
        }
    }
}
