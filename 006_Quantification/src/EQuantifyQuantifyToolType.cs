namespace Quantification
{
    /// <summary>
    /// available quantification tool types
    /// </summary>
    public enum EQuantifyQuantifyToolType
    {
        /// <summary>
        /// Kinds of measuring tool that can be chosen for quantification.
        /// </summary>
        eLineProfile,
        eStackProfile,
        eHistogram,
        ePSF,
        eObject,
        eVector,
        // Other spellings of the tools above; each means the same tool.
        lineProfile = eLineProfile,
        stackProfile = eStackProfile,
        histogram = eHistogram,
        eHistrogram = eHistogram,
        psfAnalysis = ePSF,
        Table_FRAP_XT = 6,
        Intensity = 7,
        eQuantify_Analyser_Quantify = 8,
        /// <summary>
        /// Past the last tool: no tool chosen.
        /// </summary>
        End = 9
    }
}
