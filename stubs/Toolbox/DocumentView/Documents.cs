// Stand-in for the toolbox's document/view framework (QuataTro.DocumentView): views, documents and the controller
// document that holds a controller device.
using System;
using System.Collections;
using QuataTro.Automation;

namespace QuataTro.DocumentView
{
	/// <summary>
	/// What changed when a document updates its views.
	/// </summary>
	[Flags]
	public enum UpdateFlag
	{
		UPDATE_DOC_FLAG_WINDOW_STATE = 1,
		UPDATE_DOC_FLAG_ALL_VIEWS = 2,
	}

	/// <summary>
	/// A window that shows a document.
	/// </summary>
	public interface IView
	{
		/// <summary>The document the view shows; setting it adds the view to the document.</summary>
		IDocument Document { get; set; }

		/// <summary>Closes the view and takes it out of its document.</summary>
		bool Close();

		/// <summary>Called when the document has changed.</summary>
		void OnUpdate(object sender, object hint, Enum flags);
	}

	/// <summary>
	/// A document: the data that one or more views show.
	/// </summary>
	public interface IDocument
	{
		/// <summary>The views that show the document.</summary>
		IList Views { get; }

		void AddView(IView view);

		void RemoveView(IView view);
	}

	/// <summary>
	/// The document of a controller: it holds the controller device.
	/// </summary>
	public interface IControllerDoc : IDocument
	{
		IControllerDevice Device { get; }
	}

	/// <summary>
	/// A window whose menus and toolbars are driven by a command router.
	/// </summary>
	public interface ICommandTarget
	{
		CommandRouter CommandRouter { get; }
	}

	/// <summary>
	/// A configuration that can be shown side by side with another one in a compare.
	/// </summary>
	public interface IVectorableUI
	{
	}

	/// <summary>
	/// A document that keeps the list of its views.
	/// </summary>
	public class Document : IDocument
	{
		#region Private Fields
		private readonly ArrayList m_Views = new ArrayList();
		#endregion

		/// <summary>The views that show the document.</summary>
		public IList Views
		{
			get { return m_Views; }
		}

		/// <summary>Adds a view to the document.</summary>
		public void AddView(IView view)
		{
			m_Views.Add(view);
		}

		/// <summary>Takes a view out of the document.</summary>
		public void RemoveView(IView view)
		{
			m_Views.Remove(view);
		}
	}

	/// <summary>
	/// The document of a controller device.
	/// </summary>
	public class ControllerDocument : Document, IControllerDoc
	{
		#region Private Fields
		private readonly IControllerDevice m_Device;
		#endregion

		/// <summary>
		/// Makes the document of a loaded device.
		/// </summary>
		public ControllerDocument(IControllerDevice device)
		{
			m_Device = device;
		}

		/// <summary>The controller device.</summary>
		public IControllerDevice Device
		{
			get { return m_Device; }
		}
	}
}
