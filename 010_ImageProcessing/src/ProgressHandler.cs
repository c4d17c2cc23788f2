namespace ImageProcessing
{
using System;

/// <summary>
/// Tracks the progress of a calculation. The progress can be split into a list of sub progress handlers
/// whose average is reported as the progress of their parent.
/// </summary>
public partial class ProgressHandler : IDisposable
{
	/// <summary>
	/// Delegate for the Progress event.
	/// </summary>
	public delegate void ProgressEventHandler(double progress, string statusMsg);

	/// <summary>
	/// Raised by the top-level progress handler whenever the progress changes.
	/// </summary>
	public event ProgressEventHandler Progress;

	/// <summary>
	/// Constructor for a sub progress handler.
	/// </summary>
	/// <param name="pParent">The progress handler this one reports to.</param>
	protected ProgressHandler(ProgressHandler pParent)
	{
		m_pParent = pParent;
		m_Progress = 0.0;
	}

	/// <summary>
	/// Constructor for a top-level progress handler.
	/// </summary>
	public ProgressHandler()
	{
		m_pParent = null;
		m_Progress = 0.0;
	}

	/// <summary>
	/// Disposes the current sub progress handlers and creates a new list of them.
	/// </summary>
	/// <param name="count">Number of sub progress handlers.</param>
	public void CreateSubProgressList(ushort count)
	{
		// The old sub handlers are disposed first, which finalizes their progress and cuts them
		// loose from this parent before the new list replaces them.
		if (m_pSubProgressList != null)
		{
			for (int i = 0; i < m_pSubProgressList.Length; ++i)
				m_pSubProgressList[i].Dispose();
		}
		m_pSubProgressList = new ProgressHandler[count];
		for (int i = 0; i < m_pSubProgressList.Length; ++i)
			m_pSubProgressList[i] = new ProgressHandler(this);
		// Restarting the list also resets this handler, because its progress is now the average of
		// fresh children.
		m_Progress = 0.0;
	}

	/// <summary>
	/// List of sub progress handlers. An empty list is created if there is none yet.
	/// </summary>
	public ProgressHandler[] SubProgressList
	{
		get
		{
			// An empty list is created lazily, so callers can always iterate the result without a
			// null check.
			if (m_pSubProgressList == null)
				CreateSubProgressList(0);
			return m_pSubProgressList;
		}
	}

	/// <summary>
	/// Sets the progress and passes it on to the parent or to the Progress event.
	/// </summary>
	/// <param name="progress">Progress in the range 0...1.</param>
	/// <param name="statusMsg">Status message.</param>
	public void SetProgress(double progress, string statusMsg = "")
	{
		// The value is clamped below 1 so a single step never reports completion. Anything that
		// would round to 100 % (progress of 0.995 or more) is stored as 0.99, which leaves
		// completion to FinalizeProgress.
		if (progress * 100.0 + 0.5 < 100.0)
			m_Progress = progress;
		else
			m_Progress = 0.99;

		if (m_pParent == null)
		{
			if (Progress != null)
				Progress(m_Progress, statusMsg);
		}
		else
		{
			// A sub handler never raises Progress itself. It only asks its parent to recompute the
			// average, so the event fires once at the top level for each change.
			m_pParent.SubProgressCallback(statusMsg);
		}
	}

	/// <summary>
	/// Releases the progress handler.
	/// </summary>
	/// <param name="bDisposing">True when called from Dispose().</param>
	protected virtual void Dispose(bool bDisposing)
	{
		if (bDisposing)
		{
			// Progress is finalized before the parent link is cleared, so the final value can
			// still reach the parent.
			FinalizeProgress();
			m_pParent = null;
		}
		m_bDisposed = true;
	}

	/// <summary>
	/// Releases the progress handler.
	/// </summary>
	public virtual void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	/// <summary>
	/// Returns the current progress.
	/// </summary>
	protected double GetProgress()
	{
		return m_Progress;
	}

	/// <summary>
	/// Called by a sub progress handler. Sets the progress to the average of all sub progress handlers.
	/// </summary>
	/// <param name="statusMsg">Status message.</param>
	protected void SubProgressCallback(string statusMsg)
	{
		double sum = 0.0;
		ProgressHandler[] list = m_pSubProgressList;
		// With an empty list the sum is divided by zero, so the parent receives NaN, and NaN
		// passes the clamp in SetProgress unchanged.
		for (int i = 0; i < list.Length; ++i)
			sum += list[i].m_Progress;
		// For example, two sub handlers at 0.5 and 1.0 stored as 0.99 give the parent 0.745.
		SetProgress(sum / list.Length, statusMsg);
	}

	/// <summary>
	/// True once the progress handler has been disposed.
	/// </summary>
	protected	bool							m_bDisposed;

	private	ProgressHandler					m_pParent;
	private	ProgressHandler[]				m_pSubProgressList;
	private	double							m_Progress;
}
}
