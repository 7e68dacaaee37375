/*
 * Declares an empty public class with only a parameterless constructor.
 */
namespace WindowsShell.Nspace
{
	using System.Windows.Forms;
	using Interop;	
	public class StdShellView
	{
		public StdShellView()
		{
		}
	}
}
