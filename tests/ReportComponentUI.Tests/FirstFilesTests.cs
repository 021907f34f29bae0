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
		/// <summary>
		/// A slot is found in its source's enum whatever the case; an unknown source or slot, or none, gives -1, and
		/// a slot outside the group gives no object (a column on a slot its source lacks comes out blank).
		/// </summary>
		[Fact]
		public void ObjectGroupFindsTheSlotOfTheSourcesEnumOrNone()
		{
			Assert.Equal((int)IOPointListObjType.POINT, ObjectGroup.GetObjectIndex("point", "iolist"));
			Assert.Equal(-1, ObjectGroup.GetObjectIndex("VARIABLE", "NO_SUCH_LIST"));
			Assert.Equal(-1, ObjectGroup.GetObjectIndex("NO_SUCH_SLOT", "SYMBOLLIST"));
			Assert.Equal(-1, ObjectGroup.GetObjectIndex("", "SYMBOLLIST"));
			ObjectGroup group = new ObjectGroup("a", "b");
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
