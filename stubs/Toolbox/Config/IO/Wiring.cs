// Stand-in for the toolbox's I/O wiring objects: screws, jumpers, senses and extra circuits.
using QuataTro.Automation;

namespace QuataTro.Config.IO
{
	/// <summary>A screw of a point or extra circuit and its wiring.</summary>
	public class Screw : ConfigObject, IScrew
	{
		#region Private Fields
		private string m_Number;
		private string m_CableNumber = string.Empty;
		private string m_WireNumber = string.Empty;
		private string m_InterposingTB = string.Empty;
		private string m_WireJumpers = string.Empty;
		private string m_Note = string.Empty;
		private CheckoutStatus m_CheckoutStatus;
		#endregion

		public string Number { get { return m_Number; } }
		public string CableNumber { get { return m_CableNumber; } set { m_CableNumber = value; } }
		public string WireNumber { get { return m_WireNumber; } set { m_WireNumber = value; } }
		public string InterposingTB { get { return m_InterposingTB; } set { m_InterposingTB = value; } }
		public string WireJumpers { get { return m_WireJumpers; } set { m_WireJumpers = value; } }
		public string Note { get { return m_Note; } set { m_Note = value; } }
		public CheckoutStatus CheckoutStatus { get { return m_CheckoutStatus; } }
	}

	/// <summary>A setting chosen among values: the base of jumpers and senses.</summary>
	public abstract class Selection : ConfigObject
	{
		#region Private Fields
		private string[] m_Values = new string[0];
		private string m_SelectedValue;
		#endregion

		public string[] Values { get { return m_Values; } }
		public string SelectedValue { get { return m_SelectedValue; } set { m_SelectedValue = value; } }
	}

	/// <summary>A jumper: the value selected among its values.</summary>
	public class Jumper : Selection, IJumper
	{
	}

	/// <summary>A sense selection of a point.</summary>
	public class Sense : Selection, ISense
	{
	}

	/// <summary>A circuit of a terminal board that is not a point: its screws and jumpers are its children.</summary>
	public class ExtraCircuit : ConfigObject, IExtraCircuit
	{
		#region Private Fields
		private string m_Note;
		private string m_DeviceTag;
		#endregion

		public string Note
		{
			get { return m_Note; }
		}

		public string DeviceTag
		{
			get { return m_DeviceTag; }
		}

		public IScrew[] Screws
		{
			get { return Children<Screw>(); }
		}

		public IJumper[] Jumpers
		{
			get { return Children<Jumper>(); }
		}
	}
}
