namespace BaseEngine
{
    /// <summary>
    /// Kind of module list asked from the engine (EnAPI_Devices_GetList, Module_Set).
    /// </summary>
    public enum EModuleListType
    {
        Devices,
        Codecs,
        CAModules,
    }
}
