using System.Collections.Specialized;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// This is a collection of all the header and other info associated 
	/// with a given html report. As in should a title be included, should the date or login name
	/// be included
	/// </summary>
	public class HtmlReportTableInfo
	{
		/// <summary>
		/// The arrays HTMLLabels, and HTMLInfos are a one to one matching set. 
		/// <br>That is HTMLLabels[1] types the info in HTMLInfos[1]</br>
		/// <br>this can be repeatedly used to add many different labels and </br>
		/// <br>there info. The most used being... </br>
		/// <br>    "Report Name:               ",  ReportName</br>
		/// <br>    "Report Filter Used:        ",  ReportFilter</br>
		/// <br>    "Run Time                   ",  Time report was run</br> 
		/// <br>    "User                       ",  User</br> 
		/// <br>    "---------------------------",  "---------------" </br> 
		/// </summary>
		public StringCollection HTMLLabels = new StringCollection();
		/// <summary>
		/// Entries pair by index with HTMLLabels, so add to both in the same order and keep their
		/// counts equal. Both start empty rather than null, but callers can reassign them.
		/// </summary>
		public StringCollection HTMLInfos = new StringCollection();

		/// <summary>
		/// This is the title that will be printed as the web pages Title
		/// </summary>
		public string HTMLPageTitle;
	}
}
