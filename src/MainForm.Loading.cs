/*
 * Loads the configuration of a telephone exchange from SQL Server into the form's list views, one
 * department at a time, and supplies a list sorter and an XML settings reader and writer. Each
 * Init method fills a new DataSet field, then rebuilds one ListView with the row Id in a trailing
 * subitem and a final "..." item. It then resets that list's selection index to -1. InitDepart
 * calls the top-level loaders for department 1. Detail loaders such as InitLines take the Id of a
 * selected parent row. Any query error shows the exception text and closes the form.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using System.Collections;
using System.Xml.Serialization;
using System.IO;

namespace SyveRen
{
  public partial class MainForm : Form
  {
    /// <summary>
    /// Runs a count-style scalar query and, when it returns a non-zero int, asks the user to
    /// confirm with the given message and caption. It returns true when the count is 0 or the user
    /// answers Yes, and false when the user answers No or any error occurs.
    /// </summary>
    private bool CheckFieldBeforeDelete(string req, string mess, string capt)
    {
      try
      {
        // The result is unboxed as int, so a scalar of another type, or a null from an empty
        // result, throws and is handled by the catch.
        if((int)( new SqlCommand(req,sqlconnect).ExecuteScalar() ) != 0)
        {
          if (MessageBox.Show(mess, capt,
                              MessageBoxButtons.YesNo) == DialogResult.No)
            return false;
        }
      }
      catch (Exception exc)
      {
        // The exception is shown and deletion is refused; unlike the loaders, the form stays open.
        MessageBox.Show(exc.ToString());
        return false;
      }
      return true;
    }

    #region External gateways

    /// <summary>
    /// Loads the department's external gateways together with the codec class names that label
    /// them. The list shows name, DNS, port, protocol text, codec name and, last, the row Id.
    /// </summary>
    private void InitExtGateway(int DepId)
    {
      try
      {
        // The gateway named NextCall is left out of the list, and only rows of department DepId
        // are read.
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, GwName, Dns, ipPort, CodecClassId, Proto, fastStart, NoNatProxy, MinJittBuf FROM " +
                                          "ExtGateways " +
                                          "WHERE GwName<>'NextCall' AND DepartmentId=" + DepId.ToString(), 
                                            sqlconnect);
        ds_extgw = new DataSet();
        sdap.Fill(ds_extgw, "ExtGateways");

        // Codec classes go into the same DataSet so that GetCodecName can look them up while the
        // rows below are built.
        SqlDataAdapter sdap1 = 
          new SqlDataAdapter("SELECT Id, ClassName FROM CodecClass", sqlconnect);
        sdap1.Fill(ds_extgw, "CodecClass");
      }
      catch(Exception exc)
      {
        // On failure the list keeps its old items and the selection index is not reset.
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewExtGateways.Items.Clear();
      foreach(DataRow row in ds_extgw.Tables["ExtGateways"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["GwName"].ToString());
        temp.SubItems.Add(row["Dns"].ToString());
        temp.SubItems.Add(row["ipPort"].ToString());
        string proto;
        // Proto 1 wins over fastStart: a row with Proto 1 and fastStart 1 shows "SIP 2.0". Any
        // other Proto shows the H323 text chosen by fastStart.
        if((int)row["Proto"]==1)   proto="SIP 2.0";
        else if((int)row["fastStart"]==1) proto="H323 (FastStart)";
        else proto = "H323 (SlowStart)";
        temp.SubItems.Add(proto);
        temp.SubItems.Add(GetCodecName((int)row["CodecClassId"]));
        // The Id is the last subitem, so the row can be found again after the list is sorted.
        temp.SubItems.Add(row["Id"].ToString());
        listViewExtGateways.Items.Add(temp);
      }
      // This placeholder row sorts last in both directions through ItemComparer.
      listViewExtGateways.Items.Add("...");
      // The rebuilt list has no selected row, so a selection index left from the old list would
      // point at the wrong item.
      SelectedExtGwIndx = -1;
    }
    
    /// <summary>
    /// Searches the CodecClass table loaded by InitExtGateway linearly, and returns "unknown" when
    /// no row has this Id, for example for a deleted codec class.
    /// </summary>
    private string GetCodecName(int id)
    {
      foreach(DataRow row in ds_extgw.Tables["CodecClass"].Rows)
      {
        if((int)row["Id"]==id) return row["ClassName"].ToString();
      }
      return "unknown";
    }
    #endregion
    
    #region Administation policy
    /// <summary>
    /// Reloads every department-dependent tab for department 1, which is stored in DepartId. The
    /// ANI transforms and incoming numbers are reloaded as well, although their queries take no
    /// department.
    /// </summary>
    private void InitDepart()
    {
      DepartId = 1;
      InitRights(DepartId);
      InitAniTrans();
      InitExtGateway(DepartId);
      InitRoutePlan(DepartId);
      InitIntGateway(DepartId);
      InitUsers(DepartId);
      InitGrPhones(DepartId);
      InitConfPhones(DepartId);
      InitGrIntercept(DepartId);
      InitWav(DepartId);
      InitIntRoutes(DepartId);
      InitInPhones();
    }
    
    #region Pervilegies

    /// <summary>
    /// Loads the department's right groups, ordered by route mask, and shows each one's
    /// description, its mask as bits and its Id.
    /// </summary>
    private void InitRights(int DepId)
    {
      try
      {
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, DepartmentId, RouteMask, Description FROM " +
                                          "RightGroups " +
                                          "WHERE DepartmentId=" + DepId.ToString()+
                                          "ORDER BY RouteMask", sqlconnect);
        ds_rights = new DataSet();
        sdap.Fill(ds_rights, "RightGroups");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewRight.Items.Clear();
      foreach(DataRow row in ds_rights.Tables["RightGroups"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["Description"].ToString());
        string mask = "";
        // Builds a 16-character binary string, most significant bit first. RouteMask 5 becomes
        // "0000000000000101", and bits above bit 15 are dropped.
        int i = (int)row["RouteMask"];
        for(int j=0;j<16;j++)
        {
          if((i&1)==1) mask = "1" + mask;
          else mask = "0" + mask;
          i=i>>1;
        }
        temp.SubItems.Add(mask);
        temp.SubItems.Add(row["Id"].ToString());
        listViewRight.Items.Add(temp);
      }
      listViewRight.Items.Add("...");
      SelectedRightsIndx = -1;
    }

    #endregion
    
    #region RoutePlan

    /// <summary>
    /// Looks up a request description in the RequestRoutes table loaded by InitRoutePlan, and
    /// returns "unknown" when no row has the Id.
    /// </summary>
    private string GetRequestDescr(int id)
    {
      foreach(DataRow row in ds_routeplan.Tables["RequestRoutes"].Rows)
      {
        if((int)row["Id"]==id) return row["Description"].ToString();
      }
      return "unknown";
    }
    /// <summary>
    /// Loads the route plan of department id, together with the routes stored under DepartmentId
    /// -1. Each row shows prefix, cut flag, length, mask, request, replacement prefix, Id and
    /// DepartmentId.
    /// </summary>
    private void InitRoutePlan(int id)
    {
      try
      {
        // With id -1 the condition reads only the DepartmentId -1 rows, once.
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, Prefix, Length, CutPref, DepartmentId, Mask, RequestId, ReplacePref FROM " +
                                          "Routes " +
                                          "WHERE DepartmentId=-1 OR DepartmentId=" + id.ToString(), sqlconnect);
        ds_routeplan = new DataSet();
        sdap.Fill(ds_routeplan, "Routes");
        SqlDataAdapter sdap1 = 
          new SqlDataAdapter("SELECT Id, Description FROM " +
                                          "RequestRoutes", sqlconnect);
        sdap1.Fill(ds_routeplan, "RequestRoutes");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewRoutePlan.Items.Clear();
      foreach(DataRow row in ds_routeplan.Tables["Routes"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["Prefix"].ToString());
        // CutPref is unboxed as bool and shown as one of two fixed words.
        if((bool)row["CutPref"]) temp.SubItems.Add("да");
        else temp.SubItems.Add("нет");
        temp.SubItems.Add(row["Length"].ToString());
        string mask = "";
        int i = (int)row["Mask"];
        for(int j=0;j<16;j++)
        {
          if((i&1)==1) mask = "1" + mask;
          else mask = "0" + mask;
          i=i>>1;
        }
        temp.SubItems.Add(mask);
        temp.SubItems.Add(GetRequestDescr((int)row["RequestId"]));
        temp.SubItems.Add(row["ReplacePref"].ToString());
        // Rows with DepartmentId -1 are coloured blue when a real department is shown, so they
        // stand apart from the department's own routes.
        if(id!=-1 && (int)row["DepartmentId"]==-1) 
          temp.ForeColor = Color.Blue;
        // Id and DepartmentId are the last two subitems, after the display columns.
        temp.SubItems.Add(row["Id"].ToString());
        temp.SubItems.Add(row["DepartmentId"].ToString());
        listViewRoutePlan.Items.Add(temp);
      }
      listViewRoutePlan.Items.Add("...");
      SelectedRoutePlanIndx = -1;
    }

    #endregion
    
    #region Internal gateways

    /// <summary>
    /// Loads the internal gateways whose right group belongs to the department. Each one shows as
    /// name with protocol, DNS, port, credentials and Id.
    /// </summary>
    private void InitIntGateway(int DepId)
    {
      try
      {
        // The join on RightGroups keeps only gateways whose RightId names an existing right group
        // of DepId.
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT IntGateways.Id, GwName, Dns, ipPort, Login, " +
                                          "Password, CodecClassId, Proto, fastStart, " +
                                          "NoNatProxy, MinJittBuf " +
                                          "FROM IntGateways, RightGroups " +
                                          "WHERE RightGroups.Id=IntGateways.RightId AND " +
                                          "IntGateways.RightId IN (SELECT Id FROM RightGroups WHERE DepartmentId=" + DepId.ToString()+")", sqlconnect);
        ds_intgw = new DataSet();
        sdap.Fill(ds_intgw, "IntGateways");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewIntGateway.Items.Clear();
      foreach(DataRow row in ds_intgw.Tables["IntGateways"].Rows)
      {
        string proto;
        if((int)row["Proto"]==1) proto="SIP";
        else proto="H323";
        // Only Proto 1 is shown as SIP; every other value is shown as H323.
        ListViewItem temp = new ListViewItem(row["GwName"].ToString() + " (" + proto +")");
        temp.SubItems.Add(row["Dns"].ToString());
        temp.SubItems.Add(row["ipPort"].ToString());
        // The credentials column is left blank when Login is empty or null, since ToString of
        // DBNull is an empty string.
        if(row["Login"].ToString()!="")
          temp.SubItems.Add(row["Login"].ToString() + " / " + row["Password"].ToString());
        else
          temp.SubItems.Add("");
        temp.SubItems.Add(row["Id"].ToString());
        listViewIntGateway.Items.Add(temp);
      }
      listViewIntGateway.Items.Add("...");
      SelectedIntGwIndx = -1;
      // The lines list belongs to a selected gateway; after the reload none is selected, so the
      // list is emptied until InitLines runs.
      listViewLines.Items.Clear();
    }
    
    /// <summary>
    /// Loads the ports of gateway gwid, with their assigned user when there is one, ordered by port
    /// number.
    /// </summary>
    private void InitLines(int gwid)
    {
      try
      {
        // The first part lists lines joined to a user. The second lists lines with a null or 0
        // UserId, with empty name and number, so unassigned ports still appear.
        SqlDataAdapter sdap = 
          new SqlDataAdapter("(SELECT Id, PortNumber, Description, Name, PhoneNumber FROM " +
                                          "Lines, Users " +
                                          "WHERE Lines.UserId=Users.UserId "+
                                          "AND GwId=" + gwid.ToString()+") "+
                             "UNION "+
                             "(SELECT Id, PortNumber, Description, Name='', PhoneNumber='' FROM " +
                                          "Lines " +
                                          "WHERE (UserId IS NULL OR UserId=0) " +
                                          "AND GwId=" + gwid.ToString()+") " + 
                                          " ORDER BY PortNumber", sqlconnect);
        ds_line = new DataSet();
        sdap.Fill(ds_line, "Lines");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewLines.Items.Clear();
      foreach(DataRow row in ds_line.Tables["Lines"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["PortNumber"].ToString() + " (" + row["Description"].ToString() + ")");
        // An empty phone number marks an unassigned line, so its user column is left blank.
        if(row["PhoneNumber"].ToString()=="") temp.SubItems.Add("");
        else temp.SubItems.Add(row["PhoneNumber"].ToString() + " (" + row["Name"].ToString()+")");
        temp.SubItems.Add(row["Id"].ToString());
        listViewLines.Items.Add(temp);
      }
      listViewLines.Items.Add("...");
      SelectedLineIndx = -1;
    }
    #endregion
    
    #region Users

    /// <summary>
    /// Returns the "gateway : port (description)" text of the first line whose UserId equals id, or
    /// an empty string. A user with several lines shows only the first one found.
    /// </summary>
    private string GetLineDescr(int id)
    {
      foreach(DataRow row in ds_user.Tables["Lines"].Rows)
      {
        if(row["UserId"].Equals(id))
          return row["Descr"].ToString();
      }
      return "";
    }

    /// <summary>
    /// Loads the department's users, excluding UserId 0, with their rights description, assigned
    /// line, contacts and earliest registration expiry.
    /// </summary>
    private void InitUsers(int DepId)
    {
      // Department -1 empties the list without querying, and the DataSet and selection index keep
      // their old values.
      if(DepId==-1) {listViewUsers.Items.Clear();return;}
      try
      {
        // The LEFT OUTER JOIN keeps users without gateway registrations, whose RegisterTime is
        // null and shows empty. GROUP BY gives one row per user, with MIN(Expires).
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT DISTINCT Users.UserId, PhoneNumber, Name, RightGroups.Description " +
                                          "AS Rights, MobileNumber, EMail, DepartmentId, MIN(Expires) AS RegisterTime "+
                                          "FROM Users LEFT OUTER JOIN UsersGateways ON Users.UserId=UsersGateways.UserId, "+
                                          "RightGroups WHERE Users.UserId<>0 AND "+
                                          "RightGroups.Id=Users.RightId AND " +
                                          "Users.RightId IN (SELECT Id FROM RightGroups WHERE DepartmentId=" + DepId.ToString()+
                                          ") GROUP BY Users.UserId,PhoneNumber, Name,RightGroups.Description,MobileNumber,EMail,DepartmentId", 
                                            sqlconnect);
        ds_user = new DataSet();
        sdap.Fill(ds_user, "Users");
        // Every line of every gateway is read here, not only the department's, to serve
        // GetLineDescr.
        SqlDataAdapter sdap1 = 
          new SqlDataAdapter("SELECT Lines.Id, UserId, Descr=(IntGateways.GwName+' : '+PortNumber+' ('+Description+')') "+
                                          "FROM Lines, IntGateways WHERE Lines.GwId=IntGateways.Id" , sqlconnect);
        sdap1.Fill(ds_user, "Lines");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewUsers.Items.Clear();
      foreach(DataRow row in ds_user.Tables["Users"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["PhoneNumber"].ToString());
        temp.SubItems.Add(row["Name"].ToString());
        temp.SubItems.Add(row["Rights"].ToString());
        temp.SubItems.Add(GetLineDescr((int)row["UserId"]));
        temp.SubItems.Add(row["MobileNumber"].ToString());
        temp.SubItems.Add(row["EMail"].ToString());
        temp.SubItems.Add(row["RegisterTime"].ToString());
        temp.SubItems.Add(row["UserId"].ToString());
        temp.SubItems.Add(row["DepartmentId"].ToString());
        listViewUsers.Items.Add(temp);
      }
      listViewUsers.Items.Add("...");
      SelectedUserIndx = -1;
    }

    #endregion
    
    #region Group phones

    /// <summary>
    /// Loads the department's group phone numbers. The member list of a group is emptied first,
    /// because no group is selected after the reload.
    /// </summary>
    private void InitGrPhones(int DepId)
    {
      listViewGrPhUser.Items.Clear();
      if(DepId==-1) {listViewGrPhones.Items.Clear();return;}
      try
      {
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, PhoneNumber, DepartmentId FROM GroupPhones "+
                                          "WHERE DepartmentId=" + DepId.ToString(), sqlconnect);
        ds_grphones = new DataSet();
        sdap.Fill(ds_grphones, "GroupPhones");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewGrPhones.Items.Clear();
      foreach(DataRow row in ds_grphones.Tables["GroupPhones"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["PhoneNumber"].ToString());
        temp.SubItems.Add(row["Id"].ToString());
        temp.SubItems.Add(row["DepartmentId"].ToString());
        listViewGrPhones.Items.Add(temp);
      }
      listViewGrPhones.Items.Add("...");
      SelectedGrPhonesIndx = -1;
    }

    /// <summary>
    /// Loads the users attached to group phone id, with their first and last ring values shown
    /// multiplied by five.
    /// </summary>
    private void InitGrPhUsers(int id)
    {
      try
      {
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, Name, PhoneNumber, FirstGroupRing, LastGroupRing FROM " +
                                          "GroupRoutes, Users "+
                                          "WHERE GroupRoutes.UserId=Users.UserId AND PhoneId=" + id.ToString(), sqlconnect);
        ds_grusers = new DataSet();
        sdap.Fill(ds_grusers, "GroupRoutes");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewGrPhUser.Items.Clear();
      foreach(DataRow row in ds_grusers.Tables["GroupRoutes"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["PhoneNumber"].ToString() + " (" + row["Name"].ToString()+")");
        // A stored FirstGroupRing of 3 shows as "15".
        temp.SubItems.Add((((int)row["FirstGroupRing"])*5).ToString());
        temp.SubItems.Add((((int)row["LastGroupRing"])*5).ToString());
        temp.SubItems.Add(row["Id"].ToString());
        listViewGrPhUser.Items.Add(temp);
      }
      listViewGrPhUser.Items.Add("...");
      SelectedGrUsersIndx = -1;
    }
    #endregion
    
    #region Conference Phones
    
    /// <summary>
    /// Loads the department's conference phones together with the name of their external gateway.
    /// </summary>
    private void InitConfPhones(int DepId)
    {
      listViewConfPhones.Items.Clear();
      if(DepId==-1) {listViewConfPhones.Items.Clear();return;}
      try
      {
        // The inner join drops conference phones whose GwId matches no external gateway.
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT ConfPttPhones.Id, ConfPhoneNumber, DisplayInfo, MaxConfTime, GwName, ConfPttPhones.DepartmentId FROM "+
                                          "ConfPttPhones, ExtGateways "+
                                          "WHERE ConfPttPhones.GwId=ExtGateways.Id AND ConfPttPhones.DepartmentId=" + DepId.ToString(), sqlconnect);
        ds_confphones = new DataSet();
        sdap.Fill(ds_confphones, "ConfPttPhones");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewConfPhones.Items.Clear();
      foreach(DataRow row in ds_confphones.Tables["ConfPttPhones"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["ConfPhoneNumber"].ToString());
        temp.SubItems.Add(row["DisplayInfo"].ToString());
        temp.SubItems.Add(row["MaxConfTime"].ToString());
        temp.SubItems.Add(row["GwName"].ToString());
        temp.SubItems.Add(row["Id"].ToString());
        temp.SubItems.Add(row["DepartmentId"].ToString());
        listViewConfPhones.Items.Add(temp);
      }
      listViewConfPhones.Items.Add("...");
      SelectedConfPhonesIndx = -1;
    }

    /// <summary>
    /// Loads the users attached to conference phone id, shown as "number (name)" with the route Id.
    /// </summary>
    private void InitConfPhUsers(int id)
    {
      try
      {
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, Name, PhoneNumber FROM " +
                                          "ConfPttRoutes, Users "+
                                          "WHERE ConfPttRoutes.UserId=Users.UserId AND PhoneId=" + id.ToString(), sqlconnect);
        ds_confusers = new DataSet();
        sdap.Fill(ds_confusers, "ConfPttRoutes");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewUserConf.Items.Clear();
      foreach(DataRow row in ds_confusers.Tables["ConfPttRoutes"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["PhoneNumber"].ToString() + " (" + row["Name"].ToString()+")");
        temp.SubItems.Add(row["Id"].ToString());
        listViewUserConf.Items.Add(temp);
      }
      listViewUserConf.Items.Add("...");
      SelectedConfUsersIndx = -1;
    }
    #endregion

    #region Group intercept

    /// <summary>
    /// Loads the department's intercept groups. Both member lists are emptied because they describe
    /// a selected group, and that selection is gone after the reload.
    /// </summary>
    private void InitGrIntercept(int DepId)
    {
      listViewDeptInter.Items.Clear();
      listViewUserInter.Items.Clear();
      if(DepId==-1) {listViewIntercept.Items.Clear();return;}
      try
      {
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, GroupName, DepartmentId FROM InterceptGroup "+
                                          "WHERE DepartmentId=" + DepId.ToString(), sqlconnect);
        ds_grintercept = new DataSet();
        sdap.Fill(ds_grintercept, "InterceptGroup");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewIntercept.Items.Clear();
      foreach(DataRow row in ds_grintercept.Tables["InterceptGroup"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["GroupName"].ToString());
        temp.SubItems.Add(row["Id"].ToString());
        temp.SubItems.Add(row["DepartmentId"].ToString());
        listViewIntercept.Items.Add(temp);
      }
      listViewIntercept.Items.Add("...");
      SelectedGrInterceptIndx = -1;
    }

    /// <summary>
    /// Splits the department's users and group phones into two lists. Numbers already in intercept
    /// group id go to listViewUserInter, and the rest go to listViewDeptInter. Items are appended
    /// without clearing either list.
    /// </summary>
    private void InitUserIntercept(int deptid, int id)
    {
      try
      {
        // The UNION adds the department's group phones under a fixed name label and merges
        // duplicate number and name pairs.
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT DISTINCT PhoneNumber, Name FROM Users, RightGroups "+
                                          "WHERE UserId<>0 AND RightGroups.Id=Users.RightId "+
                                          "AND Users.RightId IN (SELECT Id FROM RightGroups WHERE DepartmentId="
                                          + deptid.ToString()+
                                          ") UNION SELECT PhoneNumber AS PhoneNumber, 'Груп. вызов' AS Name FROM GroupPhones WHERE DepartmentId="+deptid.ToString()+";", sqlconnect);
        ds_userintercept = new DataSet();
        sdap.Fill(ds_userintercept, "Users");
        // The group's current members are read as PhoneNumber, so they can be matched against the
        // candidates below.
        SqlDataAdapter sdap1 = 
          new SqlDataAdapter("SELECT Phone AS PhoneNumber FROM Intercept WHERE GroupId="
                                          + id.ToString(), sqlconnect);
        sdap1.Fill(ds_userintercept, "Intercept");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      // Each candidate is compared with every member, so the cost grows with candidates times
      // members.
      foreach(DataRow row in ds_userintercept.Tables["Users"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["PhoneNumber"].ToString()+" ("+row["Name"].ToString()+")");
        // The raw number is kept as the second subitem, apart from the "number (name)" display
        // text.
        temp.SubItems.Add(row["PhoneNumber"].ToString());
        bool fg = false;
        foreach(DataRow row2 in ds_userintercept.Tables["Intercept"].Rows)
        {
          // Object Equals matches only when both values have the same type and content, so a
          // number stored with different spacing is not treated as a member.
          if(row["PhoneNumber"].Equals(row2["PhoneNumber"]))
          {
            listViewUserInter.Items.Add(temp);
            fg = true;
            break;
          }
        }
        if(!fg) 
          listViewDeptInter.Items.Add(temp);
      }
    }
    
    /// <summary>
    /// Adds phone to intercept group interid in department deptid. It returns false and closes the
    /// form on any error.
    /// </summary>
    private bool AddInterceptUser(int interid, string phone, int deptid)
    {
      try
      {
        SqlCommand cmd = new SqlCommand("INSERT INTO Intercept (GroupId,Phone,DepartmentId) "+
                                          "VALUES("+interid.ToString()+",@phone,"+deptid.ToString()+")"
                                          , sqlconnect);
        // A null phone is sent as DBNull, so the row is inserted with a null Phone.
        cmd.Parameters.AddWithValue("@phone", (object)phone ?? DBNull.Value);
        cmd.ExecuteNonQuery();
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return false;
      }
      return true;
    }
    
    /// <summary>
    /// Deletes every Intercept row that matches the group, phone and department. It returns false
    /// and closes the form on any error.
    /// </summary>
    private bool DelInterceptUser(int interid, string phone, int deptid)
    {
      try
      {
        SqlCommand cmd = new SqlCommand("DELETE Intercept WHERE GroupId=" + interid.ToString() + " AND Phone=@phone"+
                                          " AND DepartmentId=" + deptid.ToString()
                                          , sqlconnect);
        // With a null phone the condition compares Phone with NULL, which matches no row.
        cmd.Parameters.AddWithValue("@phone", (object)phone ?? DBNull.Value);
        cmd.ExecuteNonQuery();
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return false;
      }
      return true;
    }
    #endregion
    
    #region numbers transform

    /// <summary>
    /// Loads the ANI transform sets stored under DepartmentId 0, whatever department is shown.
    /// </summary>
    private void InitAniTrans()
    {
      try
      {
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, Description FROM AniTransform WHERE DepartmentId=0", sqlconnect);
        ds_anitrans = new DataSet();
        sdap.Fill(ds_anitrans, "AniTransform");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewAniRules.Items.Clear();
      // The rules list shows the rules of a selected transform, so it is emptied until
      // InitAniRules runs.
      listViewAniTransform.Items.Clear();
      foreach(DataRow row in ds_anitrans.Tables["AniTransform"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["Description"].ToString());
        temp.SubItems.Add(row["Id"].ToString());
        listViewAniTransform.Items.Add(temp);
      }
      listViewAniTransform.Items.Add("...");
      SelectedAniTransIndx = -1;
    }
    /// <summary>
    /// Loads the rules of ANI transform id, ordered by prefix, showing prefix, length, rule text
    /// and Id.
    /// </summary>
    private void InitAniRules(int id)
    {
      try
      {
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, Prefix, Len, TransformRule FROM AniRules "+
                                          "WHERE AniTrId=" + id.ToString()+
                                          " ORDER BY Prefix", sqlconnect);
        ds_anirules = new DataSet();
        sdap.Fill(ds_anirules, "AniRules");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewAniRules.Items.Clear();
      foreach(DataRow row in ds_anirules.Tables["AniRules"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["Prefix"].ToString());
        temp.SubItems.Add(row["Len"].ToString());
        temp.SubItems.Add(row["TransformRule"].ToString());
        temp.SubItems.Add(row["Id"].ToString());
        listViewAniRules.Items.Add(temp);
      }
      listViewAniRules.Items.Add("...");
      SelectedAniRulesIndx = -1;
    }
    #endregion
    
    #region Wav files

    /// <summary>
    /// Loads the department's WAV file entries. Department -1 empties the list without querying.
    /// </summary>
    private void InitWav(int DepId)
    {
      if(DepId==-1) {listViewWav.Items.Clear();return;}
      try
      {
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT Id, Phone, WavFileName, Forward, DepartmentId FROM WavFiles "+
                                          "WHERE DepartmentId=" + DepId.ToString(), sqlconnect);
        ds_wav = new DataSet();
        sdap.Fill(ds_wav, "WavFiles");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewWav.Items.Clear();
      foreach(DataRow row in ds_wav.Tables["WavFiles"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["Phone"].ToString());
        temp.SubItems.Add(row["WavFileName"].ToString());
        temp.SubItems.Add(row["Forward"].ToString());
        temp.SubItems.Add(row["Id"].ToString());
        listViewWav.Items.Add(temp);
      }
      listViewWav.Items.Add("...");
      SelectedWavIndx = -1;
    }
    #endregion
    
    #region Internal routes

    /// <summary>
    /// Loads the department's internal routes with their gateway names. Department -1 empties the
    /// list without querying.
    /// </summary>
    private void InitIntRoutes(int DepId)
    {
      if(DepId==-1) {listViewIntRoutes.Items.Clear();return;}
      try
      {
        // The inner join drops routes whose GwId matches no internal gateway.
        SqlDataAdapter sdap = 
          new SqlDataAdapter("SELECT IntRoutes.Id, Prefix, GwName, ReplacePrefix, IntRoutes.DepartmentId FROM "+
                                          "IntRoutes,IntGateways WHERE GwId=IntGateways.Id"+
                                          " AND IntRoutes.DepartmentId=" + DepId.ToString(), sqlconnect);
        ds_introutes = new DataSet();
        sdap.Fill(ds_introutes, "IntRoutes");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewIntRoutes.Items.Clear();
      foreach(DataRow row in ds_introutes.Tables["IntRoutes"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["Prefix"].ToString());
        temp.SubItems.Add(row["GwName"].ToString());
        temp.SubItems.Add(row["ReplacePrefix"].ToString());
        temp.SubItems.Add(row["Id"].ToString());
        listViewIntRoutes.Items.Add(temp);
      }
      listViewIntRoutes.Items.Add("...");
      SelectedIntRoutesIndx = -1;
    }
    #endregion

    #region Incoming routes

    /// <summary>
    /// Lists the incoming numbers, which come from the exchange's own data. The routes list is
    /// cleared because no number is selected after the reload.
    /// </summary>
    private void InitInPhones()
    {
      try
      {
        SqlDataAdapter sdap = new SqlDataAdapter("SELECT Id, Phone, GwName FROM InPhones ORDER BY Phone", sqlconnect);
        ds_inphones = new DataSet();
        sdap.Fill(ds_inphones, "InPhones");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewInPhones.Items.Clear();
      foreach(DataRow row in ds_inphones.Tables["InPhones"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["Phone"].ToString());
        temp.SubItems.Add(row["GwName"].ToString());
        temp.SubItems.Add(row["Id"].ToString());
        listViewInPhones.Items.Add(temp);
      }
      // No "..." row is appended to this list, unlike the other lists.
      SelectedInPhonesIndx = -1;
      listViewInRoute.Items.Clear();
    }

    /// <summary>
    /// Lists the routes of incoming number id; UserId 0 routes the call to an external user.
    /// </summary>
    private void InitInRoutes(int id)
    {
      try
      {
        // The LEFT OUTER JOIN keeps routes whose UserId has no Users row, such as 0; their
        // PhoneNumber and Name come back null.
        SqlDataAdapter sdap = new SqlDataAdapter("SELECT InCallRoute.Id, ANI, InCallRoute.UserId, PhoneNumber, Name, InCallRoute.Forward FROM " +
                                          "InCallRoute LEFT OUTER JOIN Users ON InCallRoute.UserId=Users.UserId WHERE PhoneId=@PhoneId ORDER BY ANI", sqlconnect);
        // The phone Id is passed as a parameter.
        sdap.SelectCommand.Parameters.AddWithValue("@PhoneId", id);
        ds_inroute = new DataSet();
        sdap.Fill(ds_inroute, "InCallRoute");
      }
      catch(Exception exc)
      {
        MessageBox.Show(exc.ToString());
        Close();
        return;
      }
      listViewInRoute.Items.Clear();
      foreach(DataRow row in ds_inroute.Tables["InCallRoute"].Rows)
      {
        ListViewItem temp = new ListViewItem(row["ANI"].ToString());
        if((int)row["UserId"]==0) temp.SubItems.Add("External user");
        else temp.SubItems.Add(row["PhoneNumber"].ToString() + " (" + row["Name"].ToString() + ")");
        temp.SubItems.Add(row["Forward"].ToString());
        temp.SubItems.Add(row["Id"].ToString());
        listViewInRoute.Items.Add(temp);
      }
      listViewInRoute.Items.Add("...");
      SelectedInRouteIndx = -1;
    }
    #endregion

    #endregion

    #region CDR tab
    /// <summary>
    /// Fills the CDR field text box with the default comma-separated column list, and adds each of
    /// the 30 names to listViewSelYes. Items are appended without clearing the list.
    /// </summary>
    private void InitCdrSelect()
    {
      textBoxSelect.Text = "Id,LegId,InitLegId,SqlData,DataTime,UserId,DepartmentId,DisplayName,Phone,Ani,Called,"+
                                          "Calling,Incoming,CallBack,GwName,IPaddr,IPport,InitUserId,InitDisplayName,"+
                                          "InitPhone,InitAni,Duration,PayUserID,Codec,Fax,TrmtPack,TrmtOctet,RecvPack,RecvOctet,UserData";
      // Splitting on commas yields one entry per field name. A trailing comma would add an empty
      // item.
      string[] vals = textBoxSelect.Text.Split(new Char[]{','});
      for(int i=0;i!=vals.GetLength(0);i++)
        listViewSelYes.Items.Add(vals[i]);
    }
    #endregion

    #region List view items sorter
    /// <summary>
    /// Sorts ListView items as text by one column. The "..." placeholder row is kept at the end in
    /// either direction.
    /// </summary>
    private class ItemComparer : IComparer
    {
      private int columnIndex;
      /// <summary>
      /// Setting the column already in use flips the direction; a new column starts ascending.
      /// columnIndex starts at 0, so the first assignment of 0 gives descending.
      /// </summary>
      public int ColumnIndex
      {
        set
        {
          if (columnIndex == value)
            sortAscending = !sortAscending;
          else
          {
            columnIndex = value;
            sortAscending = true;
          }
        }
      }
      private bool sortAscending=true;
      public int Compare(object x, object y)
      {
        // The placeholder checks come before the direction is applied, so "..." stays last
        // whatever the order. When both items are placeholders, x is reported as greater.
        if(((ListViewItem)x).SubItems[0].Text=="...") return 1;
        if(((ListViewItem)y).SubItems[0].Text=="...") return -1;
        string xText = ((ListViewItem)x).SubItems[columnIndex].Text;
        string yText = ((ListViewItem)y).SubItems[columnIndex].Text;
        // This is a plain, culture-aware string comparison, so "10" sorts before "9"; descending
        // negates the result.
        return string.Compare(xText, yText)*(sortAscending ? 1 : -1);
      }
    }
    #endregion
  }
  
  /// <summary>
  /// Reads and writes objects as XML files through XmlSerializer, and reports errors in a message
  /// box instead of throwing.
  /// </summary>
  internal class ObjectXmlSerializer
  {
    /// <summary>
    /// Read settings from given filename path
    /// </summary>
    public static object ReadXMLSettings<T>(string filename)
    {
      // On any failure this plain object is returned instead of a T, so callers must check the
      // type before casting.
      object settings = new object();
      try
      {
        var reader = new XmlSerializer(typeof(T));
        // FileMode.Open needs an existing file; a missing file ends in the message box.
        using (var file = new FileStream(filename, FileMode.Open))
        {
          settings   = (T)reader.Deserialize(file);
          file.Close();
        }
      }
      catch (Exception e)
      {
        // Only the exception message is shown, not the stack trace.
        System.Windows.Forms.MessageBox.Show("File reading error: \n  " + e.Message);
      }
      return settings;
    }

    /// <summary>
    /// Wtites an XML data to given filename path
    /// </summary>
    public static bool WriteXMLSettings<T>(string filename, object obj)
    {
      // Stays false unless serialization finishes without an exception.
      bool res = false;
      try
      {
        var writer = new XmlSerializer(typeof(T));
        // StreamWriter creates the file or overwrites an existing one. If serialization then
        // fails, the file may be left partly written.
        using (var file = new StreamWriter(filename))
        {
          writer.Serialize(file, obj);
          file.Close();
        }
        // An obj that is not compatible with T throws during Serialize and skips this assignment.
        res = true;
      }
      catch (Exception e)
      {
        System.Windows.Forms.MessageBox.Show("File writing error: \n  " + e.Message);
      }
      return res;
    }

  }
}
