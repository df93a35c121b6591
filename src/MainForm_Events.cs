/*
 * Handles the main form's list, button and key events for rights, route plans, internal gateways
 * and their lines, users, group phones and their members, intercept groups, wav files and internal
 * routes. The SelectedIndexChanged handlers store the first selected index in a field, or -1 when
 * nothing is selected. Add, edit and delete handlers read that index, take ids from fixed sub-item
 * columns, and then either open an edit dialog on the shared sqlconnect or run SQL through it.
 * After a dialog returns OK or a statement runs, the matching Init method reloads the list for the
 * department read from DepartId. Selection changes in the gateway, group phone and intercept lists
 * also load or clear the lists that depend on them.
 */
using System;
using System.Windows.Forms;
using System.Data.SqlClient;

namespace SyveRen
{
	/// <summary>
	/// Summary description for MainForm.
	/// </summary>
	partial class MainForm
	{
		private void buttonAddRight_Click(object sender, System.EventArgs e)
		{
			int DepartmentId = DepartId;
			// The right id is 0 here, and the rights list is reloaded only when the dialog closes
			// with OK.
			EditRights FormEditRights = new EditRights(sqlconnect, DepartmentId, 0);
			if (FormEditRights.ShowDialog().Equals(DialogResult.OK) == true)
				InitRights(DepartmentId);
		}

		private void buttonEditRight_Click(object sender, System.EventArgs e)
		{
			EditUserRights ();
		}

		private void buttonDelRight_Click(object sender, System.EventArgs e)
		{
			// Three guards must pass before anything is deleted: a row is selected, DepartId is
			// not -1, and the row is not the "..." item.
			if (SelectedRightsIndx != -1)
			{
				int DepartmentId = DepartId;
				if (DepartmentId == -1)
					return;
				if (listViewRight.Items[SelectedRightsIndx].Text == "...")
					return;
				try 
				{
					// The statements run in dependency order. The UsersGateways delete must come
					// before the Users delete because its subquery finds the user ids through
					// Users rows with this RightId. The right's own RightGroups row goes last. The
					// parameter is added once, and every later CommandText reuses it.
					SqlCommand cmd = new SqlCommand("DELETE ExtRoutes WHERE RightId=@RightId", 
						sqlconnect);
					// Sub-item column 2 of the rights list holds the right id, passed as text.
					cmd.Parameters.AddWithValue("@RightId", listViewRight.Items[SelectedRightsIndx].SubItems[2].Text);
					cmd.ExecuteNonQuery();		
					cmd.CommandText = "DELETE UsersGateways WHERE UserId IN (SELECT UserId FROM Users WHERE RightId=@RightId)";
					cmd.ExecuteNonQuery();		
					cmd.CommandText = "DELETE Users WHERE RightId=@RightId";
					cmd.ExecuteNonQuery();		
					cmd.CommandText = "DELETE RightGroups WHERE Id=@RightId";
					cmd.ExecuteNonQuery();		
				}
				catch (Exception exp) 
				{
					// A failure shows the full exception text. Statements that ran before it stay
					// applied, and the list is reloaded either way.
					MessageBox.Show(exp.ToString());					
				}
				InitRights(DepartmentId);
			}
		}

		/// <summary>
		/// Every list's KeyDown handler in this file maps the keys the same way: Delete removes,
		/// Enter edits and Insert adds.
		/// </summary>
		private void listViewRight_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				buttonDelRight_Click (sender, e);	
			else
				if (e.KeyCode == Keys.Enter)
					buttonEditRight_Click (sender, e);	
				else if (e.KeyCode == Keys.Insert)
					buttonAddRight_Click (sender, e);
		}
		private void listViewRoutePlan_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewRoutePlan.SelectedIndices.Count > 0)
			{
				SelectedRoutePlanIndx = listViewRoutePlan.SelectedIndices[0];
				// Delete is disabled for the "..." item and for rows whose department column 7 is
				// "-1". This matches the guard in buttonDelRoutePlan_Click. Clearing the selection
				// leaves the button state unchanged.
				buttonDelRoutePlan.Enabled = !((listViewRoutePlan.Items[SelectedRoutePlanIndx].Text == "...") || 
					(listViewRoutePlan.Items[SelectedRoutePlanIndx].SubItems[7].Text == "-1"));
			}				
			else
				SelectedRoutePlanIndx = -1;
		}

		private void EditRoutePlan ()
		{
			if (SelectedRoutePlanIndx != -1)
			{
				int RouteId = 0;
				int DepartmentId = DepartId;
				// An index at or beyond the dataset's row count means a row that is not backed by
				// data, so RouteId stays 0 and the dialog creates a new route. Column 6 holds the
				// route id and column 7 its department, so a global route opens read-only.
				if (SelectedRoutePlanIndx < ds_routeplan.Tables["Routes"].Rows.Count)
				{
					RouteId = int.Parse (listViewRoutePlan.Items[SelectedRoutePlanIndx].SubItems[6].Text);
					DepartmentId = int.Parse (listViewRoutePlan.Items[SelectedRoutePlanIndx].SubItems[7].Text);
				}

				EditRoute RouteDlg = new EditRoute (sqlconnect, DepartmentId, RouteId);
				// DepartmentId may come from the row's column 7 rather than DepartId, so the
				// reload uses the department the route belongs to.
				if (RouteDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitRoutePlan(DepartmentId);
			}
		}

		private void listViewRoutePlan_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			EditRoutePlan ();
		}

		private void buttonAddRoutePlan_Click(object sender, System.EventArgs e)
		{
			// The route id is 0 and the current DepartId is used directly, with no -1 check in
			// this handler.
			EditRoute RouteDlg = new EditRoute (sqlconnect, DepartId, 0);
			if (RouteDlg.ShowDialog().Equals(DialogResult.OK) == true)
				InitRoutePlan(DepartId);
		}

		private void buttonEditRoutePlan_Click(object sender, System.EventArgs e)
		{
			EditRoutePlan ();
		}

		private void buttonDelRoutePlan_Click(object sender, System.EventArgs e)
		{
			if (SelectedRoutePlanIndx != -1)
			{
				// Rows whose department column reads "-1" are refused here, the same rows for
				// which the Delete button is disabled.
				if ((listViewRoutePlan.Items[SelectedRoutePlanIndx].Text == "...") ||
					(listViewRoutePlan.Items[SelectedRoutePlanIndx].SubItems[7].Text == "-1"))
					return;
				try 
				{
					SqlCommand cmd = new SqlCommand("DELETE Routes WHERE Id=@Id",
						sqlconnect);
					// Column 6 of the route plan list holds the route id.
					cmd.Parameters.AddWithValue("@Id", listViewRoutePlan.Items[SelectedRoutePlanIndx].SubItems[6].Text);
					cmd.ExecuteNonQuery();
					// After the route row is removed, the routes column is incremented in every
					// row of the events table. This statement has no WHERE clause.
					cmd.CommandText = "UPDATE events SET routes=routes+1"; 
					cmd.ExecuteNonQuery();
				}
				catch (Exception exp)
				{
					MessageBox.Show(exp.ToString());					
				}
				InitRoutePlan(DepartId);
			}
		}

		private void listViewRoutePlan_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				buttonDelRoutePlan_Click (sender, e);	
			else
				if (e.KeyCode == Keys.Enter)
					buttonEditRoutePlan_Click (sender, e);	
				else
					if (e.KeyCode == Keys.Insert)
						buttonAddRoutePlan_Click (sender, e);	
		}

		private void comboBoxIntGwDept_SelectedValueChanged(object sender, System.EventArgs e)
		{
			InitIntGateway(DepartId);
		}

		private void listViewIntGateway_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewIntGateway.SelectedIndices.Count > 0)
			{
				SelectedIntGwIndx = listViewIntGateway.SelectedIndices[0];
				// The list item is tied to a data row only when its index is below the IntGateways
				// row count. For example, with 3 rows loaded, selecting index 3 clears the lines
				// list instead of calling InitLines. Column 4 holds the gateway id.
				if (SelectedIntGwIndx < ds_intgw.Tables["IntGateways"].Rows.Count)
				{
					InitLines(int.Parse (listViewIntGateway.Items[SelectedIntGwIndx].SubItems[4].Text));
				}
				else
					listViewLines.Items.Clear();
			}
			else
			{
				SelectedIntGwIndx = -1;
				listViewLines.Items.Clear();
			}

		}

		private void listViewLines_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewLines.SelectedIndices.Count > 0)
			{
				// The line index is kept only while a line is selected. EditLines and the delete
				// and release handlers also require a gateway selection.
				SelectedLineIndx = listViewLines.SelectedIndices[0];
			}
			else
			{
				SelectedLineIndx = -1;
			}
		}

		private void EditIntGateway ()
		{
			int ServId = DepartId;
			// A DepartId of -1 stops the edit before any dialog opens.
			if (ServId == -1)
				return;
			if (SelectedIntGwIndx != -1)
			{
				// The "..." item maps to gateway id 0. Any other item has its id parsed from
				// column 4.
				int GwId = listViewIntGateway.Items[SelectedIntGwIndx].Text == "..." ? 0 : int.Parse (listViewIntGateway.Items[SelectedIntGwIndx].SubItems[4].Text);
				EditIntGateways GatewayDlg = new EditIntGateways(sqlconnect, ServId, GwId);
				if (GatewayDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitIntGateway (ServId);
			}
		}

		private void listViewIntGateway_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			EditIntGateway ();
		}

		private void buttonAddIntGw_Click(object sender, System.EventArgs e)
		{
			int ServId = DepartId;
			// The add path does not check DepartId for -1, unlike EditIntGateway.
			EditIntGateways GatewayDlg = new EditIntGateways(sqlconnect, ServId, 0);
			if (GatewayDlg.ShowDialog().Equals(DialogResult.OK) == true)
				InitIntGateway (ServId);
		}

		private void buttonEditIntGw_Click(object sender, System.EventArgs e)
		{
			EditIntGateway ();
		}

		private void buttonDelIntGw_Click(object sender, System.EventArgs e)
		{
			if (SelectedIntGwIndx != -1)
			{
				if (listViewIntGateway.Items[SelectedIntGwIndx].Text == "...")
					return;
				// A gateway with this exact list text cannot be deleted: a message box is shown
				// and nothing runs.
				if (listViewIntGateway.Items[SelectedIntGwIndx].Text == "FaxVoiceServer (H323)")
				{
					MessageBox.Show("Шлюз 'FaxVoiceServer' удалять нельзя");
					return;
				}
				string gwName = listViewIntGateway.Items[SelectedIntGwIndx].Text;
				int GwId = int.Parse (listViewIntGateway.Items[SelectedIntGwIndx].SubItems[4].Text);
				
				// The delete continues only when CheckFieldBeforeDelete returns true. It receives
				// a count query on the gateway's Lines rows, a prompt text and a caption that
				// includes the gateway name.
				if (CheckFieldBeforeDelete("SELECT COUNT(*) FROM Lines WHERE GwId=" + GwId, "За шлюзом закреплены линии. Продолжить удаление ?", 
					"Удаление шлюза '" + gwName + "'") == false)
					return;
				try 
				{
					// The gateway's lines are deleted first, then the gateway row, then its
					// IntRoutes rows. The gateway id is put directly into each statement.
					SqlCommand cmd = new SqlCommand("DELETE Lines WHERE GwId=" + GwId, sqlconnect);
					cmd.ExecuteNonQuery();		
					cmd.CommandText = "DELETE IntGateways WHERE Id=" + GwId;
					cmd.ExecuteNonQuery();		
					cmd.CommandText = "DELETE IntRoutes WHERE GwId=" + GwId;
					cmd.ExecuteNonQuery();		
				}
				catch (Exception exp) 
				{
					MessageBox.Show(exp.ToString());					
				}
				// Both the gateway and internal route lists are reloaded because the last
				// statement removed IntRoutes rows.
				InitIntGateway (DepartId);
				InitIntRoutes (DepartId);
			}
		}

		private void listViewIntGateway_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				buttonDelIntGw_Click (sender, e);	
			else
				if (e.KeyCode == Keys.Enter)
					buttonEditIntGw_Click (sender, e);	
				else
					if (e.KeyCode == Keys.Insert)
						buttonAddIntGw_Click (sender, e);	
		}

		private void EditLines ()
		{
			if ((SelectedIntGwIndx != -1) && (SelectedLineIndx != -1))
			{
				int LineId = 0;
				// A selected line at or beyond the Lines row count is passed to the dialog as id
				// 0. Otherwise column 2 supplies the line id.
				if (SelectedLineIndx < ds_line.Tables["Lines"].Rows.Count)
					LineId = int.Parse (listViewLines.Items[SelectedLineIndx].SubItems[2].Text);
				
				// The gateway id is read again from column 4 of the gateway list each time it is
				// needed, not cached.
				EditLine LineDlg = new EditLine (sqlconnect, int.Parse(listViewIntGateway.Items[SelectedIntGwIndx].SubItems[4].Text), LineId);
				if (LineDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitLines (int.Parse(listViewIntGateway.Items[SelectedIntGwIndx].SubItems[4].Text));
				// SetSelectedItem runs whether or not the dialog returned OK. It receives the same
				// column index, 2, that the line id was read from.
				SetSelectedItem(listViewLines, LineId, 2);
			}
		}

		private void listViewLines_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			EditLines ();
		}

		private void buttonAddLine_Click(object sender, System.EventArgs e)
		{
			// The last item in the gateway list is excluded, so a line is added only when a
			// gateway above that item is selected. The new line's id is 0.
			if ((SelectedIntGwIndx != -1) && (SelectedIntGwIndx != (listViewIntGateway.Items.Count - 1)))
			{
				EditLine LineDlg = new EditLine (sqlconnect, int.Parse(listViewIntGateway.Items[SelectedIntGwIndx].SubItems[4].Text), 0);
				if (LineDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitLines (int.Parse(listViewIntGateway.Items[SelectedIntGwIndx].SubItems[4].Text));
			}
		}

		private void buttonEditLine_Click(object sender, System.EventArgs e)
		{
			EditLines ();
		}

		private void buttonDelLine_Click(object sender, System.EventArgs e)
		{
			if ((SelectedIntGwIndx != -1) && (SelectedLineIndx != -1))
			{
				if (listViewLines.Items[SelectedLineIndx].Text == "...")
					return;
				try 
				{
					// Column 2 of the lines list holds the line id. The gateway selection is still
					// needed afterwards to reload that gateway's lines.
					SqlCommand cmd = new SqlCommand("DELETE Lines WHERE Id=@Id", sqlconnect);
					cmd.Parameters.AddWithValue("@Id", listViewLines.Items[SelectedLineIndx].SubItems[2].Text);
					cmd.ExecuteNonQuery();		
				}
				catch (Exception exp) 
				{
					MessageBox.Show(exp.ToString());					
				}
				InitLines (int.Parse(listViewIntGateway.Items[SelectedIntGwIndx].SubItems[4].Text));
			}
		}

		private void buttonRelLine_Click(object sender, System.EventArgs e)
		{
			if ((SelectedIntGwIndx != -1) && (SelectedLineIndx != -1))
			{
				if (listViewLines.Items[SelectedLineIndx].Text == "...")
					return;
				try 
				{
					// Releasing a line keeps the Lines row and only sets its UserId to NULL, then
					// reloads the lines of the selected gateway.
					SqlCommand cmd = new SqlCommand("UPDATE Lines SET UserId=NULL WHERE Id=@Id", sqlconnect);
					cmd.Parameters.AddWithValue("@Id", listViewLines.Items[SelectedLineIndx].SubItems[2].Text);
					cmd.ExecuteNonQuery();		
				}
				catch (Exception exp) 
				{
					MessageBox.Show(exp.ToString());					
				}
				InitLines (int.Parse(listViewIntGateway.Items[SelectedIntGwIndx].SubItems[4].Text));
			}
		}

		private void buttonRefreshUsers_Click(object sender, System.EventArgs e)
		{
			InitUsers(DepartId);
		}

		private void listViewUsers_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewUsers.SelectedIndices.Count > 0)
			{
				SelectedUserIndx = listViewUsers.SelectedIndices[0];
			}
			else
				SelectedUserIndx = -1;
		}

		private void EditUsers ()
		{
			if (SelectedUserIndx != -1) 
			{
				int DepartmentId = DepartId;
				if (DepartmentId == -1)
					return;
				int UserId = 0;
				// Column 7 holds the user id. An index past the Users row count gives id 0.
				if (SelectedUserIndx < ds_user.Tables["Users"].Rows.Count)
					UserId = int.Parse (listViewUsers.Items[SelectedUserIndx].SubItems[7].Text);
				
				EditUser UserDlg = new EditUser (sqlconnect, DepartmentId, UserId);
				if (UserDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitUsers(DepartmentId);
			}
		}

		private void listViewUsers_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			EditUsers ();
		}

		private void buttonAddUser_Click(object sender, System.EventArgs e)
		{
			int DepartmentId = DepartId;
			if (DepartmentId == -1)
				return;
			EditUser UserDlg = new EditUser (sqlconnect, DepartmentId, 0);
			if (UserDlg.ShowDialog().Equals(DialogResult.OK) == true)
				InitUsers(DepartmentId);
		}

		private void buttonEditUser_Click(object sender, System.EventArgs e)
		{
			EditUsers ();
		}

		private void buttonDelUser_Click(object sender, System.EventArgs e)
		{
			if (SelectedUserIndx != -1)
			{
				int DepartmentId = DepartId;
				if (DepartmentId == -1)
					return;
				if (listViewUsers.Items[SelectedUserIndx].Text == "...")
					return;
				try 
				{
					// The department id is put into the text, and the phone comes from column 0 of
					// the users list. @UserId is added here, although the first statement does not
					// use it, so the three later statements can reuse it.
					SqlCommand cmd = new SqlCommand("DELETE Intercept WHERE DepartmentId=" + DepartmentId.ToString() + " AND Phone=@Phone",
						sqlconnect);
					cmd.Parameters.AddWithValue("@Phone", listViewUsers.Items[SelectedUserIndx].SubItems[0].Text);
					cmd.Parameters.AddWithValue("@UserId", listViewUsers.Items[SelectedUserIndx].SubItems[7].Text);
					cmd.ExecuteNonQuery();		
					// The user's lines are kept with UserId set to NULL, and the user's group
					// routes are deleted, before the Users row itself is removed.
					cmd.CommandText = "UPDATE Lines SET UserId=NULL WHERE UserId=@UserId";
					cmd.ExecuteNonQuery();		
					cmd.CommandText = "DELETE GroupRoutes WHERE UserId=@UserId";
					cmd.ExecuteNonQuery();		
					cmd.CommandText = "DELETE Users WHERE UserId=@UserId";
					cmd.ExecuteNonQuery();		
				}
				catch (Exception exp) 
				{
					MessageBox.Show(exp.ToString());					
				}
				InitUsers(DepartmentId);
				// These handlers ignore sender and e, so passing null re-runs their selection
				// logic. This reloads or clears the intercept, gateway lines and group phone
				// member lists, which may show the removed user.
				listViewIntercept_SelectedIndexChanged (null, null);
				listViewIntGateway_SelectedIndexChanged (null, null);				
				listViewGrPhones_SelectedIndexChanged (null, null);
			}
		}

		private void listViewUsers_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				buttonDelUser_Click (sender, e);	
			else
				if (e.KeyCode == Keys.Enter)
					buttonEditUser_Click (sender, e);	
				else
					if (e.KeyCode == Keys.Insert)
						buttonAddUser_Click (sender, e);	
		}

		private void comboBoxGrPhDept_SelectedValueChanged(object sender, System.EventArgs e)
		{
			InitGrPhones(DepartId);
		}

		private void listViewGrPhones_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewGrPhones.SelectedIndices.Count > 0)
			{
				SelectedGrPhonesIndx = listViewGrPhones.SelectedIndices[0];
				// Column 1 of the group phone list holds the group phone id, used to load its
				// members. Items beyond the GroupPhones row count clear the member list instead.
				if (SelectedGrPhonesIndx < ds_grphones.Tables["GroupPhones"].Rows.Count)
				{
					InitGrPhUsers (int.Parse (listViewGrPhones.Items[SelectedGrPhonesIndx].SubItems[1].Text));
				}
				else 
					listViewGrPhUser.Items.Clear();
			}
			else
			{
				SelectedGrPhonesIndx = -1;
				listViewGrPhUser.Items.Clear();
			}
		}

		private void EditGrPhones ()
		{
			if (SelectedGrPhonesIndx != -1) 
			{
				int DepartmentId = DepartId;
				if (DepartmentId == -1)
					return;
				int GrPhonesId = 0;
				if (SelectedGrPhonesIndx < ds_grphones.Tables["GroupPhones"].Rows.Count)
					GrPhonesId = int.Parse (listViewGrPhones.Items[SelectedGrPhonesIndx].SubItems[1].Text);
				
				EditGrPhone GrPhoneDlg = new EditGrPhone (sqlconnect, DepartmentId, GrPhonesId);
				if (GrPhoneDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitGrPhones (DepartmentId);
				// The group phone list is reselected by the id from column 1, even when the dialog
				// was cancelled.
				SetSelectedItem(listViewGrPhones, GrPhonesId, 1);
			}
		}

		private void listViewGrPhones_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			EditGrPhones ();
		}

		private void buttonAddGrPhone_Click(object sender, System.EventArgs e)
		{
			int DepartmentId = DepartId;
			if (DepartmentId == -1)
				return;
			EditGrPhone GrPhoneDlg = new EditGrPhone (sqlconnect, DepartmentId, 0);
			if (GrPhoneDlg.ShowDialog().Equals(DialogResult.OK) == true)
				InitGrPhones(DepartmentId);
		}

		private void buttonEditGrPhone_Click(object sender, System.EventArgs e)
		{
			EditGrPhones ();
		}

		private void buttonDelGrPhone_Click(object sender, System.EventArgs e)
		{
			if (SelectedGrPhonesIndx != -1)
			{
				if (listViewGrPhones.Items[SelectedGrPhonesIndx].Text == "...")
					return;
				try 
				{
					// Member routes for the group phone are deleted before its GroupPhones row.
					SqlCommand cmd = new SqlCommand("DELETE GroupRoutes WHERE PhoneId=@PhoneId",
						sqlconnect);
					cmd.Parameters.AddWithValue("@PhoneId", listViewGrPhones.Items[SelectedGrPhonesIndx].SubItems[1].Text);
					cmd.ExecuteNonQuery();		
					cmd.CommandText = "DELETE GroupPhones WHERE Id=@PhoneId";
					cmd.ExecuteNonQuery();		
				}
				catch (Exception exp) 
				{
					MessageBox.Show(exp.ToString());					
				}
				InitGrPhones(DepartId);
				// The handler is re-run with null arguments so the member list follows the
				// reloaded selection.
				listViewGrPhones_SelectedIndexChanged(null, null);
			}
		}

		private void listViewGrPhones_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				buttonDelGrPhone_Click (sender, e);	
			else
				if (e.KeyCode == Keys.Enter)
					buttonEditGrPhone_Click (sender, e);	
				else
					if (e.KeyCode == Keys.Insert)
						buttonAddGrPhone_Click (sender, e);	
		}

		private void listViewGrPhUser_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewGrPhUser.SelectedIndices.Count > 0)
			{
				SelectedGrUsersIndx = listViewGrPhUser.SelectedIndices[0];
			}
			else
				SelectedGrUsersIndx = -1;
		}

		private void EditGrPhUser ()
		{
			if ((SelectedGrPhonesIndx != -1) && (SelectedGrUsersIndx != -1))
			{
				int DepartmentId = DepartId;
				if (DepartmentId == -1)
					return;
				int GrUsersId = 0;
				// Column 3 of the member list holds the GroupRoutes id. An index past the
				// GroupRoutes row count gives id 0.
				if (SelectedGrUsersIndx < ds_grusers.Tables["GroupRoutes"].Rows.Count)
					GrUsersId = int.Parse (listViewGrPhUser.Items[SelectedGrUsersIndx].SubItems[3].Text);
				
				// The dialog gets the department, the group phone id from column 1 of the group
				// phone list, and the member id.
				EditGrPhUser UserDlg = new EditGrPhUser (sqlconnect, DepartmentId,
					int.Parse (listViewGrPhones.Items[SelectedGrPhonesIndx].SubItems[1].Text), GrUsersId);
				if (UserDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitGrPhUsers (int.Parse (listViewGrPhones.Items[SelectedGrPhonesIndx].SubItems[1].Text));
				SetSelectedItem(listViewGrPhUser, GrUsersId, 3);
			}
		}

		private void listViewGrPhUser_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			EditGrPhUser ();
		}

		private void buttonAddGrUser_Click(object sender, System.EventArgs e)
		{
			// As with lines, the last group phone item is excluded from adding members.
			if ((SelectedGrPhonesIndx != -1) && (SelectedGrPhonesIndx != (listViewGrPhones.Items.Count - 1)))
			{
				int DepartmentId = DepartId;
				if (DepartmentId == -1)
					return;
				int GrUsersId = 0;
				EditGrPhUser UserDlg = new EditGrPhUser (sqlconnect, DepartmentId,
					int.Parse (listViewGrPhones.Items[SelectedGrPhonesIndx].SubItems[1].Text), GrUsersId);
				if (UserDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitGrPhUsers (int.Parse (listViewGrPhones.Items[SelectedGrPhonesIndx].SubItems[1].Text));
			}
		}

		private void buttonEditGrUser_Click(object sender, System.EventArgs e)
		{
			EditGrPhUser ();
		}

		private void buttonDelGrUser_Click(object sender, System.EventArgs e)
		{
			if ((SelectedGrPhonesIndx != -1) && (SelectedGrUsersIndx != -1))
			{
				if (listViewGrPhUser.Items[SelectedGrUsersIndx].Text == "...")
					return;
				try 
				{
					SqlCommand cmd = new SqlCommand("DELETE GroupRoutes WHERE Id=@Id",
						sqlconnect);
					// Only the selected GroupRoutes row is deleted, and then that group phone's
					// members are reloaded.
					cmd.Parameters.AddWithValue("@Id", listViewGrPhUser.Items[SelectedGrUsersIndx].SubItems[3].Text);
					cmd.ExecuteNonQuery();		
				}
				catch (Exception exp) 
				{
					MessageBox.Show(exp.ToString());					
				}
				InitGrPhUsers (int.Parse (listViewGrPhones.Items[SelectedGrPhonesIndx].SubItems[1].Text));
			}
		}

		private void listViewGrPhUser_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				buttonDelGrUser_Click (sender, e);	
			else
				if (e.KeyCode == Keys.Enter)
					buttonEditGrUser_Click (sender, e);	
				else
					if (e.KeyCode == Keys.Insert)
						buttonAddGrUser_Click (sender, e);	
		}

		private void comboBoxInterceptDept_SelectedValueChanged(object sender, System.EventArgs e)
		{
			InitGrIntercept(DepartId);
		}

		private void EditInterceptGr ()
		{
			if (SelectedGrInterceptIndx != -1) 
			{
				int GrInterceptId = 0;
				int depId = 0;
				// An existing group takes its department from column 2 and its id from column 1. A
				// row past the InterceptGroup count gets id 0 and the current DepartId. The reload
				// after OK uses that depId.
				if (SelectedGrInterceptIndx < ds_grintercept.Tables["InterceptGroup"].Rows.Count)
				{
					GrInterceptId = int.Parse (listViewIntercept.Items[SelectedGrInterceptIndx].SubItems[1].Text);
					depId = int.Parse (listViewIntercept.Items[SelectedGrInterceptIndx].SubItems[2].Text);
				}
				else
					depId = DepartId;

				EditInterceptGroup GrDlg = new EditInterceptGroup (sqlconnect, depId, GrInterceptId);
				if (GrDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitGrIntercept (depId);
				SetSelectedItem(listViewIntercept, GrInterceptId, 1);
			}
		}

		private void listViewIntercept_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewIntercept.SelectedIndices.Count > 0)
			{
				SelectedGrInterceptIndx = listViewIntercept.SelectedIndices[0];
				// Selecting a group backed by data loads both intercept panes for DepartId and the
				// group id. Anything else clears both panes.
				if (SelectedGrInterceptIndx < ds_grintercept.Tables["InterceptGroup"].Rows.Count)
				{
					int DepartmentId = DepartId;
					InitUserIntercept (DepartmentId, int.Parse (listViewIntercept.Items[SelectedGrInterceptIndx].SubItems[1].Text));
				}
				else
				{
					listViewDeptInter.Items.Clear();
					listViewUserInter.Items.Clear();
				}
			}
			else
			{
				SelectedGrInterceptIndx = -1;
				listViewDeptInter.Items.Clear();
				listViewUserInter.Items.Clear();
			}
		}

		private void listViewIntercept_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			EditInterceptGr ();
		}

		private void buttonAddGrInter_Click(object sender, System.EventArgs e)
		{
			int GrInterceptId = 0;
			int depId = DepartId;

			EditInterceptGroup GrDlg = new EditInterceptGroup (sqlconnect, depId, GrInterceptId);
			if (GrDlg.ShowDialog().Equals(DialogResult.OK) == true)
				InitGrIntercept (depId);
		}

		private void buttonEditGrInter_Click(object sender, System.EventArgs e)
		{
			EditInterceptGr ();
		}

		private void buttonDelGrInter_Click(object sender, System.EventArgs e)
		{
			if (SelectedGrInterceptIndx != -1)
			{
				if (listViewIntercept.Items[SelectedGrInterceptIndx].Text == "...")
					return;
				try 
				{
					// The group's Intercept entries are deleted before the InterceptGroup row.
					SqlCommand cmd = new SqlCommand("DELETE Intercept WHERE GroupId=@GroupId",
						sqlconnect);
					cmd.Parameters.AddWithValue("@GroupId", listViewIntercept.Items[SelectedGrInterceptIndx].SubItems[1].Text);
					cmd.ExecuteNonQuery();		
					cmd.CommandText = "DELETE InterceptGroup WHERE Id=@GroupId";
					cmd.ExecuteNonQuery();		
				}
				catch (Exception exp) 
				{
					MessageBox.Show(exp.ToString());					
				}
				InitGrIntercept(DepartId);
				// The handler is re-run with null arguments so both intercept panes match the
				// reloaded group selection.
				listViewIntercept_SelectedIndexChanged(null, null);
			}		
		}

		private void listViewIntercept_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				buttonDelGrInter_Click (sender, e);	
			else
				if (e.KeyCode == Keys.Enter)
					buttonEditGrInter_Click (sender, e);	
				else
					if (e.KeyCode == Keys.Insert)
						buttonAddGrInter_Click (sender, e);	
		}

		private void listViewDeptInter_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (listViewDeptInter.SelectedItems.Count != 0)
			{
				int DepartmentId = DepartId;
				// The group comes from the intercept group selection, and the phone comes from
				// column 1 of the selected department item.
				int GroupId = int.Parse(listViewIntercept.Items[SelectedGrInterceptIndx].SubItems[1].Text);
				string Phone	 = listViewDeptInter.SelectedItems[0].SubItems[1].Text;
				
				if (AddInterceptUser (GroupId, Phone, DepartmentId))
				{
					// The item moves only when AddInterceptUser returns true. A clone is added
					// because a ListViewItem can belong to only one ListView at a time, and then
					// the original is removed.
					listViewUserInter.Items.Add ((ListViewItem)listViewDeptInter.SelectedItems[0].Clone());
					listViewDeptInter.SelectedItems[0].Remove();	
				}

			}
		}

		private void listViewUserInter_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (listViewUserInter.SelectedItems.Count != 0)
			{
				int DepartmentId = DepartId;
				int GroupId = int.Parse(listViewIntercept.Items[SelectedGrInterceptIndx].SubItems[1].Text);
				string Phone	 = listViewUserInter.SelectedItems[0].SubItems[1].Text;
				
				if (DelInterceptUser(GroupId, Phone, DepartmentId))
				{
					// This is the reverse move. After DelInterceptUser returns true, a clone goes
					// back to the department list.
					listViewDeptInter.Items.Add ((ListViewItem)listViewUserInter.SelectedItems[0].Clone());
					listViewUserInter.SelectedItems[0].Remove();
				}
			}
		}

		private void buttonAddInter_Click(object sender, System.EventArgs e)
		{
			// The double-click handler never reads its MouseEventArgs, so passing null is enough.
			listViewDeptInter_MouseDoubleClick (sender, null);		
		}

		private void buttonSubInter_Click(object sender, System.EventArgs e)
		{
			listViewUserInter_MouseDoubleClick (sender, null);	
		}

		private void listViewWav_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewWav.SelectedIndices.Count > 0)
			{
				SelectedWavIndx = listViewWav.SelectedIndices[0];
			}
			else
				SelectedWavIndx = -1;
		}

		private void comboBoxWavDept_SelectedIndexChanged (object sender, EventArgs e)
		{
			InitWav (DepartId);
		}

		private void EditWavs ()
		{
			if (SelectedWavIndx != -1) 
			{
				int DepartmentId = DepartId;
				if (DepartmentId == -1)
					return;
				int WavId = 0;
				// Column 3 holds the wav file id. An index past the WavFiles row count gives id 0.
				if (SelectedWavIndx < ds_wav.Tables["WavFiles"].Rows.Count)
					WavId = int.Parse (listViewWav.Items[SelectedWavIndx].SubItems[3].Text);
				
				EditWav WavDlg = new EditWav (sqlconnect, DepartmentId, WavId);
				if (WavDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitWav(DepartmentId);
				SetSelectedItem(listViewWav, WavId, 3);
			}
		}

		private void listViewWav_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			EditWavs ();
		}

		private void buttonAddWav_Click(object sender, System.EventArgs e)
		{
			int DepartmentId = DepartId;
			if (DepartmentId == -1)
				return;
			EditWav WavDlg = new EditWav (sqlconnect, DepartmentId, 0);
			if (WavDlg.ShowDialog().Equals(DialogResult.OK) == true)
				InitWav(DepartmentId);
		}

		private void buttonEditWav_Click(object sender, System.EventArgs e)
		{
			EditWavs ();
		}

		private void buttonDelWav_Click(object sender, System.EventArgs e)
		{
			if (SelectedWavIndx != -1)
			{
				int DepartmentId = DepartId;
				if (DepartmentId == -1)
					return;
				if (listViewWav.Items[SelectedWavIndx].Text == "...")
					return;
				try 
				{
					SqlCommand cmd = new SqlCommand("DELETE WavFiles WHERE Id=@Id",
						sqlconnect);
					// Only the WavFiles row with the id from column 3 is deleted.
					cmd.Parameters.AddWithValue("@Id", listViewWav.Items[SelectedWavIndx].SubItems[3].Text);
					cmd.ExecuteNonQuery();		
				}
				catch (Exception exp) 
				{
					MessageBox.Show(exp.ToString());					
				}
				InitWav(DepartmentId);
			}
		}

		private void listViewWav_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Delete)
				buttonDelWav_Click (sender, e);	
			else
				if (e.KeyCode == Keys.Enter)
					buttonEditWav_Click (sender, e);	
				else
					if (e.KeyCode == Keys.Insert)
						buttonAddWav_Click (sender, e);	
		}

		private void listViewIntRoutes_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (listViewIntRoutes.SelectedIndices.Count > 0)
			{
				SelectedIntRoutesIndx = listViewIntRoutes.SelectedIndices[0];
			}
			else
				SelectedIntRoutesIndx = -1;
		}

		private void comboBoxIntRoutesDept_SelectedIndexChanged (object sender, EventArgs e)
		{
			InitIntRoutes (DepartId);
		}

		private void EditIntRoutes ()
		{
			if (SelectedIntRoutesIndx != -1) 
			{
				int DepartmentId = DepartId;
				if (DepartmentId == -1)
					return;
				int IntRoutesId = 0;
				// Column 3 holds the internal route id. A row past the IntRoutes count gives id 0,
				// and the list is reselected by that id after the dialog closes.
				if (SelectedIntRoutesIndx < ds_introutes.Tables["IntRoutes"].Rows.Count)
					IntRoutesId = int.Parse (listViewIntRoutes.Items[SelectedIntRoutesIndx].SubItems[3].Text);
				
				EditIntRoute IntRoutesDlg = new EditIntRoute (sqlconnect, DepartmentId, IntRoutesId);
				if (IntRoutesDlg.ShowDialog().Equals(DialogResult.OK) == true)
					InitIntRoutes(DepartmentId);
				SetSelectedItem(listViewIntRoutes, IntRoutesId, 3);
			}
		}

		private void listViewIntRoutes_MouseDoubleClick (object sender, MouseEventArgs e)
		{
			EditIntRoutes ();
		}
	}
}
