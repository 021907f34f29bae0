// Stand-in for the toolbox's automation API (AutomationInterfaces): the report interface that both the report
// table (Report) and the report window (ReportFrameWnd) offer.
using System.Drawing;

namespace QuataTro.Automation
{
	/// <summary>Images of the report's default image list.</summary>
	public enum ReportDefaultSymbols
	{
		Fail,
		Pass,
		Unverified,
	}

	/// <summary>A report: a table of rows and columns with colours and cell images.</summary>
	public interface IReport
	{
		string ReportName { get; set; }
		string GetValue(int iRowNum, string sColumnHeading);
		void SetValue(int iRowNum, string sColumnHeading, string sValue);
		bool FilterView(string sFilter);
		bool AddRow(string[] row);
		bool AddRow(string[] row, Color clr);
		void AddColumn(string sColumnHeading);
		void AddColumn(string sColumnHeading, string sColumnDescription, bool bDefault, bool bRequired);
		bool SetCellColor(int iRow, string sColumnHeading, Color clr);
		Color GetCellColor(int iRow, string sColumnHeading);
		bool SelectCellImg(int iRow, string sColumnHeading, ReportDefaultSymbols eImg);
		int GetSelectedCellImgIndex(int iRow, string sColumnHeading);
		bool InitializeUserGeneratedReport();
	}
}
