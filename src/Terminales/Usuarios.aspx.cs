/*
 * Lets an administrator view, edit and create user accounts through Seguridad. A request without a
 * session user, or with a role other than "1", is redirected away. Button1 loads the chosen user
 * into the edit panel and shows the user name as a label. Button4 switches to new-user mode by
 * showing the user text box. Button3 saves, updating or creating based on which of those two
 * controls is visible. Button2 changes the shown user's password.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Terminales;
using Terminales.Login;

namespace Terminales
{
    public partial class Usuarios : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["USER"] == null) Response.Redirect("./Default.aspx");
            // Verifica que el usuario sea administrador
            if (!Session["ROL"].ToString().Equals("1"))
            {
                Response.Redirect("../Menu.aspx");
            }
            Seguridad seg = new Seguridad();
            //selecciona todos los usuarios
            DataTable list = seg.CargaUsuarios(1);
            // The dropdown is bound only on the first request, so postbacks keep the user's
            // selection from view state instead of resetting it.
            if (!(this.IsPostBack))
            {
                // Carga el label con el nombre de como se logeo el usuario
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();

                //Carga la lista de usuarios para poder escoger uno a editar
                ddlUsuarios.DataSource = list;
                ddlUsuarios.DataValueField = "Usuario";
                ddlUsuarios.DataTextField = "Usuario";
                ddlUsuarios.DataBind();
            }
            GridView1.DataSource = list;
            GridView1.DataBind();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Showing lblUser and hiding txtUser puts the page in edit mode, which Button3 checks
            // when saving.
            lblUser.Visible = true;
            txtUser.Visible = false;
            lblAccion.Visible = false;
            Seguridad seg = new Seguridad();
            DataTable list = seg.ConsultaUsuario(ddlUsuarios.SelectedValue,1);
            // Actualiza los valores de la vista
            if (list.Rows.Count != 0)
            {
                // Fields are read by position: 0 is the user name, 1 the full name, 2 the role
                // code, mapped as "1" to Administrador, "2" to Operador and anything else to
                // Consulta.
                lblUser.Text = list.Rows[0].ItemArray[0].ToString();
                txtNombre.Text = list.Rows[0].ItemArray[1].ToString();
                if (list.Rows[0].ItemArray[2].ToString().Equals("1"))
                    ddlRol.SelectedValue = "Administrador";
                else
                {
                    if (list.Rows[0].ItemArray[2].ToString().Equals("2"))
                        ddlRol.SelectedValue = "Operador";
                    else
                        ddlRol.SelectedValue = "Consulta";
                } 
            }

            panel1.Visible = true;
        }

        //Actualiza la clave
        protected void Button2_Click(object sender, EventArgs e)
        {
            Seguridad seg = new Seguridad();
            // The new password sent is the text in the confirmation box; the success message is
            // shown after the call returns without an exception.
            seg.CambiarClave(lblUser.Text, txtConfirmar.Text,1);
            lblAccion.Text = "* El cambio de clave se realizó con exito.";
            lblAccion.Visible = true;
        }

        // Guarda el usuario
        protected void Button3_Click(object sender, EventArgs e)
        {
            Seguridad seg = new Seguridad();
            // A visible lblUser means an existing user was loaded with Button1, so this updates
            // instead of creating.
            if (lblUser.Visible)
            {
                seg.ActualizarUsuario(lblUser.Text, txtNombre.Text, ddlRol.SelectedValue,1);
            }
            else
            {
                seg.CrearUsuario(txtUser.Text, txtConfirmar.Text, txtNombre.Text, ddlRol.SelectedValue,1);
            }
            lblAccion.Text = "* la información se registró con exito.";
            lblAccion.Visible = true;
            // The grid is reloaded so a new or renamed user appears without another request.
            DataTable list = seg.CargaUsuarios(1);
            GridView1.DataSource = list;
            GridView1.DataBind();
        }

        protected void Button4_Click(object sender, EventArgs e)
        {
            // Clears the form and shows the user text box, which makes Button3 create a new user
            // instead of updating one.
            txtUser.Text = string.Empty;
            txtNombre.Text = string.Empty;
            txtClave.Text = string.Empty;
            txtConfirmar.Text = string.Empty;
            lblUser.Visible = false;
            txtUser.Visible = true;
        }

      
    }
}
