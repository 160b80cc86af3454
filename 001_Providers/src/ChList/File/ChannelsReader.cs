using System;
using System.Collections.Generic;
using BaseTypes;
using BaseTypes.ChannelsTreeFormat;
using NoPCL;

namespace ChList.File
{
    public static class ChannelsReader
    {
        public static void SaveTree(PclFile file, TreeParams prms, List<TreeNode> nodes) { throw new NotImplementedException(); }
        public static bool LoadTree(PclFile file, out TreeParams prms, List<TreeNode> nodes) { throw new NotImplementedException(); }
        public static List<Channel> Load(PclFile file) { throw new NotImplementedException(); }
    }
}
