/*
 * Holds one acquisition event with its timestamps and display flags, and can merge a matching
 * event into itself. Clone makes an independent copy that includes a new timestamp list. Combine
 * adds another event's time and extra timestamps to this one when the trigger and descriptive
 * fields agree, so repeated triggers of the same event collect in one object.
 */
using System;
using System.Collections.Generic;

namespace CommonDataStructures
{
    public class AcquisitionEvent : ICloneable
    {
        public int Type;
        public String Name ="";
        /// <summary>
        /// Set when the object is constructed; Clone overwrites it with the source's value.
        /// </summary>
        public long FileTime = DateTime.Now.ToFileTime();
        public String Description = "";
        public int TrigChannel = -1;
        public double RelativeTime;
        public bool bShowInGraph = true;
        public bool bShowInEventList = true;
        public List<TimeInfo> ExtraTimeStamps = new List<TimeInfo>();
        public struct TimeInfo
        {
            public long FileTime;
            public double RelativeTime;
        }
        public uint TriggerID;

        public AcquisitionEvent()
        {
        }

        #region ICloneable Members

        public object Clone()
        {
            AcquisitionEvent r = new AcquisitionEvent();
            r.Name = Name;
            r.FileTime = FileTime;
            r.Type = Type;
            r.Description = Description;
            r.RelativeTime = RelativeTime;
            r.bShowInEventList = bShowInEventList;
            r.bShowInGraph = bShowInGraph;
            r.TrigChannel = TrigChannel;
            r.TriggerID = TriggerID;
            // A new list is built, so adding to the clone's timestamps leaves this event
            // untouched; TimeInfo is a struct, so entries are copied by value.
            foreach (TimeInfo ti in this.ExtraTimeStamps)
            {
                r.ExtraTimeStamps.Add(ti);
            }
            return r;
        }

        #endregion

        public bool Combine(AcquisitionEvent Other)
        {
            // A TriggerID of 0 never merges, even when the other event's ID is also 0.
            if (Other.TriggerID == 0)
            {
                return false;
            }
            bool bMatch = true;
            bMatch &= Other.TriggerID == this.TriggerID;
            bMatch &= Other.Type == this.Type;
            bMatch &= Other.Name == this.Name;
            bMatch &= Other.Description == this.Description;
            bMatch &= Other.TrigChannel == this.TrigChannel;
            if (!bMatch)
            {
                return false;
            }
            // After a merge, each flag is set if either event had it set.
            this.bShowInGraph |= Other.bShowInGraph;
            this.bShowInEventList |= Other.bShowInEventList;
            // The other event's own time becomes an extra timestamp here, followed by the ones it
            // had already collected, so combining A with B (which held C) gives A the extras [B,
            // C].
            TimeInfo tmp;
            tmp.FileTime = Other.FileTime;
            tmp.RelativeTime = Other.RelativeTime;
            this.ExtraTimeStamps.Add(tmp);
            foreach (TimeInfo ti in Other.ExtraTimeStamps)
            {
                this.ExtraTimeStamps.Add(ti);
            }
            return true;
        }
    }
}
