/*
 * Maintains groups of Pais items and their members. Every request passes a session check, the
 * lists and grid are bound only on the first request, and postback handlers do the rest. Adding or
 * removing a member sends a rule built by Seltatix.Reglas through Enviar.EnviarReglaBase24 and
 * reads the reply with LeerRespuestaTandem. Catalogos.CatCountry is updated only when that reply
 * is "00". The GridView's selected row supplies the group and member to remove.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Preautorizador
{
    public class GrupoPais : System.Web.UI.Page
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

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // Without a USER session value ToString throws, and the catch sends the browser to
                // ../Default.aspx. That Redirect overload ends the request, so the rest of
                // Page_Load is skipped.
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            }
            catch (Exception)
            {
                Response.Redirect(@"../Default.aspx");
            }
            // Both labels are hidden on each request, so a message shows only in the response to
            // the postback that set it.
            lblResultado.Visible = false;
            lblValida.Visible = false;
            if (!Page.IsPostBack)
            {
                Catalogos.CatCountry C = new Catalogos.CatCountry();
                DataTable dt = C.CargaListaPaises();
                ddlLista.DataSource = dt;
                ddlLista.DataValueField = "ID";
                ddlLista.DataTextField = "Lista";
                ddlLista.DataBind();

                dt = C.CargaListaGrupo();
                ddlGrupo.DataSource = dt;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();
                // Right after binding, SelectedValue is the first group's ID, or empty if
                // CargaListaGrupo returned no rows.
                dt = C.CargaDatos(ddlGrupo.SelectedValue);
                GridView1.DataSource = dt;
                GridView1.DataBind();
            }  
        }
        protected void btnAlta_Click(object sender, EventArgs e)
        {
            // Only a zero-length name is refused; a name of blanks passes this test.
            if (txtGrupo.Text.Length!=0)
            {
                Catalogos.CatCountry C = new Catalogos.CatCountry();
                C.AltaGrupo(txtGrupo.Text);
                txtGrupo.Text = "";
                DataTable dt=C.CargaListaGrupo();
                ddlGrupo.DataSource = dt;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();    
            }
            else
            {
                lblValida.Text = " Debe Capturar el nombre del Grupo.";
                lblValida.Visible = true;
            }




            
        }
        protected void Button1_Click(object sender, EventArgs e)
        {

            Seltatix.Reglas R = new Seltatix.Reglas();
            Seltatix.Enviar E = new Seltatix.Enviar();
            Catalogos.CatCountry C = new Catalogos.CatCountry();
            // Text on a DropDownList returns the selected value (the group ID), and it is empty
            // only when the list has no items.
            if (ddlGrupo.Text.Equals(""))
            {
            lblValida.Text = " Debe Seleccionar un Grupo para Agregar un Pais.";
            lblValida.Visible = true;
            }
            else
            {
            // The rule is sent first, and AltaPais records the pair only when the reply is "00";
            // any other reply is shown as the error code. ddlLista.Text gives the country item's
            // ID rather than its displayed text.
            string regla = R.ReglaAltaPais(ddlGrupo.Text, ddlLista.Text, Session["USER"].ToString());
            String resultado = E.EnviarReglaBase24(regla);
            resultado = E.LeerRespuestaTandem(resultado);
            if (resultado.Equals("00"))
            {
                C.AltaPais(ddlGrupo.Text, ddlLista.Text);
                lblResultado.Text = "El Pais se agrego con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text =" No se pudo agregar el pais, Error Code: "+  resultado;
                lblValida.Visible = true;
            }
            }
            DataTable dt = C.CargaDatos(ddlGrupo.Text);
            GridView1.DataSource = dt;
            GridView1.DataBind();

        }
        protected void GridView1_SelectedIndexChanged(object sender,EventArgs e)
        {
            Seltatix.Reglas R = new Seltatix.Reglas();
            Seltatix.Enviar E = new Seltatix.Enviar();
            Catalogos.CatCountry C = new Catalogos.CatCountry();
            lblResultado.Visible = false;
            lblValida.Visible = false;

            // Cells 1 and 2 of the selected row are read by position as group and member, so they
            // depend on the grid's column order. The same two cells feed both the rule and
            // BajaPais.
            string regla = R.ReglaBajaPais(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[2].Text, Session["USER"].ToString());
            String resultado = E.EnviarReglaBase24(regla);
            resultado = E.LeerRespuestaTandem(resultado);

            if (resultado.Equals("00"))
            {
                C.BajaPais(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[2].Text);
                lblResultado.Text = "El pais se Elimino con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text = " No se pudo Eliminar el pais, Error Code: " + resultado;
                lblValida.Visible = true;
            }
            
            // The group is read from the selected row before DataBind replaces the rows. The grid
            // reloads that group rather than the list's current selection.
            DataTable dt = C.CargaDatos(GridView1.SelectedRow.Cells[1].Text);
            GridView1.DataSource = dt;
            GridView1.DataBind();

        }
        protected void ddlGrupo_SelectedIndexChanged(object sender, EventArgs e)
        {
            Catalogos.CatCountry C = new Catalogos.CatCountry();
            DataTable dt = C.CargaDatos(ddlGrupo.SelectedValue);
            GridView1.DataSource = dt;
            GridView1.DataBind();
        }
        protected void btnEliminarGrp_Click(object sender, EventArgs e)
        {
            Catalogos.CatCountry C = new Catalogos.CatCountry();
            // The group is deleted only when ExistePaisEnGrupo finds no members. The list is then
            // rebound so it no longer offers the deleted ID.
            bool Existe=  C.ExistePaisEnGrupo(ddlGrupo.Text); 
            if (!Existe)
            {
                C.EliminarGrupo(ddlGrupo.Text);
                DataTable dt = C.CargaListaGrupo();
                ddlGrupo.DataSource = dt;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();             
            }
            else
            {
                lblValida.Text = "Para eliminar el grupo debe estar vacío.";
                lblValida.Visible = true;
            }
        }
    }
}
