/*
 * Names the two directions, descent and ascent, of an exponential function.
 */
namespace Quantification.Algorithms
{
    public enum ExpFunctionBehaviour
    {
        eDescent,
        eAscent
    }
} // namespace Quantification.Algorithms
