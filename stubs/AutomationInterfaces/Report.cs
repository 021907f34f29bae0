// Stand-in for the toolbox's automation API (AutomationInterfaces): the report interface that both the report
// table (Report) and the report window (ReportFrameWnd) offer.
using System.Data;
using System.Drawing;
using System.Windows.Forms;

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
		string ReportDirectory { get; set; }
		string ReportVersion { get; }
		string Description { get; set; }
		Form ControllerForm { get; set; }
		int RowCount { get; }
		int ViewRowCount { get; }
		int ColumnCount { get; }
		int ViewColumnCount { get; }
		DataTable ReportDataTable { get; }
		DataView ReportDefaultView { get; }
		DataGridTableStyle ReportDataTableStyle { get; }
		ImageList DefaultImgList { get; }
		bool AllowReportSorting { get; set; }

		string GetValue(int iRowNum, string sColumnHeading);
		void SetValue(int iRowNum, string sColumnHeading, string sValue);
		bool IsVersionGTorEQto(string sVersion);
		bool FilterTable(string sFilter);
		bool FilterView(string sFilter);
		bool AddRow(string[] row);
		bool AddRow(string[] row, Locator locator);
		bool AddRow(string[] row, Color clr);
		void AddColumn(string sColumnHeading);
		void AddColumn(string sColumnHeading, string sColumnDescription);
		void AddColumn(string sColumnHeading, string sColumnDescription, bool bDefault);
		void AddColumn(string sColumnHeading, string sColumnDescription, bool bDefault, bool bRequired);
		void AddColumn(string sColumnHeading, string sDesc, bool bDefault, bool bHidden, bool bRequired, string sAlignment, bool bLocatable, ImageList ImgList);
		bool SetRowColor(int iRow, Color clr);
		bool SetCellColor(int iRow, string sColumnHeading, Color clr);
		Color GetCellColor(int iRow, string sColumnHeading);
		bool SetCellForeColor(int iRow, string sColumnHeading, Color clr);
		Color GetCellForeColor(int iRow, string sColumnHeading);
		ImageList GetColImgList(string sColumnHeading);
		bool SetColImgList(string sColumnHeading, ImageList imgList);
		bool SelectCellImg(int iRow, string sColumnHeading, int iImg);
		bool SelectCellImg(int iRow, string sColumnHeading, ReportDefaultSymbols eImg);
		int GetSelectedCellImgIndex(int iRow, string sColumnHeading);
		bool InitializeUserGeneratedReport();
		bool LoadCSVFile(string sFile);
		bool SaveAsCSV(string sFile);
	}
}
