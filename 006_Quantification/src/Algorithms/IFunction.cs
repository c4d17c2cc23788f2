namespace Quantification.Algorithms
{
    /// <summary>
    /// Common Interface for Mathematical functions (polynomials, exp, sinus,
    /// cosinus) that are used by the FunktionGenerator.
    /// Since I did not find any feasible definition for an abstract class 
    /// defining a mathematical function I decided to implement a simple
    /// interface.
    /// </summary>
    public interface IFunction
    {
        /// <summary>
        /// Returns the function value f(x)
        /// </summary>
        /// <param name="x">Independant variable</param>
        /// <returns>Function value</returns>
	    double EvalFunctionValue(double x);
        /// <summary>
        /// Returns an array rather than a single value, so an implementation can return more than
        /// one derivative value for x.
        /// </summary>
        double[] EvalDerivative(double x);
    }
}
