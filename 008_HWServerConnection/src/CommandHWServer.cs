/*
 * Serves as the base for every hardware-server command. Each instance owns a one-element
 * XmlDocument whose root element is named after the command, and subclasses store their parameters
 * as attributes on it through Set. When a subclass's DoCommand calls Send, the serialized document
 * is passed to ServerInterface.SendCommand.
 */
using System.Xml;
using SoftwarePatterns;

namespace HWServerConnection
{
    //#--------------------------------------------------------------------------
    public class CommandHWServer : Command
    {
        protected XmlElement m_Root;
        protected XmlDocument m_Doc = new XmlDocument();
        protected bool m_bInit = true;

        protected CommandHWServer(string CommandName)
        {
            m_Root = m_Doc.CreateElement(CommandName);
            m_Doc.AppendChild(m_Root);
        }

        protected void Set(string Name, string value)
        {
            m_Root.SetAttribute(Name, value);
        }

        protected string Get(string Name)
        {
            return m_Root.GetAttribute(Name);
        }

        /// <summary>
        /// Sends m_Doc.OuterXml, for example a Microscope element carrying a Command attribute, and
        /// returns false without sending when m_bInit has been cleared.
        /// </summary>
        protected bool Send()
        {
            if (m_bInit)
            {
                return ServerInterface.SendCommand(m_Doc.OuterXml);
            }
            return (false);
        }
    }
}
