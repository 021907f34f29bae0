// Stand-in for the toolbox's frame windows (QuataTro.UI.Sys): the component frame window that reports locate
// objects through, and the frame window of a controller, whose document holds the loaded device.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.InternalInterfaces;

namespace QuataTro.UI.Sys
{
	/// <summary>
	/// The frame window of a component: it shows a document whose root object is the component's data.
	/// </summary>
	public abstract class ComponentFrameWnd : Form
	{
		#region Private Fields
		private readonly IDocument m_ComponentDoc;
		private readonly object m_RootDataObject;
		#endregion

		protected ComponentFrameWnd(IDocument componentDoc, object rootDataObject)
		{
			m_ComponentDoc = componentDoc;
			m_RootDataObject = rootDataObject;
		}

		/// <summary>The document the window shows.</summary>
		public IDocument ComponentDoc
		{
			get { return m_ComponentDoc; }
		}

		/// <summary>The root of the component's data (the device of a controller).</summary>
		public object RootDataObject
		{
			get { return m_RootDataObject; }
		}

		/// <summary>
		/// Finds the object a locator names in the component and shows it.
		/// </summary>
		/// <param name="locator">The object's locator.</param>
		/// <param name="level">The locator level of the component itself; the levels below it name the object.</param>
		/// <returns>True when the object is shown.</returns>
		/// <exception cref="ArgumentException">The locator names nothing in the component.</exception>
		public abstract bool NavigateToPhase2(Locator locator, int level);
	}

	/// <summary>
	/// The frame window of a controller device. It shows the device and the object that was last located in it.
	/// </summary>
	public class ControllerFrameWnd : ComponentFrameWnd, IControllerFrameWnd
	{
		#region Private Fields
		private readonly Label m_LocatedLabel = new Label();
		#endregion

		/// <summary>
		/// Makes the window of a loaded device, with a controller document that holds it.
		/// </summary>
		public ControllerFrameWnd(IControllerDevice device)
			: base(new ControllerDocument(device), device)
		{
			Text = device.Name + " (" + device.DeviceType + ")";
			ClientSize = new Size(520, 140);
			m_LocatedLabel.Dock = DockStyle.Fill;
			m_LocatedLabel.TextAlign = ContentAlignment.MiddleCenter;
			m_LocatedLabel.Text = "Device " + device.Name + " at " + device.Location;
			Controls.Add(m_LocatedLabel);
		}

		/// <summary>The controller device.</summary>
		public IControllerDevice Device
		{
			get { return ((IControllerDoc)ComponentDoc).Device; }
		}

		/// <summary>
		/// Finds the object below the device level of the locator among the objects of the device (its symbol
		/// table holds them all) and shows it; throws when the locator names nothing in the device.
		/// </summary>
		public override bool NavigateToPhase2(Locator locator, int level)
		{
			int objectLevel = level + 1;
			string path = locator.ToString(objectLevel);
			ILocatable found = Device.Symbols.FlatList(typeof(ILocatable)).Cast<ILocatable>().FirstOrDefault(item => item.Location.ToString(objectLevel) == path);
			if (found == null)
				throw new ArgumentException("Nothing in device " + Device.Name + " is at " + locator + ".");
			Locator location = found.Location;
			m_LocatedLabel.Text = "Located " + found.GetType().Name + " " + location.IDInstanceName(location.Count - 1) + "\r\n" + location;
			return true;
		}
	}
}
