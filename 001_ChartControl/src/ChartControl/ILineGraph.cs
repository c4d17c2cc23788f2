namespace ChartControl
{
	/// <summary>
	/// Skalierungstypen eines Liniengraphen je Achse
	/// </summary>
	public interface ILineGraph
	{
		EScalingType XScaling
		{
			get;
			set;
		}
		EScalingType YScaling
		{
			get;
			set;
		}
		EScalingType ZScaling
		{
			get;
			set;
		}
	}
}
