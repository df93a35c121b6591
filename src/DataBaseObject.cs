using System;
using System.Data;
using System.Data.SqlClient;

namespace SyveRen
{
	/// <summary>
	/// What InitPropertyFunc is asked to do with a row: read it into the object, write the object
	/// into it, or fill a row that is being inserted.
	/// </summary>
	public enum OperationState
	{
		Read,
		Write,
		InsertingNew
	}

	/// <summary>
	/// Maps one row of a SELECT result to an object. Subclasses override InitPropertyFunc to copy
	/// fields between the row and their properties, and the command builder generates the insert,
	/// update and delete commands from the query.
	/// </summary>
	public class DataBaseObject : IDisposable
	{
		private string select_query;
		private SqlConnection con;
		
		protected DataRow currient_row;
		private DataTable t_source;
		private SqlDataAdapter a_source;
		
		protected bool new_row_added;

		public bool IsNew
		{
			get
			{
				return this.new_row_added;
			}
			set
			{
				// IsNew is read-only; the setter exists only to throw.
				throw new Exception("Can't set this property.");
			}
		}

		public string SelectQuery
		{
			get
			{
				return this.select_query;
			}
			set
			{
				this.select_query = value;
				a_source = new SqlDataAdapter(this.select_query, this.con);
				// The builder attaches itself to the adapter, so it is needed even though b is
				// never used.
				SqlCommandBuilder b = new SqlCommandBuilder(this.a_source);
			}
		}
		
		public DataBaseObject(SqlConnection connection)
		{
			this.con = connection;
			
			this.select_query = "";
			this.t_source = new DataTable();
			a_source = new SqlDataAdapter("", this.con);
		}
		
		/// <summary>
		/// Производится автозаполнение данных после того, как будет введен SELECT запрос.
		/// </summary>
		public DataBaseObject(string sql_select_query, SqlConnection connection)
		{
			this.con = connection;
			this.select_query = sql_select_query;
			
			this.t_source = new DataTable();
			a_source = new SqlDataAdapter(this.select_query, this.con);
			SqlCommandBuilder b = new SqlCommandBuilder(this.a_source);
			this.a_source.Fill(this.t_source);
			
			// Throws if the query returns no rows.
			DataRow c_row = this.t_source.Rows[0];
			this.currient_row = c_row;
			InitPropertyFunc(ref c_row, this, OperationState.Read);
		}
		
		public DataBaseObject(string sql_select_query, SqlConnection connection, bool InsertNewRecord)
		{
			this.con = connection;
			this.select_query = sql_select_query;
			
			this.t_source = new DataTable();
			a_source = new SqlDataAdapter(this.select_query, this.con);
			SqlCommandBuilder b = new SqlCommandBuilder(this.a_source);
			this.a_source.Fill(this.t_source);
			
			if (InsertNewRecord == true)
			{
				// The new row is inserted with whatever InitPropertyFunc fills in, then the table
				// is reloaded to pick up server-generated values. The new row is taken to be the
				// last one returned, which holds only if the query's order puts it last.
				DataRow c_row = this.t_source.NewRow();
				// Сначала добавляем новую строку в объект DataTable - если вместо DataTable использовать DataSet, то
				// мы никак не сможем потом вытащить ID последней вставленной строки.
				this.t_source.Rows.Add(c_row);
				// Присваиваем объекту "текущая строка" объект нашей только что добавленной строки.
				this.currient_row = c_row;
				// Вызываем метод для инициализации объекту "текущая строка" полей из объекта. Естественно,
				// пустой объект не содержит данных.
				InitPropertyFunc(ref c_row, this, OperationState.InsertingNew);
				// Посылаем на сервер изменения
				a_source.Update(this.t_source);
				// Очищаем объект таблицы и заново загружаем его
				this.t_source.Clear();
				a_source.Fill(this.t_source);
				// Присваиваем к currient_row объект последней строки, добавленной на сервере.
				this.currient_row = this.t_source.Rows[this.t_source.Rows.Count-1];
				// И загружаем данные в объект класса.
				InitPropertyFunc(ref this.currient_row, this, OperationState.Read);
				
				// Флаг.
				this.new_row_added = true;
			}
			else
			{
				DataRow c_row = this.t_source.Rows[0];
				this.currient_row = c_row;
				InitPropertyFunc(ref c_row, this, OperationState.Read);
			}
		}
		
		/// <summary>
		/// Шаблон для функции-загрузчика полей - если заголовок класса программы не указывает на его наследование
		/// от базового класса, в котором могут быть определены разные шаблоны, то она обязательно вызывается в 
		/// конструкторе класса под именем InitPropertyFunc и ВОЗВРАЩАЕТ 1 при неуспешном выполнении.
		/// </summary>
		protected virtual int InitPropertyFunc(ref DataRow row, DataBaseObject obj, OperationState transaction_type)
		{
			return 1; // При переопределении функции тип возвращаемого значения НЕ ИЗМЕНЯЕТСЯ!
		}
		
		public virtual void ResetDBdata()
		{
			this.t_source.Clear();
			a_source.Fill(this.t_source);
			this.currient_row = this.t_source.Rows[0];
			InitPropertyFunc(ref this.currient_row, this, OperationState.Read);
		}
		
		public virtual void SetDBdata()
		{
			// Обновляем внутренние данные объекта, чтобы они соответствовали свойствам класса.
			InitPropertyFunc(ref this.currient_row, this, OperationState.Write);
			// Посылаем на сервер изменения
			a_source.Update(this.t_source);
			// Сбрасываем флаг - объект уже находится в базе данных.
			this.new_row_added = false;
		}
		
		public virtual void DeleteDBObjecData()
		{
			this.currient_row.Delete();
			a_source.Update(this.t_source);
		}
		
		/// <summary>
		/// A row inserted by the constructor and never saved with SetDBdata is deleted again on
		/// Dispose, so an abandoned new object leaves nothing in the database.
		/// </summary>
		private void Dispose(bool disposing)
		{
			lock (this)
			{
				if (disposing && this.new_row_added)
				{
					DeleteDBObjecData();
				}
			}
		}
		
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			this.Dispose(true);
		}
	}
}
