/*
 * Builds one UnitModel that describes the current tree selection. It picks the tree view named by
 * gSelectedTreeItem, takes a Copy of that tree's focused item, and adds every selected node to the
 * copy through AddObjectData. For monitor layouts, only Layout units are added, and any
 * full-screen layout cancels the whole request with a warning. Callers get null when nothing is
 * focused, no tree is active, or the result is not exactly a UnitModel.
 */
#region Using Directives

using System.Windows;
using System.Windows.Controls;

using VMM.Infrastructure;
using CommonLib;
using CommonLib.Channels;

using System.Windows.Forms.Integration;
using System.Windows.Forms;
using VMM.View;
using System.Timers;
using System.Windows.Controls.Primitives;
using System.Security.Cryptography;
using System.Windows.Threading;

#endregion

namespace VMM
{
	/// <summary>
	/// Layout Management Class
	/// </summary>
	public partial class LayoutManagement : System.Windows.Controls.UserControl
	{	
		/// <summary>
		/// Get selected  information of device
		/// </summary>
		/// <returns>Selected Information</returns>
		private VMM.Model.UnitModel GetSelectedTreeItems()
		{
			// Localized text source, used here only for the full-screen warning.
			Language gLanguage = CommonLib.Language.GetInstance();

			VMM.Model.UnitModel unitModel      = null;
			VMM.Model.UnitModel tempUnitModel = null;

			switch (gSelectedTreeItem)
			{
				case SELECTED_TREEITEM.SELECTED_MONITORLAYOUT:
					tempUnitModel = treeviewMonitorLayout.SelectedItem as VMM.Model.UnitModel;
					if (tempUnitModel != null)
					{
						// The selected nodes are gathered on the object returned by Copy, and the
						// tree's own focused item is never passed to AddObjectData.
						unitModel = tempUnitModel.Copy();
					}
					else
					{
						return null;
					}

					// Nodes whose Unit is not a Layout are skipped. For example, two split layouts
					// plus one FULL layout show the warning and return null, even if the split
					// ones were already added.
					foreach (VMM.Model.UnitModel node in treeviewMonitorLayout.SelectedItems)
					{
						if (node.Unit as Layout != null)
						{
							if (((Layout)node.Unit).m_nScreenMode == SCREEN_MODE.FULL)
							{
								popupAlert.Instance().ShowDialog(MESSAGEBOX_TITLE.WARNING, gLanguage.GetText("IDS_SVM_MSG_CANNOT_ASSIGN_LAYOUTGROUP"), this);
								return null;
							}

							unitModel.AddObjectData(node);												
						}
					}

					break;
				
				case SELECTED_TREEITEM.SELECTED_CAMERAS:
					tempUnitModel = treeviewDeviceCamera.SelectedItem as VMM.Model.UnitModel;
					if (tempUnitModel != null)
					{
						unitModel = tempUnitModel.Copy();
					}
					else
					{
						return null;
					}

					// Camera, sequence and spot branches add every selected node with no type
					// filter.
					foreach (VMM.Model.UnitModel node in treeviewDeviceCamera.SelectedItems)
					{
						unitModel.AddObjectData(node);
					}

					break;
			
				case SELECTED_TREEITEM.SELECTED_MONITORSEQUENCE:
					tempUnitModel = treeviewMSeq.SelectedItem as VMM.Model.UnitModel;
					if (tempUnitModel != null)
					{
						unitModel = tempUnitModel.Copy();
					}
					else
					{
						return null;
					}

					foreach (VMM.Model.UnitModel node in treeviewMSeq.SelectedItems)
					{
						unitModel.AddObjectData(node);
					}

					break;

				case SELECTED_TREEITEM.SELECTED_MONITORSPOT:
					tempUnitModel = treeviewMonitorSpot.SelectedItem as VMM.Model.UnitModel;
					if (tempUnitModel != null)
					{
						unitModel = tempUnitModel.Copy();
					}
					else
					{
						return null;
					}

					foreach (VMM.Model.UnitModel node in treeviewMonitorSpot.SelectedItems)
					{
						unitModel.AddObjectData(node);
					}

					break;

				case SELECTED_TREEITEM.SELECTED_TILESPOT:
					tempUnitModel = treeviewTileSpot.SelectedItem as VMM.Model.UnitModel;
					if (tempUnitModel != null)
					{
						unitModel = tempUnitModel.Copy();
					}
					else
					{
						return null;
					}

					foreach (VMM.Model.UnitModel node in treeviewTileSpot.SelectedItems)
					{
						unitModel.AddObjectData(node);
					}

					break;

				// With no active tree, unitModel stays null.
				case SELECTED_TREEITEM.SELECTED_NONE:
					break;
			}

			if (gSelectedTreeItem == SELECTED_TREEITEM.SELECTED_NONE) return null;

			// The check below compares exact runtime types, so a subclass instance returned by
			// Copy is rejected too.
			if (unitModel == null )
			{
				return null;
			}
			else if (unitModel.GetType() != typeof(VMM.Model.UnitModel))
			{
				return null;
			}

			return unitModel;
		}

	}
}
