/*
 * Reads and edits mode groups over MySQL: group-to-mode rows live in tbl_pre_modos and the mode
 * catalog in tbl_pre_catmodos. Each method reads the "ConnectionInfo" app setting, opens its own
 * connection, runs its statements and closes the connection in a finally block, so no state is
 * kept between calls. The read methods return DataTables of string columns, either ID/Lista pairs
 * ready for drop-down binding or Grupo/Modo/Descripcion rows. A group exists as a row with a null
 * mode, added by AltaGrupo. Modes are further rows pairing the group with a mode code, and the
 * listing and existence queries skip the null-mode row.
 */
using System;
using System.Data;
using System.Configuration;
using MySql.Data.MySqlClient; 

namespace Catalogos
{
	public class CatModos
	{
		/// <summary>
		/// Builds one row per catalog mode. ID is the mode code and Lista joins code and
		/// description with a hyphen: code "A" with description "Sample" gives "A-Sample". Rows
		/// come sorted by description, not by code.
		/// </summary>
		public DataTable CargaListaModos()
		{
			string strConnMySQL=ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
			DataTable dt=new DataTable();

			DataColumn colData=new DataColumn();
			colData.DataType=System.Type.GetType("System.String");	
			colData.ColumnName="ID";
			dt.Columns.Add(colData);

			colData=new DataColumn();
			colData.DataType=System.Type.GetType("System.String");	
			colData.ColumnName="Lista";
			dt.Columns.Add(colData);
						
			string strCmd="select des_Modo,des_descripcion from tbl_pre_catmodos order by des_descripcion";

			MySqlConnection conn=new MySqlConnection(strConnMySQL);
			MySqlCommand cmd=new MySqlCommand(strCmd,conn);
			// Open runs before the try, so a failed Open throws to the caller with nothing to
			// close. Once the connection is open, the finally closes it even if reading throws.
			conn.Open();
			try
			{
				MySqlDataReader reader; 
				reader=cmd.ExecuteReader();

				while (reader.Read())
				{		
					DataRow row;
					row=dt.NewRow();
					row["ID"]=reader.GetString("des_Modo");
					row["Lista"]=reader.GetString("des_Modo") + "-" + reader.GetString("des_descripcion"); 
					dt.Rows.Add(row);
				}

				reader.Close();

			
			}

			finally 
			{
				conn.Close();
			}


			return dt;
		}


    /// <summary>
    /// Returns one row per distinct group name, with the name in both ID and Lista. Groups holding
    /// only the null-mode row from AltaGrupo are listed too, so a newly created empty group shows
    /// up here.
    /// </summary>
    public  DataTable CargaListaGrupo()
		{
			string strConnMySQL=ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
			DataTable dt=new DataTable();

			DataColumn colData=new DataColumn();
			colData.DataType=System.Type.GetType("System.String");	
			colData.ColumnName="ID";
			dt.Columns.Add(colData);

			colData=new DataColumn();
			colData.DataType=System.Type.GetType("System.String");	
			colData.ColumnName="Lista";
			dt.Columns.Add(colData);
						
			string strCmd="select distinct des_grupo from tbl_pre_modos order by des_grupo";

			MySqlConnection conn=new MySqlConnection(strConnMySQL);
			MySqlCommand cmd=new MySqlCommand(strCmd,conn);
			conn.Open();
			try
			{
				MySqlDataReader reader; 
				reader=cmd.ExecuteReader();

				while (reader.Read())
				{		
					DataRow row;
					row=dt.NewRow();
					row["ID"]=reader.GetString("des_grupo");
					row["Lista"]=reader.GetString("des_grupo"); 
					dt.Rows.Add(row);
				}

				reader.Close();

			
			}

			finally 
			{
				conn.Close();
			}


			return dt;
		}

     /// <summary>
     /// The join keeps only modes present in the catalog, and the not-null test leaves out the
     /// placeholder row from AltaGrupo. A group with no modes therefore yields a table with its
     /// three columns and no rows. The group is passed as a parameter, never pasted into the SQL
     /// text.
     /// </summary>
     public  DataTable CargaDatos(string grupo)
		{
			string strConnMySQL=ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
			DataTable dt=new DataTable();

			DataColumn colData=new DataColumn();
			colData.DataType=System.Type.GetType("System.String");	
			colData.ColumnName="Grupo";
			dt.Columns.Add(colData);

			colData=new DataColumn();
			colData.DataType=System.Type.GetType("System.String");	
			colData.ColumnName="Modo";
			dt.Columns.Add(colData);
						
			colData=new DataColumn();
			colData.DataType=System.Type.GetType("System.String");	
			colData.ColumnName="Descripcion";
			dt.Columns.Add(colData);

			string strCmd="select a.des_grupo,a.des_Modo,b.des_descripcion from tbl_pre_modos a,tbl_pre_catmodos b where a.des_modo=b.des_modo and a.des_grupo=@grupo and a.des_Modo is not null";

			MySqlConnection conn=new MySqlConnection(strConnMySQL);
			MySqlCommand cmd=new MySqlCommand(strCmd,conn);
			cmd.Parameters.AddWithValue("@grupo", grupo);
			conn.Open();
			try
			{
				MySqlDataReader reader; 
				reader=cmd.ExecuteReader();

				while (reader.Read())
				{		
					DataRow row;
					row=dt.NewRow();
					row["Grupo"]=reader.GetString("des_grupo");
					row["Modo"]=reader.GetString("des_Modo");
                    row["Descripcion"] = reader.GetString("des_descripcion");
					dt.Rows.Add(row);
				}

				reader.Close();

			
			}

			finally 
			{
				conn.Close();
			}


			return dt;
		}

        /// <summary>
        /// Gives local date as yyyyMMdd: month 3 and day 5 become "03" and "05", so the result is
        /// the year followed by "0305".
        /// </summary>
        private string CalcularFecha()
        {
            System.DateTime ahora = System.DateTime.Now;
            //Sacamos la fecha del sistema
            string mesc = ahora.Month.ToString();

            if (mesc.Length == 1)
                mesc = "0" + mesc;

            string diac = ahora.Day.ToString();

            if (diac.Length == 1)
                diac = "0" + diac;

            string fecha = ahora.Year.ToString() + mesc + diac;

            return fecha;

        }

        /// <summary>
        /// Gives local time as HHmmss on the 24-hour clock: 9:05:07 becomes "090507" and 14:30:00
        /// becomes "143000".
        /// </summary>
        public string CalcularHora()
        {
            System.DateTime ahora = System.DateTime.Now;
            //Sacamos la Hora del sistema
            string hora = ahora.Hour.ToString();

            if (hora.Length == 1)
                hora = "0" + hora;

            string minuto = ahora.Minute.ToString();

            if (minuto.Length == 1)
                minuto = "0" + minuto;

            string segundo = ahora.Second.ToString();

            if (segundo.Length == 1)
                segundo = "0" + segundo;

            hora = hora + minuto + segundo;
            return hora;

        }

        /// <summary>
        /// Replaces the row for an account: first deletes every row whose des_tarjeta matches, then
        /// inserts one row of three values in table column order. The two statements run on
        /// separate connections with no transaction in this code, so under MySQL's default
        /// autocommit a failed insert does not bring back the deleted rows.
        /// </summary>
        public void GuardarCuenta(string cuenta,string modo,string monto)
        {
            string strConnMySQL = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            MySqlConnection conn = null;
            MySqlCommand cmd;
            string sql = "";

            
            try
            {

                sql = "delete from tbl_pre_modos where des_tarjeta=@cuenta" ;
                conn = new MySqlConnection(strConnMySQL);
                cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@cuenta", cuenta);
                conn.Open();
                cmd.ExecuteNonQuery();
                // This first connection is closed by hand because conn is reassigned next, and the
                // finally only closes whichever connection conn holds last.
                conn.Close();

                sql = "insert into tbl_pre_modos values(@cuenta,@modo,@monto)";
               
                conn = new MySqlConnection(strConnMySQL);
                cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@cuenta", cuenta);
                cmd.Parameters.AddWithValue("@modo", modo);
                cmd.Parameters.AddWithValue("@monto", monto);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn != null) conn.Close();
            }

        }

        /// <summary>
        /// Deletes every row for the account. Finding no matching row is not an error.
        /// </summary>
        public void EliminarCuenta(string cuenta)
        {
            string strConnMySQL = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            MySqlConnection conn = null;
            MySqlCommand cmd;
            string sql = "";

            try
            {
                sql = "delete from tbl_pre_modos where des_tarjeta=@cuenta";

                
                conn = new MySqlConnection(strConnMySQL);
                cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@cuenta", cuenta);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn != null) conn.Close();
            }

        }

        /// <summary>
        /// Creates a group by inserting a row with a null mode. That row makes CargaListaGrupo list
        /// the group, while CargaDatos and ExisteModoEnGrupo ignore it. No existence check is made
        /// before inserting.
        /// </summary>
        public void AltaGrupo(string grupo)
        {
            string strConnMySQL = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            MySqlConnection conn = null;
            MySqlCommand cmd;
            string sql = "";

            try
            {
                sql = "insert into tbl_pre_modos values(@grupo,null)";
                conn = new MySqlConnection(strConnMySQL);
                cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn != null) conn.Close();
            }


        }

        /// <summary>
        /// Adds one group/mode row. The mode appears in CargaDatos only if the catalog table holds
        /// the same code, because that query joins on it.
        /// </summary>
        public void AltaModo(string grupo,string modo)
        {
            string strConnMySQL = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            MySqlConnection conn = null;
            MySqlCommand cmd;
            string sql = "";

            try
            {
                sql = "insert into tbl_pre_modos values(@grupo,@modo)";
                conn = new MySqlConnection(strConnMySQL);
                cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                cmd.Parameters.AddWithValue("@modo", modo);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        public void BajaModo(string grupo, string modo)
        {
            string strConnMySQL = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            MySqlConnection conn = null;
            MySqlCommand cmd;
            string sql = "";

            try
            {
                sql = "delete from tbl_pre_modos where des_grupo=@grupo and des_modo=@modo";
                conn = new MySqlConnection(strConnMySQL);
                cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                cmd.Parameters.AddWithValue("@modo", modo);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }

        /// <summary>
        /// True when the group has at least one row with a non-null mode. It is false both for a
        /// group holding only its placeholder and for an unknown group. Every matching row is read,
        /// although the first one already decides the result.
        /// </summary>
        public bool ExisteModoEnGrupo(string grupo)
        {
            string strConnMySQL = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            MySqlConnection conn = null;
            MySqlCommand cmd;
            string sql = "";
            bool existe = false;

            try
            {
                sql = "select * from tbl_pre_modos where des_grupo=@grupo and des_modo is not null";
                conn = new MySqlConnection(strConnMySQL);
                cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                conn.Open();

                MySqlDataReader reader;
                reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    existe = true;

                }

                reader.Close();
            }
            finally
            {
                if (conn != null) conn.Close();
            }

            return existe;
        }
        /// <summary>
        /// Deletes every row of the group, modes and placeholder alike, so the group drops out of
        /// CargaListaGrupo. Nothing here checks ExisteModoEnGrupo first.
        /// </summary>
        public void EliminarGrupo(string grupo)
        {
            string strConnMySQL = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string fecha = CalcularFecha();
            string hora = CalcularHora();
            MySqlConnection conn = null;
            MySqlCommand cmd;
            string sql = "";

            try
            {
                sql = "delete from tbl_pre_modos where des_grupo=@grupo";
                conn = new MySqlConnection(strConnMySQL);
                cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@grupo", grupo);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }
        

	}
}
