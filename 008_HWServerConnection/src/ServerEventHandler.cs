/*
 * Receives the _ITCSEvents callbacks of a TCS COM object and passes some of them on to delegates
 * that the owner assigns. The constructor subscribes this object through the TCS object's
 * connection point and keeps the cookie it gets back. Dispose uses that cookie to unsubscribe and
 * then clears every forwarding delegate. The hardware callbacks, such as OnScanState or OnZDrive,
 * have empty bodies. Only the generic message, node and server-event callbacks reach the owner,
 * and only while their delegate field is non-null.
 */
using System;
using System.Runtime.InteropServices;
using Tcs=BRABETIX;
using System.Security.Permissions;
using System.Diagnostics;
using SoftwarePatterns;
using System.Runtime.InteropServices.ComTypes;

namespace HWServerConnection
{
	internal class ServerEventHandler: Tcs._ITCSEvents, IDisposable
	{
		IConnectionPoint m_icp;
		BRABETIX.TCS m_LCS = null;
		/// <summary>
		/// A value of -1 means the object is not subscribed. It stays -1 if the cast or
		/// FindConnectionPoint fails before Advise runs, and Dispose then skips Unadvise.
		/// </summary>
		int m_cookie = -1;
		public int Cookie
		{
			get { return m_cookie; }
		}
		public ServerEventHandler(BRABETIX.TCS LCS)
		{
			m_LCS = LCS;
			try
			{
				// The cast asks the COM object for IConnectionPointContainer. A failure here or in
				// the calls below is caught by the empty catch, so the handler stays unsubscribed
				// and no error is raised.
				IConnectionPointContainer icpc = (IConnectionPointContainer) m_LCS;
				Guid eventInterfaceId = typeof(Tcs._ITCSEvents).GUID;
				icpc.FindConnectionPoint(ref eventInterfaceId, out m_icp);
				m_icp.Advise(this, out m_cookie);
			}
			catch
			{;}
		}
		~ServerEventHandler() 
		{
		}
		#region EventHandling
		public void OnPhase(out double Value)
		{
			// An out parameter must be assigned, so this callback always reports 0.0 back to the
			// server.
			Value = 0.0;
		}
		public void OnDetectorVoltage(Tcs.EChannel Channel, double dValue)
		{
		}
		public void OnScanState(Tcs.EScanState ScanState)
		{
		}
		public void OnPanelBox(int lIncrement, int lRange, Tcs.EPanel Panel)
		{
		}
		public void OnActorPos()
		{
		}
		public void OnZDrive(double ZPos)
		{
		}
		public void OnFrameReady(int Frame)
		{
		}

		public void On4PIShutter(int Shutter1, int Shutter2)
		{
		}
		public Tcs._ITCSEvents_OnGenericChangeMessageEventHandler OnGenericChangeMessageEventHandler = null;
		public void OnGenericChangeMessage(string XMLDescription)
		{
          if(OnGenericChangeMessageEventHandler!=null)
            OnGenericChangeMessageEventHandler(XMLDescription);
		}
		public Tcs._ITCSEvents_OnServerNodes_ValueChangesEventHandler OnValueChangesEventHandler = null;
    public  void OnServerNodes_ValueChanges(ref System.Array ChangeArray)
    {
      if(OnValueChangesEventHandler!=null)
        OnValueChangesEventHandler(ref ChangeArray);
    }
    public Tcs._ITCSEvents_OnRemoveNodesEventHandler OnRemoveNodesEventHandler = null;
    public  void OnRemoveNodes(ref System.Array IDArray)
    {
      if(OnRemoveNodesEventHandler!=null)
        OnRemoveNodesEventHandler(ref IDArray);
    }
    public Tcs._ITCSEvents_OnNewNodesEventHandler OnNewNodesEventHandler = null;
    public  void OnNewNodes(ref System.Array IDArray)
    {
      if(OnNewNodesEventHandler!=null)
        OnNewNodesEventHandler(ref IDArray);
    }
		public Tcs._ITCSEvents_OnSyncServerEventEventHandler OnSyncServerEventEventHandler = null;
    /// <summary>
    /// With no handler set, the server gets 0 back. Otherwise the handler's return value is passed
    /// through unchanged.
    /// </summary>
    public int  OnSyncServerEvent(string XMLDescription)
    {
      if(OnSyncServerEventEventHandler!=null)
        return OnSyncServerEventEventHandler(XMLDescription);
      return 0;
    }
		public Tcs._ITCSEvents_OnAsyncServerEventsEventHandler OnAsyncServerEventsEventHandler = null;
    public  void OnAsyncServerEvents(string XMLDescription)
    {
      if(OnAsyncServerEventsEventHandler!=null)
        OnAsyncServerEventsEventHandler(XMLDescription) ;
    }
		public void OnCheckClientAlive()
		{}

		/// <summary>
		/// A failure in Unadvise is written out through DebugTracer instead of being thrown. The
		/// delegates are cleared either way, so no later callback is forwarded.
		/// </summary>
		public void Dispose()
		{
			try
			{
				if (m_cookie != -1)
				{
					m_icp.Unadvise(m_cookie);
				}
			}
			catch(Exception ex)
			{
				DebugTracer tracer = new DebugTracer();
				tracer.WriteLine("Unadvice: ");
				tracer.Write(ex.ToString());
				tracer.Trace();
			}
			OnGenericChangeMessageEventHandler=null;
			OnNewNodesEventHandler=null;
			OnRemoveNodesEventHandler=null;
			OnValueChangesEventHandler=null;
			OnSyncServerEventEventHandler=null;
			OnAsyncServerEventsEventHandler=null;
		}
		#endregion
		
	}
}
