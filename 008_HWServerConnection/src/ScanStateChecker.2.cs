using BRABETIX;
using System.Xml;
using RALVONO_DataContainerWrapper;
using System.Windows.Forms;
using ResLibrary;

using VelmeTro.GUI;

namespace HWServerConnection
{
    /// <summary>
    /// Single process-wide stop flag. It starts true and is set true again after every sync server
    /// message and every failed command or node send.
    /// </summary>
    public class ScanStateChecker
    {
        bool m_bStopped;

        public ScanStateChecker()
        {
            m_bStopped = true;
        }

        public static ScanStateChecker Instance
        {
            get {
                return StaticInstanceHolder.Instance;
            }
        }
        class StaticInstanceHolder
        {
            public static readonly ScanStateChecker Instance = new ScanStateChecker();
        }

        private bool XMLisTrue( XmlAttribute attr )
        {
            return attr.InnerText == "1";
        }

        public bool Stopped
        {
            get {return m_bStopped;}

            set {
                m_bStopped = value;
            }
        }

        public void SendStopped()
        {
            m_bStopped = true;
        }
    }

}
