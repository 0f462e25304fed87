/*
 * Maintains groups of Estado items and the members of each group. Page_Load checks the USER
 * session value, then on the first request only it fills the item list, the group list and the
 * grid for the first group. Adding or removing a member builds a rule with Seltatix.Reglas, sends
 * it through Enviar.EnviarReglaBase24 and reads the reply with LeerRespuestaTandem.
 * Catalogos.CatEstado is changed only when that reply is "00". Creating and deleting groups use
 * only CatEstado.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Obout.Grid;

namespace Preautorizador
{
    public class GrupoEstado : System.Web.UI.Page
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
        protected Grid Grid1;
        protected TextBox txtLog;

        protected void Page_Load(object sender, EventArgs e)
        {
            // A missing USER value makes ToString throw, and the catch redirects to
            // ../Default.aspx. This Redirect overload ends the request, so nothing below runs for
            // that visitor.
            try
            {
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            }
            catch (Exception)
            {
                Response.Redirect(@"../Default.aspx");
            }
            // Both labels are hidden on every request, so a message lasts only for the postback
            // whose handler set it.
            lblResultado.Visible = false;
            lblValida.Visible = false;
            if (!Page.IsPostBack)
            {
                Catalogos.CatEstado C = new Catalogos.CatEstado();
                DataTable dt = C.CargaListaEstados();
                ddlLista.DataSource = dt;
                ddlLista.DataValueField = "ID";
                ddlLista.DataTextField = "Lista";
                ddlLista.DataBind();

                dt = C.CargaListaGrupo();
                ddlGrupo.DataSource = dt;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();
                // With nothing chosen yet, SelectedValue is the first group's ID, or an empty
                // string when there are no groups.
                dt = C.CargaDatos(ddlGrupo.SelectedValue);
                Grid1.DataSource = dt;
                Grid1.DataBind();
            }  
        }
        protected void btnAlta_Click(object sender, EventArgs e)
        {
            // Only an empty box is rejected; a name made of spaces has a nonzero length and is
            // passed on to AltaGrupo.
            if (txtGrupo.Text.Length!=0)
            {
                Catalogos.CatEstado C = new Catalogos.CatEstado();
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
            Catalogos.CatEstado C = new Catalogos.CatEstado();
            // A DropDownList's Text is its selected value, the group ID. It is empty only when the
            // list has no items, for example after the last group was deleted.
            if (ddlGrupo.Text.Equals(""))
            {
            lblValida.Text = " Debe Seleccionar un Grupo para Agregar un Estado.";
            lblValida.Visible = true;
            }
            else
            {
            // The rule goes out before any local change. A reply of "00" lets AltaEstado store the
            // pair, and any other reply is shown as the error code. ddlLista.Text is the item's
            // ID, not its shown text.
            string regla = R.ReglaAltaEstado(ddlGrupo.Text, ddlLista.Text, Session["USER"].ToString());
            String resultado = E.EnviarReglaBase24(regla);
            resultado = E.LeerRespuestaTandem(resultado);
            if (resultado.Equals("00"))
            {
                C.AltaEstado(ddlGrupo.Text, ddlLista.Text);
                lblResultado.Text = "El Estado se agrego con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text = " No se pudo agregar el Estado, Error Code: " + resultado;
                lblValida.Visible = true;
            }
            }
            // This runs on both branches, so after the attempt the grid shows the current group's
            // members.
            DataTable dt = C.CargaDatos(ddlGrupo.Text);
            Grid1.DataSource = dt;
            Grid1.DataBind();

        }
        protected void GridView1_SelectedIndexChanged(object sender, GridRecordEventArgs e)
        {
            Seltatix.Reglas R = new Seltatix.Reglas();
            Seltatix.Enviar E = new Seltatix.Enviar();
            Catalogos.CatEstado C = new Catalogos.CatEstado();
            lblResultado.Visible = false;
            lblValida.Visible = false;

            // The Grupo and Estado fields of the selected grid record feed both the removal rule
            // and BajaEstado.
            string regla = R.ReglaBajaEstado(e.Record["Grupo"].ToString(), e.Record["Estado"].ToString(), Session["USER"].ToString());
            String resultado = E.EnviarReglaBase24(regla);
            resultado = E.LeerRespuestaTandem(resultado);
            
            if (resultado.Equals("00"))
            {
                C.BajaEstado(e.Record["Grupo"].ToString(), e.Record["Estado"].ToString());
                lblResultado.Text = "El giro se Elimino con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text = " No se pudo Eliminar el estado, Error Code: " + resultado;
                lblValida.Visible = true;
            }
            
            // This reloads the record's group, not the list's selection, so the grid stays on the
            // group the removed row came from.
            DataTable dt = C.CargaDatos(e.Record["Grupo"].ToString());
            Grid1.DataSource = dt;
            Grid1.DataBind();

        }
        protected void ddlGrupo_SelectedIndexChanged(object sender, EventArgs e)
        {
            Catalogos.CatEstado C = new Catalogos.CatEstado();
            DataTable dt = C.CargaDatos(ddlGrupo.SelectedValue);
            Grid1.DataSource = dt;
            Grid1.DataBind();
        }
        protected void btnEliminarGrp_Click(object sender, EventArgs e)
        {
            Catalogos.CatEstado C = new Catalogos.CatEstado();
            // Deletion is refused while ExisteEstadoEnGrupo reports members. After a deletion the
            // group list is rebound so the removed ID drops out of it.
            bool Existe=  C.ExisteEstadoEnGrupo(ddlGrupo.Text); 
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
