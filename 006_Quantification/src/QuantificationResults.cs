/*
 * Keeps one named set of result objects keyed by selectors, with per-selector counts of the values
 * in use and per-calculator-type minimum and maximum bounds. CreateResultObject checks a selector
 * map, raises the counts and registers a new ResultObject. When that object is disposed it calls
 * OnDisposeResultObject, which removes it and lowers the counts again. Select and the bound
 * getters read the registered objects, and mutating calls signal through a ChangeHelper. The
 * position marker entries come from the owning collection and are exposed unchanged, and disposing
 * notifies that owner so it can drop this instance.
 */
using System;
using SoftwarePatterns;
using System.Collections;
using CommonDataStructures;

namespace Quantification
{
    /// <summary>
    /// Counts, per selector value, how many registered result objects use it; keys are kept sorted.
    /// </summary>
    public class SelectorInfo
    {
        public SortedList Possibilities = new SortedList();
    }

    public class QuantificationResults : IQuantificationResults, IDisposable
    {

        public QuantificationResultsCollection OwnerCollection
        {
            get
            {
                return m_Owner;
            }
        }

        public ITSubjectEntry<double> PositionMarkerAxisValue
        {
            get
            {
                return m_PositionMarkerAxisValue;
            }
        }

        public ITSubjectEntry<uint> PositionMarkerAxisIndex
        {
            get
            {
                return m_PositionMarkerAxisIndex;
            }
        }

        public ITSubjectEntry<bool> PositionMarkerEnabled
        {
            get
            {
                return m_PositionMarkerEnabled;
            }
        }

        private ChangeHelper m_ChangeHelper;
        /// <summary>
        /// Shared by all instances, so IDs increase from 1 across every collection in the process.
        /// </summary>
        static uint s_Counter = 1;
        private uint m_ID;
        private QuantificationResultsCollection m_Owner;
        private string m_Name = "Results";

        private ITSubjectEntry<double> m_PositionMarkerAxisValue;
        private ITSubjectEntry<bool> m_PositionMarkerEnabled;
        private ITSubjectEntry<uint> m_PositionMarkerAxisIndex;

		/// <summary>
		/// Maps each selector name to its SelectorInfo; the set of names is fixed at construction.
		/// </summary>
		private Hashtable m_Selectors = new Hashtable();
		private ArrayList m_ResultObjects = new ArrayList();

		/// <summary>
		/// Maps calculator type to bound; a type with no entry reads as 0.
		/// </summary>
		private Hashtable m_MaxPossibleValues = new Hashtable();
		private Hashtable m_MinPossibleValues = new Hashtable();

        public QuantificationResults(QuantificationResultsCollection Owner, ArrayList Selectors, ITSubjectEntry<double> PositionMarkerAxisValue, ITSubjectEntry<bool> PositionMarkerEnabled, ITSubjectEntry<uint> PositionMarkerAxisIndex)
		{
            m_ChangeHelper = new ChangeHelper(this);

            m_PositionMarkerAxisValue = PositionMarkerAxisValue;
            m_PositionMarkerEnabled = PositionMarkerEnabled;

            m_PositionMarkerAxisIndex = PositionMarkerAxisIndex;

            m_ID = s_Counter;
            s_Counter++;

            m_Owner = Owner;


			// Each entry must be a string; a repeated name makes Hashtable.Add throw.
			foreach(string SelectorName in Selectors)
			{
				m_Selectors.Add(SelectorName.Clone(), new SelectorInfo());
			}
		}

        ~QuantificationResults()
        {
            try
            {
                Dispose(false);
            }
            catch
            {
            }
        }

        public ISubjectEntry SubjectEntry
        {
            get
            {
                return m_ChangeHelper.SubjectEntry;
            }
        }
        
        public uint ID
        {
            get
            {
                return m_ID;
            }
        }

        public void OnDisposeResultObject(ResultObject Obj)
		{
			m_ResultObjects.Remove(Obj);
			Hashtable SelMap = Obj.SelectorMap;

            m_ChangeHelper.ChangeSubjectEntry();

			// Decrements the count of each selector value the object used and drops a value once
			// its count reaches 0, so GetSelectorPossibilities lists only values still in use.
			foreach(DictionaryEntry entry in m_Selectors)
			{
				string SelectorName = (string)entry.Key;
				SelectorInfo SelectorInfo = (SelectorInfo)entry.Value;

				string Possibility = (string) SelMap[SelectorName];

				if( SelectorInfo.Possibilities.ContainsKey(Possibility))
				{
					int NumOccurs = (int) SelectorInfo.Possibilities[Possibility];
					NumOccurs--;
					SelectorInfo.Possibilities[Possibility] = NumOccurs;

					if( NumOccurs<=0)
						SelectorInfo.Possibilities.Remove(Possibility);
				}
            }
		}

		public ResultObject CreateResultObject(Hashtable SelectorMap, string CalculatorType)
		{
			// The map must hold exactly the stored selector names: an equal count plus every
			// stored name being present rules out both extra and missing keys.
			if(SelectorMap.Count!=m_Selectors.Count)
				throw new Exception("Wrong Selector Map");

			foreach(DictionaryEntry entry in m_Selectors)
			{
				if(!SelectorMap.Contains((string)entry.Key) )
					throw new Exception("Wrong Selector Map");
			}


			// Example: creating two objects with Organ=Liver leaves Possibilities[Liver]=2;
			// disposing one of them lowers it to 1.
			foreach(DictionaryEntry entry in m_Selectors)
			{
				string SelectorName = (string)entry.Key;
				SelectorInfo SelectorInfo = (SelectorInfo)entry.Value;

				string Possibility = (string) SelectorMap[SelectorName];

				if( !SelectorInfo.Possibilities.ContainsKey(Possibility))
					SelectorInfo.Possibilities.Add(Possibility, 1);
				else
				{
					int NumOccurs = (int) SelectorInfo.Possibilities[Possibility];
					NumOccurs++;
					SelectorInfo.Possibilities[Possibility] = NumOccurs;
				}
			}
			ResultObject Obj = new ResultObject(this, SelectorMap, CalculatorType);
			m_ResultObjects.Add(Obj);

            m_ChangeHelper.ChangeSubjectEntry();

			return Obj;
		}

		public ArrayList Select(Hashtable WantedSelection, string CalculatorType )
		{
			ArrayList ret = new ArrayList();

			// An object matches when its calculator type equals CalculatorType, or CalculatorType
			// is empty, and every non-empty value in WantedSelection equals its own value for that
			// selector.
			foreach( ResultObject obj in m_ResultObjects)
				if( obj.CheckSelect(WantedSelection, CalculatorType) )
					ret.Add(obj);

			return ret;
		}

		public ArrayList GetAllResultObjects()
		{
			// An empty selection and an empty type match every object, so this returns a new list
			// of all registered objects.
			return Select(new Hashtable(), "");
		}

		public void SetMaximalPossibleValue(string CalculatorType, double MaxPosValue)
		{
			// Signals a change only when the type is new or its bound actually differs.
			if( m_MaxPossibleValues.Contains(CalculatorType))
			{
				if((double)m_MaxPossibleValues[CalculatorType]!=MaxPosValue)
                {
				m_MaxPossibleValues[CalculatorType] = MaxPosValue;
                    m_ChangeHelper.ChangeSubjectEntry();
                }
            }
			else
            {
				m_MaxPossibleValues.Add(CalculatorType, MaxPosValue);
                m_ChangeHelper.ChangeSubjectEntry();
			}
        }

		public double GetMaximalPossibleValue(string CalculatorType)
		{
			if( m_MaxPossibleValues.Contains(CalculatorType) )
				return (double)m_MaxPossibleValues[CalculatorType];
			return 0;
		}

		public double GetMaximalPossibleValue()
		{
			if(m_MaxPossibleValues.Count==0)
				return 0;

			// The result is the largest stored maximum, floored at 0, unless some type with
			// maximum 0 still has objects, which forces 0. Example: {A:5, B:0} gives 5 when no
			// object has type B, and 0 otherwise.
			double ret = 0;

			foreach(DictionaryEntry entry in m_MaxPossibleValues )
			{
				double val = (double)entry.Value;
				if( val==0 && this.Select(new Hashtable(), (string)entry.Key).Count>0)
					return 0;
				ret = Math.Max(val, ret);
			}
			return ret;
		}

        public void SetMinimalPossibleValue(string CalculatorType, double MinPosValue)
		{
			if( m_MinPossibleValues.Contains(CalculatorType))
			{
				if((double)m_MinPossibleValues[CalculatorType]!=MinPosValue)
                {
				m_MinPossibleValues[CalculatorType] = MinPosValue;
                    m_ChangeHelper.ChangeSubjectEntry();
                }
            }
			else
            {
				m_MinPossibleValues.Add(CalculatorType, MinPosValue);
                m_ChangeHelper.ChangeSubjectEntry();
			}
        }

		public double GetMinimalPossibleValue(string CalculatorType)
		{
			if( m_MinPossibleValues.Contains(CalculatorType) )
				return (double)m_MinPossibleValues[CalculatorType];
			return 0;
		}

		public double GetMinimalPossibleValue()
		{
			// Starting from 0 makes the result the smallest stored minimum or 0, whichever is
			// lower; a type with minimum 0 that has objects returns 0 at once. Example: {A:-2,
			// B:3} gives -2.
			double ret = 0;

			foreach(DictionaryEntry entry in m_MinPossibleValues )
			{
				double val = (double)entry.Value;
				if( val==0  && this.Select(new Hashtable(), (string)entry.Key).Count>0)
					return 0;
				ret = Math.Min(val, ret);
            }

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
                m_Name = value;
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Also runs from the finalizer, whose caller swallows exceptions. Clearing m_Owner
            // makes a second call skip the owner notification.
            m_ChangeHelper.Dispose();
            if (m_Owner != null)
            {
                m_Owner.OnDisposeQuantificationResults(this);
                m_Owner = null;
            }
        }

		public ArrayList Selectors
		{
            get
            {
			// Returns copies of the selector names in Hashtable enumeration order, which need not
			// match the order passed to the constructor.
			ArrayList Keys = new ArrayList();
			foreach(DictionaryEntry entry in m_Selectors)
                {
				Keys.Add( ((string)entry.Key).Clone() );
            }
			return Keys;
        }
		}

		public ArrayList GetSelectorPossibilities(string SelectorName)
		{
			ArrayList AL = new ArrayList();
			// An unknown selector name yields an empty list; known names list their values in
			// sorted key order.
			SelectorInfo Info = (SelectorInfo)m_Selectors[SelectorName];
			if( Info!=null)
            {
			foreach( DictionaryEntry entry in Info.Possibilities )
            {
					AL.Add( ((string)entry.Key).Clone() );
            }
        }
			return AL;
        }
    }
}
