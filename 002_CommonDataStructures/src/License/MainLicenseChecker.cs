using System;
using System.Collections;
using SoftwarePatterns;

namespace CommonDataStructures.License
{
	/// <summary>
	/// Reads, once at start-up, the licence keys on the CodeMeter boxes: the product names that the
	/// entries of the firm code carry (for example "RemoteStiching"). The free version reads none.
	/// </summary>
	public class MainLicenseChecker
	{
		#region Fields
		private const uint m_FirmCode = 100059;
		/// <summary>
		/// Ctrl of the entry data that holds the product name.
		/// </summary>
		private const uint m_ProductNameCtrl = 1024;
		private static object s_Lock = new object();
		/// <summary>
		/// Null until Init and again after Exit.
		/// </summary>
		private static Hashtable s_LicenseKeys = null;
		#endregion

		#region Public
		/// <summary>
		/// Reads the keys; later calls keep what the first one read.
		/// </summary>
		public static void Init()
		{
			lock (s_Lock)
			{
				if (s_LicenseKeys != null)
					return;
				Hashtable keys = new Hashtable();
				if (!LicenseHelper.IsFreeVersion)
				{
					ReadLicenseKeys(keys);
				}
				s_LicenseKeys = keys;
			}
		}

		public static void Exit()
		{
			lock (s_Lock)
			{
				s_LicenseKeys = null;
			}
		}

		/// <summary>
		/// True when a box holds an entry of the firm code named Key; false before Init.
		/// </summary>
		public static bool HasLicenseKey(string Key)
		{
			lock (s_Lock)
			{
				return s_LicenseKeys != null && s_LicenseKeys.Contains(Key);
			}
		}
		#endregion

		#region Private
		private static void ReadLicenseKeys(Hashtable Keys)
		{
			DebugTracer dt = new DebugTracer();
			CodeMeter.Api cm = new CodeMeter.Api();
			CodeMeter.CmAccess AccessData = new CodeMeter.CmAccess();
			AccessData.Ctrl = CodeMeter.CmAccess.Option.SubSystem;
			CodeMeter.HCMSysEntry hSubSystem = cm.CmAccess(LicenseHelper.WantedAccessOption, AccessData);
			if (hSubSystem == null)
			{
				dt.WriteLine("MainLicenseChecker - CmAccess(): " + cm.CmGetLastErrorText());
				dt.Trace();
				return;
			}
			CodeMeter.CmBoxInfo[] boxes = cm.CmGetBoxes(hSubSystem, CodeMeter.CmGetBoxesOption.None);
			if (boxes.Length == 0)
			{
				dt.WriteLine("MainLicenseChecker - CmGetBoxes(): " + cm.CmGetLastErrorText());
				dt.Trace();
			}
			cm.CmRelease(hSubSystem);

			foreach (CodeMeter.CmBoxInfo box in boxes)
			{
				AccessData = new CodeMeter.CmAccess();
				AccessData.Ctrl = CodeMeter.CmAccess.Option.Convenient;
				AccessData.FirmCode = m_FirmCode;
				AccessData.BoxInfo = box;
				CodeMeter.HCMSysEntry hBox = cm.CmAccess(LicenseHelper.WantedAccessOption, AccessData);
				if (hBox == null)
					continue;
				CodeMeter.CmBoxEntry[] entries = cm.CmGetBoxContents(hBox, CodeMeter.CmGetBoxContentsOption.CmBoxMLMax, m_FirmCode, box);
				cm.CmRelease(hBox);

				foreach (CodeMeter.CmBoxEntry entry in entries)
				{
					AccessData = new CodeMeter.CmAccess();
					AccessData.Ctrl = CodeMeter.CmAccess.Option.Force;
					AccessData.FirmCode = m_FirmCode;
					AccessData.ProductCode = entry.ProductCode;
					AccessData.BoxInfo = box;
					CodeMeter.HCMSysEntry hEntry = cm.CmAccess(LicenseHelper.WantedAccessOption, AccessData);
					if (hEntry == null)
						continue;
					foreach (CodeMeter.CmEntryData data in cm.CmGetInfo(hEntry, CodeMeter.CmGetInfoOption.EntryData))
					{
						if (data.Ctrl == m_ProductNameCtrl)
						{
							// The name is UTF-16; its low bytes are every second byte.
							char[] name = new char[(int)data.DataLen];
							for (int i = 0; i < data.DataLen; i++)
							{
								name[i] = (char)data.Data[i * 2];
							}
							string key = new string(name).Trim('\0', ' ');
							if (key.Length > 0 && !Keys.Contains(key))
							{
								Keys.Add(key, entry.ProductCode);
							}
						}
					}
					cm.CmRelease(hEntry);
				}
			}
		}
		#endregion
	}
}
