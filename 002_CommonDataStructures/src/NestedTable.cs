using System;
using System.Collections;

namespace CommonDataStructures
{
	/// <summary>
	/// Nested table entry common class
	/// </summary>
	public class TableEntry_Common : ITableEntry
	{
		private object m_RealValue = null;
		private string m_Name = "";
		private string m_ValueAsString = "";
		private string m_Description = "";

		public TableEntry_Common(string Name)
		{
			m_Name = Name;
		}

		public string Name { get { return m_Name; } }

		public string ValueAsString { get { return m_ValueAsString; } set { m_ValueAsString = value; } }

		public string Description { get { return m_Description; } set { m_Description = value; } }

		/// <summary>
		/// Returns the table entry value. Can be null.
		/// </summary>
		public object RealValue { get { return m_RealValue; } set { m_RealValue = value; } }

		/// <summary>
		/// Sets the table entry value as well as the value as string.
		/// </summary>
		public void Set(object Value)
		{
			m_RealValue = Value;
			// A null value clears the display string rather than leaving the previous text.
			if(m_RealValue != null)
             		m_ValueAsString =  m_RealValue.ToString();
			else
				m_ValueAsString = "";
		}

		/// <summary>
		/// Sets the table entry value as well as the value as string.
		/// </summary>
		public void SetDouble(double Value, string Unit)
		{
			m_RealValue = Value;
			SISystem.LMSQuantity Quantity = new SISystem.LMSQuantity();
			Quantity.BaseUnit = Unit;
			Quantity.Value = Value;
			Quantity.ShowRoundedZeroDigits = true;
			// The quantity string is formatted with 2 digits after the point, including trailing
			// zeros because ShowRoundedZeroDigits is set.
			string Template = Quantity.CreateFormatString(2); //RALVONOQuantity.defDisplayedDigitsAfterPoint
			m_ValueAsString = String.Format(Template, Quantity.ToString());
		}

		/// <summary>
		/// use it for ^2 units
		/// </summary>
		public void SetDoubleWithSquareUnit(double Value, string Unit)
		{
			m_RealValue = Value;
			SISystem.LMSQuantity Quantity = new SISystem.LMSQuantity();
			Quantity.BaseUnit = Unit;
			Quantity.Value = Value;
			m_ValueAsString = Quantity.GetQuadraticBaseUnit(Value, Unit, 2); //RALVONOQuantity.defDisplayedDigitsAfterPoint
		}

		/// <summary>
		/// use it for ^3 units
		/// </summary>
		public void SetDoubleWithCubedUnit(double Value, string Unit)
		{
			m_RealValue = Value;
			SISystem.LMSQuantity Quantity = new SISystem.LMSQuantity();
			Quantity.BaseUnit = Unit;
			Quantity.Value = Value;
			m_ValueAsString = Quantity.GetCubedBaseUnit(Value, Unit, 2); //RALVONOQuantity.defDisplayedDigitsAfterPoint
		}

		/// <summary>
		/// Sets the table entry value as well as the value as string.
		/// </summary>
		public void SetDoubleSquareUnit(double Value, string Unit)
		{
			m_RealValue = Value;
			SISystem.LMSQuantity Quantity = new SISystem.LMSQuantity();
			Quantity.BaseUnit = Unit;
			Quantity.Value = Value;
			m_ValueAsString = Quantity.CreateFullSIString(SISystem.EnumSIPotentials.eNone, 2); //RALVONOQuantity.defDisplayedDigitsAfterPoint
			// The squared sign is appended only when a unit exists, so unitless values are shown
			// bare.
			if(Unit.Length != 0)
				m_ValueAsString += "²";
		}
	}


	public class Table : ITable
	{
		//Managed table-entries m_Entries[i] is of type ITableEntry
		private ArrayList m_Entries = new ArrayList();
		private uint m_Priority;

		/// <summary>
		/// Inheritance construtor initializes the table's priority
		/// </summary>
		protected Table(uint Priority)
		{
			m_Priority = Priority;
		}

		public ITableEntry this[int index] { get { return (ITableEntry)m_Entries[index]; } }

		public int Count{ get { return m_Entries.Count; } }

		public uint Priority { get { return m_Priority; } }

		/// <summary>
		/// Registers a table-entry and returns it
		/// </summary>
		protected ITableEntry Register(ITableEntry Entry) { m_Entries.Add( Entry); return Entry; }

		/// <summary>
		/// Common table-entry factory creates a defined kind of table-entry and registers it
		/// </summary>
		protected TableEntry_Common CreateCommonEntry(string Name)  { return (TableEntry_Common)(Register(new TableEntry_Common(Name))); }

	} // end class Table


	//------------------------------------------------------------------------------------------------

	public class TableMergeEvaluator
	{
		private bool m_bChanged = false;
		private int m_HeaderRowNumber = 0;
		private int m_FooterRowNumber = 0;
		private ArrayList m_TableList = new ArrayList();
		
		private bool StructureChanged { get { return m_bChanged; } }

		//--------------------------------------------------------------------------------------------------

		public TableMergeEvaluator()
		{
		}

		//--------------------------------------------------------------------------------------------------

		public void SetHeaderAndFooterRowNumber(int HeaderRowNumber, int FooterRowNumber)
		{
			m_HeaderRowNumber = HeaderRowNumber;
			m_FooterRowNumber = FooterRowNumber;
		}

		//--------------------------------------------------------------------------------------------------

		public int GetStartRow(ITable Table)
		{
			if (Table == null) return -1;

			int TableNo = 0;

			for(int i = 0; i < m_TableList.Count; i++)
			{
				// die Anzahl der Kopfzeilen der i-ten Tabelle wird mit zum Tabellenanfang gerechnet
				TableNo += m_HeaderRowNumber;

				ITable TableElem = (ITable)(m_TableList[i]);

				if(Table.GetType().Equals(TableElem.GetType()))
					return TableNo;

				TableNo += TableElem.Count + m_FooterRowNumber;
			}

			return -1;
		}

		//--------------------------------------------------------------------------------------------------

		public System.Collections.ArrayList NameList
		{
			get
			{
				ArrayList Names = new ArrayList();
				for(int i = 0; i < m_TableList.Count; i++)
				{
					ITable TableElem = (ITable)(m_TableList[i]);
					for(int j = 0; j < TableElem.Count; j++)
					{
						Names.Add(TableElem[j].Name);
					}
				}
				return Names;
			} // end get
		} // end NameList

		//--------------------------------------------------------------------------------------------------

		public System.Collections.ArrayList FilterNames
		{
			get { return(null); }
			set
			{
			}
		}

		//--------------------------------------------------------------------------------------------------

		public void Analyse(ArrayList List)
		{
			// Only one table per runtime type is kept, and it is the one with the most entries.
			// When types repeat, the later table replaces the earlier one only if it is strictly
			// larger.
			Hashtable Help = new Hashtable(); // 'Key' is typeof(ITable) and 'Value' ist ITable
			ArrayList TableList = new ArrayList();

			for(int i = 0; i < List.Count; i++)
			{
				ITable TableListElem = List[i] as ITable; // NestTable

				if(TableListElem != null)
				{
					// der TableElem kommt schon vor (?)
					if(Help.Contains(TableListElem.GetType()))
					{
						ITable Elem = (ITable)(Help[TableListElem.GetType()]);

						// sicherstellen, dass die neue Tabelle mehr Elemente
						// enthaelt als die imListening registrerte
						if(Elem.Count < TableListElem.Count)
						{
							// den HashTable Eintrag ersetzen
							Help[TableListElem.GetType()] = TableListElem;

							for(int j = 0; j < TableList.Count; j++)
							{
								ITable TableElem = (ITable)(TableList[j]);

								if(TableElem.GetType().Equals(TableListElem.GetType()))
								{
									TableList[j] = TableListElem;
									break;
								}
							}
						}
					}
					else
					{
						// neuer Tabellentyp

						bool Set = false;
						// New types are inserted before the first table of lower priority, so the
						// list is sorted by descending priority. Equal priorities keep arrival
						// order.
						for(int j = 0; j < TableList.Count; j++)
						{
							ITable Elem = (ITable)(TableList[j]);

							if( Elem.Priority < TableListElem.Priority)
							{
								TableList.Insert(j, TableListElem);
								Set = true;
								break;
							}
						} // end for

						if(!Set)
							TableList.Add(TableListElem);

						Help.Add(TableListElem.GetType(), TableListElem);
					}
				}
			} // end for


			bool bEqual = false;
			// Equality here means the same types in the same order with the same entry counts.
			// When everything matches, the old list instance is kept.
			if( m_TableList.Count == TableList.Count)
			{
				bEqual = true;
				for( int i = 0 ; i < TableList.Count ; i ++)
				{
					//TableList[i] and m_TableList[i] are of type ITable ( NestTable)
					ITable	Table = (ITable)(TableList[i]);
					ITable	listeningTable = (ITable)(m_TableList[i]);
					//Both tables have the same type and same count. But since
					//only the count of entries has changed, the type must have
					//some point to this extended table, too. So if the types
					//are compared upward the base type there shouldn't be any
					//type differences.
					//(resultElementCollection[i] is NestResultTable = e3TypeCharacteristics
					//resultTableList[i} is final type of NestResultTable)

					if( !Table.GetType().Equals( listeningTable.GetType()))
					{
						bEqual = false;
						break;
					}

					if( Table.Count != listeningTable.Count)
					{
						bEqual = false;
						break;
					}
				} // end for
			}


			if( !bEqual )
			{
				//resultTableList of type IList contains NestTable
				//NestTable derives from ITable
				//DataGrid only shows IList objectLists. Since this table is managed
				//by a custom implementation however, that stuff doesn't matter.
				//(So it might cause trouble if IList is implemented by ArrayList
				//and ArrayList is used later on in a DataGrid)
				m_TableList = TableList;
			}

			// StructureChanged reports whether the most recent Analyse replaced the table list.
			m_bChanged = !bEqual; //dann sollte ResultViewController das ResultView.Invalidate(true) aufrufen
		} // end Analyse
	}
}//namespace CommonDataStructures
