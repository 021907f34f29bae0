// Stand-in for the toolbox's EGD (Ethernet Global Data) configuration: exchanges and their variables.
using QuataTro.Automation;
using QuataTro.Config.Symbols;

namespace QuataTro.Config.Protocols.Egd
{
	/// <summary>An EGD exchange on a page; its variables are its children.</summary>
	public class EgdExchange : ConfigObject, IEgdExchange
	{
		#region Private Fields
		private string m_Page;
		private int m_SignatureMajor;
		private int m_SignatureMinor;
		#endregion

		public string Page { get { return m_Page; } }
		public int SignatureMajor { get { return m_SignatureMajor; } }
		public int SignatureMinor { get { return m_SignatureMinor; } }
	}

	/// <summary>A variable of an EGD exchange (its parent), connected to a controller variable.</summary>
	public class EgdVariable : Variable, IEgdVariable
	{
		public IEgdExchange Exchange
		{
			get { return Parent as EgdExchange; }
		}

		/// <summary>The page of the exchange.</summary>
		internal string Page
		{
			get { return ((EgdExchange)Parent).Page; }
		}
	}

	/// <summary>A reference to a variable of another device's EGD exchange.</summary>
	public class EgdRefVariable : Variable, IEgdRefVariable
	{
	}
}
