using System;
using System.Collections.Generic;

namespace MeldaTraNet
{
    public class CMyOptions
    {
        public static CMyOptions _m;
        public UIOptions UI;
    }
}
