using System.Drawing;
using System.Windows.Forms;
using QuataTro.UI.Reports;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The report's own resources: the default cell symbols and the message formats.
	/// </summary>
	public class ReportResourcesTests
	{
		[Fact]
		public void DefaultSymbolStripGivesTheThreeCellSymbolsAndMessagesFormat()
		{
			using (ImageList list = new ImageList())
			{
				// as Report builds its default image list: fail, pass, unverified (ReportDefaultSymbols)
				list.ImageSize = new Size(12, 12);
				list.Images.AddStrip(ReportComponentUIResources.ReportDefaultImageSymbols);
				Assert.Equal(3, list.Images.Count);
			}
			Assert.Equal("Comparing 'R' against 'S'.", string.Format(ReportComponentUIResources.AutoReconfigDiffCompareResult, "R", "S"));
		}
	}
}
