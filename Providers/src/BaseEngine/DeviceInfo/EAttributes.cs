namespace BaseEngine.DeviceInfo
{
    /// <summary>
    /// Attributes asked through EnApi_Device_StaticCheckAttributes.
    /// </summary>
    public enum EAttributes
    {
        CI,
        Diseqc12,
        BlindScan,
        MultiStream,
    }
}
