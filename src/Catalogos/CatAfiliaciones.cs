/*
 * Reads and writes the MySQL table tbl_pre_afiliaciones, which holds group and affiliation pairs.
 * A group added with no affiliation is stored as a row whose affiliation is null. Each public
 * method reads the connection string from the "ConnectionInfo" app setting, opens its own
 * connection, runs a parameterized statement and closes the connection in a finally block. The
 * read methods copy reader rows into a new DataTable of string columns. No state is kept between
 * calls, so the methods can be called in any order.
 */
using System;
using System.Data;
using System.Configuration;
using MySql.Data.MySqlClient;

namespace Catalogos
{

    public class CatAfiliaciones
    {
        /// <summary>
        /// Returns one row per non-null affiliation of the given group, with columns Grupo and
        /// Afiliacion, in whatever order MySQL returns them since the query has no ORDER BY. An
        /// unknown group, or one holding only its null placeholder row, gives an empty table.
        /// </summary>
        public DataTable CargaDatos(string grupo)
        {
            // If the "ConnectionInfo" key is missing, the indexer yields null and ToString throws
            // a NullReferenceException before any database work starts.
            string connectionInfo = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable dt = new DataTable();
            DataColumn dc;
            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "Grupo";
            dt.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "Afiliacion";
            dt.Columns.Add(dc);
        
            // The "is not null" filter drops the placeholder row written by AltaGrupo. It also
            // means GetString below is never handed a null affiliation.
            string sQuery = "select des_grupo,des_afiliacion from tbl_pre_afiliaciones where des_grupo=@grupo and des_afiliacion is not null";
            MySqlConnection cnn = new MySqlConnection(connectionInfo);
            MySqlCommand myCommand = new MySqlCommand(sQuery, cnn);
            myCommand.Parameters.AddWithValue("@grupo", grupo);
            cnn.Open();
            try
            {
                MySqlDataReader resultado = myCommand.ExecuteReader();
                while (resultado.Read())
                {
                    DataRow dr = dt.NewRow();
                    dr["Grupo"] = resultado.GetString("des_grupo");
                    dr["Afiliacion"] = resultado.GetString("des_afiliacion");
                    dt.Rows.Add(dr);
                }
                // The reader is closed before the finally block closes the connection. If Read
                // throws, the finally block still closes the connection.
                resultado.Close();
            }
            finally
            {
                cnn.Close();
            }
            return dt;
        }
        /// <summary>
        /// Lists each distinct group name once, sorted. The name is stored in both ID and Lista so
        /// the table can bind as both the value and the text of a list. Groups that hold only the
        /// null placeholder row are included, because this query has no null filter.
        /// </summary>
        public DataTable CargaListaGrupo() {
            string connectionInfo = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable dt = new DataTable();
            DataColumn dc;
            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "ID";
            dt.Columns.Add(dc);
            dc = new DataColumn();
            dc.DataType = System.Type.GetType("System.String");
            dc.ColumnName = "Lista";
            dt.Columns.Add(dc);
        
            string sQuery = "select distinct des_grupo from tbl_pre_afiliaciones order by des_grupo";
            MySqlConnection cnn = new MySqlConnection(connectionInfo);
            MySqlCommand myCommand = new MySqlCommand(sQuery, cnn);
            cnn.Open();
            try
            {
                MySqlDataReader resultado = myCommand.ExecuteReader();
                while (resultado.Read())
                {
                    DataRow dr = dt.NewRow();
                    dr["ID"] = resultado.GetString("des_grupo");
                    dr["Lista"] = resultado.GetString("des_grupo");
                    dt.Rows.Add(dr);
                }
                resultado.Close();
            }
            finally
            {
                cnn.Close();
            }
            return dt;
        }

        /// <summary>
        /// Builds today's local date as yyyyMMdd. For example, month 3 and day 5 become "03" and
        /// "05", giving the four-digit year followed by "0305".
        /// </summary>
        private string CalcularFecha()
        {
            System.DateTime ahora = System.DateTime.Now;
            string mes = ahora.Month.ToString();
            // Month and day are padded to two digits by hand so that the string always has
            // fixed-width fields.
            if (mes.Length == 1)
                mes = "0" + mes;
            string dia = ahora.Day.ToString();
            if (dia.Length == 1)
                dia = "0" + dia;
            string fecha = ahora.Year.ToString() + mes + dia;
            return fecha;
        }
        /// <summary>
        /// Builds the local time as HHmmss on a 24-hour clock. For example, 9:05:07 gives "09",
        /// "05" and "07", joined as "090507".
        /// </summary>
        public string CalcularHora()
        {
            System.DateTime ahora = System.DateTime.Now;
            string hora = ahora.Hour.ToString();
            if (hora.Length == 1)
                hora = "0" + hora;
            string minutos = ahora.Minute.ToString();
            if (minutos.Length == 1)
                minutos = "0" + minutos;
            string segundos = ahora.Second.ToString();
            if (segundos.Length == 1)
                segundos = "0" + segundos;
            return hora + minutos + segundos;
        }

        /// <summary>
        /// Deletes every row whose des_tarjeta equals cuenta, then inserts one new row. The two
        /// statements run on separate connections with no transaction. If the insert fails, the
        /// delete has already taken effect.
        /// </summary>
        public void GuardarCuenta(string cuenta, string afiliacion, string monto)
        {
            string connectionInfo = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();


            MySqlConnection cnn = null;
            MySqlCommand myCommand;
            string sQuery = "";
            try
            {
                sQuery = "delete from tbl_pre_afiliaciones where des_tarjeta=@cuenta";
                cnn = new MySqlConnection(connectionInfo);
                myCommand = new MySqlCommand(sQuery, cnn);
                myCommand.Parameters.AddWithValue("@cuenta", cuenta);
                cnn.Open();
                myCommand.ExecuteNonQuery();
                // The first connection is closed here because cnn is reassigned on the next lines,
                // and the finally block can only close the connection that cnn holds last.
                cnn.Close();
                sQuery = "insert into tbl_pre_afiliaciones values(@cuenta,@afiliacion,@monto)";
                cnn = new MySqlConnection(connectionInfo);
                myCommand = new MySqlCommand(sQuery, cnn);
                myCommand.Parameters.AddWithValue("@cuenta", cuenta);
                myCommand.Parameters.AddWithValue("@afiliacion", afiliacion);
                myCommand.Parameters.AddWithValue("@monto", monto);
                cnn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                // cnn is still null if building the first connection threw, so the null check
                // keeps the finally block from throwing a second exception.
                if (cnn != null) cnn.Close();
            }
        }
        /// <summary>
        /// Removes every row whose des_tarjeta equals cuenta. If no row matches, the statement
        /// simply affects zero rows and raises no error.
        /// </summary>
        public void EliminarCuenta(string cuenta)
        {
            string connectionInfo = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();


            MySqlConnection cnn = null;
            MySqlCommand myCommand;
            string sQuery = "";
            try
            {
                sQuery = "delete from tbl_pre_afiliaciones where des_tarjeta=@cuenta";
                cnn = new MySqlConnection(connectionInfo);
                myCommand = new MySqlCommand(sQuery, cnn);
                myCommand.Parameters.AddWithValue("@cuenta", cuenta);
                cnn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Inserts the group with a null affiliation. That placeholder row makes the group appear
        /// in CargaListaGrupo, while CargaDatos and ExisteAfiliacionEnGrupo skip it. Nothing here
        /// checks whether the group already exists.
        /// </summary>
        public void AltaGrupo(string grupo)
        {
            string connectionInfo = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();


            MySqlConnection cnn = null;
            MySqlCommand myCommand;
            string sQuery = "";
            try
            {
                sQuery = "insert into tbl_pre_afiliaciones values(@grupo,null)";
                cnn = new MySqlConnection(connectionInfo);
                myCommand = new MySqlCommand(sQuery, cnn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                cnn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (cnn != null) cnn.Close();
            }
        }
        /// <summary>
        /// Adds one group and affiliation pair. The group's null placeholder row, if there is one,
        /// is left in place.
        /// </summary>
        public void AltaAfiliacion(string grupo,string afiliacion)
        {
            string connectionInfo = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();


            MySqlConnection cnn = null;
            MySqlCommand myCommand;
            string sQuery = "";
            try
            {
                sQuery = "insert into tbl_pre_afiliaciones values(@grupo,@afiliacion)";
                cnn = new MySqlConnection(connectionInfo);
                myCommand = new MySqlCommand(sQuery, cnn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                myCommand.Parameters.AddWithValue("@afiliacion", afiliacion);
                cnn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (cnn != null) cnn.Close();
            }
        }
        /// <summary>
        /// Deletes rows that match both group and affiliation. The null placeholder row is never
        /// matched, because an equality comparison with null is never true in SQL.
        /// </summary>
        public void BajaAfiliacion(string grupo, string afiliacion) {
            string connectionInfo = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();


            MySqlConnection cnn = null;
            MySqlCommand myCommand;
            string sQuery = "";
            try
            {
                sQuery = "delete from tbl_pre_afiliaciones where des_grupo=@grupo and des_afiliacion=@afiliacion";
                cnn = new MySqlConnection(connectionInfo);
                myCommand = new MySqlCommand(sQuery, cnn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                myCommand.Parameters.AddWithValue("@afiliacion", afiliacion);
                cnn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (cnn != null) cnn.Close();
            }
        }

        /// <summary>
        /// Returns true when the group has at least one non-null affiliation. The flag is set on
        /// the first row read, and the loop then reads through the remaining matches without
        /// changing it.
        /// </summary>
        public bool ExisteAfiliacionEnGrupo(string grupo)
        {
            string connectionInfo = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();

            MySqlConnection cnn = null;
            MySqlCommand myCommand;
            string sQuery = "";
            bool afiliaciones = false;
            try
            {
                sQuery = "select * from tbl_pre_afiliaciones where des_grupo=@grupo and des_afiliacion is not null";
                cnn = new MySqlConnection(connectionInfo);
                myCommand = new MySqlCommand(sQuery, cnn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                cnn.Open();
                MySqlDataReader resultado = myCommand.ExecuteReader();
                while (resultado.Read())
                {
                    afiliaciones = true;
                }
                resultado.Close();
            }
            finally
            {
                if (cnn != null) cnn.Close();

            }
            return afiliaciones;
        }
        /// <summary>
        /// Deletes every row of the group, including the null placeholder and all of its
        /// affiliations.
        /// </summary>
        public void EliminarGrupo(string grupo)
        {
            string connectionInfo = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();

            MySqlConnection cnn = null;
            MySqlCommand myCommand;
            string sQuery = "";
            try
            {
                sQuery = "delete from tbl_pre_afiliaciones where des_grupo=@grupo";
                cnn = new MySqlConnection(connectionInfo);
                myCommand = new MySqlCommand(sQuery, cnn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                cnn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (cnn != null) cnn.Close();
            }
        }
    }
}
