namespace LASLife.FLIM
{
    /// <summary>
    /// Step "Measurements": the acquire tab, where single FLIM images, stacks or time series and
    /// their file names are defined, the beam path and the scan buttons that start them. It shows
    /// what the corr-ring step shows.
    /// </summary>
    public class PageMeasurement : PageCorringImaging
    {
    }
}
