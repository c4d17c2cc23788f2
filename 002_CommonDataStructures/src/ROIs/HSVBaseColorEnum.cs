/*
 * HSV base hues, numbered in steps of ten from red (0) to magenta (50).
 */
namespace CommonDataStructures.ROIs
{
  public enum HSVBaseColorEnum
  {
    E_HSVBASE_RED = 0,
    E_HSVBASE_YELLOW = 10,
    E_HSVBASE_GREEN = 20,
    E_HSVBASE_CYAN = 30,
    E_HSVBASE_BLUE = 40,
    E_HSVBASE_MAGENTA = 50
  }
}
