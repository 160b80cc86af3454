using System;
using System.Collections.Generic;

namespace ChList
{
    public interface IUIChannelTree
    {
        void TotalRecreate();
        void BeginUpdate();
        void EndUpdate();
        List<Node> GetSelectedNodes();
        void SelectNodes(List<Node> nodes);
        void SelectNode(Node node);
        void RefreshDataInNodes(List<Node> nodesOrNull);
    }
}
