namespace ImageProcessing
{
using System;
using TaldeVel;

/// <summary>
/// Represents a filter.
/// It takes one or more input images and computes one ore more output images.
/// This abstract class can't be used directly, use one of the derived classes like ImageFilter or ImageToImageFilter, etc.
/// </summary>
public abstract class Filter
{
	/// <summary>
	/// Delegate for a cancel test routine.
	/// </summary>
	public delegate void CancelTestDelegate();
	/// <summary>
	/// Pointer to a user-defined routine which is called periodically to check for the termination flag.
	/// </summary>
	/// <remarks>
	/// You can for example show the progress in a progress dialog using that method as
	/// it will called regularly during the calculations. The implementation of the pPerformAdditionalCancelTest method
	/// has to call the PerformAdditionalCancelTest method of this filter object again to check for the termination flag.
	/// <br>
	/// For generating data, additionally a progress delegate can be set using IFilterProgressHandler to track the
	/// progress periodically.
	protected CancelTestDelegate m_pPerformAdditionalCancelTest;

	/// The current filter object that generates data.
	/// Only this filter will be terminated when terminating the program.<seealso cref="StopUnmanagedProgressMonitoring()"/>
	protected static Filter m_pCurrentlyActiveFilter = null;

	/// <summary>
	/// Delegate for the ParametersChanged event.
	/// </summary>
	public delegate void __Delegate_ParametersChanged(object sender);

	/// <summary>
	/// Raised when the parameters of the filter have changed.
	/// </summary>
	public event __Delegate_ParametersChanged ParametersChanged;

	/// <summary>
	/// Constructor. Creates and initializes internal data structures. (Doesn't much at this point)
	/// </summary>
	/// <param name="pPerformAdditionalCancelTest">Delegate for an user-defined cancel test.</param>
	public unsafe Filter(CancelTestDelegate pPerformAdditionalCancelTest)
	{
		m_pPerformAdditionalCancelTest = pPerformAdditionalCancelTest;
		m_pMutex = new System.Threading.Mutex();
		m_pProgressHandler = new ProgressHandler();
		m_bStopExecution = false;
		m_pUnmanagedProgressHandler = null;
		m_pUnmanagedFilter = null;
	}
	/// <summary>
	/// Constructor. Creates and initializes internal data structures. (Doesn't much at this point)
	/// </summary>
	public unsafe Filter()
	{
		m_pPerformAdditionalCancelTest = null;
		m_pMutex = new System.Threading.Mutex();
		m_pProgressHandler = new ProgressHandler();
		m_bStopExecution = false;
		m_pUnmanagedProgressHandler = null;
		m_pUnmanagedFilter = null;
	}

	/// <summary>
	/// Access for Progress object.
	/// </summary>
	public ProgressHandler ProgressInterface
	{
		get
		{
			return m_pProgressHandler;
		}
		set
		{
			m_pProgressHandler = value;
		}
	}

	/// <summary>
	/// Gives a hint whether an external termination flag has been set.
	/// The setter of this property flags the underlying native component to terminate all further execution.
	/// </summary>
	/// <remarks>This property does not define a state for a filter, it gives only a hint for
	/// whether there was an external attempt to stop execution of generating data.</remarks>
	public bool StopExecution
	{
		get
		{
			return m_bStopExecution;
		}
		set
		{
			// The mutex serializes writes to the flag and the forwarding to the native filter, so
			// both always see the same value. The getter reads without the lock.
			m_pMutex.WaitOne();
			this.m_bStopExecution = value;
			unsafe
			{
				// Before a native filter exists, only the managed flag is stored.
				if (this.m_pUnmanagedFilter != null)
				{
					this.m_pUnmanagedFilter->SetStopExecution(value);
				}
			}
			m_pMutex.ReleaseMutex();
		}
	}

	/// <summary>
	/// Calls the user-defined cancel test procedure, if set.
	/// </summary>
	public void PerformAdditionalCancelTest()
	{
		if (m_pPerformAdditionalCancelTest != null)
		{
			m_pPerformAdditionalCancelTest();
		}
	}

	/// <summary>
	/// Invoke the ParametersChanged event
	/// </summary>
	protected void InvokeParametersChanged(object sender)
	{
		if (ParametersChanged != null)
			ParametersChanged(sender);
	}

	/// <summary>
	/// Verifies whether a given image fulfils the requirements of the filter.
	/// </summary>
	/// <param name="pImage">Reference to the image.</param>
	/// <param name="pDescription">The image description the input image must have.</param>
	/// <returns>Returns true if the image fulfils all the requirements, false otherwise.</returns>
	static public bool VerifyImage(IImage pImage, DMImageDescription pDescription)
	{
		if (pImage != null)
		{
			// Equality of the whole description is required, not only matching dimension or
			// channel counts.
			if (pImage.GetImageDescription().Equals(pDescription))
				return true;
		}
		return false;
	}

	/// <summary>
	/// Verifies if the dimensionality and channel count of given image fulfils the requirements of the filter.
	/// </summary>
	/// <param name="pImage">Reference to the image.</param>
	/// <param name="requiredDimensionCount">Required dimension count of the image.</param>
	/// <param name="requiredChannelCount">Required channel count of the image.</param>
	/// <returns>Returns true if the image fulfils all the requirements, false otherwise.</returns>
	static public bool VerifyImage(IImage pImage, int requiredDimensionCount, int requiredChannelCount)
	{
		bool bResult = true;
		if (pImage == null)
			bResult = false;
		else if (pImage.GetImageDescription().NumberOfDimensions < requiredDimensionCount)
			bResult = false;

		if (bResult)
		{
			if (pImage.GetImageDescription().NumberOfChannels < requiredChannelCount)
				bResult = false;
		}
		return bResult;
	}

	/// <summary>
	/// Verifies if the dimensionality of given image fulfils the requirements of the filter
	/// </summary>
	/// <param name="pImage">Reference to the image.</param>
	/// <param name="requiredDimensionCount">Required dimension count of the image.</param>
	/// <returns>Returns true if the image fulfils all the requirements, false otherwise.</returns>
	static public bool VerifyImage(IImage pImage, int requiredDimensionCount)
	{
		bool bResult = true;
		if (pImage == null)
			bResult = false;
		else if (pImage.GetImageDescription().NumberOfDimensions < requiredDimensionCount)
			bResult = false;

		return bResult;
	}

	/// <summary>
	/// Method that is called to indicate progress from unmanaged code.
	/// The connection between unmanaged C code and the generic .net implementation is made
	/// with a function pointer that is used to process the callbacks.
	/// </summary>
	public unsafe void InvokeUnmanagedProgress()
	{
		// Both the native filter and the progress target must be set; otherwise the native
		// progress is silently dropped.
		if (m_pUnmanagedFilter != null && m_pUnmanagedProgressHandler != null)
			m_pUnmanagedProgressHandler.SetProgress(m_pUnmanagedFilter->GetProgress());
	}

	/// <summary>
	/// Static callback function for unmanaged code. This function is called from unmanaged code and passes
	/// the callback to the currently processing .Net Filter object.
	/// </summary>
	protected static unsafe void UnmanagedProgressCallback()
	{
		// The callback is static because native code holds only a plain function pointer. It
		// therefore reaches just the one filter registered in the static field, so only one filter
		// at a time can report native progress.
		if (m_pCurrentlyActiveFilter != null)
		{
			// The field is copied into a local so the checks and the call below all act on the
			// same filter.
			Filter pFilter = m_pCurrentlyActiveFilter;
			if (pFilter.m_pUnmanagedFilter != null && pFilter.m_pUnmanagedProgressHandler != null)
				pFilter.m_pUnmanagedProgressHandler.SetProgress(pFilter.m_pUnmanagedFilter->GetProgress());
		}
	}

	/// <summary>
	/// Called from the .Net Filter object before unmanaged filtering starts to set up the unmanaged callback link.
	/// Creates the native filter if there is none yet and clears the termination flag of an earlier run.
	/// </summary>
	protected unsafe void StartUnmanagedProgressMonitoring()
	{
		if (m_pUnmanagedFilter == null)
			m_pUnmanagedFilter = UnmanagedImageProcessing.CUnmanagedFilter.Create();
		StopExecution = false;
		m_pUnmanagedFilter->SetProgressRange(0.0, 1.0);
		m_pUnmanagedFilter->SetProgressCallback(s_pUnmanagedProgressCallback);
		m_pUnmanagedProgressHandler = m_pProgressHandler;
		m_pCurrentlyActiveFilter = this;
	}

	/// <summary>
	/// Called from the .Net Filter object after unmanaged filtering is finished to shut down the unmanaged callback link.
	/// </summary>
	protected void StopUnmanagedProgressMonitoring()
	{
		// The handler is finalized only while a filter is registered. The registration and the
		// handler link are cleared in either case.
		if (m_pCurrentlyActiveFilter != null)
		{
			if (m_pUnmanagedProgressHandler != null)
				m_pUnmanagedProgressHandler.FinalizeProgress();
		}
		m_pCurrentlyActiveFilter = null;
		m_pUnmanagedProgressHandler = null;
	}

	/// <summary>
	/// Creates a copy of the filter with the same parameters, e.g. for a batch job.
	/// </summary>
	/// <returns>The copy; it shares input image and native filter (with its settings) until they are set anew, and reports its progress through a handler of its own.</returns>
	public virtual object Clone()
	{
		Filter pCopy = (Filter)MemberwiseClone();
		pCopy.m_pMutex = new System.Threading.Mutex();
		pCopy.m_pProgressHandler = new ProgressHandler();
		return pCopy;
	}

	/// <summary>
	/// Short description of the filter as a job, e.g. for the batch list.
	/// </summary>
	public virtual string BatchJobDescription()
	{
		return GetType().Name;
	}

	/// <summary>
	/// Describes the filter and its current parameters.
	/// </summary>
	public virtual string InfoString()
	{
		System.Text.StringBuilder info = new System.Text.StringBuilder(GetType().Name);
		foreach (System.Reflection.PropertyInfo property in GetType().GetProperties())
		{
			if (property.Name == "Parameters" && property.CanRead)
				info.Append(": ").Append(DescribeParameters(property.GetValue(this, null)));
		}
		return info.ToString();
	}

	/// <summary>
	/// Lists the public fields of a parameter set as name = value.
	/// </summary>
	private static string DescribeParameters(object pParameters)
	{
		if (pParameters == null)
			return "";
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		foreach (System.Reflection.FieldInfo field in pParameters.GetType().GetFields())
		{
			if (text.Length > 0)
				text.Append(", ");
			object value = field.GetValue(pParameters);
			text.Append(field.Name).Append(" = ").Append(value is Array ? "[" + ((Array)value).Length + "]" : Convert.ToString(value));
		}
		return text.ToString();
	}

	/// <summary>
	/// Keeps the routine the native filter calls on progress alive.
	/// </summary>
	private static ProgressInformation.ProgressCallback s_pUnmanagedProgressCallback = new ProgressInformation.ProgressCallback(UnmanagedProgressCallback);

	private	System.Threading.Mutex			m_pMutex;
	private	ProgressHandler					m_pProgressHandler;
	private	bool							m_bStopExecution;
	private	ProgressHandler					m_pUnmanagedProgressHandler;
	protected	unsafe UnmanagedImageProcessing.CUnmanagedFilter*		m_pUnmanagedFilter;
}
}
