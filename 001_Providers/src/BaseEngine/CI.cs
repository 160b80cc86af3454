using System;
using System.Collections.Generic;

namespace BaseEngine
{
    public class CI
    {
        public static UpdateMenuHandler OnUpdateMenu;
        public static StatusTextHandler OnStatusText;
        public static RequestInputHandler OnRequestInput;
        public enum ECamSlotStatus
        {
        }
        public class Menu
        {
            public Menu() { }
            public bool m_bIsMenu;
            public string m_Header;
            public string m_SubHeader;
            public string m_ButtomLine;
            public List<string> m_Items;
        }
        public delegate void RequestInputHandler(int slot, bool blind, int answerLength);
        public delegate void StatusTextHandler(int slot, ECamSlotStatus status, string text);
        public delegate void UpdateMenuHandler(Menu menu);
    }
}
