/*
 * Declares internal role interfaces that a viewer can implement: decoratable (a paint event plus
 * an event proxy), positionable (a natural size plus a change event) and snapshotable (bitmap
 * capture), together with the delegates they use.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;

using ResLibrary;
using VelmeTro.GUI;
using HWServerConnection;

namespace LASLife.Viewer {
    public delegate void DecoratorPaintHandler(object sender, Graphics g);

    internal interface IViewerDecoratable {
        event DecoratorPaintHandler DecoratorPaint;

        ViewerEventProxy EventProxy {
            get;
        }
    }

    /// <summary>
    /// Unlike the other handlers here, this one passes no sender, only the new size.
    /// </summary>
    public delegate void NaturalSizeChangedHandler(Size newSize);

    public delegate void VirtualRectChangedHandler(object sender, Rectangle virtualRect);

    public delegate void VisibleRectChangedHandler(object sender, Rectangle visibleRect);

    internal interface IViewerPositionable {
        Size NaturalSize {
            get;
        }

        event NaturalSizeChangedHandler NaturalSizeChanged;
    }

    internal interface IViewerSnapshootable {
        Bitmap Snapshot();
    }
}
