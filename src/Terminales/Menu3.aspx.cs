/*
 * Shows the signed-in user and a role name taken from session values on each load, and sends
 * visitors with no USER session entry to Default.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Terminales
{
    public partial class Menu3 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            }
            catch (Exception) { 
                Response.Redirect("Default.aspx");
            }

            // Role "1" is shown as Administrador, "2" as Operador, and any other value as
            // Consulta.
            string rol = Session["ROL"].ToString();
            if (rol.Equals("1"))
                lblRol.Text = "Administrador";
            else if (rol.Equals("2"))
                lblRol.Text = "Operador";
            else
                lblRol.Text = "Consulta";
        }
    }
}
