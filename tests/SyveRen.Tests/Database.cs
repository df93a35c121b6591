/*
 * Serves as the fixture each test class receives. The constructor starts the SqlServerStub build
 * that matches the test configuration, reads the port the stub reports and opens Connection.
 * Dispose undoes this in reverse. Exec, Scalar and Table all go through Command on that single
 * connection, binding extra arguments as @p0, @p1 and so on.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyveRen.Tests
{
	/// <summary>
	/// A fresh database made from sql/schema.sql, served by the SQL Server stand-in of stubs/ on a
	/// free port, and an open connection to it.
	/// </summary>
	public class Database : IDisposable
	{
		/// <summary>
		/// Computed once per process and shared by every fixture.
		/// </summary>
		public static readonly string Root = FindRoot();
		readonly Process stub;
		/// <summary>
		/// A database file unique to this fixture, removed in Dispose.
		/// </summary>
		readonly string file = Path.Combine(Path.GetTempPath(), "syveren-" + Guid.NewGuid().ToString("N") + ".db");
		public readonly int Port;
		public readonly SqlConnection Connection;

		public Database()
		{
			// A base directory such as ".../bin/Debug/<tfm>/" loses its trailing '/' and yields
			// "Debug", so the stub is taken from the same configuration as the tests.
			string configuration = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/')).Parent.Name;
			string dll = Path.Combine(Root, "stubs", "SqlServerStub", "bin", configuration, "net10.0", "SqlServerStub.dll");
			ProcessStartInfo psi = new ProcessStartInfo("dotnet",
				"\"" + dll + "\" --port 0 --db \"" + file + "\" --script \"" + Path.Combine(Root, "sql", "schema.sql") + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			stub = Process.Start(psi);
			// The first output line must report the port; a closed stream gives "", so the error
			// shows an empty line.
			string line = stub.StandardOutput.ReadLine() ?? "";
			Match m = Regex.Match(line, @"listening on 127\.0\.0\.1:(\d+)");
			if (!m.Success)
				throw new InvalidOperationException("the SQL Server stand-in did not start: " + line);
			Port = int.Parse(m.Groups[1].Value);
			Connection = new SqlConnection(ConnectionString);
			Connection.Open();
		}

		/// <summary>What ConnectionForm makes of the server, database, login and password below.</summary>
		public string ConnectionString
		{
			get { return "Data Source=" + Server + ";Initial Catalog=pbx;User ID=sa;Password=sa"; }
		}

		public string Server
		{
			// SqlClient separates host and port with a comma.
			get { return "127.0.0.1," + Port; }
		}

		public int Exec(string sql, params object[] values)
		{
			return Command(sql, values).ExecuteNonQuery();
		}

		public object Scalar(string sql, params object[] values)
		{
			return Command(sql, values).ExecuteScalar();
		}

		/// <summary>The rows of a query, to compare with what a list shows.</summary>
		public DataTable Table(string sql, params object[] values)
		{
			DataTable t = new DataTable();
			new SqlDataAdapter(Command(sql, values)).Fill(t);
			return t;
		}

		SqlCommand Command(string sql, object[] values)
		{
			SqlCommand cmd = new SqlCommand(sql, Connection);
			for (int i = 0; i < values.Length; i++)
				cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
			return cmd;
		}

		public void Dispose()
		{
			// The connection is closed and the pools are cleared before the kill, so no pooled
			// connection with this string, such as one a form opened, is left on the server.
			Connection.Dispose();
			SqlConnection.ClearAllPools();
			if (!stub.HasExited)
				stub.Kill();
			// Waits for the exit before deleting the file, which the running stub may still hold.
			stub.WaitForExit();
			File.Delete(file);
		}

		static string FindRoot()
		{
			DirectoryInfo d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			// Walks up the directory tree until one contains SyveRen.slnx.
			while (!File.Exists(Path.Combine(d.FullName, "SyveRen.slnx")))
				d = d.Parent;
			return d.FullName;
		}
	}
}
