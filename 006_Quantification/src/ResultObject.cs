/*
 * Represents one result in a QuantificationResults set: a copied selector map, a calculator type,
 * an arbitrary payload object and per-selector drawing and range settings. The owner creates it
 * and counts its selector values, and CheckSelect lets the owner filter objects by type and
 * selector values. Setting Name or the payload signals through a ChangeHelper, and Dispose tells
 * the owner to unregister it.
 */
using System;
using SoftwarePatterns;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using CommonDataStructures;

namespace Quantification
{
	public class ResultObject : IDisposable
	{
        private ChangeHelper m_ChangeHelper;
        private QuantificationResults m_Owner;
		private Hashtable m_SelectorMap = new Hashtable();

        private Hashtable m_SelectorColors = new Hashtable();
        private Hashtable m_SelectorLineStyle = new Hashtable();
        private Hashtable m_SelectorMinPossVal = new Hashtable();
        private Hashtable m_SelectorMaxPossVal = new Hashtable();

        private string m_Name = "ResultObject Name";
        private string m_CalculatorType = "";
		/// <summary>
		/// Holds a boxed 0 until Object is assigned.
		/// </summary>
		private Object m_TheObject = 0;

		public ResultObject(QuantificationResults Owner, Hashtable SelectorMap, string CalculatorType)
		{
            m_Owner = Owner;
            // The map is cloned here and again on each SelectorMap read, so later edits by either
            // side do not change the stored keys.
            m_SelectorMap = (System.Collections.Hashtable)SelectorMap.Clone();
			m_CalculatorType = CalculatorType;
            m_ChangeHelper = new ChangeHelper(this);

            // Every selector starts black and solid, with bounds of 0.0; the setters below only
            // update names seeded here.
            foreach (string key in m_SelectorMap.Keys)
            {
                m_SelectorColors.Add(key, Color.Black);
                m_SelectorLineStyle.Add(key, DashStyle.Solid);
                m_SelectorMinPossVal.Add(key, 0.0);
                m_SelectorMaxPossVal.Add(key, 0.0);
            }

            m_Name = QuantifySelectionInfo.CreateName(SelectorMap);
		}

        ~ResultObject()
        {
            try
            {
                Dispose(false);
            }
            catch
            {
            }
        }

		public string CalculatorName
		{
            get
            {
			return m_CalculatorType;
            }
		}

        public ITSubjectEntry<ObjectChangeDescription> SubjectEntry
        {
            get
            {
                return m_ChangeHelper.SubjectEntry;
            }
        }

		private bool CheckSel(Hashtable WantedSel)
		{
			try
			{
				// An empty wanted value acts as a wildcard. A wanted selector this object lacks
				// gives a null MyVal; the resulting exception is caught and traced, and the object
				// does not match.
				foreach(DictionaryEntry entry in WantedSel)
				{
					string Type = (string)entry.Key;
					string Val = (string)entry.Value;

					string MyVal = (string)m_SelectorMap[Type];

					if( Val.Length > 0 && MyVal.CompareTo(Val)!=0)
						return false;
				}
			}
			catch(Exception ex)
			{
				SoftwarePatterns.DebugSystem.Trace(ex.ToString());
				return false;
			}
			return true;
		}

        /// <summary>
        /// Unknown selector names are ignored; unlike Name and Object, these style and range
        /// setters raise no change signal.
        /// </summary>
        public void SetSelectorColor(string SelectorName, Color color)
        {
            if (m_SelectorColors.Contains(SelectorName))
            {
                m_SelectorColors[SelectorName] = color;
            }
        }

        /// <summary>
        /// Unknown names read as black; the other getters likewise fall back to Solid and 0.0.
        /// </summary>
        public Color GetSelectorColor(string SelectorName)
        {
            if (m_SelectorColors.Contains(SelectorName))
            {
                return (Color)m_SelectorColors[SelectorName];
            }
            return Color.Black;
        }

        public void SetSelectorLineStyle(string SelectorName, DashStyle LineStyle)
        {
            if (m_SelectorLineStyle.Contains(SelectorName))
            {
                m_SelectorLineStyle[SelectorName] = LineStyle;
            }
        }

        public DashStyle GetSelectorLineStyle(string SelectorName)
        {
            if (m_SelectorLineStyle.Contains(SelectorName))
            {
                return (DashStyle)m_SelectorLineStyle[SelectorName];
            }
            return DashStyle.Solid;
        }

        public void SetSelectorMinPossVal(string SelectorName, double dbMinPossibleValue)
        {
            if (m_SelectorMinPossVal.Contains(SelectorName))
            {
                m_SelectorMinPossVal[SelectorName] = dbMinPossibleValue;
            }
        }

        public double GetSelectorMinPossVal(string SelectorName)
        {
            if (m_SelectorMinPossVal.Contains(SelectorName))
            {
                return (double)m_SelectorMinPossVal[SelectorName];
            }
            return 0.0;
        }

        public void SetSelectorMaxPossVal(string SelectorName, double dbMaxPossibleValue)
        {
            if (m_SelectorMaxPossVal.Contains(SelectorName))
            {
                m_SelectorMaxPossVal[SelectorName] = dbMaxPossibleValue;
            }
        }

        public double GetSelectorMaxPossVal(string SelectorName)
        {
            if (m_SelectorMaxPossVal.Contains(SelectorName))
            {
                return (double)m_SelectorMaxPossVal[SelectorName];
            }
            return 0.0;
        }

		public bool CheckSelect(Hashtable WantedSelection, string CalculatorType)
		{
			bool ret = true;

			// An empty CalculatorType skips the type test; otherwise that test must pass before
			// the selector check runs.
			if( CalculatorType.Length>0)
				ret = ret && CalculatorType.CompareTo(m_CalculatorType)==0;

			if( ret==false)
				return false;

			ret = ret && CheckSel(WantedSelection);
			return ret;
		}

        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                // Assigning the same name raises no change signal.
                if (value != m_Name)
                {
                    m_Name = value;
                    m_ChangeHelper.ChangeSubjectEntry();
                }
            }
        }

		public object Object
		{
            get
            {
			return m_TheObject;
        }
            set
            {
                m_TheObject = value;
                m_ChangeHelper.ChangeSubjectEntry();
            }
		}

        public Hashtable SelectorMap
		{
            get
            {
			return (Hashtable)m_SelectorMap.Clone();
        }
		}

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            m_ChangeHelper.Dispose();
            // Notifying the owner removes this object and lowers its selector counts; clearing
            // m_Owner afterwards keeps a repeat Dispose or the finalizer from doing that twice.
            if (m_Owner != null)
                m_Owner.OnDisposeResultObject(this);
            m_Owner = null;
            m_TheObject = null;
        }
    }
}
