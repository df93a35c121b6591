// Example of calling SyveRen's per-department ANI transformation editor (EditTransformAni) from
// another program. Usage: EditTransformAniExample "<connection string>" [department id, default 1]
using System;
using System.Data.SqlClient;
using System.Windows.Forms;
using SyveRen;

static class Program
{
	[STAThread]
	static void Main(string[] args)
	{
		if (args.Length == 0)
		{
			MessageBox.Show("EditTransformAniExample \"<строка подключения>\" [номер отдела]");
			return;
		}
		int depid = args.Length > 1 ? int.Parse(args[1]) : 1;
		using (SqlConnection conn = new SqlConnection(args[0]))
		{
			// EditTransformAni expects an open connection.
			conn.Open();
			Application.EnableVisualStyles();
			Application.Run(new EditTransformAni(conn, depid));
		}
	}
}
