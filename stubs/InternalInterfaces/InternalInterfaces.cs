// Stand-in for the toolbox's internal interfaces (InternalInterfaces): declarations only.
using QuataTro.Automation;

namespace QuataTro.InternalInterfaces
{
	/// <summary>The frame window of a controller: a Form that edits a controller device.</summary>
	public interface IControllerFrameWnd
	{
		IControllerDevice Device { get; }
	}

	/// <summary>The report fields computed from a variable (see QuataTro.UI.Reports.ReportExtraFields).</summary>
	public interface IReportExtraFields
	{
		string Units { get; set; }
		string Direction { get; set; }
		string DeviceTag { get; set; }
		string IsWritten { get; set; }
		string IsRead { get; set; }
		string IsIntrinsic { get; set; }
		string IsConnectedToIO { get; set; }
		string RawUnit { get; }
		string Used { get; set; }
		string CardJumpers { get; }
		string IsSoe { get; }
		string DisplayHigh { get; set; }
		string DisplayLow { get; set; }
		string HasEntryLowLimit { get; set; }
		string HasEntryHighLimit { get; set; }
		string EntryLowLimit { get; set; }
		string EntryHighLimit { get; set; }
		string DeadBand { get; set; }
		string DeadBandEnable { get; set; }
		string DisplayLimitsEnable { get; set; }
		string IsUsedByCode { get; set; }
		string CheckOutStatus { get; set; }
		string TBName { get; set; }
		string ConfigPath { get; set; }
		string IsArray { get; set; }
		string IOType { get; set; }
		string IOClass { get; set; }
		string Rack { get; }
		string TokenPrefix { get; }
		string Token { get; }
		string ExchangeRevision { get; }
		string IsAlarm { get; }
		string IsHold { get; }
		string IsEvent { get; }
		string IsNetWorkedPoint { get; }
		string IsIOPoint { get; }
		string IsControlConstant { get; set; }
		string JoinedString { get; }
		void GetIOClass(string strIOType);
		void GetConfigPath(string strConfigPath);
		void GetRack(string strChannelName,string strChannelNumber);
		void GetPrefixAndToken(string str32bitAddress);
		void JoinStrings(string strFirstString,string strSecondString,bool bExchangeRev);
		void FillExtraFields(IVariable Variable);
		void GetTBName(string strTBName);
		void GetCardJumpers(string JumperName,string JumperValue);
		void GetRawUnit(string strSwConfigVal);	}
}
