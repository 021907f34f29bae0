// Stand-in for the Internet Explorer ActiveX browser (AxSHDocVw.AxWebBrowser and the SHDocVw command enums). Mono's
// AxHost throws when shown, so this is a plain control: it shows the text of the local page it navigates to,
// follows its links (raising BeforeNavigate2) and prints the page text.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using SHDocVw;

namespace SHDocVw
{
	/// <summary>The browser commands ExecWB runs.</summary>
	public enum OLECMDID
	{
		OLECMDID_PRINT = 6,
		OLECMDID_PRINTPREVIEW = 7,
	}

	/// <summary>How ExecWB runs a command.</summary>
	public enum OLECMDEXECOPT
	{
		OLECMDEXECOPT_PROMPTUSER = 1,
	}
}

namespace AxSHDocVw
{
	/// <summary>Handles BeforeNavigate2.</summary>
	public delegate void DWebBrowserEvents2_BeforeNavigate2EventHandler(object sender, DWebBrowserEvents2_BeforeNavigate2Event e);

	/// <summary>
	/// The arguments of BeforeNavigate2: the URL about to be shown.
	/// </summary>
	public class DWebBrowserEvents2_BeforeNavigate2Event
	{
		/// <summary>The URL, absolute ("file:///dir/page.html").</summary>
		public object uRL;

		public DWebBrowserEvents2_BeforeNavigate2Event(object uRL)
		{
			this.uRL = uRL;
		}
	}

	/// <summary>
	/// A browser for local pages: it shows the page's text, follows links, and prints or previews the text.
	/// </summary>
	public class AxWebBrowser : HtmlTextView, ISupportInitialize
	{
		#region Private Fields
		private Uri m_Url;
		private AxHost.State m_OcxState;
		private int m_NextPrintLine;
		#endregion

		/// <summary>Raised before a page is shown, by Navigate and by a followed link.</summary>
		public event DWebBrowserEvents2_BeforeNavigate2EventHandler BeforeNavigate2;

		#region Properties
		/// <summary>The persisted state of the ActiveX control; the stand-in has none to restore, it keeps it.</summary>
		public AxHost.State OcxState
		{
			get { return m_OcxState; }
			set { m_OcxState = value; }
		}

		/// <summary>As IE gives it for a local file: the full path of the page shown.</summary>
		public string LocationName
		{
			get { return m_Url.LocalPath; }
		}
		#endregion

		#region ISupportInitialize
		/// <summary>Nothing waits for initialisation: there is no ActiveX control to create.</summary>
		public void BeginInit()
		{
		}

		public void EndInit()
		{
		}
		#endregion

		/// <summary>
		/// Shows a local page ("file://" URL); the other arguments are unused, as by the callers.
		/// </summary>
		public void Navigate(string URL, ref object Flags, ref object TargetFrameName, ref object PostData, ref object Headers)
		{
			Navigate(new Uri(URL));
		}

		/// <summary>
		/// Prints (after the print dialog) or previews the page text. The print template in pvaIn is not used.
		/// </summary>
		public void ExecWB(OLECMDID cmdID, OLECMDEXECOPT cmdexecopt, ref object pvaIn, ref object pvaOut)
		{
			using (PrintDocument document = new PrintDocument())
			{
				document.DocumentName = Title.Length > 0 ? Title : LocationName;
				document.BeginPrint += delegate { m_NextPrintLine = 0; };
				document.PrintPage += OnPrintPage;
				if (cmdID == OLECMDID.OLECMDID_PRINTPREVIEW)
				{
					using (PrintPreviewDialog preview = new PrintPreviewDialog())
					{
						preview.Document = document;
						preview.ShowDialog(FindForm());
					}
				}
				else
				{
					using (PrintDialog dialog = new PrintDialog())
					{
						dialog.Document = document;
						if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
							document.Print();
					}
				}
			}
		}

		/// <summary>Follows a link (not a script link) relative to the page shown.</summary>
		protected override void OnElementClick(HtmlTextElement link)
		{
			if (link != null && !link.Href.StartsWith("javascript:", StringComparison.OrdinalIgnoreCase))
				Navigate(new Uri(m_Url, link.Href));
		}

		private void Navigate(Uri url)
		{
			if (BeforeNavigate2 != null)
				BeforeNavigate2(this, new DWebBrowserEvents2_BeforeNavigate2Event(url.AbsoluteUri));
			m_Url = url;
			ShowHtml(File.ReadAllText(url.LocalPath));
		}

		/// <summary>Prints the lines that fit on the page, in a font small enough for the widest line.</summary>
		private void OnPrintPage(object sender, PrintPageEventArgs e)
		{
			System.Collections.Generic.List<string> lines = TextLines;
			string widest = string.Empty;
			foreach (string line in lines)
			{
				if (line.Length > widest.Length)
					widest = line;
			}
			float scale = Math.Min(1f, e.MarginBounds.Width / e.Graphics.MeasureString(widest + " ", Font).Width);
			using (Font font = new Font(Font.FontFamily, Font.Size * scale))
			{
				float height = font.GetHeight(e.Graphics);
				for (float top = e.MarginBounds.Top; m_NextPrintLine < lines.Count && top + height <= e.MarginBounds.Bottom; top += height)
					e.Graphics.DrawString(lines[m_NextPrintLine++], font, Brushes.Black, e.MarginBounds.Left, top);
			}
			e.HasMorePages = m_NextPrintLine < lines.Count;
		}
	}
}
