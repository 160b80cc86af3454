namespace BaseEngine
{
    /// <summary>
    /// One entry of a module list (device, codec or CA module) and whether it is enabled.
    /// </summary>
    public class ModuleInfo
    {
    }
}
