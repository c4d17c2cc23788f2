#region UsingDirectives

using System;
using System.Collections.Generic;
using CommonDataStructures;
using CommonDataStructures.Attachments;
using GUISubject;
using HWServerConnection;
using LASLife;
using VelmeTro.GUI;
using TaldeVel;
using SoftwarePatterns;
using BRABETIX;
using LASLife.Viewer;
using Quantification;

#endregion

namespace LASLife.Commands
{
	/// <summary>
	/// This class implements the Add User Event To Current Event List command.
	/// </summary>
	internal class CommandAddUserEventToCurrentEventList : Command
	{
		#region Methods

		/// <summary>
		/// Executes this command.
		/// </summary>
		/// <returns><see langword="true"/> on success; <see langword="false"/> otherwise.</returns>
		protected override bool DoCommand()
		{
			// The time is taken at the start so the event records the key-press moment, not the
			// time after the parent collection and attachment have been loaded.
			DateTime Now = DateTime.Now;
			EATLUIMode _eATLUIMode = (EATLUIMode)(int)ServerStateNode_Root.Instance.Acquire.ATL.ATLMode.Get();
			bool bATLMode = _eATLUIMode == EATLUIMode.EATL_UIMode_ATLWithFCSPresettings || _eATLUIMode == EATLUIMode.EATL_UIMode_ATLWithTimelapsePresettings;
			// Outside the two ATL modes there is no running acquisition to attach to; this counts
			// as success, not failure.
			if (!bATLMode)
			{
				return true;
			}
			uint ParentDCID = (uint)ServerStateNode_Root.Instance.Acquire.ATL.CurrentDCParentID.Get();
			try
			{
				var aDCParent = DataManager.GetElementAs<DMCollection>((int)ParentDCID);
				var Attachment = new AcquisitionEventsAttachment();
				aDCParent.GetAttachment(Attachment);
				// We have to calculate the RelativeTime from the TimeStamp to comply to the concept of
				// relative to the ATL experiment start. Instead of forcing the Quantification to always ask for the parent dc 
				// and further add up this port of calculation we decided to do it here.
				DateTime QuantifyStartTimeStamp = Quantification.QuantifyEventMarkerManager.GetFirstTimeStamp(aDCParent);
				AcquisitionEvent _Event = new AcquisitionEvent();
				_Event.Name = "User pressed Key";
				_Event.FileTime = Now.ToFileTime();
				_Event.Type = 0;
				_Event.Description = "";
				// RelativeTime stays 0 when no start timestamp is known, that is when
				// GetFirstTimeStamp returns DateTime.MinValue.
				_Event.RelativeTime = 0;
				_Event.bShowInGraph = true;
				_Event.bShowInEventList = true;
				if (QuantifyStartTimeStamp > DateTime.MinValue)
				{
					TimeSpan time_diff = Now.Subtract(QuantifyStartTimeStamp);
					// RelativeTime is measured in seconds from the first timestamp; for example, a
					// start at 10:00:00 and a key-press at 10:00:07.5 give 7.5.
					_Event.RelativeTime = time_diff.TotalSeconds;
				}
				Attachment.EventList.Add(_Event);
				// The whole attachment is written back with the new event appended to the list
				// that was read.
				aDCParent.SetAttachment (Attachment, true);
				aDCParent.Dispose();
			}
			catch (Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.Write(ex);
				tracer.Trace();
				// Any failure while reading or writing the parent collection is traced and turned
				// into a false result rather than thrown.
				return false;
			}
			return true;
		}

		#endregion
	}
}
