using System;
using System.Collections.Generic;
using ProvidersEngine;

public class PEMain
{
    public static PEMain st;
    public ProvidersEngine.InitParameters InitParameters;
}
