/*
 * Runs a page for managing groups and the giros in them, with every catalog call going through
 * CatGiros. The first load checks the session for a user, then binds the giro list, the group list
 * and the grid for the selected group; later postbacks keep those controls from view state. Adding
 * or removing a giro first sends a rule message built by Reglas through Enviar, and the local
 * catalog is changed only when the reply code is "00". After each change, the handler rebinds the
 * grid or the group list so the page shows the stored data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Seltatix;
using Catalogos;


namespace Preautorizador
{
    public partial class GruposGiros : System.Web.UI.Page
    {
        /// <summary>
        /// A missing USER session entry makes ToString throw, and the catch sends the browser to
        /// ../Default.aspx. Redirect ends the request, so the rest of the load does not run.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                this.lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            }
            catch (Exception error)
            {
                Response.Redirect("../Default.aspx");
            }
            // Both message labels are hidden on every request because their visibility is kept in
            // view state. Without this, a message from an earlier action would stay on screen.
            this.lblResultado.Visible = false;
            this.lblValida.Visible = false;
            if (!this.Page.IsPostBack)
            {
                CatGiros clase = new CatGiros();
                DataTable dt =clase.CargaListaGiros();
                this.ddlLista.DataSource = dt;
                this.ddlLista.DataValueField = "ID";
                // Value and text are both the ID column, so the list shows IDs, and the tooltip
                // set below supplies the description of the selected one.
                this.ddlLista.DataTextField = "ID";
                this.ddlLista.DataBind();
                this.Panel1.ToolTip = clase.ObtenerDescripcion(this.ddlLista.SelectedValue);

           
                //Llenamos el combo de grupos
                dt = clase.CargaListaGrupo();
                this.ddlGrupo.DataSource = dt;
                this.ddlGrupo.DataValueField = "ID";
                this.ddlGrupo.DataTextField = "Lista";
                this.ddlGrupo.DataBind();

                // On the first load SelectedValue is the first group, so the grid starts on that
                // group. With no groups it is an empty string.
                DataTable tabla = clase.CargaDatos(this.ddlGrupo.SelectedValue);
                this.GridView1.DataSource = tabla;
                this.GridView1.DataBind();
            }
        }

        protected void btnAlta_Click(object sender, EventArgs e)
        {

            // Only an empty name is rejected here; a name made of spaces still passes.
            if (this.txtGrupo.Text.Length > 0)
            {
                CatGiros clase = new CatGiros();
                clase.AltaGrupo(txtGrupo.Text);
                this.txtGrupo.Text = "";

                DataTable dt = clase.CargaListaGrupo();
                this.ddlGrupo.DataSource = dt;
                this.ddlGrupo.DataValueField = "ID";
                this.ddlGrupo.DataTextField = "Lista";
                this.ddlGrupo.DataBind();
            }
            else
            {
                this.lblValida.Text = " Debe Capturar el nombre del Grupo.";
                this.lblValida.Visible = true;
            }

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            Reglas regla = new Reglas();
            Enviar enviar = new Enviar();
            CatGiros Giro=new CatGiros();
            
            // DropDownList.Text returns the selected value, which is empty only when the list has
            // no groups.
            if (this.ddlGrupo.Text.Equals(""))
            {
                this.lblValida.Text = " Debe Seleccionar un Grupo para Agregar un Giro.";
                this.lblValida.Visible = true;

            }
            else
            {
                // The remote reply is checked before the local insert, so the catalog changes only
                // after a "00" code. Any other code is shown to the user and nothing is written.
                string mensaje = regla.ReglaAltaGiro(this.ddlGrupo.Text, this.ddlLista.Text, Session["USER"].ToString());
                string resultado = enviar.EnviarReglaBase24(mensaje);
                resultado = enviar.LeerRespuestaTandem(resultado);
                if(resultado.Equals("00"))
                {
                    Giro.AltaGiro(this.ddlGrupo.Text, this.ddlLista.Text);
                    this.lblResultado.Text = "El Giro se agrego con exito.";
                    this.lblResultado.Visible = true;
                }
                else
                {
                    this.lblValida.Text = " No se pudo agregar el giro, Error Code: " + resultado;
                    this.lblValida.Visible = true;
                }
            }
            // The grid is rebound on success and on failure, so it shows the stored rows after
            // either outcome.
            DataTable tabla = Giro.CargaDatos(this.ddlGrupo.Text);
            this.GridView1.DataSource = tabla;
            this.GridView1.DataBind();

        }
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Reglas regla = new Reglas();
            Enviar enviar = new Enviar();
            CatGiros Giro = new CatGiros();
            this.lblResultado.Visible = false;
            this.lblValida.Visible = false;
            // Cells 1 and 2 of the selected row are read as the group and the giro, so the grid
            // must keep its columns in those positions.
            string mensaje = regla.ReglaBajaGiro(this.GridView1.SelectedRow.Cells[1].Text,this.GridView1.SelectedRow.Cells[2].Text,Session["USER"].ToString());
            string resultado = enviar.EnviarReglaBase24(mensaje);
            resultado = enviar.LeerRespuestaTandem(resultado);
            if (resultado.Equals("00"))
            {
                Giro.BajaGiro(this.GridView1.SelectedRow.Cells[1].Text,this.GridView1.SelectedRow.Cells[2].Text);
                this.lblResultado.Text = "El giro se Elimino con exito.";
                this.lblResultado.Visible = true;
            }
            else
            {
                this.lblValida.Text = " No se pudo Eliminar el giro, Error Code: " + resultado;
                this.lblValida.Visible = true;
            }
            // The group is read from the selected row before rebinding replaces the rows, and the
            // grid is reloaded for that group.
            DataTable tabla = Giro.CargaDatos(this.GridView1.SelectedRow.Cells[1].Text);
            this.GridView1.DataSource = tabla;
            this.GridView1.DataBind();
        }
        protected void ddlGrupo_SelectedIndexChanged(object sender, EventArgs e)
        {
            CatGiros clase = new CatGiros();
            DataTable tabla = clase.CargaDatos(this.ddlGrupo.SelectedValue);
            this.GridView1.DataSource = tabla;
            this.GridView1.DataBind();
        }
        protected void btnEliminarGrp_Click(object sender, EventArgs e)
        {
            CatGiros clase = new CatGiros();
            // Deletion is attempted only when ExisteGiroEnGrupo returns false; otherwise the user
            // is told the group must be empty.
            bool estado = clase.ExisteGiroEnGrupo(this.ddlGrupo.Text);
            if (estado == false)
            {
                clase.EliminarGrupo(this.ddlGrupo.Text);

                DataTable dt = clase.CargaListaGrupo();
                this.ddlGrupo.DataSource = dt;
                this.ddlGrupo.DataValueField = "ID";
                this.ddlGrupo.DataTextField = "Lista";
                this.ddlGrupo.DataBind();
            }
            else
            {
                this.lblValida.Text = "Para eliminar el grupo debe estar vacío.";
                this.lblValida.Visible = true;
            }
        }
        protected void ddlLista_SelectedIndexChanged(object sender, EventArgs e)
        {
            CatGiros clase = new CatGiros();

            // Runs on each change of the giro list and replaces the panel tooltip with the
            // description of the newly selected value.
            this.Panel1.ToolTip = clase.ObtenerDescripcion(this.ddlLista.SelectedValue);
        }
    }
}
