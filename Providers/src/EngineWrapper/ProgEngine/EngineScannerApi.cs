namespace EngineWrapper.ProgEngine
{
    /// <summary>
    /// Scanner call-backs (EnginePlatformApiCPCImp._ScannerAPI): the engine reports each transponder
    /// it has tuned for a scan (EnAPI_Scanner_ScanTransponder).
    /// </summary>
    public class EngineScannerApi
    {
        public delegate void AfterScanTransponderHandler(bool signalLocked);

        public event AfterScanTransponderHandler AfterScanTransponder;

        public void DoAfterScanTransponder(bool signalLocked)
        {
            AfterScanTransponder?.Invoke(signalLocked);
        }
    }
}
