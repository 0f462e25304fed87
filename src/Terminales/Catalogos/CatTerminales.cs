/*
 * Reads the section catalog and writes and queries an audit log of terminal changes in MySQL, with
 * the connection string taken from the ConnectionInfo application setting. Every method opens its
 * own connection, runs one statement and closes it in a finally block, so no state is kept between
 * calls. GuardarLog stamps each row with the yyyyMMdd and HHmmss strings from CalcularFecha and
 * CalcularHora. ConsultarLog reads rows back for a date range and reformats the stored date and
 * time for display, under headers that show each row as a terminal ID with its previous and new
 * names.
 */
using System;
using System.Data;
using System.Configuration;
using System.Data.Sql;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace Terminales.Catalogos
{
    public class CatTerminales
    {
        /// <summary>
        /// Returns each section as an id and seccion pair, sorted by its description text; an empty
        /// catalog gives a table with columns and no rows.
        /// </summary>
        public DataTable CargaTerminales()
        {
            string connection = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable list = new DataTable();
            DataColumn column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "id";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "seccion";
            list.Columns.Add(column);

            string query = "select cve_seccion,des_seccion from tbl_ter_catalogo order by des_seccion";
            MySqlConnection conn = new MySqlConnection(connection);
            MySqlCommand comm = new MySqlCommand(query, conn);
            // Open sits outside the try, so a connection failure goes straight to the caller.
            conn.Open();
            try
            {
                MySqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    DataRow row = list.NewRow();
                    // Both values are read by column name with GetString, so a NULL in either
                    // column aborts the load with an exception.
                    row["id"] = reader.GetString("cve_seccion");
                    row["seccion"] = reader.GetString("des_seccion");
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
        /// Inserts seven values positionally into tbl_ter_log, so the table's columns must follow
        /// the order ID, previous name, new name, node, user, date, time.
        /// </summary>
        public void GuardarLog(string terminalID, string terminalName, string terminalNameNew, string nodo, string usuario)
        {
            string connection = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            // Date and time are computed when the method runs, not passed in by the caller.
            String fecha = CalcularFecha();
            String hora = CalcularHora();
            string query = "insert into tbl_ter_log values(@terminalID,@terminalName,@terminalNameNew,@nodo,@usuario,@fecha,@hora)";
            MySqlConnection conn = new MySqlConnection(connection);
            MySqlCommand comm = new MySqlCommand(query, conn);
            comm.Parameters.AddWithValue("@terminalID", terminalID);
            comm.Parameters.AddWithValue("@terminalName", terminalName);
            comm.Parameters.AddWithValue("@terminalNameNew", terminalNameNew);
            comm.Parameters.AddWithValue("@nodo", nodo);
            comm.Parameters.AddWithValue("@usuario", usuario);
            comm.Parameters.AddWithValue("@fecha", fecha);
            comm.Parameters.AddWithValue("@hora", hora);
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

        /// <summary>
        /// Same yyyyMMdd construction as in CatPrefijos; padding a one-digit month or day with "0"
        /// keeps every result eight characters long for four-digit years.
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
        /// Returns HHmmss on a 24-hour clock; each part is padded to two digits, so 7:04:09 in the
        /// morning gives "070409".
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
        /// Returns log rows whose fec_fecha lies between fechaini and fechafin, both ends included,
        /// with seven string columns named for display.
        /// </summary>
        public DataTable ConsultarLog(string fechaini, string fechafin)
        {
            string connection = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable list = new DataTable();
            DataColumn column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Terminal ID";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Terminal Anterior";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Terminal Nueva";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Nodo";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Usuario";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Fecha";
            list.Columns.Add(column);
            column = new DataColumn();
            column.DataType = System.Type.GetType("System.String");
            column.ColumnName = "Hora";
            list.Columns.Add(column);

            // Rows are read by column name below, so select * works as long as those names exist,
            // whatever the table's column order.
            string query = "select * from tbl_ter_log where fec_fecha >=@fechaini and fec_fecha <= @fechafin";
            MySqlConnection conn = new MySqlConnection(connection);
            MySqlCommand comm = new MySqlCommand(query, conn);
            // Both bounds are sent as string parameters; how they compare with fec_fecha is
            // decided by the database.
            comm.Parameters.AddWithValue("@fechaini", fechaini);
            comm.Parameters.AddWithValue("@fechafin", fechafin);
            conn.Open();
            try
            {
                MySqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    DataRow row = list.NewRow();
                    row["Terminal ID"] = reader.GetString("des_terminalid");
                    row["Terminal Anterior"] = reader.GetString("des_terminalname");
                    row["Terminal Nueva"] = reader.GetString("des_terminalnew");
                    row["Nodo"] = reader.GetString("des_nodo");
                    row["Usuario"] = reader.GetString("des_usuario");
                    // Keeps the first ten characters of the stored date text, which drops any
                    // trailing time part; a value shorter than ten characters throws.
                    row["Fecha"] = reader.GetString("fec_fecha").Substring(0,10);
                    // Turns an HHmmss value into HH:mm and drops the seconds; "090507" becomes
                    // "09:05", and a value shorter than four characters throws.
                    row["Hora"] = reader.GetString("fec_hora").Substring(0, 2) + ":" + reader.GetString("fec_hora").Substring(2, 2);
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
    }
}
