/*
 * Reads and writes card-list data in MySQL: list names of type Tarjetas, the card rows of one
 * list, single-card inserts and deletes, and an action log stamped with date and time. Each method
 * reads the ConnectionInfo app setting, opens its own connection and closes it in finally, so
 * calls share no state. Rows come back as DataTables of string columns ready for binding. The page
 * deletes a card before inserting it, which keeps one row per list and card.
 */
using MySql.Data.MySqlClient;
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using System.Data.Linq;
using System.Web.UI.WebControls;
using System.Data;
using System.Web;
using System.Web.UI;
using Seltatix;


namespace Terminales
{
    /// <summary>
    /// Has no fields; the pages create a new instance in each handler just to call its methods.
    /// </summary>
    public class CatTarjetas
    {


        /// <summary>
        /// Returns one row per list whose des_tipo is Tarjetas, ordered by des_listaid. The ID,
        /// Lista and Tipo columns feed the page's drop-down, with ID as the value and Lista as the
        /// text.
        /// </summary>
        public DataTable CargaListaTarjetas()
        {

            string connString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();

            DataTable dt = new DataTable();

            // Columns are declared as strings up front, so the table keeps its schema even when
            // the query returns no rows.
            DataColumn cType = new DataColumn();
            cType.DataType = System.Type.GetType("System.String");
            cType.ColumnName = "ID";
            dt.Columns.Add(cType);

            cType = new DataColumn();
            cType.DataType = System.Type.GetType("System.String");
            cType.ColumnName = "Lista";
            dt.Columns.Add(cType);

            cType = new DataColumn();
            cType.DataType = System.Type.GetType("System.String");
            cType.ColumnName = "Tipo";
            dt.Columns.Add(cType);


            string strSQL = "select des_listaid,des_listaname,des_tipo from tbl_cel_lista where des_tipo='Tarjetas' order by des_listaid";

            MySqlConnection con = new MySqlConnection(connString);
            MySqlCommand cmd = new MySqlCommand(strSQL, con);
            con.Open();
            try
            {
                MySqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    DataRow dr = dt.NewRow();

                    dr["ID"] = reader.GetString("des_listaid");
                    dr["Lista"] = reader.GetString("des_listaname");
                    dr["Tipo"] = reader.GetString("des_tipo");

                    dt.Rows.Add(dr);
                }
                reader.Close();
            }
            finally
            {
                con.Close();
            }

            return dt;

        }

        /// <summary>
        /// Loads the cards of one list, matched by name in des_lista, into Lista, Tarjeta and
        /// Accion columns. lista is passed as a parameter rather than placed in the SQL text.
        /// </summary>
        public DataTable CargaTarjetas(string lista)
        {

            string connString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();

            DataTable dt = new DataTable();

            DataColumn cType = new DataColumn();
            cType.DataType = System.Type.GetType("System.String");
            cType.ColumnName = "Lista";
            dt.Columns.Add(cType);

            cType = new DataColumn();
            cType.DataType = System.Type.GetType("System.String");
            cType.ColumnName = "Tarjeta";
            dt.Columns.Add(cType);

            cType = new DataColumn();
            cType.DataType = System.Type.GetType("System.String");
            cType.ColumnName = "Accion";
            dt.Columns.Add(cType);


            string strSQL = "select des_lista,des_tarjeta,des_accion from tbl_tar_tarjetas where des_lista=@lista";

            MySqlConnection con = new MySqlConnection(connString);
            MySqlCommand cmd = new MySqlCommand(strSQL, con);
            cmd.Parameters.AddWithValue("@lista", lista);
            con.Open();
            try
            {
                MySqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    DataRow dr = dt.NewRow();

                    dr["Lista"] = reader.GetString("des_lista");
                    dr["Tarjeta"] = reader.GetString("des_tarjeta");
                    dr["Accion"] = reader.GetString("des_accion");

                    dt.Rows.Add(dr);
                }
                reader.Close();
            }
            finally
            {
                con.Close();
            }

            return dt;

        }
        /// <summary>
        /// Inserts one row with values in the positional order lista, tarjeta, accion, so the
        /// table's column order must match.
        /// </summary>
        public void GuardarTarjetas(string tarjeta, string lista, string accion, string usuario)
        {
            string connString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();

            string strFecha = CalcularFecha();
            string strHora = CalcularHora();


            MySqlConnection con = null;

            try
            {


                string strSQL = "insert into tbl_tar_tarjetas values(@lista,@tarjeta,@accion)";

                con = new MySqlConnection(connString);
                MySqlCommand cmd = new MySqlCommand(strSQL, con);
                cmd.Parameters.AddWithValue("@lista", lista);
                cmd.Parameters.AddWithValue("@tarjeta", tarjeta);
                cmd.Parameters.AddWithValue("@accion", accion);
                con.Open();

                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (con != null) con.Close();
            }
        }


        /// <summary>
        /// Removes every row for this list and card pair. A pair that is absent affects zero rows
        /// and raises no error.
        /// </summary>
        public void EliminarTarjeta(string tarjeta, string lista)
        {
            string connString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();

            string strFecha = CalcularFecha();
            string strHora = CalcularHora();


            MySqlConnection con = null;

            try
            {


                string strSQL = "delete from tbl_tar_tarjetas where des_lista=@lista and des_tarjeta=@tarjeta";

                con = new MySqlConnection(connString);
                MySqlCommand cmd = new MySqlCommand(strSQL, con);
                cmd.Parameters.AddWithValue("@lista", lista);
                cmd.Parameters.AddWithValue("@tarjeta", tarjeta);
                con.Open();

                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (con != null) con.Close();
            }
        }

        /// <summary>
        /// Builds yyyyMMdd with a four-digit year, so month 3, day 7 gives the year followed by
        /// 0307. Reglas uses a two-digit year instead.
        /// </summary>
        private string CalcularFecha()
        {
            DateTime ahora = DateTime.Now;
            string month = ahora.Month.ToString();
            if (month.Length == 1)
                month = "0" + month;

            string day = ahora.Day.ToString();
            if (day.Length == 1)
                day = "0" + day;


            string fecha = ahora.Year.ToString() + month + day;

            return fecha;
        }

        /// <summary>
        /// Builds HHmmss on a 24-hour clock with each part padded by hand, so 9:05:03 PM gives
        /// 210503.
        /// </summary>
        public string CalcularHora()
        {
            DateTime ahora = DateTime.Now;
            string hour = ahora.Hour.ToString();
            if (hour.Length == 1)
                hour = "0" + hour;

            string min = ahora.Minute.ToString();
            if (min.Length == 1)
                min = "0" + min;

            string sec = ahora.Second.ToString();
            if (sec.Length == 1)
                sec = "0" + sec;

            return hour + min + sec;
        }


        /// <summary>
        /// Appends a log row with lista, tarjeta, accion, usuario and the date and time from
        /// CalcularFecha and CalcularHora, in that positional order.
        /// </summary>
        public void GuardarLog(string tarjeta, string lista, string accion, string usuario)
        {

            string connString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();

            string strFecha = CalcularFecha();
            string strHora = CalcularHora();


            string strSQL = "insert into tbl_tar_log values(@lista,@tarjeta,@accion,@usuario,@fecha,@hora)";

            MySqlConnection con = new MySqlConnection(connString);
            MySqlCommand cmd = new MySqlCommand(strSQL, con);
            cmd.Parameters.AddWithValue("@lista", lista);
            cmd.Parameters.AddWithValue("@tarjeta", tarjeta);
            cmd.Parameters.AddWithValue("@accion", accion);
            cmd.Parameters.AddWithValue("@usuario", usuario);
            cmd.Parameters.AddWithValue("@fecha", strFecha);
            cmd.Parameters.AddWithValue("@hora", strHora);

            try
            {
                con.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                con.Close();
            }



        }



    }
}
