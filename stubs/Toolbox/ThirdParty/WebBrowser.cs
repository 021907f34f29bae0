// Stand-in for System.Windows.Forms.WebBrowser as HTMLReportWindow uses it (Mono's has no engine, its Document
// stays null): it shows the text of the page given as DocumentStream, loaded as the real control loads it (after
// the setter returns, into a new document, then DocumentCompleted); a click into the page raises the document's
// Click with the clicked link as ActiveElement. It is in HTMLReportWindow's namespace, so that the
// window's "WebBrowser" field names it; only the window's "new System.Windows.Forms.WebBrowser()" must name it too.
using System;
using System.IO;
using System.Windows.Forms;
using SHDocVw;

namespace SHDocVw
{
	/// <summary>
	/// The page shown by the WebBrowser stand-in: the element last clicked, and the Click event.
	/// </summary>
	public class HtmlTextDocument
	{
		#region Private Fields
		private HtmlTextElement m_ActiveElement;
		#endregion

		/// <summary>Raised on a click into the page. The event arguments are null: System.Windows.Forms makes
		/// HtmlElementEventArgs only for its own engine.</summary>
		public event HtmlElementEventHandler Click;

		/// <summary>The link last clicked, or the whole page (its text as InnerText) after a click elsewhere.</summary>
		public HtmlTextElement ActiveElement
		{
			get { return m_ActiveElement; }
		}

		internal void OnClick(HtmlTextElement element)
		{
			m_ActiveElement = element;
			if (Click != null)
				Click(this, null);
		}
	}
}

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// Shows the text of an HTML page given as a stream, with links that raise the document's Click.
	/// </summary>
	public class WebBrowser : HtmlTextView
	{
		#region Private Fields
		private HtmlTextDocument m_Document;
		private bool m_IsWebBrowserContextMenuEnabled = true;
		private bool m_WebBrowserShortcutsEnabled = true;
		private readonly Timer m_LoadTimer = new Timer();
		private string m_LoadingPage;
		#endregion

		/// <summary>Raised when a page given as DocumentStream is loaded and its new Document is ready.</summary>
		public event WebBrowserDocumentCompletedEventHandler DocumentCompleted;

		public WebBrowser()
		{
			m_LoadTimer.Interval = 1;
			m_LoadTimer.Tick += OnLoadTimerTick;
		}

		#region Properties
		/// <summary>The page: it is shown, in a new document, once the message loop runs again (Document stays the
		/// old one, or null, until DocumentCompleted).</summary>
		public Stream DocumentStream
		{
			set
			{
				m_LoadingPage = new StreamReader(value).ReadToEnd();
				m_LoadTimer.Start();
			}
		}

		/// <summary>The page shown; null before the first page has loaded.</summary>
		public HtmlTextDocument Document
		{
			get { return m_Document; }
		}

		/// <summary>Kept as set: the text view has no browser context menu.</summary>
		public bool IsWebBrowserContextMenuEnabled
		{
			get { return m_IsWebBrowserContextMenuEnabled; }
			set { m_IsWebBrowserContextMenuEnabled = value; }
		}

		/// <summary>Kept as set: the text view has no browser shortcut keys.</summary>
		public bool WebBrowserShortcutsEnabled
		{
			get { return m_WebBrowserShortcutsEnabled; }
			set { m_WebBrowserShortcutsEnabled = value; }
		}
		#endregion

		/// <summary>Shows the page given as DocumentStream in a new document and raises DocumentCompleted (the real
		/// control loads a stream through about:blank, the Url it reports).</summary>
		private void OnLoadTimerTick(object sender, EventArgs e)
		{
			m_LoadTimer.Stop();
			m_Document = new HtmlTextDocument();
			ShowHtml(m_LoadingPage);
			if (DocumentCompleted != null)
				DocumentCompleted(this, new WebBrowserDocumentCompletedEventArgs(new Uri("about:blank")));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
				m_LoadTimer.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>Makes the link clicked, or the whole page, the active element and raises the document's Click.</summary>
		protected override void OnElementClick(HtmlTextElement link)
		{
			if (m_Document != null)
				m_Document.OnClick(link ?? new HtmlTextElement(string.Join("\r\n", TextLines), null, 0));
		}
	}
}
