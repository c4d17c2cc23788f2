using System;
using System.Collections;
using System.IO;

namespace CommonDataStructures.License
{
	/// <summary>
	/// The passwords of protected experiments (.lif files), one per file. A file that lies outside
	/// the permitted secured paths opens only while its password is held here.
	/// </summary>
	public class LifPasswordStore
	{
		#region Fields
		private static LifPasswordStore s_Instance = null;
		private static object s_Lock = new object();
		/// <summary>
		/// Password per file, keyed by the full path in lower case (paths are compared so).
		/// </summary>
		private Hashtable m_Passwords = new Hashtable();
		#endregion

		#region Constructor
		private LifPasswordStore()
		{
		}
		#endregion

		#region Static access
		public static LifPasswordStore Instance
		{
			get
			{
				lock (s_Lock)
				{
					if (s_Instance == null)
						s_Instance = new LifPasswordStore();
					return s_Instance;
				}
			}
		}
		#endregion

		#region Public
		/// <summary>
		/// True when a password of the file is held.
		/// </summary>
		public bool CheckPassword(string FileName)
		{
			lock (m_Passwords)
			{
				return m_Passwords.Contains(GetKey(FileName));
			}
		}

		/// <summary>
		/// The password held for the file, or null.
		/// </summary>
		public string GetPassword(string FileName)
		{
			lock (m_Passwords)
			{
				return (string)m_Passwords[GetKey(FileName)];
			}
		}

		/// <summary>
		/// Forgets the password of the file, for example after it proved wrong.
		/// </summary>
		public void Remove(string FileName)
		{
			lock (m_Passwords)
			{
				m_Passwords.Remove(GetKey(FileName));
			}
		}
		#endregion

		#region Private
		private static string GetKey(string FileName)
		{
			return Path.GetFullPath(FileName).ToLower();
		}
		#endregion
	}
}
