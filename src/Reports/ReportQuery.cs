/*
 * Builds the rows of a tabular report from the configuration held by a controller device.
 * ImportXml reads a query definition and registers each column on the associated Report, giving it
 * a property path, object type names, a tag and flags. The query also supplies a source name and
 * an optional filter. GenerateSource walks the device for that source name and returns an
 * ArrayList of ObjectGroup rows. PopulateReport turns each group into one string per column,
 * taking the column's object out of the group and reading its value by reflection
 * (ReflectPropertyString) or by a tag switch (PseudoReflectPropertyString). GenerateReport runs
 * these steps in order: escape the filter, import, column selection, source generation,
 * population; RefreshReportData repeats only the last two, so columns from the first import are
 * reused and per-column state such as SkipObjectType carries across rows and runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuataTro.DocumentView;
using QuataTro.Automation;
using System.Web;
using QuataTro.Config.Parameters;
using QuataTro.Config.Symbols;
using QuataTro.Util;
using QuataTro.Config.IO;
using QuataTro.InternalInterfaces;
using QuataTro.UI.Sys;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// Report query that is filled from XML through ImportXml and then drives generation of its
	/// Report; ExportXml writes nothing, so the query is only ever read, not saved, by this class.
	/// </summary>
	[XmlFileAble()]
	public class ReportQuery : IXmlAble, IXmlSerializable
	{
		/// <summary>
		/// Source name as stored by ImportXml, trimmed and upper-cased there; GenerateSource and
		/// PopulateReport compare it with upper-case literals and with the IOLIST, IOCHECKOUTLIST
		/// and PARAMETERLIST constants.
		/// </summary>
		private string m_sSource = "";
		private string m_sName = "";
		private string m_sDescription = "";
		/// <summary>
		/// Filter query text, or null when the XML has no Filter element or it has no Query
		/// attribute; PopulateReport applies it only when it is neither null nor empty, and
		/// GenerateReport checks the row count only when it is null.
		/// </summary>
		private string m_sFilter;
		/// <summary>
		/// Frame window used for UpdateScreen calls, wait cursors and error message owners during
		/// generation.
		/// </summary>
		private ReportFrameWnd m_ReportFrameWnd;
		/// <summary>
		/// Report that receives the columns, the rows and the filter; most methods reach it through
		/// XReport and none of them check it for null.
		/// </summary>
		private Report m_Report;
		private string m_EntryColumnName = ReportComponentUIResources.EntryHeaderName;
		/// <summary>
		/// Boxed integers read back by IncludedColumnNumber, which unboxes them with a cast to int.
		/// </summary>
		private ArrayList m_iIncludedColNums = new ArrayList();
		/// <summary>
		/// Object type names appended by GenerateSource for the chosen source; AddRange is called
		/// on every run and the list is not cleared here, so refreshing a report appends the same
		/// names again.
		/// </summary>
		private StringCollection m_ObjectType = new StringCollection();
		/// <summary>
		/// Used both as a Source value and as the source key passed to ObjectGroup.GetObjectIndex
		/// when a barcode cell looks up its terminal board.
		/// </summary>
		private const string IOLIST = "IOLIST";
		private const string IOCHECKOUTLIST = "IOCHECKOUTLIST";
		private const string PARAMETERLIST = "PARAMETERLIST";
		private const bool INCLUDE_INTERNAL_VARIABLES_IN_PARAM_LIST = true; 
		/// <summary>
		/// Element name under which a query is stored in report XML.
		/// </summary>
		public const string XmlElementName = "ReportQuery";
		/// <summary>
		/// Stores the frame and report without checks; a null report makes almost every later call
		/// fail, since XReport is dereferenced throughout.
		/// </summary>
		public ReportQuery(ReportFrameWnd ReportFrameWnd, Report report)
		{
			m_ReportFrameWnd = ReportFrameWnd;
			m_Report = report;
		}

		/// <summary>
		/// Set by ImportXml from the Filter element's Query attribute after SpecialCharactersCheck
		/// has escaped angle brackets in it; passed to XReport.FilterTable once all rows have been
		/// added.
		/// </summary>
		public string Filter
		{
			get
			{
				return m_sFilter;
			}
			set
			{
				m_sFilter = value;
			}
		}

		/// <summary>
		/// Setting this directly bypasses the upper-casing done by ImportXml, and the non-MARKVI
		/// branch of GenerateSource compares it case-sensitively.
		/// </summary>
		public string Source
		{
			get
			{
				return m_sSource;
			}
			set
			{
				m_sSource = value;
			}
		}
		public string Name
		{
			get
			{
				return m_sName;
			}
			set
			{
				m_sName = value;
			}
		}
		public string Description
		{
			get
			{
				return m_sDescription;
			}
			set
			{
				m_sDescription = value;
			}
		}
		/// <summary>
		/// List that GenerateSource fills with the object type names of the current source; the
		/// setter replaces the list instance.
		/// </summary>
		public StringCollection ObjectType
		{
			get
			{
				return m_ObjectType;
			}
			set
			{
				m_ObjectType = value;
			}
		}
		/// <summary>
		/// Also used as the owner for wait cursors and the ApplicationException message box in
		/// GenerateSource.
		/// </summary>
		public ReportFrameWnd Frame
		{
			get
			{
				return m_ReportFrameWnd;
			}
			set
			{
				m_ReportFrameWnd = value;
			}
		}
		/// <summary>
		/// Read-only access to the report given to the constructor; RefreshReportData reads the
		/// same field directly.
		/// </summary>
		public Report XReport
		{
			get
			{
				return m_Report;
			}
		}

		/// <summary>
		/// Resolves a column's Property attribute of the form Interface.Property into a
		/// PropertyInfo. The interface name picks one of three assembly-qualified type names, and
		/// the property is looked up as a public instance property ignoring case. Example:
		/// "IVariable.Units" resolves to type QuataTro.Automation.IVariable in CommonInterfaces and
		/// its Units property. Null comes back for a null value, for "ENTRY", for text with no dot,
		/// for a type that cannot be loaded, and for a property that does not exist.
		/// </summary>
		private PropertyInfo GetReflectData(string sProp)
		{
			// "ENTRY" is the row-number column that ImportXml registers separately, so it gets no
			// reflected property.
			if (sProp == null || sProp.Trim().ToUpper()== "ENTRY")
				return null;

			Type ClassType = null;
			PropertyInfo retRefectData = null;

			StringCollection splitClassProp = new StringCollection();
			// The split stops at the first dot: "A.B.C" becomes "A" and "B.C", and GetProperty
			// then finds no property named "B.C", giving null.
			splitClassProp.AddRange(sProp.Split(new char[] { '.' }, 2));
			
			if (splitClassProp.Count == 2)
			{
				// These four interface names load from CommonInterfaces, IReportExtraFields from
				// InternalInterfaces, and any other name from AutomationInterfaces.
				if (splitClassProp[0] == "ISymbol" || splitClassProp[0] == "IVariable" || splitClassProp[0] == "IConfigurableSymbol" || splitClassProp[0] == "ILocatable")
				{
					// Passing false makes Type.GetType return null instead of throwing when the
					// type cannot be found, so an unknown interface name yields a column with no
					// property.
					ClassType = Type.GetType(string.Format("QuataTro.Automation.{0},CommonInterfaces", splitClassProp[0]),false);
				}
				else if (splitClassProp[0].Trim().Equals("IReportExtraFields"))
				{
					ClassType = Type.GetType(string.Format("QuataTro.InternalInterfaces.{0},InternalInterfaces", splitClassProp[0]),false);
				}
				else
				{
					ClassType = Type.GetType(string.Format("QuataTro.Automation.{0},AutomationInterfaces", splitClassProp[0]),false);
				}

				if (ClassType != null)
				{
					// IgnoreCase lets "IVariable.units" match Units; a property that does not
					// exist gives null.
					retRefectData = ClassType.GetProperty(splitClassProp[1], BindingFlags.Public 
						| BindingFlags.Instance | BindingFlags.IgnoreReturn | BindingFlags.IgnoreCase);
				}
			}
			return retRefectData;
		}

		/// <summary>
		/// Returns the first comma-separated field of an ObjectType attribute, which selects the
		/// extraction rule in GetFieldObject and the index in ObjectGroup.GetObjectIndex. Example:
		/// "PARAMETER,GAIN" gives "PARAMETER", and a value without commas is returned whole; null
		/// or empty input gives an empty string.
		/// </summary>
		private string GetObjTypName(string sObjType)
		{
			if (sObjType == "" || sObjType == null)
			{
				return string.Empty;
			}
            // Split on a non-empty string yields at least one element, so the first field is what
            // is returned here.
            string[] ObjTypeComponents = sObjType.Split(new char[] { ',' });
			if (ObjTypeComponents.Length >= 1)
			{
				return ObjTypeComponents[0];
			}
			else
			{
				MessageBox.Show("Not the correct report XML configuration format for ObjectType:{0}", sObjType);
				return string.Empty;
			}
		}

		// The first argument specifies a particular object instance 
		// in the Object Type hierarchy (e.g. a particular terminal point.  
		// If no additional arguments are specified, the first object in the hierarchy 
		// that adheres to the object type will be used. 
		private string GetObjTypArg1(string sObjType)
		{
			if (sObjType == "" || sObjType == null)
			{
				return string.Empty;
			}
            // Example: "MARKVI_SW_CONFIG_IO_CHECK_OUT,INPUTTYPE" gives "INPUTTYPE"; a value with
            // only a name shows a message box on every call and returns an empty string.
            string[] ObjTypeComponents = sObjType.Split(new char[] { ',' });
			if (ObjTypeComponents.Length >= 2)
			{
				return ObjTypeComponents[1];
			}
			else
			{
				MessageBox.Show(string.Format("Not the correct report XML configuration format for ObjectType:{0}", sObjType));
				return string.Empty;
			}
		}

		// The second argument specifies a specific instance of property attributes
		// connected to the sParentObj (e.g. a particular parameter attribute of the terminal point.
		private string GetObjTypArg2(string sObjType)
		{
			if (sObjType == "" || sObjType == null)
			{
				return string.Empty;
			}
            // Example: "A,B,C" gives "C"; fewer than three fields shows a message box on every
            // call and returns an empty string.
            string[] ObjTypeComponents = sObjType.Split(new char[] { ',' });
			if (ObjTypeComponents.Length >= 3)
			{
				return ObjTypeComponents[2];
			}
			else
			{
				MessageBox.Show(string.Format("Not the correct report XML configuration format for ObjectType:{0}", sObjType));
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns the field that comes ArgNum positions after the type name, counting from 1 and
		/// without any message box. Example: for "PARAMETER,GAIN,OFFSET", ArgNum 1 gives "GAIN", 2
		/// gives "OFFSET" and 3 gives an empty string; ArgNum below 1 also gives an empty string.
		/// </summary>
		private string GetObjTypArg(string sObjType, int ArgNum)
		{
			if (sObjType == "" || sObjType == null || ArgNum < 1)
			{
				return string.Empty;
			}
            string[] ObjTypeComponents = sObjType.Split(new char[] { ',' });
			// Field ArgNum sits at array index ArgNum because index 0 holds the type name, so the
			// array needs ArgNum + 1 elements.
			if (ObjTypeComponents.Length >= ArgNum +1)
			{
				return ObjTypeComponents[ArgNum];
			}
			else
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Counts the fields after the type name: "PARAMETER,GAIN,OFFSET" gives 2 and "PARAMETER"
		/// gives 0, as do null and empty input. The PARAMETER case of GetFieldObject uses this as
		/// the upper bound of its loop over GetObjTypArg.
		/// </summary>
		private int GetObjTypNumOfArg(string sObjType)
		{
			if (sObjType == "" || sObjType == null)
			{
				return 0;
			}
			string[] ObjTypeComponents = sObjType.Split(new char[] { ',' });
			if (ObjTypeComponents.Length > 1)
			{
				return ObjTypeComponents.Length - 1;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Uses the column's primary ObjectType and ObjectTypeIndex.
		/// </summary>
		private object GetFieldObject(object srcObj, int nColIndex)
		{
			return GetFieldObject(srcObj, nColIndex, false);
		}

		/// <summary>
		/// Picks the object a column reads from out of one row group. bAlternate selects
		/// AltObjectType and AltObjectTypeIndex instead of the primary pair; both pairs were set by
		/// ImportXml, with -1 as the index when the attribute was absent. srcObj must be an
		/// ObjectGroup: for any other value the as-cast gives null and the GetObject call throws.
		/// An empty type name, or a name not listed in the switch, gives null, so the cell ends up
		/// blank.
		/// </summary>
		private object GetFieldObject(object srcObj, int nColIndex, bool bAlternate)
		{
			string sObjectType = "";
			int nObjectTypeIndex = -1;
			if (bAlternate)
			{
				sObjectType = XReport.ColumnProperties(nColIndex).AltObjectType;
				nObjectTypeIndex = XReport.ColumnProperties(nColIndex).AltObjectTypeIndex;
			}
			else
			{
				sObjectType = XReport.ColumnProperties(nColIndex).ObjectType;
				nObjectTypeIndex = XReport.ColumnProperties(nColIndex).ObjectTypeIndex;
			}
			// Only the name part decides the extraction; the arguments after it matter only to the
			// PARAMETER and MARKVI_SW_CONFIG_IO_CHECK_OUT cases.
			string sObjTypeName = GetObjTypName(sObjectType);
			if (sObjTypeName == "" || sObjTypeName == null)
			{
				return null;
			}
			object retField = null;
			switch (sObjTypeName)
			{
				// For all of these names the cell object is simply the group member at the index
				// computed from the type name and the source when the XML was read.
				case "MARKVI_SCALE":
				case "MARKVI_SIGNAL":
				case "MARKVIE_SIGNAL":
				case "WRITTEN_SIGNAL":
				case "BLOCK_PIN":
				case "SYMBOL":
				case "GLOBALVARIABLE":
				case "PROGRAM":
				case "PROGRAMGROUP":
				case "USERBLOCK":
				case "BLOCK":
				case "PIN":
				case "LANMODULE":
				case "TERMINALBOARD":
				case "POINT":
				case "SCREW":
				case "JUMPER":
				case "JUMPERS":
				case "SENSE":
				case "PARAMETERGROUP":
				case "PARAMETERATTRIB":
				case "PORT":
				case "SUBASSEMBLY":
				case "SERVOVALVEMAINTENANCE":
				case "VARIABLE":
				case "EGD_PAGE":
				case "EGD_EXCHANGE":
				case "EGD_VAR":
				case "EGD_CONNECTED_VAR":
				case "IO_QNX4_POINT":
				case "IO_QNX4_POINT_CON_VAR":
				case "ENUMS":
				case "SIGNAL_LOC":
				case "MARKVI_RACK":
				case "MARKVI_BOARD":
				case "MARKVI_TB":
				case "MARKVI_IO_POINT":
				case "MARKVI_SCREWS":
				case "MARKVI_SW_CONFIG":
				case "REPORT_EXTRA_FIELDS":
				case "LOCATOR":
					// The first object in the hierarchy is at index 0
					// The second object in the hierarchy is at index 1,etc					
					retField = (srcObj as ObjectGroup).GetObject(nObjectTypeIndex);
					break;
				// The group member must be a parameter group; the result is one of its parameters,
				// chosen by name from the arguments after "PARAMETER".
				case "PARAMETER":
					IParameterGroup paramGroup =
						(srcObj as ObjectGroup).GetObject(nObjectTypeIndex) as IParameterGroup;
					if (paramGroup != null)
					{
						// The outer loop keeps running after a match, so when several parameters
						// match, the last visible one wins. Example: with "PARAMETER,GAIN,OFFSET",
						// a visible Gain and a hidden Offset, Gain is returned. Names are compared
						// upper-cased because ImportXml upper-cases the whole ObjectType string.
						foreach (IParameter param in paramGroup.Parameters)
						{
							param.Name.ToUpper();

							// This loop skips past target parms in the 
							// given name hierarchy that need to be skipped
							// because they are hidden.					
							for (int m = 1; m <= GetObjTypNumOfArg(sObjectType); m++)
							{
								if (param.Name.ToUpper() == GetObjTypArg(sObjectType, m))
								{
									if (param.Visible())
									{
										retField = param;
									}
									break;
								}
							}
						}
					}
					break;
				// Returns the first software config in the group whose upper-cased name equals the
				// first argument, as read by GetObjTypArg1, which shows a message box when that
				// argument is missing.
				case "MARKVI_SW_CONFIG_IO_CHECK_OUT":
					IMarkVISwConfigGroup swConfigGrp =
						(srcObj as ObjectGroup).GetObject(nObjectTypeIndex) as IMarkVISwConfigGroup;
					if (swConfigGrp != null)
					{
						foreach (IMarkVISwConfig swConfig in swConfigGrp.SwConfigs)
						{
							if (swConfig.Name.ToUpper() == GetObjTypArg1(sObjectType))
							{
								retField = swConfig;
								break;
							}
						}
					}		
					break;
			}	
			return retField;
		}

		/// <summary>
		/// Reads a column value from objTarget through the column's PropertyInfo and turns it into
		/// one line of text. Special shapes are handled first: extra circuits, string arrays,
		/// parameter arrays and PARAMETERATTRIB columns. Null means blank or failed; on failure
		/// sErrMsg holds the exception text. The column's SkipObjectType is updated after every
		/// reflected read, so one failing object type makes later rows of that type skip reflection
		/// until some read on the column succeeds.
		/// </summary>
		private string ReflectPropertyString(PropertyInfo PropData, object objTarget, int iColNum, ref string sErrMsg)
		{
			sErrMsg = "";
			string retStr = null;
			// A new NumberFormatInfo is culture-invariant, so this is the invariant NaN text
			// ("NaN"); numeric values that print as NaN are dropped below.
			string sNanStr = new NumberFormatInfo().NaNSymbol;
			// Array values are joined with the current culture's list separator, for example ","
			// in en-US and ";" in many European cultures.
			string sListSep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
 
			// Extra circuits are matched on the upper-cased column heading rather than the
			// property: "POINT NAME" gives Name, "DESCRIPTION" gives Note and "DEVICE" gives
			// DeviceTag; any other heading falls through to reflection.
			if (objTarget != null && objTarget is IExtraCircuit)
			{
				string sHeading = XReport.ColumnProperties(iColNum).Heading.ToUpper();
				if (sHeading != null)
				{
					switch (sHeading)
					{
						case "POINT NAME":
							return (objTarget as IExtraCircuit).Name;
						case "DESCRIPTION":
							return (objTarget as IExtraCircuit).Note;
						case "DEVICE":
							return (objTarget as IExtraCircuit).DeviceTag;
						default: 
							break;
					}
				}
			}

			// Probe read: any exception here, including one from a null PropData, is stored in
			// sErrMsg and ends the method with null before the column's skip state is touched.
			try
			{
				PropData.GetValue(objTarget, null);
			}
			catch (Exception e) 
			{ 
				sErrMsg = e.ToString();
				return null;
			}
			// A null target, a null value, or a target whose type the column marked as failed
			// leaves retStr null, so the cell is blank.
			if (PropData != null && objTarget != null && PropData.GetValue(objTarget, null) != null
				&& !XReport.ColumnProperties(iColNum).SkipThisObject(objTarget.GetType()))
			{
				try 
				{
					// String array properties such as barcode lists: how they are flattened
					// depends on the upper-cased ColumnName.
					if (PropData.GetValue(objTarget, null).GetType() == typeof(string[]))
					{
						if (PropData.GetValue(objTarget, BindingFlags.GetProperty, null, null, CultureInfo.CurrentCulture) is string[] retStrArray)
						{
							// These four column names use the same device-dependent selection as
							// the "BARCODE" and "TB LOCATION" case of ArrayFormattor.
							switch (XReport.ColumnProperties(iColNum).ColumnName.ToUpper())
							{
								case "BARCODE":
								case "GROUPLOCATION":
								case "SLOT":
								case "TBLOCATION":
								{
									// The owning LAN module comes from the terminal board when the
									// target is one, otherwise from the target itself when it is a
									// LAN module; the device-type tests look at that board or at
									// the module's selected board.
									if (retStrArray.Length > 0)
									{
										// Depending on the source of the information we start the list
										// with either the terminal board i.e. it's linked to two barcodes...
										// Or with the ILanModule...Doubled barcodes but only one selected TB
										ILanModule lanModule = null;
										ITerminalBoard tb = objTarget as ITerminalBoard;
										bool isTbsPlusDevice = false;
										bool isSSLDevice = false;
										if (tb != null)
										{
											lanModule = tb.TerminalBoardsLanModule;	
											isTbsPlusDevice = DeviceUtil.isTBSType(tb);
											isSSLDevice = DeviceUtil.isTBHSSLType(tb);
										}
										else
										{
											lanModule = objTarget as ILanModule;
											if (lanModule != null)
											{
												isTbsPlusDevice = DeviceUtil.isTBSType(lanModule.SelectedTerminalBoard);
												isSSLDevice = DeviceUtil.isTBHSSLType(lanModule.SelectedTerminalBoard);
											}
										}

										// Is there at least one port with an embedded ModuleComponent?
										bool hasEmbeddedModuleComponent = false;
										if (lanModule != null && lanModule.Ports != null && lanModule.Ports.Length > 0)
										{
											foreach (IPort port in lanModule.Ports)
											{
												if (port.InsertedModule is ILanModule)
												{
													hasEmbeddedModuleComponent = true;
													break;
												}
											}
										}

										// For a module with a selected board, or with a port
										// holding another LAN module, of the two checked device
										// types: one IO pack gives the first entry, two packs with
										// exactly two entries give "A; B", and anything else joins
										// all entries with the list separator. Other device types
										// give only the first entry.
										if (lanModule != null && (lanModule.SelectedTerminalBoard != null || hasEmbeddedModuleComponent))
										{ 
											if (isTbsPlusDevice || isSSLDevice)
											{
												// This is to take care of TCI or EX2100 PIM devices, as we
												// need to remove the title of the barcode (for EX2100)
												// and print them side by side (for TCIs)
												if (lanModule.NumberOfIoPacks == 1)
												{
													retStr = retStrArray[0];
												}
												else if (lanModule.NumberOfIoPacks == 2 &&
													     retStrArray.Length == 2)
												{
													retStr = string.Format("{0}; {1}", retStrArray[0], retStrArray[1]);
												}
												else
												{
													retStr = string.Join(sListSep, retStrArray);
												}
											}
											else
											{
												retStr = retStrArray[0];
											}
										}
										else
										{
											// With no owning module, or a module with neither a
											// selected board nor an embedded module, every entry
											// is joined with the culture list separator.
											retStr = string.Join(sListSep, retStrArray);
										}
									}
									else	// if no barcodes
									{
										retStr = string.Empty;
									}
									break;
								}
								default:
								{
									// Non-empty entries are joined with a plain comma, whatever
									// the culture: ["A", "", "B"] gives "A,B". If every entry is
									// empty, retStr stays null rather than empty.
									if (retStrArray.Length > 0)
									{
										for (int m = 0; m < retStrArray.Length; m++)
										{
											if (!string.IsNullOrEmpty(retStrArray[m]))
											{
												if (string.IsNullOrEmpty(retStr))
												{
													retStr = retStrArray[m];
												}
												else
												{
													retStr += "," + retStrArray[m];
												}
											}
										}
									}
									// No barcodes...
									else
									{
										retStr = string.Empty;
									}
									break;
								}
							}
						}
					}
					else if (PropData.GetValue(objTarget, null) is IParameter[])
					{
						// Parameter arrays are only rendered for PARAMETERATTRIB columns; for
						// other object types retStr stays null and the cell is blank.
						if (XReport.ColumnProperties(iColNum).ObjectType.ToUpper() == "PARAMETERATTRIB")	// more specific test
						{
							if (PropData.GetValue(objTarget, BindingFlags.GetProperty, null, null, CultureInfo.CurrentCulture) is IParameter[] parms)
							{
								if (parms.Length > 0)
								{
									string[] sAry = Array.ConvertAll(parms, parm => parm.Value);
									// For CONFIGVALUE columns, each IPADDR-typed parameter's value
									// is replaced by the text IPAddressConverter produces from
									// that parameter's ToString(), at the same position; other
									// values stay as they are before the join.
									if (XReport.ColumnProperties(iColNum).ColumnName.ToUpper() == "CONFIGVALUE")
                                    {
										for (int i=0;i<parms.Length;i++)
                                        {
											if ((parms[i] != null) && (parms[i].DataType.ToString() == "IPADDR"))
                                            {
												IPAddressConverter myConverter = new IPAddressConverter();
												sAry[i] = myConverter.ConvertTo(
													null, null, parms[i].ToString(), typeof(string)).ToString();
											}
                                        }
                                    }
									retStr = string.Join(sListSep, sAry);
								}
								else
								{
									retStr = string.Empty;
								}
							}
						}
					}
					else if (XReport.ColumnProperties(iColNum).ObjectType.ToUpper() == "PARAMETERATTRIB")
					{
						// PARAMETERATTRIB target that is a single value: CONFIGVALUE columns get
						// IP address conversion for IPADDR parameters and NaN suppression for
						// numeric parameters that have no enumerations; anything else is printed
						// with ToString.
						if ((objTarget as IParameter) != null && ((IParameter)objTarget).DataType.ToString() == "IPADDR"
							&& XReport.ColumnProperties(iColNum).ColumnName.ToUpper() == "CONFIGVALUE")
						{
							IPAddressConverter myConverter = new IPAddressConverter();
							retStr = myConverter.ConvertTo(
								null,
								null, 
								PropData.GetValue(objTarget, BindingFlags.GetProperty, null, null, CultureInfo.CurrentCulture),
								typeof(string)).ToString();
						}
						else if((objTarget as IParameter) != null && XReport.ColumnProperties(iColNum).ColumnName.ToUpper() == "CONFIGVALUE"
							     && ((IParameter)objTarget).DataType.IsNumeric && !((IParameter)objTarget).HasEnumerations)
						{
							string sFltVal = PropData.GetValue(objTarget, BindingFlags.GetProperty, null, null, CultureInfo.CurrentCulture).ToString();
							// A numeric value printing as the invariant NaN text leaves retStr
							// null, so the cell is blank.
							if (sFltVal != null && sFltVal != sNanStr)
							{
								retStr = sFltVal;
							}
						}
						else
						{
							retStr = PropData.GetValue(objTarget, BindingFlags.GetProperty, null, null, CultureInfo.CurrentCulture).ToString();
						}
					}
					else
					{
						//Added this code for units to work correct for CPU1
						retStr = PropData.GetValue(objTarget, BindingFlags.GetProperty, null, null, CultureInfo.CurrentCulture).ToString();
					}
					// Tag IO part is done correctly without this reset
					XReport.ColumnProperties(iColNum).SkipObjectType = null;
				}
				catch (Exception e) 
				{ 
					// A successful read above resets the column's SkipObjectType to null; a
					// failure records the target's type here, so the check before the try skips
					// every later object of exactly that type on this column until some read
					// succeeds.
					XReport.ColumnProperties(iColNum).SkipObjectType = objTarget.GetType();
					sErrMsg = e.ToString();
					return null;
				}
			}
			// Line breaks are replaced by spaces so each cell stays on one line; null passes
			// through unchanged.
			return RemoveLFCR(retStr);
		}

		/// <summary>
		/// Uses the column's primary object type; the alternate is only tried from PopulateReport.
		/// </summary>
		private string PseudoReflectPropertyString(string SourceList, object objTarget, int iColNum, ref string sErrMsg)
		{
			return PseudoReflectPropertyString(SourceList, objTarget, iColNum, ref sErrMsg, false);
		}
		
		/// <summary>
		/// Tag-based counterpart of ReflectPropertyString, used by PopulateReport for the IOLIST
		/// and PARAMETERLIST sources. The column's upper-cased Tag selects both the expected
		/// interface and the member to read, instead of a reflected property. When the object is
		/// present and not skipped, the result starts as an empty string. An unmatched tag or an
		/// object of the wrong interface therefore gives "", while a missing or skipped object
		/// gives null.
		/// </summary>
		private string PseudoReflectPropertyString(string SourceList, object objArray, int iColNum, ref string sErrMsg, bool bAlternate)
		{
			sErrMsg = "";
			string retStr = null;
			string sNanStr = new NumberFormatInfo().NaNSymbol;
			string sListSep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			// SourceList is not read; the cell object comes from the row group via the column's
			// primary or alternate object type.
			object objTarget = GetFieldObject(objArray, iColNum, bAlternate);

			// Shares the column's SkipObjectType with the reflection path: a type that failed on
			// either path is skipped on both.
			if (objTarget != null && !XReport.ColumnProperties(iColNum).SkipThisObject(objTarget.GetType()) )
			{
				try
				{
					retStr = string.Empty;
					
					// Case labels are upper-case, so Tag attributes match whatever their case in
					// the XML.
					String tagName = XReport.ColumnProperties(iColNum).Tag.ToUpper();
					switch (tagName)
					{
						case "SIGNAL INVERT":
						case "IO VARIABLE":
						case "CONFIG TYPE":
						case "RAW LOW":
						case "ENGR LOW":
						case "RAW HIGH":
						case "ENGR HIGH":
						case "DESCRIPTION":
						case "CONFIG LABEL":
						case "SOE":
							// Symbol tags: "IO VARIABLE" and "CONFIG LABEL" give the name,
							// "DESCRIPTION" the description, and the range, invert, type and SOE
							// tags all give the symbol's Value.
							ISymbol retSym = objTarget as ISymbol;
							if (retSym != null) 
							{
								if (tagName == "IO VARIABLE" || tagName == "CONFIG LABEL")
								{
									retStr = retSym.Name;
								}
								else if (tagName == "DESCRIPTION")
								{
									retStr = retSym.Description;
								}
								else if(tagName == "SIGNAL INVERT" || tagName == "CONFIG TYPE"  
									|| tagName == "RAW LOW" || tagName == "ENGR LOW" || tagName == "RAW HIGH" 
									|| tagName == "ENGR HIGH" || tagName == "SOE")
								{
									retStr = retSym.Value;
								}
							}
							break;
						case "DEVICE TAG":
						case "USED IN CODE":
						case "DIRECTION":
							// Start to test for MarkVISignal
							IPoint point = objTarget as IPoint;
							// Terminal points answer "DEVICE TAG" and "USED IN CODE"; "DIRECTION"
							// on a point stays empty because the point branch does not set it.
							if (point != null)
                            {
								if (tagName == "DEVICE TAG")
                                {
									retStr = point.DeviceTag;
								}
								else if (tagName == "USED IN CODE")
								{
									retStr = point.IsUsedInCode.ToString();
								}

							}
							else
							{
								// Extra circuits answer only "DEVICE TAG"; the other two tags stay
								// empty for them.
								IExtraCircuit extraCircuit = objTarget as IExtraCircuit;
								if (extraCircuit != null)
								{
									if (tagName == "DEVICE TAG")
									{
										retStr = extraCircuit.DeviceTag;
									}
								}
								else
									{
										// Report extra fields give Direction for "DIRECTION" and
										// DeviceTag for both other tags, so "USED IN CODE" on
										// these objects prints the device tag.
										IReportExtraFields reportExtraFields = objTarget as IReportExtraFields;
										if (reportExtraFields != null)
										{
										
											if (tagName == "DIRECTION")
											{
												retStr = reportExtraFields.Direction;
											}
											else
											{
												retStr = reportExtraFields.DeviceTag;
											}
										}

									}
							}
							break;
						case "SCREW NAME":
						case "SCREW NUMBER":
						case "CABLE NUMBER":
						case "WIRE NUMBER":
						case "INTERPOSING TB":
						case "WIRE JUMPERS":
						case "SCREW NOTE":
							// Each screw tag maps to one string member of the screw; "SCREW NOTE"
							// reads Note.
							IScrew screw = objTarget as IScrew;
							if (screw != null)
							{
								if (tagName == "SCREW NAME")
								{
									retStr = screw.Name;
								}
								else if (tagName == "SCREW NUMBER")
								{
									retStr = screw.Number;
								}
								else if (tagName == "CABLE NUMBER")
								{
									retStr = screw.CableNumber;
								}
								else if (tagName == "WIRE NUMBER")
								{
									retStr = screw.WireNumber;
								}
								else if (tagName == "INTERPOSING TB")
								{
									retStr = screw.InterposingTB;
								}
								else if (tagName == "WIRE JUMPERS")
								{
									retStr = screw.WireJumpers;
								}
								else if(tagName == "SCREW NOTE")
								{
									retStr = screw.Note;
								}
							}
							break;
						case "JUMPERS":
						case "JUMPER VALUE":
							// "JUMPERS" gives the jumper's name and "JUMPER VALUE" its selected
							// value.
							IJumper jumpers = objTarget as IJumper;
							if (jumpers != null)
							{
								if (tagName == "JUMPERS")
								{
									retStr = jumpers.Name;
								}
								else if (tagName == "JUMPER VALUE")
								{
									retStr = jumpers.SelectedValue;
								}
							}
							break;
						case "SENSE":
							// The tag test repeats the case label, so any sense object gives its
							// selected value.
							ISense sense = objTarget as ISense;
							if (sense != null && tagName == "SENSE")
							{
								retStr = sense.SelectedValue;
							}
							break;
						case "TB NAME":
						case "TB HARDWARE FORM":
						case "TB LOCATION":
						{
							// "TB LOCATION" goes through ArrayFormattor, which decides from the
							// owning module's device type whether one entry or the whole list is
							// shown.
							if (objTarget is ITerminalBoard tb)
							{
								if (tagName == "TB NAME")
								{
									retStr = tb.Name;
								}
								else if (tagName == "TB HARDWARE FORM")
								{
									retStr = tb.HardwareForm;
								}
								else if (tagName == "TB LOCATION")
								{
									retStr = ArrayFormattor(tb.PositionInGroup, objTarget, tagName);
								}
							}

							break;
						}
						case "GROUP NAME":
						case "IO REDUNDANCY":
						case "MODULE NAME":
						case "BARCODE":
						case "SUB-ASSEMBLY":
							// LAN module tags: "MODULE NAME" and "SUB-ASSEMBLY" both give
							// DisplayName, and "IO REDUNDANCY" prints the enum value.
							if (objTarget is ILanModule lm)
							{
								if (tagName == "GROUP NAME")
								{
									retStr = lm.GroupName;
								}
								else if (tagName == "MODULE NAME" || tagName == "SUB-ASSEMBLY")
								{
									retStr = lm.DisplayName;
								}
								else if (tagName == "IO REDUNDANCY")
								{
									retStr = lm.IoRedundancy.ToString();
								}
								else if (tagName == "BARCODE")
                                {
									// The barcode needs the terminal board of the same row group,
									// found at the index that ObjectGroup.GetObjectIndex gives for
									// "TERMINALBOARD" in the IOLIST layout.
									ITerminalBoard tb = ((ObjectGroup)objArray).GetObject(ObjectGroup.GetObjectIndex("TERMINALBOARD", IOLIST)) as ITerminalBoard;

									// Only rows whose board has AuxPosition 0 show the module's
									// barcodes; rows on other boards, or with no board, get an
									// empty cell.
									if (tb != null && tb.AuxPosition == 0)
                                    {
										retStr = ArrayFormattor(lm.BarCodes, objTarget, tagName);
									}
                                    else
                                    {
										retStr = string.Empty;
                                    }
                                }
							}
							break;
						case "PORT NAME":
							// Only port objects answer "PORT NAME".
							IPort port = objTarget as IPort;  // MarkVI IPoint is used on left column
							if (port != null && tagName == "PORT NAME")
							{
								retStr = port.Name;
							}
							break;
						case "CONNECTED VARIABLE":
						case "UNITS":
							// "CONNECTED VARIABLE" gives the variable's Connection text and
							// "UNITS" its Units; PopulateReport may later replace empty units with
							// units from the format specification.
							IVariable var = objTarget as IVariable;  // MarkVI IPoint is used on left column
							if (var != null)
							{
								if (tagName == "CONNECTED VARIABLE")
								{
									retStr = var.Connection;
								}
								else if  (tagName == "UNITS")
								{
									retStr = var.Units;
								}
							}
							break;
						case "DATA TYPE":
							IConfigurableSymbol configSym = objTarget as IConfigurableSymbol;
							if (configSym != null && tagName == "DATA TYPE")
							{
								retStr = (string)configSym.DataType;
							}
							break;
						case "LOCATOR":
							// The location object is printed with its own ToString.
							ILocatable locatable = objTarget as ILocatable;
							if (locatable != null && tagName == "LOCATOR")
							{
								retStr = locatable.Location.ToString();
							}
							break;
						case "CONFIG VALUE":
						{
							// A parameter array is flattened through ArrayFormattor, which
							// converts IPADDR entries; a single parameter is converted when it is
							// IPADDR and printed with ToString otherwise.
							if (objTarget is IParameter[] parameters)
							{
								ArrayList valueList = new ArrayList();
								foreach (IParameter parameter in parameters)
								{
									valueList.Add(parameter.Value);
								}
								// The values are taken in parameter order, so the array lines up
								// index by index with the parameters that ArrayFormattor checks
								// for IPADDR.
								retStr = ArrayFormattor((String[])valueList.ToArray(typeof(string)), objTarget, tagName);
							}
							//change for ipaddress from "IPADDR"
							else if (objTarget is IParameter)
							{
								IParameter singleParameter = objTarget as IParameter;
								if (singleParameter != null && singleParameter.DataType == DataType.IPADDR)
								{
									IPAddressConverter myConverter = new IPAddressConverter();
									retStr = myConverter.ConvertTo(
										null, 
										null, 
										singleParameter.Value.ToString(),
										typeof(string)).ToString();
								}
								else
								{
									retStr = singleParameter.Value.ToString();
								}
							}
							break;
						}
						case "CATEGORY":
							// Parameter groups give Category; servo valve maintenance objects give
							// Name for "CATEGORY GROUP".
							IParameterGroup paramGrp = objTarget as IParameterGroup;
							if (paramGrp != null && tagName == "CATEGORY")
							{
								retStr = paramGrp.Category;
							}
							break;
						case "CATEGORY GROUP":
							IServoValveMaintenance srvVlvMnt = objTarget as IServoValveMaintenance;
							if (srvVlvMnt != null && tagName == "CATEGORY GROUP")
							{
								retStr = srvVlvMnt.Name;
							}
							break;
					}
				}
				catch (Exception e) 
				{ 
					// Same skip rule as ReflectPropertyString: the failing type is skipped on this
					// column for later rows, and the exception text goes to sErrMsg.
					XReport.ColumnProperties(iColNum).SkipObjectType = objTarget.GetType();
					sErrMsg = e.ToString();
					return null;
				}
			}
			// A matched tag whose member is null gives null after RemoveLFCR, which PopulateReport
			// treats as blank.
			return RemoveLFCR(retStr);
		}
		/// <summary>
		/// Flattens a string array into one cell according to the upper-cased tag. An empty array
		/// gives "" on every path. "CONFIG VALUE" expects objTarget to be the parameter array that
		/// the values came from, in the same order.
		/// </summary>
		private string ArrayFormattor(string[] sArray, object objTarget, string sTag)
		{
			string sListSep = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
			string retString = string.Empty;
			if (sArray.Length > 0)
			{
				// Tags other than "BARCODE", "TB LOCATION" and "CONFIG VALUE" take the default
				// branch: a plain comma join of the non-empty entries.
				switch (sTag)
				{
					case "BARCODE":
					case "TB LOCATION":
					{
						ILanModule lanModule = null;
						// The owning module and the two device-type flags are found the same way
						// as in ReflectPropertyString: from the terminal board if the target is
						// one, otherwise from the target as a LAN module and its selected board.
						ITerminalBoard tb = objTarget as ITerminalBoard;
						bool isTbsPlusDevice = false;
						bool isSSLDevice = false;
						if (tb != null)
						{
							lanModule = tb.TerminalBoardsLanModule;
							isTbsPlusDevice = DeviceUtil.isTBSType(tb);
							isSSLDevice = DeviceUtil.isTBHSSLType(tb);
						}
						else
						{
							lanModule = objTarget as ILanModule;
							if (lanModule != null)
							{
								isTbsPlusDevice = DeviceUtil.isTBSType(lanModule.SelectedTerminalBoard);
								isSSLDevice = DeviceUtil.isTBHSSLType(lanModule.SelectedTerminalBoard);
							}
						}

						// Is there at least one port with an embedded ModuleComponent?
						bool hasEmbeddedModuleComponent = false;
						if (lanModule != null && lanModule.Ports != null && lanModule.Ports.Length > 0)
						{
							foreach (IPort port in lanModule.Ports)
							{
								if (port.InsertedModule is ILanModule)
								{
									hasEmbeddedModuleComponent = true;
									break;
								}
							}
						}

						// Worked cases: with a selected board of a checked type and
						// NumberOfIoPacks 2, ["X", "Y"] gives "X; Y". With three packs the entries
						// are joined with the culture list separator. A board of another type
						// gives just "X". A target that is neither a board nor a module gives all
						// entries joined.
						if (lanModule != null && (lanModule.SelectedTerminalBoard != null || hasEmbeddedModuleComponent))
						{
							if (isTbsPlusDevice || isSSLDevice)
							{
								// This is to take care of TCI or EX2100 PIM devices, as we
								// need to remove the title of the barcode (for EX2100)
								// and print them side by side (for TCIs)
								if (lanModule.NumberOfIoPacks == 1)
								{
									retString = sArray[0];
								}
								else if (lanModule.NumberOfIoPacks == 2 && sArray.Length == 2)
								{
									retString = string.Format("{0}; {1}", sArray[0], sArray[1]);
								}
								else
								{
									retString = string.Join(sListSep, sArray);
								}
							}
							else // for Mark 5, Protective, Digital...
							{
								retString = sArray[0];
							}
						}
						else
						{
							retString = string.Join(sListSep, sArray);
						}
						break;
					}
					case "CONFIG VALUE":
					{
						// IPADDR parameters are converted at their own index, so sArray must be at
						// least as long as the parameter array; an objTarget that is not a
						// parameter array gives "".
						if (objTarget is IParameter[] parameters)
						{
							if (parameters != null && parameters.Length > 0)
							{
								for (int i = 0; i < parameters.Length; i++)
								{
									if (parameters[i] != null && parameters[i].DataType == DataType.IPADDR)
									{
										IPAddressConverter myConverter = new IPAddressConverter();
										sArray[i] = myConverter.ConvertTo(
											null, 
											null, 
											parameters[i].ToString(),
											typeof(string)).ToString();
									}
								}
								retString = string.Join(sListSep, sArray);
							}
						}
						else
						{
							retString = string.Empty;
						}
						break;
					}
					default:
					{
						// Empty and null entries are skipped, and a plain comma is used whatever
						// the culture: ["A", null, "B"] gives "A,B".
						for (int m = 0; m < sArray.Length; m++)
						{
							if (!string.IsNullOrEmpty(sArray[m]))
							{
								if (string.IsNullOrEmpty(retString))
								{
									retString = sArray[m];
								}
								else
								{
									retString += "," + sArray[m];
								}
							}
						}
						break;
					}
				}
			}
			else	// sArray.Length <= 0
			{
				retString = string.Empty;
			}
			return retString;
		}
		/// <summary>
		/// Adds one ObjectGroup of (program, top user block, block, pin) to PINS for each pin. For
		/// a user block that is not linked, its child blocks are walked first, recursively, keeping
		/// the same program and top user block, and then its own pins are added. A linked user
		/// block contributes only its own pins, not those of its contents.
		/// </summary>
		private void GetBlockPins(ArrayList PINS, IProgram pg, IBlock ub, IBlock bk)
		{
            //skiping the existing user block 
            if (bk is IUserBlock)
            {
                if (((ILinkable)bk).IsLinked() != true)
                {
                    foreach (IBlock blk in ((IUserBlock)bk).Blocks)
                    {
                        GetBlockPins(PINS, pg, ub, blk);
                    }
                }
                foreach (IPinVariable pin in bk.Pins)
                {
                    ObjectGroup newpin = new ObjectGroup(pg, ub, bk, pin);
                    PINS.Add(newpin); // individual objects
                }
            }
            else
            {
                foreach (IPinVariable pin in bk.Pins)
                {
                    ObjectGroup newpin = new ObjectGroup(pg, ub, bk, pin);
                    PINS.Add(newpin);
                }
            }
        }
		/// <summary>
		/// Adds one (program, top user block, block, pin) group per pin of bk; nested blocks are
		/// not walked, whether or not bk is a user block.
		/// </summary>
		private void GetMarkVIBlockPins(ArrayList PINS, IProgram pg, IBlock ub, IBlock bk)
		{
			if (bk is IUserBlock)
			{
				foreach (IPinVariable pin in bk.Pins)
				{
					ObjectGroup newpin = new ObjectGroup(pg, ub, bk, pin);
					PINS.Add(newpin);
				}
			}
			else
			{
				foreach (IPinVariable pin in bk.Pins)
				{
					ObjectGroup newpin = new ObjectGroup(pg, ub, bk, pin);
					PINS.Add(newpin);
				}
			}
		}
		/// <summary>
		/// Same as the overload above, with the program group placed first; GenerateSource passes
		/// null there for programs that are not inside a group.
		/// </summary>
		private void GetMarkVIBlockPins(ArrayList PINS, IProgramGroup prGroup, IProgram pg, IBlock ub, IBlock bk)
		{
			if (bk is IUserBlock)
			{
				foreach (IPinVariable pin in bk.Pins)
				{
					ObjectGroup newpin = new ObjectGroup(prGroup, pg, ub, bk, pin);
					PINS.Add(newpin);
				}
			}
			else
			{
				foreach (IPinVariable pin in bk.Pins)
				{
					ObjectGroup newpin = new ObjectGroup(prGroup, pg, ub, bk, pin);
					PINS.Add(newpin);
				}
			}
		}
		/// <summary>
		/// Adds one group per pin of bk, pairing the pin with a new ReportExtraFields built from
		/// it; the reportExtraFields argument is replaced inside the loop, and the caller's
		/// variable is not changed because it is passed by value.
		/// </summary>
		private void GetMarkVISignals(ArrayList PINS, IReportExtraFields reportExtraFields,IProgramGroup prGroup, IProgram pg, IBlock ub, IBlock bk)
		{
			if (bk is IUserBlock )
			{
				foreach (IPinVariable pin in bk.Pins)
				{
					reportExtraFields = new ReportExtraFields(pin); 

					ObjectGroup newpin = new ObjectGroup(pin, reportExtraFields);
					PINS.Add(newpin);
				}
			}
			else
			{
				foreach (IPinVariable pin in bk.Pins)
				{
					reportExtraFields = new ReportExtraFields(pin); 

					ObjectGroup newpin = new ObjectGroup(pin, reportExtraFields);
					PINS.Add(newpin);
				}
			}
		}

		// Implicit content mapping shortcuts
		private int IncludedColumnNumber(int index)
		{
				// A negative index gives -1; otherwise the stored boxed integer at that position
				// is returned, and an index past the end throws ArgumentOutOfRangeException.
				if (index >= 0)
					return (int) m_iIncludedColNums[index];
				else
					return -1;
		}

		/// <summary>
		/// Escapes &lt; and &gt; inside the Query attribute of the first Filter element, because
		/// the XML reader rejects a raw &lt; in an attribute value. Example: Query="A&lt;5" becomes
		/// Query="A&amp;lt;5". If the element, its "/&gt;" end, the attribute or either quote
		/// cannot be found, the input is returned unchanged. GenerateReport runs this before
		/// XmlDocReader.ReadString.
		/// </summary>
		private string SpecialCharactersCheck(string sInput)
		{
			// Filter tag Query = "$iline$V9P_TR047_REDUNDANT$" CauseError"  
			int iIndexOfFilter = 0;
			int iIndexOfElementClose;
			string sStrToBeRep = "";
			string sRepStr;

			string sSearchStr  = "<" + ReportComponentUIResources.FilterElementName;

			iIndexOfFilter = sInput.IndexOf(sSearchStr);
			if (iIndexOfFilter == -1)
			{
				return sInput;
			}

			// The "/>" position bounds the later searches, so an attribute or quote belonging to a
			// following element is not picked up.
			iIndexOfElementClose = sInput.IndexOf("/>",iIndexOfFilter);
			if(iIndexOfElementClose == -1)
			{
				return sInput;
			}

			sSearchStr = ReportComponentUIResources.FilterAttributeName;
			// IndexOf with a start and a count searches only between the element start and its
			// "/>".
			iIndexOfFilter = sInput.IndexOf(sSearchStr, iIndexOfFilter, (iIndexOfElementClose - iIndexOfFilter));
			if(iIndexOfFilter == -1)
			{
				return sInput;
			}

			// look for '=' then the first '"'
			iIndexOfFilter = sInput.IndexOf("\"", iIndexOfFilter, (iIndexOfElementClose - iIndexOfFilter));
			if(iIndexOfFilter == -1)
			{
				return sInput;
			}
			// The closing quote is searched from one past the opening quote up to the element end;
			// a value with no closing quote before "/>" leaves the input unchanged.
			iIndexOfElementClose = sInput.IndexOf("\"",iIndexOfFilter + 1, (iIndexOfElementClose - (iIndexOfFilter + 1)) );
			if(iIndexOfElementClose == -1)
			{
				return sInput;
			}

			// The extracted text includes both quotes, so the replacement below matches the quoted
			// value exactly.
			sStrToBeRep = sInput.Substring(iIndexOfFilter, (iIndexOfElementClose + 1 -iIndexOfFilter) );

			sRepStr = sStrToBeRep.Replace("<", "&lt;");
			sRepStr = sRepStr.Replace(">", "&gt;");

			// String.Replace changes every occurrence of the quoted text in the whole document,
			// not only the one inside the Filter element.
			return sInput.Replace(sStrToBeRep, sRepStr);
		}
		/// <summary>
		/// Turns line breaks into spaces so a value fits on one report line; null is returned as
		/// null.
		/// </summary>
		private string RemoveLFCR(string sInput)
		{
			if (sInput == null)
			{
				return sInput;
			}
			// "\n\r" is replaced first as a pair, so "a\n\rb" gives "a b", but the Windows order
			// "a\r\nb" becomes "a  b" with two spaces.
			return sInput.Replace("\n\r", " ").Replace("\n", " ").Replace("\r", " ");
		}

		/// <summary>
		/// A null window gives null; otherwise the window's device is used with progress enabled.
		/// </summary>
		private IEnumerable GenerateSource(IControllerFrameWnd CntrlFrmWnd)
		{

			if(CntrlFrmWnd == null)
			{
				return null;
			}
			//get objectList from Device
			IControllerDevice device = CntrlFrmWnd.Device;

			return GenerateSource(device);
		}
		/// <summary>
		/// Interactive overload: demand loading runs under a wait cursor.
		/// </summary>
		private IEnumerable GenerateSource(IControllerDevice device)
		{
            return GenerateSource(device, true);
        }
        /// <summary>
        /// Collects the row groups for the current Source from the device and returns them as an
        /// ArrayList, or null when the source cannot be built or a dialog is cancelled.
        /// Demand-loaded objects are loaded first; an ApplicationException from that step is shown
        /// and gives null, while other exceptions propagate. The branch is chosen by device type
        /// and then by Source. Each branch appends its object type names to ObjectType and adds one
        /// ObjectGroup per report row. Device types and sources that match no case give null, which
        /// GenerateReport treats as failure.
        /// </summary>
        private IEnumerable GenerateSource(IControllerDevice device, bool showProgress)
		{
			// Refresh the screen before loading the device objects
			Frame.UpdateScreen();

			IEnumerable retSource = null;
			ArrayList sg = null;
			IReportExtraFields reportExtraFields = null; 
			if(device == null)
			{
				return null;
			}
			if (showProgress)
			{
				using (WaitCursor wc = new WaitCursor(this.Frame))
				{
					bool configUploaded = false;
					try
					{
						// The configUploaded flag set by the load is not read afterwards.
						device.LoadAllDemandLoadObjects(ref configUploaded);
					}
					catch (System.ApplicationException appEx)
					{
						ExceptionMessageBox.Show(this.Frame, appEx);
						return null;
					}
				}
			}
			else
			{
				bool configUploaded = false;
				try
				{
					device.LoadAllDemandLoadObjects(ref configUploaded);
				}
				catch (System.ApplicationException appEx)
				{
					ExceptionMessageBox.Show(this.Frame, appEx);
					return null;
				}
			}
			// The device type's enum text is compared upper-cased, so only the listed names select
			// a branch.
			string capsDevType = device.DeviceType.ToString().Trim();
			Frame.UpdateScreen();
			using (WaitCursor wc = new WaitCursor(this.Frame))
			{ 
				switch(capsDevType.ToUpper())
				{
					case "MARKVI":

						// The "MARKVI" branch needs the device to implement IMarkVIDevice, since
						// several sources read its MarkVIIo.
						IMarkVIDevice uppc2 = device as IMarkVIDevice;
						if (uppc2 == null)
						{
							return null;
						}
						VarSelectDlg VarSelectForm = null;

						// Here Source is trimmed and upper-cased before comparison, unlike the
						// second device family below, which compares it as stored.
						switch (Source.ToUpper().Trim())
						{
							// Rows are global variables whose local variable is a pin, program,
							// ACL DPM or VME IO variable and which are flagged as alarms; one
							// single-member group per variable.
							case "MARKVI_ALARMLIST" :
								ArrayList alrms = new ArrayList();
								ObjectType.AddRange(new string[]{ "GLOBALVARIABLE" });
								foreach (IControllerVariable var in device.Symbols.GlobalList)
								{
									if (var.LocalVariable is IPinVariable ||  var.LocalVariable is IProgramVariable ||  var.LocalVariable is IAclDpmVariable ||  var.LocalVariable is IVmeIoVariable)
									{
										if (var.IsAlarm == true)
										{
											ObjectGroup vg = new ObjectGroup(var);
											alrms.Add(vg);
										}
									}
								}
								retSource = alrms;
								break;
							// Hold rows accept only pin and program local variables, a narrower
							// set than the alarm and event lists.
							case "MARKVI_HOLDLIST" :
								ArrayList holds = new ArrayList();
								ObjectType.AddRange(new string[]{ "GLOBALVARIABLE" });
								foreach (IControllerVariable var in device.Symbols.GlobalList)
								{
									if (var.LocalVariable is IPinVariable ||  var.LocalVariable is IProgramVariable)
									{
										if (var.IsHold == true)
										{
											ObjectGroup vg = new ObjectGroup(var);
											holds.Add(vg);
										}
									}
								}
								retSource = holds;
								break;
							// Same variable filter as the alarm list, keyed on IsEvent.
							case "MARKVI_EVENTLIST":
								ArrayList ltchs = new ArrayList();
								ObjectType.AddRange(new string[]{ "GLOBALVARIABLE" });
								foreach (IControllerVariable var in device.Symbols.GlobalList)
								{
									if (var.LocalVariable is IPinVariable ||  var.LocalVariable is IProgramVariable ||  var.LocalVariable is IAclDpmVariable ||  var.LocalVariable is IVmeIoVariable)
									{
										if (var.IsEvent == true)
										{
											ObjectGroup vg = new ObjectGroup(var);
											ltchs.Add(vg);
										}
									}
								}
								retSource = ltchs;
								break;
							// Walks the hierarchical program list: a program group expands into
							// its programs, a top-level program is used with a null group, and
							// each block with pins adds one group per pin. A missing list, or one
							// without item names, gives null.
							case "MARKVI_BLOCKPINLIST":
								ArrayList pins = new ArrayList();
								ObjectType.AddRange(new string[]{ "PROGRAMGROUP", "PROGRAM","USERBLOCK" , "BLOCK" , "PIN" });

								IRootProgramList cwlist = device.Programs;
								
								if (cwlist == null)
								{
									return null;
								}
								// The hierarchical view is what holds program groups; the root
								// list alone is not walked here.
								IProgramList plist = cwlist.HierarchicalProgramList;
								if (plist == null)
								{
									return null;
								}
								string[] names = plist.ItemNames;
								if (names == null || names.Length == 0)
								{
									return null;
								}
								for (int i = 0; i < names.Length; i++)
								{
									// Items are read by index up to the number of item names, so
									// the name array and the list are assumed to have the same
									// length.
									if (plist[i] is IProgramGroup)
									{
										IProgramGroup prGroup = (IProgramGroup)plist[i];
										foreach (IProgram prg in prGroup)
										{
											if (prg.UserBlocks != null)
											{
												foreach (ITopUserBlock uBlk in prg.UserBlocks)
												{
													if (uBlk.Blocks != null)
													{
														foreach (IBlock blk in uBlk.Blocks)
														{
															if (blk.Pins != null)
															{
																GetMarkVIBlockPins(pins, prGroup, prg, uBlk, blk);
															}
														}
													}
												}
											}
										}
										continue;
									}
									else
									{
										if ((plist[i] as IProgram).UserBlocks != null)
										{ 
											foreach (ITopUserBlock uBlk in (plist[i] as IProgram).UserBlocks)
											{
												if (uBlk.Blocks != null)
												{
													foreach (IBlock blk in uBlk.Blocks)
													{
														if (blk.Pins != null)
														{
															GetMarkVIBlockPins(pins, null, (plist[i] as IProgram), uBlk, blk);
														}
													}
												}
											}
										}
									}
								}
								retSource = pins;
								break;

							// Shows a selection dialog. Its named option adds every global
							// variable, and its automatic option adds every pin of every block,
							// each with its own ReportExtraFields. Cancelling the dialog, or
							// ending with no rows, gives null.
							case "MARKVI_SIGNALLIST":
								ArrayList sig = new ArrayList();
								// decide to launch the selectdlg yes or no
								ObjectType.AddRange(new string[]{ "MARKVI_SIGNAL", "REPORT_EXTRA_FIELDS" });
                                VarSelectForm = new VarSelectDlg();
								VarSelectForm.ShowDialog();
								if (VarSelectForm.DialogResult != DialogResult.OK)
								{						
									return null;
								}

							
								// Named variables are gathered first, so when the program list is
								// unavailable the automatic part can stop and still return them.
								if (VarSelectForm.ChkboxNamedVarState)
								{
									foreach (IControllerVariable var in device.Symbols.GlobalList)
									{
										{
											reportExtraFields = new ReportExtraFields(var);
											
											ObjectGroup vg = new ObjectGroup(var,reportExtraFields);
											sig.Add(vg);
											
										}
									}
								}

								if (VarSelectForm.ChkboxAutomaticVarState)
								{
									IRootProgramList cwlist1 = device.Programs;

									// break leaves the inner switch with the named variables as
									// the result, skipping the automatic walk.
									if (cwlist1 == null && sig.Count > 0)
									{
										retSource = sig;
										break;

									}

									if (cwlist1 == null && sig.Count == 0)
									{
										return null;
									}
										
									IProgramList plist1 = cwlist1.HierarchicalProgramList;

									if (plist1 == null && sig.Count > 0)
									{
										retSource = sig;
										break;
									}

									if (plist1 == null && sig.Count == 0)
									{
										return null;
									}
									
									string[] names1 = plist1.ItemNames;
									if (names1 == null || names1.Length == 0 && sig.Count > 0)
									{
										retSource = sig;
										break;
									}
									if (names1 == null || names1.Length == 0 && sig.Count == 0)
									{
										return null;
									}
									// Same program and program group walk as the block pin list,
									// but each pin is paired with report extra fields built from
									// it.
									for (int i = 0; i < names1.Length; i++)
									{
										if (plist1[i] is IProgramGroup)
										{
											IProgramGroup prGroup = (IProgramGroup)plist1[i];
											foreach (IProgram prg in prGroup)
											{
												if (prg.UserBlocks != null)
												{
													foreach (ITopUserBlock uBlk in prg.UserBlocks)
													{
														if (uBlk.Blocks != null)
														{
															foreach (IBlock blk in uBlk.Blocks)
															{
																if (blk.Pins != null)
																{																																			
																	GetMarkVISignals(sig,reportExtraFields,prGroup, prg, uBlk, blk);
																}
															}
														}
													}
												}
											}
											continue;
										}
										else
										{
											if ((plist1[i] as IProgram).UserBlocks != null)
											{ 
												foreach (ITopUserBlock uBlk in 
													(plist1[i] as IProgram).UserBlocks)
												{
													if (uBlk.Blocks != null)
													{
														foreach (IBlock blk in uBlk.Blocks)
														{
															if (blk.Pins != null)
															{
																GetMarkVISignals(sig,reportExtraFields,null,
																	(plist1[i] as IProgram), uBlk, blk);
															}
														}
													}
												}
											}
										}
									}
								}
								
								// An empty selection, for example with both options cleared, gives
								// null so no empty report is produced.
								if (sig.Count == 0)
								{
									return null;
								}

								retSource = sig;
								break;
							// One row per format specification, across every set in the system
							// that owns the device.
							case "MARKVI_SCALELIST":
								ArrayList scales = new ArrayList();
								ObjectType.AddRange(new string[]{ "MARKVI_SCALE" });
								IFormatSpecificationSetList specs = ((ISystemComponent) device).TheSystem.FormatSpecificationSets; 
								// outer for loop.  go through the list of formatspecificationsetlist.  
								foreach ( IFormatSpecificationSet spec in specs)
								{
									foreach ( IFormatSpecification fs in spec)
									{
										ObjectGroup item = new ObjectGroup(fs);
										scales.Add(item);
									}
								}
								retSource = scales;
								break;
							// Lists signals written from more than one place. Each input or in-out
							// pin is paired with its connections that are outputs or
							// bidirectional, skipping connections whose runtime type name contains
							// "MarkVIIoPoint" or "EgdVariable". A second dialog decides which
							// kinds of rows are kept.
							case "MARKVI_MULTIPLEWRITTENSIGNALLIST" :
								reportExtraFields = null;
								ObjectType.AddRange(new string[]{ "WRITTEN_SIGNAL" , "BLOCK_PIN", "REPORT_EXTRA_FIELDS"  });

								ArrayList blksigs = new ArrayList();		
								Hashtable foundSigs = new Hashtable();
								StringCollection varSigFullNames  = new StringCollection();	
							
								VarSelectForm = new VarSelectDlg();
								VarSelectForm.ShowDialog();
								if (VarSelectForm.DialogResult != DialogResult.OK)
								{						
									return null;
								}

								
								foreach (IPinVariable blkPin in device.Symbols.FlatList(typeof(IPinVariable)))
								{
									if ((blkPin.VarDefUsage == VarDefUsage.Input) || 
										(blkPin.VarDefUsage == VarDefUsage.InOut))
									{
										foreach (IVariable var in blkPin.AllConnections)
										{
											// Analog IO Scale connections are OK but not IO Point connections

											bool checkKindOfIo = 
												(var.GetType().ToString().IndexOf("MarkVIIoPoint") == -1) &&
												(var.GetType().ToString().IndexOf("EgdVariable") == -1);
											
											if (checkKindOfIo &&
												((var.ConnectionType2 == ConnectionType2.Output) || (var.ConnectionType2 == ConnectionType2.BiDirectional)) )
											{
												// The connection is the pin itself: with the
												// automatic option set, one (variable, pin) row is
												// added.
												if (blkPin.FullName.Equals(var.FullName))
												{
													if (VarSelectForm.ChkboxAutomaticVarState)
                                                    {
														reportExtraFields = new ReportExtraFields(var);

														ObjectGroup blkSigOg = new ObjectGroup(var, blkPin, reportExtraFields);
														blksigs.Add(blkSigOg);
													}
												}
												else
												{
													// The connection is cast to IControllerVariable
													// directly, so a connection that is not one throws
													// here rather than being skipped.
													IControllerVariable ctrlSig = (IControllerVariable)var;
													
													if (ctrlSig != null)
													{
														// A connected variable that is itself an input or
														// in-out and is driven as an output becomes one row
														// when the automatic option is set, and is not
														// counted as a repeated writer.
														if ((ctrlSig.VarDefUsage == VarDefUsage.Input) ||
															(ctrlSig.VarDefUsage == VarDefUsage.InOut))
														{
															if (var.ConnectionType2 == ConnectionType2.Output)
															{
																if (VarSelectForm.ChkboxAutomaticVarState)
																{
																	reportExtraFields = new ReportExtraFields(var);

																	ObjectGroup blkSigOg = new ObjectGroup(ctrlSig, blkPin, reportExtraFields);
																	blksigs.Add(blkSigOg);
																}
																continue;
															}
														}

														// MarkVIE Signals have output.assembly names creating this list of 
														//	multiple output connections. Don't need them to populate this list.
														if(ctrlSig.GetType().ToString().IndexOf("Qnx4PinVariable") == -1)
														{
															// Build up hash table of unique signal names and multiple output 
															// connections per signal name and add to list.
															if (varSigFullNames.Contains(var.FullName))
															{
																// Repeated writers: the first pin seen for a signal
																// waits in foundSigs. When a second pin appears,
																// with the named option set, rows for the waiting
																// pin and the new pin are added and the waiting
																// entry is removed, and any further pin adds one
																// row. Example: one signal driven from P1, P2 and P3
																// gives rows for P1, P2 and P3, while a signal
																// driven from P1 alone gives none.
																if (VarSelectForm.ChkboxNamedVarState)
																{
																	reportExtraFields = new ReportExtraFields(var);
																	// there is an output without multiple outputs in the list then add multiple output
																	if (foundSigs.ContainsKey(var.FullName))
																	{
																		ObjectGroup blkSigOg = new ObjectGroup(var, foundSigs[var.FullName], reportExtraFields);
																		blksigs.Add(blkSigOg);

																		foundSigs.Remove(var.FullName);
																	}
																	ObjectGroup blkSigOg1 = new ObjectGroup(var, blkPin, reportExtraFields);
																	blksigs.Add(blkSigOg1);
																}
															}
															else
															{
																// First sighting of this full name: remember it and
																// its pin so a later writer can emit both rows.
																varSigFullNames.Add(var.FullName);

																// Add blkPins one at a time until you get a match to the variable var.
																// ObjectsGroup is a paged list that cannot be indexed.
																foundSigs.Add(var.FullName, blkPin);
															}
														}
													}
												}
											}
										}
									}
								}
								retSource = blksigs;
								break;
							// One row per EGD variable, holding its exchange, the variable and its
							// connected variable; the extra fields carry the exchange's major and
							// minor signatures.
							case "MARKVI_EGD_NETWORK_REPORT":
								ObjectType.AddRange(new string[]{ "EGD_PAGE" , "EGD_EXCHANGE" , "EGD_VAR" , "EGD_CONNECTED_VAR" , "REPORT_EXTRA_FIELDS"  });

								ArrayList egdvars = new ArrayList();							


								foreach (IEgdVariable egdVar in device.Symbols.FlatList(typeof(IEgdVariable)))
								{
									IEgdExchange egdExch = egdVar.Exchange;

									reportExtraFields = new ReportExtraFields(egdExch.SignatureMajor.ToString(),
										egdExch.SignatureMinor.ToString() ,true );

									ObjectGroup egdVarOg = new ObjectGroup(null, egdVar.Exchange, egdVar,egdVar.ConnectedVariable,reportExtraFields);
									egdvars.Add(egdVarOg);
								}
								retSource = egdvars;
								break;
							// One row per enumeration of each program variable that has
							// enumerations. Only the first row of a variable carries the variable
							// in the first member. Example: three enumerations give (var, e1,
							// var), (null, e2, var), (null, e3, var), so the variable's cells
							// appear once.
							case "MARKVI_ENUMERATION_LIST":
								ObjectType.AddRange(new string[]{ "MARKVI_SIGNAL" , "ENUMS" , "SIGNAL_LOC"  });

								ArrayList enums = new ArrayList();
								bool isHead = false;
								foreach (IControllerVariable var in device.Symbols.GlobalList)
								{
									if (var.LocalVariable is IProgramVariable)
									{
										IConfigurableSymbol confVar = var as IConfigurableSymbol;
										if ((confVar != null) && confVar.HasEnumerations)
										{
											IEnumerationList enumList = confVar.Enumerations;
											if (enumList != null)
											{
												isHead = true;
												foreach (IEnumeration enm in enumList)
												{
													if (isHead)
													{
														ObjectGroup item = new ObjectGroup(confVar,enm, confVar);
														enums.Add(item);
														isHead = false;
													}
													else
													{
														ObjectGroup item = new ObjectGroup(null,enm, confVar);
														enums.Add(item);
													}
												}
											}
										}
									}
								}
								retSource = enums;
								break;
							// A program variable counts as unused when its child connection list
							// exists and is empty; variables whose ControlConstant is Global are
							// left out.
							case "MARKVI_UNUSED_SIGNAL_LIST":
								ObjectType.AddRange(new string[]{ "MARKVI_SIGNAL" });

								ArrayList usigs = new ArrayList();							
								foreach (IControllerVariable var in device.Symbols.GlobalList)
								{
									if (var.LocalVariable is IProgramVariable)
									{
										if ((var.ChildConnections != null) && (var.ChildConnections.Length <= 0))
										{
									
											if (var.ControlConstant != ControlConstant.Global) // Ignore Global Variables
											{
												ObjectGroup usigvg = new ObjectGroup(var);
												usigs.Add(usigvg);
											}
										}
									}
								}
								retSource = usigs;
								break;
							// Every controller variable backed by a program variable, each with
							// extra fields built from it.
							case "MARKVI_SEC_LANG_REPORT":
								reportExtraFields = null;
								ObjectType.AddRange(new string[]{ "MARKVI_SIGNAL" , "REPORT_EXTRA_FIELDS"});

								ArrayList spgsigs = new ArrayList();							
								foreach (IControllerVariable var in device.Symbols.FlatList(typeof(IControllerVariable)))
								{
									if (var.LocalVariable is IProgramVariable)
									{
										reportExtraFields = new ReportExtraFields(var);

										ObjectGroup secLangVg = new ObjectGroup(var,reportExtraFields);
										spgsigs.Add(secLangVg);
									}
								}
								retSource = spgsigs;
								break;
							// One row per IO point, with its connected variable and extra fields
							// built from its address.
							case "MARKVI_IO_POINT_LIST":
								ObjectType.AddRange(new string[]{ "IO_QNX4_POINT" , "IO_QNX4_POINT_CON_VAR" , "REPORT_EXTRA_FIELDS" });

								ArrayList ioPointVars = new ArrayList();			
	
								foreach (IQnx4Point ioPoint in device.Symbols.FlatList(typeof(IQnx4Point)))
								{
									reportExtraFields = new ReportExtraFields(ioPoint.Address);

									ObjectGroup djIoVg = new ObjectGroup(ioPoint, ioPoint.ConnectedVariable,reportExtraFields);
									ioPointVars.Add(djIoVg);
								}
							
								retSource = ioPointVars;
								break;
							// Walks racks, boards, selected terminal boards and points, and adds a
							// row for each point that is not connected or whose variable has a
							// null or one-element child connection list. Each row's extra fields
							// carry the rack, the board, the connector and slot, and a checkout
							// status derived from the point's screws. A device without IO objects
							// or racks gives null.
							case "MARKVI_UNUSED_IO_REPORT":
								ObjectType.AddRange(new string[]{ "MARKVI_RACK" , "MARKVI_BOARD" , "MARKVI_TB" , "MARKVI_IO_POINT", "MARKVI_SIGNAL", "REPORT_EXTRA_FIELDS" });

								ArrayList unusedIoGroups = new ArrayList();							
								bool anyVerified = false;
								bool anyIncomplete = false;
								bool anyUntested = false;
								IMarkVIIo mkvIo = uppc2.MarkVIIo;
								if (mkvIo == null)
								{
									return null;
								}

								// get instance of racks
								IMarkVIRack [] iRacks = mkvIo.InstancedRacks;
								if (iRacks == null)
								{
									return null;
								}

								foreach (IMarkVIRack iRack in iRacks)
								{

									// go through each rack for boards
									IMarkVIBoard[] boards = iRack.InstancedBoards;
									if (boards != null && boards.Length > 0)
									{
										foreach (IMarkVIBoard board in boards)
										{
											IMarkVITerminalBoard[] iTbs = board.SelectedTerminalBoards;
											if (iTbs != null)
											{
												foreach (IMarkVITerminalBoard tblock in iTbs)
												{
												
													IMarkVIIoPoint[] iPnts = tblock.TerminalBoardPoints;
													if (iPnts != null)
													{
														foreach (IMarkVIIoPoint iPnt in iPnts)
														{
															if ((iPnt.ConnectedVariable == null) || 
																(iPnt.ConnectedVariable.ChildConnections == null) ||
																(iPnt.ConnectedVariable.ChildConnections.Length == 1))
															{
																reportExtraFields = new ReportExtraFields();

																// The rack name test is made before the channel
																// tests, and a channel that matches none of the four
																// cases leaves the rack field unset.
																if(iRack.Name.Trim().ToUpper().Equals("PROTECTIVEVPRO"))
																{
																	reportExtraFields.GetRack("P" ,iRack.RackNumber.ToString());
																}
																else if(iRack.RackChannel.ToString().Equals("RST"))
																{
																	reportExtraFields.GetRack("Q" ,"0");
																}
																else if(iRack.RackChannel.ToString().Equals("R"))
																{
																	reportExtraFields.GetRack("R" ,iRack.RackNumber.ToString());
																}
																else if(iRack.RackChannel.ToString().Equals("S"))
																{
																	reportExtraFields.GetRack("S" ,iRack.RackNumber.ToString());
																}
																else if(iRack.RackChannel.ToString().Equals("T"))
																{
																	reportExtraFields.GetRack("T " ,iRack.RackNumber.ToString());
																}
																reportExtraFields.GetTBName(tblock.Name);
																reportExtraFields.JoinStrings(tblock.Connector ,board.Slot.ToString() ,false);

																IScrew[] screws = iPnt.Screws;
																// Points without screws get the status "Not
																// Applicable" and keep the board name.
																if (screws == null || screws.Length == 0)
																{
																	reportExtraFields.TBName = tblock.Name;
																	reportExtraFields.CheckOutStatus = "Not Applicable"; 																

																	ObjectGroup vsigvg = new ObjectGroup(iRack,board,tblock,iPnt, iPnt.ConnectedVariable,reportExtraFields);
																	unusedIoGroups.Add(vsigvg);
																}
																else
																{
																	// The three flags are reset for each point, since
																	// they are declared outside the rack loop.
																	anyUntested = false;
																	anyVerified = false;
																	anyIncomplete = false;
																	foreach (IScrew screw in screws)
																	{
																		if (screw.CheckoutStatus.ToString().ToUpper().Equals("VERIFIED"))
																		{
																			anyVerified = true;
																		}
																	
																		else if (screw.CheckoutStatus.ToString().ToUpper().Equals("INCOMPLETE"))
																		{
																			anyIncomplete = true;
																		}
																	
																		else if (screw.CheckoutStatus.ToString().ToUpper().Equals("UNTESTED"))
																		{
																			anyUntested = true;
																		}
																	
																	} // for loop of screws.

																	// Worked cases: all screws Verified gives
																	// "Verified"; any Incomplete, or Verified mixed with
																	// Untested, gives "Incomplete"; only Untested gives
																	// "Untested"; screws with none of these three
																	// statuses give "Not Applicable".
																	if (anyVerified == true && 
																		anyIncomplete == false &&
																		anyUntested == false)
																	{
																		reportExtraFields.CheckOutStatus = "Verified";
																	}
																	else if (anyIncomplete == true || 
																		(anyVerified == true && anyUntested == true))
																	{
																		reportExtraFields.CheckOutStatus = "Incomplete";
																	}
																	else if (anyIncomplete == false && 
																		anyVerified == false && anyUntested == true)
																	{
																		reportExtraFields.CheckOutStatus = "Untested";
																	}
																	else 
																	{
																		reportExtraFields.CheckOutStatus = "Not Applicable";
																	}

																	ObjectGroup vsigvg = new ObjectGroup(iRack,board,tblock,iPnt, iPnt.ConnectedVariable,reportExtraFields);
																	unusedIoGroups.Add(vsigvg);
																}
															}
														}
													}
												}
											}
										}
									}
								}
								retSource = unusedIoGroups;
								break;
							// Lists software configuration settings: one row per board-level
							// setting, then one per setting of every connected point that has a
							// configuration group. Each row carries a configuration path. Example:
							// system "Sys", rack 1 on channel R, slot 4 and short name "ABC" give
							// "Sys\HWIO\MarkVIRacks\Rack1R\Slot4:ABC\MarkVISWConfigs".
							case "MARKVI_IO_CONFIG":
								ObjectType.AddRange(new string[]{ "MARKVI_BOARD" , "MARKVI_TB" , "MARKVI_IO_POINT" , "MARKVI_SIGNAL" , "MARKVI_SW_CONFIG" , "REPORT_EXTRA_FIELDS" , "LOCATOR" });

								ArrayList ioConfigGroups = new ArrayList();
								IMarkVIIo mkvIoCfg = uppc2.MarkVIIo;
								if (mkvIoCfg == null)
								{
									return null;
								}

								// get instance of racks
								IMarkVIRack[] iRacksCfg = mkvIoCfg.InstancedRacks;
								if (iRacksCfg == null)
								{
									return null;
								}

								foreach (IMarkVIRack iRack in iRacksCfg)
								{
									// go through each rack for boards
									IMarkVIBoard[] boardArray = iRack.InstancedBoards;

									if (boardArray != null)
									{
										foreach (IMarkVIBoard board in boardArray)
										{
											IMarkVISwConfigGroup boardSwCfgGroup = board.SwConfigGroup;
											IMarkVISwConfig[] boardSwCfgArray = null;

											if (boardSwCfgGroup != null)
											{
												boardSwCfgArray = boardSwCfgGroup.SwConfigs;
												if (boardSwCfgArray != null)
												{
													foreach (IMarkVISwConfig boardSwCfg in boardSwCfgArray)
													{
														reportExtraFields = new ReportExtraFields();
														reportExtraFields.JoinStrings("Slot", board.Slot.ToString(), false);
														reportExtraFields.IOType = "Card Settings";
														reportExtraFields.IOClass = "Card Settings";
														reportExtraFields.ConfigPath = device.TheSystem.Name + "\\HWIO\\MarkVIRacks\\Rack" 
															+ iRack.RackNumber.ToString() + iRack.RackChannel.ToString() + "\\Slot" 
															+ board.Slot.ToString() + ":" + board.ShortName + "\\MarkVISWConfigs"; 

														// Board-level rows leave the terminal board, point
														// and variable members null and hold the setting in
														// two positions.
														ObjectGroup bswcVg = new ObjectGroup(board, null, null, null, boardSwCfg, reportExtraFields, boardSwCfg);
														ioConfigGroups.Add(bswcVg);
													}
												}
											}
											// The same locals are reused for each point's
											// configuration group below.
											boardSwCfgGroup = null;
											boardSwCfgArray = null;

											IMarkVITerminalBoard[] iTbs = board.SelectedTerminalBoards;
											if (iTbs != null)
											{
												foreach (IMarkVITerminalBoard tblock in iTbs)
												{
													IMarkVIIoPoint[] iPnts = tblock.TerminalBoardPoints;
													if (iPnts != null)
													{
														foreach (IMarkVIIoPoint iPnt in iPnts)
														{
															// Points without a connected variable are left out,
															// even when they have settings.
															if (iPnt.ConnectedVariable != null)
															{
																if (iPnt.SwConfigGroup != null)
																{
                                                                    IMarkVISwConfigGroup pointSwCfgGroup = iPnt.SwConfigGroup;
                                                                    boardSwCfgGroup = pointSwCfgGroup;
                                                                    boardSwCfgArray = pointSwCfgGroup.SwConfigs;
                                                                    if (boardSwCfgArray != null)
																	{
																		foreach (IMarkVISwConfig psc in boardSwCfgArray)
																		{
																			// Check UIP907 for Temperature (TTCU)
																			if (tblock.Name.ToUpper().Equals("POWERMONITOR"))
																			{
																				// Boards named "POWERMONITOR" get the fixed "Card
																				// Settings" type and class; other boards take them
																				// from the point name.
																				reportExtraFields = new ReportExtraFields();
																				reportExtraFields.JoinStrings("Slot", board.Slot.ToString(), false);
																				reportExtraFields.TBName = tblock.Name;
																				reportExtraFields.IOType = "Card Settings";
																				reportExtraFields.IOClass = "Card Settings";
																				reportExtraFields.ConfigPath = device.TheSystem.Name +
																					"\\HWIO\\MarkVIRacks\\Rack" + iRack.RackNumber.ToString() + iRack.RackChannel.ToString() + 
																					"\\Slot" + board.Slot.ToString() + ":" + board.ShortName + "\\" + tblock.Connector + ":" + 
																					tblock.Name + "\\" + iPnt.Name + "\\MarkVISWConfigs"; 

																				ObjectGroup ioGrpCfg = new ObjectGroup(board, tblock, iPnt, iPnt.ConnectedVariable, psc, reportExtraFields, psc);

																				ioConfigGroups.Add(ioGrpCfg);
																			}
																			else
																			{
																				reportExtraFields = new ReportExtraFields();
																				reportExtraFields.JoinStrings("Slot", board.Slot.ToString(), false);
																				reportExtraFields.GetTBName(tblock.Name);
																				reportExtraFields.IOType = iPnt.Name;
																				reportExtraFields.GetIOClass(iPnt.Name);
																				reportExtraFields.ConfigPath = device.TheSystem.Name +
																					"\\HWIO\\MarkVIRacks\\Rack" + iRack.RackNumber.ToString() + iRack.RackChannel.ToString() + 
																					"\\Slot" + board.Slot.ToString() + ":" + board.ShortName + "\\" + tblock.Connector + ":" + 
																					tblock.Name + "\\" + iPnt.Name + "\\MarkVISWConfigs"; 
																				ObjectGroup ioGrpCfg = new ObjectGroup(board, tblock, iPnt, iPnt.ConnectedVariable, psc, reportExtraFields, psc);

																				ioConfigGroups.Add(ioGrpCfg);
																			}
																		}
																	}																
																}
															}
														}
													}
												}
											}
										}
									}
								}

								retSource = ioConfigGroups;
								break;
							// One row per global variable with its tuning fields rendered as text.
							// Several casts to IConfigurableSymbol assume every global variable
							// implements it.
							case "MARKVI_SIGNAL_CONFIG_LIST":
								reportExtraFields = null;
								ArrayList signalTunings = new ArrayList();
								ObjectType.AddRange(new string[]{ "GLOBALVARIABLE" , "REPORT_EXTRA_FIELDS"  });

								foreach (IControllerVariable var in device.Symbols.GlobalList)
								{
									reportExtraFields = new ReportExtraFields(var);
									reportExtraFields.IsUsedByCode = (var.IsAnyConnectionUsedInCode.ToString());
									reportExtraFields.IsArray = ((IConfigurableSymbol)var).IsArray.ToString();
									reportExtraFields.DisplayLimitsEnable = System.Convert.ToString(var.HasDisplayHigh || var.HasDisplayLow);
									reportExtraFields.DisplayHigh = System.Convert.ToString(var.DisplayHigh);
									reportExtraFields.DisplayLow = System.Convert.ToString(var.DisplayLow);
									reportExtraFields.HasEntryLowLimit = System.Convert.ToString(((IConfigurableSymbol)var).HasEntryLowLimit);
									reportExtraFields.EntryLowLimit = System.Convert.ToString(((IConfigurableSymbol)var).EntryLowLimit);
									reportExtraFields.HasEntryHighLimit = System.Convert.ToString(((IConfigurableSymbol)var).HasEntryHighLimit);
									reportExtraFields.EntryHighLimit = System.Convert.ToString(((IConfigurableSymbol)var).EntryHighLimit);

									// -1 marks an unset deadband in this code's checks.
									double varShortDB = var.ShortTermDeadband;
									double varLongDB = var.LongTermDeadband;

									// Deadband is enabled when either value is set: short -1 and
									// long 2.5 gives "True".
									if ((varShortDB != -1) || (var.LongTermDeadband != -1))
									{
										reportExtraFields.DeadBandEnable = "True";
									}
									else
									{
										reportExtraFields.DeadBandEnable = "False";
									}

									// The larger of the two values is shown: short -1 and long 2.5
									// gives "2.5", short 1 and long 3 gives "3", and both -1 gives
									// "N/A".
									if ((varShortDB != -1) || (varLongDB != -1))
									{
										reportExtraFields.DeadBand = System.Convert.ToString(Math.Max(varShortDB, varLongDB));
									}
									else if ((varShortDB == -1) && (varLongDB == -1))
									{
										reportExtraFields.DeadBand = "N/A";
									}

									ObjectGroup vg = new ObjectGroup(var,reportExtraFields);
									signalTunings.Add(vg);

								}
								retSource = signalTunings;
								break;
							// Walks racks, boards, terminal boards and points, and produces one
							// row per screw, jumper or sense position of each point. Each row also
							// carries the point's scale and its used or unused state. Extra
							// circuits of each terminal board then add rows in the same way.
							case "MARKVI_IO_REPORT":
								ObjectType.AddRange(new string[]{ "MARKVI_BOARD" , "MARKVI_TB" , "MARKVI_IO_POINT" , "MARKVI_SIGNAL" , "MARKVI_SW_CONFIG_IO_CHECK_OUT" , "MARKVI_SCREWS" , "JUMPERS" , "SENSE" , "MARKVI_SCALE" , "REPORT_EXTRA_FIELDS" });

								ArrayList usedIoGroups = new ArrayList();	

								// Need to get ALL the scales.
								Hashtable scaleTable = new Hashtable();
								// All format specifications are first put in a table keyed by
								// name; Hashtable.Add throws if two of them share a name.
								IFormatSpecificationSetList flist = ((ISystemComponent) device).TheSystem.FormatSpecificationSets; 
								// outer for loop.  go through the list of formatspecificationsetlist.
								foreach ( IFormatSpecificationSet fset in flist)
								{	// inner for loop goes through one set of scales at a time.
									foreach ( IFormatSpecification fs in fset)
									{
										scaleTable.Add(fs.Name, fs);
									}
								}

								mkvIo = uppc2.MarkVIIo;
								if (mkvIo == null)
								{
									return null;
								}

								// get instance of racks
								iRacks = mkvIo.InstancedRacks;
								if (iRacks == null)
								{
									return null;
								}
								
								foreach (IMarkVIRack iRack in iRacks)
								{
									// go through each rack for boards
									IMarkVIBoard[] boards = iRack.InstancedBoards;
									
									if (boards != null)
									{
										foreach (IMarkVIBoard board in boards)
									
										{
											IMarkVITerminalBoard[] iTbs = board.SelectedTerminalBoards;
											if (iTbs != null)
											{
												foreach (IMarkVITerminalBoard tblock in iTbs)
												{
												
													IMarkVIIoPoint[] iPnts = tblock.TerminalBoardPoints;
													if (iPnts != null)
													{
														ArrayList screws = new ArrayList();
														ArrayList jumpers = new ArrayList();
														ArrayList senses = new ArrayList();
														
														// The screw, jumper and sense lists are reused for
														// each point and refilled from that point's arrays.
														foreach (IMarkVIIoPoint iPnt in iPnts)
														{
															screws.Clear();
															jumpers.Clear();
															senses.Clear();

															if (iPnt.Screws != null)
															{
																screws.AddRange(iPnt.Screws);
															}
															if (iPnt.Jumpers != null)
															{
																jumpers.AddRange(iPnt.Jumpers);
															}
															if (iPnt.Senses != null)
															{
																senses.AddRange(iPnt.Senses);
															}

															// A scale is attached only when the connected
															// variable names a format specification that exists
															// in the table.
															IFormatSpecification fs = null;
															if ((iPnt.ConnectedVariable != null) &&
																(iPnt.ConnectedVariable.FormatSpecification != null) &&
																(iPnt.ConnectedVariable.FormatSpecification.Trim().Length > 0) &&
																scaleTable.Contains(iPnt.ConnectedVariable.FormatSpecification))
															{
																fs = (IFormatSpecification) scaleTable[iPnt.ConnectedVariable.FormatSpecification];
															}

															// Create a new object for each time a screw, jumper or no screw
															if (senses.Count != 0 || jumpers.Count != 0 || screws.Count != 0)
															{
																// Row count is the largest of the three lists: 3
																// screws, 1 jumper and 0 senses give 3 rows; the
																// jumper appears only on row 0 and senses are null.
																// A point with none of the three gives no row.
																int lim = Math.Max(System.Math.Max(System.Math.Max(1, 
																	senses.Count), jumpers.Count),screws.Count);	
																
																for (int i=0;i< lim; i++)
																{
																	reportExtraFields = new ReportExtraFields();
																	reportExtraFields.GetTBName(tblock.Name);
																	
																	if(iRack.Name.Trim().ToUpper().Equals("PROTECTIVEVPRO"))
																	{
																		reportExtraFields.GetRack("P" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("RST"))
																	{
																		reportExtraFields.GetRack("Q" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("R"))
																	{
																		reportExtraFields.GetRack("R" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("S"))
																	{
																		reportExtraFields.GetRack("S" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("T"))
																	{
																		reportExtraFields.GetRack("T" ,iRack.RackNumber.ToString());
																	}
	
																	reportExtraFields.JoinStrings(tblock.Connector ,board.Slot.ToString() ,false);

																	

																	// A point counts as "Used" when its variable has
																	// more than one child connection.
																	if(iPnt.ConnectedVariable != null)
																	{
                                                                        if (iPnt.ConnectedVariable.ChildConnections.Length > 1)
                                                                        {
                                                                            reportExtraFields.Used = "Used";
                                                                        }
                                                                        else
                                                                        {
                                                                            reportExtraFields.Used = "Unused";
                                                                        }
                                                                    }
																	else
																	{
																		reportExtraFields.Used = "Unused";
																	}

																	//Get raw unit created. Firstly, 1 bit input type selector nedds to be searched.
																	bool oneBitInputFound = false;
																	// The first software setting named "InputType"
																	// supplies the raw unit, and the scan stops there.
																	if ((iPnt.SwConfigGroup != null) && (iPnt.SwConfigGroup.SwConfigs != null)) //within the SwConfigGroup get the SwConfigs
																	{
																		foreach (IMarkVISwConfig swConfg in iPnt.SwConfigGroup.SwConfigs) //Within the SwConfig there are several
																		{
																			if (swConfg.Name.Equals("InputType"))		//discover if it is Input Type Selector
																			{
																				reportExtraFields.GetRawUnit(swConfg.Value);	//Get the value associated to it.
																				oneBitInputFound = true;
																			}
																			if (oneBitInputFound)
																				break;
																		}
																	}
																	//Check if there are jumpers
																	if(jumpers != null && i < jumpers.Count && jumpers[i] != null)
																	{
																		IJumper jmpr = (IJumper)jumpers[i];
																		reportExtraFields.GetCardJumpers(jmpr.Name,jmpr.SelectedValue);	//Get the name and value associated to it.
																	} 
																	
																	// The i-th screw, jumper and sense share a row;
																	// lists shorter than the row count contribute null.
																	ObjectGroup vsigvg = new ObjectGroup(board, tblock, iPnt, iPnt.ConnectedVariable,
																		iPnt.SwConfigGroup, 
																		(screws.Count > i ? screws[i] :
																		null), (jumpers.Count > i ? jumpers[i] : null),
																		(senses.Count > i ? senses[i] : null), fs, reportExtraFields);
																	usedIoGroups.Add(vsigvg);
																}
															}
														}

                                                        // Extra circuits get rows for their screws and
                                                        // jumpers, with no variable, configuration, sense or
                                                        // scale.
                                                        IExtraCircuit[] ExtraCircuits = tblock.ExtraCircuits;

														foreach (IExtraCircuit extraCircuits in ExtraCircuits)
														{
															screws.Clear();
															jumpers.Clear();
															
															if (extraCircuits.Screws != null)
															{
																screws.AddRange(extraCircuits.Screws);
															}

															if (extraCircuits.Jumpers != null)
															{
																jumpers.AddRange(extraCircuits.Jumpers);
															}

															if (screws.Count != 0 || jumpers.Count != 0)
															{
																// Row count is the larger of the jumper and screw
																// counts, and at least 1.
																int lim = Math.Max(System.Math.Max(System.Math.Max(1, 
																	jumpers.Count), screws.Count), screws.Count);	
																
																for (int i=0;i< lim; i++)
																{
																	reportExtraFields = new ReportExtraFields();
																	reportExtraFields.GetTBName(tblock.Name);
																	
																	if(iRack.Name.Trim().ToUpper().Equals("PROTECTIVEVPRO"))
																	{
																		reportExtraFields.GetRack("P" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("RST"))
																	{
																		reportExtraFields.GetRack("Q" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("R"))
																	{
																		reportExtraFields.GetRack("R" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("S"))
																	{
																		reportExtraFields.GetRack("S" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("T"))
																	{
																		reportExtraFields.GetRack("T" ,iRack.RackNumber.ToString());
																	}
	
																	reportExtraFields.JoinStrings(tblock.Connector ,board.Slot.ToString() ,false);

																	if(jumpers != null && i < jumpers.Count && jumpers[i] != null)
																	{
																		IJumper jmpr = (IJumper)jumpers[i];
																		reportExtraFields.GetCardJumpers(jmpr.Name,jmpr.SelectedValue);	
																	} 

																	ObjectGroup vsigvg = new ObjectGroup(board, tblock, extraCircuits, null,
																		null, 
																		(screws.Count > i ? screws[i] :
																		null), (jumpers.Count > i ? jumpers[i] : null),
																		null, null, reportExtraFields);
																	usedIoGroups.Add(vsigvg);
																}
															}
														}
													}						
												}
											}
										}
									}
								}
								retSource = usedIoGroups;
								break;
							// Same row shape as the IO report, but the scale is found by scanning
							// the format specification sets for each point instead of through a
							// name table.
							case "MARKVI_IO_CHECKOUT":
								ObjectType.AddRange(new string[]{ "MARKVI_BOARD" , "MARKVI_TB" , "MARKVI_IO_POINT" , "MARKVI_SIGNAL" , "MARKVI_SW_CONFIG_IO_CHECK_OUT" , "MARKVI_SCREWS" , "JUMPERS" , "SENSE", "MARKVI_SCALE" , "REPORT_EXTRA_FIELDS" });

								ArrayList scIoGroups = new ArrayList();	
								specs = ((ISystemComponent) device).TheSystem.FormatSpecificationSets; 
								mkvIo = uppc2.MarkVIIo;

								if (mkvIo == null)
								{
									return null;
								}

								// get instance of racks
								iRacks = mkvIo.InstancedRacks;
								if (iRacks == null)
								{
									return null;
								}

								foreach (IMarkVIRack iRack in iRacks)
								{
									// go through each rack for boards
									IMarkVIBoard[] boards = iRack.InstancedBoards;

									if (boards != null && boards.Length != 0)
									{
										foreach (IMarkVIBoard board in boards)
										{
											IMarkVITerminalBoard[] iTbs = board.SelectedTerminalBoards;
											if (iTbs != null)
											{
												foreach (IMarkVITerminalBoard tblock in iTbs)
												{
													IMarkVIIoPoint[] iPnts = tblock.TerminalBoardPoints;
													if (iPnts != null)
													{
														ArrayList screws = new ArrayList();
														ArrayList jumpers = new ArrayList();
														ArrayList senses = new ArrayList();
														ArrayList swConfigs = new ArrayList();
														
														foreach (IMarkVIIoPoint iPnt in iPnts)
														{
															screws.Clear();
															jumpers.Clear();
															senses.Clear();
															
															if (iPnt.Screws != null)
															{
																screws.AddRange(iPnt.Screws);
															}
															if (iPnt.Jumpers != null)
															{
																jumpers.AddRange(iPnt.Jumpers);
															}
															if (iPnt.Senses != null)
															{
																senses.AddRange(iPnt.Senses);
															}
															if (iPnt.SwConfigGroup != null)
															{
																swConfigs.AddRange(iPnt.SwConfigGroup.SwConfigs);
															}

															// The first specification whose name equals the
															// variable's format specification is used, and both
															// loops stop there; an unconnected point gets no
															// scale.
															IFormatSpecification fs = null;
															bool scaleMatch = false;
															foreach ( IFormatSpecificationSet spec in specs)
															{
																foreach ( IFormatSpecification fsp in spec)
																{ 
																	if (iPnt.ConnectedVariable != null && 
																		fsp.Name == iPnt.ConnectedVariable.FormatSpecification)
																	{
																		fs = fsp;
																		scaleMatch = true;
																	}
																	if (scaleMatch)
																	{
																		break;
																	}
																}
																if (scaleMatch)
																{
																	break;
																}
															}

															// Create a new object for each time a screw, jumper or no screw
															if (senses.Count != 0 || jumpers.Count != 0 || screws.Count != 0)
															{
																// Same rule as the IO report: the largest of the
																// three counts, and no row for a point with no
																// screws, jumpers or senses.
																int lim = Math.Max(System.Math.Max(System.Math.Max(1, 
																	senses.Count), jumpers.Count), screws.Count);	
																
																for (int i=0;i< lim; i++)
																{
																	reportExtraFields = new ReportExtraFields();
																	
																	if(iRack.Name.Trim().ToUpper().Equals("PROTECTIVEVPRO"))
																	{
																		reportExtraFields.GetRack("P" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("RST"))
																	{
																		reportExtraFields.GetRack("Q" ,"0");
																	}
																	else if(iRack.RackChannel.ToString().Equals("R"))
																	{
																		reportExtraFields.GetRack("R" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("S"))
																	{
																		reportExtraFields.GetRack("S" ,iRack.RackNumber.ToString());
																	}
																	else if(iRack.RackChannel.ToString().Equals("T"))
																	{
																		reportExtraFields.GetRack("T " ,iRack.RackNumber.ToString());
																	}
																	reportExtraFields.JoinStrings(tblock.Connector ,board.Slot.ToString() ,false);

																	if(jumpers != null && i < jumpers.Count && jumpers[i] != null)
																	{
																		IJumper jmpr = (IJumper)jumpers[i];
																		reportExtraFields.GetCardJumpers(jmpr.Name,jmpr.SelectedValue);	
																	} 

																	ObjectGroup ioCkGrp = new ObjectGroup(board, tblock, iPnt, iPnt.ConnectedVariable,
																		iPnt.SwConfigGroup, 
																		(screws.Count > i ? screws[i] :
																		null), (jumpers.Count > i ? jumpers[i] : null),
																		(senses.Count > i ? senses[i] : null),
																		fs, reportExtraFields);
																	scIoGroups.Add(ioCkGrp);

																}
															}													
														}
													}
												}
											}
										}
									}
								}
								retSource = scIoGroups;
								break;
							// One row per connected point whose settings include "SeqOfEvents" set
							// to "Enable"; the inner break keeps it to one row even if the setting
							// is listed twice.
							case "MARKVI_SOELIST":
								ArrayList sois = new ArrayList();
								ObjectType.AddRange(new string[]{ "MARKVI_IO_POINT" , "MARKVI_SIGNAL"  });

								// get io.markviio
								mkvIo = uppc2.MarkVIIo;
								if (mkvIo == null)
								{
									return null;
								}

								// get instance of racks
								iRacks = mkvIo.InstancedRacks;
								if (iRacks == null)
								{
									return null;
								}
								foreach (IMarkVIRack iRack in iRacks)
								{
									// go through each rack for boards
									IMarkVIBoard[] boards = iRack.InstancedBoards;

									if (boards != null && boards.Length > 0)
									{
										foreach (IMarkVIBoard board in boards)
										{
											// go through each board for tb

											IMarkVITerminalBoard[] iTbs = board.SelectedTerminalBoards;
											if (iTbs != null)
											{
												foreach (IMarkVITerminalBoard tblock in iTbs)
												{
												
													IMarkVIIoPoint[] iPnts = tblock.TerminalBoardPoints;
													if (iPnts != null)
													{
														foreach (IMarkVIIoPoint iPnt in iPnts)
														{
															if ((iPnt.ConnectedVariable != null) &&
																(iPnt.SwConfigGroup != null) &&
																(iPnt.SwConfigGroup.SwConfigs != null))
															{
																// Need to find the SOE switch config
																foreach (IMarkVISwConfig swCfgPnt in iPnt.SwConfigGroup.SwConfigs)
																{
																	if (swCfgPnt.Name.Equals("SeqOfEvents") &&
																		swCfgPnt.Value.Equals("Enable"))
																	{

																		ObjectGroup soeOg = new ObjectGroup(iPnt, 
																			iPnt.ConnectedVariable);
																		sois.Add(soeOg);
																		break;
																	}
																}
															}
														}
					
													}
												}
											}
										}
									}
								}
								retSource = sois;
								break;
						}
						break;
					// Device types in this group share the sources below, and Source is compared
					// exactly as stored.
					case "EX2100ST":
					case "MARKVIE":
                    case "MARKVIES":
                    case "MARKSTAT":
                    case "EX2100E":
                    case "LS2100E":
                    {
						switch(Source)
						{
							// One single-member group per symbol produced by flattening the
							// device's symbol tree.
							case "SYMBOLLIST":
								ArrayList symbols = new ArrayList();
								ObjectType.AddRange(new string[]{ "SYMBOL" });

								SymbolListFlattener variableList = new SymbolListFlattener(device.Symbols, typeof(ISymbol));
								foreach (ISymbol variable in variableList)
								{
									ObjectGroup vsigvg = new ObjectGroup(variable);
									symbols.Add(vsigvg);
								}
								retSource = symbols;
								break;
							// Global-scope controller variables with the same four local variable
							// kinds as the alarm list. Each gets extra fields for whether it is
							// written, read, connected to IO and intrinsic, plus its units.
							case "GLOBALLIST":
								sg = new ArrayList();
								ObjectType.AddRange(new string[]{ "GLOBALVARIABLE" , "REPORT_EXTRA_FIELDS"  });

								SymbolListFlattener varConfigList = new SymbolListFlattener(device.Symbols, typeof(IControllerVariable));
								foreach (IControllerVariable var in varConfigList)
								{
									if (var.Scope == Scope.Global) // Ignore Program Variables
									{
										if (var.LocalVariable is IPinVariable  ||  var.LocalVariable is IProgramVariable ||  var.LocalVariable is IAclDpmVariable  ||  var.LocalVariable is IVmeIoVariable)
										{

											reportExtraFields = new ReportExtraFields();
											// A variable whose ControlConstant is Global counts as
											// written even when not otherwise written.
											if (var.IsWritten || var.ControlConstant == ControlConstant.Global)
											{
												reportExtraFields.IsWritten = "True";
											}
											else
											{
												reportExtraFields.IsWritten = "False";
											}
											
											IVariable[] iPeers =  ((IVariable)var).AllConnections;
											bool foundEgdVar = false;
											bool isIO = false;
											bool usedInCode = false;
											bool isReaderEgdOrIO = false;
											if (iPeers != null && var.IsAnyConnectionUsedInCode == false)
											{
												if (iPeers.Length == 0 || iPeers.Length == 1 || iPeers.Length == 2)
												{
													isReaderEgdOrIO = false;
												}
											}
											// Reads are only looked for when a variable has more
											// than two connections. It then counts as read if a
											// peer is an EGD variable while this variable has
											// write access, if a peer is a distributed IO point
											// moving data between backplane and CPU, or if any
											// connection is used in code.
											if (((IVariable)var).AllConnections != null && ((IVariable)var).AllConnections.Length > 2)
											{
												foreach (IVariable pv in iPeers)
												{
													if (pv != null)
													{
														if (pv is IEgdVariable)
														{
															IEgdVariable egdVar = pv as IEgdVariable;
															if (egdVar != null && var.Access == Access.Write)
															{
																foundEgdVar = true;
																break;
															}
														}
														// Distributed IO peers are recognised by the
														// namespace in their runtime type name, not by an
														// interface.
														if (pv.GetType().ToString().IndexOf("QuataTro.Config.IO.Distributed") != -1) //Is IO connection
														{
															if (pv as IPoint != null)
															{	
																IPoint pt = pv as IPoint;
																if (pt != null)
																{
																	if (pt.IOTypeDir == IOTypeDirs.Backplane_To_CPU || pt.IOTypeDir == IOTypeDirs.CPU_To_Backplane)
																	{
																		isIO = true;
																		break;
																	}
																}
															}
														}
													}
												}
												
												if (var.IsAnyConnectionUsedInCode == true)
												{
													usedInCode = true;
												}
												else
												{
													usedInCode = false;
												}

												if (foundEgdVar || isIO || usedInCode)
												{
													isReaderEgdOrIO = true;
												}

											}
											// With two or fewer connections isReaderEgdOrIO stays
											// false, so IsRead is "False".
											if(isReaderEgdOrIO)
											{
												reportExtraFields.IsRead = "True";
											}
											else if(!isReaderEgdOrIO)
											{
												reportExtraFields.IsRead = "False";
											}

											// if no units look at format spec for Units
											if (var.Units == "" || var.Units == null)
											{
												// Empty units fall back to the units display string
												// of the named format specification; a specification
												// that is not found, or has an empty string, leaves
												// Units unset.
												if (var.FormatSpecification != "")
												{
													IFormatSpecification dFS1 =
														((ISystemComponent) device).TheSystem.FormatSpecificationSets.GetFormatSpecification(((IVariable)var).FormatSpecification);

													if (dFS1 != null)
													{
														if (dFS1.UnitsDisplayString != "")
														{
															reportExtraFields.Units = dFS1.UnitsDisplayString;
														}
													}
												}
												else
												{
													reportExtraFields.Units = var.Units;
												}
											}
											else
											{
												reportExtraFields.Units = var.Units;
											}
											
											// see if variable is connected to I/O
											IVariable[] intConn = ((IVariable)var).AllConnections;

											// Connected to IO means at least one of two or more
											// connections has a runtime type in the distributed IO
											// namespace; a single connection gives "False".
											if (intConn != null && intConn.Length > 1)
											{
												bool isInputOutput = false;
												foreach (IVariable v in intConn)
												{
													if (v != null)
													{
														if (v.GetType().ToString().IndexOf("QuataTro.Config.IO.Distributed") != -1) //Is IO connection
														{
															isInputOutput = true;
															break;
														}
														else
															isInputOutput = false;
													}
												}

												if (isInputOutput)
												{
													reportExtraFields.IsConnectedToIO = "True";
												}
												else if(!isInputOutput)
												{
													reportExtraFields.IsConnectedToIO = "False";
												}

											}
											else
											{
												reportExtraFields.IsConnectedToIO = "False";
											}

											if (var.IsIntrinsic)
											{
												reportExtraFields.IsIntrinsic = "True";
											}
											else
											{
												reportExtraFields.IsIntrinsic = "False";
											}

											ObjectGroup vsigvg = new ObjectGroup(var,reportExtraFields);
											sg.Add(vsigvg);
										}
									}
								}
								retSource = sg;
								break;
							// Same row layout as the MARKVI EGD report: exchange, variable and
							// connected variable, with the signatures in the extra fields.
							case "EGD_NETWORK_REPORT":
								ObjectType.AddRange(new string[]{ "EGD_PAGE" , "EGD_EXCHANGE" , "EGD_VAR" , "EGD_CONNECTED_VAR" , "REPORT_EXTRA_FIELDS" });
							 
								ArrayList egdvars2 = new ArrayList();
							
								foreach (IEgdVariable egdVar in device.Symbols.FlatList(typeof(IEgdVariable)))
								{
									IEgdExchange egdExch = egdVar.Exchange;

									reportExtraFields = new ReportExtraFields(egdExch.SignatureMajor.ToString(),
										egdExch.SignatureMinor.ToString() ,true );

									ObjectGroup egdVarOg = new ObjectGroup(null, egdVar.Exchange, egdVar,((IVariable)egdVar).ConnectedVariable,reportExtraFields);
									egdvars2.Add(egdVarOg);
								}
								retSource = egdvars2;
								break;
							// Every global variable with its units, using the same
							// format-specification fallback as the global list.
							case "VARCONFIGLIST":
								ArrayList varConfigs1 = new ArrayList();
								ObjectType.AddRange(new string[]{ "GLOBALVARIABLE" , "REPORT_EXTRA_FIELDS"  });


								foreach (IControllerVariable var in device.Symbols.GlobalList)
								{
									reportExtraFields = new ReportExtraFields();

									if (var.Units == "" || var.Units == null)
									{
										if (var.FormatSpecification != "")
										{
											IFormatSpecification dFS1 =
												((ISystemComponent) device).TheSystem.FormatSpecificationSets.GetFormatSpecification(((IVariable)var).FormatSpecification);
											if (dFS1 != null)
											{
												if (dFS1.UnitsDisplayString != "")
												{
													reportExtraFields.Units = dFS1.UnitsDisplayString;
												}
											}
										}
										else
										{
											reportExtraFields.Units = var.Units;
										}
									}
									else
									{
										reportExtraFields.Units = var.Units;
									}
									ObjectGroup varConfigVg = new ObjectGroup(var,reportExtraFields);
									varConfigs1.Add(varConfigVg);
								}
								retSource = varConfigs1;
								break;
							// Alarm rows come from all flattened variables except EGD reference
							// variables, and include alarm sub-variables even when they are not
							// flagged as alarms.
							case "ALARMLIST":
								ArrayList alrms1 = new ArrayList();
								ObjectType.AddRange(new string[]{ "GLOBALVARIABLE"  });

								SymbolListFlattener alarmList = new SymbolListFlattener(device.Symbols, typeof(IVariable));
								foreach (IVariable var in alarmList)
								{
									if (!(var is IEgdRefVariable)) // skip reference variables
									{
										if (var.IsAlarm == true)
										{
											ObjectGroup alrmvg1 = new ObjectGroup(var);
											alrms1.Add(alrmvg1);
										}
                                        else if (var is IAlarmSubVariable)
                                        {
                                            ObjectGroup alrmvg1 = new ObjectGroup(var);
                                            alrms1.Add(alrmvg1);
                                        }
                                    }
								}
								retSource = alrms1;
								break;
							case "HOLDLIST":
								ArrayList holds1 = new ArrayList();
								ObjectType.AddRange(new string[]{ "GLOBALVARIABLE"  });

								SymbolListFlattener holdsList = new SymbolListFlattener(device.Symbols, typeof(IVariable));

								foreach (IVariable var in holdsList)
								{
									// Display-only variables are skipped; each remaining variable
									// is treated as a controller variable and must be one, because
									// the as-cast result is dereferenced.
									if (!(var is IDspVariable)) // skip display-only variables
									{
										IControllerVariable ctrlVar = var as IControllerVariable;
										if ((ctrlVar.LocalVariable is IPinVariable ||  ctrlVar.LocalVariable is IProgramVariable))
										{
											if (ctrlVar.IsHold == true)
											{
												ObjectGroup holdvg1 = new ObjectGroup(ctrlVar);
												holds1.Add(holdvg1);
											}
										}
									}
								}
								retSource = holds1;
								break;
							case "EVENTLIST":
								ArrayList ltchs1 = new ArrayList();
								ObjectType.AddRange(new string[]{ "GLOBALVARIABLE"  });

								SymbolListFlattener eventList = new SymbolListFlattener(device.Symbols, typeof(IVariable));
								foreach (IVariable var in eventList)
								{
									if (!(var is IDspVariable)) // skip display-only variables
									{
										IControllerVariable ctrlVar = var as IControllerVariable;
										if (ctrlVar.LocalVariable is IPinVariable ||  ctrlVar.LocalVariable is IProgramVariable ||  ctrlVar.LocalVariable is IAclDpmVariable ||  ctrlVar.LocalVariable is IVmeIoVariable)
										{
											if (ctrlVar.IsEvent == true)
											{
												ObjectGroup latchvg = new ObjectGroup(ctrlVar);
												ltchs1.Add(latchvg);
											}
										}
									}								}
								retSource = ltchs1;
								break;
							// One row for every flattened variable, with no filtering.
							case "VARIABLELIST":
								ArrayList allVars = new ArrayList();
								ObjectType.AddRange(new string[]{ "VARIABLE" });

								SymbolListFlattener variableNvList = new SymbolListFlattener(device.Symbols, typeof(IVariable));
								foreach (IVariable var in variableNvList)
								{
									ObjectGroup vsigvg = new ObjectGroup(var);
									allVars.Add(vsigvg);
								}
								retSource = allVars;
								break;
							// Only controller variables flagged as non-volatile are listed.
							case "NOVRAMLIST":
								ArrayList nvrms = new ArrayList();
								ObjectType.AddRange(new string[]{ "VARIABLE" });

								SymbolListFlattener novRamVariableList = new SymbolListFlattener(device.Symbols, typeof(IVariable));
								foreach (IVariable var in novRamVariableList)
								{
									if ((var is IControllerVariable) && ((IControllerVariable)var).IsNovRam)
									{
										ObjectGroup novramvg = new ObjectGroup(var);
										nvrms.Add(novramvg);
									}
								}
								retSource = nvrms;
								break;
							// All four IO sources share the module walk. A module with ports adds
							// groups for each port that holds an embedded LAN module, and ports
							// without one add nothing. A module without ports adds groups for
							// itself. CreateIoObjectGroup then shapes the rows by Source.
							case IOLIST:
							case IOCHECKOUTLIST:
							case "TERMINALBOARDLIST":
                            case "LANMODULELIST":
								if ( device == null)
								{
									return null;
								}
								ArrayList distIO = new ArrayList();
								ObjectType.AddRange(new string[]{ "LANMODULE" , "TERMINALBOARD" , "POINT" , "SCREW" , "JUMPER" , "SENSE" , "VARIABLE" , "PARAMETER" , "PORT" , "SUBASSEMBLY" });
								IDistributedIO distributedIO = device.DistributedIO;

								IList lanModules = distributedIO.LanModules;
								foreach (ILanModule item in lanModules)
								{
									// When a module has ports but none of them holds a LAN module,
									// nothing is added for that module.
									if (item.Ports != null && item.Ports.Length > 0)
									{
										foreach (IPort pt in item.Ports)
										{
											if (pt.InsertedModule != null && pt.InsertedModule is ILanModule)
											{
												ILanModule embeddedLm = pt.InsertedModule as ILanModule;
												CreateIoObjectGroup(ref distIO, item, pt, embeddedLm);
											}
										}
									}
									else
									{
										CreateIoObjectGroup(ref distIO, item);
									}
								}
								retSource = distIO;
		
								break;
							// Same module and port walk as the IO lists, but rows are built by
							// CreateParamObjectGroup, one per parameter.
							case PARAMETERLIST:

								if ( device == null)
								{
									return null;
								}

								ArrayList distPar = new ArrayList();
								ObjectType.AddRange(new string[]{ "LANMODULE" , "TERMINALBOARD" , "POINT" , "VARIABLE" , "PARAMETERGROUP" , "PARAMETERATTRIB" , "SERVOVALVEMAINTENANCE" , "PORT" , "SUBASSEMBLY" , "REPORT_EXTRA_FIELDS" });

								distributedIO = device.DistributedIO;

								lanModules = distributedIO.LanModules;
								foreach (ILanModule item in lanModules)
								{
									if (item.Ports != null && item.Ports.Length > 0)
									{
										foreach (IPort pt in item.Ports)
										{
											if (pt.InsertedModule != null && pt.InsertedModule is ILanModule)
											{
												ILanModule embeddedLm = pt.InsertedModule as ILanModule;
												CreateParamObjectGroup(ref distPar, item, pt, embeddedLm);
											}
										}
									}
									else
									{
										CreateParamObjectGroup(ref distPar, item);
									}
								}
								retSource = distPar;

								break;
							// Flat program list of this device family: each program's top user
							// blocks and their blocks go through GetBlockPins, which expands
							// unlinked nested user blocks.
							case "PINLIST":
								ArrayList PINS = new ArrayList();
								ObjectType.AddRange(new string[]{ "PROGRAM", "USERBLOCK" , "BLOCK" , "PIN" });

								IList plist2 = device.Programs;
								if (plist2 == null)
								{
									// retSource is still null here, so a device without programs
									// gives no report.
									return retSource;
								}
								foreach (IProgram pg in plist2)
								{
									if (pg.UserBlocks != null)
									{
										foreach (ITopUserBlock ub in pg.UserBlocks)
										{
											if (ub.Blocks != null)
											{
												foreach (IBlock bk in ub.Blocks)
												{
													if (bk.Pins != null)
													{
														GetBlockPins(PINS, pg, ub, bk);
													}
												}
											}
										}
									}
								}
								retSource = PINS;
								break;
							// Program variables with no child connections; unlike the MARKVI
							// version, ChildConnections is not checked for null and
							// ControlConstant is not checked.
							case "UNUSED_SIGNAL_LIST":
								ObjectType.AddRange(new string[]{ "MARKVIE_SIGNAL" });

								ArrayList sig1 = new ArrayList();

								foreach (IControllerVariable var in device.Symbols.GlobalList)
								{
									if (var.LocalVariable is IProgramVariable &&
										(var.ChildConnections.Length <= 0))
									{
										ObjectGroup vsigvg = new ObjectGroup(var);
										sig1.Add(vsigvg);
									}
								}
								retSource = sig1;
								break;
							// Controller variables with DownloadSymbolInfo set.
							case "WEBVARLIST":
								ObjectType.AddRange(new string[]{ "VARIABLE"  });

								ArrayList wvlist = new ArrayList();

								SymbolListFlattener vl = new SymbolListFlattener(device.Symbols, typeof(IVariable));
								foreach (IVariable var in vl)
								{
									if (var is IControllerVariable)
									{
										if (((IControllerVariable)var).DownloadSymbolInfo)
										{
											ObjectGroup vsigvg = new ObjectGroup(var);
											wvlist.Add(vsigvg);
										}
									}
								}
								retSource = wvlist;
								break;
							// Controller variables whose collection setting differs from
							// "NotLogged", compared without regard to case.
							case "COMPRESSEDDATALOGVARLIST":
								ObjectType.AddRange(new string[]{ "VARIABLE"  });

								ArrayList DataLogVarList = new ArrayList();

								SymbolListFlattener varList = new SymbolListFlattener(device.Symbols, typeof(IVariable));
								foreach (IVariable var in varList)
								{
									if (var is IControllerVariable)
									{
										if (String.Compare(((IControllerVariable)var).ControllerCollected, "NotLogged", true) != 0)
										{
											ObjectGroup vsigvg = new ObjectGroup(var);
											DataLogVarList.Add(vsigvg);
										}
									}
								}
								retSource = DataLogVarList;
								break;
						}
						break;
					}
					// Other device types give null, which makes GenerateReport return false.
					default:
						break;
				}
			}
			return retSource;
		}
		/// <summary>
		/// Parameters of a module used directly, with no port and no embedded module.
		/// </summary>
		private void CreateParamObjectGroup(ref ArrayList PAR, ILanModule lm)
		{
			CreateParamObjectGroup(ref PAR, lm, null, null);
		}

		/// <summary>
		/// Adds one row per parameter reachable from a module. The order is: the module's own
		/// visible parameters, then monitor and regulator parameters, then parameters of points on
		/// the selected and auxiliary terminal boards, then those of internal points. When subAssem
		/// is given, its parameters are listed, but lm, port and subAssem are all stored in each
		/// row. Every row gets its own ReportExtraFields carrying a device tag.
		/// </summary>
		private void CreateParamObjectGroup(ref ArrayList PAR, ILanModule lm, IPort port, ILanModule subAssem)
		{
			// Use the externally created subAssem, if it was passed in, otherwise we want to use the Adapter's lanModule...
			ILanModule theLanModule = (subAssem != null) ? subAssem : lm;

			// Module-level parameters that are hidden are left out and get an empty device tag.
			if (theLanModule.ModuleParameterGroup != null 
				&&theLanModule.ModuleParameterGroup.Parameters != null && theLanModule.ModuleParameterGroup.Parameters.Length > 0)
			{
				ITerminalBoard tb = null;
				if (theLanModule.SelectedTerminalBoard != null)
				{
					tb = theLanModule.SelectedTerminalBoard;
				}

				foreach (IParameter param in theLanModule.ModuleParameterGroup.Parameters)
				{	
					if (param.Hidden != true)
					{
						ReportExtraFields reportExtraFields = new ReportExtraFields();
						reportExtraFields.DeviceTag = ""; 
						ObjectGroup parvg = new ObjectGroup(lm, tb, null, null, 
							theLanModule.ModuleParameterGroup, param, null, port, subAssem, reportExtraFields);
						PAR.Add(parvg); 
					}
				}
			}

			Dictionary<string, string> monitorDeviceTags = new Dictionary <string, string>();
			Dictionary<string, string> regulatorDeviceTags = new Dictionary<string, string>();
			
			// Regulator tags are worked out first because monitor tags are resolved through them.
			// Either map is null for modules whose names contain neither recognised marker, or
			// when resolution throws; the lookups below check for that.
			regulatorDeviceTags = GetDeviceTagsForRegulators(ref theLanModule);
			monitorDeviceTags = GetDeviceTagsForMonitors(ref theLanModule, ref regulatorDeviceTags);

			if (theLanModule.Monitors != null && theLanModule.Monitors.Length > 0)
			{
				ITerminalBoard tb = null;
				if (theLanModule.SelectedTerminalBoard != null)
				{
					tb = theLanModule.SelectedTerminalBoard;
				}

				// Monitor parameters take the device tag resolved for the monitor's name, or null
				// when none was resolved.
				foreach (IMonitor pt in theLanModule.Monitors)
				{
					if (pt.ParameterGroup != null 
						&& pt.ParameterGroup.Parameters != null && pt.ParameterGroup.Parameters.Length > 0)
					{
						string deviceTagForMonitor = null;
						if (monitorDeviceTags != null && monitorDeviceTags.ContainsKey(pt.Name))
						{
							deviceTagForMonitor = monitorDeviceTags[pt.Name];
						}

						foreach (IParameter param in pt.ParameterGroup.Parameters)
						{
							ReportExtraFields reportExtraFields = new ReportExtraFields();
							
							reportExtraFields.DeviceTag = deviceTagForMonitor;
							
							ObjectGroup parvg = new ObjectGroup(lm, tb, null, null, 
								pt.ParameterGroup, param, pt, port, subAssem, reportExtraFields);
							PAR.Add(parvg); 
						}
					}
				}
			}
			// Regulator tags are keyed "Reg" followed by the regulator number, for example "Reg2".
			if (theLanModule.Regulators != null && theLanModule.Regulators.Length > 0)
			{
				ITerminalBoard tb = null;
				if (theLanModule.SelectedTerminalBoard != null)
				{
					tb = theLanModule.SelectedTerminalBoard;
				}

				foreach (IRegulator rt in theLanModule.Regulators)
				{
					if (rt.ParameterGroup != null 
						&& rt.ParameterGroup.Parameters != null && rt.ParameterGroup.Parameters.Length > 0)
					{
						string deviceTagForRegulator = null;
						if (regulatorDeviceTags != null
							&& regulatorDeviceTags.ContainsKey("Reg" + rt.Number))
						{
							 deviceTagForRegulator = regulatorDeviceTags["Reg" + rt.Number];
						}
						foreach (IParameter param in rt.ParameterGroup.Parameters)
						{
							ReportExtraFields reportExtraFields = new ReportExtraFields();
							reportExtraFields.DeviceTag = deviceTagForRegulator;
							ObjectGroup parvg = new ObjectGroup(lm, tb, null, null, 
								rt.ParameterGroup, param, rt, port, subAssem, reportExtraFields);
							PAR.Add(parvg); 
						}
					}
				}
			}

			// Auxiliary boards are included only when they are connected or have AuxPosition 0 or
			// less.
			ArrayList TerminalBoards = new ArrayList();
			if (theLanModule.SelectedTerminalBoard != null)
			{
				TerminalBoards.Add(theLanModule.SelectedTerminalBoard);
			}
			if(theLanModule.SelectedAuxTerminalBoards != null)
			{
				TerminalBoards.AddRange(theLanModule.SelectedAuxTerminalBoards);
			}

			foreach (ITerminalBoard tb in TerminalBoards)
			{
				if (tb.AuxPosition <= 0 || tb.Connected)
				{
					// get terminal point list
					IPoint[] points = tb.TerminalBoardPoints;
					if (points != null)
					{
						foreach (IPoint point in points)
						{
							// get parameter group
							IParameterGroup parameterGroup = point.ParameterGroup;
							if (parameterGroup != null)
							{
								// get parameter group attributes
								
								IParameter[] parameters = parameterGroup.Parameters;
								// A point whose parameter group has no parameters still gets one
								// row with a null parameter.
								if (parameters != null && parameters.Length > 0)
								{
									foreach (IParameter param in parameters)
									{
										ReportExtraFields reportExtraFields = new ReportExtraFields();
										reportExtraFields.DeviceTag = point.DeviceTag;
										ObjectGroup parvg = new ObjectGroup(lm, tb, point, point.RootVariable, 
											parameterGroup, param, null, port, subAssem, reportExtraFields);
										PAR.Add(parvg);
									}
								}
								// This is added because some terminal points have parameter groups
								// but they do not have any parameter attributes...
								else if (point.ParameterGroup != null)
								{
									ReportExtraFields reportExtraFields = new ReportExtraFields();
									reportExtraFields.DeviceTag = point.DeviceTag;
									ObjectGroup parvg = new ObjectGroup(lm, tb, point, point.RootVariable, 
										point.ParameterGroup, null, null, port, subAssem, reportExtraFields);
									PAR.Add(parvg); 
								}
							}
						}
					}
				}
			}

			// Added this block to pick-up terminal board points on internal terminal boards
			// with parameters...For example, the TempMon or VibMon on the VM1...

			IPoint[] iPoints = theLanModule.InternalPoints;

			// Internal points are not tied to a terminal board, so the board member is null; a
			// point without any parameter group still gets a row.
			foreach (IPoint point in iPoints)
			{
				// get parameter group
				IParameterGroup parameterGroup = point.ParameterGroup;
				if (parameterGroup != null && parameterGroup.Parameters != null && parameterGroup.Parameters.Length > 0)
				{
					foreach (IParameter param in parameterGroup.Parameters)
					{
						ReportExtraFields reportExtraFields = new ReportExtraFields();
						reportExtraFields.DeviceTag = point.DeviceTag;
						ObjectGroup parvg = new ObjectGroup(lm, null, point, point.RootVariable, 
							parameterGroup, param, null, port, subAssem, reportExtraFields);
						PAR.Add(parvg);
					}
				}
				// This is added because some terminal points have parameter groups
				// but they do not have any parameter attributes...
				else if (point.ParameterGroup != null)
				{ 
					ReportExtraFields reportExtraFields = new ReportExtraFields();
					reportExtraFields.DeviceTag = point.DeviceTag;
					ObjectGroup parvg = new ObjectGroup(lm, null, point, point.RootVariable, 
						point.ParameterGroup, null, null, port, subAssem, reportExtraFields);
					PAR.Add(parvg); 
				}
				else
				{ 
					ReportExtraFields reportExtraFields = new ReportExtraFields();
					reportExtraFields.DeviceTag = point.DeviceTag;
					ObjectGroup parvg = new ObjectGroup(lm, null, point, point.RootVariable,
						null, null, null, port, subAssem, reportExtraFields);
					PAR.Add(parvg); 
				}
			}
		}

		/// <summary>
		/// Maps regulator keys to the device tags of terminal points, for two module families
		/// recognised by substrings of the module name. Names containing "PSVO" map the value of
		/// each point's first "Reg_Number" parameter that is not "Unused" to the point's tag, with
		/// the first point winning on duplicate values. Names containing "PCAA" use "Reg" plus the
		/// last character of the name of each point whose parameter group is empty. Other names,
		/// and any exception, give null.
		/// </summary>
		private Dictionary<string, string> GetDeviceTagsForRegulators(ref ILanModule contextModule)
		{

			Dictionary<string, string> regulatorDeviceTags = new Dictionary<string, string>();

			string thisLanModuleName = contextModule.Name;

			ArrayList TerminalBoards = new ArrayList();
			if (contextModule.SelectedTerminalBoard != null)
			{
				TerminalBoards.Add(contextModule.SelectedTerminalBoard);
			}
			if(contextModule.SelectedAuxTerminalBoards != null)
			{
				TerminalBoards.AddRange(contextModule.SelectedAuxTerminalBoards);
			}

			try
			{
				if (thisLanModuleName.IndexOf("PSVO") >= 0)
				{
					foreach (ITerminalBoard tb in TerminalBoards)
					{
						if (tb.AuxPosition <= 0 || tb.Connected)
						{
							if (tb.TerminalBoardPoints != null)
							{
								foreach (IPoint point in tb.TerminalBoardPoints)
								{
									if (point.ParameterGroup != null 
										&& point.ParameterGroup.Parameters != null 
										&& point.ParameterGroup.Parameters.Length > 0)
									{
										foreach (IParameter parameter in point.ParameterGroup.Parameters)
										{
											string parmTypedefName = "Reg_Number";
											// The break stops at the first matching parameter of
											// each point; a value already used as a key is passed
											// over so the earlier point keeps it.
											if (parameter.TypedefName.Equals(parmTypedefName) && parameter.Value != "Unused" && !regulatorDeviceTags.ContainsKey(parameter.Value))
											{
												regulatorDeviceTags.Add(parameter.Value, point.DeviceTag);
												break;
											}
										}
									}
								}
							}
						}
					}
					return regulatorDeviceTags;
				}
				else if (thisLanModuleName.IndexOf("PCAA") >= 0)
				{
					foreach (ITerminalBoard tb in TerminalBoards)
					{
						if (tb.AuxPosition <= 0 || tb.Connected)
						{
							if (tb.TerminalBoardPoints != null)
							{
								foreach (IPoint point in tb.TerminalBoardPoints)
								{
									if (point.ParameterGroup != null 
										&& point.ParameterGroup.Parameters.Length == 0)
									{
										// Example: empty-group points named "X1" and "X2" give
										// "Reg1" and "Reg2"; a later point also ending in "1" does
										// not replace the first.
										string pointNumber = point.Name.Substring(point.Name.Length -1 , 1);
										string dictKey = "Reg" + pointNumber;
										if (!regulatorDeviceTags.ContainsKey(dictKey))
										{
											regulatorDeviceTags.Add(dictKey, point.DeviceTag);
										}
									}
								}
							}
						}
					}
					return regulatorDeviceTags;
				}
			}
			catch (Exception)
			{
				// no device tags are set
			}
			return null;
		}

		/// <summary>
		/// Resolves a device tag for each monitor through the regulator map, for the same two
		/// module families. The map from monitor name to tag can hold null tags. A duplicate
		/// monitor name, a missing parameter or a short value throws, and the catch then returns
		/// null for the whole module. Other module names also give null.
		/// </summary>
		private Dictionary <string, string> GetDeviceTagsForMonitors(ref ILanModule contextModule, ref Dictionary<string, string> regulatorDeviceTags)
		{
			string resolvedRegulatorNumberFromParams = null;
			string resolvedLvdtFromParms = null;
			string thisLanModuleName = contextModule.Name;
			Dictionary<string, string> monitorDeviceTags = new Dictionary<string, string>();
			string parmTypedefName = null;

			try
			{
				if (thisLanModuleName.IndexOf("PSVO") >= 0)
				{
					foreach(IMonitor monitor in contextModule.Monitors)
					{
						// The first parameter's value selects the rule for this monitor and is
						// also compared with each regulator's first parameter value below.
						resolvedRegulatorNumberFromParams = monitor.ParameterGroup.Parameters[0].Value;
						resolvedLvdtFromParms = null;

						parmTypedefName = null;
						string lmNumberFromMonitorSelect = null;
						string lvdtFromMonitorConfig = null;

						switch (resolvedRegulatorNumberFromParams)
						{
							case "1_LMPosition":
								parmTypedefName = "LMPOSinSel";
								foreach(IParameter parameter in monitor.ParameterGroup.Parameters)
								{
									if (parameter.TypedefName.Equals(parmTypedefName) && parameter.Value != "Unused")
									{
										// The first four characters of the selected input are the
										// regulator key; a value shorter than four characters
										// makes Substring throw, which is caught with a null
										// result for the module.
										lmNumberFromMonitorSelect = parameter.Value.Substring(0,4);
										if (regulatorDeviceTags.ContainsKey(lmNumberFromMonitorSelect))
										{
											// Monitor is resolved to a connected regulator
											resolvedLvdtFromParms = regulatorDeviceTags[lmNumberFromMonitorSelect];
											break; // because we found a 'bound' regulator
										}
									}
								}
								break;
							case "1_LMVRMS":
								parmTypedefName = "LMVRMSinSel";
								foreach(IParameter parameter in monitor.ParameterGroup.Parameters)
								{
									if (parameter.TypedefName.Equals(parmTypedefName) && parameter.Value != "Unused")
									{
										lmNumberFromMonitorSelect = parameter.Value.Substring(0,4);
										if (regulatorDeviceTags.ContainsKey(lmNumberFromMonitorSelect))
										{
											// Monitor is resolved to a connected regulator
											resolvedLvdtFromParms = regulatorDeviceTags[lmNumberFromMonitorSelect];
											break; // because we found a 'bound' regulator
										}
									}
								}
								break;
							// Position monitors: the monitor's "LVDTinNum" value is compared with
							// that of each regulator whose first parameter matches the monitor's.
							// The first regulator with the same value supplies the key "Reg" plus
							// its number.
							case "1_LVposition":
							case "2_LVposMAX":
							case "2_LVposMIN":
							case "3_LVposMID":
								parmTypedefName = "LVDTinNum";
								string lvdtNumberFromMonitorSelect = null;
								string lvDtTypedefName = null;
								foreach(IParameter parameter in monitor.ParameterGroup.Parameters)
								{
									if (parameter.TypedefName.Equals(parmTypedefName))
									{
										if (parameter.Value != "Unused")
										{
											lvDtTypedefName = parameter.Value;
										}
										break;
									}
								}

								// A monitor whose LVDT parameter is "Unused" or missing keeps a
								// null tag.
								if (lvDtTypedefName == null)
								{
									break; //the LVDT was unused for the monitor
								}

								foreach(IRegulator regulator in contextModule.Regulators)
								{
									string lmOfRegulator = regulator.ParameterGroup.Parameters[0].Value;
									if (lmOfRegulator.Equals(resolvedRegulatorNumberFromParams))
									{
										lvdtNumberFromMonitorSelect = null;
										foreach(IParameter parameter in regulator.ParameterGroup.Parameters)
										{
											if (parameter.TypedefName.Equals(parmTypedefName))
											{
												if (parameter.Value != "Unused")
												{
													lvdtNumberFromMonitorSelect = parameter.Value;
												}
												break;
											}
										}
										if (lvdtNumberFromMonitorSelect != null && lvDtTypedefName.Equals(lvdtNumberFromMonitorSelect))
										{
											// If there is a 'bound' regulator that matches the monitors LVDT number then lets go with that and break
											lvdtFromMonitorConfig = "Reg" + regulator.Number;
											if (regulatorDeviceTags.ContainsKey(lvdtFromMonitorConfig))
											{
												resolvedLvdtFromParms = regulatorDeviceTags[lvdtFromMonitorConfig];
											}
											break;
										}
									}
								}
								break;
							// Any other first-parameter value gives the monitor a null tag.
							default:
								resolvedLvdtFromParms = null;
								break;
						}

						// Every monitor of a matching module gets an entry, even when its tag is
						// null.
						monitorDeviceTags.Add(monitor.Name, resolvedLvdtFromParms);
					}

					return monitorDeviceTags;
				}
				else if (thisLanModuleName.IndexOf("PCAA") >= 0)
				{
					foreach(IMonitor monitor in contextModule.Monitors)
					{
						// ChanAAux00_Status: Unused
						resolvedRegulatorNumberFromParams = monitor.ParameterGroup.Parameters[0].Value;

						resolvedLvdtFromParms = null;

						// Monitors whose first parameter is "Unused" are left out of the map, so
						// the lookup in CreateParamObjectGroup finds nothing for them.
						if (resolvedRegulatorNumberFromParams != "Unused")
						{
							//ChanAAux00_ServoNum: 4.hs0004B
							string servoNumberForMonitor4 = null;
							string buildDictKey = null;
							parmTypedefName = "ServoNum";
							foreach(IParameter parameter in monitor.ParameterGroup.Parameters)
							{
								if (parameter.TypedefName.Equals(parmTypedefName))
								{
									// The last character of the "ServoNum" value picks the
									// regulator: a value ending in "2" looks up "Reg2".
									servoNumberForMonitor4 = parameter.Value.Substring(parameter.Value.Length -1 , 1);
									break;
								}
							}
							
							buildDictKey = "Reg" + servoNumberForMonitor4;

							if (regulatorDeviceTags.ContainsKey(buildDictKey))
							{
								resolvedLvdtFromParms = regulatorDeviceTags[buildDictKey];
							}

							monitorDeviceTags.Add(monitor.Name, resolvedLvdtFromParms);
						}
					}

					return monitorDeviceTags;
				}
			}
			catch (Exception)
			{
				//no device tags are set
			}
			return null;
		}

		/// <summary>
		/// IO rows for a module used directly, with no port and no embedded module.
		/// </summary>
		private void CreateIoObjectGroup(ref ArrayList DistIO, ILanModule lm)
		{
			CreateIoObjectGroup(ref DistIO, lm, null, null);
		}
		/// <summary>
		/// Builds IO rows for one module according to Source. "LANMODULELIST" adds one group
		/// holding only the outer module. "TERMINALBOARDLIST" adds one group per eligible terminal
		/// board. IOLIST and IOCHECKOUTLIST add rows for every visible point and every extra
		/// circuit of each board. Other sources add nothing.
		/// </summary>
		private void CreateIoObjectGroup(ref ArrayList DistIO, ILanModule lm, IPort port, ILanModule subAssem)
		{
			ArrayList iScrews = new ArrayList();
			ArrayList iJumpers = new ArrayList();
			ArrayList iSenses = new ArrayList();
			ArrayList TBs = new ArrayList();

			ReportExtraFields reportExtraFields = null;

			// Use the externally created subAssem, if it was passed in, otherwise we want to use the Adapter's lanModule...
			ILanModule theLanModule = (subAssem != null) ? subAssem : lm;

			// Returns before the terminal boards are examined; the row holds lm even when an
			// embedded module was passed.
			if (Source == "LANMODULELIST")
			{
				ObjectGroup distIOGrp = new ObjectGroup(lm);
				DistIO.Add(distIOGrp);
				return;
			}

			TBs.Clear();
			if (theLanModule.SelectedTerminalBoard != null)
			{
				TBs.Add(theLanModule.SelectedTerminalBoard);
			}
			if(theLanModule.SelectedAuxTerminalBoards != null)
			{
				TBs.AddRange(theLanModule.SelectedAuxTerminalBoards);
			}

			foreach (ITerminalBoard tb in TBs)
			{
				// Auxiliary boards count only when connected or with AuxPosition 0 or less, the
				// same rule as for parameter rows.
				if (tb.AuxPosition <= 0 || tb.Connected)
				{
					// populate DistIO with 1 object of LanModule for Labels
					if (Source == "TERMINALBOARDLIST")
					{
						ObjectGroup distIOGrp = new ObjectGroup(lm, tb);
						DistIO.Add(distIOGrp);
					}
					// populate DistIO with all child objects
					else if ((Source == IOLIST) || (Source == IOCHECKOUTLIST))
					{
						if (tb.TerminalBoardPoints != null)
						{
							foreach (IPoint point in tb.TerminalBoardPoints)
							{
								// Hidden points are left out of both IO lists.
								if (!point.Visible())
								{
									continue;
								}

								// The checkout list keeps only points with at least one screw.
								if ((Source == IOCHECKOUTLIST) && (point.Screws == null || point.Screws.Length == 0))
								{ continue; }//ignore points with no screws
 
								// object at each 'dimension'
								iScrews.Clear();
								iJumpers.Clear();
								iSenses.Clear();
								if (point.Screws != null)
								{
									iScrews.AddRange(point.Screws);
								}
								if (point.Jumpers != null)
								{
									iJumpers.AddRange(point.Jumpers);
								}
								if (point.Senses != null)
								{
									iSenses.AddRange(point.Senses);
								}

								reportExtraFields = new ReportExtraFields();
								// CPU_To_Auxiliary and Unknown are shown as "Input", the two
								// backplane directions as "Output", and any other direction leaves
								// Direction unset; all rows of the point share this one object.
								if ((point.IOTypeDir == IOTypeDirs.CPU_To_Auxiliary) || 
									(point.IOTypeDir == IOTypeDirs.Unknown))
								{
									reportExtraFields.Direction = "Input";
								}
								else if((point.IOTypeDir == IOTypeDirs.Backplane_To_CPU) || 
									(point.IOTypeDir == IOTypeDirs.CPU_To_Backplane))
								{
									reportExtraFields.Direction = "Output";
								}

								// Create a new object for each screw, jumper or sense, at least one per point
								for (int iScrewIdx=0, iJumperIdx=0, iSenseIdx=0;
									iScrewIdx < Math.Max(Math.Max(Math.Max(1, iSenses.Count), iJumpers.Count), iScrews.Count);
									iScrewIdx++, iJumperIdx++, iSenseIdx++)
								{

									// The three indices advance together, so row i holds the i-th
									// screw, jumper and sense, with null past the end of a shorter
									// list. Example: 2 screws and 1 jumper give 2 rows, and a
									// point with none of them gives 1 row.
									ObjectGroup distIOGrp = new ObjectGroup(lm, tb, point,
										iScrews.Count > iScrewIdx ? iScrews[iScrewIdx] : null,
										iJumpers.Count > iJumperIdx ? iJumpers[iJumperIdx] : null,
										iSenses.Count > iSenseIdx ? iSenses[iSenseIdx] : null,
										point.RootVariable, point.ParameterGroup, port, subAssem, 
										reportExtraFields);
									DistIO.Add(distIOGrp);
								}
							}
						}

						// populate DistIO with extra circuits and child objects
						if (tb.ExtraCircuits != null)
						{
							foreach (IExtraCircuit ec in tb.ExtraCircuits)
							{
								// object at each 'dimension'
								iScrews.Clear();
								if (ec.Screws != null)
								{
									iScrews.AddRange(ec.Screws);
								}

								// Create a new object for each screw, or one without a screw
								for (int iScrewIdx=0;
									iScrewIdx < Math.Max(iScrews.Count, 1);
									iScrewIdx++)
								{

									// One row per screw of the extra circuit, or a single row with
									// no screw.
									ObjectGroup distIOGrp = new ObjectGroup(lm, tb, ec,
										iScrews.Count > iScrewIdx ? iScrews[iScrewIdx] : null,
										null, 
										null, 
										null, 
										null, port, subAssem);
									DistIO.Add(distIOGrp);
								}
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Uses the document's device and records the form on the report before running the
		/// interactive generation; a null document or form gives false.
		/// </summary>
		public bool GenerateReport(Form form, IControllerDoc contrlDoc, 
			string sReportQueryXML, string sTitle)
		{
			if (contrlDoc == null || form == null)
			{
				return false;
			}
			IControllerDevice  device = contrlDoc.Device;
			XReport.ControllerForm = form;
			return this.GenerateReport(device, sReportQueryXML, sTitle, true);
		}

		/// <summary>
		/// If the window is not a Form, the as-cast stores null as the report's controller form,
		/// which RefreshReportData then cannot use.
		/// </summary>
		public bool GenerateReport(IControllerFrameWnd controllerform, 
			string sReportQueryXML, string sTitle)
		{
			if (controllerform == null)
			{
				return false;
			}

			IControllerDevice device = controllerform.Device;
			XReport.ControllerForm = controllerform as Form;
			return GenerateReport(device, sReportQueryXML, sTitle, true);
		}
		/// <summary>
		/// Runs the whole report: escape the filter, read the query XML into this object and its
		/// report columns, copy name and description, and create per-report settings. It then shows
		/// the column dialog, gathers rows with GenerateSource and fills the table with
		/// PopulateReport. Any step that fails or is cancelled gives false. useUI controls the wait
		/// cursor during loading and the progress dialog, but the column dialog is always shown.
		/// </summary>
		public bool GenerateReport(IControllerDevice device, 
			string sReportQueryXML, string sTitle, bool useUI)
		{
			if(sReportQueryXML == null || sReportQueryXML == "")
			{
				return false;
			}

			// Must run before ReadString: an unescaped < in the filter query makes the XML
			// unreadable.
			sReportQueryXML = SpecialCharactersCheck(sReportQueryXML);
			// build query from config file
			XmlDocReader.ReadString(sReportQueryXML, null, this);

			// load query into Report
			XReport.Description = this.Description;
			// Settings are created under the name just read from the XML, so ImportXml must run
			// first.
			XReport.ReportName = this.Name;
			XReport.Frame.CreateIndividualReportSettings(this.Name);

			// Returning false here ends generation before the device is walked.
			if (!XReport.ColumnSelectionDialog(true))
			{
				return false;
			}

			Frame.UpdateScreen();
			//Create the object and popup a dialog for configuring columns, rows, colors, fonts, etc
			// Select the objects from controllerdevice
			IEnumerable SourceObj = GenerateSource(device, useUI);

			Frame.UpdateScreen();

			// Null covers an unknown device type or source, a cancelled selection dialog, a failed
			// load and a missing hierarchy.
			if (SourceObj == null)
			{
				return false;
			}
			// Populate the Rows of the Report with the object's attribute
			PopulateReport(SourceObj, useUI);
			// Verified that the amount of the report data makes sense
			if(Filter == null && ((IList)SourceObj).Count != XReport.RowCount)
			{
				// Without a filter every generated group should have become a row; a cancelled
				// progress dialog leaves fewer rows, so the mismatch returns false.
				return false;
			}

			Frame.UpdateScreen();

			return true;
		}

		/// <summary>
		/// Same pipeline without the wait cursor or progress dialog; the title is passed as empty.
		/// </summary>
		public bool GenerateReportNoUI(IControllerDevice device, 
			string sReportQueryXML)
		{
			return GenerateReport(device, sReportQueryXML, string.Empty, false);
		}

		/// <summary>
		/// Populates with the progress dialog allowed.
		/// </summary>
		private void PopulateReport(IEnumerable ObjectSource)
		{
			PopulateReport(ObjectSource, true);
		}

		/// <summary>
		/// Adds one row to the report for each item of ObjectSource. Each cell is worked out
		/// through the tag path or the reflection path, then through fallbacks for units and for
		/// the column's alternate object type. The filter runs once all rows are in. sErrMsg is
		/// overwritten by every value read and cleared when a blank cell is written, so a row is
		/// shown in red when the last read for it left an error message in place.
		/// </summary>
		private void PopulateReport(IEnumerable ObjectSource, bool showProgress)
		{
			string sErrMsg = "";
			string retReflData = null;
			string sNanStr= new NumberFormatInfo().NaNSymbol;
			int iProgressTotal = 0;
			int iCntRecords = 0;
			int iFractPt = 0;
			int iProgressFraction = 0;

			// Only an ArrayList gives a count; other enumerables leave the total at 0, which keeps
			// the progress dialog off.
			if (ObjectSource is ArrayList myList)
			{
				iProgressTotal = myList.Count;
			}

			bool useProgress = true;
			// Example: 99 rows never show progress, while 100 rows show it when showProgress is
			// true.
			if ((iProgressTotal < 100) || (!showProgress))
			{
				//too small a item count don't display progress box as it
				// kills performance and just shows progress too fast for you to read it anyway
				useProgress = false;
			}

			ProgressDialog progressBox = null;

			if (useProgress)
			{
				#region Main ReportProgress dialog
				String progressTitle = String.Format(ReportComponentUIResources.ReportProgressTitle, Name);
				progressBox = new ProgressDialog(null, progressTitle, ProgressDialogFlags.PROG_STEPS | ProgressDialogFlags.PROG_PERCENTAGE);
				progressBox.SetMinMaxStepValues(0, iProgressTotal, 1);
				progressBox.Show();
				#endregion //Main ReportProgress dialog
			}

			int iRowNum = 1;
			#region Main Loop
			foreach  (var itemAsRow in ObjectSource)
			{
				// Cancelling closes the dialog and returns with the rows added so far; the filter
				// is not applied.
				if (progressBox != null && progressBox.Cancel)
				{
					progressBox.Close();
					return;
				}

				// A fresh row per item, sized to the report's current column count.
				string[] sRow = new string[XReport.ColumnCount];
				for(int colNum=0; colNum < XReport.ColumnCount; colNum++)
				{
					// The entry column is the 1-based row number padded to five digits: row 7
					// gives "00007" and row 123456 gives "123456".
					if ((PropertyTypes)XReport.ColumnProperties(colNum).PropType == PropertyTypes.EntryNumber)
					{
						sRow[colNum] = string.Format("{0:D5}", iRowNum);
					}
					else if ((PropertyTypes)XReport.ColumnProperties(colNum).PropType == PropertyTypes.ReportKey)
					{
						sRow[colNum] = "";
					}
					else
					{
						// Only IOLIST and PARAMETERLIST use the tag path; IOCHECKOUTLIST and all
						// other sources read properties by reflection.
						if (Source == IOLIST || Source == PARAMETERLIST)
						{
							retReflData = this.PseudoReflectPropertyString(Source, itemAsRow, colNum, ref sErrMsg);
						}
						else
						{
							retReflData = ReflectPropertyString(XReport.ColumnProperties(colNum).ReflectDataColProp,
								GetFieldObject(itemAsRow, colNum), colNum, ref sErrMsg);
						}

						// Set when a description column on the IO lists has a POINT primary and a
						// VARIABLE alternate; the alternate is then always tried, so a non-empty
						// variable description replaces the point's.
						bool ObjTypAlternate = false;

						if ((Source.ToUpper() == IOLIST || Source.ToUpper() == IOCHECKOUTLIST)
							&& (XReport.ColumnProperties(colNum).ColumnName.ToUpper() == "DESCRIPTION")
							&& (XReport.ColumnProperties(colNum).ObjectType.ToUpper() == IOPointListObjType.POINT.ToString())
							&& (XReport.ColumnProperties(colNum).AltObjectType.ToUpper() == IOPointListObjType.VARIABLE.ToString()))
						{
							ObjTypAlternate = true;
						}

						// IOLIST units columns whose primary object is the variable fall back to
						// units derived from the variable's format specification.
						if ((Source.ToUpper() == IOLIST)
							&& (XReport.ColumnProperties(colNum).Tag.ToUpper() == "UNITS")
							&& (XReport.ColumnProperties(colNum).ObjectType.ToUpper() == IOPointListObjType.VARIABLE.ToString()))
						{
							// If units from point were missing
							if ((retReflData == "") || (retReflData == null) || (retReflData == sNanStr))
							{
								// The field object is looked up again here because the tag path
								// does not return the object it used.
								IVariable var = (GetFieldObject(itemAsRow, colNum) as IVariable);

								if ((var != null) && (var.FormatSpecification != null) && (var.FormatSpecification != System.String.Empty))
								{
									// Then try to get format spec formatted unit
									retReflData = LiveDataFormatter.GetUnitsFromVariable(var);
								} // end if
							}// end retReflData is empty
						} // end if UNITS check

						// The alternate object is tried when it is forced above or when the
						// primary result is empty, null or NaN; ImportXml leaves AltObjectType
						// empty when the attribute is absent.
						if (XReport.ColumnProperties(colNum).AltObjectType != String.Empty)
						{
							// if desc is missing from backpanel
							if ((ObjTypAlternate) || (retReflData == "") || (retReflData == null) || (retReflData == sNanStr))
							{
								// The primary result is kept so an empty alternate result does not
								// replace it.
								string sOriginalReflData = retReflData;

								// Only IOLIST reads the alternate through tags; PARAMETERLIST and
								// all other sources read it by reflection.
								if(Source == IOLIST)
								{
									retReflData = PseudoReflectPropertyString(Source, itemAsRow, colNum, ref sErrMsg, true);
								}
								else
								{
									retReflData = ReflectPropertyString(XReport.ColumnProperties(colNum).ReflectDataColProp,
										GetFieldObject(itemAsRow, colNum, true), colNum, ref sErrMsg);
								}

								if ((retReflData == "") || (retReflData == null) || (retReflData == sNanStr))
								{
									retReflData = sOriginalReflData;
								}
							}
						} // end if null

						// Null or NaN becomes a blank cell, except on Debug columns, which show
						// the value and the error text.
						if ((retReflData == null) || (retReflData == sNanStr))
						{
							if (XReport.ColumnProperties(colNum).Debug)
							{
								if (retReflData == null)
								{
									retReflData = "null";
								}
								sRow[colNum] = "Value: " + retReflData.ToString() + "  ErrMsg: " + sErrMsg;
							}
							else
							{
								// the prop or its value or its object was null,
								// capture the report progress
								sErrMsg = "";
								sRow[colNum] = "";
							}
						}
						else
						{
							// the property data exist, capture the reporting progress
							sRow[colNum] = retReflData;
						}
					}
				}
				// Red marks a row whose last read recorded an error that was not cleared by
				// writing a blank cell.
				if(sErrMsg != "")
				{
					XReport.AddRow(sRow, Color.Red);
				}
				else
				{
					XReport.AddRow(sRow);
				}
				if (useProgress)
				{
					iCntRecords = iRowNum ;
					// Integer percentage of rows done: with 250 rows, rows 1 and 2 give 0 and row
					// 3 gives 1, so the bar is redrawn only when the whole percentage changes.
					iProgressFraction = (iCntRecords * 100 / iProgressTotal);
					
					// Only consider a change when increment greater or equal to 1 percentage point.
					// This unit of resolution is slow enough compared with rate of iteration...
					// Need step setting above to work with this code in a consistent way. 
					if (iProgressFraction != iFractPt)
					{
						iFractPt = iProgressFraction;
						progressBox.MainProgressBarValue = iCntRecords;
						progressBox.Refresh();
					}
				}
				iRowNum++;
			}
			#endregion //Main Loop
			// The filter runs on the complete table and receives the progress dialog, which is
			// null when progress is off.
			if (Filter != null && Filter != "")
			{
				XReport.FilterTable(Filter, progressBox);
			}

			if (progressBox != null)
			{
				progressBox.Close();
			}
		}

		/// <summary>
		/// Rebuilds the rows of a report that was generated before, using its existing columns and
		/// filter, without dialogs or progress. The report must be refreshable, and its controller
		/// form must be a ComponentFrameWnd whose document is a controller document; otherwise
		/// false is returned. ObjectType is appended again by GenerateSource.
		/// </summary>
		public bool RefreshReportData()
		{
			if (XReport.IsRefreshable)
			{
				Frame.UpdateScreen();
				IEnumerable SourceObj = null;
				ComponentFrameWnd fw = m_Report.ControllerForm as ComponentFrameWnd;
				if (fw == null)
				{
					return false;
				}
				DocumentView.IControllerDoc doc = fw.ComponentDoc as DocumentView.IControllerDoc;
				if (doc == null)
				{
					return false;
				}
				// The device is taken from the current document, so objects added since the first
				// run are included.
				SourceObj = GenerateSource(doc.Device, false);

				Frame.UpdateScreen();

				if (SourceObj == null)
				{
					return false;
				}

				// Hidden rows and data rows are both cleared before repopulating, so rows are not
				// duplicated; the row count check made by GenerateReport is not repeated.
				XReport.GetHiddenRows.Clear();
				XReport.ReportDataTable.Rows.Clear();
				PopulateReport(SourceObj, false);

				Frame.UpdateScreen();

				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads a ReportQuery element. Source is read first because each column's object type
		/// index is computed from it. Then Name and Description, then the child elements: each
		/// Column registers a report column with defaults for missing attributes, Filter sets the
		/// filter, and any other element is skipped. Returns this object.
		/// </summary>
		public object ImportXml(IXmlTextReaderEx reader)
		{
			// Source is stored trimmed and upper-cased, which is what the comparisons in
			// GenerateSource and PopulateReport expect.
			m_sSource = reader.AttrToString("Source").Trim().ToUpper();

			if (reader.HasAttribute("Name"))
			{
				m_sName = reader.AttrToString().Trim();
			}

			if (reader.HasAttribute("Description"))
			{
				m_sDescription = reader.AttrToString().Trim();
			}

			// FirstChild and NextChild return element names until null, so columns are added in
			// document order.
			string elementName = reader.FirstChild();
			while (elementName != null)
			{
				if (elementName == "Column")
				{
					PropertyTypes type = PropertyTypes.Value;
					// Property text is resolved to a PropertyInfo now; a property that cannot be
					// resolved gives a column with a null property, which reads as blank on the
					// reflection path.
					PropertyInfo pInfo = GetReflectData(reader.AttrToString("Property").Trim());
					string heading = reader.AttrToString("Heading").Trim();
					
					string description = "";
					if (reader.HasAttribute("Description"))
					{
						description = reader.AttrToString("Description").Trim();
					}
					
					string tag = "";
					if (reader.HasAttribute("Tag"))
					{
						tag = reader.AttrToString("Tag").Trim();
					}
					string sObjType = "";
					// -1 marks a missing ObjectType; otherwise the index of the type name within
					// this source's groups is kept on the column for GetFieldObject.
					int iObjectTypeIndex = -1;
					if (reader.HasAttribute("ObjectType"))
					{
						sObjType = reader.AttrToString("ObjectType").Trim().ToUpper();
                        // The object type text is upper-cased, so argument names such as parameter
                        // names are matched upper-case in GetFieldObject.
                        iObjectTypeIndex = ObjectGroup.GetObjectIndex(GetObjTypName(sObjType), m_sSource) ; // 0 1 2 3 4 
					}
					string sAltObjType = "";
					int iAltObjectTypeIndex = -1;
					if (reader.HasAttribute("AltObjectType"))
					{
						sAltObjType = reader.AttrToString("AltObjectType").Trim().ToUpper();
                        iAltObjectTypeIndex = ObjectGroup.GetObjectIndex(GetObjTypName(sAltObjType), m_sSource) ; // 0 1 2 3 4 
					}
					// Defaults when attributes are missing: Default true, Debug false, Required
					// false, Hidden false, Exportable true, Alignment "LEFT" and Format empty.
					bool defaultIncluded;
					if (reader.HasAttribute("Default"))
					{
						defaultIncluded = reader.AttrToBoolean("Default");
					}
					else
					{
						defaultIncluded = true;
					}

					bool debug;
					if (reader.HasAttribute("Debug"))
					{
						debug = reader.AttrToBoolean("Debug");
					}
					else
					{
						debug = false;
					}
					bool required;
					if (reader.HasAttribute("Required"))
					{
						required = reader.AttrToBoolean("Required");
					}
					else
					{
						required = false;
					}
					bool hidden;
					if (reader.HasAttribute("Hidden"))
					{
						hidden = reader.AttrToBoolean("Hidden");
					}
					else
					{
						hidden = false;
					}
					bool exportable;
					if (reader.HasAttribute("Exportable"))
					{
						exportable = reader.AttrToBoolean("Exportable");
					}
					else
					{
						exportable = true;
					}

					string alignment;
					if (reader.HasAttribute("Alignment"))
					{
						alignment = reader.AttrToString("Alignment").Trim();
					}
					else
					{
						alignment = "LEFT";
					}

					string format;
					if (reader.HasAttribute("Format"))
					{
						format = reader.AttrToString("Format").Trim();
					}
					else
					{
						format = "";
					}
					bool isLocator;

					// A column counts as a locator only when its property is Location declared on
					// ILocatable.
					if ( pInfo != null
								&& pInfo.DeclaringType == typeof(ILocatable)
								&& pInfo.Name == "Location" )
					{
						isLocator = true;
					}
					else
					{
						isLocator = false;
					}

					// The ENTRY column becomes the row-number column; Hidden, Format, Tag and
					// object type attributes are ignored for it.
					if( reader.AttrToString("Property").Trim().ToUpper()== "ENTRY")
					{
						// "MARKVIE" is checked first because it contains "MARKVI": sources
						// containing "MARKVIE" center the number, other "MARKVI" sources
						// left-align it, and all remaining sources center it.
						if( m_sSource.ToUpper().IndexOf("MARKVIE") != -1)
						{
							XReport.AddColumn(heading, description, defaultIncluded, false, required, "CENTER", null
								, false, XReport.DefaultImgList, false, null
								, Name, PropertyTypes.EntryNumber, 0, "", -1, true, "");
						}
						else if(m_sSource.ToUpper().IndexOf("MARKVI") != -1)
						{
							XReport.AddColumn(heading, description, defaultIncluded, false, required, "LEFT", null
								, false, XReport.DefaultImgList, false, null
								, Name, PropertyTypes.EntryNumber, 0, "", -1, true, "");
						}
						else
						{
							XReport.AddColumn(heading, description, defaultIncluded, false, required, "CENTER", null
								, false, XReport.DefaultImgList, false, null
								, Name, PropertyTypes.EntryNumber, 0, "", -1, true, "");
						}
					}
					else
					{
						// Every other column is a plain value column with all parsed attributes.
						XReport.AddColumn(heading, description, defaultIncluded, hidden, required, alignment, format
											, isLocator, XReport.DefaultImgList, debug, pInfo
											, sObjType, type, iObjectTypeIndex, sAltObjType, iAltObjectTypeIndex, exportable, tag);
					}
				}
				else if (elementName == "Filter")
				{
					// A Filter element without Query clears any filter set earlier.
					if (reader.HasAttribute("Query"))
					{
						Filter = reader.AttrToString("Query").Trim();
					}
					else
					{
						Filter = null;
					}
				}
				else
				{
					// Unknown elements are skipped so the next sibling can be read.
					reader.SkipUnrecognizedElement();
				}
				elementName = reader.NextChild();

			}
			return this;
		}

		/// <summary>
		/// Writes nothing, so exporting a query produces no content for it.
		/// </summary>
		public void ExportXml(IXmlTextWriterEx writer)
		{ 

		}
	}
}
