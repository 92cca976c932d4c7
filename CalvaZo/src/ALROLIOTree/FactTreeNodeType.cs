using System;

namespace CalvaZo.ALROLIOTree
{
	/// <summary>
	/// Kind of a fact tree node; the explicit numbers keep values stable when serialized.
	/// </summary>
	[Serializable]
	public enum FactTreeNodeType
	{
		None = 0,
		FactTypeNode = 1,
		SubjectNode = 2,
		FactNode = 3,
		Class = 4,
		Assignment = 5,
		CitationNode = 6,
		CitationTypeNode = 7,
		// The names the Information Manager reads the facts of a node by.
		FactSubject = SubjectNode,
		FactType = FactTypeNode,
		FactCollection = Class,
		FactAssignment = Assignment

	}
}
