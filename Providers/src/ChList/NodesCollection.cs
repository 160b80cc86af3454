using System;
using System.Collections.Generic;

namespace ChList
{
    /// <summary>
    /// Children of a folder or of a tree's root. Adding a node makes this collection its parent
    /// collection (a node lives in one collection at a time).
    /// </summary>
    public class NodesCollection : List<Node>
    {
        public Node Parent;

        public NodesCollection() { }

        public new void Add(Node n)
        {
            n.m_ParentNodes = this;
            base.Add(n);
        }

        public new void Insert(int index, Node n)
        {
            n.m_ParentNodes = this;
            base.Insert(index, n);
        }

        public new void AddRange(IEnumerable<Node> nodes)
        {
            foreach (Node n in nodes)
                Add(n);
        }
    }
}
