/*
 * Defines a table whose thirteen common entries carry the same names as the statistics fields of
 * GraphAnalyse. The constructor creates each entry with its display label and keeps a typed
 * reference to it in the matching field.
 */
using CommonDataStructures;
namespace Quantification {
    internal class Table_LineProfile : Table {

        public TableEntry_Common PhysicalLength;
        public TableEntry_Common NumberOfPixels;
        public TableEntry_Common Mean;
        public TableEntry_Common Variance;
        public TableEntry_Common Standard_Deviation;
        public TableEntry_Common Average_Deviation;
        public TableEntry_Common MaxAmplitude;               
        public TableEntry_Common MinAmplitude;
        public TableEntry_Common PosMax;
        public TableEntry_Common PosMin;
        public TableEntry_Common CenterOfMassPos;
        public TableEntry_Common MaxPeak;
        public TableEntry_Common MaxValley;

        /// <summary>
        /// Initializes a new instance of Table_LineProfile
        /// </summary>
        public Table_LineProfile() : base(1) {                                    
            // Each CreateCommonEntry result is cast to TableEntry_Common, so callers can set
            // values through the named field rather than looking entries up by label.
            PhysicalLength = (TableEntry_Common)CreateCommonEntry("Length");
            NumberOfPixels = (TableEntry_Common)CreateCommonEntry("Pixel Count");
            Mean = (TableEntry_Common)CreateCommonEntry("Mean Value");
            Variance = (TableEntry_Common)CreateCommonEntry("Variance");
            Standard_Deviation = (TableEntry_Common)CreateCommonEntry("Standard Deviation (RMS)");
            Average_Deviation = (TableEntry_Common)CreateCommonEntry("Average Deviation");
            MaxAmplitude = (TableEntry_Common)CreateCommonEntry("Max Amplitude");
            PosMax = (TableEntry_Common)CreateCommonEntry("Max Position");
            MinAmplitude = (TableEntry_Common)CreateCommonEntry("Min Amplitude");
            PosMin = (TableEntry_Common)CreateCommonEntry("Min Position");
            CenterOfMassPos = (TableEntry_Common)CreateCommonEntry("Center Of Mass Pos.");
            MaxPeak =  (TableEntry_Common)CreateCommonEntry("Maximum Peak");
            MaxValley = (TableEntry_Common)CreateCommonEntry("Maximum Valley");
        }    

    }
}
