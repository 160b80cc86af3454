/*
 * Describes a device module: an identity made of a name plus sub-ID, author, DLL and interface
 * versions, capability and state flags, and a device ID.
 */
using BaseTypes;
using System;

namespace BaseEngine.DeviceInfo
{
    public class DevDllNameID
    {
        public string DllNameID;      // "ngene"
        public ushort SubID;

        /// <summary>
        /// Matches only when both the name and the sub-ID are equal. d must not be null, or this
        /// throws NullReferenceException.
        /// </summary>
        public bool StrictSame(DevDllNameID d)
        {
            return d.DllNameID == DllNameID && d.SubID == SubID;
        }
    }

    public class DeviceInfo
    {
        public string m_Name2;
        public DevDllNameID m_DllNameID ; // "ngene",0
        public string m_Author;
        public int m_Version; 	          // Version of Dll
        public int m_ApiVersion;         // Interface version
        public ECaps m_Caps; 
        public EState m_State; 

        public DeviceIDWT m_ID;
                    
        public DeviceInfo()
        {
            
        }

        public DeviceInfo(DeviceIDWT devID)
        {
            m_ID = devID;
        }
    }
}
