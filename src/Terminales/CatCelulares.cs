/*
 * Reads and writes MySQL tables that hold phone-number lists, the numbers filed in each list and
 * an action log, and turns query results into DataTables whose columns are all strings. Each
 * public method reads the ConnectionInfo app setting, opens its own connection, runs one
 * parameterized command and closes that connection in a finally block, so no connection or other
 * state is kept between calls. Row changes go through GuardarCelulares, CambiarStatus and
 * EliminarCelular, while GuardarLog writes a separate log row stamped by CalcularFecha and
 * CalcularHora. VerificaCelular and ExisteCelular answer lookup questions about a single number.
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


using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

using MySql.Data;
using MySql.Data.MySqlClient;

namespace Terminales
{
    /// <summary>
    /// Has no fields, so any instance can serve any number of calls and the methods can be called
    /// in any order.
    /// </summary>
    public class CatCelulares
    {
        /// <summary>
        /// Loads the list catalog: rows of tbl_cel_lista whose des_tipo is 'Celulares', ordered by
        /// des_listaid, copied into columns ID, Lista and Tipo; with no matching rows the table
        /// keeps its three columns and has no rows.
        /// </summary>
        public DataTable CargaListaCelulares()
        {
            // The setting is read on every call; if the key is absent the indexer yields null and
            // ToString throws before any database work starts.
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            DataTable	tablaCel = new DataTable();
            DataColumn  celcolumn;

            // Columns are built by hand instead of filling the table from the reader, so the
            // output schema stays fixed whatever the query returns.
            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "ID";
            tablaCel.Columns.Add(celcolumn);

            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Lista";
            tablaCel.Columns.Add(celcolumn);

            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Tipo";
            tablaCel.Columns.Add(celcolumn);

            string strSQL = "select des_listaid,des_listaname,des_tipo from tbl_cel_lista where des_tipo='Celulares' order by des_listaid";

            MySqlConnection objConnection = new MySqlConnection( connectionString );					

            MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);

            // Open sits before the try, so if it throws the finally is never entered; there is
            // nothing to close in that case.
            objConnection.Open();

            try
            {	
                // The reader is closed explicitly on success; if a read throws, the finally still
                // closes the connection.
                MySqlDataReader objDataReader = objCommand.ExecuteReader();

                while(objDataReader.Read())
                {
                    DataRow	celrow = tablaCel.NewRow();
                    celrow["ID"] = objDataReader.GetString("des_listaid");
                    celrow["Lista"] = objDataReader.GetString("des_listaname");
                    celrow["Tipo"] = objDataReader.GetString("des_tipo");
                    tablaCel.Rows.Add(celrow);				
                }

                objDataReader.Close();	
            }
            finally
            {
                objConnection.Close();
            }

            return tablaCel;
        
        }




        /// <summary>
        /// Lists the numbers of one list that are not flagged for removal (bol_eliminar='False'),
        /// giving columns Lista, Celular and Status, where Status is the stored des_accion text.
        /// </summary>
        public DataTable CargaCelulares(string lista)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            
            DataTable	tablaCel = new DataTable();
            DataColumn  celcolumn;
            
            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Lista";
            tablaCel.Columns.Add(celcolumn);

            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Celular";
            tablaCel.Columns.Add(celcolumn);

            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Status";
            tablaCel.Columns.Add(celcolumn);

            // More columns are selected than are copied; only des_lista, des_celular and
            // des_accion reach the table.
            string strSQL = "select des_lista,des_celular,des_fiid,des_accion,bol_bloqueo,bol_desbloqueo,bol_eliminar"
                +" from tbl_cel_celulares where des_lista=@lista and bol_eliminar='False'";

            MySqlConnection objConnection = new MySqlConnection( connectionString );					

            MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);
            // The list name is bound as a parameter value, so its text is never spliced into the
            // SQL.
            objCommand.Parameters.AddWithValue("@lista", lista);

            objConnection.Open();

            try
            {	
                MySqlDataReader objDataReader = objCommand.ExecuteReader();

                while(objDataReader.Read())
                {
                    DataRow	celrow = tablaCel.NewRow();
                    celrow["Lista"] = objDataReader.GetString("des_lista");
                    celrow["Celular"] = objDataReader.GetString("des_celular");
                    celrow["Status"] = objDataReader.GetString("des_accion");                    
                    tablaCel.Rows.Add(celrow);				
                }

                objDataReader.Close();	
            }
            finally
            {
                objConnection.Close();
            }

            return tablaCel;
        }

        
        
        /// <summary>
        /// Inserts one row for a number in a list and sets exactly one of the three flags according
        /// to accion. The insert names no columns, so the table's column order must be lista,
        /// number, fiid, action, then the block, unblock and remove flags.
        /// </summary>
        public void GuardarCelulares(string celular, string fiid, string lista, string accion,string usuario)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            string fecha = CalcularFecha();
            string hora = CalcularHora();

            MySqlConnection objConnection = null;
            
            string strSQL = "";
            
            try
            {
                // Equals is case-sensitive and ordinal: "Bloqueo" sets the first flag,
                // "Desbloqueo" the second, and any other text, including "bloqueo", sets the
                // remove flag. A null accion throws here, before any connection exists.
                if (accion.Equals("Bloqueo")) {
                    strSQL = "insert into tbl_cel_celulares values(@lista,@celular,@fiid,"
                        + "@accion,(TRUE),(FALSE),(FALSE))";
                } else if (accion.Equals("Desbloqueo")) {
                        strSQL = "insert into tbl_cel_celulares values(@lista,@celular,@fiid,"
                            + "@accion,(FALSE),(TRUE),(FALSE))";
                    } else {
                        strSQL = "insert into tbl_cel_celulares values(@lista,@celular,@fiid,"
                            + "@accion,(FALSE),(FALSE),(TRUE))";
                    }
                
                objConnection = new MySqlConnection( connectionString );		

                MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);
                objCommand.Parameters.AddWithValue("@lista", lista);
                objCommand.Parameters.AddWithValue("@celular", celular);
                objCommand.Parameters.AddWithValue("@fiid", fiid);
                objCommand.Parameters.AddWithValue("@accion", accion);

                objConnection.Open();

                objCommand.ExecuteNonQuery();

            }
            finally
            {
                // The null check covers a failure that happens before the connection is created,
                // such as a null accion.
                if (objConnection != null) objConnection.Close();
            }
        }

        
        
        /// <summary>
        /// Deletes every row that matches both list and number, removing it from the table instead
        /// of setting bol_eliminar; when no row matches the command affects nothing and raises no
        /// error.
        /// </summary>
        public void EliminarCelular(string celular,string lista)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            string fecha = CalcularFecha();
            string hora = CalcularHora();

            MySqlConnection objConnection = null;
            
            try
            {
                
                string strSQL = "delete from tbl_cel_celulares where des_lista=@lista and des_celular=@celular";
                objConnection = new MySqlConnection( connectionString );		

                MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);
                objCommand.Parameters.AddWithValue("@lista", lista);
                objCommand.Parameters.AddWithValue("@celular", celular);

                objConnection.Open();

                objCommand.ExecuteNonQuery();
                
            }
            finally
            {
                if (objConnection != null) objConnection.Close();
            }
        }
        

        /// <summary>
        /// Builds the local date as yyyyMMdd text by zero-padding month and day, so month 3 and day
        /// 7 become "03" and "07" after the four-digit year.
        /// </summary>
        private string CalcularFecha()
        {
            System.DateTime ahora = System.DateTime.Now;
            string mes = ahora.Month.ToString();
            if (mes.Length==1) mes = "0" + mes;
            string dia = ahora.Day.ToString();
            if (dia.Length==1) dia = "0" + dia;
            string fecha = ahora.Year.ToString() + mes + dia;
            return fecha;
        }

        /// <summary>
        /// Builds the local time as 24-hour HHmmss text, so 9:05:03 gives "090503". It reads the
        /// clock separately from CalcularFecha, so two calls made around midnight can describe
        /// different days.
        /// </summary>
        public string  CalcularHora()
        {
            System.DateTime ahora = System.DateTime.Now;
            string hora = ahora.Hour.ToString();
            if (hora.Length==1) hora = "0" + hora;
            string minuto = ahora.Minute.ToString();
            if (minuto.Length==1) minuto = "0" + minuto;
            string segundo = ahora.Second.ToString();
            if (segundo.Length==1) segundo = "0" + segundo;

            return hora+minuto+segundo;
        }


        /// <summary>
        /// Reads one log table for an inclusive range of fec_fecha. lista only chooses the table
        /// and the identifier column: "Celulares" uses tbl_cel_log and Celular, "Tarjetas" uses
        /// tbl_tar_log and Tarjeta, and any other text uses tbl_pre_log and Prefijo. Rows are not
        /// filtered by list name.
        /// </summary>
        public DataTable ConsultarLog(string fechaini, string fechafin,string lista)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            
            DataTable	tablaHistorico = new DataTable();
            DataColumn  celcolumn;
            
            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Lista";
            tablaHistorico.Columns.Add(celcolumn);
            
            // tipo records which branch ran so the read loop fills the matching identifier column.
            int tipo = 0;
            string strSQL = "";

            if (lista.Equals("Celulares")) {
                celcolumn = new DataColumn();
                celcolumn.DataType = System.Type.GetType("System.String");
                celcolumn.ColumnName = "Celular";
                tablaHistorico.Columns.Add(celcolumn);
                // The bounds are bound as strings; where fec_fecha holds yyyyMMdd text, as
                // GuardarLog writes it, bounds in that same format compare in date order.
                strSQL = "select * from tbl_cel_log where fec_fecha >=@fechaini and fec_fecha <= @fechafin";
                tipo=1;
            } else if (lista.Equals("Tarjetas")) {
                    celcolumn = new DataColumn();
                    celcolumn.DataType = System.Type.GetType("System.String");
                    celcolumn.ColumnName = "Tarjeta";
                    tablaHistorico.Columns.Add(celcolumn);
                    strSQL = "select * from tbl_tar_log where fec_fecha >=@fechaini and fec_fecha <= @fechafin";
                    tipo=2;
                } else {
                    celcolumn = new DataColumn();
                    celcolumn.DataType = System.Type.GetType("System.String");
                    celcolumn.ColumnName = "Prefijo";
                    tablaHistorico.Columns.Add(celcolumn);
                    strSQL = "select * from tbl_pre_log where fec_fecha >=@fechaini and fec_fecha <= @fechafin";
                    tipo = 3;
                }
            
            // These four columns follow the identifier column in every branch, so the column order
            // is Lista, identifier, Accion, Usuario, Fecha, Hora.
            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Accion";
            tablaHistorico.Columns.Add(celcolumn);

            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Usuario";
            tablaHistorico.Columns.Add(celcolumn);

            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Fecha";
            tablaHistorico.Columns.Add(celcolumn);            

            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Hora";
            tablaHistorico.Columns.Add(celcolumn);            
                        
            MySqlConnection objConnection = new MySqlConnection( connectionString );					

            MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);
            objCommand.Parameters.AddWithValue("@fechaini", fechaini);
            objCommand.Parameters.AddWithValue("@fechafin", fechafin);

            objConnection.Open();

            try
            {	
                MySqlDataReader objDataReader = objCommand.ExecuteReader();

                while(objDataReader.Read())
                {
                    DataRow	historicorow = tablaHistorico.NewRow();
                    historicorow["Lista"] = objDataReader.GetString("des_lista");                    
                    if (tipo==1) {
                        historicorow["Celular"] = objDataReader.GetString("des_celular");
                    } else if (tipo==2) {
                            historicorow["Tarjeta"] = objDataReader.GetString("des_tarjeta");                        
                        } else {
                            historicorow["Prefijo"] = objDataReader.GetString("des_prefijo");
                        }
                    historicorow["Accion"] = objDataReader.GetString("des_accion");
                    historicorow["Usuario"] = objDataReader.GetString("des_usuario");
                    // Keeps the first ten characters of fec_fecha; a stored value shorter than ten
                    // characters makes Substring throw ArgumentOutOfRangeException and aborts the
                    // query.
                    historicorow["Fecha"] = objDataReader.GetString("fec_fecha").Substring(0,10);
                    // Takes characters 0–1 as hours and 2–3 as minutes and drops the rest, so
                    // "090503" shows as "09:05"; values shorter than four characters throw.
                    historicorow["Hora"] = objDataReader.GetString("fec_hora").Substring(0,2)+":"+objDataReader.GetString("fec_hora").Substring(2,2);
                    tablaHistorico.Rows.Add(historicorow);		
                }

                objDataReader.Close();	
            }
            finally
            {
                objConnection.Close();
            }

            return tablaHistorico;
        }

        /// <summary>
        /// Appends one row to tbl_cel_log with the date from CalcularFecha and the time from
        /// CalcularHora, whatever list name is passed. The insert names no columns, so the table's
        /// column order must match lista, number, fiid, action, user, date, time.
        /// </summary>
        public void GuardarLog(string celular,string fiid,string lista,string accion,string usuario)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            string fecha = CalcularFecha();
            string hora = CalcularHora();

            string strSQL = "insert into tbl_cel_log values(@lista,@celular,@fiid,@accion,"
                +"@usuario,@fecha,@hora)";
                                                                        
            MySqlConnection objConnection = new MySqlConnection( connectionString );	
            MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);
            objCommand.Parameters.AddWithValue("@lista", lista);
            objCommand.Parameters.AddWithValue("@celular", celular);
            objCommand.Parameters.AddWithValue("@fiid", fiid);
            objCommand.Parameters.AddWithValue("@accion", accion);
            objCommand.Parameters.AddWithValue("@usuario", usuario);
            objCommand.Parameters.AddWithValue("@fecha", fecha);
            objCommand.Parameters.AddWithValue("@hora", hora);

            // Open is inside the try here, so the finally runs even when opening fails, and
            // closing a connection that never opened does nothing.
            try
            {	
                objConnection.Open();
                objCommand.ExecuteNonQuery();
            }
            finally
            {
                objConnection.Close();
            }
        }


        /// <summary>
        /// Toggles the state of a number: status is the current state, so "Bloqueo" turns the row
        /// to Desbloqueo and any other value turns it to Bloqueo. Every row with that number is
        /// updated, across all lists, and bol_eliminar is left unchanged.
        /// </summary>
        public void CambiarStatus(string celular, string status, string usuario)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            string fecha = CalcularFecha();
            string hora = CalcularHora();

            MySqlConnection objConnection = null;
            string strSQL = "";
            try
            {
                if (status.Equals("Bloqueo")) {
                   strSQL = "update tbl_cel_celulares set des_accion='Desbloqueo',bol_bloqueo=(FALSE),bol_desbloqueo=(TRUE) where des_celular=@celular"; 
                } else {
                    strSQL = "update tbl_cel_celulares set des_accion='Bloqueo',bol_bloqueo=(TRUE),bol_desbloqueo=(FALSE) where des_celular=@celular"; 
                }
                
                objConnection = new MySqlConnection( connectionString );

                MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);
                objCommand.Parameters.AddWithValue("@celular", celular);

                objConnection.Open();

                objCommand.ExecuteNonQuery();
            }
            finally
            {
                if (objConnection != null) objConnection.Close();
            }
        }
        
        /// <summary>
        /// Prefix search over numbers not flagged for removal, giving Lista, Celular, FIID and
        /// Status.
        /// </summary>
        public DataTable ConsultaCelular(string celular)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            
            DataTable tablaCel = new DataTable();
            DataColumn celcolumn;
            
            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Lista";
            tablaCel.Columns.Add(celcolumn);

            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Celular";
            tablaCel.Columns.Add(celcolumn);
            
            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "FIID";
            tablaCel.Columns.Add(celcolumn);

            celcolumn = new DataColumn();
            celcolumn.DataType = System.Type.GetType("System.String");
            celcolumn.ColumnName = "Status";
            tablaCel.Columns.Add(celcolumn);

            string strSQL = "select des_lista,des_celular,des_fiid,des_accion from tbl_cel_celulares where des_celular like @celular" 
                + " and bol_eliminar='False'";

            MySqlConnection objConnection = new MySqlConnection( connectionString );					

            MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);
            // Appending "%" turns the input into a LIKE prefix, so "55" matches every number that
            // starts with 55 and an empty string matches every number not flagged for removal; %
            // or _ typed in the input also act as wildcards.
            objCommand.Parameters.AddWithValue("@celular", celular + "%");

            objConnection.Open();

            try
            {	
                MySqlDataReader objDataReader = objCommand.ExecuteReader();

                while(objDataReader.Read())
                {
                    DataRow celrow = tablaCel.NewRow();
                    celrow["Lista"] = objDataReader.GetString("des_lista");
                    celrow["Celular"] = objDataReader.GetString("des_celular");
                    celrow["FIID"] = objDataReader.GetString("des_fiid");
                    celrow["Status"] = objDataReader.GetString("des_accion");
                    tablaCel.Rows.Add(celrow);				
                }

                objDataReader.Close();	
            }
            finally
            {
                objConnection.Close();
            }

            return tablaCel;
        }

        /// <summary>
        /// Returns 1 when the number already has a row that clashes with the request and 0
        /// otherwise. Rows flagged for removal are read too. Example with one stored row (L1,
        /// Bloqueo): checking L1 with Desbloqueo gives 0, checking L1 with Bloqueo gives 1, and
        /// checking L2 gives 1; a number with no rows gives 0.
        /// </summary>
        public int VerificaCelular(string celular, string lista, string accion)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            int ban = 0;
            string strSQL = "select des_lista,des_celular,des_accion"
                +" from tbl_cel_celulares where des_celular=@celular";

            MySqlConnection objConnection = new MySqlConnection( connectionString );					

            MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);
            objCommand.Parameters.AddWithValue("@celular", celular);

            objConnection.Open();

            try
            {	
                MySqlDataReader objDataReader = objCommand.ExecuteReader();
                while(objDataReader.Read())
                {
                    // Once ban is 1 it stays 1, so a single clashing row among several decides the
                    // result.
                    if (objDataReader.GetString("des_lista").Equals(lista)) {
                        // The SQL has already matched des_celular, so this else branch is reached
                        // only when the database comparison accepts a value that ordinal Equals
                        // rejects.
                        if (objDataReader.GetString("des_celular").Equals(celular)) {
                            if (objDataReader.GetString("des_accion").Equals(accion)) {
                                ban=1;
                            }
                        } else ban=1;
                    } else ban=1;
                }

                objDataReader.Close();	
            }
            finally
            {
                objConnection.Close();
            }

            return ban;        
        
        }

        /// <summary>
        /// Returns the list name of a number, or an empty string when the number has no row; rows
        /// flagged for removal count as well.
        /// </summary>
        public string ExisteCelular(string celular)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string lista = "";
            string strSQL = "select des_lista,des_celular"
                +" from tbl_cel_celulares where des_celular=@celular";

            MySqlConnection objConnection = new MySqlConnection( connectionString );					

            MySqlCommand objCommand = new  MySqlCommand ( strSQL, objConnection);
            objCommand.Parameters.AddWithValue("@celular", celular);

            objConnection.Open();

            try
            {	
                MySqlDataReader objDataReader = objCommand.ExecuteReader();
                
                while(objDataReader.Read())
                {
                    // Each row overwrites the previous one, so with several rows the result is the
                    // list of the last row read. The query has no ORDER BY, so that order depends
                    // on the database.
                    lista = objDataReader.GetString("des_lista");
                }

                objDataReader.Close();	
            }
            finally
            {
                objConnection.Close();
            }

            return lista;        
        
        }
        
	}
}
