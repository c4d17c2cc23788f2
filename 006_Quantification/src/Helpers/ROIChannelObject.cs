/*
 * Pairs a display name with an arbitrary tag object; ToString returns the name, so list controls
 * show it.
 */
using ResLibrary;

namespace Quantification.Helpers
{
	public class ROIChannelObject
	{
		private string m_Name;
		private object m_Tag;

		public ROIChannelObject( string Name, object Tag )
		{
			m_Name = Name;
			m_Tag = Tag;
		}

		public string Name
		{
			get
			{
				return m_Name;
			}
			set
			{
				m_Name = value;
			}
		}

		public object Tag
		{
			get
			{
				return m_Tag;
			}
			set
			{
				m_Tag = value;
			}
		}

		public override string ToString()
		{
			return Name;
		}
	}
}
