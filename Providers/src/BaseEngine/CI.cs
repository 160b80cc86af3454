using System.Collections.Generic;

namespace BaseEngine
{
    /// <summary>
    /// Common interface (CAM) hub: the engine's CI menu, slot status and input requests reach the
    /// UI through these hooks (DirectEngineApiBackApiOwner decodes them).
    /// </summary>
    public class CI
    {
        public enum ECamSlotStatus
        {
            Empty,
            Initialising,
            Ready,
            Error,
        }

        public class Menu
        {
            public bool m_bIsMenu;
            public string m_Header;
            public string m_SubHeader;
            public string m_ButtomLine;
            public List<string> m_Items = new List<string>();
        }

        public delegate void UpdateMenuHandler(Menu menu);
        public delegate void StatusTextHandler(int slot, ECamSlotStatus status, string text);
        public delegate void RequestInputHandler(int slot, bool blind, int answerLength);

        public static UpdateMenuHandler OnUpdateMenu;
        public static StatusTextHandler OnStatusText;
        public static RequestInputHandler OnRequestInput;
    }
}
