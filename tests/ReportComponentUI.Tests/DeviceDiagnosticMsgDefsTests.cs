using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Linq;
using QuataTro.Config;
using QuataTro.UI.Sys;
using Xunit;

namespace QuataTro.UI.Reports.Tests
{
	/// <summary>
	/// The diagnostic message definitions file written from a sample device copied into a folder of its own.
	/// </summary>
	public class DeviceDiagnosticMsgDefsTests : IDisposable
	{
		#region Private Fields
		/// <summary>
		/// xUnit makes a new instance for each test, so each test gets its own folder, which
		/// Dispose removes.
		/// </summary>
		private readonly string m_Folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
		#endregion

		public void Dispose()
		{
			// The recursive delete takes the sample copy and everything generated beside it.
			Directory.Delete(m_Folder, true);
		}

		/// <summary>Writes the definitions from a copy of a sample (its working directory: the test's folder), changed
		/// by edit when one is given.</summary>
		private void Generate(string sample, Action<XmlDocument> edit = null)
		{
			XmlDocument document = new XmlDocument();
			document.Load(TestHelpers.PathOf(sample));
			// Each element that carries WorkingDirectory is pointed at the folder, so generated
			// files land there.
			foreach (XmlElement device in document.SelectNodes("//*[@WorkingDirectory]"))
				device.SetAttribute("WorkingDirectory", m_Folder);
			// The edit runs after the redirect, so it sees and can change the redirected document.
			if (edit != null)
				edit(document);
			// The copy keeps the sample's name, so a second Generate overwrites the first copy.
			string path = Path.Combine(m_Folder, sample);
			document.Save(path);
			using (ControllerFrameWnd frame = new ControllerFrameWnd(DeviceLoader.Load(path)))
				new DeviceDiagnosticMsgDefs().GenerateAlmMsgsXMLObjx(frame);
		}

		[Fact]
		public void MarkVIeModulesAndPointsAreWrittenAndReadBack()
		{
			Generate("MarkVIe.xml");
			string path = Path.Combine(m_Folder, "DeviceDiagnosticMsgDefs.xml");
			XElement root = XDocument.Load(path).Root;

			// Attribute values are joined in document order; PAICH1A has no ports, which gives its
			// empty "||" field.
			Assert.Equal(new[] {
				"PAICH1A|4101|PAICH1A_1|Cabinet1|C1-R2|192.168.101.111|G1-PAIC1||1|1_1|false",
				"PSCAH1A|4102|PSCAH1A_1|Cabinet2|C2-R1|192.168.101.112|G1-PSCA1|Port1,Port2|1|1_1|true" },
				root.Elements("Module").Select(module => string.Join("|", module.Attributes().Select(attribute => attribute.Value))));
			// PAIC: its own boards, the aux board included; PSCA: the sub-assembly in its port.
			Assert.Equal(new[] {
				"PAIC 2_5: AnalogInput01 0.0, AnalogInput02 4.0, AnalogInput03 8.0, AnalogOutput01 12.0, AuxInput01 20.0",
				"PSCA 1_3: DigitalOut01 0.0, DigitalOut02 0.1, DigitalOut03 0.2" },
				root.Elements("ModulePointInfo").Select(info => (string)info.Attribute("ModuleType") + " " + (string)info.Attribute("Version") + ": "
					+ string.Join(", ", info.Elements("Point").Select(point => point.Attribute("Name").Value + " " + point.Attribute("ByteOffset").Value + "." + point.Attribute("BitOffset").Value))));

			// One point-info entry per module type and compatibility codes: PAICH1B shares PAICH1A's, PAICH1C has its own.
			Generate("MarkVIe.xml", document =>
			{
				// A deep clone keeps PAICH1A's boards and points; only Name and IoCompatCode
				// change.
				XmlElement paic = (XmlElement)document.SelectSingleNode("//LanModule[@Name='PAICH1A']");
				foreach (string copyCodes in new[] { "PAICH1B 2", "PAICH1C 3" })
				{
					XmlElement copy = (XmlElement)paic.CloneNode(true);
					copy.SetAttribute("Name", copyCodes.Split(' ')[0]);
					copy.SetAttribute("IoCompatCode", copyCodes.Split(' ')[1]);
					paic.ParentNode.AppendChild(copy);
				}
			});
			// The first part of the version follows IoCompatCode: code 2 gives the existing 2_5
			// and code 3 a new 3_5. The copies are appended last in PAICH1A's parent, so PAIC 3_5
			// comes last.
			Assert.Equal(new[] { "PAIC 2_5", "PSCA 1_3", "PAIC 3_5" },
				XDocument.Load(path).Root.Elements("ModulePointInfo").Select(info => (string)info.Attribute("ModuleType") + " " + (string)info.Attribute("Version")));
		}

		[Fact]
		public void NoMarkVIeControllerFrameWritesNothing()
		{
			// Neither a Mark VI device's frame nor a plain Form writes a definitions file; only
			// the sample copy remains.
			Generate("MarkVI.xml");
			using (Form form = new Form())
				new DeviceDiagnosticMsgDefs().GenerateAlmMsgsXMLObjx(form);
			Assert.Equal(new[] { Path.Combine(m_Folder, "MarkVI.xml") }, Directory.GetFiles(m_Folder));
		}
	}
}
