namespace QuataTro.UI.Reports
{
	/// <summary>
	/// The outcome of Report.ImportReport.
	/// </summary>
	public enum ReportImportResults
	{
		Unknown,
		Successful,
		BadData,
		Warning,
		BadDataAndWarning,
		IoRepImpSuccess,
	}

	/// <summary>
	/// The kind of report that Report.ImportReport reads.
	/// </summary>
	public enum ReportType
	{
		FilterReport,
		SummaryReport,
	}
}
