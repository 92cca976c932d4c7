/*
 * Defines two small read-only value holders for the fact tree. FactListSelectedArguments carries a
 * DataTable of selected facts and the parent InfoManagerTreeNode as event data. FactTreeNodeKey
 * pairs a FactTreeNodeType with an int key.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Syncfusion.Drawing;
using Syncfusion.Windows.Forms;
using Syncfusion.Windows.Forms.Grid;
using Syncfusion.Windows.Forms.Tools;
using AlroNor;

namespace CalvaZo.ALROLIOTree
{
    public class FactListSelectedArguments : System.EventArgs
    {
        protected DataTable factsSelected_;
        protected InfoManagerTreeNode parentNode_;

        public FactListSelectedArguments(DataTable factsSelected, InfoManagerTreeNode parentNode)
        {
            // The DataTable is kept by reference, so changes made to it after construction are
            // seen by every handler that reads FactsSelected.
            factsSelected_ = factsSelected;
            parentNode_ = parentNode;
        }

        public InfoManagerTreeNode ParentNode
        {
            get
            {
                return parentNode_;
            }
        }

        public DataTable FactsSelected
        {
            get
            {
                return factsSelected_;
            }
        }
    }

    /// <summary>
    /// Equals and GetHashCode are not overridden. Two keys with the same NodeType and Key therefore
    /// compare unequal, and they do not match each other as dictionary keys.
    /// </summary>
    public class FactTreeNodeKey
    {
        protected FactTreeNodeType nodeType_;
        protected int key_;

        public FactTreeNodeKey(FactTreeNodeType nodeType, int key)
        {
            nodeType_ = nodeType;
            key_ = key;
        }

        public FactTreeNodeType NodeType
        {
            get
            {
                return nodeType_;
            }
        }

        public int Key
        {
            get
            {
                return key_;
            }
        }
    }
}
