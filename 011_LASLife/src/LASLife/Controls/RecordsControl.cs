/*
 * Declares the types that record items and their host share: a change-event delegate, the kinds of
 * change, the sequence kinds, and ItemInterface, which lists what each item exposes for layout,
 * colouring, selection and activation.
 */
using System.Drawing;
using System.Windows.Forms;


namespace LASLife.Controls {
    public delegate void ChangedEventHandler(object source, ChangedEventArgs e);

    /// <summary>
    /// Kinds of change, from a general repaint down to one item, the item collection, focus,
    /// selection or activation state.
    /// </summary>
    public enum ChangedTypes {
        GeneralInvalidate,
        RecordItemChanged,
        RecordItemCollectionChanged,
        FocusedChanged,
        SelectionChanged,
        ActivStateChanged
    }

    public enum ESequenceType {
        eNormal,
        eBreak,
        eTrigger
    }

    public interface ItemInterface {
        bool Selected {
            get;
            set;
        }

        bool Activated {
            get;
            set;
        }

        bool ShowTrigger {
            get;
            set;
        }

        string Text {
            get;
            set;
        }

        int Width {
            get;
            set;
        }

        int Height {
            get;
            set;
        }

        Point Location {
            get;
            set;
        }

        Color BackColor {
            get;
            set;
        }

        Color ColorBorder {
            get;
            set;
        }

        Color ColorActive {
            get;
            set;
        }

        Color ColorBackTrigger {
            get;
            set;
        }

        Color ColorBorderTrigger {
            get;
            set;
        }

        /// <summary>
        /// Tag and Parent are both typed as object, so callers must cast them to whatever they
        /// expect.
        /// </summary>
        object Tag {
            get;
            set;
        }

        object Parent {
            get;
            set;
        }

        Control Control {
            get;
            set;
        }

        Rectangle LastRectangle {
            get;
            set;
        }

        /// <summary>
        /// Typed as EItemType, so an item is either a job or a pause.
        /// </summary>
        EItemType ItemType {
            get;
            set;
        }
    }
}
