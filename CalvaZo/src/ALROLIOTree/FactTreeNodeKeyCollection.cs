/*
 * Keeps an ordered, typed list of FactTreeNodeKey entries on top of CollectionBase and lets
 * callers look up a key by node type. Both lookups scan in insertion order, so when two entries
 * share a node type the earlier one wins.
 */
using System;
using System.Collections;

using CalvaZo;
using AlroNor;

namespace CalvaZo.ALROLIOTree
{

    public class FactTreeNodeKeyCollection : CollectionBase
    {
        public void AddRange(FactTreeNodeKeyCollection nodeKeys)
        {
            foreach (FactTreeNodeKey key in nodeKeys)
            {
                Add(key);
            }
        }

        public void Add(FactTreeNodeKey nodeKey)
        {
            List.Add(nodeKey);
        }

        public bool HasNodeKey(FactTreeNodeType nodeType)
        {
            foreach (FactTreeNodeKey key in List)
            {
                if (key.NodeType == nodeType)
                {
                    return true;
                }
            }
            return false;
        }

        public int FindKeyValue(FactTreeNodeType nodeType)
        {
            foreach (FactTreeNodeKey key in List)
            {
                if (key.NodeType == nodeType)
                {
                    return key.Key;
                }
            }
            // A missing node type is an error here, unlike in HasNodeKey, so callers that may lack
            // the type should test HasNodeKey first.
            throw new Exception("No node of type " + nodeType + " could be found");
        }

        public FactTreeNodeKey this[int id]
        {
            get
            {
                return (FactTreeNodeKey)(List[id]);
            }
        }

    }

}
