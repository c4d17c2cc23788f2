using System;
using System.Collections;
using SoftwarePatterns;

namespace CommonDataStructures.License
{
	/// <summary>
	/// One licence of the program: the entry of a product code under the firm code on the
	/// CodeMeter boxes. The licence is valid while its entry is held open; the free version never
	/// touches CodeMeter, so there every licence is invalid.
	/// </summary>
	public class LMSLicense : IDisposable
	{
		#region Fields
		private const uint m_FirmCode = 100059;
		/// <summary>
		/// Licences asked for before LicenseLiveTimeChecker.Init, one per product code.
		/// </summary>
		private static Hashtable s_LicenseCache = new Hashtable();
		private uint m_ProductCode;
		private CodeMeter.Api m_cm = null;
		private CodeMeter.HCMSysEntry m_hEntry = null;
		private bool m_bValid = false;
		#endregion

		#region Constructor
		public LMSLicense(uint ProductCode)
		{
			m_ProductCode = ProductCode;
			Check();
		}
		#endregion

		#region Static access
		/// <summary>
		/// The one licence object of a product code: the LicenseLiveTimeChecker's once it is
		/// initialised, else one of its own cache.
		/// </summary>
		public static LMSLicense GetCachedLicense(uint ProductCode)
		{
			LicenseLiveTimeChecker checker = LicenseLiveTimeChecker.Instance();
			if (checker != null)
			{
				return checker.GetLicense(ProductCode);
			}
			lock (s_LicenseCache)
			{
				if (!s_LicenseCache.Contains(ProductCode))
				{
					s_LicenseCache.Add(ProductCode, new LMSLicense(ProductCode));
				}
				return (LMSLicense)s_LicenseCache[ProductCode];
			}
		}

		public static LMSLicense GetCachedLicense(ProductCodes ProductCode)
		{
			return GetCachedLicense((uint)ProductCode);
		}

		public static bool IsValid(ProductCodes ProductCode)
		{
			return GetCachedLicense(ProductCode).IsValid();
		}

		/// <summary>
		/// True when a CodeMeter box (dongle) is attached; a licence without one is a software
		/// licence.
		/// </summary>
		public static bool IsHardwareDongle
		{
			get
			{
				if (LicenseHelper.IsFreeVersion)
					return false;
				CodeMeter.Api cm = new CodeMeter.Api();
				CodeMeter.CmAccess AccessData = new CodeMeter.CmAccess();
				AccessData.Ctrl = CodeMeter.CmAccess.Option.SubSystem;
				CodeMeter.HCMSysEntry hSubSystem = cm.CmAccess(LicenseHelper.WantedAccessOption, AccessData);
				if (hSubSystem == null)
					return false;
				CodeMeter.CmBoxInfo[] boxes = cm.CmGetBoxes(hSubSystem, CodeMeter.CmGetBoxesOption.None);
				cm.CmRelease(hSubSystem);
				return boxes.Length > 0;
			}
		}
		#endregion

		#region Properties
		public uint ProductCode
		{
			get { return m_ProductCode; }
		}
		#endregion

		#region Public
		public bool IsValid()
		{
			lock (this)
			{
				return m_bValid;
			}
		}

		/// <summary>
		/// Releases the entry and reads the licence anew from the boxes.
		/// </summary>
		public void Reset()
		{
			lock (this)
			{
				Release();
			}
			Check();
		}

		/// <summary>
		/// Called over and over by the LicenseLiveTimeChecker: a held entry is read to see that its
		/// box still answers, a missing one is looked for again. A change is posted as
		/// PostMessage_LicenseChanged.
		/// </summary>
		public void PerodicCheck()
		{
			bool bWasValid;
			lock (this)
			{
				bWasValid = m_bValid;
				if (m_hEntry != null)
				{
					m_cm.CmGetInfo(m_hEntry, CodeMeter.CmGetInfoOption.EntryData);
					if (m_cm.CmGetLastErrorCode() != CodeMeter.CmError.NoError)
					{
						DebugTracer dt = new DebugTracer();
						dt.WriteLine(ResLibrary.ResObj.Instance.GetString("ID_LMSLicense_StickNotWorking") + " (" + m_ProductCode.ToString() + "): " + m_cm.CmGetLastErrorText());
						dt.Trace();
						Release();
					}
				}
			}
			Check();
			if (bWasValid != IsValid())
			{
				PostMessage_LicenseChanged Post = new PostMessage_LicenseChanged();
				Post.Fire();
			}
		}

		/// <summary>
		/// Encrypts DataBuffer in place with the licence's key; CRC receives the checksum that
		/// Decrypt needs. False when the licence is not held.
		/// </summary>
		public bool Encrypt(uint EncryptionCode, byte[] DataBuffer, ref uint CRC)
		{
			lock (this)
			{
				CodeMeter.CmCrypt CryptData = new CodeMeter.CmCrypt();
				CryptData.EncryptionCode = EncryptionCode;
				if (!Crypt(CodeMeter.CmCryptOption.Encrypt, CryptData, DataBuffer))
					return false;
				CRC = CryptData.Crc;
				return true;
			}
		}

		/// <summary>
		/// Decrypts DataBuffer in place with the licence's key. False when the licence is not held
		/// or the runtime rejects the data.
		/// </summary>
		public bool Decrypt(uint EncryptionCode, byte[] DataBuffer, uint CRC)
		{
			lock (this)
			{
				CodeMeter.CmCrypt CryptData = new CodeMeter.CmCrypt();
				CryptData.EncryptionCode = EncryptionCode;
				CryptData.Crc = CRC;
				return Crypt(CodeMeter.CmCryptOption.Decrypt, CryptData, DataBuffer);
			}
		}

		public void Dispose()
		{
			lock (this)
			{
				Release();
				m_bValid = false;
			}
		}
		#endregion

		#region Private
		/// <summary>
		/// Opens the product code's entry under the firm code, unless it is held already; the
		/// licence is valid exactly while an entry is held.
		/// </summary>
		private void Check()
		{
			lock (this)
			{
				if (LicenseHelper.IsFreeVersion)
				{
					m_bValid = false;
					return;
				}
				if (m_cm == null)
				{
					m_cm = new CodeMeter.Api();
				}
				if (m_hEntry == null)
				{
					CodeMeter.CmAccess AccessData = new CodeMeter.CmAccess();
					AccessData.Ctrl = CodeMeter.CmAccess.Option.Convenient;
					AccessData.FirmCode = m_FirmCode;
					AccessData.ProductCode = m_ProductCode;
					m_hEntry = m_cm.CmAccess(LicenseHelper.WantedAccessOption, AccessData);
				}
				m_bValid = (m_hEntry != null);
			}
		}

		private bool Crypt(CodeMeter.CmCryptOption Option, CodeMeter.CmCrypt CryptData, byte[] DataBuffer)
		{
			if (m_hEntry == null)
				return false;
			if (m_cm.CmCrypt(m_hEntry, Option, CryptData, DataBuffer) == 0)
			{
				DebugTracer dt = new DebugTracer();
				dt.WriteLine("CmCrypt (" + m_ProductCode.ToString() + "): " + m_cm.CmGetLastErrorText());
				dt.Trace();
				return false;
			}
			return true;
		}

		private void Release()
		{
			if (m_hEntry != null)
			{
				m_cm.CmRelease(m_hEntry);
				m_hEntry = null;
			}
			m_bValid = false;
		}
		#endregion
	}
}
