/*
 * Stores, for each document key djbs, the report file the user last chose, in a SQLite file named
 * dyfadb.s3db in the application start-up folder. Each method opens its own connection for a
 * single statement batch and disposes it on return, so no connection is shared between calls.
 * Reads fall back to the key plus ".fr3" and discard errors. Writes and deletes show errors in a
 * message box instead of throwing.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data.SQLite;

namespace KdWebShell
{
    public class FaManager
    {
        /// <summary>
        /// The path is built from the start-up folder, so the database follows the executable
        /// rather than the current working directory.
        /// </summary>
        static string GetLocalSqliteConnectionString()
        {
            string SQLlink = System.IO.Path.Combine(Application.StartupPath, "dyfadb.s3db");
            string ConnectionString = "Data Source=" + SQLlink + ";";
            return ConnectionString;
        }

        /// <summary>
        /// Returns the stored file for djbs. For example, djbs "XSD" with no row yields "XSD.fr3".
        /// Any failure, such as a missing database or table, also yields that default because the
        /// exception is discarded.
        /// </summary>
        public static string GetLocalFileName(string djbs)
        {
            string ret = djbs + ".fr3";
            try
            {
                string ConnectionString = GetLocalSqliteConnectionString();
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        conn.Open();
                        cmd.CommandText = "select bbwj from dyfa where djbs=@djbs";
                        cmd.Parameters.AddWithValue("@djbs", djbs);
                        // ExecuteScalar returns null when no row matches, so only a found row
                        // replaces the default. A NULL column comes back as DBNull, which ToString
                        // turns into an empty string.
                        object result = cmd.ExecuteScalar();
                        if (result != null)
                        {
                            ret = result.ToString();
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }

        public static void SetLocalDefault(string djbs, string file)
        {
            try
            {
                string ConnectionString = GetLocalSqliteConnectionString();
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        conn.Open();
                        StringBuilder sb = new StringBuilder();
                        // Deleting before inserting in one batch means this method leaves at most
                        // one row per djbs without relying on a unique constraint.
                        sb.Append("delete from dyfa where djbs=@djbs;");
                        sb.Append("insert into dyfa(djbs,bbwj) values(@djbs,@bbwj);");
                        cmd.CommandText = sb.ToString();
                        cmd.Parameters.AddWithValue("@djbs", djbs);
                        cmd.Parameters.AddWithValue("@bbwj", file);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message);
            }
        }

        public static void ClearLocalDefault(string djbs)
        {
            try
            {
                string ConnectionString = GetLocalSqliteConnectionString();
                using (SQLiteConnection conn = new SQLiteConnection(ConnectionString))
                {
                    using (SQLiteCommand cmd = conn.CreateCommand())
                    {
                        conn.Open();
                        StringBuilder sb = new StringBuilder();
                        sb.Append("delete from dyfa where djbs=@djbs;");
                        cmd.CommandText = sb.ToString();
                        cmd.Parameters.AddWithValue("@djbs", djbs);
                        cmd.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error:" + ex.Message);
            }
        }
    }
}
