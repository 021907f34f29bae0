/*
 * Builds and shows an HTML report of coding-practice findings for one controller device.
 * CreateReport shows a dialog to pick sections, loads the device's demand-loaded objects, and then
 * builds each chosen section in a fixed order into one flat ArrayList of StringCollection rows. In
 * each row the first element is a tag ("T", "CH", "H" or "D") and the rest are cell texts. While
 * the data rows are built, the static m_LocatorStrings map collects a location string for every
 * name that appears, and ShowReport hands it to the report window with the rows and the section
 * titles. All state is static and is reset at the start of each CreateReport call.
 */
using System;
using System.Windows.Forms;
using QuataTro.Automation;
using QuataTro.DocumentView;
using QuataTro.Util;
using QuataTro.Config;
using QuataTro.Config.IO;
using QuataTro.Config.Symbols;
using QuataTro.Config.Protocols.Egd;
using QuataTro.Config.Protocols.Modbus;
using System.Collections;
using System.Collections.Specialized;
namespace QuataTro.UI.Reports
{
	public class HTMLCodingPracticeReport
	{
		/// <summary>
		/// Picks the section that AddDataToTable fills; CreateReport passes UnusedIO when spares
		/// are to be shown and UnusedIOWithVarConnected otherwise.
		/// </summary>
		private enum CodingPracticeReportType 
		{
			UnwrittenVars,
			MultipleWrites,
			MultipleOutAssignedVar,
			UnusedIO,
			UnusedIOWithVarConnected
		}
		/// <summary>
		/// Maps each full name written into a cell to its Location text, or to
		/// "Variable_Not_Defined" when it has none; every add is guarded by ContainsKey, so the
		/// first entry for a name wins. StringDictionary stores keys in lower case, so names that
		/// differ only by case share one entry.
		/// </summary>
		private static StringDictionary m_LocatorStrings;
		/// <summary>
		/// Array copy of the chosen section titles, made after all sections are built and passed to
		/// the window as SelectedReports.
		/// </summary>
		private static string[] m_strArrReportTypes = null;
		/// <summary>
		/// Owner form passed to every report window; it must be set before CreateReport, or null is
		/// passed on.
		/// </summary>
		public static Form ControllerForm
		{
			get
			{
				return m_CntrlFrmWnd;
			}
			set
			{
				m_CntrlFrmWnd = value;
			}
		}
		/// <summary>
		/// Document given to each report window; like ControllerForm it is only read in ShowReport.
		/// </summary>
		public static IDocument Document
		{
			get
			{
				return m_Document;
			}
			set
			{
				m_Document = value;
			}
		}
		/// <summary>
		/// Titles of the sections added in the current run, in the order they were built.
		/// </summary>
		private static System.Collections.Specialized.StringCollection m_strCollReportTypes = new StringCollection();
		private static Form m_CntrlFrmWnd;
		private static IDocument m_Document;
		/// <summary>
		/// Only the static members are used, so no instance is created.
		/// </summary>
		private HTMLCodingPracticeReport()
		{
		}

		/// <summary>
		/// Runs one full report. Nothing is built unless the dialog returns OK. Any exception from
		/// building or showing the report is caught and shown in a message box rather than passed
		/// to the caller.
		/// </summary>
		public static void CreateReport(IDevice Device)
		{
			ArrayList arrLstTableRows = null;
			IDevice M6eDevice = null;
			bool bIsUnwrittenVarsSelected = false;
			bool bIsMultipleWritVarsSelected = false;
			bool bIsUnusedISelected = false;
			bool bIsShowSparesSelected = false;
			bool bIsMultiOutAssignedVarSelected = false;
			try
			{
				// Clears the static state of any earlier run so that locators and titles do not
				// carry over between reports.
				m_LocatorStrings = new StringDictionary();
				m_strArrReportTypes = null;
				m_strCollReportTypes.Clear();
				HTMLCodingPracticeDlg dlgCodingPracticeReport = new HTMLCodingPracticeDlg(Device.DeviceType.ToString().Trim());
				dlgCodingPracticeReport.ShowDialog();
				if(dlgCodingPracticeReport.DialogResult == DialogResult.OK)
				{
					bIsUnwrittenVarsSelected = dlgCodingPracticeReport.IsUnwrittenVarsSelected;
					bIsMultipleWritVarsSelected = dlgCodingPracticeReport.IsMultipleWritVarsSelected;
					bIsUnusedISelected = dlgCodingPracticeReport.ISUnusedIOSelected;
					bIsShowSparesSelected = dlgCodingPracticeReport.IsShowSparesSelected;
					bIsMultiOutAssignedVarSelected = dlgCodingPracticeReport.IsMultiOutAssignedVarSelected;
					arrLstTableRows = new ArrayList();
					M6eDevice = Device;
					// Runs before any section is built. The cast requires an IControllerDevice;
					// any other device throws here, and the catch below reports it.
					DemandLoadForCodingPracticeRpt((IControllerDevice)M6eDevice);
					// Add contents for "Unwritten Variables" Report
					if(bIsUnwrittenVarsSelected) 
					{
						m_strCollReportTypes.Add("Unwritten Variables");
						AddHeaderInfo(arrLstTableRows, "Unwritten Variables");
						AddColumnHeaders(arrLstTableRows, new string[]{"Variable", "Data Type", "Where Used", "Description"});
						AddDataToTable(M6eDevice, arrLstTableRows, CodingPracticeReportType.UnwrittenVars);
					}
					// Add contents for "Multiple Writes" Report
					if(bIsMultipleWritVarsSelected)
					{
						// A "T" row goes in front of a section only when an earlier section was
						// already added. For example, picking only Multiple Writes and Unused I/O
						// gives one separator, placed before Unused I/O.
						if(bIsUnwrittenVarsSelected)
							AddNewTable(arrLstTableRows);
						m_strCollReportTypes.Add("Multiple Writes");
						AddHeaderInfo(arrLstTableRows, "Multiple Writes");
						AddColumnHeaders(arrLstTableRows, new string[]{"Variable", "Data Type", "Where Written", "Networked Point", "IO Point", "Modbus", "Description"});
						AddDataToTable(M6eDevice, arrLstTableRows, CodingPracticeReportType.MultipleWrites);
					}					
					// Add contents for "Multiple Output Assigned Variables" Report
					if(bIsMultiOutAssignedVarSelected)
					{
						if(bIsUnwrittenVarsSelected || bIsMultipleWritVarsSelected)
							AddNewTable(arrLstTableRows);
						m_strCollReportTypes.Add("Multiple Output Assigned Variables");
						AddHeaderInfo(arrLstTableRows, "Multiple Output Assigned Variables");
						AddColumnHeaders(arrLstTableRows, new string[]{"Variable", "Data Type", "Module Output", "Description"});
						AddDataToTable(M6eDevice, arrLstTableRows, CodingPracticeReportType.MultipleOutAssignedVar);
					}					
					// Add contents for "Unused I/O" Report
					if(bIsUnusedISelected)
					{
						if(bIsMultipleWritVarsSelected || bIsUnwrittenVarsSelected || bIsMultiOutAssignedVarSelected)
							AddNewTable(arrLstTableRows);
						m_strCollReportTypes.Add("Unused I/O");
						AddHeaderInfo(arrLstTableRows, "Unused I/O");
						AddColumnHeaders(arrLstTableRows, new string[]{"IO Point ", "Module Name", "Module Location", "TB Name", "Hardware Form", "Connected Variable", "Description"});
						// With spares shown, points with no variable are listed along with points
						// whose variable has one child connection; without spares, only the latter
						// are listed.
						if(bIsShowSparesSelected)
							AddDataToTable(M6eDevice, arrLstTableRows, CodingPracticeReportType.UnusedIO);
						else
							AddDataToTable(M6eDevice, arrLstTableRows, CodingPracticeReportType.UnusedIOWithVarConnected);
						
					}					
					// Snapshot of the titles taken after every section is added, so the array
					// matches the sections in the rows.
					m_strArrReportTypes = new string[m_strCollReportTypes.Count];
					m_strCollReportTypes.CopyTo(m_strArrReportTypes,0);
					ShowReport(M6eDevice,arrLstTableRows);
					M6eDevice = null;
				}
				dlgCodingPracticeReport.Dispose();
			}
			catch(Exception e)
			{
				ExceptionMessageBox.Show(e,Application.ProductName);
			}
			finally
			{
				arrLstTableRows = null;
				M6eDevice = null;
			}
		}
		
		/// <summary>
		/// shows the report
		/// </summary>
		private static void ShowReport(IDevice M6eDevice, ArrayList arrLstTableRows)
		{
			HTMLReportWindow htmlWindow;
			// The window title combines the device name and its system name. The locator map and
			// titles are the static values filled by the current run.
			htmlWindow = new HTMLReportWindow("Coding Practice Reports for "+M6eDevice.Name+" ("+M6eDevice.TheSystem.Name+")",M6eDevice,m_CntrlFrmWnd);
			htmlWindow.Document = m_Document;
			htmlWindow.LocatorStrings = m_LocatorStrings;
			htmlWindow.SelectedReports = m_strArrReportTypes;
			htmlWindow.ReportHeader = "Coding Practice Report(s)";
			htmlWindow.PopulateHtmlReport(arrLstTableRows);
			htmlWindow.Show();
		}
		
		/// <summary>
		/// adds data to table
		/// </summary>
		private static void AddDataToTable(IDevice device,ArrayList arrLstTableRows,CodingPracticeReportType ReportType)
		{
			// A null device adds no rows, so the section keeps only its title and header rows.
			if(device == null)
				return;
			StringCollection strResultsCol = null;
			IControllerDevice oCntrlDevice = device as IControllerDevice;
			SymbolListFlattener ControllerVarsList = null;
			StringCollection strConnectedVarColl = null;
			IDistributedIO oDtrIO = null;
			IList colIoModule = null;
			string sTBName = null, sDefaultPointName = null;
			ArrayList arrTBNlist = null;
			ILocatable oLocatable = null;
			switch(ReportType)
			{
				case CodingPracticeReportType.UnwrittenVars :				
					// Each section gets its own list of already-reported connection names, so a
					// name recorded in one section does not hide rows in another.
					strConnectedVarColl = new StringCollection();
					// Walks every IControllerVariable in the device's symbols as one flat
					// sequence.
					ControllerVarsList = new SymbolListFlattener(oCntrlDevice.Symbols,typeof(IControllerVariable));
					foreach(IControllerVariable CntrlrVar in ControllerVarsList)
					{
						if(CntrlrVar is IProgramVariable)
						{
							// Skips variables already named as a connection in an earlier row, so
							// each connected group is listed once.
							if(!strConnectedVarColl.Contains(CntrlrVar.FullName))
							{
								// Requires at least two connections: a Length of 1 fails the != 1
								// test and a Length of 0 fails the > 0 test, while a Length of 3
								// passes. Constants and variables that are written anywhere are
								// excluded.
								if(!CntrlrVar.IsWritten && CntrlrVar.ControlConstant != ControlConstant.Constant && CntrlrVar.AllConnections.Length > 0 && CntrlrVar.AllConnections.Length != 1)
								{
									IVariable[] arrVar = CntrlrVar.AllConnections;
									foreach(IVariable Var in arrVar)	
									{
										AddDataForUnwrittenVars(CntrlrVar,Var,strResultsCol,arrLstTableRows,strConnectedVarColl);
									}
								}
							}
						}
						else if(CntrlrVar is IPinVariable)
						{
							IPinVariable pinVar = (IPinVariable)CntrlrVar;
							// Pin variables count only when their block is an ITopUserBlock; pins
							// of other blocks are ignored.
							if(pinVar.Block is ITopUserBlock)
							{
								if(!strConnectedVarColl.Contains(CntrlrVar.FullName))
								{
									if(!CntrlrVar.IsWritten && CntrlrVar.ControlConstant != ControlConstant.Constant && CntrlrVar.AllConnections.Length > 0 && CntrlrVar.AllConnections.Length != 1)
									{
										IVariable[] arrVar = CntrlrVar.AllConnections;
										foreach(IVariable Var in arrVar)	
										{
											AddDataForUnwrittenVars(CntrlrVar,Var,strResultsCol,arrLstTableRows,strConnectedVarColl);
										}
									}
								}
							}
						}
					}
					break;

				case CodingPracticeReportType.MultipleWrites :				
					strConnectedVarColl = new StringCollection();
					ControllerVarsList = new SymbolListFlattener(oCntrlDevice.Symbols,typeof(IControllerVariable));
					foreach(IControllerVariable CntrlrVar in ControllerVarsList)
					{
						if(CntrlrVar is IProgramVariable)
						{
							if(!strConnectedVarColl.Contains(CntrlrVar.FullName))
							{
								// The helper checks for multiple writers itself and records every
								// writer name to suppress later duplicates.
								AddDataForMultipleWrites(CntrlrVar,strResultsCol,arrLstTableRows,strConnectedVarColl);
							}
						}
						else if(CntrlrVar is IPinVariable)
						{
							IPinVariable pinVar = (IPinVariable)CntrlrVar;
							if(pinVar.Block is ITopUserBlock)
							{
								if(!strConnectedVarColl.Contains(CntrlrVar.FullName))
								{
									AddDataForMultipleWrites(CntrlrVar,strResultsCol,arrLstTableRows,strConnectedVarColl);
								}
							}
						}
					}
					break;

				case CodingPracticeReportType.MultipleOutAssignedVar :				
					strConnectedVarColl = new StringCollection();
					ControllerVarsList = new SymbolListFlattener(oCntrlDevice.Symbols,typeof(IControllerVariable));
					foreach(IControllerVariable CntrlrVar in ControllerVarsList)
					{
						if(CntrlrVar is IProgramVariable)
						{
							if(!strConnectedVarColl.Contains(CntrlrVar.FullName))
							{
								AddDataForMultiOutAssignedVars(CntrlrVar,strResultsCol,arrLstTableRows,strConnectedVarColl);
							}
						}
						else if(CntrlrVar is IPinVariable)
						{
							IPinVariable pinVar = (IPinVariable)CntrlrVar;
							if(pinVar.Block is ITopUserBlock)
							{
								if(!strConnectedVarColl.Contains(CntrlrVar.FullName))
								{
									AddDataForMultiOutAssignedVars(CntrlrVar,strResultsCol,arrLstTableRows,strConnectedVarColl);
								}
							}
						}
					}
					break;

				// Each LAN module contributes its selected terminal board plus any auxiliary
				// boards, and every point on those boards is tested.
				case CodingPracticeReportType.UnusedIO :
					oDtrIO = oCntrlDevice.DistributedIO;
					colIoModule = oDtrIO.LanModules;
					arrTBNlist = new ArrayList();
					foreach(ILanModule oIOModule in colIoModule)
					{
						// The board list is reused for each module, so it is cleared first to
						// avoid rescanning the boards of the previous module.
						arrTBNlist.Clear();
						if(oIOModule.SelectedTerminalBoard != null)
							arrTBNlist.Add(oIOModule.SelectedTerminalBoard);
						if(oIOModule.SelectedAuxTerminalBoards != null)
							arrTBNlist.AddRange(oIOModule.SelectedAuxTerminalBoards);
						foreach(ITerminalBoard oTB in arrTBNlist)
						{
							// An auxiliary board (AuxPosition above 0) is scanned only when
							// Connected is true; the main board has AuxPosition at or below 0 and
							// is always scanned.
							if(oTB.AuxPosition <= 0 || oTB.Connected == true)
							{
								if(oTB.TerminalBoardPoints != null)
								{
									foreach(IPoint oPoint in oTB.TerminalBoardPoints)
									{
										// A point with no variable, or whose variable has no
										// child-connection array, is a spare; its row leaves the
										// Connected Variable cell empty.
										if(oPoint.ConnectedVariable == null || oPoint.ConnectedVariable.ChildConnections == null)
										{
											strResultsCol = new StringCollection();
											strResultsCol.Add("D");
											oLocatable = oPoint;
											sDefaultPointName = ((ISymbol)oPoint).FullName;
											// Every "DistributedIO." occurrence is removed, so the
											// cell text and the locator key use the shortened
											// name.
											sDefaultPointName = sDefaultPointName.Replace("DistributedIO.","");
											if(!m_LocatorStrings.ContainsKey(sDefaultPointName))
											{
												if(oLocatable != null && oLocatable.Location != null)
													m_LocatorStrings.Add(sDefaultPointName,oLocatable.Location.ToString());
												else
													m_LocatorStrings.Add(sDefaultPointName,"Variable_Not_Defined");
											}
											strResultsCol.Add(sDefaultPointName);
											// Cells follow the seven column headers: point, module
											// name, module location, board name, hardware form,
											// connected variable, description.
											strResultsCol.Add(oIOModule.DisplayFullName);
											strResultsCol.Add(oIOModule.Location);
											strResultsCol.Add(oTB.Name);
											strResultsCol.Add(oTB.HardwareForm);
											strResultsCol.Add("");
											strResultsCol.Add(oPoint.Description);
											arrLstTableRows.Add(strResultsCol);
										}
										else if(oPoint.ConnectedVariable.ChildConnections.Length == 1)
										{
											strResultsCol = new StringCollection();
											strResultsCol.Add("D");
											oLocatable = oPoint;
											sDefaultPointName = ((ISymbol)oPoint).FullName;
											sDefaultPointName = sDefaultPointName.Replace("DistributedIO.","");
											if(!m_LocatorStrings.ContainsKey(sDefaultPointName))
											{
												if(oLocatable != null && oLocatable.Location != null)
													m_LocatorStrings.Add(sDefaultPointName,oLocatable.Location.ToString());
												else
													m_LocatorStrings.Add(sDefaultPointName,"Variable_Not_Defined");
											}
											strResultsCol.Add(sDefaultPointName);
											strResultsCol.Add(oIOModule.DisplayFullName);
											strResultsCol.Add(oIOModule.Location);
											strResultsCol.Add(oTB.Name);
											strResultsCol.Add(oTB.HardwareForm);
											// The connected variable is cast to ILocatable
											// directly, so its own location is stored under its
											// full name.
											oLocatable = (ILocatable)oPoint.ConnectedVariable;
											if(!m_LocatorStrings.ContainsKey(((ISymbol)oPoint.ConnectedVariable).FullName))
											{
												if(oLocatable != null && oLocatable.Location != null)
													m_LocatorStrings.Add(((ISymbol)oPoint.ConnectedVariable).FullName,oLocatable.Location.ToString());
												else
													m_LocatorStrings.Add(((ISymbol)oPoint.ConnectedVariable).FullName,"Variable_Not_Defined");
											}
											strResultsCol.Add(((ISymbol)oPoint.ConnectedVariable).FullName);
											strResultsCol.Add(oPoint.Description);
											arrLstTableRows.Add(strResultsCol);
										}
									}
								}
							}
						}
					}
				break;
				case CodingPracticeReportType.UnusedIOWithVarConnected :
					oDtrIO = oCntrlDevice.DistributedIO;
					colIoModule = oDtrIO.LanModules;
					arrTBNlist = new ArrayList();
					foreach(ILanModule oIOModule in colIoModule)
					{
						arrTBNlist.Clear();
						if(oIOModule.SelectedTerminalBoard != null)
							arrTBNlist.Add(oIOModule.SelectedTerminalBoard);
						if(oIOModule.SelectedAuxTerminalBoards != null)
							arrTBNlist.AddRange(oIOModule.SelectedAuxTerminalBoards);
						foreach(ITerminalBoard oTB in arrTBNlist)
						{
							if(oTB.AuxPosition <= 0 || oTB.Connected == true)
							{
								if(oTB.TerminalBoardPoints != null)
								{
									foreach(IPoint oPoint in oTB.TerminalBoardPoints)
									{
										// Same row layout as the second case above, but spares are
										// not listed.
										if(oPoint.ConnectedVariable != null && oPoint.ConnectedVariable.ChildConnections != null && oPoint.ConnectedVariable.ChildConnections.Length == 1)
										{
											strResultsCol = new StringCollection();
											strResultsCol.Add("D");
											oLocatable = oPoint;
											sDefaultPointName = ((ISymbol)oPoint).FullName;
											sDefaultPointName = sDefaultPointName.Replace("DistributedIO.","");
											if(!m_LocatorStrings.ContainsKey(sDefaultPointName))
											{
												if(oLocatable != null && oLocatable.Location != null)
													m_LocatorStrings.Add(sDefaultPointName,oLocatable.Location.ToString());
												else
													m_LocatorStrings.Add(sDefaultPointName,"Variable_Not_Defined");
											}
											strResultsCol.Add(sDefaultPointName);
											strResultsCol.Add(oIOModule.DisplayFullName);
											strResultsCol.Add(oIOModule.Location);
											strResultsCol.Add(oTB.Name);
											strResultsCol.Add(oTB.HardwareForm);
											oLocatable = (ILocatable)oPoint.ConnectedVariable;
											if(!m_LocatorStrings.ContainsKey(((ISymbol)oPoint.ConnectedVariable).FullName))
											{
												if(oLocatable != null && oLocatable.Location != null)
													m_LocatorStrings.Add(((ISymbol)oPoint.ConnectedVariable).FullName,oLocatable.Location.ToString());
												else
													m_LocatorStrings.Add(((ISymbol)oPoint.ConnectedVariable).FullName,"Variable_Not_Defined");
											}
											strResultsCol.Add(((ISymbol)oPoint.ConnectedVariable).FullName);
											strResultsCol.Add(oPoint.Description);
											arrLstTableRows.Add(strResultsCol);
										}
									}
								}
							}
						}
					}
				break;
			}
		}
		
		/// <summary>
		/// functions to add data to the report tables
		/// </summary>
		private static void AddDataForUnwrittenVars(IControllerVariable currVar,IVariable Var,StringCollection strCollCell,ArrayList arrLstTableRows,StringCollection strConnectedVarColl)
		{
			ILocatable oLocatable = null;
			// Skips any connection whose Name contains the variable's own Name, such as the
			// variable itself. Other connections each add one row.
			if(Var.Name.IndexOf(currVar.Name) == -1)
			{
				// The incoming strCollCell argument is ignored; each row gets a new collection.
				strCollCell = new StringCollection();
				strCollCell.Add("D");
				oLocatable = (ILocatable)currVar; 
				if(!m_LocatorStrings.ContainsKey(currVar.FullName))
				{
					if(oLocatable != null && oLocatable.Location != null)
						m_LocatorStrings.Add(currVar.FullName,oLocatable.Location.ToString());
					else
						m_LocatorStrings.Add(currVar.FullName,"Variable_Not_Defined");
				}
				strCollCell.Add(currVar.FullName);
				strCollCell.Add(currVar.DataType.ToString());
				// EGD connections are listed but not added to strConnectedVarColl, so they can
				// still be reached later in the walk.
				if(Var is IEgdVariable)
				{
					IEgdVariable oEgdvar = Var as IEgdVariable;
					if(oEgdvar != null)
					{
						oLocatable = oEgdvar;
						if(!m_LocatorStrings.ContainsKey(oEgdvar.FullName))
						{
							if(oLocatable != null && oLocatable.Location != null)
								m_LocatorStrings.Add(oEgdvar.FullName,oLocatable.Location.ToString());
							else
								m_LocatorStrings.Add(oEgdvar.FullName,"Variable_Not_Defined");
						}
						strCollCell.Add(oEgdvar.FullName);
					}
				}
				else
				{
					oLocatable = (ILocatable)Var;
					if(!m_LocatorStrings.ContainsKey(Var.FullName))
					{
						if(oLocatable != null && oLocatable.Location != null)
							m_LocatorStrings.Add(Var.FullName,oLocatable.Location.ToString());
						else
							m_LocatorStrings.Add(Var.FullName,"Variable_Not_Defined");
					}
					strCollCell.Add(Var.FullName);
					// Recording the name makes AddDataToTable skip this connection when the
					// flattener reaches it later.
					strConnectedVarColl.Add(Var.FullName);
				}
				strCollCell.Add(currVar.Description);
				arrLstTableRows.Add(strCollCell);
			}
		}

		private static void AddDataForMultiOutAssignedVars(IControllerVariable CntrlrVar,StringCollection strCollCell,ArrayList arrLstTableRows,StringCollection strConnectedVarColl)
		{
			ILocatable oLocatable = null;
			// Collects those connections that are IPoint and whose IOTypeDir text contains
			// "output" in any case; inputs and non-point connections are dropped.
			IVariable[] arrVar = CntrlrVar.AllConnections;
			ArrayList arrConnecDestVarList = new ArrayList();
			foreach(IVariable Var in arrVar)
			{
				IPoint oPoint = Var as IPoint;
				string sDirection = null;
				if(oPoint != null)
				{
					sDirection = oPoint.IOTypeDir.ToString();
					if(sDirection != null && sDirection.ToLower().IndexOf("output") >= 0)
						arrConnecDestVarList.Add(Var);
				}
			}
			// A variable driving one output gets no rows. One driving three outputs gets three
			// rows, one for each module output.
			if(arrConnecDestVarList.Count >= 2)
			{
				foreach(IControllerVariable Var in arrConnecDestVarList)
				{
					strCollCell = new StringCollection();
					strCollCell.Add("D");
					oLocatable = (ILocatable)CntrlrVar; 
					if(!m_LocatorStrings.ContainsKey(CntrlrVar.FullName))
					{
						if(oLocatable != null && oLocatable.Location != null)
							m_LocatorStrings.Add(CntrlrVar.FullName,oLocatable.Location.ToString());
						else
							m_LocatorStrings.Add(CntrlrVar.FullName,"Variable_Not_Defined");
					}
					strCollCell.Add(CntrlrVar.FullName);
					strCollCell.Add(CntrlrVar.DataType.ToString());
					oLocatable = (ILocatable)Var;
					if(!m_LocatorStrings.ContainsKey(Var.FullName))
					{
						if(oLocatable != null && oLocatable.Location != null)
							m_LocatorStrings.Add(Var.FullName,oLocatable.Location.ToString());
						else
							m_LocatorStrings.Add(Var.FullName,"Variable_Not_Defined");
					}
					strCollCell.Add(Var.FullName);
					// A null or whitespace-only description becomes an empty cell, so every row
					// keeps four cells after the tag.
					if(CntrlrVar.Description != null && CntrlrVar.Description.Trim().Length > 0)
						strCollCell.Add(CntrlrVar.Description);
					else
						strCollCell.Add("");
					arrLstTableRows.Add(strCollCell);
					// Output point names are recorded so they are skipped if later met as
					// variables.
					strConnectedVarColl.Add(Var.FullName);
				}
			}
		}
		
		private static void AddDataForMultipleWrites(IControllerVariable CntrlrVar,StringCollection strCollCell,ArrayList arrLstTableRows,StringCollection strConnectedVarColl)
		{
			ILocatable oLocatable = null;
			// Only variables flagged as written more than once are listed, with one row for each
			// entry in WhereWritten.
			if(CntrlrVar.IsWrittenMultiple)
			{
				IControllerVariable[] arrContVar = CntrlrVar.WhereWritten;
				foreach(IControllerVariable Var in arrContVar)
				{
					strCollCell = new StringCollection();
					strCollCell.Add("D");
					oLocatable = (ILocatable)CntrlrVar; 
					if(!m_LocatorStrings.ContainsKey(CntrlrVar.FullName))
					{
						if(oLocatable != null && oLocatable.Location != null)
							m_LocatorStrings.Add(CntrlrVar.FullName,oLocatable.Location.ToString());
						else
							m_LocatorStrings.Add(CntrlrVar.FullName,"Variable_Not_Defined");
					}
					strCollCell.Add(CntrlrVar.FullName);
					strCollCell.Add(CntrlrVar.DataType.ToString());
					oLocatable = (ILocatable)Var;
					if(!m_LocatorStrings.ContainsKey(Var.FullName))
					{
						if(oLocatable != null && oLocatable.Location != null)
							m_LocatorStrings.Add(Var.FullName,oLocatable.Location.ToString());
						else
							m_LocatorStrings.Add(Var.FullName,"Variable_Not_Defined");
					}
					strCollCell.Add(Var.FullName);
					// The three following cells are filled by matching the writer's runtime type
					// name. Each cell holds the writer's full name only when its substring
					// matches, and is otherwise empty, so every row has seven cells after the tag.
					if(Var.GetType().ToString().IndexOf("QuataTro.Config.Protocols.Egd.EgdVariable") != -1)
						strCollCell.Add(Var.FullName);
					else
						strCollCell.Add("");
					if(Var.GetType().ToString().IndexOf("QuataTro.Config.IO.Distributed") != -1)
						strCollCell.Add(Var.FullName);
					else
						strCollCell.Add("");
					if(Var.GetType().ToString().IndexOf("QuataTro.Config.Protocols.Modbus.ModbusSlavePoint") != -1)
						strCollCell.Add(Var.FullName);
					else
						strCollCell.Add("");
					// An empty or whitespace-only description becomes an empty string so the
					// Description column is always present.
					if(CntrlrVar.Description != null && CntrlrVar.Description.Trim().Length > 0)
						strCollCell.Add(CntrlrVar.Description);
					else
						strCollCell.Add("");
					arrLstTableRows.Add(strCollCell);
					strConnectedVarColl.Add(Var.FullName);
				}
			}
		}
		
		/// <summary>
		/// DemandLoad all the system components/Objects
		/// </summary>
		private static void DemandLoadForCodingPracticeRpt(IControllerDevice ContDevice)
		{
			bool bIsLoaded = false;
			// Loads every demand-loaded object of the controller; the flag returned by reference
			// is not read afterwards.
			ContDevice.LoadAllDemandLoadObjects(ref bIsLoaded);
		}
		
		/// <summary>
		/// adds new table in the report
		/// </summary>
		private static void AddNewTable(ArrayList arrLstTableRows)
		{
			StringCollection strNewTableColl = new StringCollection();
			// A row holding only the "T" tag, added between sections.
			strNewTableColl.Add("T");
			arrLstTableRows.Add(strNewTableColl);
		}
		
		/// <summary>
		/// adds header info i.e Title.
		/// </summary>
		private static void AddHeaderInfo(ArrayList arrLstTableRows,string strHeader)
		{
			StringCollection strHeaderRowColl = new StringCollection();
			// Title row: the "CH" tag followed by the section name.
			strHeaderRowColl.Add("CH");
			strHeaderRowColl.Add(strHeader);
			arrLstTableRows.Add(strHeaderRowColl);
		}
		
		/// <summary>
		/// adds the table column headers.
		/// </summary>
		private static void AddColumnHeaders(ArrayList arrLstTableRows,string[] arrStrColumnHeaders)
		{
			 StringCollection strHeaderRowColl = new StringCollection();
			// Column header row: the "H" tag followed by one cell per header, in the given order;
			// data rows of the section use the same cell order.
			strHeaderRowColl.Add("H");
			foreach(string colHeader in arrStrColumnHeaders)
			{
				strHeaderRowColl.Add(colHeader);
			}
			arrLstTableRows.Add(strHeaderRowColl);
		}
	}
}
