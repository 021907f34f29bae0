using System;
using System.IO;

namespace QuataTro.Util
{
	/// <summary>
	/// Where the toolbox's products are installed: each product has a folder, holding one folder per installed
	/// version ("...\ToolBoxST\V04.06.05C\"); the running application is in one of those version folders.
	/// </summary>
	public static class InstallInfo
	{
		/// <summary>
		/// The folder of the running toolbox that holds its version folders.
		/// </summary>
		public static string ToolboxST
		{
			get { return Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar)); }
		}

		/// <summary>
		/// The installed versions of a product: the names of the version folders in its folder, which stands
		/// beside the running toolbox's folder.
		/// </summary>
		/// <param name="product">The product ("ToolBoxST" ...).</param>
		/// <returns>The version folder names; none if the product is not installed.</returns>
		public static string[] Versions(string product)
		{
			DirectoryInfo folder = new DirectoryInfo(Path.Combine(Path.GetDirectoryName(ToolboxST), product));
			if (!folder.Exists)
				return new string[0];
			return Array.ConvertAll(folder.GetDirectories(), delegate(DirectoryInfo version) { return version.Name; });
		}
	}
}
