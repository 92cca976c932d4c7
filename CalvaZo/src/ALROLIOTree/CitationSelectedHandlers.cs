/*
 * Delegates for handlers told when a citation list or a citation type is selected.
 */
namespace CalvaZo.ALROLIOTree
{
	public delegate void CitationListSelectedHandler ( object sender, CitationListSelectedArguments args ) ;
	public delegate void CitationTypeSelectedHandler ( object sender, CitationTypeSelectedArguments args ) ;
}
