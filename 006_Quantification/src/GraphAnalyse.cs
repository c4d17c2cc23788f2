/*
 * Computes summary statistics of a graph in its constructor and exposes them as public fields. A
 * first pass over the physical values sums the values and the axis-weighted values, and tracks the
 * minimum and maximum with their positions. A second pass sums absolute and squared deviations
 * from the mean.
 */
using System;
using CommonDataStructures;
using CommonDataStructures.ROIs;
namespace Quantification { 

    internal class GraphAnalyse {
        /// <summary>
        /// Example with values 1, 3, 2 at axis positions 0, 1, 2: sum 6, mean 2, center of mass
        /// (0+3+4)/6 ≈ 1.17, variance (1+1+0)/2 = 1, standard deviation 1, average deviation 2/3,
        /// max 3 at 1, min 1 at 0, MaxPeak 1 and MaxValley 1.
        /// </summary>
        public GraphAnalyse(IGraph TheGraph) {
            uint iCount = TheGraph.Count;

            double PhysicalGraphLength = Math.Abs(TheGraph.Axis.Max - TheGraph.Axis.Min); ;
            double DataCount = iCount;

            PhysicalLength = PhysicalGraphLength;
            NumberOfPixels = DataCount;

            // first iteration
            double value = 0.0;
            double val = 0.0;

            for (uint i = 0; i < iCount; ++i) {
                PhysicalGraphValue pgp = TheGraph.GetPhysValAt(i);

                // first loop - intitialize min and max with 1. value
                if (i == 0) {
                    this.MinAmplitude = pgp.Value;
                    this.MaxAmplitude = pgp.Value;

                    this.PosMin = pgp.AxisValue;
                    this.PosMax = pgp.AxisValue;
                }

                value += pgp.Value;

                val += pgp.AxisValue * pgp.Value;

                // find max
                if (pgp.Value > this.MaxAmplitude) {
                    this.MaxAmplitude = pgp.Value;
                    this.PosMax = pgp.AxisValue;
                }

                // find min
                if (pgp.Value < this.MinAmplitude) {
                    this.MinAmplitude = pgp.Value;
                    this.PosMin = pgp.AxisValue;
                }                                                                
            }

            double CenterOfMass_PosInGraph;
            // A zero value sum gives a center of mass of 0 instead of dividing by zero; an empty
            // graph also gets a mean of 0.
            if (value != 0)
                CenterOfMass_PosInGraph = val / value;
            else
                CenterOfMass_PosInGraph = 0;
            this.CenterOfMassPos = CenterOfMass_PosInGraph;


            // build average
            double Average_Value;
            if (iCount > 0)
                Average_Value = value / iCount;
            else
                Average_Value = 0;
            // insert the average into the data
            this.Mean = Average_Value;

            // variance variable
            double dAverageDeviation = 0.0;
            this.Variance = 0.0;

            for (uint i = 0; i < iCount; ++i) {
                GraphValue gV = TheGraph[i];

                // calc variance
                dAverageDeviation += Math.Abs(gV.Value - Average_Value);

                this.Variance += (gV.Value - Average_Value) * (gV.Value - Average_Value);
            }

            // Variance divides by n - 1. With one point or none it stays at its raw sum of 0, and
            // Average_Deviation keeps its default of 0.
            if (iCount > 1) {
                this.Variance /= (iCount - 1);
            }

            if (iCount > 1) {
                this.Average_Deviation = dAverageDeviation / iCount;
            }

            // standard deviatino
            this.Standard_Deviation = Math.Sqrt(this.Variance);

            this.MaxPeak = this.MaxAmplitude - this.Mean;
            this.MaxValley = this.Mean - this.MinAmplitude;                                    
        }
    public double PhysicalLength;
    public double NumberOfPixels;
    public double Mean;
    public double Variance;
    public double Standard_Deviation;
    public double Average_Deviation;
    public double MaxAmplitude;               
    public double MinAmplitude;
    public double PosMax;
    public double PosMin;
    public double CenterOfMassPos;
    public double MaxPeak;
    public double MaxValley;
    }
}
