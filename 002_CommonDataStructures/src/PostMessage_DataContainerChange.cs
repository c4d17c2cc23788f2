using System.Collections;
using SoftwarePatterns;

namespace CommonDataStructures
{
	public class PostMessage_DataContainerChange : SoftwarePatterns.IPostMessage
	{
		/// <summary>
		/// Keys identify the changed elements of the data container. The table is shared, not
		/// copied.
		/// </summary>
		private Hashtable	m_Table;

		/// <summary>
		/// we pass the table which allows to know which element(s_ of the data container
		/// have been changed
		/// </summary>
		public Hashtable		IDTable
		{
			get{ return(m_Table); }
		}

		/// <summary>
		/// Constructor must be called with the table of the change coming from the data container
		/// </summary>
		/// <param name="Table">Data container change table</param>
		public PostMessage_DataContainerChange( Hashtable Table )
		{
			m_Table = Table;
		}

		static public SoftwarePatterns.PostMessageEvent GetHandler()
		{
			// Listeners subscribe by this type.
			return( MessageDecoupler.GetHandler( typeof(CommonDataStructures.PostMessage_DataContainerChange) ) );
		}

		//handling:
		//---------
		public void Fire()
		{	
			// Uses SendMessage, unlike the licence notice, which posts.
			MessageDecoupler.SendMessage( this );
		}
	}
}
