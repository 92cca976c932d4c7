/*
 * Delegate for handlers told when a fact list is selected.
 */
namespace CalvaZo.ALROLIOTree
{
	public delegate void FactListSelectedHandler ( object sender, FactListSelectedArguments args );
}
