using System.Windows.Forms;
using QuataTro.Automation;

namespace QuataTro.Util
{
	/// <summary>
	/// Lists the messages reported to an error context as they come: kind, text and the locator of the object.
	/// </summary>
	public class EventViewer : UserControl
	{
		#region Private Fields
		private static readonly string[] s_TypeTexts = { "Error", "Warning", "Status" };
		private const int LocationWidth = 300;
		private readonly ListView m_List;
		private readonly ColumnHeader m_LocationColumn;
		private IErrorContext m_ErrorContext;
		#endregion

		/// <summary>
		/// Builds the list with its Type, Message and Location columns.
		/// </summary>
		public EventViewer()
		{
			m_List = new ListView();
			m_List.Dock = DockStyle.Fill;
			m_List.View = View.Details;
			m_List.FullRowSelect = true;
			m_List.Columns.Add("Type", 70);
			m_List.Columns.Add("Message", 400);
			m_LocationColumn = m_List.Columns.Add("Location", LocationWidth);
			Controls.Add(m_List);
		}

		#region Properties
		/// <summary>The error context whose messages are listed; null for none.</summary>
		public IErrorContext ErrorContext
		{
			get { return m_ErrorContext; }
			set
			{
				if (m_ErrorContext != null)
					m_ErrorContext.ErrorReported -= ErrorContext_ErrorReported;
				m_ErrorContext = value;
				if (m_ErrorContext != null)
					m_ErrorContext.ErrorReported += ErrorContext_ErrorReported;
			}
		}

		/// <summary>The component the messages are about, for the host to know; null for none.</summary>
		public object Component { get; set; }

		/// <summary>The window of that component, for the host to know; null for none.</summary>
		public Form ComponentFrame { get; set; }

		/// <summary>Whether the Location column shows.</summary>
		public bool LocationTextVisible
		{
			get { return m_LocationColumn.Width > 0; }
			set { m_LocationColumn.Width = value ? LocationWidth : 0; }
		}
		#endregion

		/// <summary>
		/// Empties the list.
		/// </summary>
		public void Clear()
		{
			m_List.Items.Clear();
		}

		private void ErrorContext_ErrorReported(Locator locator, ErrorType type, string message)
		{
			ListViewItem item = new ListViewItem(new string[] { s_TypeTexts[(int)type], message, locator == null ? string.Empty : locator.ToString() });
			m_List.Items.Add(item);
			m_List.EnsureVisible(item.Index);
		}
	}
}
