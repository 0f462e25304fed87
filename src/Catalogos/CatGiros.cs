/*
 * Reads and edits a MySQL catalog of giro codes and of the groups that collect them, and returns
 * query results as DataTables of string columns ready for data binding. Every method reads the
 * "ConnectionInfo" app setting, opens its own connection, runs one parameterized statement (two in
 * GuardarCuenta) and closes the connection in a finally block, so calls share no connection or
 * state. Codes and their descriptions come from tbl_pre_catgiros, and group membership lives in
 * tbl_pre_giros. In tbl_pre_giros, AltaGrupo adds a row with a null giro, and the queries that
 * list members skip rows whose giro is null.
 */
using System;
using System.Linq;
using System.Web;
using MySql.Data.MySqlClient;
using System.Data;

namespace Catalogos
{
    /// <summary>
    /// Has no fields, so callers can create an instance for each use, as the pages do.
    /// </summary>
    public class CatGiros
    {
        /// <summary>
        /// Returns one row per entry of tbl_pre_catgiros sorted by code, with the code in ID and
        /// the description in Lista. An empty catalog yields a table with both columns and no rows.
        /// </summary>
        public DataTable CargaListaGiros()
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();

            DataTable dtListas = new DataTable();
            // The columns are named ID and Lista because list controls bind DataValueField and
            // DataTextField to these names.
            DataColumn dcolumn = new DataColumn();
            dcolumn.DataType = System.Type.GetType("System.String");
            dcolumn.ColumnName = "ID";
            dtListas.Columns.Add(dcolumn);
            dcolumn = new DataColumn();
            dcolumn.DataType = System.Type.GetType("System.String");
            dcolumn.ColumnName = "Lista";
            dtListas.Columns.Add(dcolumn);

            string strQuery = "select des_giro,des_descripcion from tbl_pre_catgiros order by des_giro";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            myConn.Open();
            // The try begins after Open, so a failed Open throws before it. Once the connection is
            // open, the finally closes it even if executing or reading throws.
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    DataRow nrow = dtListas.NewRow();
                    // GetString by column name reads the columns selected above, and a null value
                    // in either column throws instead of being stored.
                    nrow["ID"] = myReader.GetString("des_giro");
                    nrow["Lista"] = myReader.GetString("des_descripcion");
                    dtListas.Rows.Add(nrow);
                }
                myReader.Close();
            }
            finally
            {
                myConn.Close();
            }
            return dtListas;
        }

        /// <summary>
        /// Looks up the description of one giro code. When no row matches it returns the empty
        /// string, and when several match the loop keeps the last one read.
        /// </summary>
        public string ObtenerDescripcion(string giro)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string result = "";
            string myQuery = "select des_descripcion from tbl_pre_catgiros where des_giro=@giro";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(myQuery, myConn);
            myCommand.Parameters.AddWithValue("@giro", giro);
            myConn.Open();
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    result = myReader.GetString(0);
                }
                myReader.Close();
            }
            finally
            {
                myConn.Close();
            }
            return result;
        }

        /// <summary>
        /// Builds the group list from tbl_pre_giros. DISTINCT folds a group's placeholder row and
        /// all its member rows into one entry, so a group appears once even when it has no giros.
        /// </summary>
        public DataTable CargaListaGrupo()
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();

            DataTable dtListas = new DataTable();
            DataColumn dcolumn = new DataColumn();
            dcolumn.DataType = System.Type.GetType("System.String");
            dcolumn.ColumnName = "ID";
            dtListas.Columns.Add(dcolumn);
            dcolumn = new DataColumn();
            dcolumn.DataType = System.Type.GetType("System.String");
            dcolumn.ColumnName = "Lista";
            dtListas.Columns.Add(dcolumn);

            string strQuery = "select distinct des_grupo from tbl_pre_giros order by des_grupo";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            myConn.Open();
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    DataRow nrow = dtListas.NewRow();
                    nrow["ID"] = myReader.GetString("des_grupo");
                    // The group name serves as both value and text, because groups have no
                    // separate description.
                    nrow["Lista"] = myReader.GetString("des_grupo");
                    dtListas.Rows.Add(nrow);
                }
                myReader.Close();
            }
            finally
            {
                myConn.Close();
            }
            return dtListas;
        }

        /// <summary>
        /// Lists the giros assigned to one group. The IS NOT NULL filter drops the placeholder row
        /// that AltaGrupo inserts, so a group with no giros yields an empty table.
        /// </summary>
        public DataTable CargaDatos(String grupo)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();

            DataTable dtGiros = new DataTable();
            DataColumn dcolumn = new DataColumn();
            dcolumn.DataType = System.Type.GetType("System.String");
            dcolumn.ColumnName = "Grupo";
            dtGiros.Columns.Add(dcolumn);
            dcolumn = new DataColumn();
            dcolumn.DataType = System.Type.GetType("System.String");
            dcolumn.ColumnName = "Giro";
            dtGiros.Columns.Add(dcolumn);

            string strQuery = "select des_grupo,des_giro from tbl_pre_giros where des_grupo=@grupo and des_giro is not null";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            myCommand.Parameters.AddWithValue("@grupo", grupo);
            myConn.Open();
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    DataRow nrow = dtGiros.NewRow();
                    nrow["Grupo"] = myReader.GetString("des_grupo");
                    nrow["Giro"] = myReader.GetString("des_giro");
                    dtGiros.Rows.Add(nrow);
                }
                myReader.Close();
            }
            finally
            {
                myConn.Close();
            }
            return dtGiros;
        }

        /// <summary>
        /// Formats the current local date as the year followed by a two-digit month and day. For
        /// month 3 and day 5 the padding gives "03" and "05", so the result ends in "0305".
        /// </summary>
        private string CalcularFecha()
        {
            System.DateTime ahora = System.DateTime.Now;
            string sMes = ahora.Month.ToString();
            // Month.ToString has no leading zero, so one-digit values are padded to keep a fixed
            // width.
            if (sMes.Length == 1)
                sMes = "0" + sMes;

            string sDia = ahora.Day.ToString();
            if (sDia.Length == 1)
                sDia = "0" + sDia;

            string sFecha = ahora.Year.ToString() + sMes + sDia;
            return sFecha;

        }

        /// <summary>
        /// Formats the current local time as a two-digit hour (0 to 23), minute and second with no
        /// separators. Hour 9, minute 5 and second 42 give "090542".
        /// </summary>
        public string CalcularHora()
        {
            System.DateTime ahora = System.DateTime.Now;
            string shora = ahora.Hour.ToString();
            if (shora.Length == 1)
                shora = "0" + shora;

            string sminuto = ahora.Minute.ToString();
            if (sminuto.Length == 1)
                sminuto = "0" + sminuto;

            string ssegundo = ahora.Second.ToString();
            if (ssegundo.Length == 1)
                ssegundo = "0" + ssegundo;

            string sHora = shora + sminuto + ssegundo;
            return sHora;
        }

        /// <summary>
        /// Replaces what is stored for a card by deleting every row whose des_tarjeta matches, then
        /// inserting one row of cuenta, giro and monto. The two statements run on separate
        /// connections with no transaction, so if the insert throws, the delete has already taken
        /// effect.
        /// </summary>
        public void GuardarCuenta(string cuenta,string giro,string monto)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string newupdate = CalcularFecha();
            string updatehora = CalcularHora();

            MySqlConnection myConn = null;
            MySqlCommand myCommand;
            string strQuery = "";
            try
            {
                //Borro si existe el ITEM
                strQuery = "delete from tbl_pre_giros where des_tarjeta=@cuenta";
                myConn = new MySqlConnection(strConnection);
                myCommand = new MySqlCommand(strQuery, myConn);
                myCommand.Parameters.AddWithValue("@cuenta", cuenta);
                myConn.Open();
                myCommand.ExecuteNonQuery();
                // Closes the first connection before myConn is reassigned, because the finally
                // only sees the second one.
                myConn.Close();


                //Guardo el nuevo registro
                strQuery = "insert into tbl_pre_giros values(@cuenta,@giro,@monto)";
                myConn = new MySqlConnection(strConnection);
                myCommand = new MySqlCommand(strQuery, myConn);
                myCommand.Parameters.AddWithValue("@cuenta", cuenta);
                myCommand.Parameters.AddWithValue("@giro", giro);
                myCommand.Parameters.AddWithValue("@monto", monto);
                myConn.Open();
                myCommand.ExecuteNonQuery();

            }
            finally
            {
                if (myConn != null) myConn.Close();
            }
        }

        /// <summary>
        /// Deletes every row of tbl_pre_giros whose des_tarjeta equals cuenta. When nothing
        /// matches, the table is left unchanged.
        /// </summary>
        public void EliminarCuenta(string cuenta)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string newupdate = CalcularFecha();
            string updatehora = CalcularHora();
            MySqlConnection myConn = null;
            MySqlCommand myCommand;
            String strQuery = "";
            try
            {
                //Borro si existe el ITEM
                strQuery = "delete from tbl_pre_giros where des_tarjeta=@cuenta";
                myConn = new MySqlConnection(strConnection);
                myCommand = new MySqlCommand(strQuery, myConn);
                myCommand.Parameters.AddWithValue("@cuenta", cuenta);
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (myConn != null) myConn.Close();
            }

        }


        /// <summary>
        /// Creates a group by inserting its name with a null giro. This is the row CargaListaGrupo
        /// finds for a group that has no members yet. Nothing here checks whether the group already
        /// exists.
        /// </summary>
        public void AltaGrupo(string grupo)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string newupdate = CalcularFecha();
            string updatehora = CalcularHora();
            MySqlConnection myConn = null;
            MySqlCommand myCommand;
            string strQuery = "";
            try
            {
                strQuery = "insert into tbl_pre_giros values(@grupo,null)";
                myConn = new MySqlConnection(strConnection);
                myCommand = new MySqlCommand(strQuery, myConn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (myConn != null) myConn.Close();
            }

        }

        /// <summary>
        /// Adds one giro to a group as a row of group and giro. Nothing here checks for an existing
        /// identical pair.
        /// </summary>
        public void AltaGiro(string grupo,string giro)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string newupdate = CalcularFecha();
            string updatehora = CalcularHora();
            MySqlConnection myConn = null;
            MySqlCommand myCommand;
            string strQuery = "";
            try
            {
                strQuery = "insert into tbl_pre_giros values(@grupo,@giro)";
                myConn = new MySqlConnection(strConnection);
                myCommand = new MySqlCommand(strQuery, myConn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                myCommand.Parameters.AddWithValue("@giro", giro);
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (myConn != null) myConn.Close();
            }

        }


        /// <summary>
        /// Removes a giro from a group by deleting every row that matches both values. The group's
        /// placeholder row has a null giro, which never equals the parameter, so the group itself
        /// stays listed.
        /// </summary>
        public void BajaGiro(string grupo, string giro)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string newupdate = CalcularFecha();
            string updatehora = CalcularHora();
            MySqlConnection myConn = null;
            MySqlCommand myCommand;
            string strQuery = "";
            try
            {
                strQuery = "delete from tbl_pre_giros where des_grupo=@grupo and des_giro=@giro";
                myConn = new MySqlConnection(strConnection);
                myCommand = new MySqlCommand(strQuery, myConn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                myCommand.Parameters.AddWithValue("@giro", giro);
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (myConn != null) myConn.Close();
            }

        }

        /// <summary>
        /// Returns true when the group has at least one row with a non-null giro. The loop reads
        /// every matching row, but the answer depends only on whether the first Read succeeded.
        /// </summary>
        public bool ExisteGiroEnGrupo(String grupo)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            MySqlConnection myConn = null;
            MySqlCommand myCommand;
            string strQuery = "";

            bool existe = false;
            try
            {
                strQuery = "select * from tbl_pre_giros where des_grupo=@grupo and des_giro is not null";
                myConn = new MySqlConnection(strConnection);
                myCommand = new MySqlCommand(strQuery, myConn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                myConn.Open();

                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    existe = true;
                }
                myReader.Close();
            }
            finally
            {
                if (myConn != null) myConn.Close();
            }
            return existe;
        }

        /// <summary>
        /// Deletes every row of the group, both its giros and its null placeholder, so the group
        /// drops out of CargaListaGrupo.
        /// </summary>
        public void EliminarGrupo(String grupo)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string newupdate = CalcularFecha();
            string updatehora = CalcularHora();
            MySqlConnection myConn = null;
            MySqlCommand myCommand;
            string strQuery = "";
            try
            {
                //Borro si existe el ITEM
                strQuery = "delete from tbl_pre_giros where des_grupo=@grupo";
                myConn = new MySqlConnection(strConnection);
                myCommand = new MySqlCommand(strQuery, myConn);
                myCommand.Parameters.AddWithValue("@grupo", grupo);
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                if (myConn != null) myConn.Close();
            }

        }
    }
}
