using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing;

using System.Security.Permissions;

namespace SyveRen
{
    /// <summary>
    /// Содержит настройки временного профиля для маршрута звонка. 
    /// Дни недели отмечаются признаком рабочий/нерабочий/короткий, и настройкой 
    /// времени для нерабочего и короткого дня.
    /// !!! Время всех профилей в рамках одного маршрута должно одинаково обрабатывать
    /// каждый конкретный день недели ( рабочий/короткий/нерабочий).
    /// </summary>

    class TimeProfile : DataBaseObject
    {
        /// <summary>
        /// Запрос, возвращающий коллекцию профилей. Если измениться структура данных в файле базы RALNONO, необходимо внести
        /// изменения сюда.
        /// </summary>
        public  static string get_time_profile_query = "SELECT * FROM InCallRouteTimeProfiles";

        private SqlConnection _sqlConn;

        // имена полей файла базы данных для таблицы TimeProfile
        //--------------------------------
        /// <summary>
        /// Rрофиль рабочей недели
        /// </summary>
        private int[] work_week = new int[7];

        /// <summary>
        /// Начало и конец рабочего дня. (в минутах)
        /// </summary>
        private int wd_b, wd_e; // we - work day
        
        /// <summary>
        /// начало и конец нерабочего дня
        /// </summary>
        private int ow_b, ow_e; // ow - off week
        
        /// <summary>
        /// начало и конец короткого дня
        /// </summary>
        private int sd_b, sd_e; // short day

        /// <summary>
        /// начало и конец обработки праздников.
        /// </summary>
        private int hd_b, hd_e;
        
        // признак обработки праздников (если не задать, обработки не будет!)
        public bool work_on_holy;

        public int prof_id;
        
        /// <summary>
        /// Название профиля
        /// </summary>
        private string prof_name;
        //--------------------------------

        #region Методы

        /// <summary>
        /// Возвращает TimeProfile, считанный с файла Базы данных
        /// </summary>
        /// <param name="ProfID"> ИД возвращаемого профиля.</param>
        public TimeProfile(int ProfID, SqlConnection connection)
            :base( get_time_profile_query + " WHERE id="+ProfID.ToString(), connection)
        {
            _sqlConn = connection;
            prof_id = ProfID;
        }


        /// <summary>
        /// Конструктор, задает имя профилю и добавляет профиль в текущую базу данных RALNONO.
        /// </summary>
        /// <param name="Prof_Name">Имя профиля</param>
        public TimeProfile(string Prof_Name, SqlConnection connection)
            :base( get_time_profile_query, connection, true )
        {
            _sqlConn = connection;

            prof_name = Prof_Name;
            // 'получаем id профиля
            SqlCommand command = new SqlCommand("", connection);
            // The base constructor, called with true, has already added the row. The highest id in
            // the table is then taken as this profile's id, so this has to run after the base
            // call.
            command.CommandText = "SELECT MAX(id) FROM InCallRouteTimeProfiles";
            prof_id = (int)command.ExecuteScalar();
            // Writes prof_name and the other fields into the new row under the id just read.
            SetDBdata();
        }
      
        
        /// <summary>
        /// Проходит по всем строчкам таблицы, и если WorkWeek цифра, 
        /// устанавливает соответствующий цвет и подпись.
        /// </summary>
        public void WorkWeekToListView( ListView lv, Color work, Color Short, Color Holyday)
        {
            // lv must hold at least seven items, one per weekday, in the same order as work_week.
            // A code other than 0, 1 or 2 leaves that item's colour and caption as they were.
            for (int i = 0; i <= 6; i++)
            {
                switch (this.work_week[i])
                {
                    case 0:
                        lv.Items[i].BackColor = work;
                        lv.Items[i].SubItems[1].Text = "Рабочий";
                        break;
                    case 1:
                        lv.Items[i].BackColor = Short;
                        lv.Items[i].SubItems[1].Text = "Короткий";
                        break;
                    case 2:
                        lv.Items[i].BackColor = Holyday;
                        lv.Items[i].SubItems[1].Text = "Выходной";
                        break;
                }
            }
        }

        /// <summary>
        /// Устанока в TimeProfile значений work week согласно цветам ListView
        /// </summary>
        public void ListViewToWorkWeek(ListView lv, Color work, Color Short, Color Holyday)
        {
            for (int i = 0; i <= 6; i++)
            {
                // A colour that matches none of the three leaves that day's code unchanged. If two
                // of the given colours are equal, the later test wins, so Holyday beats Short and
                // Short beats work.
                if (lv.Items[i].BackColor == work) this.work_week[i] = 0;
                if (lv.Items[i].BackColor == Short) this.work_week[i] = 1;
                if (lv.Items[i].BackColor == Holyday) this.work_week[i] = 2;
            }
        }

        /// <summary>
        /// Проверяет коректность формата времени и обрабатывает исключение
        /// </summary>
        public STime GetTimeFromString(string time_str)
        {
            // time_str is read as "HH:MM". Hours come from characters 0-1 and minutes from 3-4,
            // and the separator is never checked. For example, "09:30" gives 9 hours and 30
            // minutes.
            STime time = new STime();

            // These are the defaults of a fresh STime. A parse failure puts them back before
            // rethrowing, so only the exception reaches the caller.
            int last_minutes = time.minutes;
            int last_hours = time.hours;

            try
            {
                // A string shorter than two characters makes Substring throw
                // ArgumentOutOfRangeException, and blanks or other non-digits make Convert throw
                // FormatException. In both cases the user sees a message box and the exception is
                // still rethrown.
                time.hours = Convert.ToInt32(time_str.Substring(0, 2));
            }
            catch (Exception exc) when (exc is ArgumentOutOfRangeException || exc is FormatException)
            {
                MessageBox.Show("Не корректно заполнены поля");
                throw exc;
            }
            catch (Exception exc)
            {
                time.hours = last_hours;
                throw exc;
            }
            
            try
            {
                // A string shorter than five characters fails here, after hours were already
                // parsed.
                time.minutes = Convert.ToInt32(time_str.Substring(3, 2));
            }
            catch (Exception exc) when (exc is ArgumentOutOfRangeException || exc is FormatException)
            {
                MessageBox.Show("Не корректно заполнены поля");
                throw exc;
            }
            catch (Exception exc)
            {
                time.minutes = last_minutes;
                throw exc;
            }

            return time;
        }

        #endregion

        #region Свойства

        /// <summary>
        /// Название профиля
        /// </summary>
        public string Name
        {
            get{return prof_name;}
            set{prof_name = value;}
        }

        public STime WorkDayBeg
        {
            get
            {
                STime time = new STime();
                // Times are kept as minutes since midnight. 540 gives 9 hours and 0 minutes, and
                // 1065 gives 17 hours and 45 minutes.
                time.hours = wd_b / 60;
                time.minutes = wd_b - time.hours * 60;
                return time;
            }
            set
            {
                // Inverse of the getter: 17:45 is stored as 17*60+45 = 1065.
                wd_b = value.hours * 60 + value.minutes;
            }
        }
        public STime WorkDayEnd
        {
            get
            {
                STime time = new STime();
                time.hours = wd_e / 60;
                time.minutes = wd_e - time.hours * 60;
                return time;
            }
            set
            {
                wd_e = value.hours * 60 + value.minutes;
            }
        }

        public STime OffWeekBeg
        {
            get
            {
                STime time = new STime();
                time.hours = ow_b / 60;
                time.minutes = ow_b - time.hours * 60;
                return time;
            }
            set
            {
                ow_b = value.hours * 60 + value.minutes;
            }
        }
        public STime OffWeekEnd
        {
            get
            {
                STime time = new STime();
                time.hours = ow_e / 60;
                time.minutes = ow_e - time.hours * 60;
                return time;
            }
            set
            {
                ow_e = value.hours * 60 + value.minutes;
            }
        }

        public STime ShortDayBeg
        {
            get
            {
                STime time = new STime();
                time.hours = sd_b / 60;
                time.minutes = sd_b - time.hours * 60;
                return time;
            }
            set
            {
                sd_b = value.hours * 60 + value.minutes;
            }
        }
        public STime ShortDayEnd
        {
            get
            {
                STime time = new STime();
                time.hours = sd_e / 60;
                time.minutes = sd_e - time.hours * 60;
                return time;
            }
            set
            {
                sd_e = value.hours * 60 + value.minutes;
            }
        }

        public STime HolydayBeg
        {
            get
            {
                STime time = new STime();
                time.hours = hd_b / 60;
                time.minutes = hd_b - time.hours * 60;
                return time;
            }
            set
            {
                hd_b = value.hours * 60 + value.minutes;
            }
        }
        public STime HolidayEnd
        {
            get
            {
                STime time = new STime();
                time.hours = hd_e / 60;
                time.minutes = hd_e - time.hours * 60;
                return time;
            }
            set
            {
                hd_e = value.hours * 60 + value.minutes;
            }
        }

        public bool Enabled
        {
            // The profile with id 1 is always reported as not enabled. Every other id is enabled.
            get { if (prof_id != 1) return true; else return false; }
        }
        
        #endregion

        /// <summary>
        /// Инициализирует Свойства класса напрямую с объекта data_row.
        /// </summary>
        protected override int InitPropertyFunc(ref DataRow row, DataBaseObject obj, OperationState transaction_type)
        {
            switch (transaction_type)
            {
                // Column layout used by all three branches: columns 1-7 hold the weekday codes,
                // 8-15 the begin/end pairs (work, off, short, holiday), 16 the name and 17 the
                // holiday flag. Column 0 is never touched here.
                case OperationState.InsertingNew:
                    // Every weekday starts as working (0), and every begin/end pair starts as
                    // 540-1080, that is 09:00-18:00.

                    //work_week
                    for (int i = 1; i <= 7; i++) 
                        row[i] = 0;

                    //TimetWork
                    row[8] = 540;

                    //Time2Work
                    row[9] = 1080;

                    //OfficeTimeWork
                    row[10] = 540;

                    //OfficeTime2Work
                    row[11] = 1080;

                    //ShortTimeWork
                    row[12] = 540;

                    //ShortTime2Work
                    row[13] = 1080;

                    //HolidayTimeWork
                    row[14] = 540;

                    //HolidayTime2Work
                    row[15] = 1080;

                    //profile_name
                    row[16] = "Новый профиль";
                    // New profiles start with holiday handling off.
                    row[17] = 0;

                    break;

                case OperationState.Read:

                    //work_week
                    work_week = new int[7];
                    // Row columns start at 1 while the array starts at 0, hence the i-1 shift.
                    for (int i = 1; i <= 7; i++)
                        work_week[i-1] = Convert.ToInt32(row[i]);

                    //TimetWork

                    wd_b =  Convert.ToInt32(row[8]);

                    //Time2Work
                    wd_e =  Convert.ToInt32(row[9]);
                    
                    //OfficeTimeWork
                    ow_b =  Convert.ToInt32(row[10]);

                    //OfficeTime2Work
                    ow_e =  Convert.ToInt32(row[11]);

                    //ShortTimeWork

                    sd_b =  Convert.ToInt32(row[12]);

                    //ShortTime2Work
                    sd_e =  Convert.ToInt32(row[13]);

                    //HolidayTimeWork
                    hd_b =  Convert.ToInt32(row[14]);

                    //HolidayTime2Work
                    hd_e =  Convert.ToInt32(row[15]);

                    //profile_name
                    prof_name = Convert.ToString(row[16]);
                    // Convert.ToBoolean accepts both the int 0/1 written on insert and the bool
                    // written on save.
                    work_on_holy = Convert.ToBoolean(row[17]);

                    break;

                case OperationState.Write:

                    //work_week	
                    for (int i = 1; i <= 7; i++)
                        row[i] = work_week[i-1];
                  
                    //TimetWork
                    row[8] = wd_b;

                    //Time2Work
                    row[9] = wd_e;

                    //OfficeTimeWork
                    row[10] = ow_b;

                    //OfficeTime2Work
                    row[11] = ow_e;

                    //ShortTimeWork
                    row[12] = sd_b;

                    //ShortTime2Work
                    row[13] = sd_e;

                    //HolidayTimeWork
                    row[14] = hd_b;

                    //HolidayTime2Work
                    row[15] = hd_e;

                    //profile_name
                    row[16] = prof_name;
                    // This branch stores a bool, while insertion stores an int in the same column.
                    row[17] = work_on_holy;
                    break;
            }

            // The fields are set before the base class handles the row, so the base sees the
            // updated values.
            return base.InitPropertyFunc(ref row, obj, transaction_type);
        }

        /// <summary>
        /// Заносит данные в базу данных
        /// </summary>
        public override void SetDBdata()
        {
            base.SetDBdata();
        }

        /// <summary>
        /// Формирует ListVievItem для отображения данных профиля в главном окне.
        /// </summary>
        public ListViewItem ToListViewItem()
        {
            ListViewItem item = new ListViewItem();
            item.Text = this.prof_name;
            item.Tag = this;
            
            // Only working, short and off-day times are shown. Holiday times and the weekday
            // scheme are left out of this summary.
            string str = "W:" + WorkDayBeg.ToString(":") + "-" + WorkDayEnd.ToString(":") + ";" +
                               "S:" + ShortDayBeg.ToString(":") + "-" + ShortDayEnd.ToString(":") + ";" +
                               "E:" + OffWeekBeg.ToString(":") + "-" + OffWeekEnd.ToString(":") + ";";

            item.SubItems.Add(str);
            return item;
        }

        /// <summary>
        /// Сравнивает 2 временных пропфиля. Профили в рамках одного маршрута не должны пересекаться
        /// во времени для одного дня.
        /// </summary>
        /// <param name="time_prof">Профиль для сравнения. this - первый в свойстве второй - параметр.</param>
        /// <returns>Возвращает error string</returns>
        public string Compare(TimeProfile time_prof)
        {
            // An empty result means the two profiles are compatible. Anything else is a message
            // meant for the user.
            string res = "";

            //Схема рабочей недели должна быть одинаковой у всех профилей
            for (int i = 0; i < 7; i++)
            {
                if (this.work_week[i] != time_prof.work_week[i])
                {
                    res = "Профили времени, в рамках одного маршрута, должны иметь одинаковые схемы рабочей недели.";
                }
            }

            // If both the weekday scheme and the holiday flag differ, only this later message is
            // returned.
            if (this.work_on_holy != time_prof.work_on_holy)
            {
                res = "Флаг обработки праздников в рамках одного маршрута должен быть у всех профилей одинаковым.";
            }

            // Time overlap is checked only when both profiles share the weekday scheme and holiday
            // flag. Otherwise the scheme message is returned alone.
            if (res == "")
            {
                
                // проверяе, пересекаються рабочии дни
                if (this.WorkDayBeg.ToInt() <= this.WorkDayEnd.ToInt())
                {
                    // For an interval that does not cross midnight, an overlap is the other
                    // profile's start or end lying strictly inside this one, or the other
                    // holding all of this one. Touching ends are not an overlap, so 09:00-13:00
                    // and 13:00-18:00 pass.
                    if( (time_prof.WorkDayBeg.ToInt() > this.WorkDayBeg.ToInt() &&
                        time_prof.WorkDayBeg.ToInt() < this.WorkDayEnd.ToInt() )
                        ||
                        (time_prof.WorkDayEnd.ToInt() < this.WorkDayEnd.ToInt() &&
                        time_prof.WorkDayEnd.ToInt() > this.WorkDayBeg.ToInt())
                        ||
                        (time_prof.WorkDayBeg.ToInt() <= this.WorkDayBeg.ToInt() &&
                        time_prof.WorkDayEnd.ToInt() >= this.WorkDayEnd.ToInt()))
                    {
                        // Messages from the three day kinds are appended, one per line.
                        res += "-пересекаются по рабочим дням \n";
                    }
                }
                else
                {
                    if (time_prof.WorkDayBeg.ToInt() >= this.WorkDayBeg.ToInt() ||
                        time_prof.WorkDayBeg.ToInt() <= this.WorkDayEnd.ToInt() ||
                        time_prof.WorkDayEnd.ToInt() <= this.WorkDayEnd.ToInt() ||
                        time_prof.WorkDayEnd.ToInt() >= this.WorkDayBeg.ToInt())
                    {
                        res += "-пересекаются по рабочим дням \n";
                    }
                }

                // проверяе, пересекаються короткие дни
                if (this.ShortDayBeg.ToInt() <= this.ShortDayEnd.ToInt())
                {
                    if ((time_prof.ShortDayBeg.ToInt() > this.ShortDayBeg.ToInt() &&
                        time_prof.ShortDayBeg.ToInt() < this.ShortDayEnd.ToInt())
                        ||
                        (time_prof.ShortDayEnd.ToInt() < this.ShortDayEnd.ToInt() &&
                        time_prof.ShortDayEnd.ToInt() > this.ShortDayBeg.ToInt())
                        ||
                        (time_prof.ShortDayBeg.ToInt() <= this.ShortDayBeg.ToInt() &&
                        time_prof.ShortDayEnd.ToInt() >= this.ShortDayEnd.ToInt()))
                    {
                        res += "-пересекаются по коротким дням \n";
                    }
                }
                else
                {
                    if (time_prof.ShortDayBeg.ToInt() >= this.ShortDayBeg.ToInt() ||
                        time_prof.ShortDayBeg.ToInt() <= this.ShortDayEnd.ToInt() ||
                        time_prof.ShortDayEnd.ToInt() <= this.ShortDayEnd.ToInt() ||
                        time_prof.ShortDayEnd.ToInt() >= this.ShortDayBeg.ToInt())
                    {
                        res += "-пересекаются по коротким дням \n";
                    }
                }

                // проверяе, пересекаються выходные дни
                if (this.OffWeekBeg.ToInt() <= this.OffWeekEnd.ToInt())
                {
                    if ((time_prof.OffWeekBeg.ToInt() > this.OffWeekBeg.ToInt() &&
                        time_prof.OffWeekBeg.ToInt() < this.OffWeekEnd.ToInt())
                        ||
                        (time_prof.OffWeekEnd.ToInt() < this.OffWeekEnd.ToInt() &&
                        time_prof.OffWeekEnd.ToInt() > this.OffWeekBeg.ToInt())
                        ||
                        (time_prof.OffWeekBeg.ToInt() <= this.OffWeekBeg.ToInt() &&
                        time_prof.OffWeekEnd.ToInt() >= this.OffWeekEnd.ToInt()))
                    {
                        res += "-пересекаются по выходным дням \n";
                    }
                }
                else
                {
                    if (time_prof.OffWeekBeg.ToInt() >= this.OffWeekBeg.ToInt() ||
                        time_prof.OffWeekBeg.ToInt() <= this.OffWeekEnd.ToInt() ||
                        time_prof.OffWeekEnd.ToInt() <= this.OffWeekEnd.ToInt() ||
                        time_prof.OffWeekEnd.ToInt() >= this.OffWeekBeg.ToInt())
                    {
                        res += "-пересекаются по выходным дням \n";
                    }
                }
            }
            // Each overlap found adds its own line to the result.
            return res;
        }
    }
}
