namespace LASLife.FRETWizard
{
    #region EFRET_SE_CorrectionMode
	/// <summary>
	/// Uebersicht aller Correction Schritte &lt; !! Reihefolge nicht ändern!
	/// </summary>
	public enum EFRET_SE_CorrectionMode
	{
		/// <summary>
		/// Keine Berechnung
		/// </summary>
		None				= 0,
		/// <summary>
		/// Zurzeit nicht benutzt. Prinzipielle moeglichkeit des Einlesen vorhanden.
		/// </summary>
		DefineShadingImage,
		/// <summary>
		/// Calculation parameter from donor only signal
		/// </summary>
		DonorOnlySignal,
		/// <summary>
		/// Calculation parameter from donor only bg signal
		/// </summary>
		DonorOnlyBackground,
		/// <summary>
		/// Calculation parameter from acceptor only signal
		/// </summary>
		AcceptorOnlySignal,
		/// <summary>
		/// Calculation parameter from acceptor only bg signal
		/// </summary>
		AcceptorOnlyBackground
	}
    #endregion EFRET_SE_CorrectionMode

    #region EFRET_SE_EvaluationROISet
    /// <summary>
    /// Tells whether an evaluation ROI set marks background or the regions to quantify.
    /// </summary>
    public enum EFRET_SE_EvaluationROISet
    {
        eBackground,
        eQuantify
    }
    #endregion EFRET_SE_EvaluationROISet
}
