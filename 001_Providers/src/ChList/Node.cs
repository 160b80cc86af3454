using System;
using System.Collections.Generic;
using BaseTypes;

namespace ChList
{
    public class Node
    {
        public Node(string text, string url, object source) { }
        public Node(Channel ch, object source) { }
        public Node(string text, NodesCollection nodes, object source) { }
        public EType Type;
        public NodesCollection Nodes;
        public Channel Channel;
        public string Text;
        public string Url;
        public object Source;
        public ChannelTree ParentChannelTree;
        public bool IsTopLevel;
        public int Index;
        public Node Parent;
        public NodesCollection ParentNodes;
        public enum EType
        {
            Root,
            Folder,
            Channel,
            Url,
        }
    }
}
