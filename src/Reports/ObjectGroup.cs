/*
 * Packs up to twelve objects into a fixed, ordered array, and separately finds where a named
 * column sits among the names of the enum that belongs to a report list type. The constructors fix
 * the array's length and order once, and GetObject reads it back by position. GetObjectIndex is
 * static and shares no state with the instances: it picks one enum by list name, takes its names
 * in Enum.GetNames order, and returns the position of the object name, or -1.
 */
using System;
using System.Collections.Specialized;

namespace QuataTro.UI.Reports
{
	public class ObjectGroup
	{
		/// <summary>
		/// Set once by a constructor and never replaced, so its length equals the number of
		/// arguments passed, from 1 to 12; null arguments are stored as elements like any other.
		/// </summary>
		private object[] m_ObjectGroup;	
	
		/// <summary>
		/// Each overload copies its arguments into a new array in parameter order, so arg1 is at
		/// index 0 and argN is at index N-1.
		/// </summary>
		public ObjectGroup(object arg1)
		{
			m_ObjectGroup = new Object[] { arg1 };
		}
		public ObjectGroup(object arg1, object arg2)
		{
			m_ObjectGroup = new Object[] {arg1,arg2};
		}
		public ObjectGroup(object arg1,object arg2,object arg3)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3};
		}
		public ObjectGroup(object arg1,object arg2,object arg3,object arg4)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3,arg4};
		}
		public ObjectGroup(object arg1,object arg2,object arg3,object arg4,object arg5)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3,arg4,arg5};
		}
		public ObjectGroup(object arg1,object arg2,object arg3,object arg4,object arg5,object arg6)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3,arg4,arg5,arg6 };
		}
		public ObjectGroup(object arg1,object arg2,object arg3,object arg4,object arg5,object arg6,
			object arg7)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3,arg4,arg5,arg6,arg7};
		}
		public ObjectGroup(object arg1,object arg2,object arg3,object arg4,object arg5,object arg6,
			object arg7,object arg8)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3,arg4,arg5,arg6,arg7,arg8};
		}
		public ObjectGroup(object arg1,object arg2,object arg3,object arg4,object arg5,object arg6,
			object arg7,object arg8,object arg9)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3,arg4,arg5,arg6,arg7,arg8,arg9};
		}
		public ObjectGroup(object arg1,object arg2,object arg3,object arg4,object arg5,object arg6,
			object arg7,object arg8,object arg9,object arg10)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3,arg4,arg5,arg6,arg7,arg8,arg9,arg10};
		}
		public ObjectGroup(object arg1,object arg2,object arg3,object arg4,object arg5,object arg6,
			object arg7,object arg8,object arg9,object arg10,object arg11)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3,arg4,arg5,arg6,arg7,arg8,arg9,arg10,arg11};
		}
		public ObjectGroup(object arg1,object arg2,object arg3,object arg4,object arg5,object arg6,
			object arg7,object arg8,object arg9,object arg10,object arg11,object arg12)
		{
			m_ObjectGroup = new Object[] {arg1,arg2,arg3,arg4,arg5,arg6,arg7,arg8,arg9,arg10,arg11,
								  arg12};
		}
		/// <summary>
		/// Returns null for any index outside 0..Length-1 instead of throwing, so a null result
		/// means either an out-of-range index or a stored null element. For a group of three,
		/// indexes 0 to 2 return elements, while 3 or -1 return null.
		/// </summary>
		public object GetObject(int ObjIndex)
		{
			if(ObjIndex > -1 && ObjIndex < m_ObjectGroup.Length)
			{
				return m_ObjectGroup[ObjIndex];
			}
			return null;
		}
		public static int GetObjectIndex(string sObjType,string sListType)
		{
			// Empty or null names return -1 before any list is built, the same value that an
			// unknown list or an unmatched name gives.
			if(sObjType == "" || sObjType == null || sListType == "" || sListType == null)
				return -1;
			StringCollection sc = new StringCollection();

			// Both names are uppercased, and the list name is then matched against the uppercase
			// case labels, so "SymbolList" and "symbollist" pick the same enum.
			string sObject = sObjType.ToUpper();
			string sList = sListType.ToUpper();

			switch (sList)
			{
				case "SYMBOLLIST" :

					sc.AddRange(Enum.GetNames(typeof(SymbolListObjType)));
					break;

				// These list types share one enum, so a given object name has the same index in
				// each of them.
				case "ALARMLIST" :
				case "MARKVI_ALARMLIST" :
				case "HOLDLIST" :
				case "MARKVI_HOLDLIST" :
				case "EVENTLIST" :
				case "MARKVI_EVENTLIST" :
				case "VARCONFIGLIST" :
				case "GLOBALLIST":

					sc.AddRange(Enum.GetNames(typeof(GlobalListObjType)));
					break;

				case "MARKVI_SIGNALLIST" :
					sc.AddRange(Enum.GetNames(typeof(MarkVISignalListObjType)));
					break;

				case "COMPRESSEDDATALOGVARLIST" :
				case "WEBVARLIST" :
				case "NOVRAMLIST" :
				case "VARIABLELIST" :

					sc.AddRange(Enum.GetNames(typeof(VariableListObjType)));
					break;

				case "LANMODULELIST" :
				case "TERMINALBOARDLIST" :
				case "IOLIST" :
				case "IOCHECKOUTLIST" :

					sc.AddRange(Enum.GetNames(typeof(IOPointListObjType)));
					break;

				case "PARAMETERLIST" :

					sc.AddRange(Enum.GetNames(typeof(ParameterListObjType)));
					break;

				case "PINLIST" :

					sc.AddRange(Enum.GetNames(typeof(PinListObjType)));
					break;

				case "EGD_NETWORK_REPORT" :
					sc.AddRange(Enum.GetNames(typeof(EGDNetWorkObjectType)));
					break;

				case "MARKVI_BLOCKPINLIST" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_PinListObjectType)));
					break;

				case "MARKVI_SCALELIST" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_ScaleListObjectType)));
					break;

				case "MARKVI_MULTIPLEWRITTENSIGNALLIST" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_MultWrittenSignalObjectType)));
					break;

				case "MARKVI_EGD_NETWORK_REPORT" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_EGDNetWorkObjectType)));
					break;

				case "MARKVI_IO_POINT_LIST" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_IOQnx4PointObjectType)));
					break;

				case "MARKVI_IO_REPORT" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_IOReportObjectType)));
					break;

				case "MARKVI_UNUSED_IO_REPORT" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_UnusedIOPointObjectType)));
					break;						

				case "MARKVI_IO_CHECKOUT" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_IOCheckOutObjectType)));
					break;

				case "MARKVI_ENUMERATION_LIST" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_EnumListObjectType)));
					break;

				case "MARKVI_UNUSED_SIGNAL_LIST" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_UnusedSignalListObjectType)));
					break;

				case "UNUSED_SIGNAL_LIST" :
				case "MARKVIE_UNUSED_SIGNAL_LIST" :
					sc.AddRange(Enum.GetNames(typeof(MarkVIE_UnusedSignalListObjectType)));
					break;

				case "MARKVI_SEC_LANG_REPORT" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_2ndLanguageObjectType)));
					break;

				case "MARKVI_IO_CONFIG" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_IOConfigObjectType)));
					break;

				case "MARKVI_SIGNAL_CONFIG_LIST" :
					sc.AddRange(Enum.GetNames(typeof(MarkVI_SignalConfigObjectType)));
					break;

				case "MARKVI_SOELIST":
					sc.AddRange(Enum.GetNames(typeof(MarkVI_SoeListReportObjectType)));
					break;

				// A list type without a case has no column set and returns -1.
				default :
					return -1;
			}
			// Enum.GetNames orders names by underlying value, and StringCollection.IndexOf
			// compares exactly, so the uppercased object name matches only an enum name spelled in
			// that same uppercase form. For an enum declared as X, Y, Z with default values, "y"
			// gives 1, and an unmatched name gives -1.
			return (sc.IndexOf(sObject));
		}
	}
}
