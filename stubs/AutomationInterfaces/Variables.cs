// Stand-in for the toolbox's automation API (AutomationInterfaces): controller variables.
// Members are declared again ('new') where a ReportQuery column names them on that interface.

namespace QuataTro.Automation
{
	public enum Access
	{
		Read,
		Write,
	}

	public enum Scope
	{
		Global,
		Program,
		Local,
	}

	public enum VarDefUsage
	{
		Local,
		Input,
		Output,
		InOut,
	}

	/// <summary>A variable of a controller.</summary>
	public interface IControllerVariable : IVariable, IConfigurableSymbol
	{
		new string Name { get; }
		new string FullName { get; }
		new string Description { get; }
		new string Units { get; }
		new string FormatSpecification { get; }
		Access Access { get; }
		Scope Scope { get; }
		VarDefUsage VarDefUsage { get; }
		object LocalVariable { get; }
		bool IsAnyConnectionUsedInCode { get; }
		bool IsWritten { get; }
		bool IsWrittenMultiple { get; }
		IControllerVariable[] WhereWritten { get; }
		bool IsIntrinsic { get; }
		bool IsNovRam { get; }
		bool IsUndefined { get; }
		bool DownloadSymbolInfo { get; }
		string ControllerCollected { get; }
		bool HasDisplayHigh { get; }
		bool HasDisplayLow { get; }
		double DisplayHigh { get; set; }
		double DisplayLow { get; set; }
		double ShortTermDeadband { get; }
		double LongTermDeadband { get; }
	}

	/// <summary>A pin of a block.</summary>
	public interface IPinVariable : IControllerVariable
	{
		new string FullName { get; }
		new VarDefUsage VarDefUsage { get; }
		new IVariable[] AllConnections { get; }
		IBlock Block { get; }
	}

	/// <summary>A variable of a program.</summary>
	public interface IProgramVariable : IControllerVariable
	{
	}

	/// <summary>A variable of an ACL dual-port memory.</summary>
	public interface IAclDpmVariable : IControllerVariable
	{
	}

	/// <summary>A variable of the VME I/O.</summary>
	public interface IVmeIoVariable : IControllerVariable
	{
	}

	/// <summary>A variable of a DSP.</summary>
	public interface IDspVariable : IVariable
	{
	}

	/// <summary>A reference to an EGD variable.</summary>
	public interface IEgdRefVariable : IVariable
	{
	}

	/// <summary>A sub-variable of an alarm.</summary>
	public interface IAlarmSubVariable : IVariable
	{
	}

	/// <summary>An EGD exchange.</summary>
	public interface IEgdExchange
	{
		int SignatureMajor { get; }
		int SignatureMinor { get; }
	}

	/// <summary>A variable of an EGD exchange.</summary>
	public interface IEgdVariable : IVariable, ILocatable
	{
		new string Name { get; }
		new string FullName { get; }
		new IVariable ConnectedVariable { get; }
		IEgdExchange Exchange { get; }
	}

	/// <summary>A QNX4 I/O point of a Mark VI.</summary>
	public interface IQnx4Point
	{
		string Address { get; }
		IVariable ConnectedVariable { get; }
	}
}
