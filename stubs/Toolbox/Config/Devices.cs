// Stand-in for the toolbox's system and controller devices (Mark VIe and Mark VI) and the format specifications.
using System.Collections;
using System.Linq;
using QuataTro.Automation;
using QuataTro.Config.IO.Distributed;
using QuataTro.Config.IO.MarkVI;
using QuataTro.Config.Programs;
using QuataTro.Config.Symbols;
using QuavaTiaNetworkCoe.EgdConfig;

namespace QuataTro.Config
{
	/// <summary>The system: the root of a device file. It holds the format specification set list and the devices.</summary>
	public class ControlSystem : ConfigObject, ISystem
	{
		#region Private Fields
		private string m_CustomerName;
		private string m_Site;
		#endregion

		public string CustomerName
		{
			get { return m_CustomerName; }
		}

		public string Site
		{
			get { return m_Site; }
		}

		public IFormatSpecificationSetList FormatSpecificationSets
		{
			get { return Child<FormatSpecificationSetList>(); }
		}

		protected override string LocatorType
		{
			get { return "System"; }
		}
	}

	/// <summary>The requisition data of a device.</summary>
	public class RequisitionInfo : ConfigObject, IRequisitionInfo
	{
		#region Private Fields
		private string m_DMNumber;
		private string m_DrawingNumber;
		private string m_Engineer;
		private string m_MachineSize;
		private string m_ProcessApplication;
		private string m_RequisitionNumber;
		private string m_SerialNumber;
		private string m_ShopOrderNo;
		#endregion

		public string DMNumber { get { return m_DMNumber; } }
		public string DrawingNumber { get { return m_DrawingNumber; } }
		public string Engineer { get { return m_Engineer; } }
		public string MachineSize { get { return m_MachineSize; } }
		public string ProcessApplication { get { return m_ProcessApplication; } }
		public string RequisitionNumber { get { return m_RequisitionNumber; } }
		public string SerialNumber { get { return m_SerialNumber; } }
		public string ShopOrderNo { get { return m_ShopOrderNo; } }
	}

	/// <summary>
	/// A controller device: its programs, EGD exchanges and I/O are its children. The symbol table walks them.
	/// </summary>
	public abstract class ControllerDevice : ConfigObject, IControllerDevice, ISystemComponent
	{
		#region Private Fields
		private readonly DeviceType m_DeviceType;
		private int m_MajorRevision;
		private int m_MinorRevision;
		private ControllerRedundancy m_Redundancy = ControllerRedundancy.PrimaryOnly;
		private readonly SymbolTable m_Symbols;
		#endregion

		protected ControllerDevice(DeviceType deviceType)
		{
			m_DeviceType = deviceType;
			m_Symbols = new SymbolTable(this);
		}

		#region Properties
		public DeviceType DeviceType { get { return m_DeviceType; } }
		public int MajorRevision { get { return m_MajorRevision; } }
		public int MinorRevision { get { return m_MinorRevision; } }
		public ControllerRedundancy Redundancy { get { return m_Redundancy; } }

		public ISystem TheSystem
		{
			get { return Ancestor<ControlSystem>(); }
		}

		public IRequisitionInfo ReqInfo
		{
			get { return Child<RequisitionInfo>(); }
		}

		public ISymbolTable Symbols
		{
			get { return m_Symbols; }
		}

		public IRootProgramList Programs
		{
			get { return new RootProgramList(Descendants().OfType<Program>(), Children<ConfigObject>().Where(item => item is Program || item is ProgramGroup)); }
		}

		public IDistributedIO DistributedIO
		{
			get { return Child<DistributedIO>(); }
		}

		/// <summary>The full names of the device's symbols do not hold the device's name.</summary>
		protected override string ScopeName
		{
			get { return string.Empty; }
		}

		protected override string LocatorType
		{
			get { return "Device"; }
		}
		#endregion

		/// <summary>
		/// Loads the objects that are loaded on demand. The device file holds everything, so nothing is left to
		/// load and no configuration is uploaded from a controller.
		/// </summary>
		/// <param name="configUploaded">Set when a configuration was uploaded from the controller.</param>
		public void LoadAllDemandLoadObjects(ref bool configUploaded)
		{
			configUploaded = false;
		}
	}

	/// <summary>A Mark VIe controller.</summary>
	public class MarkVIeDevice : ControllerDevice, IMarkVIeDevice
	{
		#region Private Fields
		private string m_WorkingDirectory;
		#endregion

		public MarkVIeDevice() : base(DeviceType.MarkVIe)
		{
		}

		/// <summary>The folder the toolbox writes the device's generated files to.</summary>
		public string WorkingDirectory
		{
			get { return m_WorkingDirectory; }
		}

		/// <summary>New, empty diagnostic message definitions for the device, to be filled and written to a file.</summary>
		public object DiagMsgDefs()
		{
			return new BrabeLorDiagnoticMsgDefs();
		}
	}

	/// <summary>A Mark VI controller: its VME I/O is the MarkVIIo child.</summary>
	public class MarkVIDevice : ControllerDevice, IMarkVIDevice
	{
		public MarkVIDevice() : base(DeviceType.MarkVI)
		{
		}

		public IMarkVIIo MarkVIIo
		{
			get { return Child<MarkVIIo>(); }
		}
	}

	/// <summary>A set of format specifications of the system.</summary>
	public class FormatSpecificationSet : ConfigObject, IFormatSpecificationSet
	{
		public IEnumerator GetEnumerator()
		{
			return Children<FormatSpecification>().GetEnumerator();
		}
	}

	/// <summary>How values are shown: the units among others.</summary>
	public class FormatSpecification : ConfigObject, IFormatSpecification
	{
		#region Private Fields
		private string m_UnitsDisplayString;
		#endregion

		public string UnitsDisplayString
		{
			get { return m_UnitsDisplayString; }
		}
	}

	/// <summary>The format specification sets of a system (its children).</summary>
	public class FormatSpecificationSetList : ConfigObject, IFormatSpecificationSetList
	{
		public IEnumerator GetEnumerator()
		{
			return Children<FormatSpecificationSet>().GetEnumerator();
		}

		/// <summary>The format specification of a name in any set, or null.</summary>
		public IFormatSpecification GetFormatSpecification(string name)
		{
			return Children<FormatSpecificationSet>().SelectMany(set => set.Cast<FormatSpecification>()).FirstOrDefault(spec => spec.Name == name);
		}
	}
}
