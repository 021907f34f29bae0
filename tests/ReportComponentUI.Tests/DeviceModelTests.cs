using System;
using System.IO;
using System.Linq;
using QuataTro.Automation;
using QuataTro.Config;
using QuataTro.Util;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The sample devices, loaded by the toolbox stand-in, seen through the report's extra fields and object groups.
	/// </summary>
	public class DeviceModelTests
	{
		private static IControllerDevice LoadSample(string name)
		{
			return DeviceLoader.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Samples", name));
		}

		private static IControllerVariable Global(IControllerDevice device, string name)
		{
			return device.Symbols.GlobalList.Cast<IControllerVariable>().Single(variable => variable.Name == name);
		}

		[Theory]
		[InlineData("MarkVIe.xml", "ExhTemp", "deg F", "No", "Yes", "Yes")]
		[InlineData("MarkVIe.xml", "FuelDemand", "%", "No", "No", "No")]
		[InlineData("MarkVI.xml", "TNH", "rpm", "Yes", "Yes", "Yes")]
		public void ExtraFieldsOfALoadedVariable(string sample, string name, string units, string isIOPoint, string isAlarm, string isNetworked)
		{
			IControllerDevice device = LoadSample(sample);
			IControllerVariable variable = Global(device, name);
			ReportExtraFields fields = new ReportExtraFields(variable);
			fields.Units = LiveDataFormatter.GetUnitsFromVariable(variable);

			Assert.Equal(units, fields.Units);
			Assert.Equal(isIOPoint, fields.IsIOPoint);
			Assert.Equal(isAlarm, fields.IsAlarm);
			Assert.Equal(isNetworked, fields.IsNetWorkedPoint);
		}

		[Fact]
		public void TBNameOfAMarkVITerminalBoardIsItsLastFourCharacters()
		{
			IMarkVIDevice device = (IMarkVIDevice)LoadSample("MarkVI.xml");
			IMarkVITerminalBoard board = device.MarkVIIo.InstancedRacks[0].InstancedBoards[0].SelectedTerminalBoards[0];
			ReportExtraFields fields = new ReportExtraFields();
			fields.GetTBName(board.Name);
			Assert.Equal("RH1C", fields.TBName);
		}

		[Fact]
		public void IoListSlotsHoldThePointsModuleBoardAndVariable()
		{
			IControllerDevice device = LoadSample("MarkVIe.xml");
			ILanModule module = (ILanModule)device.DistributedIO.LanModules[0];
			ITerminalBoard board = module.SelectedTerminalBoard;
			IPoint point = board.TerminalBoardPoints[0];
			ObjectGroup group = new ObjectGroup(module, board, point, point.Screws[0], point.Jumpers[0], point.Senses[0],
				point.RootVariable, point.ParameterGroup, null, null, null);

			Assert.Same(point.PointsLanModule, group.GetObject(ObjectGroup.GetObjectIndex("LANMODULE", "IOLIST")));
			Assert.Same(point.PointsTerminalBoard, group.GetObject(ObjectGroup.GetObjectIndex("TERMINALBOARD", "IOLIST")));
			Assert.Same(point.ConnectedVariable, group.GetObject(ObjectGroup.GetObjectIndex("VARIABLE", "IOLIST")));
			Assert.Contains(point, ((IVariable)group.GetObject(ObjectGroup.GetObjectIndex("VARIABLE", "IOLIST"))).ChildConnections);
			Assert.Same(board, module.AvailableTerminalBoards(IoRedundancy.Both)[0]);
			Assert.Same(point, device.DistributedIO.Find(point.Location, 2));
		}
	}
}
