// Stand-in for the maker's remote-care agent (an outside program that cannot be had): the agent is
// installed and running, but there is no enterprise server to reach (offline) and no test is
// scheduled. Tests asked for report that no test is scheduled; a data item sent goes nowhere.
using BRABETIX;

namespace AlrinorRemoteCare
{
	/// <summary>
	/// The remote-care tests of this system, run through the agent.
	/// </summary>
	public class CRemoteCare
	{
		#region Fields

		private static CRemoteCare m_Instance = new CRemoteCare();
		private CRemoteCareAgent m_Agent = new CRemoteCareAgent();

		#endregion

		#region Events

		/// <summary>
		/// Called with each test as it starts.
		/// </summary>
		public delegate void TestStartedEventHandler(CRemoteCareTest RCTestStarted);

		/// <summary>
		/// Raised by DoTests for each test it starts, and with RCTI_None when no test is scheduled.
		/// </summary>
		public event TestStartedEventHandler OnTestStartedHandler;

		#endregion

		#region Properties

		/// <summary>
		/// The one remote-care object of the program.
		/// </summary>
		public static CRemoteCare Instance
		{
			get { return m_Instance; }
		}

		/// <summary>
		/// The remote-care agent of this machine.
		/// </summary>
		public CRemoteCareAgent Agent
		{
			get { return m_Agent; }
		}

		/// <summary>
		/// Tests can run while the agent is installed and running.
		/// </summary>
		public bool CanDoPerformTests
		{
			get { return m_Agent.IsInstalled && m_Agent.IsRunning; }
		}

		/// <summary>
		/// The name of the tests, as shown while they run.
		/// </summary>
		public string sName
		{
			get { return "RemoteCare Tests"; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Runs the tests scheduled for the event under the policy. No test is scheduled on this
		/// agent for any event, so the handler is told once that there is none.
		/// </summary>
		public void DoTests(ERemoteCareEventType eEventType, ERemoteCareSchedulerPolicy ePolicy)
		{
			TestStartedEventHandler handler = OnTestStartedHandler;
			if (handler != null)
				handler(new CRemoteCareTest(CRemoteCareTest.ETestID.RCTI_None));
		}

		#endregion
	}

	/// <summary>
	/// The remote-care agent program of this machine: installed and running, with no enterprise
	/// server to reach.
	/// </summary>
	public class CRemoteCareAgent
	{
		#region Properties

		public bool IsInstalled
		{
			get { return true; }
		}

		public bool IsRunning
		{
			get { return true; }
		}

		/// <summary>
		/// Whether the agent reaches its enterprise server; there is none.
		/// </summary>
		public bool IsEnterpriseOnline
		{
			get { return false; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Sends a data item to the enterprise server. With no server it goes nowhere.
		/// </summary>
		public void SendDataItemtoRemoteCare(ERemoteCareDataItemID eDataItemID, string sValue)
		{
		}

		#endregion
	}

	/// <summary>
	/// A remote-care test, as reported when it starts.
	/// </summary>
	public class CRemoteCareTest
	{
		/// <summary>
		/// The tests; RCTI_None reports that no (more) test is scheduled.
		/// </summary>
		public enum ETestID
		{
			RCTI_None = 0,
			eNoMoreTestsScheduled = RCTI_None,
		}

		#region Fields

		private ETestID m_eTestID;

		#endregion

		public CRemoteCareTest(ETestID eTestID)
		{
			m_eTestID = eTestID;
		}

		#region Properties

		public ETestID eTestID
		{
			get { return m_eTestID; }
		}

		#endregion

		/// <summary>
		/// The test's name.
		/// </summary>
		public override string ToString()
		{
			return m_eTestID.ToString();
		}
	}
}
