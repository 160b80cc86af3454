using System;
using System.Collections.Generic;

namespace ChList
{
    /// <summary>
    /// Undo of a tree's changes. The tree calls BeforeChanges before an edit (a copy of the tree
    /// is taken) and AfterChanges after it (the copy becomes an undo step when the edit changed
    /// something). Undo puts the tree back and saves it.
    /// </summary>
    public class ChannelTreeChangesHisotry
    {
        private const int MaxSteps = 30;

        private ChannelTree m_Tree;
        private ChannelTree m_Pending;
        private List<ChannelTree> m_Undo = new List<ChannelTree>();

        public ChannelTreeChangesHisotry(ChannelTree tree)
        {
            m_Tree = tree;
        }

        public void BeforeChanges()
        {
            m_Pending = m_Tree.m_Parameters == null ? null : TakeCopy();
        }

        public void AfterChanges(bool changesResult)
        {
            if (changesResult && m_Pending != null)
            {
                m_Undo.Add(m_Pending);
                if (m_Undo.Count > MaxSteps)
                    m_Undo.RemoveAt(0);
            }
            m_Pending = null;
        }

        public bool Undo()
        {
            if (m_Undo.Count == 0)
                return false;
            ChannelTree state = m_Undo[m_Undo.Count - 1];
            m_Undo.RemoveAt(m_Undo.Count - 1);

            m_Tree.CopyFrom(state);
            CopySources(m_Tree.Nodes, state.Nodes);
            m_Tree.Save(null);

            var uCT = ChannelList._m.GetUiChannelTreeIfCurrent(m_Tree);
            if (uCT != null)
                uCT.TotalRecreate();
            return true;
        }

        private ChannelTree TakeCopy()
        {
            ChannelTree copy = new ChannelTree();
            copy.CopyFrom(m_Tree);
            CopySources(copy.Nodes, m_Tree.Nodes);
            return copy;
        }

        /// <summary>
        /// CopyFrom points each copied node at the node it copies; the copies keep the original's
        /// source instead (both collections have the same shape).
        /// </summary>
        private static void CopySources(NodesCollection dst, NodesCollection src)
        {
            for (int i = 0; i < dst.Count; ++i)
            {
                dst[i].Source = src[i].Source;
                if (dst[i].Type == Node.EType.Folder)
                    CopySources(dst[i].Nodes, src[i].Nodes);
            }
        }
    }
}
