/*
 * Requires a session, then shows the user's name and a role label: role 1 shows Administrador, 2
 * shows Operador, and any other value shows Consulta.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Linq;

namespace Terminales
{
    public partial class Menu : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["USER"] == null) Response.Redirect("./Default.aspx");
            lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            string valor=Session["ROL"].ToString();
            if (valor.Equals("1")) lblRol.Text = "Administrador"; else if (valor.Equals("2")) lblRol.Text = "Operador"; else lblRol.Text = "Consulta";
        }
    }
}
