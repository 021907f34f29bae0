using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace QuataTro.Util
{
	/// <summary>
	/// Remembers a form's placement (bounds and window state) between runs: restores it when the form loads and
	/// saves it when the form closes, in the current user's settings under "FormState\&lt;form type&gt;".
	/// </summary>
	public class FormStatePersister : Component
	{
		#region Private Fields
		private Form m_Form;
		#endregion

		/// <summary>
		/// The stored placement of a form.
		/// </summary>
		private class Placement : CurrentUserSettings
		{
			public Rectangle m_Bounds;
			public FormWindowState m_WindowState;

			public Placement(string subKey) : base(subKey)
			{
				Load(false);
			}
		}

		/// <summary>
		/// Initializes the persister as a component of a form's container.
		/// </summary>
		public FormStatePersister(IContainer container)
		{
			container.Add(this);
		}

		#region Properties
		/// <summary>The form whose placement is remembered.</summary>
		public Form Form
		{
			get { return m_Form; }
			set
			{
				if (m_Form != null)
				{
					m_Form.Load -= Form_Load;
					m_Form.FormClosing -= Form_FormClosing;
				}
				m_Form = value;
				if (m_Form != null)
				{
					m_Form.Load += Form_Load;
					m_Form.FormClosing += Form_FormClosing;
				}
			}
		}

		/// <summary>true to remember a minimized state as well; else a minimized form comes back normal.</summary>
		public bool SaveAllWindowStyles { get; set; }

		/// <summary>true to remember each form of the type by its caption; else one placement for the type.</summary>
		public bool SaveInstances { get; set; }
		#endregion

		#region Events
		private Placement CreatePlacement()
		{
			string subKey = "FormState\\" + m_Form.GetType().Name;
			return new Placement(SaveInstances ? subKey + "\\" + m_Form.Text : subKey);
		}

		private void Form_Load(object sender, EventArgs e)
		{
			Placement placement = CreatePlacement();
			if (placement.m_Bounds.IsEmpty)
				return;
			m_Form.StartPosition = FormStartPosition.Manual;
			m_Form.Bounds = placement.m_Bounds;
			m_Form.WindowState = placement.m_WindowState;
		}

		private void Form_FormClosing(object sender, FormClosingEventArgs e)
		{
			Placement placement = CreatePlacement();
			placement.m_Bounds = m_Form.WindowState == FormWindowState.Normal ? m_Form.Bounds : m_Form.RestoreBounds;
			placement.m_WindowState = m_Form.WindowState == FormWindowState.Minimized && !SaveAllWindowStyles
				? FormWindowState.Normal : m_Form.WindowState;
			placement.Save(false);
		}
		#endregion
	}
}
