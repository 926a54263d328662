namespace ValnoLor.Common.Delegates
{
    /// <summary>
    /// A method taking one bool, for Control.BeginInvoke from other threads.
    /// </summary>
    public delegate void BoolDelegate(bool value);
}
