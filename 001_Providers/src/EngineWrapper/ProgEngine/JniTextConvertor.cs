using System;
using System.Collections.Generic;
using BaseEngine;
using BaseTypes;

namespace EngineWrapper.ProgEngine
{
    public static class JniTextConvertor
    {
        public static MediaProperties JniToMediaProperties(string text) { throw new NotImplementedException(); }
        public static List<string> MySplit(string text) { throw new NotImplementedException(); }
        public static List<string> MySplit(string text, string separator) { throw new NotImplementedException(); }
        public static Channel JniToChannel(string text) { throw new NotImplementedException(); }
        public static string JniFromChannel(Channel ch) { throw new NotImplementedException(); }
    }
}
