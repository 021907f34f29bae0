using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Win32;
using QuataTro.Automation;
using QuataTro.UI.Reports;
using QuataTro.Util;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The utility library under the report: settings, locators, CSV files and the XML framework.
	/// </summary>
	public class UtilTests
	{
		[Theory]
		[InlineData("75", "75")]
		[InlineData("123", "100")]
		public void IndividualReportSettingsAreReadBackByANewInstance(string zoom, string expectedZoom)
		{
			string name = "UtilTests " + Guid.NewGuid().ToString("N");
			try
			{
				IndividualReportSettings settings = new IndividualReportSettings(name);
				Assert.Equal("100", settings.ZoomSetting);
				settings.SelectableSetting = "Name,Units";
				settings.ViewableSetting = "Name";
				settings.FilterSetting = "Name LIKE 'A%'";
				settings.ZoomSetting = zoom;
				settings.Save(true);

				IndividualReportSettings reloaded = new IndividualReportSettings(name);
				Assert.Equal("Name,Units", reloaded.SelectableSetting);
				Assert.Equal("Name", reloaded.ViewableSetting);
				Assert.Equal("Name LIKE 'A%'", reloaded.FilterSetting);
				Assert.Equal(expectedZoom, reloaded.ZoomSetting);
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree("Software\\QuataTro\\ToolboxST\\Reports\\" + name, false);
			}
		}

		[Fact]
		public void LocatorGivesItsLevels()
		{
			Locator locator = new Locator("Device:G1|LanModule:D1|Pin");
			Assert.Equal(3, locator.Count);
			Assert.Equal("LanModule", locator.IDTypeName(1));
			Assert.Equal("D1", locator.IDInstanceName(1));
			Assert.Equal("", locator.IDTypeName(2));
			Assert.Equal("Pin", locator.IDInstanceName(2));
			Assert.Equal("LanModule:D1|Pin", locator.ToString(1));
			Assert.True(locator == new Locator(locator.Location.ToString()));
		}

		[Theory]
		[InlineData(",")]
		[InlineData(";")]
		public void CsvWrittenIsReadBackWithItsCommentAndQuotedValues(string delimiter)
		{
			string file = Path.GetTempFileName();
			try
			{
				CsvFileWriter writer = new CsvFileWriter(delimiter, '#', false);
				writer.Open(file, Encoding.UTF8);
				writer.WriteCommentLine("(V01.02.03A) Pumps");
				writer.WriteColumnHeaderLine(new string[] { "Name", "Note" });
				writer.WriteLine(new string[] { "#P1", "a" + delimiter + " \"b\"" });
				writer.WriteLine(new string[] { "P2" });
				writer.Close();

				CsvFileReader reader = new CsvFileReader();
				reader.Open(file, Encoding.UTF8);
				Assert.True(reader.ReadNextLine());
				Assert.True(reader.HasColumnsNames);
				Assert.Equal(new string[] { "Name", "Note" }, reader.ColumnNames);
				Assert.Equal(new string[] { "#P1", "a" + delimiter + " \"b\"" }, reader.LineValues);
				Assert.True(reader.ReadNextLine());
				Assert.Equal(new string[] { "P2" }, reader.LineValues);
				Assert.Equal(4, reader.Linenumber);
				Assert.False(reader.ReadNextLine());
				Assert.Single(reader.CommentLines);
				Assert.Equal("#(V01.02.03A) Pumps", reader.CommentLines.Get("1"));
				reader.Close();
			}
			finally
			{
				File.Delete(file);
			}
		}

		/// <summary>
		/// Reads a ReportQuery-like document the way ReportQuery.ImportXml does.
		/// </summary>
		private class QueryTarget : IXmlAble
		{
			public string Source;
			public string Name;
			public List<string> Read = new List<string>();

			public object ImportXml(IXmlTextReaderEx reader)
			{
				Source = reader.AttrToString("Source");
				Name = reader.HasAttribute("Name") ? reader.AttrToString() : null;
				Assert.False(reader.HasAttribute("Description"));
				for (string element = reader.FirstChild(); element != null; element = reader.NextChild())
				{
					if (element == "Column")
						Read.Add(reader.AttrToString("Heading") + (reader.AttrToBoolean("Required") ? "!" : ""));
					else if (element == "Filter")
						Read.Add(reader.AttrToString("Query"));
					else
						reader.SkipUnrecognizedElement();
				}
				return this;
			}

			public void ExportXml(IXmlTextWriterEx writer)
			{
			}
		}

		[Fact]
		public void XmlDocReaderFeedsTheTargetsImportXml()
		{
			QueryTarget target = new QueryTarget();
			string xml = "<ReportQuery Source='VARIABLELIST' Name='Vars'><Column Heading='Name' Required='True'><Sub/></Column>"
				+ "<Other><Column Heading='Deep'/></Other><!-- note --><Filter Query=\"Name LIKE 'A%'\"/></ReportQuery>";

			Assert.Same(target, XmlDocReader.ReadString(xml, null, target));
			Assert.Equal("VARIABLELIST", target.Source);
			Assert.Equal("Vars", target.Name);
			Assert.Equal(new string[] { "Name!", "Name LIKE 'A%'" }, target.Read);
		}
	}
}
