/*
 * Reads and writes rule rows in a MySQL table and logs each insert and deletion in a second table.
 * The table names, the key column and that column's caption are protected fields, so a subclass
 * can run the same operations on other tables by resetting them in its constructor. Each method
 * reads the ConnectionInfo app setting, opens its own connection and closes it in a finally block.
 * Rule ids are numbered per key value: RegresaIDRegla proposes the next id, AltaRegla inserts with
 * it, and BajaRegla deletes by id and key. Both of those then call GuardarLog, which stamps the
 * log row with the local date and time. ReglasAdicionales splices a key's stored fragments into an
 * XML message, and ConsultarLog reads the log back for a date range.
 */
using System;
using System.Data;
using MySql.Data.MySqlClient;

namespace Catalogos
{
    public class CatFiltros
    {
        /// <summary>
        /// These four fields are pasted into the SQL text rather than bound as parameters, because
        /// table and column names cannot be parameters; they must be set before any method runs.
        /// </summary>
        protected string tabla = "tbl_fil_reglas";
        protected string tablaLog = "tbl_fil_log";
        /// <summary>
        /// Key column: every query filters or orders by it, and the log table holds a column of the
        /// same name, which ConsultarLog reads.
        /// </summary>
        protected string campo = "des_tarjeta";
        /// <summary>
        /// Caption under which the key column appears in both DataTables this class returns.
        /// </summary>
        protected string columna = "Tarjeta";

        /// <summary>
        /// Returns every rule with only the 14 listed fields, all as strings, ordered by key and
        /// then des_idregla; the other fields that AltaRegla stores (accumulated limits, ip, trama
        /// and the rest) are not loaded.
        /// </summary>
        public DataTable CargaDatos()
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            // columnas and campos are parallel arrays: caption i is filled from database column i,
            // so an entry added to one must be added at the same position in the other.
            string[] columnas = { "ID Regla", "Descripcion", columna, "Monto Trans", "Monto", "Giro", "Grupo Giros", "Afiliacion", "Grupo Afiliaciones", "Modo", "Grupo Modos", "Hora Inicio", "Hora Fin", "Usuario" };
            string[] campos = { "des_idregla", "des_descripcion", campo, "des_montotrans", "des_monto", "des_giro", "des_grupogiros", "des_afiliacion", "des_grupoafiliaciones", "des_modo", "des_grupomodos", "des_horai", "des_horaf", "des_usuario" };
            DataTable dtReglas = new DataTable();
            foreach (string nombre in columnas)
            {
                DataColumn dcolumn = new DataColumn();
                dcolumn.DataType = System.Type.GetType("System.String");
                dcolumn.ColumnName = nombre;
                dtReglas.Columns.Add(dcolumn);
            }

            string strQuery = "select * from " + tabla + " order by " + campo + ",des_idregla";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            myConn.Open();
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    DataRow nrow = dtReglas.NewRow();
                    for (int i = 0; i < campos.Length; i++)
                        nrow[columnas[i]] = myReader.GetString(campos[i]);
                    dtReglas.Rows.Add(nrow);
                }
                myReader.Close();
            }
            finally
            {
                myConn.Close();
            }
            return dtReglas;
        }

        /// <summary>
        /// Returns the next free id for a key as the highest existing id plus one: ids 1, 2 and 10
        /// give 11. The cast to unsigned compares ids as numbers rather than as text, so "10"
        /// outranks "9". Ids are counted separately for each key, so two keys can each have a rule
        /// 1.
        /// </summary>
        public string RegresaIDRegla(string llave)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string idregla = "1";
            // max over no rows is null, and ifnull turns it into 0, so the first rule of a key
            // gets 1; an aggregate query always returns one row, so the loop below always
            // overwrites the default.
            string strQuery = "select ifnull(max(cast(des_idregla as unsigned)),0)+1 as num_regla from " + tabla + " where " + campo + "=@llave";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            myCommand.Parameters.AddWithValue("@llave", llave);
            myConn.Open();
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    idregla = myReader.GetString("num_regla");
                }
                myReader.Close();
            }
            finally
            {
                myConn.Close();
            }
            return idregla;
        }

        /// <summary>
        /// Concatenates the des_trama of all the key's rules, in des_idregla order and with no
        /// separator, and inserts the result just before the closing sequence of the message.
        /// </summary>
        public string ReglasAdicionales(string llave, string mensaje)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string reglas = "";
            string strQuery = "select des_trama from " + tabla + " where " + campo + "=@llave order by des_idregla";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            myCommand.Parameters.AddWithValue("@llave", llave);
            myConn.Open();
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    reglas += myReader.GetString("des_trama");
                }
                myReader.Close();
            }
            finally
            {
                myConn.Close();
            }
            // Replace acts on every occurrence of the exact closing sequence. A message without
            // it, or a key with no rules, comes back unchanged.
            return mensaje.Replace("</Profile></Message></Heading>", reglas + "</Profile></Message></Heading>");
        }

        public void AltaRegla(string idregla, string descripcion, string llave, string montoTrans, string monto, string acumuladoD, string acumuladoS, string acumuladoQ, string acumuladoM, string transD, string transS, string transQ, string transM, string giro, string afiliacion, string grupoGiros, string grupoAfiliaciones, string grupoModos, string modo, string horai, string horaf, string ip, string blacklist, string usuario, string code, string grupoCode, string pais, string grupoPais, string estado, string grupoEstado, string trama)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string[] valores = { idregla, descripcion, llave, montoTrans, monto, acumuladoD, acumuladoS, acumuladoQ, acumuladoM, transD, transS, transQ, transM, giro, afiliacion, grupoGiros, grupoAfiliaciones, grupoModos, modo, horai, horaf, ip, blacklist, usuario, code, grupoCode, pais, grupoPais, estado, grupoEstado, trama };
            // For the default table the loop below builds "insert into tbl_fil_reglas
            // values(@p0,@p1,...,@p30)".
            string strQuery = "insert into " + tabla + " values(@p0";
            for (int i = 1; i < valores.Length; i++)
                strQuery += ",@p" + i;
            strQuery += ")";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            for (int i = 0; i < valores.Length; i++)
                myCommand.Parameters.AddWithValue("@p" + i, valores[i]);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                myConn.Close();
            }
            // Reached only if the insert did not throw: an exception leaves through the finally,
            // so no log row is written.
            GuardarLog(idregla, llave, descripcion, "Alta", usuario);
        }

        /// <summary>
        /// Matches on id and key together because the same id repeats under different keys.
        /// </summary>
        public void BajaRegla(string idregla, string llave, string usuario)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string strQuery = "delete from " + tabla + " where des_idregla=@idregla and " + campo + "=@llave";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            myCommand.Parameters.AddWithValue("@idregla", idregla);
            myCommand.Parameters.AddWithValue("@llave", llave);
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                myConn.Close();
            }
            // The affected-row count is not checked, so a Baja entry is logged even when no row
            // matched; the description is logged empty.
            GuardarLog(idregla, llave, "", "Baja", usuario);
        }

        /// <summary>
        /// Writes one log row of seven values, bound by position, so their order must match the log
        /// table's columns.
        /// </summary>
        private void GuardarLog(string idregla, string llave, string descripcion, string accion, string usuario)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string strQuery = "insert into " + tablaLog + " values(@idregla,@llave,@descripcion,@accion,@usuario,@fecha,@hora)";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            myCommand.Parameters.AddWithValue("@idregla", idregla);
            myCommand.Parameters.AddWithValue("@llave", llave);
            myCommand.Parameters.AddWithValue("@descripcion", descripcion);
            myCommand.Parameters.AddWithValue("@accion", accion);
            myCommand.Parameters.AddWithValue("@usuario", usuario);
            myCommand.Parameters.AddWithValue("@fecha", CalcularFecha());
            myCommand.Parameters.AddWithValue("@hora", CalcularHora());
            try
            {
                myConn.Open();
                myCommand.ExecuteNonQuery();
            }
            finally
            {
                myConn.Close();
            }
        }

        /// <summary>
        /// Returns the log rows whose fec_fecha lies between the two values, both ends included;
        /// the values are bound as strings exactly as the caller gives them.
        /// </summary>
        public DataTable ConsultarLog(string fechaini, string fechafin)
        {
            string strConnection = System.Configuration.ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string[] columnas = { "ID Regla", columna, "Descripcion", "Accion", "Usuario", "Fecha", "Hora" };
            DataTable dtLog = new DataTable();
            foreach (string nombre in columnas)
            {
                DataColumn dcolumn = new DataColumn();
                dcolumn.DataType = System.Type.GetType("System.String");
                dcolumn.ColumnName = nombre;
                dtLog.Columns.Add(dcolumn);
            }

            string strQuery = "select * from " + tablaLog + " where fec_fecha >=@fechaini and fec_fecha <= @fechafin";
            MySqlConnection myConn = new MySqlConnection(strConnection);
            MySqlCommand myCommand = new MySqlCommand(strQuery, myConn);
            myCommand.Parameters.AddWithValue("@fechaini", fechaini);
            myCommand.Parameters.AddWithValue("@fechafin", fechafin);
            myConn.Open();
            try
            {
                MySqlDataReader myReader = myCommand.ExecuteReader();
                while (myReader.Read())
                {
                    DataRow nrow = dtLog.NewRow();
                    nrow["ID Regla"] = myReader.GetString("des_idregla");
                    nrow[columna] = myReader.GetString(campo);
                    nrow["Descripcion"] = myReader.GetString("des_descripcion");
                    nrow["Accion"] = myReader.GetString("des_accion");
                    nrow["Usuario"] = myReader.GetString("des_usuario");
                    // Keeps only the first ten characters of the date's text.
                    nrow["Fecha"] = myReader.GetString("fec_fecha").Substring(0, 10);
                    // Turns stored HHmmss text into HH:mm: "143005" becomes "14:30" and the
                    // seconds are dropped.
                    nrow["Hora"] = myReader.GetString("fec_hora").Substring(0, 2) + ":" + myReader.GetString("fec_hora").Substring(2, 2);
                    dtLog.Rows.Add(nrow);
                }
                myReader.Close();
            }
            finally
            {
                myConn.Close();
            }
            return dtLog;
        }

        /// <summary>
        /// Builds yyyyMMdd from local time, padding month and day to two digits: month 3 and day 7
        /// give the year followed by "0307".
        /// </summary>
        private string CalcularFecha()
        {
            System.DateTime ahora = System.DateTime.Now;
            string sMes = ahora.Month.ToString();
            if (sMes.Length == 1)
                sMes = "0" + sMes;

            string sDia = ahora.Day.ToString();
            if (sDia.Length == 1)
                sDia = "0" + sDia;

            return ahora.Year.ToString() + sMes + sDia;
        }

        /// <summary>
        /// Uses the 24-hour clock, so 2:30:05 pm gives "143005", which ConsultarLog later shows as
        /// "14:30".
        /// </summary>
        public string CalcularHora()
        {
            return System.DateTime.Now.ToString("HHmmss");
        }
    }
}
