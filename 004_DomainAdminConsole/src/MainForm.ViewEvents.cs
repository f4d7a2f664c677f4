using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using AccessControl;
using DomainAdminConsole.Dialogs;
using DomainAdminConsole.Properties;
using TalleLix.Common;
using TalleLix.User;
using TeamServer.Logger;
using TeamServer.Client.OutlookItems;
using TeamServer.Client.SDK;
using TeamServer.Configuration;
using TeamServer.Utils;
using TeamServer.Interfaces;
using TeamServer.Classes.Factory;



namespace DomainAdminConsole
{
	public partial class MainForm: System.Windows.Forms.Form, IReconnect
	{

		#region Form Methods
		/// <summary>
		/// The selected treenode changed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void tv_main_AfterSelect(object sender, TreeViewEventArgs e)
		{
			// Exceptions from any branch, including the rethrow in the folder branch, are logged
			// here and never reach the tree view.
			try 
			{
				TreeNode node = tv_main.SelectedNode;
				if (node == null) 
				{
					SetMainMenu(null);
					return;
				}
				// The tag is kept as the current selection before the branches run, so menu
				// handlers act on this node even when the right side then fails to fill.
				selectedObject = node.Tag;
				SetMainMenu(selectedObject);
				// Update the rightside view.
				if (node.Tag is TSAccount) 
				{
					// Show users.
					SetRightSideView(RightSideViewEnum.Departments);
					fillDepartmentsInList((TSAccount)node.Tag);
					DomainCMS_Update(node.Tag);
					tv_main.ContextMenuStrip = cms_domain;

				} 
				else if (node.Tag is TSFolder) 
				{
					// The progress bar is opened under the Load code and must be closed with the
					// same code; the finally block below does that even when filling the folders
					// throws.
					Progress.ShowProgressBar(ProgressBarCodes.Load.ToString(), "Loading data...", false, this);
					try
					{
						// Show data.
						SetRightSideView(RightSideViewEnum.Data);
						checkAndFillFoldersInTree(node); 
						TSFolder f = (TSFolder)node.Tag;
						fillFoldersInList(f);
						DataCMS_EnableDisableHandling(node.Tag);
					}
					catch
					{
						throw;
					}
					finally
					{
						Progress.HideProgressBar(ProgressBarCodes.Load.ToString(), this);
					}

					// The list context menu is cleared so only one of the tree and the list
					// carries the data menu; the list takes it back when an item there is clicked.
					lv_data.ContextMenuStrip = null;
					tv_main.ContextMenuStrip = cms_data;
				} 
				else if (node == Node_PublicFolders) 
				{
					// Show data.
					SetRightSideView(RightSideViewEnum.Data);
					// The public folders node is matched by reference, not by tag, and
					// PublicFolder is used for the list instead of the node's tag.
					checkAndFillFoldersInTree(Node_PublicFolders); 
					TSFolder f = (TSFolder)PublicFolder;
					fillFoldersInList(f);

					// Null is passed here, unlike the folder branch and tv_main_UpdateContextMenu,
					// which pass the folder itself.
					DataCMS_EnableDisableHandling(null);
					lv_data.ContextMenuStrip = null;
					tv_main.ContextMenuStrip = cms_data;
				} 
				else if (node.Tag is SpecialTreeNodeTypesEnum) 
				{
					SpecialTreeNodeTypesEnum type = (SpecialTreeNodeTypesEnum)node.Tag;
					switch (type) 
					{
						case SpecialTreeNodeTypesEnum.Domain:
							// Show users.
							SetRightSideView(RightSideViewEnum.Departments);
							fillDepartmentsInList(Account);
							DomainCMS_Update(node.Tag);
							tv_main.ContextMenuStrip = cms_domain;
							break;
						case SpecialTreeNodeTypesEnum.DepsAndUsers:
							// Show users.
							SetRightSideView(RightSideViewEnum.Departments);
							fillDepartmentsInList(Account);
							DomainCMS_Update(node.Tag);
							tv_main.ContextMenuStrip = cms_domain;
							break;
						case SpecialTreeNodeTypesEnum.Licenses:
							// Update the licenses.
							SetRightSideView(RightSideViewEnum.Licenses);
							tv_main.ContextMenuStrip = null;
							fillLicenses();
							break;
						default:
							// Show data.
							SetRightSideView(RightSideViewEnum.Data);
							tv_main.ContextMenuStrip = null;
							break;
					}
				} 
				else 
				{
					// Show data.
					SetRightSideView(RightSideViewEnum.Data);
					tv_main.ContextMenuStrip = null;
				}

				// This check runs after every branch, so without a live session the tree never
				// shows a context menu whatever node is selected.
				if (TSSession.CurrentSession == null || TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline) 
				{
					tv_main.ContextMenuStrip = null;
				}

				#region Navigation logic

				// The waypoint is recorded on each selection, including a reselect of the same
				// node from tv_main_NodeMouseClick.
				History.AddWayPoint(node);
				UpdateHistory();

				#endregion
				UpdateUp();
			} 
			catch (Exception ex) 
			{
				WriteError("","",ex);
			}
		}


		/// <summary>
		/// Only the Domain special node reacts to a double click; it opens the company details as
		/// the menu item does.
		/// </summary>
		private void tv_main_DoubleClick(object sender, EventArgs e)
		{
			try 
			{
				TreeNode node = tv_main.SelectedNode;
				if (node == null) 
				{
					return;
				}
				if (node.Tag is SpecialTreeNodeTypesEnum) 
				{
					SpecialTreeNodeTypesEnum type = (SpecialTreeNodeTypesEnum)node.Tag;
					if (type == SpecialTreeNodeTypesEnum.Domain) 
					{
						tsmi_domain_companyDetails_Click(sender, e);
					}
				}
			} 
			catch (Exception ex) 
			{
				WriteError("","",ex);
			}
		}


		/// <summary>
		/// A click on the node that is already selected raises no AfterSelect, so the handler is
		/// called directly to refresh the right side; it is given null arguments and only reads
		/// SelectedNode.
		/// </summary>
		private void tv_main_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
		{
			if(tv_main.SelectedNode == e.Node) // same selection
			{
				tv_main_AfterSelect(sender, null);
				return;
			}
			// Setting SelectedNode on a new node raises AfterSelect, which fills the views; the
			// menu update below then runs a second time on the same node.
			tv_main.SelectedNode = e.Node;
			tv_main_UpdateContextMenu();
			
		}

		/// <summary>
		/// Repeats the menu choice of tv_main_AfterSelect without refilling the right-side views;
		/// SelectedNode must not be null, since it is used without a check.
		/// </summary>
		private void tv_main_UpdateContextMenu()
		{
			try 
			{
				TreeNode node = tv_main.SelectedNode;
				selectedObject = node.Tag;
				if (node.Tag is TSAccount) 
				{
					tv_main.ContextMenuStrip = cms_domain;
				} 
				else if (node.Tag is TSFolder) 
				{
					DataCMS_EnableDisableHandling(node.Tag);
					lv_data.ContextMenuStrip = null;
	
					tv_main.ContextMenuStrip = cms_data;

				} 
				else if (node == Node_PublicFolders) 
				{
					DataCMS_EnableDisableHandling(PublicFolder);
					lv_data.ContextMenuStrip = null;
					tv_main.ContextMenuStrip = cms_data;
				} 
				else if (node.Tag is SpecialTreeNodeTypesEnum) 
				{
					// This is the store
					SpecialTreeNodeTypesEnum type = (SpecialTreeNodeTypesEnum)node.Tag;
					switch (type) 
					{
						case SpecialTreeNodeTypesEnum.Domain:
							tv_main.ContextMenuStrip = cms_domain;
							break;
						case SpecialTreeNodeTypesEnum.DepsAndUsers:
							// Show users.
							tv_main.ContextMenuStrip = cms_domain;
							break;
						case SpecialTreeNodeTypesEnum.Licenses:
							tv_main.ContextMenuStrip = null;
							break;
						default:
							tv_main.ContextMenuStrip = null;
							break;
					}
				} 
				else 
				{
					tv_main.ContextMenuStrip = null;
				}

				
				// Same offline rule as in tv_main_AfterSelect: without a live session the tree has
				// no context menu.
				if (TSSession.CurrentSession == null || TSSession.CurrentSession.ConnectionState == ConnectionStateEnum.Offline) 
				{
					tv_main.ContextMenuStrip = null;
				}
			} 
			catch (Exception ex) 
			{
				WriteError("","",ex);
			}
		}


		private void tv_main_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
			// Label editing is switched off again after each edit, so a rename has to turn it on
			// before calling BeginEdit. e.Label is passed as given, including null when the edit
			// was cancelled.
			tv_main.LabelEdit = false;
			DataObject_Rename(tv_main.SelectedNode.Tag, e.Label);
		}

		private void lv_data_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Zero or several selected items leave the menu items in their no-selection state, and
			// selectedObject is left unchanged.
			if (lv_data.SelectedItems.Count != 1) 
			{
				DataCMS_EnableDisableHandling(null);
				return;
			}
			object obj = lv_data.SelectedItems[0].Tag;
			// selectedObject follows the list only while listSelectEnabled is set; the menu items
			// are updated in either case.
			if (listSelectEnabled) 
			{
				selectedObject = obj;
			}
			DataCMS_EnableDisableHandling(obj);

			tv_main.ContextMenuStrip = null;
			lv_data.ContextMenuStrip = cms_data;
		}

		private void lv_data_DoubleClick(object sender, EventArgs e)
		{
			if (lv_data.SelectedIndices.Count != 1) 
			{
				return;
			}
			if (tv_main.SelectedNode == null) 
			{
				return;
			}
			ListViewItem lvi = lv_data.SelectedItems[0];
			// Only folders open on double click: the matching child of the selected tree node is
			// found by ID and selected, which raises AfterSelect and fills the list with its
			// content.
			if (lvi.Tag is TSFolder) 
			{
				TSFolder f = (TSFolder)lvi.Tag;
				foreach (TreeNode node in tv_main.SelectedNode.Nodes) 
				{
					if (node.Tag is TSFolder && ((TSFolder)node.Tag).ID == f.ID) 
					{
						tv_main.SelectedNode = node;
						tv_main.SelectedNode.Expand();
						break;
					}
				}
			}
		}

		/// <summary>
		/// The selection here is the one from before the click lands, so the menu reflects the
		/// previous item until SelectedIndexChanged runs.
		/// </summary>
		private void lv_data_MouseDown(object sender, MouseEventArgs e)
		{	
			if(lv_data.SelectedItems.Count == 1)
			{
				selectedObject = lv_data.SelectedItems[0].Tag;
				DataCMS_EnableDisableHandling(lv_data.SelectedItems[0].Tag);
			}
			else
			{
				DataCMS_EnableDisableHandling(null);
			}

			tv_main.ContextMenuStrip = null;
			lv_data.ContextMenuStrip = cms_data;
			return;
		}


		private void lv_data_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			if (lv_data.SelectedItems.Count != 1) 
			{
				return;
			}
			lv_data.LabelEdit = false;
			DataObject_Rename(lv_data.SelectedItems[0].Tag, e.Label);
			// A null ColumnClickEventArgs is passed to ListViewItemTypeComparer.ColumnClickSort so
			// the renamed item is sorted back into place.
			lv_ColumnClick(lv_data, null);
		}


		private void lv_departments_SelectedIndexChanged(object sender, EventArgs e)
		{
			object obj = null;
			// With no single selection the users pane is cleared and both selection handlers are
			// called with null arguments, which puts their menus and buttons in the empty state.
			if (lv_departments.SelectedItems.Count != 1) 
			{
				l_users_title.Text = "";
				fillUsersList(null);
				lv_departments_ItemSelectionChanged(null, null);
				lv_users_ItemSelectionChanged(null, null);
			} 
			else 
			{
				obj = lv_departments.SelectedItems[0].Tag;
				if (listSelectEnabled) 
				{
					selectedObject = obj;
				}
				try 
				{
					if (obj is TSAccount) 
					{
						TSAccount acc = (TSAccount)obj;
						l_users_title.Text = string.Format("{0} users", acc.Name);
						fillUsersList(acc.Users);
					} 
					else if (obj is TSUserGroup) 
					{
						TSUserGroup ug = (TSUserGroup)obj;
						l_users_title.Text = ug.Name;
						fillUsersList(ug.Users);
					} 
					else 
					{
						throw new Exception("unknown object type in the users list! Go call somebody for help. :)");
					}
				} 
				catch (System.Exception err) 
				{
					WriteError("","",err);
				}
			}

			// Runs for every selection change; obj stays null when zero or several departments are
			// selected.
			UserCMS_RemoveDeleteUpdate(obj);
		}

		
		/// <summary>
		/// Event handler for the double clicking the left side of the middle window and having 
		/// something brought up on the right side.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void lv_departments_DoubleClick(object sender, EventArgs e)
		{
			if (lv_departments.SelectedIndices.Count != 1) 
			{
				return;
			}
			if (tv_main.SelectedNode == null) 
			{
				return;
			}
			try 
			{
				ListViewItem lvi = lv_departments.SelectedItems[0];
				if (lvi.Tag is TSAccount) 
				{
					// You can only open Departments. (TSAccounts), and Public Folders.
					TSAccount acc = (TSAccount)lvi.Tag;
					// The matching child node is found by department ID under the department node
					// that is now selected, so the tree follows the list.
					TreeNode node = GetSelectedDepartmentTreeNode();
					foreach (TreeNode ch in node.Nodes) 
					{
						if (ch.Tag is TSAccount && ((TSAccount)ch.Tag).ID == acc.ID) 
						{
							tv_main.SelectedNode = ch;
							tv_main.SelectedNode.Expand();
							break;
						}
					}
				}
			} 
			catch (Exception ex) 
			{
				WriteError("","",ex);
			}
		}

		private void lv_departments_MouseDown(object sender, MouseEventArgs e)
		{
            
		}

		private void lv_departments_AfterLabelEdit(object sender, LabelEditEventArgs e)
		{
			if (lv_departments.SelectedItems.Count != 1) 
			{
				return;
			}
			lv_departments.LabelEdit = false;
			DataObject_Rename(lv_departments.SelectedItems[0].Tag, e.Label);
			lv_ColumnClick(lv_departments, null);
		}

		private void lv_departments_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// Without an account there is no domain list menu; later assignments can set it again
			// when an item is selected.
			if (Account == null) {
				lv_departments.ContextMenuStrip = null;
			} else {
				lv_departments.ContextMenuStrip = cms_domainList;
			}

			try
			{
				// A deselect event lands here as well, so Ctrl+click deselection shows the
				// create-only menu.
				if (e == null || e.Item == null || !e.IsSelected) 
				{	
					tsmi_domainList_open.Visible = false;
					tsmi_domainList_newDepartment.Visible = true;
					tsmi_domainList_newUserGroup.Visible = true;
					tsmi_domainList_view.Visible = false;
					tsmi_domainList_rename.Visible = false;
					tsmi_domainList_delete.Visible = false;
					cms_domainList_separator1.Visible = false;

				} 
				else 
				{
					object obj = e.Item.Tag;
				
					// This changes with the selected item from the left side bar.
					lv_departments.ContextMenuStrip = cms_domainList;
				
					if (obj is TSAccount) 
					{
						tsmi_domainList_open.Visible = true;
						tsmi_domainList_newDepartment.Visible = false;
						tsmi_domainList_newUserGroup.Visible = false;
						tsmi_domainList_view.Visible = true;
						tsmi_domainList_rename.Text = "Rename Department";
						tsmi_domainList_rename.Visible = true;
						tsmi_domainList_delete.Text = "Delete Department";
						tsmi_domainList_delete.Visible = true;

						cms_domainList_separator1.Visible = true;

						b_users_add.Image = ImagesList24.Images[ico_user_add];
						toolTip1.SetToolTip(b_users_add, string.Format("Add User to {0} department", ((TSAccount)obj).Name));

						b_users_remove.Image = ImagesList24.Images[ico_user_remove];
						toolTip1.SetToolTip(b_users_remove, string.Format("Remove User from {0} department", ((TSAccount)obj).Name));

					} 
					else if (obj is TSUserGroup) 
					{
						TSUserGroup ug = (TSUserGroup)obj;

						tsmi_domainList_open.Visible = false;
						tsmi_domainList_newDepartment.Visible = false;
						tsmi_domainList_newUserGroup.Visible = false;
						tsmi_domainList_view.Visible = false;
						tsmi_domainList_rename.Text = "Rename User Group";
						tsmi_domainList_rename.Visible = true;
						cms_domainList_separator1.Visible = false;

						if (ug.Type == TSUserGroup.GroupTypesEnum.UsersUserGroupType) 
						{
							tsmi_domainList_delete.Text = "Delete User Group";
							tsmi_domainList_delete.Visible = true;

						} 
						else
						{
							tsmi_domainList_delete.Visible = false;
						}
						// Only an administrators group whose parent is the top account means
						// "create and delete users"; in any other department the same group type
						// means add to and remove from that department.
						if (ug.Type == TSUserGroup.GroupTypesEnum.AdministratorsUserGroupType) 
						{
							if (ug.Parent.ID == Account.ID) 
							{
								b_users_add.Image = ImagesList24.Images[ico_user_new];
								// The format string has no placeholder, so the group name argument
								// is ignored.
								toolTip1.SetToolTip(b_users_add, string.Format("Create New User", ((TSUserGroup)obj).Name));

								b_users_remove.Image = ImagesList24.Images[ico_delete];
								toolTip1.SetToolTip(b_users_remove, string.Format("Delete User"));

							} 
							else 
							{
								b_users_add.Image = ImagesList24.Images[ico_user_add];
								toolTip1.SetToolTip(b_users_add, string.Format("Add User to {0} department", ((TSUserGroup)obj).Parent.Name));

								b_users_remove.Image = ImagesList24.Images[ico_user_remove];
								toolTip1.SetToolTip(b_users_remove, string.Format("Remove User from {0} department", ((TSUserGroup)obj).Parent.Name));

							}
						} 
						else 
						{
							b_users_add.Image = ImagesList24.Images[ico_user_add];
							toolTip1.SetToolTip(b_users_add, string.Format("Add User to {0} user group", ((TSUserGroup)obj).Name));

							b_users_remove.Image = ImagesList24.Images[ico_user_remove];
							toolTip1.SetToolTip(b_users_remove, string.Format("Remove User from {0} user group", ((TSUserGroup)obj).Name));

						}

					} 
					else 
					{
						throw new System.Exception("unknown object type in the departments list! Go call somebody for help. :)");
					}
				}
			} 
			catch (System.Exception err) 
			{
				WriteError("","",err);
			}
		}

		/// <summary>
		/// For a department the administrators group stands in for its users. Returns null, after
		/// logging, when nothing matches or the lookup fails.
		/// </summary>
		private TSUserGroup lv_departments_GetSelectedUserGroup()
		{
			if (lv_departments.SelectedItems.Count != 1) 
			{
				return null;
			}
			object obj = lv_departments.SelectedItems[0].Tag;
			TSUserGroup ug = null;
			try
			{
				if (obj is TSAccount) {
					ug = ((TSAccount)obj).UserGroups.GetByType(TSUserGroup.GroupTypesEnum.AdministratorsUserGroupType);
				} else if (obj is TSUserGroup) {
					ug = (TSUserGroup)obj;
				} else {
					WriteError("lv_departments_GetSelectedUserGroup", "Unknown object type in the departments list");
				}
				if (ug == null) {
					WriteError("lv_departments_GetSelectedUserGroup", "User group could not be found");
				}
			}
			catch (Exception e)
			{
				WriteError("","",e);
			}
			return ug;
		}

		private void cb_userGroups_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void lv_users_SelectedIndexChanged(object sender, EventArgs e)
		{
		}

		private void lv_users_MouseClick(object sender, MouseEventArgs e)
		{

		}

		/// <summary>
		/// Handles the selection of users for the administrator UI, since its the 
		/// event that an item on the users list has been selected, we can assume 
		/// that the list of users has something in it and thus the user group IS 
		/// selected.
		/// </summary>
		/// <remarks>
		/// This function will handle the ContextMenuStrip for users.
		/// </remarks>
		private void lv_users_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			// With no selected user both user buttons are disabled; the context menu is removed
			// and not only emptied.
			if (e == null || e.Item == null || !e.IsSelected) 
			{	
				lv_users.ContextMenuStrip = null;

				b_users_delete.Enabled = false;
				b_users_remove.Enabled = false;
			} 
			else 
			{
				// Items in the users list are expected to carry a TSUser tag; any other tag makes
				// this cast throw.
				TSUser u = (TSUser)e.Item.Tag;
				UserCMS_EnableDisableUpdate(u);
				
				lv_users.ContextMenuStrip = cms_user;

				b_users_delete.Enabled = true;
				b_users_remove.Enabled = true;
			}
			
			

		}

		private void lv_users_DoubleClick(object sender, EventArgs e)
		{
			tsmi_user_openToolStripMenuItem_Click(sender, e);
		}

		/// <summary>
		/// After removal the item at the same index is selected, or the last item when the removed
		/// one was at the end. Example: with 5 items, removing index 4 leaves 4 items and selects
		/// index 3.
		/// </summary>
		private void lv_users_RemoveFromListAndSelect(ListViewItem lvi)
		{
			int index = lv_users.Items.IndexOf(lvi);
			lvi.Remove();
			if(lv_users.Items.Count > 0)
			{
				lv_users.Items[System.Math.Min(lv_users.Items.Count-1, index)].Selected = true;	
			}
		}

		private void lv_ColumnClick(object sender, ColumnClickEventArgs e)
		{
			ArrayList compareArr = null;
			if (sender == lv_departments) 
			{
				compareArr = depTypeCompareArr;
			} 
			else if (sender == lv_data) 
			{
				compareArr = dataTypeCompareArr;
			}
			ListViewItemTypeComparer.ColumnClickSort(sender, e, compareArr);
		}

		private void b_users_add_Click(object sender, EventArgs e)
		{
			if (lv_departments.SelectedItems.Count != 1) 
			{
				return;
			}
			try 
			{
				object obj = lv_departments.SelectedItems[0].Tag;
				if (obj is TSAccount) 
				{
					TSAccount acc = (TSAccount)obj;
					// For a department, users are added through its administrators group, not
					// through the department object.
					TSUserGroup ug = acc.UserGroups.GetByType(TSUserGroup.GroupTypesEnum.AdministratorsUserGroupType);
					if (ug == null) {
						WriteError("b_users_add_Click", "Could not find the Users usergroup in selected department");
						return;
					}
					AddUserToDepartmentDialog aud = new AddUserToDepartmentDialog(ug);
					if (aud.ShowDialog(this) == DialogResult.OK) 
					{
						fillUsersList(ug.Users);
					}
				} 
				else if (obj is TSUserGroup) 
				{
					TSUserGroup ug = (TSUserGroup)obj;
					// Users in the administrators group of the top account are created new, not
					// picked from existing users.
					if (ug.Type == TSUserGroup.GroupTypesEnum.AdministratorsUserGroupType && ug.Parent.ID == Account.ID) 
					{
						// Department created users.
						NewUserDialog aud = new NewUserDialog();
						if (aud.ShowDialog(this) == DialogResult.OK) 
						{
							fillUsersList(ug.Users);
						}
					} 
					else 
					{
						// Department users or other usergroup.
						AddUserToDepartmentDialog aud = new AddUserToDepartmentDialog(ug);
						if (aud.ShowDialog(this) == DialogResult.OK) 
						{
							fillUsersList(ug.Users);
						}
					}

				}

			} 
			catch (System.Exception err) 
			{
				WriteError("","",err);
			}

		}

		private void b_users_remove_Click(object sender, EventArgs e)
		{
			if (lv_users.SelectedItems.Count != 1) 
			{
				return;
			}
			// The message is chosen before the remove call, because the LastAdminException caught
			// below carries no text of its own. In the non-top department branch it stays empty.
			string lastAdminErrorMsg = "";
			try 
			{
				TSUserGroup ug = lv_departments_GetSelectedUserGroup();
				if (ug == null) 
				{
					return;
				}
				TSUser acc = (TSUser)lv_users.SelectedItems[0].Tag;
				if (acc == null) 
				{
					return;
				}
				if (ug.Type == TSUserGroup.GroupTypesEnum.AdministratorsUserGroupType) {
					// This is done for the department administrators.
					if (ug.Parent.ID == Account.ID) {
						if (MessageBox.Show(this, string.Format("Are you sure you want to delete the user {0}?", acc.FullName), Resources.MSG_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes) {
							return;
						}
						lastAdminErrorMsg = string.Format("Unable to delete the user {0} from the service account because it is the last administrator.", acc.FullName);
					} else {
						if (MessageBox.Show(this, string.Format("Are you sure you want to remove the user {0} from the department {1}?", acc.FullName, ug.Parent.Name), Resources.MSG_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes) {
							return;
						}
					}
				} else {
					// This is done for other user groups like the users user group and so forth.
					if (MessageBox.Show(this, string.Format("Are you sure you want to remove the user {0} from the user group {1}?", acc.FullName, ug.Name), Resources.MSG_CAPTION, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) != DialogResult.Yes) {
						return;
					}
					lastAdminErrorMsg = string.Format("Cannot remove the last administrator from administrators group.");
				}
				
				// The server side is changed first; the list item is removed only if this call
				// does not throw.
				ug.Users.Remove(acc);
				lv_users_RemoveFromListAndSelect(lv_users.SelectedItems[0]);
			} 
			catch(ConnectionException ex) 
			{
				// A lost connection starts a reconnect instead of showing an error, and the list
				// is left as it was.
				ReConnect(false, this, ex);
			} 
			catch(LastAdminException) 
			{
				MessageBox.Show(this, lastAdminErrorMsg, Resources.MSG_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(System.Exception ex) 
			{
				WriteError("","",ex);
			}
		}

		private void b_users_delete_Click(object sender, EventArgs e)
		{
			if (lv_users.SelectedItems.Count != 1) 
			{
				return;
			}
			try 
			{
				TSUser acc = (TSUser)lv_users.SelectedItems[0].Tag;
				// One button does both jobs, switching on the current Disabled state;
				// UserCMS_EnableDisableUpdate keeps its icon and tooltip in step.
				if (acc.Disabled) 
				{
					tsmi_user_enableUser_Click(sender, e);
				} 
				else 
				{
					tsmi_user_disableUser_Click(sender, e);
				}
			} 
			catch(LicenseVerificationFailedException ex)
			{
				// The message text is used as a format string, and {0} in it becomes a line break.
				MessageBox.Show(this, string.Format(ex.Message, "\r\n"), Resources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch(LastAdminException)
			{
				MessageBox.Show(this, "Cannot disable the last administrator in the service account.", Resources.ERR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			catch (System.Exception err) 
			{
				WriteError("","",err);
			}
		}

		#endregion

		#region License Buttons
		
		private void b_os_reactivate_Click(object sender, EventArgs e)
		{
			try 
			{
				// Reactivation reloads the licence view only when the dialog returns OK.
				ActivateLicenseDialog ald = new ActivateLicenseDialog(MainForm.SynchronizerName, MainForm.SynchronizerGuid);
				if (ald.ShowDialog(this) == DialogResult.OK) 
				{
					fillLicenses();
				}
			} 
			catch(ConnectionException ex) 
			{
				ReConnect(false, this, ex);
			} 
			catch(System.Exception ex)
			{
				WriteError("","",ex);
			}
		}

		private void b_wa_reactivate_Click(object sender, EventArgs e)
		{
			try 
			{
				ActivateLicenseDialog ald = new ActivateLicenseDialog(MainForm.WebAccessName, MainForm.WebAccessGuid);
				if (ald.ShowDialog(this) == DialogResult.OK) 
				{
					fillLicenses();
				}
			} 
			catch(ConnectionException ex) 
			{
				ReConnect(false, this, ex);
			} 
			catch(System.Exception ex)
			{
				WriteError("","",ex);
			}
		}

		private void b_os_assign_Click(object sender, EventArgs e)
		{
			try 
			{
				OutShareLicenseAssignmentDialog olad = new OutShareLicenseAssignmentDialog(MainForm.SynchronizerGuid, MainForm.SynchronizerName);
				olad.ShowDialog(this);
			} 
			catch(ConnectionException ex) 
			{
				ReConnect(false, this, ex);
			} 
			catch (System.Exception err) 
			{
				WriteError("b_os_assign_Click",err);
			}
		}

		private void b_wa_assign_Click(object sender, EventArgs e)
		{
			try 
			{
				OutShareLicenseAssignmentDialog olad = new OutShareLicenseAssignmentDialog(MainForm.WebAccessGuid, MainForm.WebAccessName);
				olad.ShowDialog(this);
			} 
			catch(ConnectionException ex) 
			{
				ReConnect(false, this, ex);
			} 
			catch (System.Exception err) 
			{
				WriteError("b_wa_assign_Click",err);
			}
		}

		#endregion License Buttons

		#region User Buttons

		/// <summary>
		/// A null user hides both menu items but leaves the button showing Disable.
		/// </summary>
		private void UserCMS_EnableDisableUpdate(TSUser user)
		{
			if(user==null)
			{
				tsmi_user_disableUser.Visible = false;
				tsmi_user_enableUser.Visible = false;

				b_users_delete.Image = ImagesList24.Images[ico_user_disable];
				toolTip1.SetToolTip(b_users_delete, string.Format("Disable User"));

				
				return;
			}
			else
			{
				if(user.Disabled) 
				{

					tsmi_user_disableUser.Visible = false;
					tsmi_user_enableUser.Visible = true;

					b_users_delete.Image = ImagesList24.Images[ico_user_enable];
					toolTip1.SetToolTip(b_users_delete, string.Format("Enable User"));
				} 
				else 
				{
					tsmi_user_disableUser.Visible = true;
					tsmi_user_enableUser.Visible = false;
					
					b_users_delete.Image = ImagesList24.Images[ico_user_disable];
					toolTip1.SetToolTip(b_users_delete, string.Format("Disable User"));
				}
			}
		}

		#endregion

	}
}
