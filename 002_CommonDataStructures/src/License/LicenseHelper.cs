/*
 * Provides license helpers. Static state holds a free-version flag, a wanted access option and one
 * shared license and protection pair. The instance methods fetch an LMSLicense by product code and
 * pass back its validity, encryption or decryption result unchanged. TracePair runs an
 * encrypt-then-decrypt round trip on a string and writes each stage to a DebugTracer.
 */
using System.Text;
using System.Diagnostics;
using System;
using System.Windows.Forms;
using System.ComponentModel;
using SoftwarePatterns;
using CodeMeter;

namespace CommonDataStructures.License
{
	public class LicenseHelper
	{
		/// <summary>
		/// Only stored and returned here; no method in this class reads it.
		/// </summary>
		private static bool s_IsFreeVersion = false;
		public static bool IsFreeVersion
		{
			get {return s_IsFreeVersion;}
			set {s_IsFreeVersion = value;}
		}
		/// <summary>
		/// Defaults to LocalLan and is only stored here; the license calls below do not use it.
		/// </summary>
		private static CmAccessOption s_WantedAccessOption = CmAccessOption.LocalLan;
		public static CmAccessOption WantedAccessOption
		{
			get {return s_WantedAccessOption;}
			set {s_WantedAccessOption = value;}
		}
		/// <summary>
		/// The licence and the secured folder protection the program runs with; one of each.
		/// </summary>
		private static ParameterSafe_LASLicense s_ActiveLicense = new ParameterSafe_LASLicense();
		/// <summary>
		/// Static initializers run in textual order, so s_ActiveLicense already exists here; placed
		/// above it, this line would receive null.
		/// </summary>
		private static ParameterSafe_LASProtection s_ActiveProtection = new ParameterSafe_LASProtection(s_ActiveLicense);
		public LicenseHelper()
		{
		}

		public static ParameterSafe_LASLicense GetActiveLicense()
		{
			return s_ActiveLicense;
		}

		public static ParameterSafe_LASProtection GetActiveProtection()
		{
			return s_ActiveProtection;
		}

		public void TracePair(string strTest, uint productCode, uint EncryptionCode)
		{
			DebugTracer dT = new DebugTracer();
			dT.WriteLine("Trace Pair for " + strTest);
			dT.WriteLine("Product: {0} Encription {1} ", 
			productCode.ToString(), EncryptionCode.ToString());

			byte[] a = System.Text.Encoding.UTF8.GetBytes(strTest);

			// b is the working buffer given to Encrypt and Decrypt, so a still holds the original
			// bytes for the BufferSource dump and the text line.
			byte[] b = new byte[a.Length];
			Array.Copy(a, b, a.Length);
			dT.WriteAsArray("BufferSource", a);

			LMSLicense License = LMSLicense.GetCachedLicense(productCode);
				
			// Starts at 0 and is passed by ref to Encrypt; the value it holds afterwards is what
			// Decrypt is given.
			uint CRC= 0;
			License.Encrypt(EncryptionCode, b, ref CRC);
			dT.WriteLine("  Text to encrypt: \"{0}\"", 
				System.Text.Encoding.UTF8.GetString(a));
			dT.WriteAsArray("BufferDest", b);
			dT.WriteLine("CheckSum: {0}",CRC.ToString());

			License.Decrypt(EncryptionCode, b, CRC);
			dT.WriteLine("  Decrypted Text:  \"{0}\"", 
				System.Text.Encoding.UTF8.GetString(b));
			dT.Trace();
		}
		private string ConvertToString(ushort[] StrArray)
		{
			char[] c = new char[StrArray.Length];
			Array.Copy(StrArray, c, StrArray.Length);
			char[] delimiter = {'\0'};
			// Trim removes NUL characters only at both ends, so trailing zero padding goes while
			// inner NULs stay.
			return (new string(c)).Trim(delimiter);
		}

		
		public bool CheckProductCodeAvailable(uint productCode)
		{
			LMSLicense License = LMSLicense.GetCachedLicense(productCode);
			bool b = License.IsValid();
			return b;
		}
		
		/// <summary>
		/// Same check as CheckProductCodeAvailable, with a fixed product code.
		/// </summary>
		public bool CheckProductCodeAvailableELF()
		{
			LMSLicense License = 
				LMSLicense.GetCachedLicense(10200u);
			bool b = License.IsValid();
			return b;
		}
		public bool CheckProductCodeAvailableUpgradeELF()
		{
			LMSLicense License = 
				LMSLicense.GetCachedLicense(10210u);
			bool b = License.IsValid();
			return b;
		}


		public bool Encrypt(uint productCode, uint EncryptionCode, byte[] DataBuffer, ref uint CRC)
		{
			LMSLicense License = LMSLicense.GetCachedLicense(productCode);
			bool b = License.Encrypt( EncryptionCode, DataBuffer, ref CRC);
			return b;
		}
		public bool Decrypt(uint productCode, uint EncryptionCode, byte[] DataBuffer, uint CRC)
		{
			LMSLicense License = LMSLicense.GetCachedLicense(productCode);
			bool b = License.Decrypt(EncryptionCode, DataBuffer, CRC);
			return b;
		}
	}
}
