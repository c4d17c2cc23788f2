/*
 * Forwards a filter's progress reports into subject entries. The constructor subscribes to the
 * filter's Progress event, and each report updates the progress entry, rounded to whole percent,
 * plus the optional status entry, then calls SubjectManager.Update. Dispose unsubscribes but
 * leaves the filter to its owner.
 */
using SoftwarePatterns;
using System.Diagnostics;
using ImageProcessing;

namespace LASLife.Process
{
  public class ProcessFilterProgressAdapter: System.IDisposable
  {
    private ITSubjectEntry<double> m_ProgressEntry;
    private ITSubjectEntry<string> m_StatusMsgEntry;
    private Filter m_Filter;

  public ProcessFilterProgressAdapter(Filter filter, ITSubjectEntry<double> progressEntry):
      this(filter, progressEntry, null)
    {
    }

  public ProcessFilterProgressAdapter(Filter filter, ITSubjectEntry<double> progressEntry, ITSubjectEntry<string> statusMsgEntry)
    {
      m_Filter = filter;
      m_Filter.ProgressInterface.Progress += OnProgress;
      m_ProgressEntry = progressEntry;
      m_StatusMsgEntry = statusMsgEntry;
    }
    private void OnProgress(double progress, string statusMsg)
    {
      // Update only by 1% steps to reduce displaying overhead
      m_ProgressEntry.Set(((int)(((double)progress) * 100 + 0.5)) / 100.0);
      // The status entry is null when the two-argument constructor was used.
      if(m_StatusMsgEntry != null)
        m_StatusMsgEntry.Set(statusMsg);
      SubjectManager.Update();
    }
    public void Dispose()
    {
      if (m_Filter != null)
      {
        m_Filter.ProgressInterface.Progress -= OnProgress;
        // Do not dispose filter here, it would be disposed by its owner!
        m_Filter = null;
      }
    }
  }
}
