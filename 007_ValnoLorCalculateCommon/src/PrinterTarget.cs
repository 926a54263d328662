namespace ValnoLor.Calculate.Common
{
    /// <summary>
    /// Where a Printer message goes.
    /// </summary>
    public enum PrinterTarget
    {
        Log,
        MessageBox,
        StatusBar
    }
}
