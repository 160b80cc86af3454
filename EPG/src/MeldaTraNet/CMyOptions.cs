namespace MeldaTraNet
{
    /// <summary>
    /// Application options the guide views read; one instance for the process.
    /// </summary>
    public class CMyOptions
    {
        public static CMyOptions _m = new CMyOptions();

        public UIOptions UI = new UIOptions();
    }
}
