/*
 * Manages users, passing 3 as the last argument to every Seguridad call. Page_Load requires a
 * session user and role "1", and reloads the user list on every request. Button1 loads the
 * selected user into the edit panel, and Button4 switches the panel to new-user mode. Button3 then
 * updates or creates the user, depending on which mode is active. Button2 changes the password of
 * the user shown in lblUser.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Terminales.Login;
using System.Data;

namespace Preautorizador
{
    public partial class Usuarios : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            }
            catch (Exception exc)
            {

                Response.Redirect("../Default.aspx");
            }

            // Only role "1" may stay on this page. Response.Redirect with just a URL ends the
            // response, so the code below does not run for other roles.
            if (!Session["ROL"].ToString().Equals("1"))
            {
                Response.Redirect("../Menu3.aspx");
            }


            Seguridad seguridad = new Seguridad();
            DataTable dt = seguridad.CargaUsuarios(3);
            // The dropdown is bound only on the first request so that a postback keeps the
            // selected user. The grid, by contrast, is rebound every time.
            if (!Page.IsPostBack)
            {
                ddlUsuarios.DataSource = dt;
                ddlUsuarios.DataValueField = "Usuario";
                ddlUsuarios.DataTextField = "Usuario";
                ddlUsuarios.DataBind();
            }
            Grid1.DataSource = dt;
            Grid1.DataBind();

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            lblUser.Visible = true;
            txtUser.Visible = false;
            lblAccion.Visible = false;
            Seguridad seguridad = new Seguridad();
            DataTable dt = seguridad.ConsultaUsuario(ddlUsuarios.SelectedValue, 3);
            // Columns are read by position: 0 is the user, 1 the name and 2 the role code. Code
            // "1" maps to Administrador, "2" to Operador, and any other value to Consulta.
            if (dt.Rows.Count != 0)
            {
                lblUser.Text = dt.Rows[0].ItemArray[0].ToString();
                txtNombre.Text = dt.Rows[0].ItemArray[1].ToString();
                if (dt.Rows[0].ItemArray[2].ToString().Equals("1")) ddlRol.SelectedValue = "Administrador";
                else
                    if (dt.Rows[0].ItemArray[2].ToString().Equals("2")) ddlRol.SelectedValue = "Operador";
                    else ddlRol.SelectedValue = "Consulta";

            }
            panel1.Visible = true;
        }
        /// <summary>
        /// The new password is taken from txtConfirmar, and the user from whatever lblUser last
        /// displayed.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            Seguridad seguridad = new Seguridad();
            seguridad.CambiarClave(lblUser.Text, txtConfirmar.Text, 3);
            lblAccion.Text = "* El cambio de clave se realizó con exito.";
            lblAccion.Visible = true;

        }
        protected void Button3_Click(object sender, EventArgs e)
        {
            Seguridad seguridad = new Seguridad();
            // lblUser.Visible serves as the mode flag. Button1 sets it to true for editing an
            // existing user, and Button4 sets it to false for creating one.
            if (lblUser.Visible)
            {
                seguridad.ActualizarUsuario(lblUser.Text, txtNombre.Text, ddlRol.SelectedValue, 3);
            }
            else
            {
                seguridad.CrearUsuario(txtUser.Text, txtConfirmar.Text, txtNombre.Text, ddlRol.SelectedValue, 3);
            }

            lblAccion.Text = "* la información se registró con exito.";
            lblAccion.Visible = true;

            // The grid is rebound after saving so that it shows the change on this same response.
            DataTable dt = seguridad.CargaUsuarios(3);
            Grid1.DataSource = dt;
            Grid1.DataBind();

        }
        /// <summary>
        /// Clears the inputs and shows txtUser for a new user. The panel's visibility and ddlRol
        /// are left as they were.
        /// </summary>
        protected void Button4_Click(object sender, EventArgs e)
        {
            txtUser.Text = string.Empty;
            txtNombre.Text = string.Empty;
            txtClave.Text = string.Empty;
            txtConfirmar.Text = string.Empty;
            lblUser.Visible = false;
            txtUser.Visible = true;
        }

    }
}
