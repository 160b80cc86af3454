using System;
using System.Collections.Generic;

namespace BaseTypes
{
    /// <summary>
    /// A device's ID as the device list reports it (DeviceInfo.m_ID); nothing reads its parts.
    /// </summary>
    public struct DeviceIDWT
    {
    }
}
