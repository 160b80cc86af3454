using System;
using System.Collections.Generic;

namespace ChList
{
    /// <summary>
    /// The control that shows a channel tree. A UI hands it to ChannelList.SetUiChannelTree with
    /// the tree it shows; the tree then asks it for the selection and tells it to redraw.
    /// </summary>
    public interface IUIChannelTree
    {
        void TotalRecreate();
        void BeginUpdate();
        void EndUpdate();
        List<Node> GetSelectedNodes();
        void SelectNodes(List<Node> nodes);
        void SelectNode(Node node);
        /// <summary>Redraws the given nodes, or all of them when null.</summary>
        void RefreshDataInNodes(List<Node> nodesOrNull);
    }
}
