#region Using directives
using System.Windows.Forms;
#endregion // Using directives
namespace QuataTro.UI.Reports
{
	/// <summary>
	/// This has the same members as IRepTwoListSel plus Caption and ShowDialog. It does not inherit
	/// that interface, so one cannot be passed as the other.
	/// </summary>
	public interface IRepTwoListSelDlg
	{
		DialogResult ShowDialog();

		//
		// caption of the window itself
		//
		string Caption
		{
			get;
			set;
		}

		//
		// the list of items that are currently selected
		// 
		object[] SelectedList
		{
			get;
			set;
		}

		//
		// the list of items that can be selected (along with the current selections)
		//
		object[] SelectableItemsList
		{
			get;
			set;
		}

		//
		// is option to turn off add and remove in the window
		//
		bool  IsReadOnly
		{
			get;
			set;
		}

		//
		// allow user to clikc on columns in order to sort them 
		//
		bool AllowUserSorting
		{
			get;
			set;
		}

		//
		// name to give left list view... 
		//
		string Column1Label
		{
			get;
			set;
		}

		//
		// name to give right list view... 
		//
		string Column2Label
		{
			get;
			set;
		}
	}
}
