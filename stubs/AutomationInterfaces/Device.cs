// Stand-in for the toolbox's automation API (AutomationInterfaces): devices and the system.
using System.Collections;

namespace QuataTro.Automation
{
	/// <summary>The kinds of devices of a system.</summary>
	public enum DeviceType
	{
		MarkVI,
		MarkVIe,
		MarkVIeS,
		MarkStat,
		EX2100ST,
		EX2100e,
		LS2100e,
	}

	/// <summary>How many controllers a device has.</summary>
	public enum ControllerRedundancy
	{
		PrimaryOnly = 1,
		PrimarySecondary = 2,
		PrimarySecondaryTertiary = 3,
	}

	/// <summary>The system that holds the devices.</summary>
	public interface ISystem
	{
		string Name { get; }
		string CustomerName { get; }
		string Site { get; }
		IFormatSpecificationSetList FormatSpecificationSets { get; }
	}

	/// <summary>An object that belongs to a system.</summary>
	public interface ISystemComponent
	{
		ISystem TheSystem { get; }
	}

	/// <summary>The requisition data of a device.</summary>
	public interface IRequisitionInfo
	{
		string DMNumber { get; }
		string DrawingNumber { get; }
		string Engineer { get; }
		string MachineSize { get; }
		string ProcessApplication { get; }
		string RequisitionNumber { get; }
		string SerialNumber { get; }
		string ShopOrderNo { get; }
	}

	/// <summary>A device of a system.</summary>
	public interface IDevice
	{
		string Name { get; }
		DeviceType DeviceType { get; }
		ISystem TheSystem { get; }
		IRequisitionInfo ReqInfo { get; }
	}

	/// <summary>A power conversion device.</summary>
	public interface IPowerConversionDevice : IDevice
	{
	}

	/// <summary>The symbols of a controller.</summary>
	public interface ISymbolTable
	{
		IEnumerable GlobalList { get; }
		IEnumerable FlatList(System.Type type);
	}

	/// <summary>A controller device.</summary>
	public interface IControllerDevice : IDevice
	{
		Locator Location { get; }
		int MajorRevision { get; }
		int MinorRevision { get; }
		ControllerRedundancy Redundancy { get; }
		ISymbolTable Symbols { get; }
		IRootProgramList Programs { get; }
		IDistributedIO DistributedIO { get; }
		void LoadAllDemandLoadObjects(ref bool configUploaded);
	}

	/// <summary>A Mark VI controller.</summary>
	public interface IMarkVIDevice : IControllerDevice
	{
		IMarkVIIo MarkVIIo { get; }
	}

	/// <summary>A Mark VIe controller.</summary>
	public interface IMarkVIeDevice : IControllerDevice
	{
		string WorkingDirectory { get; }
		object DiagMsgDefs();
	}

	/// <summary>The format specification sets of a system.</summary>
	public interface IFormatSpecificationSetList : IEnumerable
	{
		IFormatSpecification GetFormatSpecification(string name);
	}

	/// <summary>A set of format specifications.</summary>
	public interface IFormatSpecificationSet : IEnumerable
	{
	}

	/// <summary>How a value is shown: its units among others.</summary>
	public interface IFormatSpecification
	{
		string Name { get; }
		string UnitsDisplayString { get; }
	}

	/// <summary>An object whose properties may be locked against change.</summary>
	public interface IModifiable
	{
	}
}
