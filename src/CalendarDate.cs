/*
 * Wraps one department's entry for a single day in the InCallRouteCalendar table. The constructors
 * either query the row's id and type or take them as given. ToListVilewItem turns the entry into a
 * coloured list row that points back to the object. SwitchType or the DateType setter change the
 * type and mark the entry dirty, and SaveData then inserts, updates or deletes the row. The caller
 * supplies the connection, and this code never opens or closes it.
 */
using System;
using System.Drawing;
using System.Windows.Forms; 
using System.Data.SqlClient;


namespace SyveRen
{
    /// <summary>
    /// One calendar day for one department. The lookup constructors match rows by day, month and
    /// department, and the year is never stored. The type is kept as an int matching DayTypes, with -1
    /// meaning DefaultValue. Every constructor leaves needSaveFlag false, so a fresh entry writes
    /// nothing until its type is changed.
    /// </summary>
    class CalendarDate
    {
        /// <summary>
        /// SwitchType steps through these values in the order they are declared, from -1 up to 3
        /// and back to -1.
        /// </summary>
        public enum DayTypes { DefaultValue = -1, WorkDay, ShortDay, OffWeekDay, HolyDay }
        /// <summary>
        /// Background colours chosen by type in ToListVilewItem.
        /// </summary>
        private Color WorkCol = Color.LightGray, ShortCol = Color.LightSteelBlue, HolydayCol = Color.LightCoral, OffWeekCol = Color.LightPink, DefaultCol = Color.White;
        /// <summary>
        /// Set by SwitchType and by the DateType setter. It is cleared only when SaveData finishes
        /// without an exception, so a failed save is tried again on the next call.
        /// </summary>
        private bool needSaveFlag;
        private SqlConnection _sqlConn;
        private DateTime _date;
        /// <summary>
        /// An _id of -1 means no stored row exists yet for this day and department.
        /// </summary>
        private int _dayType, _id, _departId;

        /// <summary>
        /// Runs two queries: the id by day, month and department, then the type by that id. The
        /// year only builds the DateTime, which throws for an impossible date such as 30 February.
        /// When no row matches, _id becomes -1. The second query then finds no row unless one has
        /// id -1, so the type falls back to DefaultValue.
        /// </summary>
        public CalendarDate(int year, int month, int day, int departid, SqlConnection connection)
        {
            _departId = departid;
            _date = new DateTime(year, month, day);
            _sqlConn = connection;
            SqlCommand command = new SqlCommand("", _sqlConn);
            try
            {
                command.CommandText = "SELECT TOP 1 id FROM InCallRouteCalendar WHERE Day=@Day AND Month=@Month AND DepartmentId=@DepartmentId;";
                command.Parameters.AddWithValue("@Day", _date.Day);
                command.Parameters.AddWithValue("@Month", _date.Month);
                command.Parameters.AddWithValue("@DepartmentId", _departId);
                // ExecuteScalar gives null when no row matches, and the ?? turns that into -1.
                _id = (int) (command.ExecuteScalar() ?? -1);
            }
            catch(SqlException)
            {
                // A failed id lookup skips the type query and leaves the entry as "no row, default
                // type".
                _id = -1;
                _dayType = (int)DayTypes.DefaultValue;
                return;
            }
            try
            {
                // Clears the lookup parameters so that only @Id goes with the type query.
                command.Parameters.Clear();
                command.CommandText = "SELECT TOP 1 Type FROM InCallRouteCalendar WHERE id=@Id;";
                command.Parameters.AddWithValue("@Id", _id);
                _dayType = (int)(command.ExecuteScalar() ?? (int)DayTypes.DefaultValue);
            }
            catch (SqlException)
            {
                _dayType = (int)DayTypes.DefaultValue;
            }
        }

        /// <summary>
        /// Does the same lookup from a DateTime. The type query has no ?? fallback, but unboxing a
        /// null result throws NullReferenceException. The bare catch turns that into DefaultValue,
        /// so a missing row ends the same way as in the first constructor.
        /// </summary>
        public CalendarDate(DateTime date, int departid, SqlConnection connection)
        {
            _departId = departid;
            _date = date;
            _sqlConn = connection;
            SqlCommand command = new SqlCommand("", _sqlConn);
            try
            {
                command.CommandText = "SELECT TOP 1 id FROM InCallRouteCalendar WHERE Day=@Day AND Month=@Month AND DepartmentId=@DepartmentId;";
                command.Parameters.AddWithValue("@Day", _date.Day);
                command.Parameters.AddWithValue("@Month", _date.Month);
                command.Parameters.AddWithValue("@DepartmentId", _departId);
                _id = (int) (command.ExecuteScalar() ?? -1);
            }
            catch(SqlException)
            {
                _id = -1;
                _dayType = (int)DayTypes.DefaultValue;
                return;
            }
            try
            {
                command.Parameters.Clear();
                command.CommandText = "SELECT TOP 1 Type FROM InCallRouteCalendar WHERE id=@Id;";
                command.Parameters.AddWithValue("@Id", _id);
                _dayType = (int)command.ExecuteScalar();
            }
            catch
            {
                _dayType = (int)DayTypes.DefaultValue;
            }
        }

        /// <summary>
        /// Builds an entry from values already read, with no query. needSaveFlag stays false, so
        /// these values are not written back unless the type changes.
        /// </summary>
        public CalendarDate(int id, DateTime date, int typeId, int departid, SqlConnection connection)
        {
            _departId = departid;
            _date = date;
            _id = id;
            _dayType = typeId;
            _sqlConn = connection;
        }

        /// <summary>
        /// The text shows the day number and then the month name, for example "8 " followed by
        /// GetMonthName(3). Tag holds this object, so a selected item leads back to its entry. A
        /// type outside the enum matches no case and keeps the item's default background.
        /// </summary>
        public ListViewItem ToListVilewItem()
        {
            ListViewItem item = new ListViewItem();
            item.Text = _date.Day.ToString() + " " + GetMonthName(_date.Month);
            item.SubItems.Add(GetTypeName(_dayType));
            item.Tag = this;
            switch ((DayTypes)_dayType)
            {
                case DayTypes.DefaultValue:
                    item.BackColor = DefaultCol;
                    break;
                case DayTypes.WorkDay:
                    item.BackColor = WorkCol;
                    break;
                case DayTypes.ShortDay:
                    item.BackColor = ShortCol;
                    break;
                case DayTypes.OffWeekDay:
                    item.BackColor = OffWeekCol;
                    break;
                case DayTypes.HolyDay:
                    item.BackColor = HolydayCol;
                    break;
            }
            return item;
        }
        public int DateType
        {
            get { return _dayType; }
            // Any assignment marks the entry dirty, even one that sets the same value.
            set
            {
                _dayType= value;
                needSaveFlag = true;
            }
           
        }

        public int Day
        {
            get { return _date.Day; }
        }

        public int Month
        {
            get { return _date.Month; }
        }

        /// <summary>
        /// Cycles Default→WorkDay→ShortDay→OffWeekDay→HolyDay→Default and returns the new value. A
        /// type outside the enum stays unchanged but is still marked dirty.
        /// </summary>
        public int SwitchType()
        {
            switch ((DayTypes) _dayType)
            {
                case DayTypes.DefaultValue:
                    _dayType = (int)DayTypes.WorkDay;
                    break;
                case DayTypes.WorkDay:
                    _dayType = (int)DayTypes.ShortDay;
                    break;
                case DayTypes.ShortDay:
                    _dayType = (int)DayTypes.OffWeekDay;
                    break;
                case DayTypes.OffWeekDay:
                    _dayType = (int)DayTypes.HolyDay;
                    break;
                case DayTypes.HolyDay:
                    _dayType = (int)DayTypes.DefaultValue;
                    break;
            }
            needSaveFlag = true;
            return _dayType;
        }

        /// <summary>
        /// Does nothing unless the entry is dirty. Then the pair (_id, type) picks the action: no
        /// row and a real type inserts; a row and a real type updates; a row and the default type
        /// deletes. No row with the default type writes nothing, so choosing "default" for a day
        /// never creates a row.
        /// </summary>
        public void SaveData()
        {
            if (needSaveFlag)
            {
                try
                {
                    // Both operands are plain comparisons, so the non-short-circuit & gives the
                    // same result as &&.
                    if ((_id == -1) & (_dayType != (int)DayTypes.DefaultValue))
                    {
                        SqlCommand command = new SqlCommand("", _sqlConn);
                        command.CommandText = "INSERT INTO InCallRouteCalendar (Month,Day,Type,DepartmentId) VALUES(@Month,@Day,@Type,@DepartmentId);SELECT CAST(SCOPE_IDENTITY() AS int);";
                        command.Parameters.AddWithValue("@Month", _date.Month);
                        command.Parameters.AddWithValue("@Day", _date.Day);
                        command.Parameters.AddWithValue("@Type", _dayType);
                        command.Parameters.AddWithValue("@DepartmentId", _departId);
                        // The new row's id is kept, so the next save of this day updates it.
                        _id = (int)command.ExecuteScalar();
                    }
                    else
                        if ((_id != -1) && (_dayType != (int)DayTypes.DefaultValue))
                        {
                            SqlCommand command = new SqlCommand("", _sqlConn);
                            // Month, day and department are written again along with the type,
                            // although only the type can change on this object.
                            command.CommandText = "UPDATE InCallRouteCalendar SET Month=@Month,Day=@Day,Type=@Type,DepartmentId=@DepartmentId WHERE id=@Id;";
                            command.Parameters.AddWithValue("@Month", _date.Month);
                            command.Parameters.AddWithValue("@Day", _date.Day);
                            command.Parameters.AddWithValue("@Type", _dayType);
                            command.Parameters.AddWithValue("@DepartmentId", _departId);
                            command.Parameters.AddWithValue("@Id", _id);
                            command.ExecuteNonQuery();
                           
                        }
                        else 
                            if ((_id != -1) && (_dayType == (int)DayTypes.DefaultValue))
                            {
                                SqlCommand command = new SqlCommand("", _sqlConn);
                                command.CommandText = "DELETE FROM InCallRouteCalendar WHERE id=@Id";
                                command.Parameters.AddWithValue("@Id", _id);
                                command.ExecuteNonQuery();
                                // Resets the id so that a later change to a real type inserts a
                                // new row rather than updating the deleted one.
                                _id = -1;
                            }
                }
                catch(Exception ex) {MessageBox.Show(ex.ToString()); return;}
                // Reached only after the database step succeeded or when no database step was
                // needed.
                needSaveFlag = false;
            }
        }

        /// <summary>
        /// Maps each DayTypes value to the label shown in the second column. A number outside the
        /// enum gives an empty string.
        /// </summary>
        private string GetTypeName(int type_id)
        {
            string returnValue="";
            switch ((DayTypes) type_id)
            {
                case DayTypes.WorkDay:
                    returnValue = "Рабочий";
                    break;
                case DayTypes.ShortDay:
                    returnValue = "Короткий";
                    break;
                case DayTypes.HolyDay:
                    returnValue = "Праздник";
                    break;
                case DayTypes.OffWeekDay:
                    returnValue = "Выходной";
                    break;
                case DayTypes.DefaultValue:
                    returnValue = "По умолчанию";
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// Returns the month name for 1 to 12 and a fixed fallback string for anything else.
        /// ToListVilewItem passes _date.Month, which is always 1 to 12, so the fallback is not
        /// reached from there.
        /// </summary>
        private string GetMonthName(int monthID)
        {
            switch (monthID)
            {
                case 1:
                    return "Январь";
                case 2:
                    return "Февраль";
                case 3:
                    return "Март";
                case 4:
                    return "Апрель";
                case 5:
                    return "Май";
                case 6:
                    return "Июнь";
                case 7:
                    return "Июль";
                case 8:
                    return "Август";
                case 9:
                    return "Сентябрь";
                case 10:
                    return "Октябрь";
                case 11:
                    return "Ноябрь";
                case 12:
                    return "Декабрь";
                default:
                    return "Ошибка";
            }
        }
    }
}
