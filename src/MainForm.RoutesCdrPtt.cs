/*
 * Handles the main form's route, call-record and ConfPtt phone tabs. Each handler reads the
 * selected row's id from a list-view column, then either runs a parameterized DELETE on the shared
 * sqlconnect or opens an edit dialog, and afterwards reloads the list through the Init* methods.
 * The SelectedIndexChanged handlers cache the chosen row index in the Selected*Indx fields, with
 * -1 for none. The button, key and double-click handlers read those fields, so they only act on
 * what the last selection event recorded. The call-record part builds a SELECT from two
 * user-edited text boxes and shows the result in a grid or writes it to a semicolon-separated
 * file.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
namespace SyveRen
{
    public partial class MainForm : System.Windows.Forms.Form
    {
        #region Routes

        
        /// <summary>
        /// DepartId -1 means no department is chosen, so nothing happens. The editor gets 0 as the
        /// route id, the same value the edit handlers fall back to for rows past the dataset's
        /// rows. The list is reloaded only when the dialog returns OK.
        /// </summary>
        private void buttonAddIntRoutes_Click(object sender, System.EventArgs e)
        {
            int departid = DepartId;
            if (departid == -1)
            {
                return;
            }
            EditIntRoute eintroute = new EditIntRoute(sqlconnect, departid, 0);
            
            if(eintroute.ShowDialog().Equals(DialogResult.OK))
            {
                    InitIntRoutes(departid);

            }
        }
        private void buttonEditIntRoutes_Click(object sender, System.EventArgs e)
        {
            EditIntRoutes();
        }
        /// <summary>
        /// Deletes the selected internal route of the current department. Nothing happens when
        /// there is no selection, when DepartId is -1, or when the selected row's text is "...".
        /// </summary>
        private void buttonDelIntRoutes_Click(object sender, System.EventArgs e)
        {
            if (SelectedIntRoutesIndx != -1)
            {
                int departid = DepartId;
                if (departid == -1)
                {
                    return;
                }
                if (listViewIntRoutes.Items[SelectedIntRoutesIndx].Text == "...")
                {
                    return;
                }
                try
                {
                    SqlCommand sqlcomm = new SqlCommand("DELETE IntRoutes WHERE Id=@Id", sqlconnect);
                    // The id comes from the fourth column (SubItems[3]) and is passed as a string
                    // parameter, so the server converts it.
                    sqlcomm.Parameters.AddWithValue("@Id", listViewIntRoutes.Items[SelectedIntRoutesIndx].SubItems[3].Text);
                    sqlcomm.ExecuteNonQuery();
                }
                catch (Exception exeppt)
                {
                    MessageBox.Show(exeppt.ToString());
                }
                // The list is reloaded even after a failed delete, so it shows what the database
                // holds now.
                InitIntRoutes(departid);
            }
        }


        private void buttonCalendar_Click(object sender, System.EventArgs e)
        {
            int departid = DepartId;
            EditInRouteCalendar eincalendar = new EditInRouteCalendar(departid, sqlconnect);
            if (eincalendar.ShowDialog().Equals(DialogResult.OK))
            {
                InitIntRoutes(departid);
            }
        }
        /// <summary>
        /// The third column (SubItems[2]) of a phone row holds its numeric id, and int.Parse throws
        /// if it is not a number. Selecting a phone loads its incoming routes. Clearing the
        /// selection empties the route list and sets the index to -1, so the route buttons do
        /// nothing.
        /// </summary>
        private void listViewInPhones_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listViewInPhones.SelectedIndices.Count > 0)
            {
                SelectedInPhonesIndx = listViewInPhones.SelectedIndices[0];
                InitInRoutes(int.Parse(listViewInPhones.Items[SelectedInPhonesIndx].SubItems[2].Text));
            }
            else
            {
                SelectedInPhonesIndx = -1;
                listViewInRoute.Items.Clear();
            }
        }
        private void listViewInRoute_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listViewInRoute.SelectedIndices.Count > 0)
                SelectedInRouteIndx = listViewInRoute.SelectedIndices[0];
            else
                SelectedInRouteIndx = -1;
        }
        /// <summary>
        /// Shared by add (inrouteid 0) and edit, and it needs a selected phone. The phone id and
        /// route id go to the editor, and that phone's routes are reloaded on OK. Afterwards the
        /// row whose fourth column matches inrouteid is reselected, whether or not the dialog was
        /// confirmed.
        /// </summary>
        private void EditInRoutes(int inrouteid)
        {
            if (SelectedInPhonesIndx == -1)
            {
                return;
            }
            int phoneid = int.Parse(listViewInPhones.Items[SelectedInPhonesIndx].SubItems[2].Text);
            EditInRoute einroute = new EditInRoute(sqlconnect, DepartId, phoneid, inrouteid);
            if (einroute.ShowDialog().Equals(DialogResult.OK))
            {
                InitInRoutes(phoneid);
            }
            SetSelectedItem(listViewInRoute, inrouteid, 3);
        }
        private void buttonAddInRoute_Click(object sender, System.EventArgs e)
        {
            EditInRoutes(0);
        }
        private void buttonEditInRoute_Click(object sender, System.EventArgs e)
        {
            if (SelectedInRouteIndx != -1)
            {
                int id = 0;
                // An index at or beyond the InCallRoute row count keeps id 0, so editing such a
                // row opens the editor as the add button does.
                if (SelectedInRouteIndx < ds_inroute.Tables["InCallRoute"].Rows.Count)
                    id = int.Parse(listViewInRoute.Items[SelectedInRouteIndx].SubItems[3].Text);
                EditInRoutes(id);
            }
        }
        private void listViewInRoute_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            buttonEditInRoute_Click(sender, e);
        }
        private void buttonDelInRoute_Click(object sender, System.EventArgs e)
        {
            // Both a phone and a route must be selected. The phone id is read again after the
            // delete to reload that phone's routes.
            if (SelectedInPhonesIndx != -1 && SelectedInRouteIndx != -1)
            {
                if (listViewInRoute.Items[SelectedInRouteIndx].Text == "...")
                {
                    return;
                }
                try
                {
                    SqlCommand sqlcomm = new SqlCommand("DELETE InCallRoute WHERE Id=@Id", sqlconnect);
                    sqlcomm.Parameters.AddWithValue("@Id", int.Parse(listViewInRoute.Items[SelectedInRouteIndx].SubItems[3].Text));
                    sqlcomm.ExecuteNonQuery();
                    // удаление устаревших профилей времени
                    sqlcomm.CommandText = @"DELETE FROM InCallRouteTimeProfiles WHERE id!=1 AND id NOT IN (SELECT TimeProfileId FROM InCallRoute)";
                    // Time profile 1 is kept even when unused, and every profile still referenced
                    // by a route stays. This statement reuses the command after the route is gone,
                    // so the removed route's profile is freed in the same click. If the first
                    // DELETE throws, this cleanup is skipped. If any route has a NULL
                    // TimeProfileId, NOT IN matches nothing and no profile is removed.
                    sqlcomm.ExecuteNonQuery();
                }
                catch (Exception exeppt)
                {
                    MessageBox.Show(exeppt.ToString());
                }
                InitInRoutes(int.Parse(listViewInPhones.Items[SelectedInPhonesIndx].SubItems[2].Text));
            }
        }
        /// <summary>
        /// Delete, Enter and Insert map to delete, edit and add, and other keys are ignored. The
        /// KeyEventArgs is passed on as the EventArgs the button handlers take.
        /// </summary>
        private void listViewInRoute_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                buttonDelInRoute_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Enter)
            {
                buttonEditInRoute_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Insert)
            {
                buttonAddInRoute_Click(sender, e);
            }
        }
        private void listViewIntRoutes_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                buttonDelIntRoutes_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Enter)
            {
                buttonEditIntRoutes_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Insert)
            {
                buttonAddIntRoutes_Click(sender, e);
            }
        }


        #endregion Routes

        #region CallDataRecords

        /// <summary>
        /// Serves both the find and the export button, told apart by comparing sender. Setting
        /// enaSelect to true and calling ChangeSelect shows the grid, hides the column chooser and
        /// leaves enaSelect false.
        /// </summary>
        private void buttonCDRfind_Click(object sender, System.EventArgs e)
        {
            enaSelect = true;
            ChangeSelect();
            DataSet ds = new DataSet();
            try
            {
                // The format yyy prints at least three year digits, so a four-digit year gives an
                // eight-digit yyyyMMdd string that CAST reads as a date.
                string datebeg = dateTimePickerCDRBeg.Value.ToString("yyyMMdd");
                string dateend = dateTimePickerCDREnd.Value.ToString("yyyMMdd");
                // The upper bound is the day after dateend compared with <, so records from the
                // whole end day are included. Both text boxes are inserted as typed. The select
                // text must be a column list. The condition text follows the date range directly,
                // so it must start with a connector such as AND, which is what the grid
                // double-click appends.
                SqlDataAdapter da = new SqlDataAdapter("SELECT " + textBoxSelect.Text + " FROM CallDataRecords WHERE "
                    + "SqlData>=CAST('" + datebeg + "' AS DATETIME) AND SqlData<DATEADD(dd,1,CAST('" + dateend + "' AS DATETIME)) " + textBoxCond.Text, sqlconnect);
                da.Fill(ds, "CDR");
            }
            catch (Exception e1)
            {
                MessageBox.Show(e1.ToString());
                // After a failed query nothing is shown or exported.
                return;
            }
            if (sender == buttonCDRfind)
            {
                dataGridViewCDR.DataSource = ds.Tables["CDR"];
            }
            else if (sender == buttonCDRexp)
            {
                SaveFileDialog saveFileDialog1 = new SaveFileDialog();

                // Configure save file dialog box
                saveFileDialog1.DefaultExt = "csv";
                saveFileDialog1.Filter = "Microsoft Office Excel (*.csv)|*.csv";
                saveFileDialog1.InitialDirectory = ".";
                saveFileDialog1.RestoreDirectory = true;

                // Show save file dialog box
                if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                {
                    try
                    {
                        // Column names are joined by ';', and i counts the columns so each data
                        // row below writes the same number of fields.
                        StreamWriter fs = new StreamWriter(saveFileDialog1.OpenFile());
                        int i = 0;
                        foreach (DataColumn dc in ds.Tables["CDR"].Columns)
                        {
                            if (i == 0)
                                fs.Write(dc.ColumnName);
                            else
                                fs.Write(";"+dc.ColumnName);
                            i++;
                        }
                        fs.Write("\r\n");
                        // Each row's values are written with ToString in column order, and every
                        // line ends with CRLF. An empty result still gives a file with the header
                        // line.
                        foreach (DataRow dtrow in ds.Tables["CDR"].Rows)
                        {
                            fs.Write(dtrow[0].ToString());
                            for (int j = 1; j < i; j++)
                                fs.Write(";" + dtrow[j].ToString());
                            fs.Write("\r\n");
                        }
                        fs.Close();
                    }
                    catch (Exception e2)
                    {
                        MessageBox.Show(e2.ToString());
                    }
                }
            }
        }

        /// <summary>
        /// Appends a filter for the current cell. For example, a Phone cell holding a'b adds "AND
        /// Phone='a''b' ". Quotes are doubled to keep the literal intact, and a null cell becomes
        /// ''. The trailing space separates the next appended condition.
        /// </summary>
        private void dataGridViewCDR_DoubleClick(object sender, System.EventArgs e)
        {
            textBoxCond.Text += "AND " + dataGridViewCDR.CurrentCell.OwningColumn.Name + "='" + Convert.ToString(dataGridViewCDR.CurrentCell.Value).Replace("'", "''") + "' ";
        }

        /// <summary>
        /// Replaces the column list with a fixed list of CallDataRecords columns.
        /// </summary>
        private void SELECT_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            textBoxSelect.Text =
"Id,LegId,InitLegId,SqlData,DataTime,UserId,DisplayName,Phone,Ani,Called,Calling,Incoming,CallBack,GwName,IPaddr,IPport,InitUserId,InitDisplayName,InitPhone,InitAni,Duration,PayUserID,Codec,Fax,TrmtPack,TrmtOctet,RecvPack,RecvOctet,UserData";
        }
        /// <summary>
        /// Toggles between the result grid and the column chooser. When enaSelect is true the grid
        /// is shown and the two lists and their buttons are hidden, and the caption changes to
        /// match. The flag is then inverted, so it always names what the next call will switch to.
        /// </summary>
        private void ChangeSelect()
        {
            dataGridViewCDR.Visible = enaSelect;

            listViewSelYes.Visible = !enaSelect;
            listViewSelNo.Visible = !enaSelect;
            buttonSub.Visible = !enaSelect;
            buttonAdd.Visible = !enaSelect;
            buttonSelect.Text = enaSelect ? "Сформировать" : "Скрыть";
            enaSelect = !enaSelect;
        }

        /// <summary>
        /// Rebuilds the column list as the comma-joined texts of listViewSelYes in list order, so
        /// items Id and Phone give "Id,Phone". An empty list leaves "SELECT  FROM", which makes the
        /// next query fail.
        /// </summary>
        private void FormSelect()
        {
            int i = 0;
            textBoxSelect.Text = "";
            foreach (ListViewItem lvi in listViewSelYes.Items)
            {
                if (i == 0)
                    textBoxSelect.Text += lvi.Text;
                else
                    textBoxSelect.Text += "," + lvi.Text;
                i++;
            }
        }


        private void buttonSelect_Click(object sender, System.EventArgs e)
        {
            ChangeSelect();
        }

        /// <summary>
        /// Moves the first selected column to the unused list by adding a clone and removing the
        /// original. The clone is then marked selected so it stays highlighted in its new list.
        /// FormSelect runs even when nothing was selected.
        /// </summary>
        private void buttonSub_Click(object sender, System.EventArgs e)
        {
            if (listViewSelYes.SelectedItems.Count != 0)
            {
                ListViewItem cl = (ListViewItem)listViewSelYes.SelectedItems[0].Clone();
                cl.Selected = false;
                listViewSelNo.Items.Add(cl);
                listViewSelYes.SelectedItems[0].Remove();
                cl.Selected = true;
            }
            FormSelect();
        }

        /// <summary>
        /// Mirrors buttonSub_Click in the other direction. The column is appended to
        /// listViewSelYes, so it also comes last in the SELECT list.
        /// </summary>
        private void buttonAdd_Click(object sender, System.EventArgs e)
        {
            if (listViewSelNo.SelectedItems.Count != 0)
            {
                ListViewItem cl = (ListViewItem)listViewSelNo.SelectedItems[0].Clone();
                cl.Selected = false;
                listViewSelYes.Items.Add(cl);
                listViewSelNo.SelectedItems[0].Remove();
                cl.Selected = true;
            }
            FormSelect();
        }

        /// <summary>
        /// Passes null sender and args, which the button handlers never read.
        /// </summary>
        private void listViewSelYes_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            buttonSub_Click(null,null);
        }

        private void listViewSelNo_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            buttonAdd_Click(null,null);
        }
        #endregion CallDataRecords



        /// <summary>
        /// Needs a selected conference phone and a department, and the phone id is in the fifth
        /// column (SubItems[4]). A selected index past the ConfPttPhones rows leaves id 0. After
        /// the dialog, the row with that id is reselected whether or not OK was pressed.
        /// </summary>
        private void EditConfPhones()
        {
            if (SelectedConfPhonesIndx != -1)
            {
                int departid = DepartId;
                if (departid == -1)
                {
                    return;
                }
                int phoneid = 0;
                if (SelectedConfPhonesIndx < ds_confphones.Tables["ConfPttPhones"].Rows.Count)
                    phoneid = int.Parse(listViewConfPhones.Items[SelectedConfPhonesIndx].SubItems[4].Text);
                EditConfPhone econfphone = new EditConfPhone(sqlconnect, departid, phoneid);

                if (econfphone.ShowDialog().Equals(DialogResult.OK))
                {
                    InitConfPhones(departid);
                }
                SetSelectedItem(listViewConfPhones, phoneid, 4);
            }
        }
        /// <summary>
        /// Loads the users of the selected phone. A row past the ConfPttPhones dataset rows has no
        /// id to parse, so the user list is cleared instead.
        /// </summary>
        private void listViewConfPhones_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listViewConfPhones.SelectedIndices.Count > 0)
            {
                SelectedConfPhonesIndx = listViewConfPhones.SelectedIndices[0];
                if (SelectedConfPhonesIndx < ds_confphones.Tables["ConfPttPhones"].Rows.Count)
                    InitConfPhUsers(int.Parse(listViewConfPhones.Items[SelectedConfPhonesIndx].SubItems[4].Text));
                else
                    listViewUserConf.Items.Clear();
            }
            else
            {
                SelectedConfPhonesIndx = -1;
                listViewUserConf.Items.Clear();
            }
        }
        /// <summary>
        /// Sorting moves rows, so the selection handler runs again to refresh
        /// SelectedConfPhonesIndx and the user list from the row now selected.
        /// </summary>
        private void listViewConfPhones_ColumnClick(object sender, System.Windows.Forms.ColumnClickEventArgs e)
        {
            listViewConfPhones_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewConfPhones_SelectedIndexChanged(sender, e);
        }


        private void listViewConfPhones_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            EditConfPhones();
        }

        /// <summary>
        /// Delete, Enter and Insert map to delete, edit and add for the phone list.
        /// </summary>
        private void listViewConfPhones_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                buttonDelConfPh_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Enter)
            {
                buttonEditConfPh_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Insert)
            {
                buttonAddConfPh_Click(sender, e);
            }
        }



        private void buttonAddConfPh_Click(object sender, System.EventArgs e)
        {
            int departid = DepartId;
            if (departid == -1)
            {
                return;
            }
            EditConfPhone econfphone = new EditConfPhone(sqlconnect, departid, 0);

            if (econfphone.ShowDialog().Equals(DialogResult.OK))
            {
                InitConfPhones(departid);
            }
        }
        private void buttonEditConfPh_Click(object sender, System.EventArgs e)
        {
            EditConfPhones();

        }
        private void buttonDelConfPh_Click(object sender, System.EventArgs e)
        {
            if (SelectedConfPhonesIndx != -1)
            {
                if (listViewConfPhones.Items[SelectedConfPhonesIndx].Text == "...")
                {
                    return;
                }
                try
                {
                    SqlCommand sqlcomm = new SqlCommand("DELETE ConfPttRoutes WHERE PhoneId=@Id", sqlconnect);
                    sqlcomm.Parameters.AddWithValue("@Id", listViewConfPhones.Items[SelectedConfPhonesIndx].SubItems[4].Text);
                    sqlcomm.ExecuteNonQuery();
                    sqlcomm.CommandText = "DELETE ConfPttPhones WHERE Id=@Id";
                    sqlcomm.ExecuteNonQuery();
                }
                catch (Exception exeppt)
                {
                    MessageBox.Show(exeppt.ToString());
                }
                InitConfPhones(DepartId);
                // Called with nulls, which the handler never reads, to reset the cached index and
                // the user list after the reload.
                listViewConfPhones_SelectedIndexChanged(null, null);
            }
        }
        #region ConfPhoneUsers

        private void listViewUserConf_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (listViewUserConf.SelectedIndices.Count > 0)
            {
                SelectedConfUsersIndx = listViewUserConf.SelectedIndices[0];
            }
            else
            {
                SelectedConfUsersIndx = -1;
            }
        }


        /// <summary>
        /// Needs a selected phone and user, and the user id is in SubItems[1]. A user row past the
        /// ConfPttRoutes rows leaves id 0. The phone id is reread from the phone list both to open
        /// the dialog and to reload the users on OK.
        /// </summary>
        private void EditConfPhUser()
        {
            if ((SelectedConfPhonesIndx != -1) && (SelectedConfUsersIndx != -1))
            {
                int departid = DepartId;
                if (departid == -1)
                {
                    return;
                }
                int id = 0;
                if (SelectedConfUsersIndx < ds_confusers.Tables["ConfPttRoutes"].Rows.Count)
                    id = int.Parse(listViewUserConf.Items[SelectedConfUsersIndx].SubItems[1].Text);
                EditCnfPhUser ecnfph = new EditCnfPhUser(sqlconnect, departid,
                    int.Parse(listViewConfPhones.Items[SelectedConfPhonesIndx].SubItems[4].Text), id);
                if (ecnfph.ShowDialog().Equals(DialogResult.OK))
                {
                    InitConfPhUsers(int.Parse(listViewConfPhones.Items[SelectedConfPhonesIndx].SubItems[4].Text));
                }
                SetSelectedItem(listViewUserConf, id, 1);
            }
        }

        private void listViewUserConf_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            EditConfPhUser();
        }

        private void buttonAddConfUser_Click(object sender, System.EventArgs e)
        {
            // Adding needs a selected phone that is not the last row of the phone list. Editing
            // checks the dataset row count instead.
            if ((SelectedConfPhonesIndx != -1) && (SelectedConfPhonesIndx != (listViewConfPhones.Items.Count - 1)))
            {
                int departid = DepartId;
                if (departid == -1)
                {
                    return;
                }
                int id = 0;
                EditCnfPhUser ecnfph = new EditCnfPhUser(sqlconnect, departid,
                    int.Parse(listViewConfPhones.Items[SelectedConfPhonesIndx].SubItems[4].Text), id);
                if (ecnfph.ShowDialog().Equals(DialogResult.OK))
                {
                    InitConfPhUsers(int.Parse(listViewConfPhones.Items[SelectedConfPhonesIndx].SubItems[4].Text));
                }
            }
        }

        private void buttonEditConfUser_Click(object sender, System.EventArgs e)
        {
            EditConfPhUser();
        }

        /// <summary>
        /// Deletes one ConfPttRoutes row by the user row's id (SubItems[1]). The selected phone's
        /// users are reloaded even if the delete failed.
        /// </summary>
        private void buttonDelConfUser_Click(object sender, System.EventArgs e)
        {
            if ((SelectedConfPhonesIndx != -1) && (SelectedConfUsersIndx != -1))
            {
                if (listViewUserConf.Items[SelectedConfUsersIndx].Text == "...")
                {
                    return;
                }
                try
                {
                    SqlCommand sqlcomm = new SqlCommand("DELETE ConfPttRoutes WHERE Id=@Id", sqlconnect);
                    sqlcomm.Parameters.AddWithValue("@Id", listViewUserConf.Items[SelectedConfUsersIndx].SubItems[1].Text);
                    sqlcomm.ExecuteNonQuery();
                }
                catch (Exception exeppt)
                {
                    MessageBox.Show(exeppt.ToString());
                }
                InitConfPhUsers(int.Parse(listViewConfPhones.Items[SelectedConfPhonesIndx].SubItems[4].Text));
            }
        }



        /// <summary>
        /// Delete, Enter and Insert map to delete, edit and add for the user list.
        /// </summary>
        private void listViewUserConf_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                buttonDelConfUser_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Enter)
            {
                buttonEditConfUser_Click(sender, e);
            }
            else if (e.KeyCode == Keys.Insert)
            {
                buttonAddConfUser_Click(sender, e);
            }
        }


        #endregion ConfPhoneUsers


        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // components is released only on an explicit Dispose (disposing true), while
            // base.Dispose runs in both cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion Dispose
        

    }
}
