/*
 * LicenseLiveTimeChecker is a process-wide singleton that keeps one LMSLicense per product code
 * and reports the CodeMeter sticks on the machine. Init builds the instance: the constructor
 * starts BuildLicenses on a background thread, then Create waits up to 200 ms and builds a verbose
 * stick report under lock(this). BuildLicenses waits for a base license, registers a fixed set of
 * products, and keeps calling PerodicCheck on every registered license until Dispose signals
 * shutdown. CreateProductCodeTable walks each stick's entries for the firm code, builds a text
 * report, and records sticks with licenses expiring within 28 days. In the free version no thread
 * is started and the stick queries return early.
 */
using System;
using SoftwarePatterns;

namespace CommonDataStructures.License
{
	/// <summary>
	/// Summary description for LicenseLiveTimeChecker.
	/// </summary>
	public class LicenseLiveTimeChecker:IDisposable
	{
		#region Fields
		private uint m_firmCode = 100059;
		private System.Collections.Hashtable m_ProductCodeTable = new System.Collections.Hashtable();
		/// <summary>
		/// ThreadProc sets this after it handles its first event; Create waits on it for at most
		/// 200 ms.
		/// </summary>
		private System.Threading.ManualResetEvent m_ThreadFirstLoop = new System.Threading.ManualResetEvent(false);
		private System.Collections.Hashtable m_ProductToLicenseTable = new System.Collections.Hashtable();
		/// <summary>
		/// Dispose signals this event; the BuildLicenses loop polls it between checks and returns
		/// once it is set.
		/// </summary>
		private System.Threading.ManualResetEvent m_EventShutDown = new System.Threading.ManualResetEvent(false);
		private event System.EventHandler m_LicenseChanged;
		private CodeMeter.CmBoxInfo[] m_currentBoxInfo;
		private CodeMeter.Api m_cm;
		/// <summary>
		/// Only Init assigns a new instance and Exit resets it to null, so Instance() returns null
		/// outside that window.
		/// </summary>
		private static LicenseLiveTimeChecker m_Instance = null;
		private System.Threading.Thread m_ThreadBuildBaseLicenses;
		private bool m_bInitalized = false;
		private bool m_bShutDown = false;

		#endregion

		#region Events

		public event System.EventHandler LicenseChanged
		{
			add
			{
				lock(this)
				{
					m_LicenseChanged +=value;
				}
			}
			remove
			{
				lock(this)
				{
					m_LicenseChanged -=value;
				}
			}		
		}
		#endregion
		#region structs
		public struct StickExpirationInfo
		{
			public uint SerialNumber;
			/// <summary>
			/// This is the time left until the earliest expiry on that stick among licenses within
			/// 28 days of expiring; it is negative if the expiry has already passed.
			/// </summary>
			public TimeSpan NextDate;
		}
		/// <summary>
		/// Each CreateProductCodeTable run adds one StickExpirationInfo for each stick that has
		/// such a license.
		/// </summary>
		private System.Collections.ArrayList m_ExpiredSticks = new System.Collections.ArrayList();
		#endregion


		#region Constructor


		/// <summary>
		/// The thread starts before Create runs, so license building and the first stick report
		/// overlap; Create goes on after 200 ms whether or not m_ThreadFirstLoop was set.
		/// </summary>
		private LicenseLiveTimeChecker()
		{
			if(LicenseHelper.IsFreeVersion)
				return;
			m_cm = new CodeMeter.Api();
			m_ThreadBuildBaseLicenses = new System.Threading.Thread(new System.Threading.ThreadStart(BuildLicenses));
			m_ThreadBuildBaseLicenses.Start();
		}

		private void Create()
		{
			if(LicenseHelper.IsFreeVersion)
				return;
			m_ThreadFirstLoop.WaitOne(200,false);
			lock(this)
			{
				CreateProductCodeTable(true);
				m_bInitalized = true;
			}
		}

		public StickExpirationInfo[] ExpiredStickInfo
		{
			get
			{
				return (StickExpirationInfo[])m_ExpiredSticks.ToArray(typeof(StickExpirationInfo));
			}
		}

		#endregion		


		#region Public

		public static LicenseLiveTimeChecker Instance()
		{
			return m_Instance;
		}

		public static void Init()
		{
			if(m_Instance==null)
			{
				m_Instance = new LicenseLiveTimeChecker();
				m_Instance.Create();
			}
		}

		public static void Exit()
		{
			if(m_Instance!=null)
			{
				// Dispose stops the background thread and disposes every license before the
				// reference is dropped.
				m_Instance.Dispose();
			}
			m_Instance = null;
		}

		public LMSLicense GetLicense(uint ProductCode)
		{
			LMSLicense retLicense;
			// A license is created on first request under the table lock, so callers asking for
			// the same code get the same LMSLicense object. While BuildLicenses holds this lock
			// during its startup retries, callers here block, for up to about 22 s.
			lock(m_ProductToLicenseTable)
			{
				if(!m_ProductToLicenseTable.Contains(ProductCode))
				{
					m_ProductToLicenseTable.Add(ProductCode,new LMSLicense(ProductCode));
				}
				retLicense = (LMSLicense) m_ProductToLicenseTable[ProductCode];
			}
			return retLicense;
		}

		/// <summary>
		/// Returns the license object for the given product code
		/// If the license object did not exist before, it is created
		/// </summary>
		/// <param name="ProductCode">Product code </param>
		/// <returns></returns>
		public LMSLicense GetLicense(ProductCodes ProductCode)
		{
			return GetLicense((uint)ProductCode);
		}

		private void AddLicenses(ProductCodes ProductCode)
		{
			if(!m_bShutDown)
			{
				LMSLicense retLicense;
				lock(m_ProductToLicenseTable)
				{
					if(!m_ProductToLicenseTable.Contains((uint)ProductCode))
					{
						retLicense = new LMSLicense((uint)ProductCode);
						m_ProductToLicenseTable.Add((uint)ProductCode,retLicense);
					}
				}
			}
		}
		private void BuildLicenses()
		{
			try
			{
				int nTimeOuts = 0;
				// GetLicense takes this lock again on the same thread, which Monitor allows, and
				// the lock keeps other threads out of the table for the whole retry phase.
				lock(m_ProductToLicenseTable)
				{
					//Build the Checkers
					//It is only needed to build up some licenses just to bring the System to a valid state

					nTimeOuts = 0;
					LMSLicense License = GetLicense(ProductCodes.LASAFBaseLicense);
					LMSLicense License2 = GetLicense(ProductCodes.LASAFAF6000E);
					// The loop retries while neither license is valid. nTimeOuts is checked before
					// each sleep, so there are at most 11 sleeps of 2 s, about 22 s, before it
					// gives up at nTimeOuts 11.
					while (!License.IsValid() && !License2.IsValid())
					{
						if (nTimeOuts>10)
							break;
						System.Threading.Thread.Sleep(2000);
						License.Reset();
						License2.Reset();
						nTimeOuts ++;
					}

				}
				AddLicenses(ProductCodes.LASAFAcquisition);
				AddLicenses(ProductCodes.LASAFLiveDataMode);
				AddLicenses(ProductCodes.LASAF3D);
				AddLicenses(ProductCodes.LASAFColocalization);
				AddLicenses(ProductCodes.LASAFDyeFinder);
				AddLicenses(ProductCodes.LASAFDeconvolution);
				AddLicenses(ProductCodes.LASAFFRET);
				AddLicenses(ProductCodes.LASAFFRAP);
				AddLicenses(ProductCodes.LASAFMotionSpy);
				AddLicenses(ProductCodes.LASAFElectrophysiology);
				AddLicenses(ProductCodes.LASAFEFIC);
				AddLicenses(ProductCodes.LASAFCameraConfocalSwitch);
				AddLicenses(ProductCodes.LASAFWellPlateScreening);
				AddLicenses(ProductCodes.LASAFAF6000EUpgrade);

				// A pass visits every ProductCodes value but checks only the registered ones, and
				// it waits 100 ms per value, so a pass takes about 100 ms times the number of enum
				// values.
				while(true)
				{
					System.Type t = typeof(ProductCodes);
					foreach (uint eventType in System.Enum.GetValues(t))
					{
						lock(m_ProductToLicenseTable)
						{
							if(m_ProductToLicenseTable.Contains(eventType))
							{
								LMSLicense License = (LMSLicense)m_ProductToLicenseTable[eventType];
								License.PerodicCheck();
							}
						}
						// The wait doubles as the shutdown check, so Dispose is seen within about
						// 100 ms.
						if(m_EventShutDown.WaitOne(100, false) == true)
						{
							return;
						}
					}
				}
			}
			catch(Exception e)
			{
				// An abort from Dispose ends the thread quietly; any other error is traced and
				// also ends the thread.
				if(e is System.Threading.ThreadAbortException)
					return;
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(e);				
				Tracer.Trace();	 
			}
		}	
		private void ThreadProc()
		{
			try
			{
				uint Ctrl;
                while (true)
                {
                    Ctrl = 247;

					// The shutdown flag is read before and after CmCheckEvents, so a flag set
					// during the blocking call is seen as soon as it returns.
					if(m_bShutDown)
						return;
					uint nCheckEventResult = (uint)m_cm.CmCheckEvents((CodeMeter.CmCheckEventsOption)Ctrl);
					if(m_bShutDown)
						return;
					// A nonzero result raises LicenseChanged and posts a
					// PostMessage_LicenseChanged; a zero result traces the last CodeMeter error
					// and ends the loop.
					if (nCheckEventResult != 0)  // A relevant event took place
					{
						// The empty lock waits until no other thread holds lock(this), such as
						// Create or a handler being added or removed.
						lock(this)
						{
						}
						if (null != m_LicenseChanged)
						{
							m_LicenseChanged(this, new EventArgs());
						}
						CommonDataStructures.License.PostMessage_LicenseChanged Post = new CommonDataStructures.License.PostMessage_LicenseChanged();
						Post.Fire();
					}
					else
					{
						DebugTracer Tracer = new DebugTracer();
						Tracer.Write("Error on CmCheckEvents! Last Error: "+ m_cm.CmGetLastErrorText());				
						Tracer.Trace();	 
						break;
					}
					m_ThreadFirstLoop.Set();
				}
			}
			catch(Exception e)
			{
				if(e is System.Threading.ThreadAbortException)
					return;
				DebugTracer Tracer = new DebugTracer();
				Tracer.Write(e);				
				Tracer.Trace();	 
			}
		}
		public string CreateLicenseString()
		{
			if(LicenseHelper.IsFreeVersion)
				return "";
			// This resource text is returned if building the report throws, for example when
			// CmGetBoxes fails in CreateBoxListing.
			string m_strResult = ResLibrary.ResObj.Instance.GetString("ID_LicenseLiveTimeChecker_ErrorMsg");

			try
			{	
				// The non-verbose report has no clock lines and no product code suffixes, hides
				// two product codes, and is not traced at the end.
				m_strResult = CreateProductCodeTable(false);
			}
			catch (Exception ex)
			{
				DebugTracer dt = new DebugTracer();
				dt.Write(ex);				
				dt.Trace();	 
			}
			return m_strResult;
		}


		private void CreateBoxListing()
		{
			if(LicenseHelper.IsFreeVersion)
				return;
			DebugTracer dtr = new DebugTracer();
			CodeMeter.HCMSysEntry pHandle = null;

			CodeMeter.CmAccess AccessData = new CodeMeter.CmAccess();
			AccessData.Ctrl = CodeMeter.CmAccess.Option.SubSystem;

			// On a null handle the earlier m_currentBoxInfo stays in place, and it is null before
			// any listing has been stored.
			pHandle = m_cm.CmAccess(LicenseHelper.WantedAccessOption, AccessData);
			if (pHandle==null)
			{
				dtr.WriteLine("CreateBoxListing - CmAccess():"+m_cm.CmGetLastErrorText());
				dtr.Trace();
				return;
			}

			m_currentBoxInfo = m_cm.CmGetBoxes(pHandle, CodeMeter.CmGetBoxesOption.None);
			// An empty result with last error 201 is let through to the "No CodeMeter Stick found"
			// trace below; any other code releases the handle and throws.
			if (m_currentBoxInfo.Length == 0)
			{
				if (201 != (int)m_cm.CmGetLastErrorCode())
				{
					string strErrorMessage="CmGetBoxes(): "+m_cm.CmGetLastErrorText();
					m_cm.CmRelease(pHandle);
					throw new Exception(strErrorMessage);
				}
			}

			// Release the open handle to the CodeMeter subsystem
			if (!m_cm.CmRelease(pHandle))
			{
				dtr.WriteLine("CreateBoxListing - CmAccess():"+m_cm.CmGetLastErrorText());
				dtr.Trace();
			}
			if (m_currentBoxInfo.Length == 0)
			{
				dtr.WriteLine("CreateBoxListing - No CodeMeter Stick found");
				dtr.Trace();
			}
		}

		private string CreateProductCodeTable(bool bVerbose)
		{
			if(LicenseHelper.IsFreeVersion)
				return "";
			CreateBoxListing();

			CodeMeter.CmBoxEntry[] cmBoxEntry = null;
			CodeMeter.HCMSysEntry hCMSysEntry;

			DebugTracer dt = new DebugTracer();
			object[] cmEntryData = null;

			if(bVerbose)
				dt.WriteLine("Analyse CM Sticks");
			// This is null when no box listing has been stored yet, for example when the subsystem
			// access failed on the first run.
			if(m_currentBoxInfo == null)
			{
				dt.WriteLine("No Box Info...");
				dt.Trace();
				return "";
			}
			for (int i=0; i<m_currentBoxInfo.Length; i++)
			{
				if (i>0)
					dt.WriteLine("");
				// Access with product code 0 and the firm code gives the handle used to read the
				// box contents and box time, and that handle is released right after.
				CodeMeter.CmAccess AccessData = new CodeMeter.CmAccess();
				AccessData.Ctrl =	CodeMeter.CmAccess.Option.Convenient;
				AccessData.FirmCode = m_firmCode;
				AccessData.ProductCode = 0;
				AccessData.BoxInfo = m_currentBoxInfo[i];
				hCMSysEntry = m_cm.CmAccess(LicenseHelper.WantedAccessOption, AccessData);

				cmBoxEntry = m_cm.CmGetBoxContents(hCMSysEntry, CodeMeter.CmGetBoxContentsOption.CmBoxMLMax, m_firmCode, m_currentBoxInfo[i]);
				
				dt.WriteLine("CM_Stick SerialNumber: "+AccessData.BoxInfo.SerialNumber);

				// read time entries from CmStick					
				CodeMeter.CmBoxTime[] cmBoxTime = (CodeMeter.CmBoxTime[])(Array)m_cm.CmGetInfo(hCMSysEntry, CodeMeter.CmGetInfoOption.BoxTime);
				m_cm.CmRelease(hCMSysEntry);
				if (cmBoxTime.Length == 0)
				{
					dt.WriteLine("Error: "+m_cm.CmGetLastErrorText());
				}
				else
				{
					if(bVerbose)
					{					
                        // display time
					    try
					    {
						    dt.WriteLine("    The current time clocks are:");
						    // DateTime throws ArgumentException for out-of-range fields such as
						    // month 0. The continue then skips the whole stick, so its licenses
						    // are not listed and no expiry is recorded for it.
						    DateTime systemTime	= new DateTime(cmBoxTime[0].SystemTime.Year,
							    cmBoxTime[0].SystemTime.Month,
							    cmBoxTime[0].SystemTime.Day,
							    cmBoxTime[0].SystemTime.Hours,
							    cmBoxTime[0].SystemTime.Minutes,
							    cmBoxTime[0].SystemTime.Seconds );

						    dt.WriteLine("      System time:    {0} {1}", systemTime.ToShortDateString(), systemTime.ToLongTimeString() );

						    DateTime boxTime = new DateTime(cmBoxTime[0].BoxTime.Year,
							    cmBoxTime[0].BoxTime.Month,
							    cmBoxTime[0].BoxTime.Day,
							    cmBoxTime[0].BoxTime.Hours,
							    cmBoxTime[0].BoxTime.Minutes,
							    cmBoxTime[0].BoxTime.Seconds );

						    dt.WriteLine("      CM-Stick time:  {0} {1}", boxTime.ToShortDateString(), boxTime.ToLongTimeString() );

						    DateTime certifiedTime = new DateTime(cmBoxTime[0].CertifiedTime.Year,
							    cmBoxTime[0].CertifiedTime.Month,
							    cmBoxTime[0].CertifiedTime.Day,
							    cmBoxTime[0].CertifiedTime.Hours,
							    cmBoxTime[0].CertifiedTime.Minutes,
							    cmBoxTime[0].CertifiedTime.Seconds );

						    dt.WriteLine("      Certified time: {0} {1}", certifiedTime.ToShortDateString(), certifiedTime.ToLongTimeString() );
					    }
					    catch (ArgumentException)
					    {
						    dt.WriteLine("Time is not correct");
						    continue;
					    }
					}


					StickExpirationInfo CurrentExpirationInfo = new StickExpirationInfo();
					CurrentExpirationInfo.SerialNumber = 0;
					// SerialNumber 0 means no expiring license has been found yet. The 5-day
					// NextDate is overwritten by the first hit, so it never limits the result.
					CurrentExpirationInfo.NextDate = new TimeSpan(5,0,0,0);

					for (int j=0; j<cmBoxEntry.Length; j++)
					{

						if (cmBoxEntry[j].FirmCode ==  m_firmCode)
						{
							// Outside verbose mode, entries with product codes 10090 and 10100 are
							// left out of the report.
							if(bVerbose || (((cmBoxEntry[j].ProductCode != 10090) )&& ((cmBoxEntry[j].ProductCode != 10100) )))
							{
								dt.Write(" License: ");

								// now get product entry meta info
								AccessData = new CodeMeter.CmAccess();
								AccessData.Ctrl = CodeMeter.CmAccess.Option.Force;
								AccessData.FirmCode = m_firmCode;
								AccessData.ProductCode = cmBoxEntry[j].ProductCode;
								AccessData.BoxInfo = m_currentBoxInfo[i];
								CodeMeter.HCMSysEntry hCMSysEntryProduct = m_cm.CmAccess(LicenseHelper.WantedAccessOption, AccessData);
								if (hCMSysEntryProduct == null)
								{
									dt.WriteLine("Error: "+m_cm.CmGetLastErrorText());
								}
								else
								{
									cmEntryData = m_cm.CmGetInfo(hCMSysEntryProduct, CodeMeter.CmGetInfoOption.EntryData);
									String strProduct = " ";

									foreach (CodeMeter.CmEntryData data in cmEntryData)
									{
										if (1024 == data.Ctrl)
										{
											// Each name character is taken from every second byte
											// of Data, so bytes 41 00 42 00 with DataLen 2 give
											// "AB".
											Char[] UnicodeName = new Char[(int)data.DataLen];						
											for (int cnt=0; cnt < data.DataLen; cnt++)
											{
												UnicodeName[cnt] = (Char)data.Data[cnt*2];
											}										
											strProduct += new String(UnicodeName);
										}
									}
									if (strProduct.Length == 0)
										strProduct = "Unknown Product Name";

									int ExpirationDays = 0;
									// With ExpirationDays at 0, only a nonzero ExpirationTime.Year
									// marks the entry as expiring.
									if(cmBoxEntry[j].ExpirationTime.Year !=0 || (ExpirationDays !=0))
									{
										strProduct += "  "+ResLibrary.ResObj.Instance.GetString("ID_LicenseLiveTimeChecker_ExpirationTime");
										DateTime expiryTime;
										if(ExpirationDays != 0)
										{
											//Valid only for License LIve Time Codes
											expiryTime = DateTime.Now;
											expiryTime = expiryTime.Add(new TimeSpan(ExpirationDays,0,0,0));
										}
										else
											expiryTime	= new DateTime(cmBoxEntry[j].ExpirationTime.Year,
												cmBoxEntry[j].ExpirationTime.Month,
												cmBoxEntry[j].ExpirationTime.Day,
												cmBoxEntry[j].ExpirationTime.Hours,
												cmBoxEntry[j].ExpirationTime.Minutes,
												cmBoxEntry[j].ExpirationTime.Seconds );
	
										strProduct +=expiryTime;
										TimeSpan t = expiryTime.Subtract(DateTime.Now);
										// At 28 days or fewer, including past expiries with
										// negative spans, a warning is appended and the stick's
										// earliest span is kept. For example, entries at 20 and 10
										// days leave NextDate at 10 days.
										if(t.TotalDays <= 28 )
										{
											strProduct = strProduct + " ("+ResLibrary.ResObj.Instance.GetString("ID_STRING_Warning")+")";
											if(CurrentExpirationInfo.SerialNumber == 0)
											{
												CurrentExpirationInfo.SerialNumber = AccessData.BoxInfo.SerialNumber;
												CurrentExpirationInfo.NextDate = t;
											}
											else if (t < CurrentExpirationInfo.NextDate)
											{
												CurrentExpirationInfo.NextDate = t;
											}

										}
									}
									if(bVerbose)
									{
										strProduct = strProduct + " ("+cmBoxEntry[j].ProductCode.ToString() + ")";
									}
									dt.WriteLine(strProduct);
									m_cm.CmRelease(hCMSysEntryProduct);
								}
							}
						}
					}
					if(CurrentExpirationInfo.SerialNumber != 0)
						m_ExpiredSticks.Add(CurrentExpirationInfo);
				}			
			}
			string m_strResult = dt.CurrentString;
			if(bVerbose)
				dt.Trace();
			return m_strResult;
		}

		public uint GetSerialNumbers(out uint[] SerialNumbers)
		{
			// Callers get an empty array and 0 in the free version or when no box listing exists.
			SerialNumbers = new uint[0];
			if(LicenseHelper.IsFreeVersion)
				return 0;
			uint[] Results = new uint[10];
			CodeMeter.HCMSysEntry hCMSysEntry;
			CreateBoxListing();
			if(m_currentBoxInfo == null)
				return 0;
			DebugTracer dt = new DebugTracer();
			uint cntBoxes = 0;
			for (int i=0; i<m_currentBoxInfo.Length; i++)
			{
				CodeMeter.CmAccess AccessData = new CodeMeter.CmAccess();
				AccessData.Ctrl =	CodeMeter.CmAccess.Option.Convenient;
				AccessData.FirmCode = m_firmCode;
				AccessData.ProductCode = 0;
				AccessData.BoxInfo = m_currentBoxInfo[i];
				hCMSysEntry = m_cm.CmAccess(LicenseHelper.WantedAccessOption, AccessData);
				// Each listed box adds one serial number, and the array is trimmed to that count,
				// so two sticks give a two-element array and a return value of 2.
				Results[cntBoxes++] = AccessData.BoxInfo.SerialNumber;
			}
			SerialNumbers = new uint[cntBoxes];
			for(uint i=0;i<cntBoxes;i++)
			{
				SerialNumbers[i] = Results[i];
			}
			return cntBoxes;
		}

		#endregion

		#region IDisposable implementation

		public void Dispose()
		{
			//Be sure, that our thread checking the license changes ended
			m_bShutDown = true;
			// The flag stops ThreadProc and AddLicenses, and the event wakes the BuildLicenses
			// loop from its 100 ms wait.
			m_EventShutDown.Set();
			
			if(!LicenseHelper.IsFreeVersion)
			{
				// Dispose waits up to 5 s for BuildLicenses to return before aborting it; in the
				// free version no thread was started.
				if(!m_ThreadBuildBaseLicenses.Join(5000))
				{
					m_ThreadBuildBaseLicenses.Abort();
				}
			}
			lock(m_ProductToLicenseTable)
			{
				foreach(LMSLicense aLicense in m_ProductToLicenseTable.Values)
				{
					aLicense.Dispose();
				}
			}
			m_ProductToLicenseTable.Clear();
		}
		#endregion
	}
}
