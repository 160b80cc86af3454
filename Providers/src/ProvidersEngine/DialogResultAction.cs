namespace ProvidersEngine
{
    /// <summary>
    /// Run by an options dialog once the user has accepted it.
    /// </summary>
    public delegate void DialogResultAction();
}
