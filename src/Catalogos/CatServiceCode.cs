/*
 * Reads and edits tbl_pre_sc, a MySQL table of group and service-code pairs, and returns lists as
 * string-column DataTables for binding. A group is created as a row whose code is null, so the
 * code readers filter on des_sc is not null to hide those placeholder rows, while CargaListaGrupo
 * still lists every group. Each public method opens its own connection from the ConnectionInfo app
 * setting and closes it in a finally block, so calls share no state and can come in any order.
 * EliminarGrupo removes every row of a group, codes included, and ExisteSCEnGrupo reports whether
 * any code rows remain.
 */
using System;
using System.Data;
using System.Configuration;
using MySql.Data.MySqlClient;

namespace Catalogos
{
    /// <summary>
    /// Holds no fields, so an instance carries nothing from one call to the next.
    /// </summary>
    public class CatServiceCode
    {

        /// <summary>
        /// Returns one row per service code, with ID holding the code and Lista its description,
        /// sorted by description. Codes from every group are included and there is no distinct, so
        /// a code stored in two groups appears twice.
        /// </summary>
        public  DataTable CargaListaSC()
        {
            // The setting is read on every call, so a changed value takes effect on the next call.
            // A missing key gives null, and ToString then throws before any connection is opened.
            string sConnectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable dt = new DataTable();
            // The ID/Lista column pair gives callers a value column and a display column.
            DataColumn columna = new DataColumn();
            columna.DataType = Type.GetType("System.String");
            columna.ColumnName = "ID";
            dt.Columns.Add(columna);
            columna = new DataColumn();
            columna.DataType = Type.GetType("System.String");
            columna.ColumnName = "Lista";
            dt.Columns.Add(columna);
            string strQuery;
            strQuery = "select des_sc,des_descripcion from tbl_pre_sc where des_sc is not null order by des_descripcion";

            MySqlConnection objConnection = new MySqlConnection(sConnectionString);
            MySqlCommand objCommand = new MySqlCommand(strQuery, objConnection);
            // The connection is opened before the try, so if Open fails there is nothing to close
            // and the exception goes straight to the caller.
            objConnection.Open();

            try
            {
                MySqlDataReader objReader = objCommand.ExecuteReader();

                DataRow fila;
                while (objReader.Read())
                {
                    fila = dt.NewRow();
                    // Columns are read by name, so these strings must match the names selected in
                    // the query.
                    fila["ID"] = objReader.GetString("des_sc");
                    fila["Lista"] = objReader.GetString("des_descripcion");
                    dt.Rows.Add(fila);
                }

                objReader.Close();
            }
            finally
            {
                // Closing in finally releases the connection even when reading throws.
                objConnection.Close();
            }
            return dt;
        }
        /// <summary>
        /// Lists each group once, with ID and Lista both holding the group name, including groups
        /// that so far have only their null-code placeholder row. For example, rows (A,x), (A,y)
        /// and (B,null) give the list A, B.
        /// </summary>
        public DataTable CargaListaGrupo()
        {
            string sConnectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable dt = new DataTable();
            DataColumn columna = new DataColumn();
            columna.DataType = Type.GetType("System.String");
            columna.ColumnName = "ID";
            dt.Columns.Add(columna);
            columna = new DataColumn();
            columna.DataType = Type.GetType("System.String");
            columna.ColumnName = "Lista";
            dt.Columns.Add(columna);
            string strQuery;
            strQuery = "select distinct des_grupo from tbl_pre_sc order by des_grupo";

            MySqlConnection objConnection = new MySqlConnection(sConnectionString);
            MySqlCommand objCommand = new MySqlCommand(strQuery, objConnection);
            objConnection.Open();

            try
            {
                MySqlDataReader objReader = objCommand.ExecuteReader();

                DataRow fila;
                while (objReader.Read())
                {
                    fila = dt.NewRow();
                    fila["ID"] = objReader.GetString("des_grupo");
                    fila["Lista"] = objReader.GetString("des_grupo");
                    dt.Rows.Add(fila);
                }

                objReader.Close();
            }
            finally
            {
                objConnection.Close();
            }
            return dt;
        }

        /// <summary>
        /// Returns the non-null codes of one group under the headers Grupo and Service Code. An
        /// unknown or empty group name gives an empty table, not an error.
        /// </summary>
        public DataTable CargaDatos( string grupo)
        {
            string sConnectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable dt = new DataTable();
            DataColumn columna = new DataColumn();
            columna.DataType = Type.GetType("System.String");
            columna.ColumnName = "Grupo";
            dt.Columns.Add(columna);
            columna = new DataColumn();
            columna.DataType = Type.GetType("System.String");
            columna.ColumnName = "Service Code";
            dt.Columns.Add(columna);
            string strQuery;
            strQuery = "select des_grupo,des_sc from tbl_pre_sc where des_grupo=@grupo and des_sc is not null";

            MySqlConnection objConnection = new MySqlConnection(sConnectionString);
            MySqlCommand objCommand = new MySqlCommand(strQuery, objConnection);
            // The group is passed as a parameter, so quotes in a group name are matched literally
            // instead of changing the query text.
            objCommand.Parameters.AddWithValue("@grupo", grupo);
            objConnection.Open();

            try
            {
                MySqlDataReader objReader = objCommand.ExecuteReader();

                DataRow fila;
                while (objReader.Read())
                {
                    fila = dt.NewRow();
                    fila["Grupo"] = objReader.GetString("des_grupo");
                    fila["Service Code"] = objReader.GetString("des_sc");
                    dt.Rows.Add(fila);
                }

                objReader.Close();
            }
            finally
            {
                objConnection.Close();
            }
            return dt;
        }
        /// <summary>
        /// Builds the current local date as the four-digit year, a two-digit month and a two-digit
        /// day. For month 3 and day 7, the parts become "03" and "07". The length check is enough
        /// for padding because a month or day never has more than two digits.
        /// </summary>
        private string CalcularFecha()
        {
            DateTime ahora = DateTime.Now;
            string mes, dia, fecha;
            mes = ahora.Month.ToString();
            if (mes.Length == 1)
                mes = "0" + mes;
            dia = ahora.Day.ToString();
            if (dia.Length == 1)
                dia = "0" + dia;
            fecha = ahora.Year.ToString() + mes + dia;
            return fecha;
        }
        /// <summary>
        /// Builds the current local time as HHmmss on a 24-hour clock. For 9:05:30, the parts are
        /// "09", "05" and "30", giving "090530". All three parts come from one DateTime.Now value,
        /// so the digits cannot straddle a second boundary.
        /// </summary>
        public string CalcularHora()
        {
            DateTime ahora = DateTime.Now;
            string hora, minuto, segundo;
            hora = ahora.Hour.ToString();
            if (hora.Length == 1)
                hora = "0" + hora;
            minuto = ahora.Minute.ToString();
            if (minuto.Length == 1)
                minuto = "0" + minuto;
            segundo = ahora.Second.ToString();
            if (segundo.Length == 1)
                segundo = "0" + segundo;
            return hora + minuto + segundo;

        }
        /// <summary>
        /// Creates a group by inserting a row with a null service code. This placeholder is what
        /// lets CargaListaGrupo list the group before it has any codes. No existence check is made,
        /// so whether a repeat call adds a second placeholder depends on the table's keys.
        /// </summary>
        public void AltaGrupo(string grupo)
        {
            string sConnectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            // The connection stays null until it is assigned inside the try, so the finally block
            // can tell whether one was created.
            MySqlConnection objConnection = null;
            MySqlCommand objCommand;
            string consulta = "";
            try
            {
                // The insert has no column list, so it relies on the table having exactly two
                // columns, group first and code second.
                consulta = "insert into tbl_pre_sc values(@grupo,null)";

                objConnection = new MySqlConnection(sConnectionString);
                objCommand = new MySqlCommand(consulta, objConnection);
                objCommand.Parameters.AddWithValue("@grupo", grupo);
                objConnection.Open();
                objCommand.ExecuteNonQuery();
            }
            finally
            {
                if (objConnection != null) objConnection.Close();
            }
        }
        /// <summary>
        /// Adds one code to a group as its own row. The placeholder row stays, so a group with
        /// codes has one null row plus one row per code. A repeated pair is not checked here.
        /// </summary>
        public void AltaSC(string grupo,string sc)
        {
            string sConnectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            MySqlConnection objConnection = null;
            MySqlCommand objCommand;
            string consulta = "";

            try
            {
                consulta = "insert into tbl_pre_sc values(@grupo,@sc)";

                objConnection = new MySqlConnection(sConnectionString);
                objCommand = new MySqlCommand(consulta, objConnection);
                objCommand.Parameters.AddWithValue("@grupo", grupo);
                objCommand.Parameters.AddWithValue("@sc", sc);
                objConnection.Open();
                objCommand.ExecuteNonQuery();
            }
            finally
            {
                if (objConnection != null) objConnection.Close();
            }
        }
        public void BajaSC(string grupo, string sc)
        {
            string sConnectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            MySqlConnection objConnection = null;
            MySqlCommand objCommand;
            string consulta = "";

            try
            {
                consulta = "delete from tbl_pre_sc where des_grupo=@grupo and des_sc=@sc";

                objConnection = new MySqlConnection(sConnectionString);
                objCommand = new MySqlCommand(consulta, objConnection);
                objCommand.Parameters.AddWithValue("@grupo", grupo);
                objCommand.Parameters.AddWithValue("@sc", sc);
                objConnection.Open();
                objCommand.ExecuteNonQuery();
            }
            finally
            {
                if (objConnection != null) objConnection.Close();
            }
        }
        /// <summary>
        /// Returns true when the group has at least one non-null code. The loop only sets the flag,
        /// so every matching row is read even though the answer is known after the first one.
        /// </summary>
        public Boolean ExisteSCEnGrupo(string grupo)
        {
            string sConnectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            MySqlConnection objConnection = null;
            MySqlCommand objCommand;
            string consulta = "";
            bool estado = false;
            try
            {
                consulta = "select * from tbl_pre_sc where des_grupo=@grupo and des_sc is not null";

                objConnection = new MySqlConnection(sConnectionString);
                objCommand = new MySqlCommand(consulta, objConnection);
                objCommand.Parameters.AddWithValue("@grupo", grupo);
                objConnection.Open();
                MySqlDataReader objReader = objCommand.ExecuteReader();
                while (objReader.Read())
                {
                    estado = true;
                }
                objReader.Close();
            }
            finally
            {
                if (objConnection != null) objConnection.Close();
            }
            return estado;
        }
        /// <summary>
        /// Deletes every row of the group, placeholder and codes alike, so CargaListaGrupo no
        /// longer lists it. It does not check for codes itself; callers that want to remove only
        /// empty groups call ExisteSCEnGrupo first.
        /// </summary>
        public void EliminarGrupo(string grupo)
        {
            string sConnectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            MySqlConnection objConnection = null;
            MySqlCommand objCommand;
            string consulta = "";

            try
            {
                consulta = "delete from tbl_pre_sc where des_grupo=@grupo";

                objConnection = new MySqlConnection(sConnectionString);
                objCommand = new MySqlCommand(consulta, objConnection);
                objCommand.Parameters.AddWithValue("@grupo", grupo);
                objConnection.Open();
                objCommand.ExecuteNonQuery();
            }
            finally
            {
                if (objConnection != null) objConnection.Close();
            }
        }

    }
}
