using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using GlacialComponents.Controls;
using GlacialComponents.Controls.GlacialTreeList;
using GlacialComponents.Controls.GTLCommon;
using QuataTro.Util.Compare;

namespace QuataTro.UI
{
	/// <summary>
	/// Displays auto configuration file sizes as a tree list.
	/// </summary>
	public class UserCntrlAutoConfigFileSizes : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
 
		private System.Windows.Forms.ImageList m_itemIconList;
		private GlacialTreeList m_GLTreeList;

		/// <summary>
		/// Kept so the control's event handlers can reach the displayed results after
		/// DisplayResults returns.
		/// </summary>
		protected CompareResultNodeCollection m_ResultsToDisplay = null;

		/// <summary>
		/// The bold font of the total download size row, made once for the control.
		/// </summary>
		private Font m_BoldFont = null;

		/// <summary>
		/// Gets the GlacialTreeList contained in this control.
		/// </summary>
		public GlacialTreeList GLTreeList
		{
			get {return m_GLTreeList;}
		}


		public UserCntrlAutoConfigFileSizes()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				if (m_BoldFont != null)
				{
					m_BoldFont.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn m_ColItems = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn m_ColFiles = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn m_ColSizeInKB = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			GlacialComponents.Controls.GlacialTreeList.GTLColumn m_DownloadSizeInKB = new GlacialComponents.Controls.GlacialTreeList.GTLColumn();
			this.m_itemIconList = new System.Windows.Forms.ImageList(this.components);
			this.m_GLTreeList = new GlacialComponents.Controls.GlacialTreeList.GlacialTreeList();
			this.SuspendLayout();
			// 
			// m_itemIconList
			// 
			this.m_itemIconList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.m_itemIconList.ImageSize = new System.Drawing.Size(12, 12);
			this.m_itemIconList.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// m_GLTreeList
			// 
			this.m_GLTreeList.AlternateBackground = System.Drawing.Color.FromArgb(((System.Byte)(224)), ((System.Byte)(224)), ((System.Byte)(224)));
			m_ColItems.BackColor = System.Drawing.Color.White;
			m_ColItems.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), 0, 0);
			m_ColItems.ImageIndex = -1;
			m_ColItems.Name = "m_ColItems";
			m_ColItems.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.None;
			m_ColItems.Text = "Item";
			m_ColItems.Width = 250;
			m_ColFiles.BackColor = System.Drawing.Color.White;
			m_ColFiles.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), 0, 0);
			m_ColFiles.ImageIndex = -1;
			m_ColFiles.Name = "m_ColFiles";
			m_ColFiles.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.None;
			m_ColFiles.Text = "File(s)";
			m_ColFiles.Width = 340;
			m_ColSizeInKB.BackColor = System.Drawing.Color.White;
			m_ColSizeInKB.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), 0, 0);
			m_ColSizeInKB.ImageIndex = -1;
			m_ColSizeInKB.Name = "m_ColSizeInKB";
			m_ColSizeInKB.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.None;
			m_ColSizeInKB.Text = "Size(KB)";
			m_ColSizeInKB.Width = 90;
			m_DownloadSizeInKB.BackColor = System.Drawing.Color.White;
			m_DownloadSizeInKB.ForeColor = System.Drawing.Color.FromArgb(((System.Byte)(64)), 0, 0);
			m_DownloadSizeInKB.ImageIndex = -1;
			m_DownloadSizeInKB.Name = "m_DownloadSizeInKB";
			m_DownloadSizeInKB.SortType = GlacialComponents.Controls.GTLCommon.SortTypes.None;
			m_DownloadSizeInKB.Text = "Download Size(KB)";
			m_DownloadSizeInKB.Width = 200;
			this.m_GLTreeList.Columns.AddRange(new GlacialComponents.Controls.GlacialTreeList.GTLColumn[] {
																											  m_ColItems,
																											  m_ColFiles,
																											  m_ColSizeInKB,
																											  m_DownloadSizeInKB});
			this.m_GLTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.m_GLTreeList.DrawToEnd = true;
			this.m_GLTreeList.HotTrackingColor = System.Drawing.SystemColors.HotTrack;
			this.m_GLTreeList.ImageList = this.m_itemIconList;
			this.m_GLTreeList.Location = new System.Drawing.Point(0, 0);
			this.m_GLTreeList.Name = "m_GLTreeList";
			this.m_GLTreeList.SelectedTextColor = System.Drawing.SystemColors.HighlightText;
			this.m_GLTreeList.SelectionColor = System.Drawing.SystemColors.Highlight;
			this.m_GLTreeList.Size = new System.Drawing.Size(650, 240);
			this.m_GLTreeList.TabIndex = 0;
			this.m_GLTreeList.UnfocusedSelectionColor = System.Drawing.SystemColors.Highlight;
			// 
			// UserCntrlAutoConfigFileSizes
			// 
			this.Controls.Add(this.m_GLTreeList);
			this.Name = "UserCntrlAutoConfigFileSizes";
			this.Size = new System.Drawing.Size(650, 240);
			this.ResumeLayout(false);

		}
		#endregion

		#region DisplayResults()
		/// <summary>
		/// Displays a specific AutoConfigReportResultNode as a tree.
		/// </summary>
		public void DisplayResults(QuataTro.Util.Compare.CompareResultNodeCollection results)
		{
		   // Store tree for future access by control's event handlers.
		   m_ResultsToDisplay = results;

		   //Each meaningful change in the tree data should be wrapped inside the BeginUpdate()
		   //and EndUpdate pair.
		   m_GLTreeList.BeginUpdate();
		   //Remove existing nodes from the GTL.
		   m_GLTreeList.Nodes.Clear();

		   // A null collection leaves the list empty. Every element must implement
		   // IAutoConfigReportResultNode, or the cast throws and EndUpdate is never reached.
		   if (m_ResultsToDisplay != null)
			{
				QuataTro.Util.Compare.IAutoConfigReportResultNode xmlNode;

				//Display each node in the tree independently of the others.  
				foreach(QuataTro.Util.Compare.ICompareResultNode cNode in m_ResultsToDisplay)
				{
					xmlNode = (QuataTro.Util.Compare.IAutoConfigReportResultNode)cNode;
					AddRootNode(m_GLTreeList, xmlNode); 
				}
			}
		   //See note before m_GLTreeList.BeginUpdate() call.
		   m_GLTreeList.EndUpdate();
		}
		#endregion
	
		#region AddRootNode()

		protected void AddRootNode(GlacialTreeList treeList, 
			QuataTro.Util.Compare.IAutoConfigReportResultNode objectModelNode)
		{  
		   // Indices 1 to 3 refer to positions in m_itemIconList. -1 shows no image, which covers
		   // Equal and any other result. Index 0 is never chosen.
		   int iconIndex = 0;
		   //Determine image to be displayed in the GTL
		   switch(objectModelNode.Result)
		   {
				case QuataTro.Util.Compare.CompareResult.IncorrectOrder: iconIndex = 1; break;
				case QuataTro.Util.Compare.CompareResult.LogicalInconsistency: iconIndex = 2; break;
				case QuataTro.Util.Compare.CompareResult.MissingData: iconIndex = 3; break;
				default : iconIndex = -1; break;
		   }
		   
   		   
		   //Create a root node in the GTL for the specified node.
		   GTLTreeNode rootTreeNode = new GTLTreeNode(objectModelNode.Description);
   
		   

		   //Determine node's Bold state and sets the property accordingly.
		   if(objectModelNode.Description != null && objectModelNode.Description.Length >0 &&
				objectModelNode.Description.Equals("Total Auto Configuration Download Size"))
		   {
				// The font is created once from the tree list's font on the first total row. It is
				// reused for later displays and disposed with the control, so a later font change
				// on the list is not picked up.
				if (m_BoldFont == null)
					m_BoldFont = new Font(treeList.Font, FontStyle.Bold);
				// This must be set before SetNodeSubItems, which copies this font onto the
				// download size cell.
				rootTreeNode.Font = m_BoldFont;
		   }
		   
		   //Determine node's checked state and set the property accordingly.
		   if(objectModelNode.IsRootNode)
		   {
				// Only root nodes are checked or bolded. AddNodes does neither for children.
				rootTreeNode.Checked = true;
		   }
   
		   //Determine node's images
		   rootTreeNode.ImageIndex         = iconIndex;
		   rootTreeNode.SelectedImageIndex = iconIndex;
   
		   //Store a reference to the xml node with the gtl tree node.
		   rootTreeNode.Tag = objectModelNode;
   
		   //Set subitems for the report result node.
		   SetNodeSubItems(rootTreeNode, objectModelNode);
          
		   //Add the root node and then recursively process any children that it may have.
		   treeList.Nodes.Add(rootTreeNode);
   
		   QuataTro.Util.Compare.IAutoConfigReportResultNode childXmlNode;

		   //Recursively loop thru Child nodes.
		   foreach(QuataTro.Util.Compare.ICompareResultNode childCNode in objectModelNode.Differences)
		   {
				childXmlNode = (QuataTro.Util.Compare.IAutoConfigReportResultNode)childCNode;
				// Recursion depth follows the depth of Differences.
				AddNodes(rootTreeNode, childXmlNode);
		   }
		}

		#endregion

		#region AddNodes()

		protected void AddNodes(GTLTreeNode treeNode, 
			QuataTro.Util.Compare.IAutoConfigReportResultNode objectModelNode)
		{  
		   int iconIndex = 0;
		   //Determine image to be displayed in the GTL
		   switch(objectModelNode.Result)
		   {
				case QuataTro.Util.Compare.CompareResult.IncorrectOrder: iconIndex = 1; break;
				case QuataTro.Util.Compare.CompareResult.LogicalInconsistency: iconIndex = 2; break;
				case QuataTro.Util.Compare.CompareResult.MissingData: iconIndex = 3; break;
				default : iconIndex = -1; break;
		   }

		   //Create a node in the GTL for the specified node.
		   GTLTreeNode thisTreeNode = new GTLTreeNode(objectModelNode.Description);
		   
		   
		   //Determine node's images
		   thisTreeNode.ImageIndex         = iconIndex;
		   thisTreeNode.SelectedImageIndex = iconIndex;
   
		   //Store a reference to this report result node with the gtl tree node.
		   thisTreeNode.Tag = objectModelNode;
   
		   //Set subitems for the report result node.
		   SetNodeSubItems(thisTreeNode, objectModelNode);
		   treeNode.Nodes.Add(thisTreeNode);
   
		   QuataTro.Util.Compare.IAutoConfigReportResultNode childXmlNode;

		   //Recursively loop thru Child nodes.
		   foreach(QuataTro.Util.Compare.ICompareResultNode childCNode in objectModelNode.Differences)
		   {
				childXmlNode = (QuataTro.Util.Compare.IAutoConfigReportResultNode)childCNode;
				// Each child is attached under this node, so the tree keeps the same nesting as
				// Differences.
				AddNodes(thisTreeNode, childXmlNode);
		   }
		}

		#endregion

		#region SetNodeSubItems()

		/// <summary>
		/// Sets sub items for display in a tree node.
		/// </summary>
		/// <param name="treeNode">Reference to the tree node.</param>
		/// <param name="objectModelNode">Reference to the object model node.</param>
		protected void SetNodeSubItems(GTLTreeNode treeNode, 
			QuataTro.Util.Compare.IAutoConfigReportResultNode objectModelNode)
		{   
		   //sub items are displayed only for nodes without a difference
			if(objectModelNode.Result == QuataTro.Util.Compare.CompareResult.Equal)
			{
				  // Value1, Value2 and Value3 fill the File(s), Size(KB) and Download Size(KB)
				  // columns in that order. Nodes with any other result show only their
				  // description.
				  GTLSubItem gtlItem1  = new GTLSubItem(objectModelNode.Value1);
				  GTLSubItem gtlItem2  = new GTLSubItem(objectModelNode.Value2);
				  GTLSubItem gtlItem3 = new GTLSubItem(objectModelNode.Value3);
					
				  //Determine node's Bold state and sets the property accordingly.
				  if(treeNode.Text != null && treeNode.Text.Length >0 &&
						treeNode.Text.Equals("Total Auto Configuration Download Size"))
				  {
						// On a root total row, this is the bold font already set in AddRootNode.
						gtlItem3.Font = treeNode.Font;
				  }
		   

				  treeNode.SubItems.Add(gtlItem1);
				  treeNode.SubItems.Add(gtlItem2);
				  treeNode.SubItems.Add(gtlItem3);
			}
		}
		

		
		
		#endregion
		

	}
}
