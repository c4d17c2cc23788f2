/*
 * Contract for a calculator dialog: InitDialog takes a parameter set, ShowCalculator returns the
 * dialog result, and ResultName can be read and set.
 */
using System;
using System.Windows.Forms;

namespace LASLife.Modules
{
	public interface ICalculatorDialog
	{
        object	ParameterSet { get; }
        String	ResultName { get; set; }
        void	InitDialog( object ParameterSet );
        DialogResult ShowCalculator();
	}
}
