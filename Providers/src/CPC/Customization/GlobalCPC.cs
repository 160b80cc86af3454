/*
 * IsWinCodecsMode goes to the engine as "wincodecs"; CpcPlatform defaults to Windows.
 */
namespace CPC.Customization
{
    public static class GlobalCPC
    {
        public static bool IsWinCodecsMode;
        public static ECpcPlatform CpcPlatform;
    }
}
