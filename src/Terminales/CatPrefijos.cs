/*
 * Reads and writes prefix lists and their prefixes in a MySQL database, using the connection
 * string stored under the ConnectionInfo application setting. Each public method opens its own
 * connection, runs one statement and closes the connection in a finally block, so calls share no
 * connection or state. The two load methods copy reader rows into a new DataTable whose columns
 * are all strings. GuardarPrefijos and EliminarPrefijo change tbl_pre_prefijos but do not write
 * any audit row themselves. GuardarLog is a separate call that inserts an audit row stamped with
 * the date and time digit strings built by CalcularFecha and CalcularHora.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Configuration;
using System.Data.Sql;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace Terminales
{
    public class CatPrefijos
    {
        /// <summary>
        /// Returns every row of tbl_cel_lista whose type is exactly 'Prefijos', sorted by
        /// des_listaid, as ID, Lista and Tipo strings; when nothing matches, the table has its
        /// three columns and no rows.
        /// </summary>
        public DataTable CargaListaPrefijos()
        {
            // If the ConnectionInfo key is missing, AppSettings yields null and ToString throws
            // before any database work starts.
            string connection = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            // The DataTable column names, not the database column names, are what callers and
            // bound grids see.
            DataTable list = new DataTable();
            DataColumn column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "ID";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Lista";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Tipo";
            list.Columns.Add(column);            

            string query = "select des_listaid,des_listaname,des_tipo from tbl_cel_lista where des_tipo='Prefijos' order by des_listaid";
            MySqlConnection conn = new MySqlConnection(connection);
            MySqlCommand comm = new MySqlCommand(query, conn);
            // The connection is opened before the try, so a failed Open propagates straight to the
            // caller.
            conn.Open();
            try
            {
                MySqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    DataRow row = list.NewRow();
                    // GetString reads by column name, so the order of columns in the select does
                    // not matter, but a NULL in any of these columns raises an exception and ends
                    // the load.
                    row["ID"] = reader.GetString("des_listaid");
                    row["Lista"] = reader.GetString("des_listaname");
                    row["Tipo"] = reader.GetString("des_tipo");
                    list.Rows.Add(row);
                }
                reader.Close();
            }
            finally
            {
                // Closing in finally returns the connection even when reading throws partway, in
                // which case the caller gets the exception and no table.
                conn.Close();
            }
            return list;

        }

        /// <summary>
        /// Returns the prefixes whose des_lista equals lista exactly, as Lista, Prefijo and Accion
        /// strings; with no order by, rows come in whatever order the server returns.
        /// </summary>
        public DataTable CargaPrefijos(string lista)
        {
            string connection = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable list = new DataTable();
            DataColumn column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Lista";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Prefijo";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Accion";
            list.Columns.Add(column);
            

            string query = "select des_lista,des_prefijo,des_accion from tbl_pre_prefijos where des_lista=@lista";
            MySqlConnection conn = new MySqlConnection(connection);
            MySqlCommand comm = new MySqlCommand(query, conn);
            // Binding @lista as a parameter sends the list name as a value, so quotes or other SQL
            // characters in it are matched literally.
            comm.Parameters.AddWithValue("@lista", lista);
            conn.Open();
            try
            {
                MySqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    DataRow row = list.NewRow();
                    row["Lista"] = reader.GetString("des_lista");
                    row["Prefijo"] = reader.GetString("des_prefijo");
                    row["Accion"] = reader.GetString("des_accion");
                    list.Rows.Add(row);
                }
                reader.Close();
            }
            finally
            {
                conn.Close();
            }
            return list;
        }
        /// <summary>
        /// Inserts one prefix row; the positional VALUES clause assumes tbl_pre_prefijos has
        /// exactly three columns in the order list, prefix, action, and named parameters make the
        /// differing argument order harmless.
        /// </summary>
        public void GuardarPrefijos(string prefijo, string lista, string accion,string usuario)
        {
            string connection = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            String fecha = CalcularFecha();
            String hora = CalcularHora();
            // Starting at null lets the finally block skip Close when the connection was never
            // constructed.
            MySqlConnection conn = null;
            try
            {
                string query = "insert into tbl_pre_prefijos values(@lista,@prefijo,@accion)";
                conn = new MySqlConnection(connection);
                MySqlCommand comm = new MySqlCommand(query, conn);
                comm.Parameters.AddWithValue("@lista", lista);
                comm.Parameters.AddWithValue("@prefijo", prefijo);
                comm.Parameters.AddWithValue("@accion", accion);
                conn.Open();
                // Any database error from the insert propagates to the caller once the finally
                // block has closed the connection.
                comm.ExecuteNonQuery();
            }
            finally
            {
                if (conn != null) conn.Close();
            }

        }

        /// <summary>
        /// Deletes every row matching both the list and the prefix; if none match, zero rows are
        /// affected and no error is raised.
        /// </summary>
        public void EliminarPrefijo(string prefijo, string lista)
        {
            string connection = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            String fecha = CalcularFecha();
            String hora = CalcularHora();
            MySqlConnection conn = null;
            try
            {
                string query = "delete from tbl_pre_prefijos where des_lista=@lista and des_prefijo=@prefijo";
                conn = new MySqlConnection(connection);
                MySqlCommand comm = new MySqlCommand(query, conn);
                comm.Parameters.AddWithValue("@lista", lista);
                comm.Parameters.AddWithValue("@prefijo", prefijo);
                conn.Open();
                comm.ExecuteNonQuery();
            }
            finally
            {
                if (conn != null) conn.Close();
            }

        }



        /// <summary>
        /// Builds the local date as year, two-digit month and two-digit day with no separators; for
        /// example, month 3 and day 7 become "03" and "07" after the year.
        /// </summary>
        private String CalcularFecha()
        {
            System.DateTime ahora = System.DateTime.Now;
            String month = ahora.Month.ToString();
            if (month.Length == 1)
                month = "0" + month;
            String day = ahora.Day.ToString();
            if (day.Length == 1)
                day = "0" + day;
            String fecha = ahora.Year.ToString() + month + day;
            return fecha;
        }

        /// <summary>
        /// Builds the local time as 24-hour HHmmss; 9:05:07 in the morning becomes "090507" and
        /// 21:05:07 becomes "210507".
        /// </summary>
        public String CalcularHora()
        {
            System.DateTime ahora = System.DateTime.Now;
            String hour = ahora.Hour.ToString();
            if (hour.Length == 1)
                hour = "0" + hour;
            String minute = ahora.Minute.ToString();
            if (minute.Length == 1)
                minute = "0" + minute;
            String second = ahora.Second.ToString();
            if (second.Length == 1)
                second = "0" + second;
            String hora = hour + minute + second;
            return hora;
        }

        /// <summary>
        /// Inserts one audit row into tbl_pre_log with list, prefix, action, user, date and time in
        /// that positional order; the date and time come from the local clock at the moment of the
        /// call.
        /// </summary>
        public void GuardarLog(string prefijo, string lista, string accion, string usuario)
        {
            string connection = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            String fecha = CalcularFecha();
            String hora = CalcularHora();
            string query = "insert into tbl_pre_log values(@lista,@prefijo,@accion,@usuario,@fecha,@hora)";
            MySqlConnection conn = new MySqlConnection(connection);
            MySqlCommand comm = new MySqlCommand(query, conn);
            comm.Parameters.AddWithValue("@lista", lista);
            comm.Parameters.AddWithValue("@prefijo", prefijo);
            comm.Parameters.AddWithValue("@accion", accion);
            comm.Parameters.AddWithValue("@usuario", usuario);
            comm.Parameters.AddWithValue("@fecha", fecha);
            comm.Parameters.AddWithValue("@hora", hora);
            // Unlike the load methods, Open is inside the try here, so the finally block also runs
            // when connecting fails.
            try
            {
                conn.Open();
                comm.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }

        }

    }
}
