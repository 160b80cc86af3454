using System;
using System.Collections.Generic;

namespace BaseTypes
{
    /// <summary>
    /// Identifies a source device (tuner or network source). The top bit of All marks a network
    /// source (IPTV, online TV); 0 is the empty ID.
    /// </summary>
    public struct DeviceID
    {
        public const uint NetDeviceFlag = 0x80000000;

        public uint All;

        public DeviceID(uint all)
        {
            All = all;
        }

        public bool IsNetDevice { get { return (All & NetDeviceFlag) != 0; } }

        public int Compare(DeviceID other)
        {
            return All.CompareTo(other.All);
        }

        public bool IsEmpty()
        {
            return All == 0;
        }

        public static DeviceID Empty()
        {
            return new DeviceID(0);
        }
    }
}
