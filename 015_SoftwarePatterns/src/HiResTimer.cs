using System.Diagnostics;

namespace SoftwarePatterns
{
	/// <summary>
	/// High res Timer
	/// </summary>
	public class HiResTimer
	{
		long m_nStartTime; 
		long m_nStopTime; 

		// Stopwatch reads the performance counter on Windows and the system clock under Mono,
		// where Kernel32 does not exist.
		public static int QueryPerformanceCounter(out long PerformanceCount)
		{
			PerformanceCount = Stopwatch.GetTimestamp();
			return 1;
		}
		// performance count is up to 64-bit value

		public static int QueryPerformanceFrequency(out long PerformanceCount)
		{
			PerformanceCount = Stopwatch.Frequency;
			return 1;
		}

		/// <summary>
		/// Timing starts at construction; Start restarts it.
		/// </summary>
		public HiResTimer()
		{
			m_nStartTime = 0;
			m_nStopTime  = 0;

			Start();
		}
		
		public void Start()
		{
			QueryPerformanceCounter(out m_nStartTime);
		}
		
		public void SetStartPerformaceCounter(long StartTime)
		{
			m_nStartTime = StartTime;
		}
		
		public long GetStartPerformanceCounter()
		{
			return m_nStartTime;
		}
		
		public void Stop()
		{
			QueryPerformanceCounter(out m_nStopTime);
		}

		/// <summary>
		/// Seconds since start without stopping. A counter difference of 30,000,000 at a frequency
		/// of 10,000,000 gives 3.0.
		/// </summary>
		public double	CurrentTime()
		{
			long	nFrequency;

			//get the machine's clock speed
			QueryPerformanceFrequency(out nFrequency);

			long	nCurrentTime;
			QueryPerformanceCounter(out nCurrentTime);
			return (double)(nCurrentTime - m_nStartTime) / (double)nFrequency;
		}

		/// <summary>
		/// Needs Stop after Start. Before any Stop the stop value is 0, so the result is negative.
		/// </summary>
		public double	ElapsedTime()
		{
			long	nFrequency;

			//get the machine's clock speed
			QueryPerformanceFrequency(out nFrequency);

			//see how far apart they are and return that value
			return (double)(m_nStopTime-m_nStartTime) / (double)nFrequency;
		}
	}
}
