using System;
using QuataTro.UI.Reports;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The report-building slots, the HTML helper and the find dialog.
	/// </summary>
	public class FirstFilesTests
	{
		[Theory]
		[InlineData("SYMBOL", "SYMBOLLIST", 0)]
		[InlineData("point", "iolist", (int)IOPointListObjType.POINT)]
		[InlineData("PIN", "PINLIST", (int)PinListObjType.PIN)]
		[InlineData("VARIABLE", "NO_SUCH_LIST", -1)]
		[InlineData("NO_SUCH_SLOT", "SYMBOLLIST", -1)]
		[InlineData("", "SYMBOLLIST", -1)]
		public void GetObjectIndexFindsTheSlotOfTheSourcesEnum(string slot, string source, int expected)
		{
			Assert.Equal(expected, ObjectGroup.GetObjectIndex(slot, source));
		}

		[Fact]
		public void GetObjectGivesNullOutsideTheGroup()
		{
			ObjectGroup group = new ObjectGroup("a", "b");
			Assert.Equal("b", group.GetObject(1));
			Assert.Null(group.GetObject(2));
			Assert.Null(group.GetObject(-1));
		}

		[Fact]
		public void GetHTMLElementTagQuotesEachAttributeValue()
		{
			HtmlReportUtility util = new HtmlReportUtility();
			Assert.Equal("<TD>", util.GetHTMLElementTag("td", "  "));
			Assert.Equal("<TABLE border=\"1\" width=\"100%\">", util.GetHTMLElementTag("table", "border=1 width=100%"));
		}

		[Fact]
		public void FindDialogRaisesFindNextWithItsOptions()
		{
			using (FindDialog dialog = new FindDialog())
			{
				int raised = 0;
				dialog.FindNext += delegate { raised++; };
				dialog.FindText = "x";
				dialog.FindText = "";
				Assert.False(dialog.FindTextButtonEnabled);
				dialog.FindText = "pump";
				Assert.True(dialog.FindTextButtonEnabled);
				dialog.MatchCase = true;
				dialog.FindDown = false;
				dialog.Show();
				dialog.PerformNext();
				Assert.Equal(1, raised);
				Assert.Equal("pump", dialog.FindText);
				Assert.True(dialog.MatchCase);
				Assert.False(dialog.MatchWholeWord);
				Assert.False(dialog.FindDown);
			}
		}
	}
}
