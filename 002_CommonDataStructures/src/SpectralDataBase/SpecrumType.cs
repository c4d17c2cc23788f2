using SoftwarePatterns;
using CommonDataStructures;

namespace CommonDataStructures.SpectralDataBase
{
	/// <summary>
	/// enum for specrum type.
	/// </summary>
	public enum SpecrumType
  {
    None,
    Dye,
    FilterCube
  };
}
