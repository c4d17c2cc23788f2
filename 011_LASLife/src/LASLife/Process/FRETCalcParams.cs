/*
 * Holds the numbers a FRET calculation is set up with: mean intensities for three channels, split
 * into donor and acceptor and into background and signal; whole-number X and Y shifts from
 * channels 2 and 3 onto channel 1; four coefficients; and two flags. Every value sits in a plain
 * field behind a get/set property with no checks, so any number is accepted. SaveSettings and
 * LoadSettings move the whole object to and from an XML file through XmlSerializer. They report
 * failure by their return value and, when asked, with a message box. Reset returns every value to
 * its initial state, and Clone makes an independent copy of all of them.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

using ResLibrary;

namespace LASLife.Process
{
	/// <summary>
	/// XmlSerializer writes this type's public read/write properties, and the root element takes
	/// the class name because the attribute gives no other.
	/// </summary>
	[System.Xml.Serialization.XmlRoot]
	public class FRETCalcParams : SoftwarePatterns.ParameterSafe, System.ICloneable
	{
		#region Members
        /// <summary>
        /// Twelve mean intensities, one for each combination of channel (1 to 3), dye (donor or
        /// acceptor) and region (background or signal); all start at 0.0.
        /// </summary>
        double m_MeanIntCh1DonorBG;
        double m_MeanIntCh2DonorBG;
        double m_MeanIntCh3DonorBG;
        double m_MeanIntCh1DonorSignal;
        double m_MeanIntCh2DonorSignal;
        double m_MeanIntCh3DonorSignal;
        double m_MeanIntCh1AcceptorBG;
        double m_MeanIntCh2AcceptorBG;
        double m_MeanIntCh3AcceptorBG;
        double m_MeanIntCh1AcceptorSignal;
        double m_MeanIntCh2AcceptorSignal;
        double m_MeanIntCh3AcceptorSignal;
        /// <summary>
        /// Whole-number X and Y offsets of channels 2 and 3 relative to channel 1; being int, they
        /// cannot hold fractional shifts.
        /// </summary>
        int m_ShiftX2To1Donor;
        int m_ShiftY2To1Donor;
        int m_ShiftX3To1Donor;
        int m_ShiftY3To1Donor;
        double m_FRETCoeff1;
        double m_FRETCoeff2;
        double m_FRETCoeff3;
        double m_FRETCoeff4;
        /// <summary>
        /// Both flags start true here, and Reset sets them true again, so a new object and a reset
        /// object agree. A loaded file that lacks either element also leaves that flag true.
        /// </summary>
        private bool m_Donor = true;
        private bool m_Background = true;
        static FRETCalcParams m_Instance = new FRETCalcParams();
        #endregion
		#region Construction
		/// <summary>
		/// XmlSerializer and Clone both create instances through this parameterless constructor.
		/// The base always receives the same fixed arguments, so every instance passes identical
		/// values to it.
		/// </summary>
		public FRETCalcParams() : base (SoftwarePatterns.ParameterSafe.ESystem.eThisSystem, "FRETCalculation", "")
		{
		}
		#endregion

		#region Properties
        [XmlElement]
        public double MeanIntCh1DonorBG
        {
            get { return m_MeanIntCh1DonorBG; }
            set { m_MeanIntCh1DonorBG = value; }
        }
        [XmlElement]
        public double MeanIntCh2DonorBG
        {
            get { return m_MeanIntCh2DonorBG; }
            set { m_MeanIntCh2DonorBG = value; }
        }
        [XmlElement]
        public double MeanIntCh3DonorBG
        {
            get { return m_MeanIntCh3DonorBG; }
            set { m_MeanIntCh3DonorBG = value; }
        }
        [XmlElement]
        public int ShiftX2To1Donor
        {
            get { return m_ShiftX2To1Donor; }
            set { m_ShiftX2To1Donor = value; }
        }
        [XmlElement]
        public int ShiftY2To1Donor
        {
            get { return m_ShiftY2To1Donor; }
            set { m_ShiftY2To1Donor = value; }
        }
        [XmlElement]
        public int ShiftX3To1Donor
        {
            get { return m_ShiftX3To1Donor; }
            set { m_ShiftX3To1Donor = value; }
        }
        [XmlElement]
        public int ShiftY3To1Donor
        {
            get { return m_ShiftY3To1Donor; }
            set { m_ShiftY3To1Donor = value; }
        }
        [XmlElement]
        public double FRETCoeff1
        {
            get { return m_FRETCoeff1; }
            set { m_FRETCoeff1 = value; }
        }
        [XmlElement]
        public double FRETCoeff2
        {
            get { return m_FRETCoeff2; }
            set { m_FRETCoeff2 = value; }
        }
        [XmlElement]
        public double FRETCoeff3
        {
            get { return m_FRETCoeff3; }
            set { m_FRETCoeff3 = value; }
        }
        [XmlElement]
        public double FRETCoeff4
        {
            get { return m_FRETCoeff4; }
            set { m_FRETCoeff4 = value; }
        }

        [XmlElement]
        public double MeanIntCh1DonorSignal
        {
            get { return m_MeanIntCh1DonorSignal; }
            set { m_MeanIntCh1DonorSignal = value; }
        }
        [XmlElement]
        public double MeanIntCh2DonorSignal
        {
            get { return m_MeanIntCh2DonorSignal; }
            set { m_MeanIntCh2DonorSignal = value; }
        }
        [XmlElement]
        public double MeanIntCh3DonorSignal
        {
            get { return m_MeanIntCh3DonorSignal; }
            set { m_MeanIntCh3DonorSignal = value; }
        }
        [XmlElement]
        public double MeanIntCh1AcceptorBG
        {
            get { return m_MeanIntCh1AcceptorBG; }
            set { m_MeanIntCh1AcceptorBG = value; }
        }
        [XmlElement]
        public double MeanIntCh2AcceptorBG
        {
            get { return m_MeanIntCh2AcceptorBG; }
            set { m_MeanIntCh2AcceptorBG = value; }
        }
        [XmlElement]
        public double MeanIntCh3AcceptorBG
        {
            get { return m_MeanIntCh3AcceptorBG; }
            set { m_MeanIntCh3AcceptorBG = value; }
        }
        [XmlElement]
        public double MeanIntCh1AcceptorSignal
        {
            get { return m_MeanIntCh1AcceptorSignal; }
            set { m_MeanIntCh1AcceptorSignal = value; }
        }
        [XmlElement]
        public double MeanIntCh2AcceptorSignal
        {
            get { return m_MeanIntCh2AcceptorSignal; }
            set { m_MeanIntCh2AcceptorSignal = value; }
        }
        [XmlElement]
        public double MeanIntCh3AcceptorSignal
        {
            get { return m_MeanIntCh3AcceptorSignal; }
            set { m_MeanIntCh3AcceptorSignal = value; }
        }
        /// <summary>
        /// Donor and Background carry no XmlElement attribute, yet as public read/write properties
        /// XmlSerializer still writes and reads them as elements.
        /// </summary>
        public bool Donor
        {
            get { return m_Donor; }
            set { m_Donor = value; }
        }
        public bool Background
        {
            get { return m_Background; }
            set { m_Background = value; }
        }
        #endregion

        #region Storage

        /// <summary>
        /// Returns true only when both serializing and closing succeed. Any exception is caught, so
        /// callers learn of failure from false, plus a message box when bShowError is set.
        /// </summary>
        public bool SaveSettings(string sFile, bool bShowError)
        {
            bool bOk = false;
            StreamWriter sw = null;
            try
            {
                // A StreamWriter given only a path creates the file or overwrites an existing one;
                // a missing folder or a locked file throws and ends up in the catch.
                sw = new StreamWriter(sFile);
                XmlSerializer Serializer = new XmlSerializer(typeof(LASLife.Process.FRETCalcParams));
                Serializer.Serialize(sw, this);
                sw.Close();
                bOk = true;
            }
            catch (System.Exception e)
            {
                // The writer is still null if its constructor threw, hence the check before
                // closing.
                if (sw != null) sw.Close();
                if (bShowError)
                {
                    string s = ResObj.Instance.GetString("ID_FRETCalcParams_CantSave");
                    string sHeader = ResObj.Instance.GetString("ID_FRETCalcParams_SaveError");
                    // Resource lookups that return null or an empty string fall back to fixed
                    // English text, so the message box always has a body and a caption.
                    if (s == null || s.Length == 0)
                        s = "Could not save FRET Parameters";
                    if (sHeader == null || sHeader.Length == 0)
                        sHeader = "Error saving FRET parameters";
                    VelmeTro.GUI.RALVONOMessageBox.Show(s + sFile + ": \n" + e.Message, sHeader, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            return bOk;
        }

        /// <summary>
        /// Returns null in two cases: the file does not exist, or opening or deserializing it
        /// throws. Callers must test for null before using the result.
        /// </summary>
        public static FRETCalcParams LoadSettings(string sFile, bool bShowError)
        {
            FRETCalcParams a = null;
            FileStream fs = null;
            // A missing file is not treated as an error, so no message is shown for it even when
            // bShowError is true.
            if (File.Exists(sFile))
            {
                try
                {
                    fs = new FileStream(sFile, FileMode.Open);
                    XmlSerializer Serializer = new XmlSerializer(typeof(LASLife.Process.FRETCalcParams));
                    // Deserialize builds a new instance through the parameterless constructor and
                    // then sets each element it finds. Elements absent from the file keep their
                    // initial values, such as 0.0 for intensities and true for the flags.
                    a = (FRETCalcParams)Serializer.Deserialize(fs);
                    fs.Close();
                }
                catch (System.Exception e)
                {
                    // As in SaveSettings, fs is null when the FileStream constructor itself
                    // failed.
                    if (fs != null) fs.Close();
                    if (bShowError)
                    {
                        string s = ResObj.Instance.GetString("ID_FRETCalcParams_CantLoad");
                        string sHeader = ResObj.Instance.GetString("ID_FRETCalcParams_LoadError");
                        if (s == null || s.Length == 0)
                            s = "Could not load FRET Parameters";
                        if (sHeader == null || sHeader.Length == 0)
                            sHeader = "Error loading FRET parameters";
                        VelmeTro.GUI.RALVONOMessageBox.Show(s + " " + sFile + ": \n" + e.Message, sHeader, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
            return a;
        }
        #endregion

        #region Overrides
        /// <summary>
        /// The archive version is checked against 1. A mismatch is only traced for debugging, and
        /// the method returns without throwing.
        /// </summary>
        public override void OnSerialize(SoftwarePatterns.ParameterSafeArchive ar)
        {
            int nVersion = ar.SerializeAndCheckVersion(1);
            if (nVersion != 1)
            {
                SoftwarePatterns.DebugSystem.Trace("Wrong version in " + this.GetType().ToString() + "::OnSerialize\r\n");
            }
        }
        /// <summary>
        /// Brings every instance field back to its initial value: 0 or 0.0 for all numbers and true
        /// for both flags, matching the field initializers.
        /// </summary>
        public override void Reset()
        {
            m_MeanIntCh1DonorBG = 0.0;
            m_MeanIntCh2DonorBG = 0.0;
            m_MeanIntCh3DonorBG = 0.0;

            m_MeanIntCh1DonorSignal = 0.0;
            m_MeanIntCh2DonorSignal = 0.0;
            m_MeanIntCh3DonorSignal = 0.0;
            m_MeanIntCh1AcceptorBG = 0.0;
            m_MeanIntCh2AcceptorBG = 0.0;
            m_MeanIntCh3AcceptorBG = 0.0;
            m_MeanIntCh1AcceptorSignal = 0.0;
            m_MeanIntCh2AcceptorSignal = 0.0;
            m_MeanIntCh3AcceptorSignal = 0.0;

            m_ShiftX2To1Donor = 0;
            m_ShiftY2To1Donor = 0;
            m_ShiftX3To1Donor = 0;
            m_ShiftY3To1Donor = 0;
            m_FRETCoeff1 = 0.0;
            m_FRETCoeff2 = 0.0;
            m_FRETCoeff3 = 0.0;
            m_FRETCoeff4 = 0.0;
            m_Background = true;
            m_Donor = true;
        }
        #endregion

        /// <summary>
        /// Copies each of the 22 instance fields into a fresh object. All are value types, so the
        /// copy shares nothing mutable with this one. The base part of the copy comes from the
        /// constructor, not from this instance.
        /// </summary>
        public object Clone()
        {
            FRETCalcParams copyParams = new FRETCalcParams();
            copyParams.FRETCoeff1 = this.FRETCoeff1;
            copyParams.FRETCoeff2 = this.FRETCoeff2;
            copyParams.FRETCoeff3 = this.FRETCoeff3;
            copyParams.FRETCoeff4 = this.FRETCoeff4;

            // Fields and properties are mixed in these copies. Each property only reads or writes
            // its own field, so both ways copy the same value.
            copyParams.m_MeanIntCh1DonorBG = this.m_MeanIntCh1DonorBG ;
            copyParams.m_MeanIntCh2DonorBG = this.m_MeanIntCh2DonorBG ;
            copyParams.m_MeanIntCh3DonorBG = this.m_MeanIntCh3DonorBG ;

            copyParams.m_MeanIntCh1DonorSignal = this.m_MeanIntCh1DonorSignal ;
            copyParams.m_MeanIntCh2DonorSignal = this.m_MeanIntCh2DonorSignal ;
            copyParams.m_MeanIntCh3DonorSignal = this.m_MeanIntCh3DonorSignal ;
            copyParams.m_MeanIntCh1AcceptorBG = this.m_MeanIntCh1AcceptorBG ;
            copyParams.m_MeanIntCh2AcceptorBG = this.m_MeanIntCh2AcceptorBG ;
            copyParams.m_MeanIntCh3AcceptorBG = this.m_MeanIntCh3AcceptorBG ;
            copyParams.m_MeanIntCh1AcceptorSignal = this.m_MeanIntCh1AcceptorSignal ;
            copyParams.m_MeanIntCh2AcceptorSignal = this.m_MeanIntCh2AcceptorSignal ;
            copyParams.m_MeanIntCh3AcceptorSignal = this.m_MeanIntCh3AcceptorSignal ;

            copyParams.ShiftX2To1Donor = this.ShiftX2To1Donor;
            copyParams.ShiftY2To1Donor = this.ShiftY2To1Donor;
            copyParams.ShiftX3To1Donor = this.ShiftX3To1Donor;
            copyParams.ShiftY3To1Donor = this.ShiftY3To1Donor;
            copyParams.Donor = this.Donor;
            copyParams.Background = this.Background;

            return copyParams;
        }
    }
}
