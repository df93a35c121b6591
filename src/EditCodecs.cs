using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;

/* На форме обрабатывается список классов кодеков. 
 * Список классов представлен в listViewCodecs и DataTable ds_codecs:
 * 
 * listViewCodecs[i,0] = ds_codecs["CodecClass"].Rows[i]["ClassName"];
 * listViewCodecs[i,1] = GetCodecString(ds_codecs["CodecClass"].Rows[i]), например "G711m (20), G711a (20)"
 * 
 * Последний элемент listViewCodecs ("...") служит для добавления нового класса.
 * 
 * Для выбранного класса кодеков:
 *		- в listViewCodecsYes в порядке приоритета отображаются кодеки класса (не более четырех);
 *		- в listViewCodecsNo отображаются те кодеки, что еще не прописаны в данном классе;
 *		- кодеки перемещаются между списками двойным щелчком или кнопками buttonAddCodec и buttonSubCodec;
 *		- для выделенного кодека класса фрейм выбирается в comboBoxFrame;
 *		- класс редактируется путем замены имени в textCodecName;
 *		- при добавлении класса (кнопка buttonAdd, клавиша Insert или выбор "..."):
 *			- добавляется новая строка в ds_codecs с параметрами: CodecClass.Rows[i]["ClassName"] = newcodecname,
 *				CodecClass.Rows[i]["Id"] = 0
 *			- класс добавляется последним в listView и делается текущим;
 *		- при удалении класса (кнопка buttonDel или клавиша Delete):
 *			- введенное имя заменяется на Deleted;
 *			- если Id удаляемого класса не равен 0, то в del_codecs добавляется Id удаленного класса;
 *			- класс удаляется из listViewCodecs;
 *			- запись в DataTable ds_codecs удаляется;
 *		- (вызывается событие ItemSelectionChanged при обработке любого класса кодеков:
 *			- при процедуре выбора класса кодеков (bool)e.isSelected==true:
 *				- заполняется содержимое listViewCodecsNo, исключая кодеки (none и FaxG711);
 *				- при выборе добавленного класса (e.ItemIndex>=ds_codecs.Rows.Count) 
 *					выполняется процедура добавления класса;
 *				- при выборе существующего класса в textCodecName записывается ClassName,
 *					listViewCodecsYes - перечень кодеков текущего класса в порядке приоритета,
 *					checkBoxFaxG711 указывает на выбор FaxG711,
 *					listViewCodecsNo - кодеки, еще не добавленные в текущий класс;
 *				- SelectedCodecIndx присваивается индекс выделенного класса
 *			- при процедуре снятия выделения с класса кодеков (bool)e.isSelected==false:
 *				- SelectedCodecIndx присваивается -1
 *				- обнуляется содержимое в textCodecName,
 *					listViewCodecsYes, checkBoxFaxG711, listViewCodecsNo;
 *			- при текущем выбранном классе изменение набора кодеков, фрейма
 *				или выбор FaxG711 (checkBoxFaxG711_CheckedChanged) немедленно обновляет
 *				данные в таблице ds_codecs, соответствующие текущему выбранному классу 
 *				(RefreshCodec(SelectedCodecIndx));
 *		- кнопка buttonOK записывает изменения в базу данных.
 * 
 * */
namespace SyveRen
{
    public partial class EditCodecs : Form
    {
        private SqlConnection sqlconnect;   // соединение к SQL базе
        private DataSet ds_codecs = null;   // таблица CodecClass из базы данных соединения
        private ArrayList del_codecs;       // контейнер id классов кодеков, предназначенных для удаления в базе данных
        private string[] CodecName;         // Имена кодеков
        private int[] FrameDefault;         // фреймы кодеков по умолчанию
        private int SelectedCodecIndx;      // текущий выбранный в listViewCodecs класс кодеков, если -1 - то класс не выбран

        private const string newcodecname = "Введите имя класса кодеков";

		public EditCodecs()
		{
			InitializeComponent();

		}

        public EditCodecs(SqlConnection conn)
        {
            sqlconnect = conn;
            InitializeComponent();
        }

        private void listViewCodecs_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)   // класс выделен
            {
                listViewCodecsYes.Items.Clear();
                listViewCodecsNo.Items.Clear();
                checkBoxFaxG711.Checked = false;

                textCodecName.Enabled = true;
                listViewCodecsYes.Enabled = true;
                listViewCodecsNo.Enabled = true;
                buttonAddCodec.Enabled = true;
                buttonSubCodec.Enabled = true;
                checkBoxFaxG711.Enabled = true;
                comboBoxFrame.Enabled = true;

                //Отобразить всех доступные кодеки в listViewCodecsNo
                foreach (string c in CodecName)
                {
                    // Index 0 ("none") and index 4 ("FaxG711") are never offered as codecs:
                    // FaxG711 is controlled by checkBoxFaxG711 and "none" means an empty slot. The
                    // other "none" entries at indexes 8 and 9 do appear.
                    if (c != CodecName[0] && c != CodecName[4])	// кодек !="none" и !="FaxG711"
                    {
                        ListViewItem y = new ListViewItem(c + " (" + GetFrameDefaultFromText(c).ToString() + ")");
                        y.SubItems.Add(GetCodecIndexFromText(c).ToString());        // индекс кодека
                        y.SubItems.Add(GetFrameDefaultFromText(c).ToString());      // значение фрейма по умолчанию
                        listViewCodecsNo.Items.Add(y);
                    }
                }

                // Rows of the table and items of listViewCodecs share the same index; the only
                // extra item is the trailing "...", whose index equals Rows.Count, so selecting it
                // creates a new class.
                if (e.ItemIndex < ds_codecs.Tables["CodecClass"].Rows.Count)    // существующий класс
                {
                    SelectedCodecIndx = e.ItemIndex;
                    //
                    DataRow r = ds_codecs.Tables["CodecClass"].Rows[e.ItemIndex];
                    textCodecName.Text = r["ClassName"].ToString();
                    // SetCodec is called for all four slots; slots holding 0 match no item in
                    // listViewCodecsNo and add nothing, and code 4 only sets the fax check box.
                    for (int i = 1; i <= 4; i++)
                    {
                        SetCodec((int)(r["Codec" + i.ToString()]), (int)(r["Frame" + i.ToString()]));	// установка кодека r["Codec"+i] с фреймом r["Frame"+i]
                    }
                }
                else    // добавленный класс
                {
                    buttonAdd_Click(sender, e);
                }
            }
            else // снято выделение с класса
            {
                // в listViewCodecsYes должен содержаться как минимум один кодек
                if (listViewCodecsYes.Items.Count == 0 && textCodecName.Text != "Deleted")
                {
                    MessageBox.Show("Класс кодеков должен содержать хотя бы один кодек");
                }
                // изменения в названии класса может вызывать проблемы при регистарции абонентов
                else if (textCodecName.Text == newcodecname)
                {
                    MessageBox.Show("Введите уникальное имя класса кодеков");
                }
                
                // запись изменений в список; "..." left selected after a refused add keeps its text
                if (e.ItemIndex < ds_codecs.Tables["CodecClass"].Rows.Count)
                    listViewCodecs.Items[e.ItemIndex].Text = textCodecName.Text;

                SelectedCodecIndx = -1;
                textCodecName.Text = "";
                labelCodec.Text = "";
                comboBoxFrame.SelectedIndex = -1;
                comboBoxFrame.Items.Clear();
                listViewCodecsYes.Items.Clear();
                listViewCodecsNo.Items.Clear();
                checkBoxFaxG711.Checked = false;

                textCodecName.Enabled = false;
                listViewCodecsYes.Enabled = false;
                listViewCodecsNo.Enabled = false;
                buttonAddCodec.Enabled = false;
                buttonSubCodec.Enabled = false;
                checkBoxFaxG711.Enabled = false;
                comboBoxFrame.Enabled = false;
                comboBoxFrame.Visible = false;
            }
        }

        private void textCodecName_TextChanged(object sender, EventArgs e)
        {
            if (SelectedCodecIndx != -1)
            {
                // The list item and the table row are updated on each keystroke, so the name
                // reaches the database when the changes are saved.
                listViewCodecs.Items[SelectedCodecIndx].Text = textCodecName.Text;
                ds_codecs.Tables["CodecClass"].Rows[SelectedCodecIndx]["ClassName"] = textCodecName.Text;
            }
        }

        private void listViewCodecsYes_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listViewCodecsYes.SelectedItems.Count != 0)
            {
                // Under Mono the clone keeps the selection, so adding it runs
                // listViewCodecsNo_ItemSelectionChanged, which clears the selection here.
                ListViewItem item = listViewCodecsYes.SelectedItems[0];
                listViewCodecsNo.Items.Add((ListViewItem)item.Clone());
                item.Remove();

                RefreshCodec(SelectedCodecIndx);
            }
        }

        private void listViewCodecsNo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listViewCodecsNo.SelectedItems.Count != 0)
            {
                // SubItems[1] holds the codec index; with fax-over-G711 mode on, only index 2
                // (G711m) and 3 (G711a) may be added.
                if (checkBoxFaxG711.Checked && listViewCodecsNo.SelectedItems[0].SubItems[1].Text != "2" && listViewCodecsNo.SelectedItems[0].SubItems[1].Text != "3")
                {
                    MessageBox.Show("В режиме конвертации из T.38 в G711 другие кодеки использовать запрещено");
                    return;
                }

                // The check is "more than 3" because adding one more would exceed four slots.
                if (listViewCodecsYes.Items.Count > 3)
                {
                    MessageBox.Show("Класс кодеков не может содержать больше четырех кодеков");
                    return;
                }

                ListViewItem newitem = (ListViewItem)listViewCodecsNo.SelectedItems[0].Clone();
                listViewCodecsYes.Items.Add(newitem);
                listViewCodecsNo.SelectedItems[0].Remove();
                // Selecting the new item raises listViewCodecsYes_ItemSelectionChanged, which
                // shows the frame combo box for it.
                newitem.Selected = true;

                RefreshCodec(SelectedCodecIndx);
            }
        }

        private void checkBoxFaxG711_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxFaxG711.Checked)
            {
                // Entries other than G711m/G711a are moved back to listViewCodecsNo when fax mode
                // is turned on, so the class stays within the rule checked at adding time.
                foreach (ListViewItem c in listViewCodecsYes.Items)
                    if (c.SubItems[1].Text != "2" && c.SubItems[1].Text != "3")
                    {
                        listViewCodecsNo.Items.Add((ListViewItem)c.Clone());
                        c.Remove();
                    }
            }
            RefreshCodec(SelectedCodecIndx);
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            // Only one unnamed new class is allowed at a time; its name must be changed from the
            // placeholder before another is added.
            foreach (ListViewItem c in listViewCodecs.Items)
            {
                if (c.Text == newcodecname)
                {
                    MessageBox.Show("Введите уникальное имя класса кодеков для добавленного ранее кодека");
                    return;
                }
            }

            // The new row goes at index Rows.Count, which is the position of the current "..."
            // item; that item is renamed into the new class and a fresh "..." is appended after
            // it.
            int newCodecIdx = ds_codecs.Tables["CodecClass"].Rows.Count;   //новый индекс контрола
            DataRow newrow = ds_codecs.Tables["CodecClass"].NewRow();  // добавленная строка в таблицу

            // обнуление записей
            newrow["Id"] = 0;
            for (int i = 1; i <= 4; i++)
            {
                newrow["Codec" + i.ToString()] = 0;
                newrow["Frame" + i.ToString()] = 0;
            }
            newrow["ClassName"] = newcodecname;

            ds_codecs.Tables["CodecClass"].Rows.Add(newrow);
            listViewCodecs.Items[newCodecIdx].Text = newrow["ClassName"].ToString();            // Имя класса
            listViewCodecs.Items[newCodecIdx].SubItems.Add(GetCodecString(newrow));             // codec + frame

            listViewCodecs.Items.Add(new ListViewItem("..."));

            listViewCodecs.Items[newCodecIdx].Selected = true;
            SelectedCodecIndx = newCodecIdx;
            // Chosen through "...", the item was already selected and no selection event filled
            // the name box.
            textCodecName.Text = newcodecname;
        }

        private void buttonDel_Click(object sender, EventArgs e)
        {
            // The trailing "..." has no row and is never removed.
            if (listViewCodecs.SelectedItems.Count != 0 && listViewCodecs.SelectedItems[0].Index < ds_codecs.Tables["CodecClass"].Rows.Count)
            {
                int delCodecIdx = listViewCodecs.SelectedItems[0].Index;
                // Setting the name to "Deleted" before removal lets the deselection raised by
                // Remove skip the "at least one codec" warning.
                textCodecName.Text = "Deleted";
                listViewCodecs.SelectedItems[0].Remove();

                // Only rows already in the database (nonzero Id) are queued for DELETE; a new row
                // is just dropped from the table.
                if (!ds_codecs.Tables["CodecClass"].Rows[delCodecIdx]["Id"].Equals(0))
                    del_codecs.Add((ds_codecs.Tables["CodecClass"].Rows[delCodecIdx]["Id"]));   // не удаляем новые строки

                // The list item is removed before the row, so indexes of later items and rows
                // shift together and stay aligned.
                ds_codecs.Tables["CodecClass"].Rows.RemoveAt(delCodecIdx);
            }
        }

        private void listViewCodecs_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                buttonDel_Click(sender, e);
                buttonDel.Focus();
            }
            else if (e.KeyCode == Keys.Insert)
                buttonAdd_Click(sender, null);
        }

        private void buttonCanc_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void listViewCodecsYes_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (e.IsSelected)
            {
                int indx = e.ItemIndex;             // индекс выделенного кодека

                int[] framerange;
                // SubItems[1] holds the codec index, which chooses the allowed frame values; e.g.
                // index 6 offers 1 to 9.
                int codec = int.Parse(listViewCodecsYes.Items[indx].SubItems[1].Text);
                switch (codec)
                {
                    case 1:    // GSM 06.10
                    case 10:    // speex
                        framerange = new int[] { 1, 2, 3, 4 };
                        break;
                    case 2:    // G711 m
                    case 3:    // g711 a
                        framerange = new int[] { 10, 20, 30, 40, 50, 60, 70, 80, 90 };
                        break;
                    case 5:    // iLBC
                    case 7:    // g723.1
                        framerange = new int[] { 1, 2, 3 };
                        break;
                    case 6:    // g729
                        framerange = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 };
                        break;
                    default:       // none, fax
                        framerange = new int[] { 0 };
                        break;
                }
                comboBoxFrame.Visible = true;
                comboBoxFrame.Items.Clear();
                int selind = 0;
                foreach (int f in framerange)
                {
                    comboBoxFrame.Items.Add(f.ToString());
                    // The stored frame is preselected only if it is one of the allowed values;
                    // otherwise nothing is selected in the combo box.
                    if (f.ToString() == listViewCodecsYes.Items[indx].SubItems[2].Text)
                        comboBoxFrame.SelectedIndex = selind;
                    selind++;
                }
                comboBoxFrame.SelectedValue = listViewCodecsYes.Items[indx].SubItems[2].Text;

                labelCodec.Text = "Фреймы для кодека " + CodecName[codec];
            }
            else
            {
                labelCodec.Text = "";
                comboBoxFrame.SelectedIndex = -1;
                comboBoxFrame.Items.Clear();
                comboBoxFrame.Visible = false;
            }
        }

        private void listViewCodecsNo_MouseClick(object sender, MouseEventArgs e)
        {
            // A click on listViewCodecsNo clears the selection in listViewCodecsYes and hides the
            // frame combo box, even when the selection itself did not change.
            listViewCodecsNo_ItemSelectionChanged(sender, null);
        }

        private void listViewCodecsNo_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            if (listViewCodecsYes.SelectedItems.Count > 0)
                listViewCodecsYes.SelectedItems[0].Selected = false;
            labelCodec.Text = "";
            comboBoxFrame.SelectedIndex = -1;
            comboBoxFrame.Items.Clear();
            comboBoxFrame.Visible = false;
        }

        private void comboBoxFrame_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo box is cleared (SelectedIndex -1) when the selection changes, which raises
            // this handler; the null check skips that case.
            if (listViewCodecsYes.SelectedItems.Count > 0 && comboBoxFrame.SelectedItem != null)
            {
                int indx = listViewCodecsYes.SelectedItems[0].Index;         // индекс выделенного кодека класса

                listViewCodecsYes.Items[indx].SubItems[2].Text = comboBoxFrame.SelectedItem.ToString();
                // The item text is rebuilt as "name (frame)", e.g. "G711a (30)", so it matches the
                // new frame.
                listViewCodecsYes.Items[indx].Text = CodecName[int.Parse(listViewCodecsYes.Items[indx].SubItems[1].Text)]
                    + " (" + listViewCodecsYes.Items[indx].SubItems[2].Text + ")";

                RefreshCodec(SelectedCodecIndx);
            }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            //0. Запись ds_codecs в SQL базу
            try
            {
                // One command object is reused for every row: parameters are cleared first because
                // each row adds its own set, and only the UPDATE branch adds @Id. Inserts run
                // before deletes, and each statement runs separately with no transaction, so an
                // exception part-way leaves earlier rows already written.
                SqlCommand cmd = new SqlCommand("", sqlconnect);
                foreach (DataRow r in ds_codecs.Tables["CodecClass"].Rows)
                {
                    cmd.Parameters.Clear();
                    // Id 0 marks a row created by buttonAdd_Click; rows read from the database
                    // keep their stored Id and are updated by it.
                    if (r["Id"].Equals(0)) // новая строка - будет добавлена"
                    {
                        cmd.CommandText = "INSERT INTO CodecClass (ClassName, Codec1, Codec2, Codec3, Codec4, Frame1, Frame2, Frame3, Frame4) "
                            + "VALUES(@ClassName, @Codec1, @Codec2, @Codec3, @Codec4, @Frame1, @Frame2, @Frame3, @Frame4)";
                    }
                    else    // существующая строка - будет обновлена
                    {
                        cmd.CommandText = "UPDATE CodecClass SET ClassName=@ClassName, Codec1=@Codec1, Codec2=@Codec2, Codec3=@Codec3, "
                                        + "Codec4=@Codec4, Frame1=@Frame1, Frame2=@Frame2, Frame3=@Frame3, Frame4=@Frame4 WHERE Id=@Id";
                        cmd.Parameters.AddWithValue("@Id", r["Id"]);
                    }
                    cmd.Parameters.AddWithValue("@ClassName", r["ClassName"].ToString());
                    for (int k = 1; k <= 4; k++)
                    {
                        cmd.Parameters.AddWithValue("@Codec" + k.ToString(), r["Codec" + k.ToString()]);
                        cmd.Parameters.AddWithValue("@Frame" + k.ToString(), r["Frame" + k.ToString()]);
                    }
                    cmd.ExecuteNonQuery();
                }

                // Затем удаляем строки из базы
                foreach (int i in del_codecs)
                {
                    cmd.Parameters.Clear();
                    cmd.CommandText = "DELETE CodecClass WHERE Id=@Id";
                    cmd.Parameters.AddWithValue("@Id", i);
                    cmd.ExecuteNonQuery();
                }
            }

            catch (Exception ee)
            {
                MessageBox.Show(ee.ToString());
            }
            Close();
        }

        private void EditCodecs_Load(object sender, EventArgs e)
        {
            InitListCodecs();
        } // EditCodecs_Load

        // обновление строки indx в ds_codecs по содержимому listViewCodecsYes и checkBoxFaxG711
        private void RefreshCodec(int indx)
        {
            // -1 means no class is selected, so there is no row to update.
            if (indx == -1)
                return;

            // Codec slots are packed from Codec1 in the priority order of listViewCodecsYes, e.g.
            // G711a(20), G729(2) plus fax gives Codec1=3/Frame1=20, Codec2=6/Frame2=2,
            // Codec3=4/Frame3=0, Codec4=0/Frame4=0.
            DataRow r = ds_codecs.Tables["CodecClass"].Rows[indx];
            int i = 1;
            for (; i <= listViewCodecsYes.Items.Count; i++)
            {
                r["Codec" + i.ToString()] = int.Parse(listViewCodecsYes.Items[i - 1].SubItems[1].Text);
                r["Frame" + i.ToString()] = int.Parse(listViewCodecsYes.Items[i - 1].SubItems[2].Text);
            }

            // FaxG711 записывается после выбранных кодеков
            if (checkBoxFaxG711.Checked && i < 4)
            {
                r["Codec" + i.ToString()] = 4;
                r["Frame" + i.ToString()] = 0;
                i++;
            }

            // оставшиеся позиции обнуляются
            for (; i <= 4; i++)
            {
                r["Codec" + i.ToString()] = 0;
                r["Frame" + i.ToString()] = 0;
            }

            listViewCodecs.Items[indx].SubItems[1].Text = GetCodecString(r);
        }

        // перенос кодека codec с фреймом frame из listViewCodecsNo в listViewCodecsYes
        private void SetCodec(int codec, int frame)
        {
            // FaxG711 is stored as a codec slot but shown only as the check box, never as a list
            // item.
            if (codec == 4)     // FaxG711
                checkBoxFaxG711.Checked = true;

            foreach (ListViewItem c in listViewCodecsNo.Items)
            {
                // Code 4 matches no item here, because listViewCodecsNo never holds FaxG711.
                if (c.SubItems[1].Text == codec.ToString())
                {
                    ListViewItem y = new ListViewItem(CodecName[codec] + " (" + frame.ToString() + ")");
                    y.SubItems.Add(codec.ToString());       // индекс кодека
                    y.SubItems.Add(frame.ToString());       // значение фрейма
                    listViewCodecsYes.Items.Add(y);
                    c.Remove();
                }
            }
        }

        private int GetCodecIndexFromText(string text)
        {
            // The search stops at a null entry; CodecName holds no null, so an unknown text ends
            // with an index beyond the array.
            for (int i = 0; CodecName[i] != null; i++)
            {
                if (CodecName[i] == text)
                    return i;
            }
            return 0;
        }

        private int GetFrameDefaultFromText(string text)
        {
            for (int i = 0; CodecName[i] != null; i++)
            {
                if (CodecName[i] == text)
                    return FrameDefault[i];
            }
            return 0;
        }

        // строка вида "G711m (20), G711a (20)"; перечисление прекращается на первом пустом кодеке
        private string GetCodecString(DataRow row)
        {
            string result = "";
            if (IsCodecSet(row, 1))
            {
                result = CodecName[(int)row["Codec1"]] + " (" + row["Frame1"].ToString() + ")";
                if (IsCodecSet(row, 2))
                {
                    result += ", " + CodecName[(int)row["Codec2"]] + " (" + row["Frame2"].ToString() + ")";
                    if (IsCodecSet(row, 3))
                    {
                        result += ", " + CodecName[(int)row["Codec3"]] + " (" + row["Frame3"].ToString() + ")";
                        if (IsCodecSet(row, 4))
                            result += ", " + CodecName[(int)row["Codec4"]] + " (" + row["Frame4"].ToString() + ")";
                    }
                }
            }
            return result;
        }

        // кодек задан, если это FaxG711 или кодек и фрейм не равны 0
        private bool IsCodecSet(DataRow row, int n)
        {
            object codec = row["Codec" + n.ToString()];
            object frame = row["Frame" + n.ToString()];
            // Code 4 counts as set even with frame 0, because RefreshCodec always stores FaxG711
            // with frame 0; any other codec needs both a nonzero code and a nonzero frame.
            return codec.Equals(4) || (!codec.Equals(0) && !frame.Equals(0));
        }

        private void InitListCodecs()
        {
            // Array position is the codec code stored in CodecN columns and in SubItems[1];
            // FrameDefault uses the same positions, e.g. code 2 (G711m) defaults to frame 20.
            CodecName = new string[] { "none", "Gsm06.10", "G711m", "G711a", "FaxG711", "iLBC", "G729", "G723.1", "none", "none", "Speex" };
            FrameDefault = new int[] { 0, 1, 20, 20, 0, 1, 2, 1, 0, 0, 1 };
            SelectedCodecIndx = -1;

            try
            {
                SqlDataAdapter adapter = new SqlDataAdapter("SELECT Id, ClassName, Codec1, Codec2, Codec3, Codec4, Frame1, Frame2, Frame3, Frame4 FROM CodecClass", sqlconnect);
                ds_codecs = new DataSet();
                adapter.Fill(ds_codecs, "CodecClass");
            }
            catch (Exception ee)
            {
                MessageBox.Show(ee.ToString());
                // If loading fails, the form closes before del_codecs and the list items are
                // created.
                Close();
                return;
            }

            del_codecs = new ArrayList();

            foreach (DataRow r in ds_codecs.Tables["CodecClass"].Rows)
            {
                ListViewItem y = new ListViewItem(r["ClassName"].ToString());
                y.SubItems.Add(GetCodecString(r));
                listViewCodecs.Items.Add(y);
            }

            // строка для добавления нового класса
            ListViewItem last = new ListViewItem("...");
            last.SubItems.Add("");
            listViewCodecs.Items.Add(last);
        }
    }
}
