namespace ValnoLor.Common.Delegates
{
    /// <summary>
    /// A method without arguments, for Control.BeginInvoke from other threads.
    /// </summary>
    public delegate void VoidDelegate();
}
