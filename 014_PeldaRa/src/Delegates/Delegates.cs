namespace PeldaRa.Delegates
{
	/// <summary>
	/// A function of one variable, e.g. the integrand of qtrap or the function of rtsec.
	/// </summary>
	public delegate double FunctionDoubleToDouble(double x);

	/// <summary>
	/// A function of one variable returning several values, e.g. the basis functions of svdfit or
	/// value and derivative for rtsafe.
	/// </summary>
	public delegate double[] FunctionDoubleToDoubleA(double x);

	/// <summary>
	/// A function of a point in n dimensions, e.g. the function minimized by frprmn.
	/// </summary>
	public delegate double FunctionDoubleAToDouble(double[] p);

	/// <summary>
	/// A vector function of a point in n dimensions, e.g. the gradient for frprmn.
	/// </summary>
	public delegate double[] FunctionDoubleAToDoubleA(double[] p);

	/// <summary>
	/// A vector function of a scalar and a vector: the derivatives dy/dx at (x, y) for the ODE
	/// steppers, or the model's derivatives by the parameters a at x for mrqmin (value last).
	/// </summary>
	public delegate double[] FunctionDoubleDoubleAToDoubleA(double x, double[] a);
}
