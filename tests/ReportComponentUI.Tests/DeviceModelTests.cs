using System;
using System.Linq;
using QuataTro.Automation;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The sample devices, loaded by the toolbox stand-in, seen through the report's extra fields. (Their units,
	/// terminal board names and object group slots are seen through the device reports, DeviceReportTests.)
	/// </summary>
	public class DeviceModelTests
	{
		/// <summary>
		/// A variable is an I/O point only when a Mark VI I/O point (known by its class name) is connected to it,
		/// not a Mark VIe point; alarm and networked (an EGD page) as the variable says.
		/// </summary>
		[Theory]
		[InlineData("MarkVIe.xml", "ExhTemp", "No", "Yes", "Yes")]
		[InlineData("MarkVIe.xml", "FuelDemand", "No", "No", "No")]
		[InlineData("MarkVI.xml", "TNH", "Yes", "Yes", "Yes")]
		public void ExtraFieldsOfALoadedVariable(string sample, string name, string isIOPoint, string isAlarm, string isNetworked)
		{
			IControllerDevice device = TestHelpers.Device(sample);
			// Single fails when the name is missing from the global list or appears twice.
			ReportExtraFields fields = new ReportExtraFields(device.Symbols.GlobalList.Cast<IControllerVariable>().Single(variable => variable.Name == name));

			// The fields are the strings "Yes" and "No", not booleans.
			Assert.Equal(isIOPoint, fields.IsIOPoint);
			Assert.Equal(isAlarm, fields.IsAlarm);
			Assert.Equal(isNetworked, fields.IsNetWorkedPoint);
		}
	}
}
