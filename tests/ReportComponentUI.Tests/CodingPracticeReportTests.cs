using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.UI.Sys;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The coding practice report on the sample Mark VIe device, which holds a case and a non-case of each rule:
	/// the rows HTMLCodingPracticeReport finds, and the page, CSV and links of HTMLReportWindow built from them.
	/// </summary>
	public class CodingPracticeReportTests
	{
		/// <summary>
		/// One set of flags covers the private static and instance fields, methods and nested types
		/// reached by reflection in this class.
		/// </summary>
		private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

		/// <summary>The data rows of one report type, as HTMLCodingPracticeReport.CreateReport adds them; the link
		/// locators go into the given dictionary.</summary>
		private static ArrayList DataRows(IDevice device, string reportType, StringDictionary locators)
		{
			Type report = typeof(HTMLCodingPracticeReport);
			// The field is static, so it has to be set before each AddDataToTable call; the
			// dictionary set last is the one that receives the locators.
			report.GetField("m_LocatorStrings", Private).SetValue(null, locators);
			ArrayList rows = new ArrayList();
			// The enum is parsed by member name, so a report type it lacks throws
			// ArgumentException.
			object type = Enum.Parse(report.GetNestedType("CodingPracticeReportType", Private), reportType);
			// The call passes a null target, so AddDataToTable is static; anything it throws
			// arrives wrapped in a TargetInvocationException.
			report.GetMethod("AddDataToTable", Private).Invoke(null, new object[] { device, rows, type });
			return rows;
		}

		/// <summary>
		/// An object of a toolbox interface whose properties answer from a table (null for one not in it): the
		/// device model as the toolbox may give it, where the stand-in's differs.
		/// </summary>
		private class Fake : RealProxy
		{
			private readonly Dictionary<string, object> m_Properties;

			private Fake(Type type, Dictionary<string, object> properties) : base(type)
			{
				m_Properties = properties;
			}

			public static T Of<T>(Dictionary<string, object> properties)
			{
				// Every call on the returned object, property getters included, goes to Invoke
				// below.
				return (T)new Fake(typeof(T), properties).GetTransparentProxy();
			}

			public override IMessage Invoke(IMessage message)
			{
				IMethodCallMessage call = (IMethodCallMessage)message;
				object value;
				// A getter comes in as "get_Name", and dropping the prefix gives the table key; a
				// name missing from the table leaves value null, which becomes the return value.
				m_Properties.TryGetValue(call.MethodName.Replace("get_", ""), out value);
				// This is a plain return with no out arguments, so methods with out parameters are
				// not served.
				return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
			}
		}

		/// <summary>
		/// The first cell is the row kind as the report reads it: "CH" caption, "H" headings, "D"
		/// data; a lone "T" row sits between the two tables.
		/// </summary>
		private static StringCollection Row(params string[] cells)
		{
			StringCollection row = new StringCollection();
			row.AddRange(cells);
			return row;
		}

		/// <summary>A report window (not shown) with the Unwritten Variables and the Unused I/O (with spares) tables.</summary>
		private static HTMLReportWindow TwoTableWindow(ControllerFrameWnd frame)
		{
			StringDictionary locators = new StringDictionary();
			ArrayList rows = new ArrayList { Row("CH", "Unwritten Variables"), Row("H", "Variable", "Data Type", "Where Used", "Description") };
			rows.AddRange(DataRows(frame.Device, "UnwrittenVars", locators));
			rows.Add(Row("T"));
			rows.Add(Row("CH", "Unused I/O"));
			// The trailing space in "IO Point " is kept, and the CSV test expects it as "IO Point
			// ,".
			rows.Add(Row("H", "IO Point ", "Module Name", "Module Location", "TB Name", "Hardware Form", "Connected Variable", "Description"));
			rows.AddRange(DataRows(frame.Device, "UnusedIO", locators));

			// The title becomes the first line of the CSV.
			HTMLReportWindow window = new HTMLReportWindow("Coding Practice Reports for G1 (Plant1)", frame.Device, frame);
			// The locators gathered by both DataRows calls go to the window; the link tests locate
			// through them.
			window.LocatorStrings = locators;
			window.SelectedReports = new[] { "Unwritten Variables", "Unused I/O" };
			window.ReportHeader = "Coding Practice Report(s)";
			window.PopulateHtmlReport(rows);
			return window;
		}

		private static string Field(HTMLReportWindow window, string name)
		{
			// GetField returns null for a renamed field, so a rename fails here with a
			// NullReferenceException.
			return (string)typeof(HTMLReportWindow).GetField(name, Private).GetValue(window);
		}

		/// <summary>The file File > Save As HTML writes, named in its save dialog.</summary>
		private static byte[] SavedHtml(HTMLReportWindow window)
		{
			// The name is unique, so runs cannot collide; the file is deleted once it has been
			// read.
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".html");
			// SaveAsHTML opens a modal save dialog. The handler finds the file-name box by the
			// prompt text it starts with and fills it in while the invoke waits.
			TestHelpers.AnswerModalForm(() => typeof(HTMLReportWindow).GetMethod("SaveAsHTML", Private).Invoke(window, null), dialog =>
			{
				TestHelpers.Descendants(dialog).OfType<ComboBox>().Single(box => box.Text == ReportComponentUIResources.SaveAsHTMLFilePrmptName).Text = file;
				TestHelpers.Descendants(dialog).OfType<Button>().Single(button => button.Text == "Save").PerformClick();
			});
			byte[] saved = File.ReadAllBytes(file);
			File.Delete(file);
			return saved;
		}

		/// <summary>
		/// Within one report type the expected rows are ';'-separated and in order; each row's
		/// cells are '|'-separated, so an empty cell shows as "||" (e.g. "MB40001|||MB40001").
		/// </summary>
		[Theory]
		[InlineData("UnwrittenVars", "Main.PermissiveOK|BOOL|Main.Task1.Enable|Start permissive")]
		[InlineData("MultipleWrites", "Main.SpeedRef|REAL|Main.Task1.MOVE_2.OUT||||Speed reference;Main.SpeedRef|REAL|MB40001|||MB40001|Speed reference")]
		[InlineData("MultipleOutAssignedVar", "TripCmd|BOOL|DistributedIO.PSCAH1A.Port1.PDOAH1B.TRLYH1B.DigitalOut01|Trip command;TripCmd|BOOL|DistributedIO.PSCAH1A.Port1.PDOAH1B.TRLYH1B.DigitalOut02|Trip command")]
		[InlineData("UnusedIO", "PAICH1A.TBAIH1C.AnalogInput02|PAICH1A_1|C1-R2|TBAIH1C|Simplex|LubePress|;PAICH1A.TBAIH1C.AnalogInput03|PAICH1A_1|C1-R2|TBAIH1C|Simplex||Spare input")]
		[InlineData("UnusedIOWithVarConnected", "PAICH1A.TBAIH1C.AnalogInput02|PAICH1A_1|C1-R2|TBAIH1C|Simplex|LubePress|")]
		public void EachReportListsExactlyTheSampleObjectsThatBreakItsRule(string reportType, string expected)
		{
			// not listed: MaxTemp (a constant), HornCmd (one output), FuelDemand (written once), AnalogInput01 (used),
			// AuxInput01 (on an aux board that is not connected)
			ArrayList rows = DataRows(TestHelpers.Device(), reportType, new StringDictionary());
			// Skip(1) drops the row-kind cell before the cells are joined.
			Assert.Equal(expected.Split(';'), rows.Cast<StringCollection>().Select(row => string.Join("|", row.Cast<string>().Skip(1))));
			Assert.All(rows.Cast<StringCollection>(), row => Assert.Equal("D", row[0]));
		}

		/// <summary>Unused I/O without spares passes over a point whose connected variable has no child connection array
		/// (the toolbox gives null for it).</summary>
		[Fact]
		public void UnusedIOWithoutSparesPassesOverAVariableWithoutChildConnections()
		{
			// The variable's table is empty, so every property it has, including the child
			// connection array, returns null. The chain is device, DistributedIO, LanModules,
			// SelectedTerminalBoard, TerminalBoardPoints, ConnectedVariable.
			IPoint point = Fake.Of<IPoint>(new Dictionary<string, object> { { "ConnectedVariable", Fake.Of<IControllerVariable>(new Dictionary<string, object>()) } });
			ITerminalBoard board = Fake.Of<ITerminalBoard>(new Dictionary<string, object> { { "AuxPosition", 0 }, { "TerminalBoardPoints", new[] { point } } });
			ILanModule module = Fake.Of<ILanModule>(new Dictionary<string, object> { { "SelectedTerminalBoard", board } });
			IDistributedIO io = Fake.Of<IDistributedIO>(new Dictionary<string, object> { { "LanModules", new ArrayList { module } } });
			IControllerDevice device = Fake.Of<IControllerDevice>(new Dictionary<string, object> { { "DistributedIO", io } });
			// The null array must neither throw nor yield a row.
			Assert.Empty(DataRows(device, "UnusedIOWithVarConnected", new StringDictionary()));
		}

		[Fact]
		public void OptionsDialogHandsOutTheChosenReports()
		{
			using (HTMLCodingPracticeDlg dialog = new HTMLCodingPracticeDlg("MarkVIe"))
			{
				// Shown without ShowDialog, which would block the test before it could click
				// anything.
				dialog.Show();
				// every option starts checked; unchecking Unused I/O unchecks Show Spares
				((CheckBox)typeof(HTMLCodingPracticeDlg).GetField("chkBoxUnusedIO", Private).GetValue(dialog)).Checked = false;
				((Button)typeof(HTMLCodingPracticeDlg).GetField("btnViewReport", Private).GetValue(dialog)).PerformClick();
				Assert.Equal(DialogResult.OK, dialog.DialogResult);
				Assert.True(dialog.IsUnwrittenVarsSelected && dialog.IsMultipleWritVarsSelected && dialog.IsMultiOutAssignedVarSelected);
				// ISUnusedIOSelected is spelt as the member is.
				Assert.False(dialog.ISUnusedIOSelected || dialog.IsShowSparesSelected);
			}
		}

		[Fact]
		public void PageLinksAreTheJavaScriptAnchorsThatSaveAsHtmlRemoves()
		{
			using (HTMLReportWindow window = TwoTableWindow(TestHelpers.Frame()))
			{
				string page = Field(window, "m_HtmlReport");
				Assert.Contains("<TD class=\"data\"><A href=\"JavaScript:\">Main.Task1.Enable</A></TD>", page);
				Assert.Contains("<TD class=\"data\"><A href=\"JavaScript:\">PAICH1A.TBAIH1C.AnalogInput03</A></TD>", page);
				// Splitting on the table tag gives one more part than there are tables, so
				// subtracting one counts them: two, one per selected report.
				Assert.Equal(2, page.Split(new[] { "<TABLE border=\"1\"" }, StringSplitOptions.None).Length - 1);

				string saved = Encoding.UTF8.GetString(SavedHtml(window));
				// The anchors are removed whole, and the link text stays as a plain cell, as the
				// LubePress check shows.
				Assert.DoesNotContain("JavaScript", saved, StringComparison.OrdinalIgnoreCase);
				Assert.Contains("<TD class=\"data\">LubePress</TD>", saved);
			}
		}

		/// <summary>The saved page, read in the charset it declares, holds text outside Latin-1 as the report does.</summary>
		[Fact]
		public void SavedPageReadsBackInTheCharsetItDeclares()
		{
			using (ControllerFrameWnd frame = TestHelpers.Frame())
			using (HTMLReportWindow window = new HTMLReportWindow("Отчёт G1", frame.Device, frame))
			{
				window.SelectedReports = new[] { "Unused I/O" };
				// A two-cell heading is enough here; only the title and one data cell are checked.
				window.PopulateHtmlReport(new ArrayList { Row("CH", "Unused I/O"), Row("H", "IO Point ", "Description"), Row("D", "PAICH1A.TBAIH1C.AnalogInput03", "Резервный вход") });
				byte[] saved = SavedHtml(window);
				// The meta tag is read as ASCII to find the declared charset. If no declaration is
				// found, GetEncoding fails the test.
				string charset = Regex.Match(Encoding.ASCII.GetString(saved), "charset=([\\w-]+)").Groups[1].Value;
				string page = Encoding.GetEncoding(charset).GetString(saved);
				Assert.Contains("<TITLE>Отчёт G1", page);
				Assert.Contains("<TD class=\"data\">Резервный вход</TD>", page);
			}
		}

		[Fact]
		public void CsvHoldsEachTableUnderItsTitle()
		{
			using (HTMLReportWindow window = TwoTableWindow(TestHelpers.Frame()))
			{
				// Lines are CRLF-separated, and each ends with a comma after its last cell.
				string[] lines = Field(window, "m_CsvReport").Split(new[] { "\r\n" }, StringSplitOptions.None);
				Assert.Equal("Coding Practice Reports for G1 (Plant1),", lines[0]);
				Assert.StartsWith("Coding Practice Report(s),", lines[1]);
				// After the title and header lines come two blank lines. Each table then gives its
				// caption, headings and data, and one blank line separates the tables. An empty
				// cell shows as ",,".
				Assert.Equal(new[]
				{
					"", "", "Unwritten Variables,", "Variable,Data Type,Where Used,Description,",
					"Main.PermissiveOK,BOOL,Main.Task1.Enable,Start permissive,",
					"", "Unused I/O,", "IO Point ,Module Name,Module Location,TB Name,Hardware Form,Connected Variable,Description,",
					"PAICH1A.TBAIH1C.AnalogInput02,PAICH1A_1,C1-R2,TBAIH1C,Simplex,LubePress,,",
					"PAICH1A.TBAIH1C.AnalogInput03,PAICH1A_1,C1-R2,TBAIH1C,Simplex,,Spare input,",
				}, lines.Skip(2));
			}
		}

		[Fact]
		public void CsvKeepsACellWithACommaAsOneField()
		{
			ControllerFrameWnd frame = TestHelpers.Frame();
			StringDictionary locators = new StringDictionary();
			// rows[3] is the second data row (after CH and H), AnalogInput03; cell 7 is its
			// Description because cell 0 is "D".
			ArrayList rows = new ArrayList { Row("CH", "Unused I/O"), Row("H", "IO Point ", "Module Name", "Module Location", "TB Name", "Hardware Form", "Connected Variable", "Description") };
			rows.AddRange(DataRows(frame.Device, "UnusedIO", locators));
			((StringCollection)rows[3])[7] = "Spare input, \"channel 3\"";
			using (HTMLReportWindow window = new HTMLReportWindow("Coding Practice Reports for G1 (Plant1)", frame.Device, frame))
			{
				window.LocatorStrings = locators;
				window.SelectedReports = new[] { "Unused I/O" };
				window.PopulateHtmlReport(rows);

				// A cell holding a comma is quoted, with inner quotes doubled: Spare input,
				// "channel 3" becomes "Spare input, ""channel 3""".
				Assert.Contains("PAICH1A.TBAIH1C.AnalogInput03,PAICH1A_1,C1-R2,TBAIH1C,Simplex,,\"Spare input, \"\"channel 3\"\"\",",
					Field(window, "m_CsvReport").Split(new[] { "\r\n" }, StringSplitOptions.None));
			}
		}

		/// <summary>
		/// A link locates what the report recorded for it: an unused point, its connected variable, the pin that
		/// reads an unwritten variable; a text that is no link leaves the frame as it was.
		/// </summary>
		[Fact]
		public void ClickedLinkIsLocatedInTheFrame()
		{
			using (ControllerFrameWnd frame = TestHelpers.Frame())
			using (HTMLReportWindow window = TwoTableWindow(frame))
			{
				// Each click passes the link's text, and the frame shows what it located in its
				// first control.
				MethodInfo locate = typeof(HTMLReportWindow).GetMethod("LocateSelectedItem", Private);
				Func<string, string> click = link =>
				{
					locate.Invoke(window, new object[] { link });
					return frame.Controls[0].Text;
				};
				Assert.StartsWith("Located Point AnalogInput02", click("PAICH1A.TBAIH1C.AnalogInput02"));
				Assert.StartsWith("Located ProgramVariable LubePress", click("LubePress"));
				Assert.StartsWith("Located PinVariable Enable", click("Main.Task1.Enable"));
				// BOOL is a data-type cell and no link, so the frame keeps showing Enable from the
				// click before.
				Assert.StartsWith("Located PinVariable Enable", click("BOOL"));
			}
		}

		/// <summary>
		/// The browser loads the page after PopulateHtmlReport returns, into a new document: a click on a link of the
		/// loaded page locates it in the frame.
		/// </summary>
		[Fact]
		public void ALinkClickedInTheLoadedPageIsLocatedInTheFrame()
		{
			using (ControllerFrameWnd frame = TestHelpers.Frame())
			using (HTMLReportWindow window = TwoTableWindow(frame))
			{
				// Showing the window gives the browser a handle, so it can load the page.
				window.Show();
				WebBrowser browser = (WebBrowser)typeof(HTMLReportWindow).GetField("m_WbReportClientArea", Private).GetValue(window);
				// Messages are pumped for up to 500 × 10 ms, about 5 s; the loop stops early once
				// a document exists.
				for (int i = 0; i < 500 && browser.Document == null; i++)
				{
					Application.DoEvents();
					Thread.Sleep(10);
				}
				// The browser's laid-out text elements, read from the private m_Lines declared on
				// SHDocVw.HtmlTextView.
				List<List<SHDocVw.HtmlTextElement>> lines = (List<List<SHDocVw.HtmlTextElement>>)typeof(SHDocVw.HtmlTextView).GetField("m_Lines", Private).GetValue(browser);
				// Single requires LubePress to appear exactly once as a link; the same text
				// without an Href is passed over.
				SHDocVw.HtmlTextElement link = lines.SelectMany(line => line).Single(element => element.InnerText == "LubePress" && element.Href != null);
				// what a mouse click on the link does
				typeof(WebBrowser).GetMethod("OnElementClick", Private).Invoke(browser, new object[] { link });
				Assert.StartsWith("Located ProgramVariable LubePress", frame.Controls[0].Text);
			}
		}
	}
}
