// Stand-in for the toolbox's automation API (AutomationInterfaces): programs and blocks.
using System.Collections;

namespace QuataTro.Automation
{
	/// <summary>The programs of a controller, flat, with their hierarchy.</summary>
	public interface IRootProgramList : IList
	{
		IProgramList HierarchicalProgramList { get; }
	}

	/// <summary>Programs and program groups by name.</summary>
	public interface IProgramList
	{
		string[] ItemNames { get; }
		object this[int index] { get; }
	}

	/// <summary>A group of programs.</summary>
	public interface IProgramGroup : IEnumerable
	{
	}

	/// <summary>A program.</summary>
	public interface IProgram
	{
		string Name { get; }
		IEnumerable UserBlocks { get; }
	}

	/// <summary>A block with pins.</summary>
	public interface IBlock
	{
		string Name { get; }
		IEnumerable Pins { get; }
	}

	/// <summary>A user block at the top of a program.</summary>
	public interface ITopUserBlock : IBlock
	{
		IEnumerable Blocks { get; }
	}

	/// <summary>A user block.</summary>
	public interface IUserBlock : IBlock
	{
		IEnumerable Blocks { get; }
	}

	/// <summary>An object that may be linked to a library.</summary>
	public interface ILinkable
	{
		bool IsLinked();
	}
}
