/*
 * Login page: checks the user name and password for the application picked in ddlAplicacion,
 * stores user and role in session, and sends the user to that application's menu.
 */
namespace Terminales
{
    using Login;
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class _Default : Page
    {
        protected HtmlForm form1;
        protected TextBox txtUsuario;
        protected TextBox txtClave;
        protected DropDownList ddlAplicacion;
        protected Button Button1;
        protected Label lblValidator;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.lblValidator.Visible = false;
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            Seguridad seguridad = new Seguridad();
            int app = int.Parse(this.ddlAplicacion.SelectedValue);
            // ValidaLogin returns 1 only when the hashed password matches the stored one.
            if (seguridad.ValidaLogin(this.txtUsuario.Text, this.txtClave.Text, app) == 1)
            {
                string rol = seguridad.ObtenerRol(this.txtUsuario.Text, app);
                base.Session["USER"] = this.txtUsuario.Text;
                base.Session["ROL"] = rol;
                // App 1 goes to Menu.aspx, 2 to Menu2.aspx, and any other number to Menu3.aspx.
                if (app == 1)
                {
                    base.Response.Redirect("./Menu.aspx");
                }
                else if (app == 2)
                {
                    base.Response.Redirect("./Menu2.aspx");
                }
                else
                {
                    base.Response.Redirect("./Menu3.aspx");
                }
            }
            else
            {
                this.lblValidator.Visible = true;
            }
        }
    }
}
