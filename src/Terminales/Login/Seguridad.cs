/*
 * Reads and writes user accounts in the MySQL table tbl_ter_seguridad, keyed by user name plus
 * application number, using the "ConnectionInfo" connection string. Passwords are stored as the
 * lowercase hex SHA-1 of their ASCII bytes: CambiarClave and CrearUsuario hash before writing, and
 * ValidaLogin hashes the input the same way and compares it with the stored text. Writes turn role
 * names into 1, 2 or 3; CargaUsuarios turns the numbers back into names, while ConsultaUsuario and
 * ObtenerRol return the number. Each database method opens its own connection and closes it in a
 * finally block.
 */
namespace Terminales.Login
{
    using MySql.Data.MySqlClient;
    using System;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Security;
    using System.Security.Cryptography;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    public class Seguridad
    {
        /// <summary>
        /// Returns 1 when the hash of pass equals the stored hash, else 0; for an unknown user
        /// RecuperarPass returns an empty string, which never equals a 40-char hash, so the result
        /// is 0.
        /// </summary>
        public int ValidaLogin(string user, string pass, int app)
        {
            int valido = 0;
            pass = this.GetSHA1(pass);
            string password = this.RecuperarPass(user, app);
            if (pass.Equals(password))
            {
                valido = 1;
            }
            return valido;
        }

        /// <summary>
        /// Returns the stored hash, or an empty string when no row matches; if several rows match,
        /// the loop keeps the last one.
        /// </summary>
        private string RecuperarPass(string user, int app)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string password = "";
            string query = "select des_pass from tbl_ter_seguridad where des_usuario=@usuario and num_app=" + app;
            MySqlConnection connection = new MySqlConnection(connectionString);
            MySqlCommand command = new MySqlCommand(query, connection);
            command.Parameters.AddWithValue("@usuario", user);
            // Open sits before the try, so a failed open throws straight to the caller with
            // nothing left to close.
            connection.Open();
            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    password = reader.GetString("des_pass");
                }
                reader.Close();
            }
            finally
            {
                connection.Close();
            }
            return password;
        }

        /// <summary>
        /// Returns num_rol as text, for example "1", or an empty string when the user has no row
        /// for that application.
        /// </summary>
        public string ObtenerRol(string user, int app)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            string rol = "";
            string query = "select num_rol from tbl_ter_seguridad where des_usuario=@usuario and num_app=" + app;
            MySqlConnection connection = new MySqlConnection(connectionString);
            MySqlCommand command = new MySqlCommand(query, connection);
            command.Parameters.AddWithValue("@usuario", user);
            connection.Open();
            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    rol = reader.GetString("num_rol");
                }
                reader.Close();
            }
            finally
            {
                connection.Close();
            }
            return rol;
        }

        /// <summary>
        /// SHA-1 yields 20 bytes, each written as two lowercase hex digits, so the result is always
        /// 40 chars; a byte of 10 becomes "0a", not "a".
        /// </summary>
        private string GetSHA1(string texto)
        {
            SHA1 sha = SHA1.Create();
            ASCIIEncoding encoding = new ASCIIEncoding();
            StringBuilder builder = new StringBuilder();
            byte[] buffer = sha.ComputeHash(encoding.GetBytes(texto));
            for (int i = 0; i < buffer.Length; i++)
            {
                builder.AppendFormat("{0:x2}", buffer[i]);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Lists every user of one application in three string columns, Usuario, Nombre and Rol;
        /// the Usuarios page uses Usuario as the drop-down's value and text. An application with no
        /// users gives an empty table with those columns.
        /// </summary>
        public DataTable CargaUsuarios(int app)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable table = new DataTable();
            DataColumn column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Usuario";
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Nombre";
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Rol";
            table.Columns.Add(column);
            string query = "select des_usuario,des_nombre,num_rol from tbl_ter_seguridad where num_app=" + app;
            MySqlConnection connection = new MySqlConnection(connectionString);
            MySqlCommand command = new MySqlCommand(query, connection);
            connection.Open();
            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    row["Usuario"] = reader.GetString("des_usuario");
                    row["Nombre"] = reader.GetString("des_nombre");
                    // Role "1" becomes Administrador, "2" Operador, and any other value Consulta.
                    if (reader.GetString("num_rol").Equals("1"))
                    {
                        row["Rol"] = "Administrador";
                    }
                    else if (reader.GetString("num_rol").Equals("2"))
                    {
                        row["Rol"] = "Operador";
                    }
                    else
                    {
                        row["Rol"] = "Consulta";
                    }
                    table.Rows.Add(row);
                }
                reader.Close();
            }
            finally
            {
                connection.Close();
            }
            return table;
        }

        /// <summary>
        /// Same columns as CargaUsuarios, filtered to one user, but Rol keeps the raw number; an
        /// unknown user gives zero rows.
        /// </summary>
        public DataTable ConsultaUsuario(string usuario, int app)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            DataTable table = new DataTable();
            DataColumn column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Usuario";
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Nombre";
            table.Columns.Add(column);
            column = new DataColumn();
            column.DataType = Type.GetType("System.String");
            column.ColumnName = "Rol";
            table.Columns.Add(column);
            string query = "select des_usuario,des_nombre,num_rol from tbl_ter_seguridad where des_usuario=@usuario and num_app=" + app;
            MySqlConnection connection = new MySqlConnection(connectionString);
            MySqlCommand command = new MySqlCommand(query, connection);
            command.Parameters.AddWithValue("@usuario", usuario);
            connection.Open();
            try
            {
                MySqlDataReader reader = command.ExecuteReader();
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    row["Usuario"] = reader.GetString("des_usuario");
                    row["Nombre"] = reader.GetString("des_nombre");
                    row["Rol"] = reader.GetString("num_rol");
                    table.Rows.Add(row);
                }
                reader.Close();
            }
            finally
            {
                connection.Close();
            }
            return table;
        }

        /// <summary>
        /// Stores the hash of clave for that user and application; when no row matches, the update
        /// changes nothing and no error is raised.
        /// </summary>
        public void CambiarClave(string usuario, string clave, int app)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            clave = this.GetSHA1(clave);
            string commandText = "update tbl_ter_seguridad set des_pass=@clave where des_usuario= @usuario and num_app=" + app;
            MySqlConnection connection = new MySqlConnection(connectionString);
            MySqlCommand command = new MySqlCommand(commandText, connection);
            command.Parameters.AddWithValue("@clave", clave);
            command.Parameters.AddWithValue("@usuario", usuario);
            try
            {
                // Here Open is inside the try, so finally runs Close even if opening fails.
                connection.Open();
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Maps Administrador to 1, Operador to 2 and any other name, such as Consulta, to 3, then
        /// inserts one row. The values list names no columns, so it follows the table's column
        /// order: user, hash, name, role, application.
        /// </summary>
        public void CrearUsuario(string usuario, string clave, string nombre, string rol, int app)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            clave = this.GetSHA1(clave);
            if (rol.Equals("Administrador"))
            {
                rol = "1";
            }
            else if (rol.Equals("Operador"))
            {
                rol = "2";
            }
            else
            {
                rol = "3";
            }
            string commandText = "insert into tbl_ter_seguridad values(@usuario,@clave,@nombre," + rol + "," + app + ")";
            MySqlConnection connection = new MySqlConnection(connectionString);
            MySqlCommand command = new MySqlCommand(commandText, connection);
            command.Parameters.AddWithValue("@usuario", usuario);
            command.Parameters.AddWithValue("@clave", clave);
            command.Parameters.AddWithValue("@nombre", nombre);
            try
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }

        /// <summary>
        /// Changes name and role with the same name-to-number mapping as CrearUsuario; the password
        /// is left as it is, and when no row matches nothing changes.
        /// </summary>
        public void ActualizarUsuario(string usuario, string nombre, string rol, int app)
        {
            string connectionString = ConfigurationSettings.AppSettings["ConnectionInfo"].ToString();
            if (rol.Equals("Administrador"))
            {
                rol = "1";
            }
            else if (rol.Equals("Operador"))
            {
                rol = "2";
            }
            else
            {
                rol = "3";
            }
            string commandText = "update tbl_ter_seguridad set des_nombre=@nombre, num_rol=" + rol + " where des_usuario= @usuario and num_app=" + app;
            MySqlConnection connection = new MySqlConnection(connectionString);
            MySqlCommand command = new MySqlCommand(commandText, connection);
            command.Parameters.AddWithValue("@nombre", nombre);
            command.Parameters.AddWithValue("@usuario", usuario);
            try
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }
        }
    }
}
