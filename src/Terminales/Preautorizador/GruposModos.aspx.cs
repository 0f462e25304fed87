/*
 * Runs the web page where signed-in users create and remove groups and add or remove modes within
 * them, binding CatModos data to two dropdowns and a grid. To add or remove a mode, the page
 * builds a rule with Reglas, sends it through Enviar and changes the local catalog only when the
 * reply reads "00". Group creation and deletion touch only the local catalog. Every handler
 * rebinds the grid so it reflects the database after the change.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Catalogos;
using Seltatix;

namespace Preautorizador
{
    public class GruposModos : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label lblUsuario;
        protected TextBox txtGrupo;
        protected Button btnAlta;
        protected DropDownList ddlGrupo;
        protected Button btnEliminarGrp;
        protected DropDownList ddlLista;
        protected Button Button1;
        protected Label lblValida;
        protected Label lblResultado;
        protected GridView GridView1;
        protected TextBox txtLog;

        /// <summary>
        /// Requires a logged-in user: a missing USER session value makes ToString throw, and the
        /// catch redirects to the default page, which ends the response before the rest of the
        /// method runs.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                lblUsuario.Text = "Usuario:"+Session["USER"].ToString();
            }
            catch (Exception)
            {
                Response.Redirect("../Default.aspx");
            }
            // Messages are hidden on every request, so a message appears only on the postback
            // whose handler set it.
            lblResultado.Visible = false;
            lblValida.Visible = false;
            // Lists load only on the first request. On postbacks the controls keep their items and
            // selection from view state, so the user's choice reaches the event handlers
            // unchanged.
            if (!this.Page.IsPostBack)
            {
                CatModos modos = new CatModos();
                DataTable tabla = modos.CargaListaModos();
                ddlLista.DataSource = tabla;
                ddlLista.DataValueField = "ID";
                ddlLista.DataTextField = "Lista";
                ddlLista.DataBind();

                tabla = modos.CargaListaGrupo();
                ddlGrupo.DataSource = tabla;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();

                DataTable tabla2 = modos.CargaDatos(ddlGrupo.SelectedValue);
                GridView1.DataSource = tabla2;
                GridView1.DataBind();
            }
        }

        protected void btnAlta_Click(object sender, EventArgs e)
        {
            // An empty name is rejected before any database call; whitespace-only text still
            // passes this length check.
            if (txtGrupo.Text.Length != 0)
            {
                CatModos modos = new CatModos();
                modos.AltaGrupo(txtGrupo.Text);
                txtGrupo.Text = "";
                DataTable tabla = modos.CargaListaGrupo();
                ddlGrupo.DataSource = tabla;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();

                // The grid is refreshed for whatever group the freshly bound dropdown has
                // selected.
                DataTable tabla2 = modos.CargaDatos(ddlGrupo.SelectedValue);
                GridView1.DataSource = tabla2;
                GridView1.DataBind();
            }
            else
            {
                lblValida.Text = " Debe Capturar el nombre del Grupo.";
                lblValida.Visible = true;
            }
        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            Reglas recibe = new Reglas();
            Enviar envia = new Enviar();
            CatModos modos = new CatModos();
            // A DropDownList's Text is its selected value, so an empty string here means no group
            // value is selected.
            if (ddlGrupo.Text.Equals(""))
            {
                lblValida.Text = " Debe Seleccionar un Grupo para Agregar un Modo.";
                lblValida.Visible = true;
            }
            else
            {
                string regla = recibe.ReglaAltaModo(ddlGrupo.Text, ddlLista.Text, Session["USER"].ToString());
                string respuesta = envia.EnviarReglaBase24(regla);
                respuesta = envia.LeerRespuestaTandem(respuesta);
                // The local insert happens only after the remote side answers "00", so the catalog
                // records only modes the remote side accepted.
                if (respuesta.Equals("00"))
                {
                    modos.AltaModo(ddlGrupo.Text, ddlLista.Text);
                    lblResultado.Text = "El Modo se agrego con exito.";
                    lblResultado.Visible = true;
                }
                else
                {
                    lblValida.Text = " No se pudo agregar el modo, Error Code: " + respuesta;
                    lblValida.Visible = true;
                }
            }
            // Refreshes the grid in every branch, including the validation case where the group
            // text is empty.
            DataTable tabla2 = modos.CargaDatos(ddlGrupo.Text);
            GridView1.DataSource = tabla2;
            GridView1.DataBind();
        }
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Reglas recibe = new Reglas();
            Enviar envia = new Enviar();
            CatModos modos = new CatModos();
            lblResultado.Visible = false;
            lblValida.Visible = false;
            // Cells 1 and 2 of the selected row are passed as the group and the mode, in the same
            // order to ReglaBajaModo and BajaModo.
            string regla = recibe.ReglaBajaModo(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[2].Text, Session["USER"].ToString());
            string respuesta = envia.EnviarReglaBase24(regla);
            respuesta = envia.LeerRespuestaTandem(respuesta);
            if (respuesta.Equals("00"))
            {
                modos.BajaModo(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[2].Text);
                lblResultado.Text = "El modo se Elimino con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text = " No se pudo Eliminar el modo, Error Code: " + respuesta;
                lblValida.Visible = true;
            }
            // The group is read from the old selected row before DataBind replaces the grid's
            // rows.
            DataTable tabla2 = modos.CargaDatos(GridView1.SelectedRow.Cells[1].Text);
            GridView1.DataSource = tabla2;
            GridView1.DataBind();
        }

        protected void ddlGrupo_SelectedIndexChanged(object sender, EventArgs e)
        {
            CatModos modos = new CatModos();
            DataTable tabla2 = modos.CargaDatos(ddlGrupo.SelectedValue);
            GridView1.DataSource = tabla2;
            GridView1.DataBind();
        }

        protected void btnEliminarGrp_Click(object sender, EventArgs e)
        {
            CatModos modos = new CatModos();
            // A group is deleted only when ExisteModoEnGrupo reports no modes; unlike mode
            // changes, no rule is sent through Enviar.
            bool existe = modos.ExisteModoEnGrupo(ddlGrupo.Text);
            if (!existe)
            {
                modos.EliminarGrupo(ddlGrupo.Text);
                DataTable tabla = modos.CargaListaGrupo();
                ddlGrupo.DataSource = tabla;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();

                DataTable tabla2 = modos.CargaDatos(ddlGrupo.SelectedValue);
                GridView1.DataSource = tabla2;
                GridView1.DataBind();
            }
            else
            {
                lblValida.Text = "Para eliminar el grupo debe estar vacío.";
                lblValida.Visible = true;  
            }
        }
    }
}
