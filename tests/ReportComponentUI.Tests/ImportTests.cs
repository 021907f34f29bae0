/*
 * Imports small CSV reports into a device from the test helpers, then checks what the device now
 * holds, the result and changed flag the import reported, and which cells turned red. Each test
 * builds its CSV through the two Import overloads. These write a temporary file and pass it to
 * Report.ImportReport with the shared m_Errors context, and with m_Result and m_Changed by
 * reference. Find then looks up objects in the device. The constructor hooks m_Errors so that
 * m_ErrorLocator keeps the locator of the first recoverable error, which the bad-value tests
 * compare with the row's locator.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.Config;
using QuataTro.DocumentView;
using QuataTro.UI.Sys;
using QuataTro.Util;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// CSV reports imported into the sample Mark VIe device through Report.ImportReport, as ImportTestForm does.
	/// </summary>
	public class ImportTests
	{
		#region Private Fields
		/// <summary>
		/// Locators are pipe-separated Kind:Name steps; Point extends Module, so point rows and
		/// module-parameter rows sit under the same LAN module.
		/// </summary>
		private const string Module = "System:Plant1|Device:G1|LanModule:PAICH1A";
		private const string Point = Module + "|TerminalBoard:TBAIH1C|Point:AnalogInput01";
		/// <summary>
		/// Not readonly: the terminal-board-less test swaps in a device loaded from an edited copy
		/// of the helpers' device file before it imports.
		/// </summary>
		private IControllerDevice m_Device = TestHelpers.Device();
		private readonly ErrorContext m_Errors = new ErrorContext();
		private Locator m_ErrorLocator;
		/// <summary>
		/// ImportReport writes the outcome here by reference; it stays Unknown until then.
		/// </summary>
		private ReportImportResults m_Result = ReportImportResults.Unknown;
		/// <summary>
		/// Written by reference by ImportReport; tests expect false whenever no value in the device
		/// was altered.
		/// </summary>
		private bool m_Changed;
		#endregion

		public ImportTests()
		{
			// Only the first recoverable error is kept, so later errors in the same import cannot
			// overwrite the locator the bad-value theory compares; other error types are ignored.
			m_Errors.ErrorReported += (locator, type, message) =>
			{
				if (type == ErrorType.Recoverable && m_ErrorLocator == null)
					m_ErrorLocator = locator;
			};
		}

		/// <summary>Writes a CSV report to a temporary file and imports it.</summary>
		private Report Import(Action<string> write)
		{
			// GetTempFileName creates an empty file; write overwrites it, and the finally block
			// deletes it whether the import succeeds or throws.
			string path = Path.GetTempFileName();
			try
			{
				write(path);
				// Cast to Report so tests can read cell colours on the imported rows.
				return (Report)Report.ImportReport(path, m_Device, ReportType.FilterReport, m_Errors, ref m_Result, ref m_Changed);
			}
			finally
			{
				File.Delete(path);
			}
		}

		/// <summary>Imports a current-version CSV report: headings split by ',', cells by tabs.</summary>
		private Report Import(string headings, params string[] rows)
		{
			// Headings are written with ',' and cells with tabs, and both become the culture's
			// list separator; with ';' the heading "Locator,Raw Low" is written "Locator;Raw Low".
			// Because rows only have tabs replaced, a comma inside a cell stays text.
			string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			// The first line carries the version tag in parentheses and a title; each row,
			// including the last, ends with a newline.
			return Import(path => File.WriteAllText(path, "#(V03.01.00A) Import test\n" + headings.Replace(",", separator) + "\n" + string.Join("\n", rows).Replace("\t", separator) + "\n"));
		}

		private T Find<T>(string locator)
		{
			// A missing object comes back as null, which the unknown-locator cases rely on when T
			// is a reference type.
			return (T)m_Device.DistributedIO.Find(new Locator(locator), 2);
		}

		[Fact]
		public void ImportedCellsChangeTheDevice()
		{
			// One point row sets tag, bar code, screw cable and, through Config Type, the
			// InputType parameter; one module row sets HostIP through Config Label and Config
			// Value.
			Import("Locator,BarCode,Device Tag,Screw Name,Cable Number,Config Type,Config Label,Config Value",
				Point + "\ta765432\tTT-101A\tAI1H\tC-201\t+/-10V\t\t",
				Module + "|Parameter:HostIP\t\t\t\t\t\tHostIP\t192.168.101.120");

			Assert.Equal(ReportImportResults.Successful, m_Result);
			Assert.True(m_Changed);
			IPoint point = Find<IPoint>(Point);
			Assert.Equal("TT-101A", point.DeviceTag);
			Assert.Equal("C-201", point.Screws[0].CableNumber);
			// The lower-case bar code is stored upper-cased on each of the three bar codes of the
			// point's LAN module.
			Assert.Equal(new[] { "A765432", "A765432", "A765432" }, point.PointsLanModule.BarCodes);
			Assert.Equal("+/-10V", Find<IParameter>(Point + "|Parameter:InputType").Value);
			Assert.Equal("192.168.101.120", Find<IParameter>(Module + "|Parameter:HostIP").Value);
		}

		[Fact]
		public void ANewValueOfAPlainParameterIsAChange()
		{
			// The "Raw Low" heading lands on the point's Low_Input parameter.
			Import("Locator,Raw Low", Point + "\t2");

			Assert.Equal(ReportImportResults.Successful, m_Result);
			Assert.True(m_Changed);
			Assert.Equal("2", Find<IParameter>(Point + "|Parameter:Low_Input").Value);
		}

		[Fact]
		public void APointWithoutATerminalBoardTakesTheRestOfItsRow()
		{
			string device = Path.GetTempFileName();
			try
			{
				// Turning the InternalPoint element L3DIAG into a Point gives a point directly
				// under the LAN module, with no terminal board.
				File.WriteAllText(device, File.ReadAllText(TestHelpers.PathOf("MarkVIe.xml")).Replace("<InternalPoint Name=\"L3DIAG\"", "<Point Name=\"L3DIAG\""));
				m_Device = DeviceLoader.Load(device);
			}
			finally
			{
				File.Delete(device);
			}
			// The empty TB cells must not stop the Device Tag cell from applying.
			Import("Locator,TB Name,TB Hardware Form,Device Tag", Module + "|Point:L3DIAG\t\t\tDG-1");

			Assert.Equal(ReportImportResults.Successful, m_Result);
			Assert.Equal("DG-1", Find<IPoint>(Module + "|Point:L3DIAG").DeviceTag);
		}

		[Theory]
		[InlineData(Module + "|TerminalBoard:TBAIH1C")]
		[InlineData(Point + "9")]
		public void ARowOfAnotherObjectOrOfNoneLeavesThePointBeforeIt(string locator)
		{
			// The second and third rows name a terminal board or a point that does not exist;
			// their tags must not fall onto the first row's point. The first row repeats the tag
			// the point already holds, so nothing changes.
			Import("Locator,Device Tag", Point + "\tTT-101", locator + "\tXX-1", locator + "\tXX-2");

			Assert.Equal("TT-101", Find<IPoint>(Point).DeviceTag);
			Assert.False(m_Changed);
		}

		[Fact]
		public void AnOlderReportAsksOnceWhetherToImportIt()
		{
			int nAsked = 0;
			// A WinForms timer ticks on this thread, so it fires inside the modal loop of the
			// version question and answers Yes. The DialogResult check keeps a box already
			// answered from being counted again, so nAsked counts distinct questions.
			using (Timer timer = new Timer())
			{
				timer.Interval = 10;
				timer.Tick += delegate
				{
					Form box = Application.OpenForms.Cast<Form>().LastOrDefault(open => open.Modal);
					if (box != null && box.DialogResult == DialogResult.None)
					{
						nAsked++;
						box.DialogResult = DialogResult.Yes;
					}
				};
				timer.Start();
				string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
				// The V01.02.00B header marks the file as older; the second row proves both rows
				// imported after a single Yes.
				Import(path => File.WriteAllLines(path, new[] { "#(V01.02.00B) Import test", "Locator" + separator + "Device Tag",
					Point + separator + "TT-102", Module + "|TerminalBoard:TBAIH1C|Point:AnalogInput02" + separator + "PT-202" }));
			}

			Assert.Equal(1, nAsked);
			Assert.Equal(ReportImportResults.Successful, m_Result);
			Assert.Equal("PT-202", Find<IPoint>(Module + "|TerminalBoard:TBAIH1C|Point:AnalogInput02").DeviceTag);
		}

		[Fact]
		public void AnIoListSavedAndImportedBackChangesNothing()
		{
			using (ControllerFrameWnd frame = new ControllerFrameWnd(m_Device))
			using (ReportFrameWnd window = new ReportFrameWnd(m_Device, frame))
			{
				window.CreateReportFromXML((IControllerDoc)frame.ComponentDoc, frame, File.ReadAllText(TestHelpers.PathOf("IoListQuery.xml")));
				Report ioList = window.GetEmbeddedReport();
				// Set to the version the other tests write, so the saved list is read as current.
				ioList.ReportVersion = "V03.01.00A";
				// Re-importing the unchanged values must leave m_Changed false.
				Import(path => ioList.SaveAsCSV(path));
			}

			Assert.Equal(ReportImportResults.Successful, m_Result);
			Assert.False(m_Changed);
		}

		[Theory]
		[InlineData("Sense", Point, "1000", "Sense", "250", "Sense")]
		[InlineData("Config Value", Point + "|Parameter:InputType", "0-1mA", "InputType", "4-20mA", "Config Value")]
		[InlineData("Config Value", Module + "|Parameter:HostIP", "192.168.1", "HostIP", "3232261487", "Config Value")]
		[InlineData("BarCode", Point, "A12#456", "BarCodes", "A123456", "BarCode")]
		[InlineData("Device Tag", Point + "9", "TT-999", "Locator", null, "Locator")]
		[InlineData("Group Name", Point, "Cabinet2", "GroupName", "Cabinet1", "Group Name")]
		public void ABadOrLockedValueIsAnErrorAndLeavesTheDevice(string column, string locator, string value, string what, string old, string redColumn)
		{
			// what is both the Config Label cell and the switch key for the check below; the
			// report has a single data row, row 0.
			Report report = Import("Locator,Config Label," + column, locator + "\t" + what + "\t" + value);

			Assert.Equal(ReportImportResults.BadData, m_Result);
			Assert.False(m_Changed);
			Assert.True(m_Errors.HasError);
			Assert.False(m_Errors.HasWarning);
			Assert.Equal(locator, m_ErrorLocator.ToString());
			Assert.Equal(Color.Red, report.GetCellColor(0, redColumn));
			ILanModule module = Find<ILanModule>(Module);
			// Each case checks that the old value is still where that kind of value lives; for the
			// unknown locator, nothing may have been created.
			switch (what)
			{
				case "Sense":
					Assert.Equal(old, Find<IPoint>(Point).Senses[0].SelectedValue);
					break;
				case "BarCodes":
					Assert.Equal(new[] { old, old, old }, module.BarCodes);
					break;
				case "GroupName":
					Assert.Equal(old, module.GroupName);
					break;
				case "Locator":
					Assert.Null(Find<ILocatable>(locator));
					break;
				default:
					Assert.Equal(old, Find<IParameter>(locator).Value);
					break;
			}
		}

		[Theory]
		[InlineData("Sense", "1000")]
		[InlineData("Jumper Value", "Both")]
		[InlineData("BarCode", "A1234567")]
		public void ABadValueStopsOnlyItsOwnCellOfTheRow(string column, string value)
		{
			// The Cable Number cell before the bad cell must still land, and only the bad cell
			// turns red.
			Report report = Import("Locator,Jumpers,Screw Name,Cable Number," + column, Point + "\tJP1\tAI1H\tC-777\t" + value);

			Assert.Equal(ReportImportResults.BadData, m_Result);
			Assert.Equal(Color.Red, report.GetCellColor(0, column));
			Assert.Equal("C-777", Find<IPoint>(Point).Screws[0].CableNumber);
		}
	}
}
