namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Standard update strategies for creating archives.
	/// </summary>
	public enum FileUpdateMode
	{
		/// <summary>
		/// Perform updates safely generating a new intermediate archive.
		/// If an error occurs during the update process the original archive remains in tact although its not updated.
		/// </summary>
		Safe,

		/// <summary>
		/// Perform direct updates on the original archive.
		/// If an error occurs the archive may require rebuilding manually.
		/// </summary>
		Direct,
	}
}
