/*
 * Converts a list of acquisition events to and from an XML attachment element. InitializeFromXML
 * empties EventList, checks the attachment node, then turns each "Event" child into an
 * AcquisitionEvent and its nested "TS" children into extra time stamps. ToXML walks EventList in
 * order and writes the same attributes and child elements back under a node from
 * CreateAttachmentNode. Both directions split the 64-bit file time into two unsigned 32-bit halves
 * and format decimal numbers with the fixed en-US Culture, so files read the same on any machine.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using TaldeVel;
using SoftwarePatterns;

namespace CommonDataStructures.Attachments
{
    /// <summary>
    /// Class to store list of acquisition events, which happened during saving in laboratory hardware
    /// </summary>
    public class AcquisitionEventsAttachment : DMAttachment
    {
        /// <summary>
        /// CultureInfo that is used in XML string representation of double values
        /// </summary>
        public static CultureInfo Culture = new CultureInfo("en-US", false);

        /// <summary>
        /// Filled by InitializeFromXML and read by ToXML; events keep the order of their XML
        /// elements.
        /// </summary>
        public List<AcquisitionEvent> EventList = new List<AcquisitionEvent>();

		/// <summary>
		/// Constructor
		/// </summary>
		public AcquisitionEventsAttachment() { }

        /// <summary>
        /// Name of the attachment
        /// </summary>
        public override string Name { get { return "ACQUISITION_EVENT"; } }
        /// <summary>
        /// name of the creating dll
        /// </summary>
        public override string Application { get { return "LAS AF"; } }

        #region XML
        /// <summary>
        /// Initialize from XML
        /// </summary>
        /// <param name="AttachmentNode"></param>
        /// <returns></returns>
        public override bool InitializeFromXML(XmlElement AttachmentNode)
        {
            bool bSuccess = true;

            // Cleared before verification, so a rejected node still leaves the list empty rather
            // than holding earlier events.
            EventList.Clear();
            if (!VerifyAttachmentNode(AttachmentNode))
                return false;

            // Any parse failure inside ends in the catch below; events already appended stay in
            // EventList while the method returns false.
            try
            {
                // Loop through the data transports in the attachment
                foreach (XmlElement xDataTransport in AttachmentNode)
                {
                    // Child elements with other names are skipped. Every child must be an element,
                    // because the foreach casts each one to XmlElement.
                    if (xDataTransport.Name.CompareTo("Event") == 0)
                    {
                        // Create and append a new data transport
                        AcquisitionEvent evt = new AcquisitionEvent();

                        evt.Name = xDataTransport.GetAttribute("Name");

                        // The high half is shifted into the upper 32 bits and the low half is
                        // added. Example: TimeStampHigh "1" and TimeStampLow "5" give 4294967296 +
                        // 5 = 4294967301. A missing or non-numeric half throws and ends in the
                        // catch.
                        evt.FileTime = ((long)uint.Parse(xDataTransport.GetAttribute("TimeStampHigh"))) << 32;
                        evt.FileTime += uint.Parse(xDataTransport.GetAttribute("TimeStampLow"));

                        evt.Type = int.Parse(xDataTransport.GetAttribute("Type"));
                        evt.Description = xDataTransport.GetAttribute("Description");
                        // Parsing with Culture means "0.5" is read with a decimal point whatever
                        // the thread culture is.
                        evt.RelativeTime = double.Parse(xDataTransport.GetAttribute("RelativeTime"), Culture);

                        // Optional visibility attributes (defaults: both visible)
                        evt.bShowInGraph = true;
                        // Boolean.Parse accepts "True" or "False" in any letter case, which
                        // matches what bool.ToString writes in ToXML.
                        if (xDataTransport.HasAttribute("ShowInGraph"))
                            evt.bShowInGraph = System.Boolean.Parse(xDataTransport.GetAttribute("ShowInGraph"));
                        
                        evt.bShowInEventList = true;
                        if (xDataTransport.HasAttribute("ShowInEventList"))
                            evt.bShowInEventList = System.Boolean.Parse(xDataTransport.GetAttribute("ShowInEventList"));

                        // Optional trigger attributes (defaults: no trigger channel, trigger ID 0)
                        evt.TrigChannel = -1;          // Channel negative --> no trigger channel
                        // When TrigChannel is absent, the -1 set above stays.
                        if (xDataTransport.HasAttribute("TrigChannel"))
                            evt.TrigChannel = int.Parse(xDataTransport.GetAttribute("TrigChannel"),Culture);

                        evt.TriggerID = 0;                  // TriggerID 0: no trigger out

                        if (xDataTransport.HasAttribute("TriggerID"))
                            evt.TriggerID = uint.Parse(xDataTransport.GetAttribute("TriggerID"), Culture);

                        DateTime tt = System.DateTime.FromFileTime(evt.FileTime);

                        // Loop through the Extra-TimeStamps
                        foreach (XmlElement xExtraDataTransport in xDataTransport)
                        {
                            // A TimeInfo is created for every child element, but only "TS"
                            // elements are added to the event.
                            AcquisitionEvent.TimeInfo extraTimeInfo= new AcquisitionEvent.TimeInfo();
                                 
                            if (xExtraDataTransport.Name.CompareTo("TS") == 0)
                            {
                            // Rebuilds the 64-bit time the same way as the event's own time stamp.
                            extraTimeInfo.FileTime=(((long)uint.Parse(xExtraDataTransport.GetAttribute("TimeStampHigh"))) << 32);
                            extraTimeInfo.FileTime+=uint.Parse(xExtraDataTransport.GetAttribute("TimeStampLow"));
                            extraTimeInfo.RelativeTime=double.Parse(xExtraDataTransport.GetAttribute("RelativeTime"), Culture);

                            evt.ExtraTimeStamps.Add(extraTimeInfo);
                            }
                        }
                        // An event is appended only after all of its attributes and TS children
                        // have parsed.
                        EventList.Add(evt);

                    }
                }
            }
            catch (Exception e)
            {
                // Logs the exception through DebugTracer and reports failure instead of
                // rethrowing.
                DebugTracer tracer = new DebugTracer();
                tracer.Write(e);
                tracer.Trace();

                bSuccess = false;
            }

            return bSuccess;
        }
        /// <summary>
        /// Generates an Attachment XmlNode for the acquisition events
        /// </summary>
        /// <returns></returns>
        public override XmlElement ToXML()
        {

            XmlElement oRootNode;  // Returned Node

            // Create the Attachment node
            oRootNode = CreateAttachmentNode();

            // Loop through the DataTransports and attach them
            foreach (AcquisitionEvent evt in EventList)
            {
                // Child elements have to be created by the document that owns the root node before
                // they can be appended to it.
                XmlDocument oDoc = oRootNode.OwnerDocument;
                XmlElement xDataTransport = oDoc.CreateElement("Event");

                xDataTransport.SetAttribute("Name", evt.Name);
                // Reverses the split done when reading. For FileTime 4294967301, shifting right by
                // 32 gives 1 and masking with 0xffffffff gives 5.
                xDataTransport.SetAttribute("TimeStampHigh", ((uint)(evt.FileTime >> 32)).ToString(Culture));
                xDataTransport.SetAttribute("TimeStampLow", ((uint)(evt.FileTime & 0x00000000ffffffff)).ToString(Culture));
                xDataTransport.SetAttribute("Type", evt.Type.ToString(Culture));
                xDataTransport.SetAttribute("Description", evt.Description);
                xDataTransport.SetAttribute("RelativeTime", evt.RelativeTime.ToString(Culture));
                // Optional attributes are always written, so a file read and saved again carries
                // all of them.
                xDataTransport.SetAttribute("ShowInGraph", evt.bShowInGraph.ToString());
                xDataTransport.SetAttribute("ShowInEventList", evt.bShowInEventList.ToString ());
                xDataTransport.SetAttribute("TrigChannel", evt.TrigChannel.ToString(Culture));
                xDataTransport.SetAttribute("TriggerID", evt.TriggerID.ToString(Culture));

                oRootNode.AppendChild(xDataTransport);

                // loop through extra timestamps
                foreach (AcquisitionEvent.TimeInfo ti in evt.ExtraTimeStamps)
                {
                    // One "TS" element is written per extra time stamp, nested under its event,
                    // matching what InitializeFromXML reads.
                    XmlElement extraTS = oDoc.CreateElement("TS");

                    extraTS.SetAttribute("TimeStampHigh", ((uint)(ti.FileTime >> 32)).ToString());
                    extraTS.SetAttribute("TimeStampLow", ((uint)(ti.FileTime & 0x00000000ffffffff)).ToString());
                    extraTS.SetAttribute("RelativeTime", ti.RelativeTime.ToString(Culture));

                    xDataTransport.AppendChild(extraTS);

                }
            }

            return oRootNode;
        }
        #endregion

       }
}
