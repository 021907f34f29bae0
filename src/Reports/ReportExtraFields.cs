/*
 * Holds the text shown in extra report columns for one variable or I/O point, turning raw values
 * into display strings as they come in. Values arrive in three ways: through the constructors,
 * which chain to the parameterless one and then run FillExtraFields, GetPrefixAndToken or
 * JoinStrings; through the other Get* methods; and through property setters. Properties hand the
 * values back. Many getters replace a null field with "" and store it, and several setters rewrite
 * "TRUE"/"FALSE" as Yes/No and "NAN" as "N/A". The fields are independent, so calls may come in
 * any order, with a later call overwriting what an earlier one stored.
 */
using System;

namespace QuataTro.UI.Reports
{
	public class ReportExtraFields : QuataTro.InternalInterfaces.IReportExtraFields
	{
		/// <summary>
		/// Display forms written in place of boolean values by FillExtraFields and by the flag
		/// setters.
		/// </summary>
		private const string YES = "Yes";
		private const string NO = "No";

		/// <summary>
		/// The alarm, hold, event, I/O point, networked point and IsSoe flags are written only by
		/// FillExtraFields, and they stay null until it runs with a non-null variable.
		/// </summary>
		private string m_strIsAlarm;
		private string m_strIsHold;
		private string m_strIsEvent;
		private string m_strIsIOPoint;
		private string m_strIsNetWorkedPoint;
		private string m_strIsControlConstant;
		private string m_strIsUsedByCode;
		private string m_strIsSoe;

		/// <summary>
		/// The joined string and exchange revision come only from JoinStrings, and the token prefix
		/// and token come only from GetPrefixAndToken.
		/// </summary>
		private string m_strJoinedString;
		private string m_strExchangeRevision;
		private string m_strTokenPrefix;
		private string m_strToken;
		private string m_strRack;
		private string m_strIOType;
		private string m_strIOClass;
		private string m_strConfigpath;
		private string m_strTBName;
		private string m_strCheckOutStatus;
		private string m_strIsArray;
		private string m_strDisplayLimitsEnable;
		private string m_strDisplayHigh;
		private string m_strDisplayLow;
		private string m_strDeadBandEnable;
		private string m_strDeadBand;
		private string m_strEntryHighLimit;
		private string m_strHasEntryHighLimit;
		private string m_strEntryLowLimit;
		private string m_strHasEntryLowLimit;
		private string m_strCardJumpers;
		private string m_Used;

		private string m_RawUnit;

		private string m_strIsWritten;
		private string m_strIsRead;
		private string m_strIsConnectedToIO;
		private string m_IsIntrinsic;
		private string m_DeviceTag;
		private string m_Direction;
		private string m_Units;

		public string Units
		{
			get { return m_Units; }
			set { m_Units = value; }
		}

		public string Direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		public string DeviceTag
		{
			get { return m_DeviceTag; }
			set { m_DeviceTag = value; }
		}

		/// <summary>
		/// A null field is replaced with "" and stored on read, so callers never get null. The
		/// setter stores null as given, and the next read converts it again.
		/// </summary>
		public string IsWritten
		{
			get
			{
				if(m_strIsWritten != null)
					return m_strIsWritten;
				m_strIsWritten = "";
				return m_strIsWritten;
			}
			set
			{
				m_strIsWritten = value;
			}
		}

		public string IsRead
		{
			get
			{
				if(m_strIsRead != null)
					return m_strIsRead;
				m_strIsRead = "";
				return m_strIsRead;
			}
			set
			{
				m_strIsRead = value;
			}
		}

		public string IsIntrinsic
		{
			get
			{
				if(m_IsIntrinsic != null)
					return m_IsIntrinsic;
				m_IsIntrinsic = "";
				return m_IsIntrinsic;
			}
			set
			{
				m_IsIntrinsic = value;
			}
		}

		public string IsConnectedToIO
		{
			get
			{
				if(m_strIsConnectedToIO != null)
					return m_strIsConnectedToIO;
				m_strIsConnectedToIO = "";
				return m_strIsConnectedToIO;
			}
			set
			{
				m_strIsConnectedToIO = value;
			}
		}

		/// <summary>
		/// Read-only; filled by GetRawUnit, and "" until that method finds a unit.
		/// </summary>
		public string RawUnit
		{
			get
			{
				if(m_RawUnit != null)
					return m_RawUnit;
				m_RawUnit = "";
				return m_RawUnit;
			}
		}

		/// <summary>
		/// Unlike the other setters, this one also maps null to "", so the field is never null
		/// after a set.
		/// </summary>
		public string Used
		{
			get
			{
				if(m_Used != null)
					return m_Used;
				m_Used = "";
				return m_Used;
			}
			set
			{
				m_Used = value;
				if(m_Used == null)
					m_Used = "";
			}
		}

		public string CardJumpers
		{
			get
			{
				if(m_strCardJumpers != null)
					return m_strCardJumpers;
				m_strCardJumpers = "";
				return m_strCardJumpers;
			}
		}

		/// <summary>
		/// Has no null-to-empty fallback, so it returns null until FillExtraFields has run.
		/// </summary>
		public string IsSoe
		{
			get
			{
				return m_strIsSoe;
			}
		}
		/// <summary>
		/// The setter turns "NAN", in any case and with surrounding spaces, into "N/A". Other
		/// values are kept exactly as given, so " nan " becomes "N/A" while " 12.5 " stays
		/// untrimmed.
		/// </summary>
		public string DisplayHigh
		{
			get
			{
				if(m_strDisplayHigh == null)
				{
					m_strDisplayHigh = "";
					return m_strDisplayHigh;
				}
				return m_strDisplayHigh;
			}
			set
			{                
				m_strDisplayHigh = value;
				if(m_strDisplayHigh != null && m_strDisplayHigh.Trim().ToUpper().Equals("NAN"))
				{
					m_strDisplayHigh = "N/A";
				}
			}
		}

		/// <summary>
		/// Same NAN-to-N/A mapping and null-to-empty read as DisplayHigh.
		/// </summary>
		public string DisplayLow
		{
			get
			{
				if(m_strDisplayLow == null)
				{
					m_strDisplayLow = "";
					return m_strDisplayLow;
				}
				return m_strDisplayLow;
			}
			set
			{
				m_strDisplayLow = value;
				if(m_strDisplayLow != null && m_strDisplayLow.Trim().ToUpper().Equals("NAN"))
				{
					m_strDisplayLow = "N/A";
				}
			}
		}
		/// <summary>
		/// The setter maps "TRUE" and "FALSE", ignoring case and surrounding spaces, to Yes and No;
		/// any other value, such as "1", is kept unchanged.
		/// </summary>
		public string HasEntryLowLimit
		{
			get
			{
				if(m_strHasEntryLowLimit == null)
				{
					m_strHasEntryLowLimit = "";
					return m_strHasEntryLowLimit;
				}
				return m_strHasEntryLowLimit;
			}
			set
			{
				m_strHasEntryLowLimit = value;
				if(m_strHasEntryLowLimit != null)
				{
					if(m_strHasEntryLowLimit.Trim().ToUpper().Equals("TRUE"))
						m_strHasEntryLowLimit = YES;
					else
					{
						if(m_strHasEntryLowLimit.Trim().ToUpper().Equals("FALSE"))
							m_strHasEntryLowLimit = NO;
					}
				}
			}
		}
		public string HasEntryHighLimit
		{
			get
			{
				if(m_strHasEntryHighLimit == null)
				{
					m_strHasEntryHighLimit = "";
					return m_strHasEntryHighLimit;
				}
				return m_strHasEntryHighLimit;
			}
			set
			{
				m_strHasEntryHighLimit = value;
				if(m_strHasEntryHighLimit != null)
				{
					if(m_strHasEntryHighLimit.Trim().ToUpper().Equals("TRUE"))
						m_strHasEntryHighLimit = YES;
					else
					{
						if(m_strHasEntryHighLimit.Trim().ToUpper().Equals("FALSE"))
							m_strHasEntryHighLimit = NO;
					}
				}
			}
		}
		/// <summary>
		/// Same NAN-to-N/A mapping as DisplayHigh, and EntryHighLimit below does the same.
		/// </summary>
		public string EntryLowLimit
		{
			get
			{
				if(m_strEntryLowLimit == null)
				{
					m_strEntryLowLimit = "";
					return m_strEntryLowLimit;
				}
				return m_strEntryLowLimit;
			}
			set
			{
				m_strEntryLowLimit = value;
				if(m_strEntryLowLimit != null && m_strEntryLowLimit.Trim().ToUpper().Equals("NAN"))
				{
					m_strEntryLowLimit = "N/A";
				}
			}
		}
		public string EntryHighLimit
		{
			get
			{
				if(m_strEntryHighLimit == null)
				{
					m_strEntryHighLimit = "";
					return m_strEntryHighLimit;
				}
				return m_strEntryHighLimit;
			}
			set
			{
				m_strEntryHighLimit = value;
				if(m_strEntryHighLimit != null && m_strEntryHighLimit.Trim().ToUpper().Equals("NAN"))
				{
					m_strEntryHighLimit = "N/A";
				}
			}
		}
		/// <summary>
		/// No null-to-empty fallback here, so reads return null until a value is set.
		/// </summary>
		public string DeadBand			// Variable Configuration -
		{
			get
			{
				return m_strDeadBand;
			}
			set
			{
				m_strDeadBand = value;
			}
		}
		/// <summary>
		/// Maps TRUE/FALSE to Yes/No like HasEntryLowLimit, but reads may return null.
		/// </summary>
		public string DeadBandEnable	// Variable Configuration -
		{
			get
			{
				return m_strDeadBandEnable;
			}
			set
			{
				m_strDeadBandEnable = value;
				if(m_strDeadBandEnable != null)
				{
					if(m_strDeadBandEnable.Trim().ToUpper().Equals("TRUE"))
						m_strDeadBandEnable = YES;
					else
					{
						if(m_strDeadBandEnable.Trim().ToUpper().Equals("FALSE"))
							m_strDeadBandEnable = NO;
					}
				}
			}
		}
		public string DisplayLimitsEnable // Variable Configuration -
		{
			get
			{
				return m_strDisplayLimitsEnable;
			}
			set
			{
				m_strDisplayLimitsEnable = value;
				if(m_strDisplayLimitsEnable != null)
				{
					if(m_strDisplayLimitsEnable.Trim().ToUpper().Equals("TRUE"))
						m_strDisplayLimitsEnable = YES;
					else
					{
						if(m_strDisplayLimitsEnable.Trim().ToUpper().Equals("FALSE"))
							m_strDisplayLimitsEnable = NO;
					}
				}
			}
		}

		public string IsUsedByCode // Variable Configuration -
		{
			get
			{
				return m_strIsUsedByCode;
			}
			set
			{
				m_strIsUsedByCode = value;
				if(m_strIsUsedByCode != null)
				{
					if(m_strIsUsedByCode.Trim().ToUpper().Equals("TRUE"))
						m_strIsUsedByCode = YES;
					else
					{
						if(m_strIsUsedByCode.Trim().ToUpper().Equals("FALSE"))
							m_strIsUsedByCode = NO;
					}
				}
			}
		}
		public string CheckOutStatus // Variable Configuration -
		{
			get
			{
				return m_strCheckOutStatus;
			}
			set
			{
				m_strCheckOutStatus = value;
			}
		}
		/// <summary>
		/// The setter stores the name as given, while GetTBName stores a trimmed, shortened form.
		/// </summary>
		public string TBName // Variable Configuration -
		{
			get
			{
				if(m_strTBName == null)
				{
					m_strTBName = "";
					return m_strTBName;
				}
				return m_strTBName;
			}
			set
			{
				m_strTBName = value;
			}
		}
		public string ConfigPath // Variable Configuration -
		{
			get
			{
				if(m_strConfigpath == null)
				{
					m_strConfigpath = "";
					return m_strConfigpath;
				}
				return m_strConfigpath;
			}
			set
			{
				m_strConfigpath = value;
			}
		}
		/// <summary>
		/// Unlike the other flag setters, any non-null value other than TRUE becomes No, so "1" or
		/// "" reads back as "No".
		/// </summary>
		public string IsArray // Variable Configuration -
		{
			get
			{
				return m_strIsArray;
			}
			set
			{
				m_strIsArray = value;
				if(m_strIsArray != null)
				{
					if(m_strIsArray.Trim().ToUpper().Equals("TRUE"))
						m_strIsArray = YES;
					else
						m_strIsArray = NO;
				}
			}
		}
		public string IOType
		{
			get
			{
				return m_strIOType;
			}
			set 
			{
				m_strIOType = value;
			}
		}
		public string IOClass
		{
			get
			{
				return m_strIOClass;
			}
			set
			{
				m_strIOClass = value;
			}
		}
		/// <summary>
		/// Read-only; written only by GetRack.
		/// </summary>
		public string Rack
		{
			get
			{
				return m_strRack;
			}
		}
		public string TokenPrefix
		{
			get
			{
				return m_strTokenPrefix;
			}
		}
		public string Token
		{
			get
			{
				return m_strToken;
			}
		}
		public string ExchangeRevision
		{
			get
			{
				return m_strExchangeRevision;
			}
		}
		public string IsAlarm
		{
			get
			{
				return m_strIsAlarm;
			}
		}
		public string IsHold
		{
			get
			{
				return m_strIsHold;
			}
		}
		public string IsEvent
		{
			get
			{
				return m_strIsEvent;
			}
		}
		public string IsNetWorkedPoint
		{
			get
			{
				return m_strIsNetWorkedPoint;
			}
		}
		public string IsIOPoint
		{
			get
			{
				return m_strIsIOPoint;
			}
		}
		/// <summary>
		/// Can be set directly, and FillExtraFields overwrites it with Yes or No.
		/// </summary>
		public string IsControlConstant
		{
			get
			{
				return m_strIsControlConstant;
			}
			set
			{
				m_strIsControlConstant = value;
			}
		}
		public string JoinedString
		{
			get
			{
				return m_strJoinedString;
			}
		}

		/// <summary>
		/// Leaves the listed fields null; each of the other constructors runs this first and then
		/// fills its own fields.
		/// </summary>
		public ReportExtraFields() 
		{
			m_strIsAlarm = null;
			m_strIsHold = null;
			m_strIsEvent = null;
			m_strIsIOPoint = null;
			m_strIsNetWorkedPoint = null;
			m_strIsControlConstant = null;
			m_strJoinedString = null;
			m_strExchangeRevision = null;
		}

		public ReportExtraFields(QuataTro.Automation.IVariable Variable) : this()
		{
			FillExtraFields(Variable);
		}

		public ReportExtraFields(string str32bitAddress) : this()
		{
			GetPrefixAndToken(str32bitAddress);
		}

		/// <summary>
		/// bExchangeRev chooses whether JoinStrings fills ExchangeRevision or JoinedString.
		/// </summary>
		public ReportExtraFields(string strFirstString,string strSecondString,bool bExchangeRev) : this()
		{
			JoinStrings(strFirstString,strSecondString,bExchangeRev);
		}

		/// <summary>
		/// Removes every digit 0-9 from the type and stores the rest as the class, so "AI16"
		/// becomes "AI"; a null type stores null. The IndexOf check only skips a Replace call when
		/// that digit is absent.
		/// </summary>
		public void GetIOClass(string strIOType)
		{
			if(strIOType != null)
			{
				for(int i=0;i<=9;i++)
				{
					if(strIOType.IndexOf(i.ToString())!=-1)
					{
						strIOType = strIOType.Replace(i.ToString(),"");
					}
				}
			}

			m_strIOClass = strIOType;	
		}	
	
		public void GetConfigPath(string strConfigPath)
		{
	
		}

		/// <summary>
		/// Concatenates name and number without a separator, so "R" and "3" give "R3". If either is
		/// null or blank, the earlier rack value is kept.
		/// </summary>
		public void GetRack(string strChannelName,string strChannelNumber)
		{
			if(strChannelName != null && strChannelName.Trim().Length > 0 && strChannelNumber != null && strChannelNumber.Trim().Length > 0)
			{
				m_strRack = strChannelName + strChannelNumber ;
			}
		}

		/// <summary>
		/// After trimming, an eight-character address splits into a four-character prefix and a
		/// four-character token, so "0001A2B3" gives "0001" and "A2B3". A four-character address
		/// becomes the token with no prefix. Other lengths leave both fields as they were, while a
		/// null or blank address clears both.
		/// </summary>
		public void GetPrefixAndToken(string str32bitAddress)
		{
			if(str32bitAddress != null && str32bitAddress.Trim().Length > 0)
			{
				str32bitAddress = str32bitAddress.Trim();
				if(str32bitAddress.Length == 8)
				{
					m_strTokenPrefix = str32bitAddress.Substring(0,4);
					m_strToken = str32bitAddress.Substring(4);
				}
				else
				{
					if(str32bitAddress.Length == 4)
					{
						m_strTokenPrefix = null;
						m_strToken = str32bitAddress;
					}
				}
			}
			else
			{
				m_strTokenPrefix = null;
				m_strToken = null;
			}
		}

		/// <summary>
		/// A string counts as present when it is non-null and not just spaces, and present strings
		/// are used untrimmed. With bExchangeRev, "3" and "2" give "3.2", "3" alone gives "3.00",
		/// and "2" alone gives "0.2". Without it, the strings are concatenated without a separator,
		/// or the present one is used alone. Two absent strings store null.
		/// </summary>
		public void JoinStrings(string strFirstString,string strSecondString,bool bExchangeRev)
		{
			if(bExchangeRev)
			{
				if(strFirstString != null && strFirstString.Trim().Length > 0 && strSecondString != null && strSecondString.Trim().Length > 0)
					m_strExchangeRevision = strFirstString + "." + strSecondString ;
				else
					if((strFirstString != null && strFirstString.Trim().Length > 0) && (strSecondString == null || strSecondString.Trim().Length == 0))
						m_strExchangeRevision = strFirstString + ".00";
					else
						if((strFirstString == null || strFirstString.Trim().Length == 0) && (strSecondString != null && strSecondString.Trim().Length > 0))
							m_strExchangeRevision = "0." + strSecondString ;
						else
							m_strExchangeRevision = null;
			}
			else
			{
				if(strFirstString != null && strFirstString.Trim().Length > 0 && strSecondString != null && strSecondString.Trim().Length > 0)
					m_strJoinedString = strFirstString + strSecondString ;
				else
					if((strFirstString != null && strFirstString.Trim().Length > 0) && (strSecondString == null || strSecondString.Trim().Length == 0))
						m_strJoinedString = strFirstString;
					else
						if((strFirstString == null || strFirstString.Trim().Length == 0) && (strSecondString != null && strSecondString.Trim().Length > 0))
							m_strJoinedString = strSecondString ;
						else	
							m_strJoinedString = null;
			}
		}

		public void FillExtraFields(QuataTro.Automation.IVariable Variable)
		{
			// A null variable leaves every flag as it was, which is null right after construction.
			if(Variable == null)
				return;
			if(Variable.IsAlarm)
				m_strIsAlarm = YES;
			else
				m_strIsAlarm = NO;

			if(Variable.IsHold)
				m_strIsHold = YES;
			else
				m_strIsHold = NO;

			if(Variable.IsEvent)
				m_strIsEvent = YES;
			else
				m_strIsEvent = NO;

			// A non-blank EgdPage marks the point as networked.
			if( Variable.EgdPage != null && Variable.EgdPage.Trim().Length > 0)
				m_strIsNetWorkedPoint = YES;
			else
				m_strIsNetWorkedPoint = NO;

			// The point counts as I/O when any child connection's runtime type name equals this
			// exact full name. The loop stops at the first match, and a derived type with another
			// name does not count.
			if(Variable.ChildConnections != null && Variable.ChildConnections.Length > 0)
			{
				m_strIsIOPoint = NO;
				foreach(QuataTro.Automation.IVariable Var in Variable.ChildConnections)
				{
					if(Var.GetType().ToString().Trim().Equals("QuataTro.Config.IO.MarkVI.MarkVIIoPoint"))
					{
						m_strIsIOPoint = YES;
						break;
					}
				}
			}
			else
				m_strIsIOPoint = NO;

			// Either of the two ControlConstant kinds counts as Yes.
			if(Variable.ControlConstant == QuataTro.Automation.ControlConstant.ControlConstant || Variable.ControlConstant == QuataTro.Automation.ControlConstant.EgdConstant)
				m_strIsControlConstant = YES;
			else
				m_strIsControlConstant = NO;

			if(Variable.IsSoe)
				m_strIsSoe = YES;
			else
				m_strIsSoe = NO;
		}

		/// <summary>
		/// Keeps the last four characters of the trimmed name, so "TBAI12" gives "AI12". Math.Max
		/// keeps shorter names whole, and a null or blank name stores "".
		/// </summary>
		public void GetTBName(string strTBName)
		{
			if(strTBName != null && strTBName.Trim().Length > 0)
			{
				strTBName = strTBName.Trim();
				int iLength = strTBName.Trim().Length;
				m_strTBName = strTBName.Substring(Math.Max(iLength-4,0));
			}
			else
				m_strTBName = "";
		}

		/// <summary>
		/// Empty strings still count, giving for example "J1 = "; only a null name or value stores
		/// "".
		/// </summary>
		public void GetCardJumpers(string JumperName,string JumperValue)
		{
			if(JumperName != null && JumperValue != null)
			{
				m_strCardJumpers = JumperName + " = " + JumperValue;
			}
			else
				m_strCardJumpers = "";
		}

		/// <summary>
		/// Walks back from the end until it meets a digit, '.', '+' or '-', leaving iIndex on the
		/// first character of the trailing text. For "4-20 mA" it stops at '0' with iIndex 4, and
		/// the trimmed tail "mA" is stored. If the string ends in a numeric character or has none
		/// at all, iIndex is -1 or 0, and the earlier unit is kept.
		/// </summary>
		public void GetRawUnit(string strSwConfigVal)
		{
			if(strSwConfigVal != null)
			{
				int iStrLength = strSwConfigVal.Length;
				int iIndex = -1;
				Char[] chTempArray = strSwConfigVal.ToCharArray(0,iStrLength);
				for(int i=iStrLength-1;i>=0;i--)
				{
					Char chTemp = chTempArray[i];
					if(IsDigit(chTemp) || chTemp == '.' || chTemp == '+' || chTemp=='-')
						break;
					iIndex = i;
				}

				if(iIndex > 0)
				{
					m_RawUnit = strSwConfigVal.Substring(iIndex).Trim();
				}
			}
		}

		/// <summary>
		/// Returns true when the single character parses as a 16-bit integer, as '0' to '9' do.
		/// Otherwise the parse throws, the catch swallows the exception, and false is returned.
		/// </summary>
		private bool IsDigit(Char c)
		{
			bool rt = false;
			string str = c.ToString();
			try
			{
				System.Int16.Parse(str);
				rt = true;
			}
			catch
			{
				rt = false;
			}
			return rt;
		}
	}
}
