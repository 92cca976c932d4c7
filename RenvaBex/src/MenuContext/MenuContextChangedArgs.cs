/*
 * Defines an empty class whose instances hold no data or state.
 */
namespace RenvaBex.MenuContext
{
	public class MenuContextChangedArgs
	{
		public MenuContextChangedArgs()
		{
		}
	}
}
