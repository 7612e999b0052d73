namespace PC_Update.i18n {
	/// <summary>
	/// These are the keys of the status texts that UpdateForm.RunUpdate shows.
	/// </summary>
	public enum TextIndex {
		CheckNewVersion,
		AlreayNewest,
		HttpDownloadError,
		ResourceUpdateMessageNetLinkFail,
		LoadingUnzip
	}
}
