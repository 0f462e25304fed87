/*
 * Keeps groups of states in MySQL. Each method opens a fresh connection from the ConnectionInfo
 * app setting and closes it in a finally block. A group is the set of tbl_pre_estados rows sharing
 * a group name: one row per state, plus a null-state row that AltaGrupo adds so a group can exist
 * before it holds states. The list loaders return string DataTables with ID and Lista columns for
 * binding, CargaDatos returns a group's stored states, and the remaining public methods each
 * execute a single insert or delete.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MySql.Data.MySqlClient;

namespace Catalogos
{
    public class CatEstado
    {
        /// <summary>
        /// Returns every state code as ID with its name as Lista, ordered by name. The reader reads
        /// columns by name, so their order in the SELECT does not matter. An empty code table gives
        /// an empty table with both columns.
        /// </summary>
        public DataTable CargaListaEstados()
        {
            String conn = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable dt = new DataTable();

            DataColumn dtColumn = new DataColumn();
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.ColumnName = "ID";
            dt.Columns.Add(dtColumn);

            dtColumn = new DataColumn();
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.ColumnName = "Lista";
            dt.Columns.Add(dtColumn);
            
            string sql = "select des_codigo,des_estado from tbl_pre_statecode order by des_estado";
            MySqlConnection connection = new MySqlConnection(conn);
            MySqlCommand cmd = new MySqlCommand(sql, connection);
            // Open happens before the try, so if it throws there is nothing to close; once the
            // connection is open, the finally closes it even when reading fails.
            connection.Open();
            try
            {
                MySqlDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow dtRow = dt.NewRow();
                    dtRow["ID"] = rd.GetString("des_codigo");
                    dtRow["Lista"] = rd.GetString("des_estado");
                    dt.Rows.Add(dtRow);
                }
                rd.Close();
            }
            finally
            {
                connection.Close();
            }
            return dt;
        }


        /// <summary>
        /// Returns one entry per distinct group name, sorted, with the name as both ID and Lista. A
        /// group that has only its null placeholder row still appears.
        /// </summary>
        public DataTable CargaListaGrupo()
        {
            String conn = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable dt = new DataTable();

            DataColumn dtColumn = new DataColumn();
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.ColumnName = "ID";
            dt.Columns.Add(dtColumn);

            dtColumn = new DataColumn();
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.ColumnName = "Lista";
            dt.Columns.Add(dtColumn);
            string sql = "select distinct des_grupo from tbl_pre_estados order by des_grupo";
            MySqlConnection connection = new MySqlConnection(conn);
            MySqlCommand cmd = new MySqlCommand(sql, connection);
            connection.Open();
            try
            {
                MySqlDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow dtRow = dt.NewRow();
                    dtRow["ID"] = rd.GetString("des_grupo");
                    dtRow["Lista"] = rd.GetString("des_grupo");
                    dt.Rows.Add(dtRow);
                }
                rd.Close();
            }
            finally
            {
                connection.Close();
            }
            return dt;
        }

        /// <summary>
        /// Returns the group's rows as Grupo and Estado without joining tbl_pre_statecode, so
        /// Estado is whatever value AltaEstado stored. The not-null condition drops the placeholder
        /// row, so a newly created group returns an empty table.
        /// </summary>
        public DataTable CargaDatos(string grupo)
        {
            String conn = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable dt = new DataTable();

            DataColumn dtColumn = new DataColumn();
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.ColumnName = "Grupo";
            dt.Columns.Add(dtColumn);

            dtColumn = new DataColumn();
            dtColumn.DataType = System.Type.GetType("System.String");
            dtColumn.ColumnName = "Estado";
            dt.Columns.Add(dtColumn);
            string sql = "select des_grupo,des_estado from tbl_pre_estados where des_grupo=@grupo and des_estado is not null";
            MySqlConnection connection = new MySqlConnection(conn);
            MySqlCommand cmd = new MySqlCommand(sql, connection);
            cmd.Parameters.AddWithValue("@grupo", grupo);
            connection.Open();
            try
            {
                MySqlDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    DataRow dtRow = dt.NewRow();
                    dtRow["Grupo"] = rd.GetString("des_grupo");
                    dtRow["Estado"] = rd.GetString("des_estado");
                    dt.Rows.Add(dtRow);
                }
                rd.Close();
            }
            finally
            {
                connection.Close();
            }
            return dt;
        }

        /// <summary>
        /// Builds the local date as the year, a two-digit month and a two-digit day. Month 11 and
        /// day 7 give "11" and "07", and because the int Year meets a string the + concatenates,
        /// producing the year followed by "1107".
        /// </summary>
        private String CalcularFecha()
        {
            DateTime ahora = DateTime.Now;
            String mes = ahora.Month.ToString();
            if (mes.Length == 1)
                mes = "0" + mes;
            String dia = ahora.Day.ToString();
            if (dia.Length == 1)
                dia = "0" + dia;
            String fecha = ahora.Year + mes + dia;
            return fecha;
        }

        /// <summary>
        /// Builds the local time in 24-hour form as six digits, each part padded to two: 14 h 3 min
        /// 0 s gives "14", "03", "00" and returns "140300".
        /// </summary>
        public String CalcularHora()
        {
            DateTime ahora = DateTime.Now;
            String hora = ahora.Hour.ToString();
            if (hora.Length == 1)
                hora = "0" + hora;
            String min = ahora.Minute.ToString();
            if (min.Length == 1)
                min = "0" + min;
            String seg = ahora.Second.ToString();
            if (seg.Length == 1)
                seg = "0" + seg;
            String tiempo = hora + min + seg;
            return tiempo;
        }

        /// <summary>
        /// Creates a group with no states by inserting the name and a null state. The positional
        /// VALUES list assumes tbl_pre_estados has exactly a group column and a state column, in
        /// that order.
        /// </summary>
        public void AltaGrupo(string grupo)
        {
            String conn = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            String fecha = CalcularFecha();
            String hora = CalcularHora();
            MySqlConnection connection = null;
            MySqlCommand cmd;
            string sql = "";
            try
            {
                sql = "insert into tbl_pre_estados values(@grupo,null)";
                connection = new MySqlConnection(conn);
                cmd = new MySqlCommand(sql, connection);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                // The constructor sits inside the try, so connection may still be null here;
                // closing only when it is set avoids masking the original exception with a null
                // reference.
                if (connection != null) connection.Close();
            }
        }

        /// <summary>
        /// Inserts one group-state pair. Nothing here checks for an existing identical pair, so a
        /// repeat stores another row unless the table rejects it.
        /// </summary>
        public void AltaEstado(string grupo, string estado)
        {
            String conn = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            String fecha = CalcularFecha();
            String hora = CalcularHora();
            MySqlConnection connection = null;
            MySqlCommand cmd;
            string sql = "";
            try
            {
                sql = "insert into tbl_pre_estados values(@grupo,@estado)";
                connection = new MySqlConnection(conn);
                cmd = new MySqlCommand(sql, connection);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                cmd.Parameters.AddWithValue("@estado", estado);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
               if (connection != null) connection.Close();
            }
        }


        /// <summary>
        /// Removes all rows equal to this group and state, so duplicate pairs go together. A null
        /// placeholder never equals a value under SQL =, so the group itself remains after its last
        /// state is deleted.
        /// </summary>
        public void BajaEstado(string grupo, string estado)
        {
            String conn = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            String fecha = CalcularFecha();
            String hora = CalcularHora();
            MySqlConnection connection = null;
            MySqlCommand cmd;
            string sql = "";
            try
            {
                sql = "delete from tbl_pre_estados where des_grupo=@grupo and des_estado=@estado";
                connection = new MySqlConnection(conn);
                cmd = new MySqlCommand(sql, connection);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                cmd.Parameters.AddWithValue("@estado", estado);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (connection != null) connection.Close();
            }
        }

        /// <summary>
        /// Returns true as soon as any non-null state row exists for the group. It returns false
        /// for an unknown group or for one holding only its placeholder, so the answer tells
        /// whether EliminarGrupo would discard states.
        /// </summary>
        public bool ExisteEstadoEnGrupo(string grupo)
        {
            String conn = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            MySqlConnection connection = null;
            MySqlCommand cmd;
            string sql = "";
            bool existe = false;
            try
            {
                sql = "select * from tbl_pre_estados where des_grupo=@grupo and des_estado is not null";
                connection = new MySqlConnection(conn);
                cmd = new MySqlCommand(sql, connection);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                connection.Open();
                MySqlDataReader rd = cmd.ExecuteReader();
                while (rd.Read())
                {
                    existe = true;
                }
                rd.Close();
            }
            finally
            {
                if (connection != null) connection.Close();
            }
            return existe;
        }

        /// <summary>
        /// Deletes by group name alone, removing the placeholder together with all of the group's
        /// states, so the group disappears from CargaListaGrupo.
        /// </summary>
        public void EliminarGrupo(string grupo)
        {
            String conn = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            String fecha = CalcularFecha();
            String hora = CalcularHora();
            MySqlConnection connection = null;
            MySqlCommand cmd;
            string sql = "";
            try
            {
                sql = "delete from tbl_pre_estados where des_grupo=@grupo";
                connection = new MySqlConnection(conn);
                cmd = new MySqlCommand(sql, connection);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                connection.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (connection != null) connection.Close();
            }
        }
    }
}
