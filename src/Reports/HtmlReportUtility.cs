using System;
using System.Text;

namespace QuataTro.UI.Reports
{
	public class HtmlReportUtility
	{
		public HtmlReportUtility()
		{
		}

		/// <summary>
		/// Builds the document prologue through the closing HEAD tag only; BODY and the closing
		/// HTML tag are not written here, so callers append the body and then CloseHtml(). The
		/// title is inserted as given, with no escaping.
		/// </summary>
		public string MakeNewHtmlFormTags(string HTMLPageTitle)
		{
			//
			// set up the formatting and intro into the html file
			//
			StringBuilder strBldHTML_RptString = new StringBuilder();
			//
			// use html 4.0 way of identifing the DOCTYPE
			//
			strBldHTML_RptString.Append("<!DOCTYPE HTML PUBLIC " + '"' + "-//W3C//DTD HTML 4.01 Transitional//EN" +
				'"'+ ">" + AddRNToFormatTag());
	
			strBldHTML_RptString.Append("<HTML>" + AddRNToFormatTag() + AddRNToFormatTag());
			strBldHTML_RptString.Append("<HEAD>" + AddRNToFormatTag());

			strBldHTML_RptString.Append("  <META HTTP-EQUIV=" + '"' + "Content-Type" + '"' +
										" CONTENT=" + '"' + "text/html; charset=utf-8" + '"' +
										">" + AddRNToFormatTag());
			strBldHTML_RptString.Append("  <TITLE>");
			strBldHTML_RptString.Append(HTMLPageTitle);
			strBldHTML_RptString.Append("  </TITLE>" + AddRNToFormatTag());

			strBldHTML_RptString.Append("  <STYLE>" + AddRNToFormatTag());
			strBldHTML_RptString.Append("    h3.page_header {font-family: " + '"' + "times new roman" + '"' + ";}" +
				AddRNToFormatTag());
			strBldHTML_RptString.Append("    table.page_header {background: none;}" + AddRNToFormatTag());
			strBldHTML_RptString.Append("    th.page_header {background: none;}" + AddRNToFormatTag());

			strBldHTML_RptString.Append("    th.data_header {font-family: courier new; " +
										"background: #bbbbbb; font-size: 75%;}" + AddRNToFormatTag());
			strBldHTML_RptString.Append("    th.data {font-family: courier new; " +
										"background: #cccccc; font-size: 75%;}" + AddRNToFormatTag());
			strBldHTML_RptString.Append("    td.data {font-family: courier new; font-size: 70%;}" + AddRNToFormatTag());
			strBldHTML_RptString.Append("    td.empty {background: none;}" + AddRNToFormatTag());
			strBldHTML_RptString.Append("  </STYLE>" + AddRNToFormatTag());

			strBldHTML_RptString.Append("</HEAD>" + AddRNToFormatTag());

			return strBldHTML_RptString.ToString();
		}


		public string GetNonBlankSpace()
		{
			return "&nbsp";
		}


		public string CloseHtml()
		{
			return "</HTML>" + AddRNToFormatTag();
		}

		//
		// get an html element... 
		//
		public string GetHTMLElementTag(string HTMLElementType, string HTMLElementAttrib)
		{
			//
			// BEGINNING OF EACH HTML ELEMENT 
			// for example -- <body> <p> <td> <tr> <table>
			//
			string szHTMLElementTag = "<" + HTMLElementType.ToUpper();

			//
			// test for an attribute for the element
			//
			HTMLElementAttrib = HTMLElementAttrib.Trim();
			// Trimming first means a whitespace-only attribute gives a bare tag, e.g. ("td", "  ")
			// gives "<TD>".
			if (HTMLElementAttrib.Length > 0)			// does element have attribute
			{
				//
				// take care of any =string that needs quotes around the string
				//
				szHTMLElementTag = szHTMLElementTag + " " + AddQuotesToHTMLTag(HTMLElementAttrib);
			}
			//
			// END OF EACH HTML ELEMENT
			//
			szHTMLElementTag = szHTMLElementTag + ">";
			// The element name is upper-cased but the attribute text keeps its case.
			return szHTMLElementTag;
		}

		//
		// this function adds quotes around everything that follows 
		// an '=' sign that is a part of the overall Atrribute tag!
		//
		private string AddQuotesToHTMLTag(string HTMLElementAttrib)
		{
			// Empty input is returned at once because the result starts as null and would
			// otherwise come back null.
			if (HTMLElementAttrib.Length == 0)
				return HTMLElementAttrib;

			string strAttribAfterAddingQuotes = null;

			//
			// go through characters looking for a '=' 
			//
			for(int i = 0; i < HTMLElementAttrib.Length; i++)
			{
				//
				// if we found an '=' then add quotes to string
				// from '=' through end of string!
				// 
				if (HTMLElementAttrib[i] == '=')
				{
					// add the '=' itself
					strAttribAfterAddingQuotes = strAttribAfterAddingQuotes + HTMLElementAttrib[i];

					// add the '"' first quote
					strAttribAfterAddingQuotes = strAttribAfterAddingQuotes + '"';
					// Step past the '=' so the value starts after it. The value runs to the next
					// space, so "colspan=2 class=data" becomes colspan="2" class="data"; a
					// trailing '=' yields "=\"\"".
					i++;

					// start taking everything up to first ' ' as a string given
					// string will be quoted from after '=' through '"' quote
					for(; i < HTMLElementAttrib.Length && HTMLElementAttrib[i] != ' '; i++)
					{
						strAttribAfterAddingQuotes = strAttribAfterAddingQuotes + HTMLElementAttrib[i];
					}
					// last '"' quote
					strAttribAfterAddingQuotes = strAttribAfterAddingQuotes + '"';
					//
					// if what we found was a space, add the space to the 
					// string and go back to looking for another '='
					if (i < HTMLElementAttrib.Length && HTMLElementAttrib[i] == ' ')
					{
						// The outer loop's increment steps over this space, so it is copied here
						// or the next attribute would run straight on.
						strAttribAfterAddingQuotes = strAttribAfterAddingQuotes + " ";
					}
				}
				// if we did not find a '=' the just copy character
				else
				{
					strAttribAfterAddingQuotes = strAttribAfterAddingQuotes + HTMLElementAttrib[i];
				}
			}
			return strAttribAfterAddingQuotes;
		}


		/// <summary>
		/// CRLF only makes the generated source readable; it does not change how the page renders.
		/// </summary>
		public string AddRNToFormatTag()
		{
			return "\r\n";	// note just for formating purposes
		}

	}
}
