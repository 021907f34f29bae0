using System;
using System.IO;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.Config;
using QuataTro.DocumentView;
using QuataTro.UI.Sys;
using QuataTro.Util;
using QuataTro.Util.Compare;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// The start of the report component. With no device it opens the report window, blank or on a CSV
	/// report; with --device it loads the device into the toolbox stand-in's controller frame window and runs
	/// one device job on it.
	/// </summary>
	public static class Program
	{
		private const string Usage =
			"ReportComponentUI.exe [REPORT.csv]\n" +
			"ReportComponentUI.exe --device DEV.xml --query QUERY.xml | --import | --coding-practice | --autoconfig-diff\n" +
			"\t| --autoconfig-sizes | --diag-msgs";

		[STAThread]
		public static int Main(string[] args)
		{
			Application.EnableVisualStyles();
			if (args.Length > 0 && args[0] == "--device")
			{
				if (args.Length < 3 || (args[2] == "--query" && args.Length < 4))
				{
					Console.Error.WriteLine(Usage);
					return 2;
				}
				return RunDeviceJob(new ControllerFrameWnd(DeviceLoader.Load(args[1])), args);
			}

			ReportFrameWnd reportWnd = new ReportFrameWnd();
			// the blank report's table is bound to the grid: Mono's DataGrid throws when an unbound grid loses focus
			reportWnd.InitializeUserGeneratedReport();
			if (args.Length == 1)
			{
				reportWnd.LoadCSVFile(args[0]);
			}
			Application.Run(reportWnd);
			return 0;
		}

		/// <summary>
		/// Runs the job that the command line names on the device of a controller frame window.
		/// </summary>
		private static int RunDeviceJob(ControllerFrameWnd frame, string[] args)
		{
			switch (args[2])
			{
				case "--query":
					frame.Show();
					ReportFrameWnd reportWnd = new ReportFrameWnd(frame.Device, frame);
					if (reportWnd.CreateReportFromXML((IControllerDoc)frame.ComponentDoc, frame, File.ReadAllText(args[3])) == null)
					{
						Console.Error.WriteLine("No report was generated from " + args[3]);
						return 1;
					}
					reportWnd.Show();
					Application.Run(frame);
					return 0;
				case "--import":
					Application.Run(new ImportTestForm(frame.Device));
					return 0;
				case "--coding-practice":
					frame.Show();
					HTMLCodingPracticeReport.ControllerForm = frame;
					HTMLCodingPracticeReport.Document = frame.ComponentDoc;
					HTMLCodingPracticeReport.CreateReport(frame.Device);
					Application.Run(frame);
					return 0;
				case "--autoconfig-diff":
					// the toolbox compares the tool's manifest with all controllers' and shows the differences
					AutoReConfigComparisionInfo compareInfo = new AutoReConfigComparisionInfo();
					CompareResultNode results = new CompareResultNode("Compare Results", "ToolBox Config", "R Controller Config", CompareResult.Different, CompareLevel.Root);
					if (!compareInfo.CompareAutoReConfigInfo(results, frame.Device, false, false))
					{
						Console.Error.WriteLine("The device file holds no auto-reconfiguration manifests for the tool and each controller.");
						return 1;
					}
					if (results.Differences.Count == 0)
					{
						compareInfo.AddNoDiffFoundMsgToComparisionResult(results);
					}
					AutoConfigDiffReportFrameWnd diffWnd = new AutoConfigDiffReportFrameWnd(frame.Device, (int)frame.Device.Redundancy - 1, true);
					diffWnd.ShowCompare(results.Differences);
					Application.Run(diffWnd);
					return 0;
				case "--autoconfig-sizes":
					IMarkVIeDevice sizesDevice = frame.Device as IMarkVIeDevice;
					if (sizesDevice == null)
					{
						Console.Error.WriteLine("The device is not a Mark VIe: it has no auto-configuration download.");
						return 1;
					}
					AutoConfigConfigReportFrameWnd sizesWnd = new AutoConfigConfigReportFrameWnd(sizesDevice);
					sizesWnd.ShowReport(AutoConfigFileSizeInfo.GetFileSizes(sizesDevice));
					Application.Run(sizesWnd);
					return 0;
				case "--diag-msgs":
					IMarkVIeDevice markVIe = frame.Device as IMarkVIeDevice;
					if (markVIe == null)
					{
						Console.Error.WriteLine("The device is not a Mark VIe: no diagnostic message definitions are written.");
						return 1;
					}
					new DeviceDiagnosticMsgDefs().GenerateAlmMsgsXMLObjx(frame);
					Console.WriteLine("Wrote " + Path.Combine(markVIe.WorkingDirectory, "DeviceDiagnosticMsgDefs.xml"));
					return 0;
			}
			Console.Error.WriteLine(Usage);
			return 2;
		}
	}
}
