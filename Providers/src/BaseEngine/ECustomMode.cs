namespace BaseEngine
{
    /// <summary>
    /// Customised engine build the pre-init runs in; None is the standard engine.
    /// </summary>
    public enum ECustomMode
    {
        None,
    }
}
