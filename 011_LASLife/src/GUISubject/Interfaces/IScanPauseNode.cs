using System;
using SoftwarePatterns;

namespace GUISubject.Interfaces
{
	/// <summary>
	/// The pause within a running series (in-series pause) as the pause and wait dialogs see it.
	/// </summary>
	public interface IScanPauseNode
	{
		/// <summary> True while the server resumes the series by itself. </summary>
		ITSubjectEntryReadOnly<bool> AutoResume { get; }
		/// <summary> True while the pause may still be continued by the user. </summary>
		ITSubjectEntryReadOnly<bool> PauseEnabled { get; }
		/// <summary> When the pause became active. </summary>
		ITSubjectEntryReadOnly<DateTime> PauseStartTime { get; }
		/// <summary> Time until the next time point of the series; negative when it has passed. </summary>
		ITSubjectEntryReadOnly<TimeSpan> RemainingTime { get; }
		ITSubjectEntryReadOnly<bool> ShowPauseDialog { get; }
		ITSubjectEntryReadOnly<bool> ShowWaitDialog { get; }
		ITSubjectEntryReadOnly<string> WaitText { get; }

		/// <summary>
		/// Requests a pause of the running series, or its continuation when it is paused.
		/// </summary>
		void OnToggelPause();
	}
}
