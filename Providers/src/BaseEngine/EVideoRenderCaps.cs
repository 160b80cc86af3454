/*
 * Whether a video render capability is supported; two values only.
 */
namespace BaseEngine
{
    public enum EVideoRenderCaps
    {
        VRC_NotSupported,
        VRC_Supported,
    }
}
