/*
 * Holds ScanStateChecker's stopped flag, which starts true and is read and written through
 * Stopped. Also holds a helper that treats an XML attribute as true only when its text is exactly
 * "1".
 */
using BRABETIX;
using System.Xml;
using System.Windows.Forms;
using ResLibrary;

using VelmeTro.GUI;

namespace HWServerConnection
{
    public partial class ScanStateChecker
    {
        bool m_bStopped = true;

        private bool XMLisTrue( XmlAttribute attr )
        {
            // Only the exact text "1" counts as true, so "true", " 1" or "01" give false.
            return attr.InnerText == "1";
        }

        public bool Stopped
        {
            get {return m_bStopped;}

            set {
                m_bStopped = value;
            }
        }

    }

}
