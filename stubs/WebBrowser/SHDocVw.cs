// Stands in for the Internet Explorer web browser control's type library (SHDocVw): the command
// codes the suite sends to AxWebBrowser.ExecWB, with the type library's values.
namespace SHDocVw
{
	public enum OLECMDID
	{
		OLECMDID_PRINT = 6
	}

	public enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_DODEFAULT = 0
	}
}
