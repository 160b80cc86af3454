using BaseTypes;

namespace BaseEngine
{
    /// <summary>
    /// A tuner source that can receive a channel: the device, its tuner type and name. A list of
    /// them goes with every set-channel call (see JniTextConvertor.JniFromProviderParams).
    /// </summary>
    public class ProviderParams
    {
        public DeviceID m_DevID;
        public ETunerTypes m_TunerType;
        public string m_Name;
    }
}
