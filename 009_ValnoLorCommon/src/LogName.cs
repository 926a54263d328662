namespace ValnoLor.Common
{
	/// <summary>
	/// Constant class with all loggers
	/// </summary>
	public static class LogName
	{
		/// <summary>
		/// Logger "Client"
		/// </summary>
		public const string Client = "Client";

		/// <summary>
		/// Logger "AutoSurf1"
		/// </summary>
		public const string AutoSurf1 = "AutoSurf1";

		/// <summary>
		/// Logger "AutoSurf2"
		/// </summary>
		public const string AutoSurf2 = "AutoSurf2";

		/// <summary>
		/// Logger "AutoSurf3"
		/// </summary>
		public const string AutoSurf3 = "AutoSurf3";
	}
}
