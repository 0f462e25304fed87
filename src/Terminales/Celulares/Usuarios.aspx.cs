/*
 * Administration page for user accounts of application 2; every Seguridad call passes that number.
 * Page_Load lets only role "1" in, binds the user list to the grid on each request and to
 * ddlUsuarios on first load. Button1 loads the chosen user into panel1 for editing, Button2 sets
 * that user's password, Button3 saves either an update or a new user, and Button4 clears the form
 * for a new one. Whether lblUser is visible is the edit-or-create flag these handlers share.
 */
namespace Terminales.Celulares
{
    using Terminales.Login;
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Usuarios : Page
    {
        protected Button Button1;
        protected Button Button2;
        protected Button Button3;
        protected Button Button4;
        protected CompareValidator CompareValidator1;
        protected DropDownList ddlRol;
        protected DropDownList ddlUsuarios;
        protected GridView GridView1;
        protected HtmlForm form1;
        protected HtmlHead Head1;
        protected Label lblAccion;
        protected Label lblUser;
        protected Label lblUsuario;
        protected Panel panel1;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected RequiredFieldValidator RequiredFieldValidator2;
        protected TextBox txtClave;
        protected TextBox txtConfirmar;
        protected TextBox txtNombre;
        protected TextBox txtUser;

        protected void Button1_Click(object sender, EventArgs e)
        {
            this.lblUser.Visible = true;
            this.txtUser.Visible = false;
            this.lblAccion.Visible = false;
            Seguridad seguridad = new Seguridad();
            // ConsultaUsuario returns the role as its raw number, unlike CargaUsuarios, so it is
            // mapped to a name below.
            DataTable table = seguridad.ConsultaUsuario(this.ddlUsuarios.SelectedValue, 2);
            if (table.Rows.Count != 0)
            {
                this.lblUser.Text = table.Rows[0].ItemArray[0].ToString();
                this.txtNombre.Text = table.Rows[0].ItemArray[1].ToString();
                // "1" selects Administrador, "2" Operador, and any other value Consulta, the same
                // mapping CargaUsuarios uses.
                if (table.Rows[0].ItemArray[2].ToString().Equals("1"))
                {
                    this.ddlRol.SelectedValue = "Administrador";
                }
                else if (table.Rows[0].ItemArray[2].ToString().Equals("2"))
                {
                    this.ddlRol.SelectedValue = "Operador";
                }
                else
                {
                    this.ddlRol.SelectedValue = "Consulta";
                }
            }
            // The panel opens even when no row matched; the fields then keep whatever they held
            // before.
            this.panel1.Visible = true;
        }

        protected void Button2_Click(object sender, EventArgs e)
        {
            Seguridad seguridad = new Seguridad();
            // The new password comes from txtConfirmar; CambiarClave hashes it before storing.
            seguridad.CambiarClave(this.lblUser.Text, this.txtConfirmar.Text, 2);
            this.lblAccion.Text = "* El cambio de clave se realizó con exito.";
            this.lblAccion.Visible = true;
        }

        protected void Button3_Click(object sender, EventArgs e)
        {
            Seguridad seguridad = new Seguridad();
            // Button1 shows lblUser to edit an existing user and Button4 hides it, so the else
            // branch creates one.
            if (this.lblUser.Visible)
            {
                seguridad.ActualizarUsuario(this.lblUser.Text, this.txtNombre.Text, this.ddlRol.SelectedValue, 2);
            }
            else
            {
                seguridad.CrearUsuario(this.txtUser.Text, this.txtConfirmar.Text, this.txtNombre.Text, this.ddlRol.SelectedValue, 2);
            }
            this.lblAccion.Text = "* la información se registró con exito.";
            this.lblAccion.Visible = true;
            // Page_Load bound the grid before this change ran, so it is reloaded to show the saved
            // data.
            DataTable datasource = seguridad.CargaUsuarios(2);
            this.GridView1.DataSource = datasource;
            this.GridView1.DataBind();
        }

        protected void Button4_Click(object sender, EventArgs e)
        {
            this.txtUser.Text = string.Empty;
            this.txtNombre.Text = string.Empty;
            this.txtClave.Text = string.Empty;
            this.txtConfirmar.Text = string.Empty;
            this.lblUser.Visible = false;
            this.txtUser.Visible = true;
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            if (base.Session["USER"] == null) base.Response.Redirect("../Default.aspx");
            // ROL holds the role number stored as text at login; only "1" stays here, any other
            // role goes to Menu2.aspx.
            if (!base.Session["ROL"].ToString().Equals("1"))
            {
                base.Response.Redirect("../Menu2.aspx");
            }
            else
            {
                Seguridad seguridad = new Seguridad();
                DataTable datasource = seguridad.CargaUsuarios(2);
                // Binding the drop-down only on first load keeps the selected user across
                // postbacks, while the grid is rebound every time.
                if (!this.Page.IsPostBack)
                {
                    this.lblUsuario.Text = "Usuario:" + base.Session["USER"].ToString();
                    this.ddlUsuarios.DataSource = datasource;
                    this.ddlUsuarios.DataValueField = "Usuario";
                    this.ddlUsuarios.DataTextField = "Usuario";
                    this.ddlUsuarios.DataBind();
                }
                this.GridView1.DataSource = datasource;
                this.GridView1.DataBind();
            }
        }
    }
}
