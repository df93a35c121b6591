/*
 * Main window that edits rows of SQL Server tables such as ExtGateways, ExtRoutes, AniTransform,
 * AniRules and RightGroups, all through one SqlConnection that is created on load and handed to
 * every edit dialog. Each list tab pairs a DataSet with an int field holding the ListView position
 * of the selected row, and that field is kept current by the list's SelectedIndexChanged handler.
 * The edit, delete and key handlers work from the stored position and read the database Id from a
 * fixed subitem of that row. When an edit dialog returns OK, the matching Init method reloads the
 * list. A row past the DataSet's rows, shown as "...", opens the dialog with Id 0, as the Add
 * buttons do.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using SyveRen.Properties;

namespace SyveRen
{
    public partial class MainForm : Form
    {
        #region  DataMembers

        /// <summary>
        /// Created in MainForm_Load and set up by ConnectionForm, then passed to every edit dialog;
        /// SqlCommands in this form run on it without opening it themselves, so
        /// sqlconnect_StateChange keeps reopening it.
        /// </summary>
        private SqlConnection sqlconnect;
        private IContainer components;
        /// <summary>
        /// Department the gateway and rights handlers work on; those handlers treat -1 as no
        /// department and return without doing anything.
        /// </summary>
        private int DepartId;

        /// <summary>
        /// Rows for the external gateway list; the database Id of a row is read from SubItems[5] of
        /// its ListView item.
        /// </summary>
        private DataSet ds_extgw;
        /// <summary>
        /// ListView position of the first selected external gateway, or -1. It is a screen
        /// position, not an Id, so it goes stale when the list is re-sorted until
        /// SelectedIndexChanged runs again.
        /// </summary>
        private int SelectedExtGwIndx;

        /// <summary>
        /// Rows of the "RightGroups" table; a rights row's Id sits in SubItems[2] of its list item.
        /// </summary>
        private DataSet ds_rights;
        /// <summary>
        /// Positions below ds_rights.Tables["RightGroups"].Rows.Count are real rows; a position
        /// equal to or past that count is the extra row and maps to Id 0 in EditUserRights.
        /// </summary>
        private int SelectedRightsIndx;

        /// <summary>
        /// These DataSet and selected-position pairs follow the same pattern as the external
        /// gateway pair above.
        /// </summary>
        private DataSet ds_routeplan;
        private int SelectedRoutePlanIndx;

        private DataSet ds_intgw;
        private int SelectedIntGwIndx;

        private DataSet ds_line;
        private int SelectedLineIndx;

        private DataSet ds_user;
        private int SelectedUserIndx;

        private DataSet ds_grphones;
        private int SelectedGrPhonesIndx;
        private DataSet ds_grusers;
        private int SelectedGrUsersIndx;

        private DataSet ds_confphones;
        private int SelectedConfPhonesIndx;

        private DataSet ds_confusers;
        private int SelectedConfUsersIndx;

        private DataSet ds_grintercept;
        private int SelectedGrInterceptIndx;

        private DataSet ds_userintercept;

        /// <summary>
        /// Rows of the "AniTransform" table; a transform's Id is in SubItems[1] of its list item.
        /// </summary>
        private DataSet ds_anitrans;
        /// <summary>
        /// Compared against the AniTransform row count to tell a real transform from the extra row
        /// after the last one; -1 means no selection.
        /// </summary>
        private int SelectedAniTransIndx;

        /// <summary>
        /// Rows of the "AniRules" table for the selected transform; a rule's Id is in SubItems[3].
        /// </summary>
        private DataSet ds_anirules;
        private int SelectedAniRulesIndx;

        private DataSet ds_wav;
        private int SelectedWavIndx;

        private DataSet ds_introutes;
        private int SelectedIntRoutesIndx;

        private DataSet ds_inphones;
        private int SelectedInPhonesIndx;
        private DataSet ds_inroute;
        private int SelectedInRouteIndx;

        /// <summary>
        /// One comparer per list. MainForm_Load installs most of them as ListViewItemSorter, and
        /// each ColumnClick handler sets ColumnIndex on its own comparer, so every list keeps its
        /// own sort column.
        /// </summary>
        private ItemComparer listViewRoutePlan_itemComparer = new ItemComparer();
        private ItemComparer listViewExtGateways_itemComparer = new ItemComparer();
        private ItemComparer listViewAniTransform_itemComparer = new ItemComparer();
        private ItemComparer listViewAniRules_itemComparer = new ItemComparer();
        private ItemComparer listViewVPN_itemComparer = new ItemComparer();
        private ItemComparer listViewExtRoutes_itemComparer = new ItemComparer();
        private ItemComparer listViewRight_itemComparer = new ItemComparer();
        private ItemComparer listViewIntGateway_itemComparer = new ItemComparer();
        private ItemComparer listViewLines_itemComparer = new ItemComparer();
        private ItemComparer listViewUsers_itemComparer = new ItemComparer();
        private ItemComparer listViewGrPhones_itemComparer = new ItemComparer();
        private ItemComparer listViewGrPhUser_itemComparer = new ItemComparer();
        private ItemComparer listViewIntercept_itemComparer = new ItemComparer();
        private ItemComparer listViewWav_itemComparer = new ItemComparer();
        private ItemComparer listViewInPhones_itemComparer = new ItemComparer();
        private ItemComparer listViewInRoute_itemComparer = new ItemComparer();
        private ItemComparer listViewIntRoutes_itemComparer = new ItemComparer();
        private ItemComparer listViewConfPhones_itemComparer = new ItemComparer();

        private System.Windows.Forms.TabPage tabPageCDR;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Button buttonSub;
        private System.Windows.Forms.ListView listViewSelNo;
        private System.Windows.Forms.ColumnHeader columnHeader50;
        private System.Windows.Forms.ListView listViewSelYes;
        private System.Windows.Forms.ColumnHeader columnHeader49;
        private System.Windows.Forms.TextBox textBoxCond;
        private System.Windows.Forms.TextBox textBoxSelect;
        private System.Windows.Forms.Button buttonSelect;
        private System.Windows.Forms.DataGridView dataGridViewCDR;
        private System.Windows.Forms.Button buttonCDRexp;
        private System.Windows.Forms.Button buttonCDRfind;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label SELECT;
        private System.Windows.Forms.DateTimePicker dateTimePickerCDREnd;
        private System.Windows.Forms.DateTimePicker dateTimePickerCDRBeg;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.TabPage tabPageIntRoutes;
        private System.Windows.Forms.Button buttonDelIntRoutes;
        private System.Windows.Forms.Button buttonEditIntRoutes;
        private System.Windows.Forms.Button buttonAddIntRoutes;
        private System.Windows.Forms.ListView listViewIntRoutes;
        private System.Windows.Forms.ColumnHeader columnHeader41;
        private System.Windows.Forms.ColumnHeader columnHeader42;
        private System.Windows.Forms.ColumnHeader columnHeader43;
        private System.Windows.Forms.TabPage tabPageWav;
        private System.Windows.Forms.Button buttonDelWav;
        private System.Windows.Forms.Button buttonEditWav;
        private System.Windows.Forms.Button buttonAddWav;
        private System.Windows.Forms.ListView listViewWav;
        private System.Windows.Forms.ColumnHeader columnHeader38;
        private System.Windows.Forms.ColumnHeader columnHeader39;
        private System.Windows.Forms.ColumnHeader columnHeader40;
        private System.Windows.Forms.TabPage tabPageIntercept;
        private System.Windows.Forms.SplitContainer splitContainer6;
        private System.Windows.Forms.ListView listViewIntercept;
        private System.Windows.Forms.ColumnHeader columnHeader29;
        private System.Windows.Forms.Button buttonEditGrInter;
        private System.Windows.Forms.Button buttonDelGrInter;
        private System.Windows.Forms.Button buttonAddGrInter;
        private System.Windows.Forms.Button buttonAddInter;
        private System.Windows.Forms.Button buttonSubInter;
        private System.Windows.Forms.ListView listViewUserInter;
        private System.Windows.Forms.ColumnHeader columnHeader27;
        private System.Windows.Forms.ListView listViewDeptInter;
        private System.Windows.Forms.ColumnHeader columnHeader23;
        private System.Windows.Forms.TabPage tabPageGroupCall;
        private System.Windows.Forms.SplitContainer splitContainer5;
        private System.Windows.Forms.ListView listViewGrPhones;
        private System.Windows.Forms.ColumnHeader columnHeader24;
        private System.Windows.Forms.Button buttonEditGrPhone;
        private System.Windows.Forms.Button buttonDelGrPhone;
        private System.Windows.Forms.Button buttonAddGrPhone;
        private System.Windows.Forms.ListView listViewGrPhUser;
        private System.Windows.Forms.ColumnHeader columnHeader22;
        private System.Windows.Forms.ColumnHeader columnHeader25;
        private System.Windows.Forms.ColumnHeader columnHeader26;
        private System.Windows.Forms.Button buttonAddGrUser;
        private System.Windows.Forms.Button buttonEditGrUser;
        private System.Windows.Forms.Button buttonDelGrUser;
        private System.Windows.Forms.TabPage tabPageUser;
        private System.Windows.Forms.Button buttonDelUser;
        private System.Windows.Forms.Button buttonEditUser;
        private System.Windows.Forms.Button buttonAddUser;
        private System.Windows.Forms.ListView listViewUsers;
        private System.Windows.Forms.ColumnHeader columnHeader16;
        private System.Windows.Forms.ColumnHeader columnHeader17;
        private System.Windows.Forms.ColumnHeader columnHeader18;
        private System.Windows.Forms.ColumnHeader columnHeader19;
        private System.Windows.Forms.ColumnHeader columnHeader20;
        private System.Windows.Forms.ColumnHeader columnHeader21;
        private System.Windows.Forms.TabPage tabIntGateway;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.Windows.Forms.ListView listViewIntGateway;
        private System.Windows.Forms.ColumnHeader columnHeader10;
        private System.Windows.Forms.ColumnHeader columnHeader11;
        private System.Windows.Forms.ColumnHeader columnHeader12;
        private System.Windows.Forms.ColumnHeader columnHeader13;
        private System.Windows.Forms.Button buttonEditIntGw;
        private System.Windows.Forms.Button buttonAddIntGw;
        private System.Windows.Forms.Button buttonDelIntGw;
        private System.Windows.Forms.ListView listViewLines;
        private System.Windows.Forms.ColumnHeader columnHeader14;
        private System.Windows.Forms.ColumnHeader columnHeader15;
        private System.Windows.Forms.Button buttonRelLine;
        private System.Windows.Forms.Button buttonDelLine;
        private System.Windows.Forms.Button buttonAddLine;
        private System.Windows.Forms.Button buttonEditLine;
        private System.Windows.Forms.TabPage tabRoutePlan;
        private System.Windows.Forms.Button buttonDelRoutePlan;
        private System.Windows.Forms.Button buttonEditRoutePlan;
        private System.Windows.Forms.Button buttonAddRoutePlan;
        private System.Windows.Forms.ListView listViewRoutePlan;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader9;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.TabPage tabDepartment;
        private System.Windows.Forms.ListView listViewRight;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.Button buttonDelRight;
        private System.Windows.Forms.Button buttonEditRight;
        private System.Windows.Forms.Button buttonAddRight;
        private System.Windows.Forms.TabPage tabPageANI;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListView listViewAniTransform;
        private System.Windows.Forms.ColumnHeader columnHeader34;
        private System.Windows.Forms.Button buttonDelAniTr;
        private System.Windows.Forms.Button buttonAddAniTr;
        private System.Windows.Forms.Button buttonEditAniTr;
        private System.Windows.Forms.ListView listViewAniRules;
        private System.Windows.Forms.ColumnHeader columnHeader28;
        private System.Windows.Forms.ColumnHeader columnHeader30;
        private System.Windows.Forms.ColumnHeader columnHeader31;
        private System.Windows.Forms.Button buttonDelAniRul;
        private System.Windows.Forms.Button buttonEditAniRul;
        private System.Windows.Forms.Button buttonAddAniRul;
        private System.Windows.Forms.TabPage tabExtGateway;
        private System.Windows.Forms.Button buttonDelExtGw;
        private System.Windows.Forms.Button buttonEditExtGw;
        private System.Windows.Forms.Button buttonAddExtGw;
        private System.Windows.Forms.ListView listViewExtGateways;
        private System.Windows.Forms.ColumnHeader columnHeaderGwName;
        private System.Windows.Forms.ColumnHeader columnHeaderDns;
        private System.Windows.Forms.ColumnHeader columnHeaderPort;
        private System.Windows.Forms.ColumnHeader columnHeaderProto;
        private System.Windows.Forms.ColumnHeader columnHeaderCodec;
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.TabPage tabPageConf;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ListView listViewConfPhones;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button buttonEditConfPh;
        private System.Windows.Forms.Button buttonDelConfPh;
        private System.Windows.Forms.Button buttonAddConfPh;
        private System.Windows.Forms.ListView listViewUserConf;
        private System.Windows.Forms.ColumnHeader columnHeader32;
        private System.Windows.Forms.Button buttonAddUserConf;
        private System.Windows.Forms.Button buttonEditUserConf;
        private System.Windows.Forms.Button buttonDelUserConf;
        private System.Windows.Forms.ColumnHeader columnHeader33;
        private System.Windows.Forms.Button buttonRefreshUsers;
        private System.Windows.Forms.ColumnHeader columnHeader35;
        private System.Windows.Forms.ColumnHeader columnHeader36;
        private System.Windows.Forms.ColumnHeader columnHeader37;
        private System.Windows.Forms.TabPage tabPageInRoutes;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.ListView listViewInPhones;
        private System.Windows.Forms.ColumnHeader columnHeaderInPhone;
        private System.Windows.Forms.ColumnHeader columnHeaderInGw;
        private System.Windows.Forms.Button buttonCalendar;
        private System.Windows.Forms.ListView listViewInRoute;
        private System.Windows.Forms.ColumnHeader columnHeaderInAni;
        private System.Windows.Forms.ColumnHeader columnHeaderInUser;
        private System.Windows.Forms.ColumnHeader columnHeaderInForward;
        private System.Windows.Forms.Button buttonAddInRoute;
        private System.Windows.Forms.Button buttonEditInRoute;
        private System.Windows.Forms.Button buttonDelInRoute;
        #endregion

        #region Init

        public MainForm()
        {
            InitializeComponent();
        }

        private bool enaSelect = true;

        /// <summary>
        /// Loads the data only when the connection dialog returns OK. On any other result the
        /// window closes, and the sorter setup at the end still runs first.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // The stored size and window state are applied before the connection dialog, so
            // Close for a cancelled dialog saves them back unchanged.
            Size = Settings.Default.MySize;
            WindowState = Settings.Default.MyState;
            sqlconnect = new SqlConnection();
            // ConnectionForm receives the same SqlConnection instance, so whatever it sets on the
            // connection is what every later command and dialog uses.
            ConnectionForm f = new ConnectionForm(sqlconnect);
            DialogResult DR = f.ShowDialog();
            // The reopen handler is attached only after the dialog has closed, so state changes
            // made while ConnectionForm is working do not trigger sqlconnect_StateChange.
            sqlconnect.StateChange += new StateChangeEventHandler(sqlconnect_StateChange);
            if (DR.Equals(DialogResult.OK))
            {
                // Загрузка подразделений
                InitDepart();

                InitAniTrans();

                // Both CDR pickers start at today's date before InitCdrSelect and ChangeSelect
                // run, so the first CDR range covers just today.
                dateTimePickerCDREnd.Value = System.DateTime.Today;
                dateTimePickerCDRBeg.Value = System.DateTime.Today;
                InitCdrSelect();

                ChangeSelect();
            }
            else
            {
                // Close does not return from this method, so the ListViewItemSorter assignments
                // below still run on this path.
                Close();
            }
            // Установка сравнителей для списков
            listViewRoutePlan.ListViewItemSorter = listViewRoutePlan_itemComparer;
            // Assigning ListViewItemSorter makes the ListView sort at once with the comparer's
            // current ColumnIndex. These lists were already filled by the Init calls above on the
            // OK path.
            listViewExtGateways.ListViewItemSorter = listViewExtGateways_itemComparer;
            listViewAniTransform.ListViewItemSorter = listViewAniTransform_itemComparer;
            listViewAniRules.ListViewItemSorter = listViewAniRules_itemComparer;
            listViewRight.ListViewItemSorter = listViewRight_itemComparer;
            listViewIntGateway.ListViewItemSorter = listViewIntGateway_itemComparer;
            listViewLines.ListViewItemSorter = listViewLines_itemComparer;
            listViewUsers.ListViewItemSorter = listViewUsers_itemComparer;
            listViewGrPhones.ListViewItemSorter = listViewGrPhones_itemComparer;
            listViewGrPhUser.ListViewItemSorter = listViewGrPhUser_itemComparer;
            listViewIntercept.ListViewItemSorter = listViewIntercept_itemComparer;
            listViewWav.ListViewItemSorter = listViewWav_itemComparer;
            listViewIntRoutes.ListViewItemSorter = listViewIntRoutes_itemComparer;
            listViewConfPhones.ListViewItemSorter = listViewConfPhones_itemComparer;
            listViewInPhones.ListViewItemSorter = listViewInPhones_itemComparer;
            listViewInRoute.ListViewItemSorter = listViewInRoute_itemComparer;
        }

        /// <summary>
        /// Persists the window state and a normal-state size so the next MainForm_Load can restore
        /// them.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            Settings.Default.MyState = WindowState;
            // In the Normal state Size is the real window size. When the window is maximized or
            // minimized, Size would be the maximized or minimized extent, so RestoreBounds.Size is
            // stored instead.
            if (WindowState == FormWindowState.Normal)
            {
                Settings.Default.MySize = Size;
            }
            else
            {
                // For example, if a 900x600 window is maximized on a 1920x1080 screen,
                // RestoreBounds.Size is still 900x600. That value is what MySize receives, while
                // MyState records Maximized.
                Settings.Default.MySize = RestoreBounds.Size;
            }
            // Without Save the assignments above stay in memory only and are lost when the process
            // ends.
            Settings.Default.Save();
        }

        /// <summary>
        /// Stretches the single visible column to the control width minus 25 pixels; a 300-pixel
        /// list gets a 275-pixel column.
        /// </summary>
        private void listViewAniTransform_SizeChanged(object sender, EventArgs e)
        {
            listViewAniTransform.Columns[0].Width = listViewAniTransform.Width - 25;
        }

        private void listViewGrPhones_SizeChanged(object sender, EventArgs e)
        {
            // Same 25-pixel rule as the AniTransform list applied to the group phones list.
            listViewGrPhones.Columns[0].Width = listViewGrPhones.Width - 25;
        }

        private void listViewConfPhones_SizeChanged(object sender, EventArgs e)
        {
        }

        private void listViewIntercept_SizeChanged(object sender, EventArgs e)
        {
            // Same 25-pixel rule applied to the intercept list's first column.
            listViewIntercept.Columns[0].Width = listViewIntercept.Width - 25;
        }

        private void listViewLines_SizeChanged(object sender, EventArgs e)
        {
            // The 25-pixel margin is removed first and the rest is split evenly between the two
            // columns by integer division. A 326-pixel list gives (326-25)/2 = 150 per column, 300
            // in total, and the odd pixel is dropped.
            listViewLines.Columns[0].Width = (listViewLines.Width - 25) / 2;
            listViewLines.Columns[1].Width = (listViewLines.Width - 25) / 2;
        }
        #endregion

        #region Column sorting
        /// <summary>
        /// Sets the sort column, re-sorts, then reruns SelectedIndexChanged. Sorting moves rows, so
        /// a selection at position 0 might now sit at position 4, and the stored
        /// SelectedRoutePlanIndx must follow it before any edit or delete uses it.
        /// </summary>
        private void listViewRoutePlan_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewRoutePlan_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewRoutePlan_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Same sort-then-resync sequence; without the resync, Edit or Delete would act on whatever
        /// row now occupies the old SelectedExtGwIndx.
        /// </summary>
        private void listViewExtGateways_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewExtGateways_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewExtGateways_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Re-sorting transforms also reruns selection handling, which reloads or clears the rules
        /// list for the row now selected.
        /// </summary>
        private void listViewAniTransform_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewAniTransform_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewAniTransform_SelectedIndexChanged(sender, e);
        }

        private void listViewAniRules_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewAniRules_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewAniRules_SelectedIndexChanged(sender, e);
        }

        /// <summary>
        /// Only sets the column and sorts; no selected-position field is refreshed for this list.
        /// </summary>
        private void listViewVPN_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewVPN_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
        }

        /// <summary>
        /// Like listViewVPN_ColumnClick, this sorts without refreshing any stored selected
        /// position.
        /// </summary>
        private void listViewExtRoutes_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewExtRoutes_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
        }

        /// <summary>
        /// Re-sorts the rights list and resyncs SelectedRightsIndx, which EditUserRights compares
        /// with the RightGroups row count.
        /// </summary>
        private void listViewRight_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewRight_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewRight_SelectedIndexChanged(sender, e);
        }

        private void listViewIntGateway_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewIntGateway_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewIntGateway_SelectedIndexChanged(sender, e);
        }

        private void listViewLines_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewLines_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewLines_SelectedIndexChanged(sender, e);
        }

        private void listViewUsers_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewUsers_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewUsers_SelectedIndexChanged(sender, e);
        }

        private void listViewGrPhones_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewGrPhones_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewGrPhones_SelectedIndexChanged(sender, e);
        }

        private void listViewGrPhUser_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewGrPhUser_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewGrPhUser_SelectedIndexChanged(sender, e);
        }

        private void listViewIntercept_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewIntercept_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewIntercept_SelectedIndexChanged(sender, e);
        }

        private void listViewWav_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewWav_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewWav_SelectedIndexChanged(sender, e);
        }

        private void listViewIntRoutes_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewIntRoutes_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewIntRoutes_SelectedIndexChanged(sender, e);
        }

        private void listViewInPhones_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewInPhones_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewInPhones_SelectedIndexChanged(sender, e);
        }

        private void listViewInRoute_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewInRoute_itemComparer.ColumnIndex = e.Column;
            ((ListView)sender).Sort();
            listViewInRoute_SelectedIndexChanged(sender, e);
        }

        #endregion

        /// <summary>
        /// Runs on every state change of the shared connection, including Open raising Closed to
        /// Open. In that case State is already Open and nothing happens. Any other state, such as
        /// Closed after a drop or an explicit Close, triggers an immediate reopen.
        /// </summary>
        private void sqlconnect_StateChange(object sender, StateChangeEventArgs e)
        {
            try
            {
                if (sqlconnect.State != ConnectionState.Open)
                {
                    sqlconnect.Open();
                }
            }
            catch (Exception ex)
            {
                // A failed reopen shows the full exception text and leaves the connection closed;
                // the next state change or command decides what happens after that.
                MessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Selects every item in lv whose subitem at index i parses to id. Rows with too few
        /// subitems are skipped by the Count check. Existing selections are not cleared, and when
        /// no row carries id nothing gets selected.
        /// </summary>
        private void SetSelectedItem(ListView lv, int id, int i)
        {
            foreach (ListViewItem item in lv.Items)
            {
                if (item.SubItems.Count > i && id == int.Parse(item.SubItems[i].Text))
                {
                    item.Selected = true;
                }
            }
        }

        #region External Gateway

        /// <summary>
        /// Opens the gateway dialog for the selected row: the "..." row maps to gw_id 0, the same
        /// value buttonAddExtGw_Click passes, and any other row passes the Id from SubItems[5]. The
        /// list is reloaded only on OK.
        /// </summary>
        private void EditExtGateway()
        {
            int id = DepartId;
            // With no department (-1) the method returns before reading any selection.
            if (id == -1)
            {
                return;
            }
            if (SelectedExtGwIndx != -1)
            {
                int gw_id = listViewExtGateways.Items[SelectedExtGwIndx].Text == "..." ? 0 : int.Parse(listViewExtGateways.Items[SelectedExtGwIndx].SubItems[5].Text);
                EditExtGateway f = new EditExtGateway(sqlconnect, id, gw_id);
                if (f.ShowDialog().Equals(DialogResult.OK))
                {
                    InitExtGateway(id);
                }
            }
        }

        /// <summary>
        /// Only the first selected position is kept, so with several rows selected the handlers act
        /// on the lowest selected index.
        /// </summary>
        private void listViewExtGateways_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewExtGateways.SelectedIndices.Count > 0)
            {
                SelectedExtGwIndx = listViewExtGateways.SelectedIndices[0];
            }
            else
            {
                SelectedExtGwIndx = -1;
            }
        }

        private void listViewExtGateways_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditExtGateway();
        }

        /// <summary>
        /// Always passes gateway Id 0 for the current department, and reloads that department's
        /// gateways on OK.
        /// </summary>
        private void buttonAddExtGw_Click(object sender, EventArgs e)
        {
            int id = DepartId;
            if (id == -1)
            {
                return;
            }
            EditExtGateway f = new EditExtGateway(sqlconnect, id, 0);
            if (f.ShowDialog().Equals(DialogResult.OK))
            {
                InitExtGateway(id);
            }
        }

        private void buttonEditExtGw_Click(object sender, EventArgs e)
        {
            EditExtGateway();
        }

        /// <summary>
        /// Deletes the selected gateway after rejecting the "..." row and the gateways named
        /// "Default" and "NextCall". Two usage counts run next, and a false return from either
        /// CheckFieldBeforeDelete stops the deletion.
        /// </summary>
        private void buttonDelExtGw_Click(object sender, EventArgs e)
        {
            if (SelectedExtGwIndx != -1)
            {
                // The "..." row has no database Id, so parsing SubItems[5] below would fail for
                // it.
                if (listViewExtGateways.Items[SelectedExtGwIndx].Text == "...")
                {
                    return;
                }
                // "Default" and "NextCall" are matched by display text only, and the message boxes
                // say that these gateways cannot be deleted.
                if (listViewExtGateways.Items[SelectedExtGwIndx].Text == "Default")
                {
                    MessageBox.Show("Шлюз 'Default' удалять нельзя");
                    return;
                }
                if (listViewExtGateways.Items[SelectedExtGwIndx].Text == "NextCall")
                {
                    MessageBox.Show("Шлюз 'NextCall' удалять нельзя");
                    return;
                }
                int id = int.Parse(listViewExtGateways.Items[SelectedExtGwIndx].SubItems[5].Text);
                string gw_name = listViewExtGateways.Items[SelectedExtGwIndx].Text;
                // Counts ExtRoutes rows that reference this gateway and passes a prompt asking
                // whether to continue with the deletion anyway.
                if (!CheckFieldBeforeDelete("SELECT COUNT(*) FROM ExtRoutes WHERE GwId=" + id.ToString(),
                                            "Шлюз задействован в исходящей маршрутизации. Продолжить удаление ?",
                                            "Удаление шлюза '" + gw_name + "'"))
                {
                    return;
                }
                // Second check, against ConfPttPhones, with its own prompt; both checks have to
                // pass before anything is deleted.
                if (!CheckFieldBeforeDelete("SELECT COUNT(*) FROM ConfPttPhones WHERE GwId=" + id.ToString(),
                                            "Шлюз задействован в PTT маршрутизации. Продолжить удаление ?",
                                            "Удаление шлюза '" + gw_name + "'"))
                {
                    return;
                }

                try
                {
                    // Referencing ExtRoutes rows are removed before the gateway row itself. If the
                    // first DELETE throws, the second never runs and the gateway row stays.
                    SqlCommand cmd = new SqlCommand("DELETE ExtRoutes WHERE GwId=@id", sqlconnect);
                    cmd.Parameters.AddWithValue("@id", id);
                    cmd.ExecuteNonQuery();
                    // Changing CommandText keeps the Parameters collection, so @id still holds the
                    // gateway Id for the second statement.
                    cmd.CommandText = "DELETE ExtGateways WHERE Id=@id";
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                // The list is reloaded whether or not the deletes succeeded, and the stored
                // selected position keeps its old value until the next SelectedIndexChanged.
                InitExtGateway(DepartId);
            }
        }

        private void listViewExtGateways_KeyDown(object sender, KeyEventArgs e)
        {
            // Delete, Enter and Insert each run the same handler as its button.
            if (e.KeyCode == Keys.Delete)
            {
                buttonDelExtGw_Click(sender, e);
                return;
            }
            if (e.KeyCode == Keys.Enter) // Enter (Редактирование)
            {
                buttonEditExtGw_Click(sender, e);
                return;
            }
            if (e.KeyCode == Keys.Insert) // Insert (добавление)
            {
                buttonAddExtGw_Click(sender, e);
            }
        }
        #endregion

        #region ANI

        /// <summary>
        /// For a real transform, this loads its rules using the Id from SubItems[1]. The extra row,
        /// or no selection, empties the rules list. With 3 rows in AniTransform and 4 list items,
        /// selecting position 3 clears the rules.
        /// </summary>
        private void listViewAniTransform_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewAniTransform.SelectedIndices.Count > 0)
            {
                SelectedAniTransIndx = listViewAniTransform.SelectedIndices[0];
                // ds_anitrans has to be loaded by InitAniTrans before this runs, because the row
                // count comes from its "AniTransform" table.
                if (SelectedAniTransIndx < ds_anitrans.Tables["AniTransform"].Rows.Count)
                {
                    InitAniRules(int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text));
                }
                else
                {
                    listViewAniRules.Items.Clear();
                }
            }
            else
            {
                SelectedAniTransIndx = -1;
                listViewAniRules.Items.Clear();
            }
        }

        /// <summary>
        /// Edits the selected transform, or creates one when the extra row is selected (id 0), and
        /// reloads the list on OK. The reselection by id runs whatever the dialog returns; with id
        /// 0 it finds no row unless one has Id 0.
        /// </summary>
        private void EditAniTrans()
        {
            if (SelectedAniTransIndx != -1)
            {
                int id = 0;
                if (SelectedAniTransIndx < ds_anitrans.Tables["AniTransform"].Rows.Count)
                {
                    id = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
                }
                EditAniTransform f = new EditAniTransform(sqlconnect, id, 0);
                if (f.ShowDialog().Equals(DialogResult.OK))
                {
                    InitAniTrans();
                }
                SetSelectedItem(listViewAniTransform, id, 1);
            }
        }

        private void listViewAniTransform_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditAniTrans();
        }

        private void buttonAddAniTr_Click(object sender, EventArgs e)
        {
            // Both the transform Id and the second argument are 0 here. After a reload the new row
            // is not selected.
            EditAniTransform f = new EditAniTransform(sqlconnect, 0, 0);
            if (f.ShowDialog().Equals(DialogResult.OK))
            {
                InitAniTrans();
            }
        }

        private void buttonEditAniTr_Click(object sender, EventArgs e)
        {
            EditAniTrans();
        }

        /// <summary>
        /// Deletes the selected transform after the "..." row check and a prompt when any
        /// ExtGateways row still uses it through AniTransId.
        /// </summary>
        private void buttonDelAniTr_Click(object sender, EventArgs e)
        {
            if (SelectedAniTransIndx != -1)
            {
                if (listViewAniTransform.Items[SelectedAniTransIndx].Text == "...")
                {
                    return;
                }
                if (!CheckFieldBeforeDelete("SELECT COUNT(*) FROM ExtGateways WHERE AniTransId=" + listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text,
                                            "Преобразование АОНа используется при входящих звонках. Продолжить удаление ?",
                                            "Удаление правила преобразования АОНа '" + listViewAniTransform.Items[SelectedAniTransIndx].Text + "'"))
                {
                    return;
                }
                try
                {
                    // The transform's rules are deleted first, then the transform, with the same
                    // @id. The Id is passed as the list text rather than a parsed int.
                    SqlCommand cmd = new SqlCommand("DELETE AniRules WHERE AniTrId=@id",
                    sqlconnect);
                    cmd.Parameters.AddWithValue("@id", listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
                    cmd.ExecuteNonQuery();
                    cmd.CommandText = "DELETE AniTransform WHERE Id=@id";
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                // The reload replaces the list items, so the selection handler runs again. It
                // ignores sender and args, so null is accepted, and it recomputes
                // SelectedAniTransIndx and the rules list. InitDepart is rerun after that.
                InitAniTrans();
                listViewAniTransform_SelectedIndexChanged(null, null);
                InitDepart();
            }
        }

        private void listViewAniTransform_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                buttonDelAniTr_Click(sender, e);
                return;
            }
            if (e.KeyCode == Keys.Enter) // Enter (Редактирование)
            {
                buttonEditAniTr_Click(sender, e);
                return;
            }
            if (e.KeyCode == Keys.Insert) // Insert (добавление)
            {
                buttonAddAniTr_Click(sender, e);
            }
        }

        /// <summary>
        /// Stores the first selected rule position, or -1; EditAniRule and buttonDelAniRul_Click
        /// use it together with SelectedAniTransIndx.
        /// </summary>
        private void listViewAniRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewAniRules.SelectedIndices.Count > 0)
            {
                SelectedAniRulesIndx = listViewAniRules.SelectedIndices[0];
            }
            else
            {
                SelectedAniRulesIndx = -1;
            }
        }

        /// <summary>
        /// Needs both a transform and a rule selected. Position past the AniRules row count gives
        /// rule Id 0, otherwise the Id comes from SubItems[3]. The transform Id comes from its
        /// SubItems[1], and only that transform's rules are reloaded on OK.
        /// </summary>
        private void EditAniRule()
        {
            if (SelectedAniTransIndx != -1 && SelectedAniRulesIndx != -1)
            {
                int r_id = 0;
                if (SelectedAniRulesIndx < ds_anirules.Tables["AniRules"].Rows.Count)
                {
                    r_id = int.Parse(listViewAniRules.Items[SelectedAniRulesIndx].SubItems[3].Text);
                }
                int t_id = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
                EditAniRules f = new EditAniRules(sqlconnect, t_id, r_id);
                if (f.ShowDialog().Equals(DialogResult.OK))
                {
                    InitAniRules(t_id);
                }
            }
        }

        private void listViewAniRules_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditAniRule();
        }

        private void buttonAddAniRul_Click(object sender, EventArgs e)
        {
            // A rule can only be added under a selected transform; the "..." row has no Id.
            if (SelectedAniTransIndx != -1 && SelectedAniTransIndx < ds_anitrans.Tables["AniTransform"].Rows.Count)
            {
                int id = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
                EditAniRules f = new EditAniRules(sqlconnect, id, 0);
                if (f.ShowDialog().Equals(DialogResult.OK))
                {
                    InitAniRules(id);
                }
            }
        }

        private void buttonEditAniRul_Click(object sender, EventArgs e)
        {
            EditAniRule();
        }

        /// <summary>
        /// Deletes the selected rule by its SubItems[3] Id without any usage check. The rules of
        /// the still-selected transform are reloaded even when the DELETE threw.
        /// </summary>
        private void buttonDelAniRul_Click(object sender, EventArgs e)
        {
            if (SelectedAniTransIndx != -1 && SelectedAniRulesIndx != -1)
            {
                if (listViewAniRules.Items[SelectedAniRulesIndx].Text == "...")
                {
                    return;
                }
                try
                {
                    SqlCommand cmd = new SqlCommand("DELETE AniRules WHERE Id=@id",
                    sqlconnect);
                    cmd.Parameters.AddWithValue("@id", listViewAniRules.Items[SelectedAniRulesIndx].SubItems[3].Text);
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.ToString());
                }
                int id = int.Parse(listViewAniTransform.Items[SelectedAniTransIndx].SubItems[1].Text);
                InitAniRules(id);
            }
        }

        private void listViewAniRules_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                buttonDelAniRul_Click(sender, e);
                return;
            }
            if (e.KeyCode == Keys.Enter) // Enter (Редактирование)
            {
                buttonEditAniRul_Click(sender, e);
                return;
            }
            if (e.KeyCode == Keys.Insert) // Insert (добавление)
            {
                buttonAddAniRul_Click(sender, e);
            }
        }
        #endregion

        #region Departments 

        /// <summary>
        /// Opens EditRights for the current department with the selected RightGroups Id, or 0 for
        /// the row past the table's rows. Rights are reloaded on OK, then the edited Id is selected
        /// again by matching SubItems[2].
        /// </summary>
        private void EditUserRights()
        {
            if (SelectedRightsIndx != -1)
            {
                int d_id = DepartId;
                // Returns when no department is set, so an edit dialog is never opened for
                // department -1.
                if (d_id == -1)
                {
                    return;
                }
                int r_id = 0;
                if (SelectedRightsIndx < ds_rights.Tables["RightGroups"].Rows.Count)
                {
                    r_id = int.Parse(listViewRight.Items[SelectedRightsIndx].SubItems[2].Text);
                }
                EditRights f = new EditRights(sqlconnect, d_id, r_id);
                if (f.ShowDialog().Equals(DialogResult.OK))
                {
                    InitRights(d_id);
                }
                SetSelectedItem(listViewRight, r_id, 2);
            }
        }

        /// <summary>
        /// Keeps SelectedRightsIndx in step with the list; sorting and EditUserRights rely on it to
        /// find the row to edit.
        /// </summary>
        private void listViewRight_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (listViewRight.SelectedIndices.Count > 0)
            {
                SelectedRightsIndx = listViewRight.SelectedIndices[0];
            }
            else
            {
                SelectedRightsIndx = -1;
            }
        }

        /// <summary>
        /// A double-click goes through the same path as an edit, including the extra row mapping to
        /// a new rights group with Id 0.
        /// </summary>
        private void listViewRight_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            EditUserRights();
        }
        #endregion
    }
}
