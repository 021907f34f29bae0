using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuataTro.UI.Reports
{
	/// <summary>
	/// Edits the row filter of a report: a DataView RowFilter expression over the report's column names.
	/// Conditions are picked from the columns and appended with AND or OR; the expression can also be typed.
	/// </summary>
	public class ReportFilterEditor : Form
	{
		#region Private Fields
		private static readonly string[] s_Operators = new string[] { "=", "<>", "<", "<=", ">", ">=", "LIKE" };
		private ComboBox m_Column = new ComboBox();
		private ComboBox m_Operator = new ComboBox();
		private TextBox m_Value = new TextBox();
		private Button m_And = new Button();
		private Button m_Or = new Button();
		private TextBox m_Filter = new TextBox();
		private Button m_OK = new Button();
		private Button m_Cancel = new Button();
		#endregion

		/// <summary>
		/// Creates the editor for the columns of a report.
		/// </summary>
		public ReportFilterEditor(Report report)
		{
			Text = ReportComponentUIResources.FilterElementName;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			ClientSize = new Size(520, 200);
			m_Column.DropDownStyle = ComboBoxStyle.DropDownList;
			m_Operator.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (ReportColumn column in report.ReportDataTable.Columns)
			{
				if (!column.Hidden)
					m_Column.Items.Add(column.ColumnName);
			}
			m_Operator.Items.AddRange(s_Operators);
			if (m_Column.Items.Count > 0)
				m_Column.SelectedIndex = 0;
			m_Operator.SelectedIndex = 0;
			m_Column.SetBounds(10, 12, 170, 21);
			m_Operator.SetBounds(186, 12, 70, 21);
			m_Value.SetBounds(262, 12, 130, 21);
			m_And.SetBounds(398, 11, 54, 24);
			m_And.Text = "AND";
			m_And.Click += delegate { AddCondition("AND"); };
			m_Or.SetBounds(458, 11, 54, 24);
			m_Or.Text = "OR";
			m_Or.Click += delegate { AddCondition("OR"); };
			m_Filter.SetBounds(10, 46, 502, 100);
			m_Filter.Multiline = true;
			m_OK.SetBounds(356, 160, 75, 26);
			m_OK.Text = "OK";
			m_OK.DialogResult = DialogResult.OK;
			m_Cancel.SetBounds(437, 160, 75, 26);
			m_Cancel.Text = "Cancel";
			m_Cancel.DialogResult = DialogResult.Cancel;
			AcceptButton = m_OK;
			CancelButton = m_Cancel;
			Controls.AddRange(new Control[] { m_Column, m_Operator, m_Value, m_And, m_Or, m_Filter, m_OK, m_Cancel });
		}

		/// <summary>The RowFilter expression.</summary>
		public string Filter
		{
			get { return m_Filter.Text.Trim(); }
			set { m_Filter.Text = value; }
		}

		/// <summary>
		/// Appends the condition built from the column, operator and value boxes, joined to what is there by
		/// the conjunction.
		/// </summary>
		private void AddCondition(string conjunction)
		{
			if (m_Column.SelectedItem == null)
				return;
			string value = m_Value.Text.Replace("'", "''");
			if ((string)m_Operator.SelectedItem == "LIKE" && value.IndexOfAny(new char[] { '*', '%' }) < 0)
				value = "*" + value + "*";
			string condition = string.Format("[{0}] {1} '{2}'", m_Column.SelectedItem, m_Operator.SelectedItem, value);
			m_Filter.Text = Filter.Length == 0 ? condition : Filter + " " + conjunction + " " + condition;
		}
	}
}
