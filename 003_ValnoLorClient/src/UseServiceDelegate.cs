namespace ValnoLor.Client
{
    /// <summary>
    /// The work RebelService.Use runs on a fresh service channel.
    /// </summary>
    public delegate void UseServiceDelegate<T>(T proxy);
}
