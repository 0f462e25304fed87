/*
 * Reads and writes list records and their upload log in a MySQL database whose connection string
 * comes from the ConnectionInfo app setting. Every method opens its own connection for each
 * statement and closes it in a finally block, so no connection or state is shared between calls.
 * Lists are keyed by name and type, and new list IDs are derived from the current maximum. A list
 * is deleted only when no entry in the table for its type still names it. Dates and times are
 * stored as digit strings built by CalcularFecha and CalcularHora.
 */
using System;
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using MySql.Data;
using MySql.Data.MySqlClient;

namespace Terminales
{
	/// <summary>
	/// Holds no fields, so each call works only from its arguments, the configuration and the
	/// database.
	/// </summary>
	public class CatListas
	{
		
		/// <summary>
		/// Returns the lists of one type sorted by name, as a table with the string columns Lista
		/// and Tipo. A type with no lists gives an empty table that still has both columns.
		/// </summary>
		public DataTable CargaListas(String tipo){
            string connstr = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            DataTable myDataTable;           
            DataColumn myDataColumn;             
            DataRow myDataRow;             

            myDataTable = new DataTable();   
            myDataColumn = new DataColumn();
            myDataColumn.DataType = System.Type.GetType("System.String");  
            myDataColumn.ColumnName = "Lista";  
            myDataTable.Columns.Add(myDataColumn); 

            myDataColumn = new DataColumn();
            myDataColumn.DataType = System.Type.GetType("System.String");  
            myDataColumn.ColumnName = "Tipo";  
            myDataTable.Columns.Add(myDataColumn); 

            string concat="select des_listaid,des_listaname,des_tipo from tbl_cel_lista where des_tipo=@tipo order by des_listaname";
            MySqlConnection conn = new MySqlConnection(connstr);
            MySqlCommand comm = new MySqlCommand(concat, conn);
            comm.Parameters.AddWithValue("@tipo", tipo);
            // Open happens before the try, so if it fails there is no connection left to close.
            conn.Open();
            try
            {
                MySqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    myDataRow = myDataTable.NewRow();
                    myDataRow["Lista"] = reader.GetString("des_listaname");
                    myDataRow["Tipo"] = reader.GetString("des_tipo");
                    myDataTable.Rows.Add(myDataRow);
                }

                reader.Close();
            }
            finally
            {
                conn.Close();
            }
            return myDataTable;
		}
        /// <summary>
        /// Creates a list under the next numeric ID, stamped with the user and the current date and
        /// time.
        /// </summary>
        public void GuardarLista(string listaname, string tipo, string usuario)
        {
            string connstr = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();                      
            string fecha = CalcularFecha();
            string hora = CalcularHora();                 
            string numlista = "";

            // The ID is cast to unsigned so the maximum is numeric, not textual. With IDs "2" and
            // "10" the result is 11, whereas a text maximum would pick "2" and give 3. An empty
            // table gives ifnull(...,0)+1 = 1.
            string command = "select ifnull(max(cast(des_listaid as unsigned)),0)+1 as num_lista from tbl_cel_lista";
            MySqlConnection conn = new MySqlConnection(connstr);
            MySqlCommand comm = new MySqlCommand(command, conn);
            try
            {
                conn.Open();
                MySqlDataReader reader = comm.ExecuteReader();

                while (reader.Read())
                {                    
                    numlista = reader.GetString("num_lista");                    
                }

                conn.Close();

                // The insert names no columns, so the values must stay in the table's column
                // order: ID, name, type, user, date, time.
                string concat = @"insert into tbl_cel_lista values(@numlista,@listaname,@tipo,@usuario,@fecha,@hora)";
                // The connection variable is replaced here, so the finally block closes this
                // second connection; the first was closed just above.
                conn = new MySqlConnection(connstr);
                comm = new MySqlCommand(concat, conn);
                comm.Parameters.AddWithValue("@numlista", numlista);
                comm.Parameters.AddWithValue("@listaname", listaname);
                comm.Parameters.AddWithValue("@tipo", tipo);
                comm.Parameters.AddWithValue("@usuario", usuario);
                comm.Parameters.AddWithValue("@fecha", fecha);
                comm.Parameters.AddWithValue("@hora", hora);
                conn.Open();
                comm.ExecuteNonQuery();
            }
            finally
            {
                conn.Close();
            }

        }
        /// <summary>
        /// Returns the local date as yyyyMMdd. Month and day are padded to two digits, so month 3
        /// and day 7 become "03" and "07" after the year.
        /// </summary>
        private string CalcularFecha()
        {
            DateTime ahora = DateTime.Now;
            string mes = ahora.Month.ToString();
            if (mes.Length == 1) mes = "0" + mes;
            string dia = ahora.Day.ToString();
            if (dia.Length == 1) dia = "0" + dia;
            string fecha = ahora.Year.ToString() + mes + dia;
            return fecha;
        }
        /// <summary>
        /// Returns the local time as HHmmss in 24-hour form, so 9:05:03 gives "090503".
        /// </summary>
        public string CalcularHora()
        {
            DateTime ahora = DateTime.Now;
            string hora = ahora.Hour.ToString();
            if (hora.Length == 1) hora = "0" + hora;
            string min = ahora.Minute.ToString();
            if (min.Length == 1) min = "0" + min;
            string sec = ahora.Second.ToString();
            if (sec.Length == 1) sec = "0" + sec;
            return hora + min + sec;
        }
        /// <summary>
        /// Returns 1 when a list with this exact name and type exists, and 0 otherwise. Only the
        /// first row is read.
        /// </summary>
        public int VerificarLista(string listaname, string tipo)
        {
            string connstr = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();                      
            int ex = 0;

            string command = "select des_listaname from tbl_cel_lista where des_listaname=@listaname and des_tipo=@tipo";
            MySqlConnection conn = new MySqlConnection(connstr);
            MySqlCommand comm = new MySqlCommand(command, conn);
            comm.Parameters.AddWithValue("@listaname", listaname);
            comm.Parameters.AddWithValue("@tipo", tipo);
            try
            {
                conn.Open();
                MySqlDataReader reader = comm.ExecuteReader();

                if (reader.Read()) // si existe la lista
                {
                    ex = 1;
                }
            }
            finally
            {
                conn.Close();
            }
            return ex;
        }

        /// <summary>
        /// Deletes a list definition only when no entry still refers to it. It returns 1 when
        /// entries exist, in which case nothing is deleted. It returns 0 when the list row was
        /// deleted or was not there.
        /// </summary>
        public int EliminarLista(string lista, string tipo)
        {
            string connstr = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();                      
            int ex = 0;

            // The type decides which entry table is checked. Characters other than letters, digits
            // and underscore are dropped first. Then "Celulares" and "Tarjetas" pick their own
            // tables, and every other value, including null and empty, picks tbl_pre_prefijos, so
            // only one of three fixed names reaches the SQL text.
            string tabla = Regex.Replace(tipo ?? "", "[^A-Za-z0-9_]", "");
            tabla = tabla.Equals("Celulares") ? "tbl_cel_celulares" : tabla.Equals("Tarjetas") ? "tbl_tar_tarjetas" : "tbl_pre_prefijos";
            string command = "select des_lista from " + tabla + " where des_lista=@lista";
            MySqlConnection conn = new MySqlConnection(connstr);
            
            MySqlCommand comm = new MySqlCommand(command, conn);
            comm.Parameters.AddWithValue("@lista", lista);
            
            try
            {
                conn.Open();
                MySqlDataReader reader = comm.ExecuteReader();

                if (reader.Read()) // si existe la lista
                {
                    ex = 1;
                }

                // The reader and its connection are closed before a new connection is opened for
                // the delete.
                if (ex == 0)// si no existe la lista
                {
                    reader.Close();
                    conn.Close();

                    // The delete matches the type exactly as passed in, not the stripped value
                    // used to choose the table.
                    string concat = "delete from tbl_cel_lista where des_listaname=@lista and des_tipo=@tipo";
                    conn = new MySqlConnection(connstr);
                    
                    comm = new MySqlCommand(concat, conn);
                    comm.Parameters.AddWithValue("@lista", lista);
                    comm.Parameters.AddWithValue("@tipo", tipo);
                    
                    conn.Open();
                    comm.ExecuteNonQuery();                    
                }                                
            }
            finally
            {
                conn.Close();
            }
            return ex;
        }

        /// <summary>
        /// Writes one log row per call with the current date and time. Like GuardarLista, the
        /// insert depends on the table's column order.
        /// </summary>
        public void GuardarLog(string lista, string tipo, string archivo, string registros, string usuario)
        {            
            string connstr = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();           
            string fecha = CalcularFecha();
            string hora = CalcularHora();            

            string concat = @"insert into tbl_lis_log values(@lista,@tipo,@archivo,@registros,@usuario,@fecha,@hora)";
            MySqlConnection conn = new MySqlConnection(connstr);
           
            MySqlCommand comm = new MySqlCommand(concat, conn);
            comm.Parameters.AddWithValue("@lista", lista);
            comm.Parameters.AddWithValue("@tipo", tipo);
            comm.Parameters.AddWithValue("@archivo", archivo);
            comm.Parameters.AddWithValue("@registros", registros);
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
        /// Returns log rows whose fec_fecha lies between the two bounds, both ends included, as a
        /// table of seven string columns.
        /// </summary>
        public DataTable ConsultarLog(string fechaini, string fechafin, string lista)
        {
            string connstr = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable myDataTable;
            DataColumn myDataColumn;
            DataRow myDataRow;

            myDataTable = new DataTable();
            myDataColumn = new DataColumn();
            myDataColumn.DataType = System.Type.GetType("System.String");
            myDataColumn.ColumnName = "Lista";
            myDataTable.Columns.Add(myDataColumn);

            myDataColumn = new DataColumn();
            myDataColumn.DataType = System.Type.GetType("System.String");
            myDataColumn.ColumnName = "Tipo";
            myDataTable.Columns.Add(myDataColumn);

            myDataColumn = new DataColumn();
            myDataColumn.DataType = System.Type.GetType("System.String");
            myDataColumn.ColumnName = "Archivo";
            myDataTable.Columns.Add(myDataColumn);

            myDataColumn = new DataColumn();
            myDataColumn.DataType = System.Type.GetType("System.String");
            myDataColumn.ColumnName = "Registros";
            myDataTable.Columns.Add(myDataColumn);

            myDataColumn = new DataColumn();
            myDataColumn.DataType = System.Type.GetType("System.String");
            myDataColumn.ColumnName = "Usuario";
            myDataTable.Columns.Add(myDataColumn);

            myDataColumn = new DataColumn();
            myDataColumn.DataType = System.Type.GetType("System.String");
            myDataColumn.ColumnName = "Fecha";
            myDataTable.Columns.Add(myDataColumn);

            myDataColumn = new DataColumn();
            myDataColumn.DataType = System.Type.GetType("System.String");
            myDataColumn.ColumnName = "Hora";
            myDataTable.Columns.Add(myDataColumn);

            string concat = "select * from tbl_lis_log where fec_fecha >=@fechaini and fec_fecha <= @fechafin";
            MySqlConnection conn = new MySqlConnection(connstr);
            MySqlCommand comm = new MySqlCommand(concat, conn);
            comm.Parameters.AddWithValue("@fechaini", fechaini);
            comm.Parameters.AddWithValue("@fechafin", fechafin);
            conn.Open();
            try
            {
                
                MySqlDataReader reader = comm.ExecuteReader();
                while (reader.Read())
                {
                    myDataRow = myDataTable.NewRow();
                    myDataRow["Lista"] = reader.GetString("des_lista");
                    myDataRow["Tipo"] = reader.GetString("des_tipo");
                    myDataRow["Archivo"] = reader.GetString("des_archivo");
                    myDataRow["Registros"] = reader.GetString("des_registros");
                    myDataRow["Usuario"] = reader.GetString("des_usuario");
                    // Fecha keeps the first ten characters of the stored value's string form, and
                    // Hora turns a stored time such as "090503" into "09:05". A shorter value
                    // makes Substring throw, and the finally block still closes the connection.
                    myDataRow["Fecha"] = reader.GetString("fec_fecha").Substring(0,10);
                    myDataRow["Hora"] = reader.GetString("fec_hora").Substring(0,2)+":"+ reader.GetString("fec_hora").Substring(2, 2);
                    myDataTable.Rows.Add(myDataRow);
                }

                reader.Close();
                conn.Close();
            }
            finally
            {
                conn.Close();
            }
            return myDataTable;
        }

        /// <summary>
        /// Returns the list name from a row holding this number, or an empty string if there is
        /// none. With several rows, the last one read wins.
        /// </summary>
        public string ExisteCelular(string celular)
        {
            string connstr = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();                        
            string ex ="";
            
            string concat = "select des_lista,des_celular from tbl_cel_celulares where des_celular=@celular";
            
            MySqlConnection conn = new MySqlConnection(connstr);
            
            MySqlCommand comm = new MySqlCommand(concat, conn);                        
            comm.Parameters.AddWithValue("@celular", celular);
            conn.Open();
            try
            {                
                
                MySqlDataReader reader = comm.ExecuteReader();

                while (reader.Read())
                {
                    ex = reader.GetString("des_lista");                                        
                }
                
                reader.Close();
            }
            finally
            {
                conn.Close();
            }
            return ex;
        }

	}
}
