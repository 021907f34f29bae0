/* Stand-in for Windows' gdi32.dll: GetDeviceCaps, which the print code (PrintGenericDialog.cs, ReportFrameWnd.cs,
   HTMLReportWindow.cs) asks for the printer's physical offsets. Under Mono every page is drawn on a surface whose
   origin is the corner of the paper (a cairo PDF/PostScript page for the CUPS printer, a bitmap in preview), so
   the device has no unprintable edge and both offsets are 0 whatever device the hdc stands for. Other indexes
   are not asked by the code. Built by src/ReportComponentUI.csproj into libgdi32.so beside ReportComponentUI;
   the dllmap in ReportComponentUI's .config sends DllImport("gdi32.dll") here instead of Mono's libgdiplus. */

/* hdc: the handle Graphics.GetHdc gave, whole (under Mono a GpGraphics pointer, not readable here);
   index: PHYSICALOFFSETX (112) or PHYSICALOFFSETY (113), the only ones the code asks. */
int GetDeviceCaps(void *hdc, int index)
{
	return 0;
}
