// Stand-in for the CodeMeter licence runtime API (the dongle vendor's .NET API, which cannot be
// had here). It is a licence service stand-in, so it always refuses: it knows no CmContainer (box)
// and therefore no licence entry. Access to the runtime itself (the sub system) is granted, every
// access to a box or an entry fails with the error code and text the callers handle.
using System;

namespace CodeMeter
{
	#region Options and error codes

	/// <summary>
	/// Where the runtime looks for licences.
	/// </summary>
	public enum CmAccessOption : uint
	{
		Local = 0x0000,
		Lan = 0x0001,
		LocalLan = 0x0002
	}

	public enum CmGetBoxesOption : uint
	{
		None = 0x0000
	}

	public enum CmGetBoxContentsOption : uint
	{
		/// <summary>
		/// All entries of the box, as many as the box can hold.
		/// </summary>
		CmBoxMLMax = 0x0000
	}

	public enum CmGetInfoOption : uint
	{
		BoxTime = 0x0001,
		EntryData = 0x0002
	}

	/// <summary>
	/// Mask of the events CmCheckEvents waits for.
	/// </summary>
	[Flags]
	public enum CmCheckEventsOption : uint
	{
		None = 0x0000,
		BoxAdded = 0x0001,
		BoxRemoved = 0x0002,
		EntryChanged = 0x0004,
		TimeChanged = 0x0010,
		Shutdown = 0x0020,
		Disabled = 0x0040,
		Enabled = 0x0080
	}

	public enum CmCryptOption : uint
	{
		Encrypt = 0x0000,
		Decrypt = 0x0001
	}

	/// <summary>
	/// Last error of an Api instance; 201 is "no box found", which the callers accept as an empty
	/// box list.
	/// </summary>
	public enum CmError : uint
	{
		NoError = 0,
		InvalidHandle = 2,
		InvalidParameter = 3,
		NoEvent = 10,
		EntryNotFound = 200,
		BoxNotFound = 201
	}

	#endregion

	#region Data classes

	/// <summary>
	/// Handle of an open access to the runtime (sub system) or to a licence entry.
	/// </summary>
	public class HCMSysEntry
	{
		internal CmAccess.Option m_Kind;
		internal bool m_Released = false;

		internal HCMSysEntry(CmAccess.Option Kind)
		{
			m_Kind = Kind;
		}
	}

	public class CmBoxInfo
	{
		public uint SerialNumber;
		public ushort MaskBoxType;
	}

	public class CmTime
	{
		public int Year;
		public int Month;
		public int Day;
		public int Hours;
		public int Minutes;
		public int Seconds;
	}

	public class CmBoxTime
	{
		public CmTime SystemTime = new CmTime();
		public CmTime BoxTime = new CmTime();
		public CmTime CertifiedTime = new CmTime();
	}

	public class CmBoxEntry
	{
		public uint FirmCode;
		public uint ProductCode;
		public CmTime ExpirationTime = new CmTime();
	}

	public class CmEntryData
	{
		public uint Ctrl;
		public uint DataLen;
		public byte[] Data = new byte[0];
	}

	/// <summary>
	/// What to access: the runtime (SubSystem) or an entry of a firm and product code, optionally
	/// on one given box.
	/// </summary>
	public class CmAccess
	{
		public enum Option : uint
		{
			Convenient = 0x0000,
			SubSystem = 0x0004,
			Force = 0x0010
		}

		public Option Ctrl = Option.Convenient;
		public uint FirmCode;
		public uint ProductCode;
		public CmBoxInfo BoxInfo = new CmBoxInfo();
	}

	/// <summary>
	/// Parameters of CmCrypt; Crc is written by an encryption and checked by a decryption.
	/// </summary>
	public class CmCrypt
	{
		public uint EncryptionCode;
		public uint Crc;
	}

	#endregion

	/// <summary>
	/// The runtime's entry point. The stand-in holds no CmContainer, so every search for a box or
	/// an entry finds nothing.
	/// </summary>
	public class Api
	{
		#region Fields
		/// <summary>
		/// The CmContainers attached to this machine: none.
		/// </summary>
		private static readonly CmBoxInfo[] s_Boxes = new CmBoxInfo[0];
		private CmError m_LastError = CmError.NoError;
		#endregion

		public Api()
		{
		}

		#region Access

		/// <summary>
		/// Opens the sub system, or an entry of AccessData.FirmCode/ProductCode on the boxes;
		/// returns null and sets the last error when nothing can be opened.
		/// </summary>
		public HCMSysEntry CmAccess(CmAccessOption AccessOption, CmAccess AccessData)
		{
			if (AccessData == null)
			{
				return Fail<HCMSysEntry>(CmError.InvalidParameter, null);
			}
			if (AccessData.Ctrl == CodeMeter.CmAccess.Option.SubSystem)
			{
				m_LastError = CmError.NoError;
				return new HCMSysEntry(AccessData.Ctrl);
			}
			foreach (CmBoxInfo box in s_Boxes)
			{
				if (AccessData.BoxInfo == null || AccessData.BoxInfo.SerialNumber == 0
					|| AccessData.BoxInfo.SerialNumber == box.SerialNumber)
				{
					foreach (CmBoxEntry entry in GetEntries(box))
					{
						if (entry.FirmCode == AccessData.FirmCode
							&& (AccessData.ProductCode == 0 || entry.ProductCode == AccessData.ProductCode))
						{
							m_LastError = CmError.NoError;
							return new HCMSysEntry(AccessData.Ctrl);
						}
					}
				}
			}
			return Fail<HCMSysEntry>(s_Boxes.Length == 0 ? CmError.BoxNotFound : CmError.EntryNotFound, null);
		}

		public bool CmRelease(HCMSysEntry Handle)
		{
			if (!IsOpen(Handle))
			{
				return Fail(CmError.InvalidHandle, false);
			}
			Handle.m_Released = true;
			m_LastError = CmError.NoError;
			return true;
		}

		#endregion

		#region Boxes and entries

		public CmBoxInfo[] CmGetBoxes(HCMSysEntry Handle, CmGetBoxesOption Option)
		{
			if (!IsOpen(Handle))
			{
				return Fail(CmError.InvalidHandle, new CmBoxInfo[0]);
			}
			CmBoxInfo[] boxes = (CmBoxInfo[])s_Boxes.Clone();
			m_LastError = boxes.Length == 0 ? CmError.BoxNotFound : CmError.NoError;
			return boxes;
		}

		public CmBoxEntry[] CmGetBoxContents(HCMSysEntry Handle, CmGetBoxContentsOption Option, uint FirmCode, CmBoxInfo BoxInfo)
		{
			if (!IsOpen(Handle))
			{
				return Fail(CmError.InvalidHandle, new CmBoxEntry[0]);
			}
			CmBoxInfo box = FindBox(BoxInfo);
			if (box == null)
			{
				return Fail(CmError.BoxNotFound, new CmBoxEntry[0]);
			}
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			foreach (CmBoxEntry entry in GetEntries(box))
			{
				if (FirmCode == 0 || entry.FirmCode == FirmCode)
				{
					list.Add(entry);
				}
			}
			m_LastError = list.Count == 0 ? CmError.EntryNotFound : CmError.NoError;
			return (CmBoxEntry[])list.ToArray(typeof(CmBoxEntry));
		}

		/// <summary>
		/// The array's element type follows the option (CmBoxTime or CmEntryData), so callers may
		/// cast it to that array type.
		/// </summary>
		public object[] CmGetInfo(HCMSysEntry Handle, CmGetInfoOption Option)
		{
			object[] empty;
			if (Option == CmGetInfoOption.BoxTime)
			{
				empty = new CmBoxTime[0];
			}
			else
			{
				empty = new CmEntryData[0];
			}
			if (!IsOpen(Handle))
			{
				return Fail(CmError.InvalidHandle, empty);
			}
			// Times and entry data live on a box; with no box attached there is nothing to read.
			return Fail(s_Boxes.Length == 0 ? CmError.BoxNotFound : CmError.EntryNotFound, empty);
		}

		#endregion

		#region Events and encryption

		/// <summary>
		/// Returns the events of the mask that occurred, 0 on error. Without any box no box or
		/// entry event can occur, so it returns 0 at once with NoEvent.
		/// </summary>
		public CmCheckEventsOption CmCheckEvents(CmCheckEventsOption EventMask)
		{
			return Fail(CmError.NoEvent, CmCheckEventsOption.None);
		}

		/// <summary>
		/// Encrypts or decrypts Data in place with the licence entry opened by Handle; returns the
		/// number of bytes processed, 0 on error.
		/// </summary>
		public int CmCrypt(HCMSysEntry Handle, CmCryptOption Option, CmCrypt CryptData, byte[] Data)
		{
			if (!IsOpen(Handle) || CryptData == null || Data == null)
			{
				return Fail(CryptData == null || Data == null ? CmError.InvalidParameter : CmError.InvalidHandle, 0);
			}
			// The key is held by the licence entry on the box; the sub system holds none, and no box
			// of this stand-in holds an entry.
			return Fail(CmError.EntryNotFound, 0);
		}

		#endregion

		#region Errors

		public CmError CmGetLastErrorCode()
		{
			return m_LastError;
		}

		public string CmGetLastErrorText()
		{
			switch (m_LastError)
			{
				case CmError.NoError:
					return "No error.";
				case CmError.InvalidHandle:
					return "The handle is invalid or has been released.";
				case CmError.InvalidParameter:
					return "Invalid parameter.";
				case CmError.NoEvent:
					return "No CodeMeter event occurred.";
				case CmError.EntryNotFound:
					return "No licence entry found for this firm and product code.";
				case CmError.BoxNotFound:
					return "No CmContainer (CmStick) found.";
				default:
					return "CodeMeter error " + ((uint)m_LastError).ToString() + ".";
			}
		}

		#endregion

		#region Helpers

		private static bool IsOpen(HCMSysEntry Handle)
		{
			return Handle != null && !Handle.m_Released;
		}

		private static CmBoxInfo FindBox(CmBoxInfo BoxInfo)
		{
			if (BoxInfo == null)
			{
				return null;
			}
			foreach (CmBoxInfo box in s_Boxes)
			{
				if (box.SerialNumber == BoxInfo.SerialNumber)
				{
					return box;
				}
			}
			return null;
		}

		/// <summary>
		/// The licence entries of a box; no box of this stand-in holds any.
		/// </summary>
		private static CmBoxEntry[] GetEntries(CmBoxInfo Box)
		{
			return new CmBoxEntry[0];
		}

		private T Fail<T>(CmError Error, T Result)
		{
			m_LastError = Error;
			return Result;
		}

		#endregion
	}
}
