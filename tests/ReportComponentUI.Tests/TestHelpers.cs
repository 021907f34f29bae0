using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.Config;
using QuataTro.UI.Sys;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The sample files copied beside the tests, the devices and frames loaded from them, the controls of a window and
	/// the modal forms it shows.
	/// </summary>
	internal static class TestHelpers
	{
		public static string PathOf(string sName)
		{
			// Resolved against the test binaries' folder, not the working directory, which a test
			// runner may set elsewhere.
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Samples", sName);
		}

		public static IControllerDevice Device(string sName = "MarkVIe.xml")
		{
			return DeviceLoader.Load(PathOf(sName));
		}

		/// <summary>The frame window over a sample device, as the start opens it.</summary>
		public static ControllerFrameWnd Frame(string sName = "MarkVIe.xml")
		{
			return new ControllerFrameWnd(Device(sName));
		}

		/// <summary>Every control inside a control, at any depth.</summary>
		public static IEnumerable<Control> Descendants(Control control)
		{
			return control.Controls.Cast<Control>().SelectMany(child => new[] { child }.Concat(Descendants(child)));
		}

		/// <summary>
		/// Runs an action that shows a modal form (a message box, a dialog), answers the last one opened with answer
		/// (closes it when none is given, so that none can hang the test) and gives its caption (null when none showed).
		/// </summary>
		public static string AnswerModalForm(Action action, Action<Form> answer = null)
		{
			string sCaption = null;
			// A Forms timer ticks on this thread, so only the message loop of the modal form the
			// action shows can run the tick while the action blocks.
			using (Timer timer = new Timer())
			{
				timer.Interval = 10;
				timer.Tick += delegate
				{
					Form form = Application.OpenForms.Cast<Form>().LastOrDefault(open => open.Modal);
					if (form != null)
					{
						// Stopping first keeps a later tick from answering a second form while
						// this one is still being answered.
						timer.Stop();
						sCaption = form.Text;
						if (answer != null)
							answer(form);
						else
							form.Close();
					}
				};
				timer.Start();
				action();
			}
			return sCaption;
		}
	}
}
