/*
 * Each test turns a compact column string into ReportQuery XML (Query), has a ReportFrameWnd build
 * the report over a sample device's ControllerFrameWnd (Report), and flattens the report's
 * DataTable into comma-joined row strings (Rows). Most cases go through AssertReport, which checks
 * the exact row count and that some expected rows are present. The other tests edit a sample
 * before loading it, filter, refresh after changing the device, or double-click a grid row to
 * locate its object. Every frame and report a test makes is kept in m_Forms so that Dispose
 * releases them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using QuataTro.Automation;
using QuataTro.Config;
using QuataTro.DocumentView;
using QuataTro.UI.Sys;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// Device reports from a ReportQuery, made as the start makes them (ReportFrameWnd.CreateReportFromXML with a
	/// ControllerFrameWnd over a sample device): the rows and cells of each group of report sources, a Filter,
	/// Refresh and locating a row's object. The Mark VI signal lists that ask through the modal VarSelectDlg
	/// (MARKVI_SIGNALLIST, MARKVI_MULTIPLEWRITTENSIGNALLIST) are not run here.
	/// </summary>
	public class DeviceReportTests : IDisposable
	{
		/// <summary>
		/// Columns shared by the variable lists whose second column is the variable's collection
		/// setting.
		/// </summary>
		private const string VarColumns = "Full Name=IVariable.FullName@VARIABLE;Collected=IControllerVariable.ControllerCollected@VARIABLE";
		/// <summary>
		/// Columns shared by the alarm, hold and event lists on both devices: full name and
		/// description.
		/// </summary>
		private const string GlobalColumns = "Full Name=IVariable.FullName@GLOBALVARIABLE;Description=ISymbol.Description@GLOBALVARIABLE";
		/// <summary>
		/// Columns of the Mark VI I/O reports, several reading a tagged slot such as
		/// MARKVI_SW_CONFIG_IO_CHECK_OUT,INPUTTYPE; a blank cell is expected where a point lacks
		/// that object.
		/// </summary>
		private const string MarkVIIoColumns = "Point=IMarkVIIoPoint.Name@MARKVI_IO_POINT;Signal=IVariable.Name@MARKVI_SIGNAL;"
			+ "Input Type=IMarkVISwConfig.Value@MARKVI_SW_CONFIG_IO_CHECK_OUT,INPUTTYPE;Screw=IScrew.Name@MARKVI_SCREWS;"
			+ "Jumper=IJumper.Name@JUMPERS;Sense=ISense.SelectedValue@SENSE;Scale=IFormatSpecification.Name@MARKVI_SCALE;"
			+ "Rack=IReportExtraFields.Rack@REPORT_EXTRA_FIELDS;Used=IReportExtraFields.Used@REPORT_EXTRA_FIELDS;"
			+ "Raw Unit=IReportExtraFields.RawUnit@REPORT_EXTRA_FIELDS;Card Jumpers=IReportExtraFields.CardJumpers@REPORT_EXTRA_FIELDS";

		/// <summary>
		/// Every form a test creates, including a report whose XML made nothing, so that Dispose
		/// can release it.
		/// </summary>
		private readonly List<Form> m_Forms = new List<Form>();

		/// <summary>
		/// xUnit makes a new instance for each test, so this runs once per test and releases only
		/// that test's forms.
		/// </summary>
		public void Dispose()
		{
			foreach (Form form in m_Forms)
				form.Dispose();
		}

		/// <summary>
		/// Loads a sample into a frame and records it for disposal.
		/// </summary>
		private ControllerFrameWnd Frame(string sample)
		{
			ControllerFrameWnd frame = TestHelpers.Frame(sample);
			m_Forms.Add(frame);
			return frame;
		}

		/// <summary>A ReportQuery: an entry-number column, then each column written "Heading=Iface.Prop@OBJECTTYPE[#TAG]".</summary>
		private static string Query(string source, string columns, string filter = null)
		{
			// The first column has Property "Entry" and no ObjectType; it fills the entry-number
			// cell that Rows skips by default.
			StringBuilder xml = new StringBuilder("<ReportQuery Source=\"" + source + "\" Name=\"Test " + source + "\"><Column Property=\"Entry\" Heading=\"Entry No\"/>");
			// Columns are separated by ';'. For "Raw
			// High=IParameter.Value@PARAMETER,High_Input#RAW HIGH" the groups are heading "Raw
			// High", property "IParameter.Value", object type "PARAMETER,High_Input" and tag "RAW
			// HIGH". Without '#' the tag group is empty, so Tag="" is written.
			foreach (Match column in Regex.Matches(columns, "([^=;]+)=([^@]+)@([^#;]+)#?([^;]*)"))
				xml.AppendFormat("<Column Heading=\"{0}\" Property=\"{1}\" ObjectType=\"{2}\" Tag=\"{3}\"/>", column.Groups[1], column.Groups[2], column.Groups[3], column.Groups[4]);
			// The filter is written after the columns and refers to them by heading, as in "Units
			// <> ''".
			if (filter != null)
				xml.Append("<Filter Query=\"" + filter + "\"/>");
			return xml.Append("</ReportQuery>").ToString();
		}

		/// <summary>The report of a query on a frame's device, or null when none is made.</summary>
		private ReportFrameWnd Report(ControllerFrameWnd frame, string xml)
		{
			// The report is added to m_Forms before building, so it is disposed even when
			// CreateReportFromXML returns null.
			ReportFrameWnd report = new ReportFrameWnd(frame.Device, frame);
			m_Forms.Add(report);
			// A null result from CreateReportFromXML means the source or query was rejected; the
			// tests assert null in that case.
			return report.CreateReportFromXML((IControllerDoc)frame.ComponentDoc, frame, xml) == null ? null : report;
		}

		/// <summary>Each row's cells joined by ", ", from a column on (0 the report key, 1 the entry number).</summary>
		private static string[] Rows(ReportFrameWnd report, int firstColumn = 2)
		{
			// string.Join converts each cell with ToString, and DBNull gives an empty string,
			// which is why missing objects show as ", ," in the expected rows.
			return report.GetEmbeddedReport().ReportDataTable.Rows.Cast<DataRow>()
				.Select(row => string.Join(", ", row.ItemArray.Skip(firstColumn))).ToArray();
		}

		/// <summary>
		/// Builds a report on a fresh frame of the sample and checks it.
		/// </summary>
		private void AssertReport(string sample, string source, string columns, int count, string[] someRows)
		{
			string[] rows = Rows(Report(Frame(sample), Query(source, columns)));
			// The count must match exactly, but the listed rows need only appear somewhere. Order
			// is not checked, and a row listed twice is satisfied by one match.
			Assert.Equal(count, rows.Length);
			foreach (string row in someRows)
				Assert.Contains(row, rows);
		}

		/// <summary>
		/// In the GLOBALLIST case the last column reads a property that does not exist; each
		/// expected row ends in an empty cell, so such a column comes out blank rather than failing
		/// the report.
		/// </summary>
		[Theory]
		[InlineData("SYMBOLLIST", "Full Name=ISymbol.FullName@SYMBOL;Locator=ILocatable.Location@SYMBOL", 40,
			"ExhTemp.Ack, System:Plant1|Device:G1|Program:Main|ProgramVariable:ExhTemp|AlarmSubVariable:Ack",
			"DistributedIO.PAICH1A.Reg1.RegType, System:Plant1|Device:G1|LanModule:PAICH1A|Regulator:Reg1|Parameter:RegType")]
		[InlineData("GLOBALLIST", "Name=IControllerVariable.Name@GLOBALVARIABLE;Units=IReportExtraFields.Units@REPORT_EXTRA_FIELDS;"
			+ "Written=IReportExtraFields.IsWritten@REPORT_EXTRA_FIELDS;Read=IReportExtraFields.IsRead@REPORT_EXTRA_FIELDS;"
			+ "IO=IReportExtraFields.IsConnectedToIO@REPORT_EXTRA_FIELDS;No Such=IControllerVariable.NoSuch@GLOBALVARIABLE", 6,
			"ExhTemp, deg F, True, True, True, ", "LubePress, psi, True, False, True, ", "SpareFlag, , False, False, False, ")]
		[InlineData("VARIABLELIST", "Full Name=IVariable.FullName@VARIABLE;Units=IVariable.Units@VARIABLE;Connection=IVariable.Connection@VARIABLE", 29,
			"FuelDemand, %, ", "Main.Task1.MOVE_1.OUT, , FuelDemand", "DistributedIO.PAICH1A.TBAIH1C.AnalogInput01, , ExhTemp")]
		[InlineData("VARCONFIGLIST", "Name=IVariable.Name@GLOBALVARIABLE;Units=IReportExtraFields.Units@REPORT_EXTRA_FIELDS;"
			+ "Display High=IControllerVariable.DisplayHigh@GLOBALVARIABLE;Deadband=IControllerVariable.ShortTermDeadband@GLOBALVARIABLE", 6,
			"ExhTemp, deg F, 1200, 2", "LubePress, psi, 0, -1")]
		[InlineData("ALARMLIST", GlobalColumns, 2, "ExhTemp, Exhaust temperature", "ExhTemp.Ack, Exhaust temperature alarm acknowledged")]
		[InlineData("HOLDLIST", GlobalColumns, 1, "FuelDemand, Fuel demand")]
		[InlineData("EVENTLIST", GlobalColumns, 1, "TripCmd, Trip command")]
		[InlineData("NOVRAMLIST", VarColumns, 1, "FuelDemand, NotLogged")]
		[InlineData("WEBVARLIST", VarColumns, 1, "ExhTemp, Compressed")]
		[InlineData("COMPRESSEDDATALOGVARLIST", VarColumns, 1, "ExhTemp, Compressed")]
		[InlineData("UNUSED_SIGNAL_LIST", "Name=ISymbol.Name@MARKVIE_SIGNAL;Description=IControllerVariable.Description@MARKVIE_SIGNAL", 1, "SpareFlag, Spare flag")]
		public void VariableSourcesListTheMarkVIeVariables(string source, string columns, int count, params string[] someRows)
		{
			// Every case here runs on the Mark VIe sample.
			AssertReport("MarkVIe.xml", source, columns, count, someRows);
		}

		/// <summary>
		/// IOLIST gives one row per screw, so AnalogInput01 appears twice (AI1H and AI1L), with
		/// jumper and sense only on the first. A row with a device tag but no point name (PS-1) is
		/// a board screw with no variable.
		/// </summary>
		[Theory]
		[InlineData("IOLIST", "Module=ILanModule.DisplayName@LANMODULE#MODULE NAME;Port=IPort.Name@PORT#PORT NAME;"
			+ "TB Location=ITerminalBoard.PositionInGroup@TERMINALBOARD#TB LOCATION;Point=ISymbol.Name@POINT#IO VARIABLE;"
			+ "Device Tag=IPoint.DeviceTag@POINT#DEVICE TAG;Units=IVariable.Units@VARIABLE#UNITS;Screw=IScrew.Name@SCREW#SCREW NAME;"
			+ "Jumper=IJumper.SelectedValue@JUMPER#JUMPER VALUE;Sense=ISense.SelectedValue@SENSE#SENSE;Raw High=IParameter.Value@PARAMETER,High_Input#RAW HIGH", 9,
			"PAICH1A_1, , 3A, AnalogInput01, TT-101, deg F, AI1H, Current, 250, 20", "PAICH1A_1, , 3A, AnalogInput01, TT-101, deg F, AI1L, , , 20",
			"PAICH1A_1, , 3A, , PS-1, , P24, , , ", "PSCAH1A_1, Port1, 1B, DigitalOut03, XA-1, , K3NO, , , ")]
		[InlineData("IOCHECKOUTLIST", "Module=ILanModule.DisplayName@LANMODULE;Point Name=IPoint.Name@POINT;Screw=IScrew.Name@SCREW;"
			+ "Checkout=IScrew.CheckoutStatus@SCREW;Port=IPort.Name@PORT", 8,
			"PAICH1A_1, AnalogInput01, AI1L, Incomplete, ", "PAICH1A_1, PowerIn, P24, Untested, ", "PSCAH1A_1, DigitalOut02, K2NO, Untested, Port1")]
		[InlineData("TERMINALBOARDLIST", "Module=ILanModule.DisplayName@LANMODULE;BarCode=ILanModule.BarCodes@LANMODULE;"
			+ "TB=ITerminalBoard.Name@TERMINALBOARD;TB Location=ITerminalBoard.PositionInGroup@TERMINALBOARD", 2,
			"PAICH1A_1, A123456, TBAIH1C, 3A", "PSCAH1A_1, B223344, TRLYH1B, 1B")]
		[InlineData("LANMODULELIST", "Name=ILanModule.Name@LANMODULE;Group=ILanModule.GroupName@LANMODULE;"
			+ "Redundancy=ILanModule.IoRedundancy@LANMODULE;Location=ILanModule.Location@LANMODULE", 2,
			"PAICH1A, Cabinet1, Simplex, C1-R2", "PSCAH1A, Cabinet2, Simplex, C2-R1")]
		public void IoSourcesWalkModulesBoardsAndPoints(string source, string columns, int count, params string[] someRows)
		{
			// All of these sources walk the Mark VIe distributed I/O: two LAN modules, each with
			// one terminal board.
			AssertReport("MarkVIe.xml", source, columns, count, someRows);
		}

		[Fact]
		public void ParameterListReadsItsColumnsByTag()
		{
			// Each column is read through its tag. The 12 rows cover module, monitor, regulator
			// and point parameters, plus the PSCA's sub-assembly in Port1; the L3DIAG row fills
			// only module and point.
			AssertReport("MarkVIe.xml", "PARAMETERLIST", "Module=ILanModule.DisplayName@LANMODULE#MODULE NAME;TB=ITerminalBoard.Name@TERMINALBOARD#TB NAME;"
				+ "Point=ISymbol.Name@POINT#IO VARIABLE;Category=IParameterGroup.Category@PARAMETERGROUP#CATEGORY;"
				+ "Group=IServoValveMaintenance.Name@SERVOVALVEMAINTENANCE#CATEGORY GROUP;Label=ISymbol.Name@PARAMETERATTRIB#CONFIG LABEL;"
				+ "Value=IParameter.Value@PARAMETERATTRIB#CONFIG VALUE;Device Tag=IReportExtraFields.DeviceTag@REPORT_EXTRA_FIELDS#DEVICE TAG;"
				+ "Port=IPort.Name@PORT#PORT NAME;Sub-Assembly=ILanModule.DisplayName@SUBASSEMBLY#SUB-ASSEMBLY", 12, new[] {
				"PAICH1A_1, TBAIH1C, , Module, , HostIP, 192.168.101.111, , , ", "PAICH1A_1, TBAIH1C, , Monitor, Mon1, MonSelect, Unused, , , ",
				"PAICH1A_1, TBAIH1C, , Regulator, Reg1, RegType, Unused, , , ", "PAICH1A_1, TBAIH1C, AnalogInput01, Point, , High_Value, 1500, TT-101, , ",
				"PAICH1A_1, , L3DIAG, , , , , , , ", "PSCAH1A_1, TRLYH1B, DigitalOut01, Point, , OutputMode, Latched, XY-1, Port1, PDOAH1B_1" });
		}

		[Theory]
		[InlineData("MarkVIe.xml", "PINLIST", "Program=IProgram.Name@PROGRAM;User Block=IBlock.Name@USERBLOCK;Block=IBlock.Name@BLOCK;"
			+ "Pin=ISymbol.Name@PIN;Usage=IPinVariable.VarDefUsage@PIN;Connection=IVariable.Connection@PIN", 6,
			"Main, Task1, MOVE_1, IN, Input, ExhTemp", "Main, Task1, OR_1, OUT, Output, HornCmd")]
		[InlineData("MarkVI.xml", "MARKVI_BLOCKPINLIST", "Program=IProgram.Name@PROGRAM;Block=IBlock.Name@BLOCK;"
			+ "Pin=IPinVariable.FullName@PIN;Connection=IVariable.Connection@PIN", 4,
			"Speed, PID_1, Turbine.Speed.Task1.PID_1.PV, TNH", "Speed, MOVE_2, Turbine.Speed.Task1.MOVE_2.IN, TNHSetpoint")]
		public void PinSourcesListTheBlockPins(string sample, string source, string columns, int count, params string[] someRows)
		{
			// Each pin source runs on its own sample, since the pin lists differ between the Mark
			// VIe and Mark VI devices.
			AssertReport(sample, source, columns, count, someRows);
		}

		[Theory]
		[InlineData("MarkVIe.xml", "EGD_NETWORK_REPORT", "1, ExhTempOut, Page1, ExhTemp, 1.2")]
		[InlineData("MarkVI.xml", "MARKVI_EGD_NETWORK_REPORT", "2, TNH_Out, Page1, TNH, 2.0")]
		public void EgdSourcesListTheExchangedVariables(string sample, string source, string row)
		{
			// The same columns serve both EGD sources; each sample exposes exactly one exchanged
			// variable, with its exchange's major signature and revision.
			AssertReport(sample, source, "Major=IEgdExchange.SignatureMajor@EGD_EXCHANGE;Variable=IEgdVariable.Name@EGD_VAR;"
				+ "Page=IVariable.EgdPage@EGD_VAR;Connected=IVariable.Name@EGD_CONNECTED_VAR;Revision=IReportExtraFields.ExchangeRevision@REPORT_EXTRA_FIELDS",
				1, new[] { row });
		}

		[Theory]
		[InlineData("MARKVI_ALARMLIST", GlobalColumns, 2, "TNH, Turbine speed", "VmeFault, VME bus fault")]
		[InlineData("MARKVI_HOLDLIST", GlobalColumns, 1, "TNH, Turbine speed")]
		[InlineData("MARKVI_EVENTLIST", GlobalColumns, 1, "TNH, Turbine speed")]
		[InlineData("MARKVI_SCALELIST", "Scale=IFormatSpecification.Name@MARKVI_SCALE;Units=IFormatSpecification.UnitsDisplayString@MARKVI_SCALE", 2,
			"Rpm, rpm", "DegF, deg F")]
		[InlineData("MARKVI_ENUMERATION_LIST", "Signal=ISymbol.Name@MARKVI_SIGNAL;Enumeration=IEnumeration.Name@ENUMS;Locator=ILocatable.Location@SIGNAL_LOC", 2,
			"Mode, Off, System:Plant2|Device:T1|ProgramGroup:Turbine|Program:Speed|ProgramVariable:Mode",
			", Run, System:Plant2|Device:T1|ProgramGroup:Turbine|Program:Speed|ProgramVariable:Mode")]
		[InlineData("MARKVI_UNUSED_SIGNAL_LIST", "Signal=ISymbol.Name@MARKVI_SIGNAL;Description=ISymbol.Description@MARKVI_SIGNAL", 1, "Unused1, Not used anywhere")]
		[InlineData("MARKVI_SEC_LANG_REPORT", "Signal=IVariable.FullName@MARKVI_SIGNAL;Hold=IReportExtraFields.IsHold@REPORT_EXTRA_FIELDS", 5, "TNH, Yes", "Unused1, No")]
		[InlineData("MARKVI_SIGNAL_CONFIG_LIST", "Signal=IVariable.Name@GLOBALVARIABLE;Deadband=IReportExtraFields.DeadBand@REPORT_EXTRA_FIELDS;"
			+ "Display High=IReportExtraFields.DisplayHigh@REPORT_EXTRA_FIELDS;Entry High=IReportExtraFields.EntryHighLimit@REPORT_EXTRA_FIELDS;"
			+ "Used By Code=IReportExtraFields.IsUsedByCode@REPORT_EXTRA_FIELDS", 6, "TNH, 1, 3600, 4000, Yes", "ExhTemp, N/A, 0, 0, No")]
		[InlineData("MARKVI_IO_POINT_LIST", "Address=IQnx4Point.Address@IO_QNX4_POINT;Signal=IVariable.Name@IO_QNX4_POINT_CON_VAR;"
			+ "Prefix=IReportExtraFields.TokenPrefix@REPORT_EXTRA_FIELDS;Token=IReportExtraFields.Token@REPORT_EXTRA_FIELDS", 2,
			"0A1B0042, TNHSetpoint, 0A1B, 0042", "0043, Mode, , 0043")]
		public void MarkVISignalSourcesListTheMarkVISignals(string source, string columns, int count, params string[] someRows)
		{
			// All of these run on the Mark VI sample, whose signals are reported through Mark VI
			// object slots.
			AssertReport("MarkVI.xml", source, columns, count, someRows);
		}

		[Theory]
		[InlineData("MARKVI_IO_REPORT", MarkVIIoColumns, 5, "PR1, TNH, PulseRate 0-20000Hz, PR1H, JP1, Low, Rpm, R0, Used, Hz, JP1 = Open",
			"TC1, ExhTemp, Thermocouple K, TC1H, , , DegF, R0, Unused, , ", ", , , SH, , , , R0, , , ")]
		[InlineData("MARKVI_IO_CHECKOUT", MarkVIIoColumns, 4, "PR1, TNH, PulseRate 0-20000Hz, PR1H, JP1, Low, Rpm, R0, , , JP1 = Open",
			"PR2, , , PR2H, , , , R0, , , ")]
		[InlineData("MARKVI_IO_CONFIG", "Slot=IMarkVIBoard.Slot@MARKVI_BOARD;Point=IMarkVIIoPoint.Name@MARKVI_IO_POINT;Config=IMarkVISwConfig.Name@MARKVI_SW_CONFIG;"
			+ "Value=IMarkVISwConfig.Value@MARKVI_SW_CONFIG;IO Class=IReportExtraFields.IOClass@REPORT_EXTRA_FIELDS;Path=IReportExtraFields.ConfigPath@REPORT_EXTRA_FIELDS", 4,
			@"4, , SystemFreq, 60 Hz, Card Settings, Plant2\HWIO\MarkVIRacks\Rack0R\Slot4:VTUR\MarkVISWConfigs",
			@"4, TC1, InputType, Thermocouple K, TC, Plant2\HWIO\MarkVIRacks\Rack0R\Slot4:VTUR\J3:TTURH1C\TC1\MarkVISWConfigs")]
		[InlineData("MARKVI_UNUSED_IO_REPORT", "Rack Name=IMarkVIRack.Name@MARKVI_RACK;Board=IMarkVIBoard.ShortName@MARKVI_BOARD;Point=IMarkVIIoPoint.Name@MARKVI_IO_POINT;"
			+ "TB Name=IReportExtraFields.TBName@REPORT_EXTRA_FIELDS;Location=IReportExtraFields.JoinedString@REPORT_EXTRA_FIELDS;"
			+ "Checkout=IReportExtraFields.CheckOutStatus@REPORT_EXTRA_FIELDS", 2, "R0, VTUR, TC1, RH1C, J34, Verified", "R0, VTUR, PR2, RH1C, J34, Untested")]
		[InlineData("MARKVI_SOELIST", "Point=IMarkVIIoPoint.Name@MARKVI_IO_POINT;Signal=IVariable.Name@MARKVI_SIGNAL", 1, "PR1, TNH")]
		public void MarkVIIoSourcesWalkRacksBoardsTerminalBoardsAndPoints(string source, string columns, int count, params string[] someRows)
		{
			// MARKVI_IO_REPORT lists 5 rows and MARKVI_IO_CHECKOUT 4 from the same rack; the SH
			// screw row carries no point or signal.
			AssertReport("MarkVI.xml", source, columns, count, someRows);
		}

		/// <summary>A terminal board named in fewer than the four characters a TB name keeps (its last four) shows its whole name.</summary>
		[Theory]
		[InlineData("MARKVI_IO_REPORT", new[] { "PR1, TB1", "PR1, TB1", "TC1, TB1", "PR2, TB1", ", TB1" })]
		[InlineData("MARKVI_UNUSED_IO_REPORT", new[] { "TC1, TB1", "PR2, TB1" })]
		public void MarkVIIoSourcesShowAShortTerminalBoardNameWhole(string source, string[] rows)
		{
			// Edits a copy of the sample in memory; the file under the test data folder is not
			// changed.
			XmlDocument document = new XmlDocument();
			document.Load(TestHelpers.PathOf("MarkVI.xml"));
			((XmlElement)document.SelectSingleNode("//MarkVITerminalBoard")).SetAttribute("Name", "TB1");
			// SelectSingleNode renames only the first MarkVITerminalBoard. Every expected row
			// shows "TB1", where the unedited sample gives "RH1C".
			string path = Path.GetTempFileName();
			document.Save(path);
			ControllerFrameWnd frame = new ControllerFrameWnd(DeviceLoader.Load(path));
			// The temporary file is removed as soon as the device is loaded; the frame works from
			// the loaded device from then on.
			File.Delete(path);
			m_Forms.Add(frame);
			Assert.Equal(rows, Rows(Report(frame, Query(source, "Point=IMarkVIIoPoint.Name@MARKVI_IO_POINT;TB Name=IReportExtraFields.TBName@REPORT_EXTRA_FIELDS"))));
		}

		[Fact]
		public void TheFramesOverloadGivesTheSameReportAndBadInputGivesNone()
		{
			// The frame-only overload of CreateReportFromXML is compared with the overload that
			// also takes the component document.
			ControllerFrameWnd frame = Frame("MarkVIe.xml");
			string xml = File.ReadAllText(TestHelpers.PathOf("IoListQuery.xml"));
			ReportFrameWnd byFrame = new ReportFrameWnd(frame.Device, frame);
			m_Forms.Add(byFrame);
			// This overload returns the report it was called on when it succeeds.
			Assert.Same(byFrame, byFrame.CreateReportFromXML(frame, xml));
			Assert.Equal(Rows(Report(frame, xml)), Rows(byFrame));

			// An unknown Source gives no report.
			Assert.Null(Report(frame, Query("NO_SUCH_LIST", "Name=ISymbol.Name@SYMBOL")));
			// GLOBALLIST on the Mark VI device also gives no report, even though the source is
			// known.
			Assert.Null(Report(Frame("MarkVI.xml"), Query("GLOBALLIST", "Name=ISymbol.Name@GLOBALVARIABLE")));
		}

		[Fact]
		public void AFilterKeepsTheMatchingRowsNumberedAnew()
		{
			ReportFrameWnd report = Report(Frame("MarkVIe.xml"), Query("GLOBALLIST",
				"Name=ISymbol.Name@GLOBALVARIABLE;Units=IReportExtraFields.Units@REPORT_EXTRA_FIELDS", "Units <> '' AND Name <> 'FuelDemand'"));
			// Column 1 is kept here to show the entry numbers. SpareFlag (no units) and FuelDemand
			// are filtered out, and the two survivors are renumbered from 00001 with five digits.
			Assert.Equal(new[] { "00001, ExhTemp, deg F", "00002, LubePress, psi" }, Rows(report, 1));
		}

		[Fact]
		public void TheProgressOfAnOperationWithNoItemsShowsItDone()
		{
			// A dialog with no owner that shows steps and a percentage.
			using (ProgressDialog progress = new ProgressDialog(null, "Test", ProgressDialogFlags.PROG_STEPS | ProgressDialogFlags.PROG_PERCENTAGE))
			{
				// A range from 0 to 0, in steps of 1, stands for an operation with no items.
				progress.SetMinMaxStepValues(0, 0, 1);
				progress.MainProgressBarValue = 0;
				// With an empty range the label must read 100%, not 0%.
				Assert.Contains(progress.Controls.OfType<Label>(), label => label.Text == "0 / 0  100%");
			}
		}

		[Fact]
		public void RefreshRegeneratesTheRowsFromTheChangedDevice()
		{
			ControllerFrameWnd frame = Frame("MarkVIe.xml");
			ReportFrameWnd report = Report(frame, Query("UNUSED_SIGNAL_LIST", "Name=ISymbol.Name@MARKVIE_SIGNAL"));
			Assert.Equal(new[] { "SpareFlag" }, Rows(report));

			// The first LAN module's board points. Moving the variable of points[1] to SpareFlag
			// on points[2] makes SpareFlag used and leaves LubePress connected nowhere, as the
			// second assertion shows.
			IPoint[] points = ((ILanModule)frame.Device.DistributedIO.LanModules[0]).SelectedTerminalBoard.TerminalBoardPoints;
			points[1].Connection = null;
			points[2].Connection = "SpareFlag";
			// Refresh must rebuild the rows from the changed device, not reuse the table built at
			// creation.
			report.RefreshReportView();
			Assert.Equal(new[] { "LubePress" }, Rows(report));
		}

		[Fact]
		public void DoubleClickingARowLocatesItsObjectInTheFrame()
		{
			ControllerFrameWnd frame = Frame("MarkVIe.xml");
			// The located object is reported on the frame's single Label, so the frame is shown
			// first.
			frame.Show();
			ReportFrameWnd report = Report(frame, Query("IOLIST", "Locator=ILocatable.Location@POINT#LOCATOR"));
			// Row 2 must be AnalogInput02, because AnalogInput01's two screw rows come first, as
			// the IOLIST case above lists them.
			DoubleClick(report, 2);
			Assert.StartsWith("Located Point AnalogInput02", frame.Controls.OfType<Label>().Single().Text);

			ReportFrameWnd built = new ReportFrameWnd(frame.Device, frame);
			m_Forms.Add(built);
			// A report built by hand instead of from a query: create blank, add columns, add rows,
			// then initialize.
			built.CreateBlankReport(frame);
			built.AddColumn("Variable");
			// Each row carries its own Locator; its first cell is left empty.
			built.AddRow(new[] { "", "TripCmd" }, new Locator("System:Plant1|Device:G1|Program:Main|ProgramVariable:TripCmd"));
			// Called after all rows are added and before the grid is used.
			built.InitializeUserGeneratedReport();
			DoubleClick(built, 0);
			Assert.StartsWith("Located ProgramVariable TripCmd", frame.Controls.OfType<Label>().Single().Text);
		}

		/// <summary>
		/// A slot is found in its source's enum whatever the case; an unknown source or slot, or none, gives -1, and
		/// a slot outside the group gives no object (a column on a slot its source lacks comes out blank).
		/// </summary>
		[Fact]
		public void ObjectGroupFindsTheSlotOfTheSourcesEnumOrNone()
		{
			// Slot and source names match whatever their case.
			Assert.Equal((int)IOPointListObjType.POINT, ObjectGroup.GetObjectIndex("point", "iolist"));
			// Each failure case (unknown source, unknown slot, empty slot) gives -1 and does not
			// throw.
			Assert.Equal(-1, ObjectGroup.GetObjectIndex("VARIABLE", "NO_SUCH_LIST"));
			Assert.Equal(-1, ObjectGroup.GetObjectIndex("NO_SUCH_SLOT", "SYMBOLLIST"));
			Assert.Equal(-1, ObjectGroup.GetObjectIndex("", "SYMBOLLIST"));
			// A group made from two objects has only slots 0 and 1, so 2 and -1 both return null.
			ObjectGroup group = new ObjectGroup("a", "b");
			Assert.Null(group.GetObject(2));
			Assert.Null(group.GetObject(-1));
		}

		/// <summary>Shows a report and double-clicks a row of its grid, with the mouse over the row.</summary>
		private static void DoubleClick(ReportFrameWnd report, int row)
		{
			// Shown so that the grid is laid out and GetCellBounds returns real coordinates.
			report.Show();
			DataGrid grid = TestHelpers.Descendants(report).OfType<DataGrid>().Single();
			Rectangle cell = grid.GetCellBounds(row, 0);
			// EventArgs carries no position, so the cursor is moved first: 4 pixels inside the
			// cell's left edge, halfway down its height.
			Cursor.Position = grid.PointToScreen(new Point(cell.X + 4, cell.Y + cell.Height / 2));
			// OnDoubleClick is protected, so it is called through reflection to raise the grid's
			// DoubleClick as a real double click would.
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, new object[] { EventArgs.Empty });
		}
	}
}
