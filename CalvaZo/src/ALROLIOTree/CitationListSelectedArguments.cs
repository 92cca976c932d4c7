/*
 * Event data for a citation list selection: the citation table loaded for a tree node, and that
 * node. RaiseNodeSelectedEvent creates it by casting the node's NodeDT to the biblio table type,
 * and both values are read-only after construction.
 */
using System;

using AlroNor;
using Syncfusion.Windows.Forms.Tools;

namespace CalvaZo.ALROLIOTree
{
	public class CitationListSelectedArguments : EventArgs
	{
		// Members

		protected AlroNorSetTM.biblioDataTable  citationsSelected_;
		protected InfoManagerTreeNode  parentNode_;
		
		// Constructors

		public CitationListSelectedArguments(AlroNorSetTM.biblioDataTable citationsSelected, InfoManagerTreeNode parentNode)
		{
			citationsSelected_      = citationsSelected;
			parentNode_             = parentNode;
		}

		// Properties

        public InfoManagerTreeNode ParentNode
		{
			get
			{
				return parentNode_;
			}
		}
        
		public AlroNorSetTM.biblioDataTable CitationsSelected
		{
			get
			{
				return citationsSelected_;
			}
		}
	}
}
