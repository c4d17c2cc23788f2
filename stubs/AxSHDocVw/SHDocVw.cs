// Stand-in for the types of the Windows web-browser control (SHDocVw, the shell's COM types, which
// do not exist under Mono): the command ids and execution options of ExecWB that the callers use.
namespace SHDocVw
{
	/// <summary>
	/// Commands of ExecWB.
	/// </summary>
	public enum OLECMDID
	{
		OLECMDID_PRINT = 6,
	}

	/// <summary>
	/// How ExecWB carries out a command.
	/// </summary>
	public enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_PROMPTUSER = 1,
	}
}
