// Stand-in for the toolbox's programs: program groups, programs, user blocks, blocks and their pins.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using QuataTro.Automation;
using QuataTro.Config.Symbols;

namespace QuataTro.Config.Programs
{
	/// <summary>A group of programs.</summary>
	public class ProgramGroup : ConfigObject, IProgramGroup
	{
		public IEnumerator GetEnumerator()
		{
			return Children<Program>().GetEnumerator();
		}
	}

	/// <summary>A program: its variables and its top user blocks.</summary>
	public class Program : ConfigObject, IProgram
	{
		public IEnumerable UserBlocks
		{
			get { return Children<TopUserBlock>(); }
		}
	}

	/// <summary>A block: its pins are its PinVariable children.</summary>
	public class Block : ConfigObject, IBlock
	{
		public IEnumerable Pins
		{
			get { return Children<PinVariable>(); }
		}
	}

	/// <summary>A user block: a block made of blocks, possibly linked to a library.</summary>
	public class UserBlock : Block, IUserBlock, ILinkable
	{
		#region Private Fields
		private bool m_Linked;
		#endregion

		public IEnumerable Blocks
		{
			get { return Children<Block>(); }
		}

		public bool IsLinked()
		{
			return m_Linked;
		}
	}

	/// <summary>The user block at the top of a program.</summary>
	public class TopUserBlock : Block, ITopUserBlock
	{
		public IEnumerable Blocks
		{
			get { return Children<Block>(); }
		}
	}

	/// <summary>A pin of a block (its parent).</summary>
	public class PinVariable : Variable, IPinVariable
	{
		/// <summary>An output pin writes its connection, an in-out pin both reads and writes it.</summary>
		public override ConnectionType2 ConnectionType2
		{
			get { return VarDefUsage == VarDefUsage.Output ? ConnectionType2.Output : VarDefUsage == VarDefUsage.InOut ? ConnectionType2.BiDirectional : ConnectionType2.Input; }
		}

		public IBlock Block
		{
			get { return Parent as IBlock; }
		}
	}

	/// <summary>The programs of a device: every program, and the top level of groups and programs.</summary>
	public class RootProgramList : ArrayList, IRootProgramList
	{
		#region Private Fields
		private readonly ProgramList m_Hierarchy;
		#endregion

		/// <param name="programs">Every program of the device.</param>
		/// <param name="topLevel">The groups and programs at the top of the device.</param>
		public RootProgramList(IEnumerable<Program> programs, IEnumerable<ConfigObject> topLevel) : base(programs.ToArray())
		{
			m_Hierarchy = new ProgramList(topLevel.ToArray());
		}

		public IProgramList HierarchicalProgramList
		{
			get { return m_Hierarchy; }
		}
	}

	/// <summary>Program groups and programs by position.</summary>
	public class ProgramList : IProgramList
	{
		#region Private Fields
		private readonly ConfigObject[] m_Items;
		#endregion

		public ProgramList(ConfigObject[] items)
		{
			m_Items = items;
		}

		public string[] ItemNames
		{
			get { return m_Items.Select(item => item.Name).ToArray(); }
		}

		public object this[int index]
		{
			get { return m_Items[index]; }
		}
	}
}
