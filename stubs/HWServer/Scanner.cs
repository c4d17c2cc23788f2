// Stands in for the hardware server's scanner object (TCS.Scanner): it pans the scan field over the
// specimen. The scan (Scan.cs) centres its image on the panned field.
using BRABETIX;

namespace HWServer
{
    /// <summary>
    /// The scanner's pan. Scanner members that the program never calls answer E_NOTIMPL, as the
    /// server's other parts do.
    /// </summary>
    internal class Scanner : BRABETIX.Scanner
    {
        #region Members
        private LCSServer m_Server;
        private ServerNodeTree m_Nodes;
        private double m_PanX = 0;
        private double m_PanY = 0;
        #endregion

        public Scanner(LCSServer Server, ServerNodeTree Nodes)
        {
            m_Server = Server;
            m_Nodes = Nodes;
        }

        #region Pan
        /// <summary>
        /// The field's centre off the middle, in widths (x, right) and heights (y, down) of the
        /// field at zoom 1.
        /// </summary>
        public double PanX
        {
            get { return m_PanX; }
        }

        public double PanY
        {
            get { return m_PanY; }
        }

        /// <summary>
        /// Moves the field by the pane percentage (Confocal/ScanningParameter/PanePercentage) of
        /// the field at the current zoom towards the edge or corner given; eCenter brings it back
        /// to the middle.
        /// </summary>
        public void MoveInDirection(EDirection EDirection)
        {
            if (EDirection == EDirection.eCenter)
            {
                m_PanX = m_PanY = 0;
                return;
            }
            double Step = (int)m_Nodes.GetValue("Confocal/ScanningParameter/PanePercentage") / 100.0
                        / (double)m_Nodes.GetValue("Confocal/ScanningParameter/Zoom");
            switch (EDirection)
            {
                case EDirection.eTopLeft: m_PanX -= Step; m_PanY -= Step; break;
                case EDirection.eTop: m_PanY -= Step; break;
                case EDirection.eTopRight: m_PanX += Step; m_PanY -= Step; break;
                case EDirection.eRight: m_PanX += Step; break;
                case EDirection.eBottomRight: m_PanX += Step; m_PanY += Step; break;
                case EDirection.eBottom: m_PanY += Step; break;
                case EDirection.eBottomLeft: m_PanX -= Step; m_PanY += Step; break;
                case EDirection.eLeft: m_PanX -= Step; break;
            }
        }
        #endregion

        #region Scanner
        public int Sections { get { throw m_Server.NotImplemented("Scanner.Sections"); } set { throw m_Server.NotImplemented("Scanner.Sections"); } }
        public int Average { get { throw m_Server.NotImplemented("Scanner.Average"); } set { throw m_Server.NotImplemented("Scanner.Average"); } }
        public int AverageFrame { get { throw m_Server.NotImplemented("Scanner.AverageFrame"); } set { throw m_Server.NotImplemented("Scanner.AverageFrame"); } }
        public int AverageLine { get { throw m_Server.NotImplemented("Scanner.AverageLine"); } set { throw m_Server.NotImplemented("Scanner.AverageLine"); } }
        public string Scanmode { get { throw m_Server.NotImplemented("Scanner.Scanmode"); } set { throw m_Server.NotImplemented("Scanner.Scanmode"); } }
        public void StartContinuousScan() { throw m_Server.NotImplemented("Scanner.StartContinuousScan"); }
        public void StartSeriesScan(bool WaitForEnd) { throw m_Server.NotImplemented("Scanner.StartSeriesScan"); }
        public void StartSingleScan(bool WaitForEnd) { throw m_Server.NotImplemented("Scanner.StartSingleScan"); }
        public void StopScan() { throw m_Server.NotImplemented("Scanner.StopScan"); }
        public void SetScanSize(int SizeX, int SizeY) { throw m_Server.NotImplemented("Scanner.SetScanSize"); }
        public EScanSpeed Scanspeed { get { throw m_Server.NotImplemented("Scanner.Scanspeed"); } set { throw m_Server.NotImplemented("Scanner.Scanspeed"); } }
        public EScanState GetScanState() { throw m_Server.NotImplemented("Scanner.GetScanState"); }
        public double Position { get { throw m_Server.NotImplemented("Scanner.Position"); } set { throw m_Server.NotImplemented("Scanner.Position"); } }
        public EScanDirection ScanDirection { get { throw m_Server.NotImplemented("Scanner.ScanDirection"); } set { throw m_Server.NotImplemented("Scanner.ScanDirection"); } }
        public double zoom { get { throw m_Server.NotImplemented("Scanner.zoom"); } set { throw m_Server.NotImplemented("Scanner.zoom"); } }
        public double ZoomMin { get { throw m_Server.NotImplemented("Scanner.ZoomMin"); } }
        public double ZoomMax { get { throw m_Server.NotImplemented("Scanner.ZoomMax"); } }
        public bool Begin { get { throw m_Server.NotImplemented("Scanner.Begin"); } set { throw m_Server.NotImplemented("Scanner.Begin"); } }
        public bool End { get { throw m_Server.NotImplemented("Scanner.End"); } set { throw m_Server.NotImplemented("Scanner.End"); } }
        public int ScanBit { get { throw m_Server.NotImplemented("Scanner.ScanBit"); } set { throw m_Server.NotImplemented("Scanner.ScanBit"); } }
        public double BeginPosition { get { throw m_Server.NotImplemented("Scanner.BeginPosition"); } set { throw m_Server.NotImplemented("Scanner.BeginPosition"); } }
        public double EndPosition { get { throw m_Server.NotImplemented("Scanner.EndPosition"); } set { throw m_Server.NotImplemented("Scanner.EndPosition"); } }
        public bool LambdaBegin { get { throw m_Server.NotImplemented("Scanner.LambdaBegin"); } set { throw m_Server.NotImplemented("Scanner.LambdaBegin"); } }
        public bool LambdaEnd { get { throw m_Server.NotImplemented("Scanner.LambdaEnd"); } set { throw m_Server.NotImplemented("Scanner.LambdaEnd"); } }
        public int LambdaSections { get { throw m_Server.NotImplemented("Scanner.LambdaSections"); } set { throw m_Server.NotImplemented("Scanner.LambdaSections"); } }
        public void SetTimePeriode(ref LCSTime Periode, ref int Replications, ref LCSTime CompleteTime, ETimeCalculation TimeCalculation) { throw m_Server.NotImplemented("Scanner.SetTimePeriode"); }
        public void GetTimePeriode(out LCSTime Periode, out int Replications, out LCSTime CompleteTime) { throw m_Server.NotImplemented("Scanner.GetTimePeriode"); }
        public void SetTLinePeriode(ref LCSTime Periode, ref int Lines, ref int LinesPerPage, ref LCSTime CompleteTime, ETimeCalculation TimeCalculation) { throw m_Server.NotImplemented("Scanner.SetTLinePeriode"); }
        public void GetTLinePeriode(out LCSTime Periode, out int Lines, out int LinesPerPage, out int nPages, out LCSTime CompleteTime) { throw m_Server.NotImplemented("Scanner.GetTLinePeriode"); }
        public void GetImageSize(out double pDim0, out double pDim1, out double pDim2) { throw m_Server.NotImplemented("Scanner.GetImageSize"); }
        public void SetPosition(double Pos, bool bWait) { throw m_Server.NotImplemented("Scanner.SetPosition"); }
        public void EnableRoiScan(bool bEnable) { throw m_Server.NotImplemented("Scanner.EnableRoiScan"); }
        public int PanPercentage { get { throw m_Server.NotImplemented("Scanner.PanPercentage"); } set { throw m_Server.NotImplemented("Scanner.PanPercentage"); } }
        public void EnableSequentialScan(bool bEnable) { throw m_Server.NotImplemented("Scanner.EnableSequentialScan"); }
        public void AddSequentialMethod(string Val) { throw m_Server.NotImplemented("Scanner.AddSequentialMethod"); }
        public void RemoveSequentialMethod(string Val) { throw m_Server.NotImplemented("Scanner.RemoveSequentialMethod"); }
        public void SetSequentialScanMode(ESequentialMode eMode) { throw m_Server.NotImplemented("Scanner.SetSequentialScanMode"); }
        public bool YLineSelection { get { throw m_Server.NotImplemented("Scanner.YLineSelection"); } set { throw m_Server.NotImplemented("Scanner.YLineSelection"); } }
        public void EnableMaxXTLines(bool bEnable) { throw m_Server.NotImplemented("Scanner.EnableMaxXTLines"); }
        #endregion
    }
}
