/*
 * Builds the diagnostic message definitions for the device shown in a parent form, writes them as
 * XML into the device's working directory, and then reads that file back into a new definitions
 * object. For each LAN module it records identity, group, location, the IP of its first I/O pack,
 * and comma-joined pack host names and port names. For the base LAN module types it also records
 * each point's name and offsets, once per type and compatibility-code pair. LoadTabPtNameOffset
 * supplies those points by walking terminal boards and their auxiliary boards.
 */
using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Net;

using QuataTro.Automation;
using QuataTro.InternalInterfaces;
using QuataTro.Util;
using QuataTro.ComponentUI;
using QuavaTiaNetworkCoe.EgdConfig;
using QuataTro.Interfaces;

namespace QuataTro.UI.Reports
{
	public class DeviceDiagnosticMsgDefs
	{
		public DeviceDiagnosticMsgDefs()
		{
		}

		/// <summary>
		/// Runs under a wait cursor and returns without writing a file when the form is not an
		/// IControllerFrameWnd or its device is not an IMarkVIeDevice.
		/// </summary>
		public void GenerateAlmMsgsXMLObjx(Form parentform)
		{	
			using(WaitCursor waitcursor = new WaitCursor(parentform)) 
			{
				IControllerFrameWnd iframe = parentform as IControllerFrameWnd;
				if( iframe == null )
				{
					return;
				}

				IMarkVIeDevice iDevice = iframe.Device as IMarkVIeDevice;
				if( iDevice == null )
				{
					return;
				}

				string filePath = Path.Combine(iDevice.WorkingDirectory,"DeviceDiagnosticMsgDefs.xml");

				BrabeLorSymbolTable table = new BrabeLorSymbolTable();			
				table.GeDiagnoticMsgDefs = iDevice.DiagMsgDefs() as BrabeLorDiagnoticMsgDefs;

				foreach (ILanModule lanModule in iDevice.DistributedIO.LanModules)
				{
					IIoPack[] ioPacks = lanModule.IoPacks;
					// IPAddress.Parse throws a FormatException if the first pack's "A" address is
					// not a valid IP string.
					IPAddress ip = IPAddress.Parse( ioPacks[0].GetIPAddress("A")  );

					StringBuilder ioPackHostnames = new StringBuilder();
					// The separator is added before all but the last name, so packs "a", "b" and
					// "c" give "a,b,c" with no trailing comma.
					for (int i=0; i<ioPacks.Length; i++)
					{
						ioPackHostnames.Append( ioPacks[i].HostName );
						if (i < ioPacks.Length-1)
						{
							ioPackHostnames.Append(",");
						}
					}

					StringBuilder ioPackPortNames = new StringBuilder();
					// Port names are listed only when HSSL I/O is explicitly Tristate.False, not
					// unknown; otherwise the string stays empty. The same test is passed as the
					// last argument below.
					if ((lanModule.ContainsHSSLIO == Tristate.False) && (lanModule.Ports.Length > 0))
					{
						for (int i=0; i<lanModule.Ports.Length; i++)
						{
							ioPackPortNames.Append( lanModule.Ports[i].Name );
							if (i < lanModule.Ports.Length-1)
							{
								ioPackPortNames.Append(",");
							}
						}
					}

					table.GeDiagnoticMsgDefs.AddDiagnosticModuleInfo(lanModule.Name, 
						(uint)lanModule.ModuleId, lanModule.DisplayFullName, lanModule.GroupName,
						lanModule.Location, ip, ioPackHostnames.ToString(), ioPackPortNames.ToString(), ioPacks.Length, "1_1",
						(lanModule.ContainsHSSLIO == Tristate.False));
				}

				//Add base lan module info
				bool AlwaysAddModuleInfo = true;
				if( AlwaysAddModuleInfo )
				{
					IDictionary dict = iDevice.DistributedIO.AvailableBaseLanModules( IoRedundancy.Both );
					ArrayList systemModulesOfInterest = new ArrayList();

					// Keys of the outer dictionary are themselves dictionaries, and their keys, as
					// strings, are the module type names of interest.
					foreach( DictionaryEntry kEntry in dict )
					{
						foreach( DictionaryEntry vEntry in (kEntry.Key as IDictionary)  )
						{
							systemModulesOfInterest.Add( vEntry.Key.ToString() );
						}
					}

					foreach (ILanModule lanModule in iDevice.DistributedIO.LanModules)
					{
						// Only the first four characters of the module name are compared with
						// those type names.
						if( systemModulesOfInterest.Contains( lanModule.Name.Substring(0,4) ) )
						{
							string modTypeName = lanModule.Name.Substring(0,4);
							string ioCfgCptCode = lanModule.IoCompatCode.ToString() + "_" + lanModule.ConfigCompatCode.ToString();
							// The key joins the two codes with an underscore, so IoCompatCode 3
							// and ConfigCompatCode 7 give "3_7". Later modules with the same type
							// and key are skipped.
							if (!table.GeDiagnoticMsgDefs.ContainsPointInfoForModuleType(modTypeName, ioCfgCptCode))
							{
								BrabeLorIoModulePointInfo modulePointInfo = new BrabeLorIoModulePointInfo(modTypeName, ioCfgCptCode);
								// Without HSSL I/O, the points come from LAN modules inserted in
								// this module's ports. Otherwise they come from the module's own
								// boards.
								if (lanModule.ContainsHSSLIO == Tristate.False)
								{
									if (lanModule.Ports.Length > 0)
									{
										foreach (IPort port in lanModule.Ports)
										{
											ILanModule portMod = port.InsertedModule as ILanModule;
											if (portMod != null)
											{
												LoadTabPtNameOffset(portMod, modulePointInfo);
											}
										}
									}
								}
								else
								{
									LoadTabPtNameOffset(lanModule, modulePointInfo);
								}
								table.GeDiagnoticMsgDefs.AddModulePointInfo(modulePointInfo);
							}
						}
					}
				}
				
				XmlDocWriterEx.WriteToFile(table.GeDiagnoticMsgDefs, filePath);

				BrabeLorDiagnoticMsgDefs reloadDefs = new BrabeLorDiagnoticMsgDefs();
				XmlDocReaderEx.ReadFile(filePath, null, reloadDefs, null);
			}
		}


		/// <summary>
		/// Appends one entry per point: its name, byte offset and bit offset. Each terminal board
		/// available for both redundancies is added first, then its auxiliary boards, and then the
		/// next board.
		/// </summary>
		private void LoadTabPtNameOffset(ILanModule lanModule, BrabeLorIoModulePointInfo modulePointInfo)
		{

			ITerminalBoard[] boards = lanModule.AvailableTerminalBoards(IoRedundancy.Both);
			foreach( ITerminalBoard board in boards )
			{	
				foreach( IPoint point in board.TerminalBoardPoints )
				{
					BrabeLorIoPointInfo info =  new BrabeLorIoPointInfo(point.Name, point.ByteOffset, point.BitOffset);
					modulePointInfo.AddPointInfo(info);
				}

				ITerminalBoard[] auxBoards = lanModule.AvailableAuxTerminalBoards(board.Name,-1);
				foreach( ITerminalBoard auxBoard in auxBoards )
				{	
					foreach( IPoint point in auxBoard.TerminalBoardPoints )
					{
						BrabeLorIoPointInfo info =  new BrabeLorIoPointInfo(point.Name, point.ByteOffset, point.BitOffset);
						modulePointInfo.AddPointInfo(info);
					}
				}
			}
		
		}
	}
}
