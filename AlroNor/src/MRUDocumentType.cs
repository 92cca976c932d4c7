/*
 * Kinds of recently used document; Word shares WordProcessor's value, 1.
 */
namespace AlroNor{
	public enum MRUDocumentType{
		Outline = 0,
		WordProcessor = 1,
		Spreadsheet = 2,
		Word = WordProcessor
	}
}
