using System;
using System.Collections.Generic;
using BaseTypes;

namespace ChList
{
    /// <summary>
    /// A node of a channel tree: the root (the ChannelTree itself), a folder, a channel or a link.
    /// A node knows the collection holding it (set by NodesCollection), which gives Parent,
    /// Index and the tree it belongs to.
    /// </summary>
    public class Node
    {
        public enum EType
        {
            Root,
            Folder,
            Channel,
            Url,
        }

        public EType Type;
        /// <summary>Children of a folder or of the root; null for leaves.</summary>
        public NodesCollection Nodes;
        public Channel Channel;
        public string Url;
        /// <summary>What the node was made from: a channel, or the node of another tree it copies.</summary>
        public object Source;

        private string m_Text;
        internal NodesCollection m_ParentNodes;

        /// <summary>A link node (and the root, whose type the tree sets).</summary>
        public Node(string text, string url, object source)
        {
            Type = EType.Url;
            m_Text = text;
            Url = url;
            Source = source;
        }

        public Node(Channel ch, object source)
        {
            Type = EType.Channel;
            Channel = ch;
            Source = source;
        }

        public Node(string text, NodesCollection nodes, object source)
        {
            Type = EType.Folder;
            m_Text = text;
            Nodes = nodes;
            nodes.Parent = this;
            Source = source;
        }

        /// <summary>
        /// A channel node shows the channel's caption; renaming it renames the channel and marks
        /// the caption as the user's.
        /// </summary>
        public string Text
        {
            get { return Type == EType.Channel ? Channel.m_Caption : m_Text; }
            set
            {
                if (Type == EType.Channel)
                {
                    Channel.m_Caption = value;
                    Channel.m_UserChangedFlags |= EUserChangedFlags.Caption;
                }
                else
                    m_Text = value;
            }
        }

        public NodesCollection ParentNodes { get { return m_ParentNodes; } }

        public Node Parent { get { return m_ParentNodes == null ? null : m_ParentNodes.Parent; } }

        public bool IsTopLevel
        {
            get
            {
                Node p = Parent;
                return p != null && p.Type == EType.Root;
            }
        }

        /// <summary>Position in the parent's collection; -1 when the node is in none.</summary>
        public int Index { get { return m_ParentNodes == null ? -1 : m_ParentNodes.IndexOf(this); } }

        public ChannelTree ParentChannelTree
        {
            get
            {
                Node n = Parent;
                while (n != null && !(n is ChannelTree))
                    n = n.Parent;
                return (ChannelTree)n;
            }
        }
    }
}
