using System;
using ProvidersEngine;

/// <summary>
/// The providers engine's state: set by ProvidersEngineInterface.Init and kept until the next Init.
/// </summary>
public class PEMain
{
    public static PEMain st;
    public ProvidersEngine.InitParameters InitParameters;

    /// <summary>
    /// Logs through the host's back API; without one the line goes to the console.
    /// </summary>
    internal void Log(string s)
    {
        if (InitParameters != null && InitParameters.BackApi != null)
            InitParameters.BackApi.BackApi_Log(s);
        else
            Console.WriteLine(s);
    }
}
