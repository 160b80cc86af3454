/*
 * Four device states, from NotStarted, the default zero value, to Error.
 */
namespace BaseEngine.DeviceInfo
{
    public enum EState
    {
        NotStarted,
        Started,
        Busy,
        Error,
    }
}
