/*
 * Maintains groups of afiliaciones, where the value to add is typed into txtAfiliacion. Page_Load
 * checks the USER session value, and on the first request it binds the group list and the grid for
 * the first group. Adding or removing an afiliación builds a rule with Seltatix.Reglas, sends it
 * through Enviar.EnviarReglaBase24 and reads the reply with LeerRespuestaTandem.
 * Catalogos.CatAfiliaciones is changed only when that reply is "00".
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
    public class GruposAfiliaciones : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label lblUsuario;
        protected TextBox txtGrupo;
        protected Button btnAlta;
        protected DropDownList ddlGrupo;
        protected Button btnEliminarGrp;
        protected TextBox txtAfiliacion;
        protected Button Button1;
        protected Label lblValida;
        protected Label lblResultado;
        protected GridView GridView1;
        protected TextBox txtLog;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A null USER session value makes ToString throw, and the catch redirects to
                // ../Default.aspx. This Redirect overload ends the request, so the code below is
                // not reached.
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            }
            catch (Exception)
            {
                Response.Redirect(@"../Default.aspx");
            }
            // Both message labels are hidden on every request, so each message appears only once,
            // for the postback that set it.
            lblResultado.Visible = false;
            lblValida.Visible = false;
            if (!Page.IsPostBack)
            {
                Catalogos.CatAfiliaciones C = new Catalogos.CatAfiliaciones();
                DataTable dt = C.CargaListaGrupo();
                ddlGrupo.DataSource = dt;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();
                // Once bound, the list selects its first item, so SelectedValue is that group's
                // ID, or empty with no groups.
                dt = C.CargaDatos(ddlGrupo.SelectedValue);
                GridView1.DataSource = dt;
                GridView1.DataBind();
            }  
        }
        protected void btnAlta_Click(object sender, EventArgs e)
        {
            // Only an empty name is refused; whitespace has a nonzero length and is passed to
            // AltaGrupo.
            if (txtGrupo.Text.Length != 0)
            {
                Catalogos.CatAfiliaciones C = new Catalogos.CatAfiliaciones();
                C.AltaGrupo(txtGrupo.Text);
                txtGrupo.Text = "";
                DataTable dt = C.CargaListaGrupo();
                ddlGrupo.DataSource = dt;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();
            }
            else
            {
                lblValida.Text = " Debe capturar el nombre del grupo.";
                lblValida.Visible = true;
            }




            
        }
        protected void Button1_Click(object sender, EventArgs e)
        {

            Seltatix.Reglas R = new Seltatix.Reglas();
            Seltatix.Enviar E = new Seltatix.Enviar();
            Catalogos.CatAfiliaciones C = new Catalogos.CatAfiliaciones();
            // The list's Text is its selected group ID, and it is empty only when no groups exist.
            if (ddlGrupo.Text.Equals(""))
            {
            lblValida.Text = " Debe Seleccionar un Grupo para Agregar una Afiliación.";
            lblValida.Visible = true;
            }
            else
            {
            // txtAfiliacion goes to ReglaAltaAfiliacion exactly as typed, with no check here.
            // AltaAfiliacion stores it only on reply "00", and any other reply is shown as the
            // error code.
            string regla = R.ReglaAltaAfiliacion(ddlGrupo.Text, txtAfiliacion.Text, Session["USER"].ToString());
            String resultado = E.EnviarReglaBase24(regla);
            resultado = E.LeerRespuestaTandem(resultado);
            if (resultado.Equals("00"))
            {
                C.AltaAfiliacion(ddlGrupo.Text,txtAfiliacion.Text);
                lblResultado.Text = "La Afiliación se agrego con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text = " No se pudo agregar la afiliación, Error Code: " + resultado;
                lblValida.Visible = true;
            }
            }
            // This runs after either branch, so the grid reflects the catalog after the attempt.
            DataTable dt = C.CargaDatos(ddlGrupo.Text);
            GridView1.DataSource = dt;
            GridView1.DataBind();

        }
        protected void GridView1_SelectedIndexChanged(object sender,EventArgs e)
        {
            Seltatix.Reglas R = new Seltatix.Reglas();
            Seltatix.Enviar E = new Seltatix.Enviar();
            Catalogos.CatAfiliaciones C = new Catalogos.CatAfiliaciones();
            lblResultado.Visible = false;
            lblValida.Visible = false;

            // Cells 1 and 2 of the selected row are read by position as group and afiliación, so
            // they depend on the grid's column order. The same cells go to both the rule and
            // BajaAfiliacion.
            string regla = R.ReglaBajaAfiliacion(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[2].Text, Session["USER"].ToString());
            String resultado = E.EnviarReglaBase24(regla);
            resultado = E.LeerRespuestaTandem(resultado);
            if (resultado.Equals("00"))
            {
                C.BajaAfiliacion(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[2].Text);
                lblResultado.Text = "La afiliación se Elimino con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text = " No se pudo Eliminar la afiliación, Error Code: " + resultado;
                lblValida.Visible = true;
            }
            
            // The group comes from the selected row before DataBind rebuilds the rows, so the grid
            // keeps showing the group that just lost a member.
            DataTable dt = C.CargaDatos(GridView1.SelectedRow.Cells[1].Text);
            GridView1.DataSource = dt;
            GridView1.DataBind();

        }
        protected void ddlGrupo_SelectedIndexChanged(object sender, EventArgs e)
        {
            Catalogos.CatAfiliaciones C = new Catalogos.CatAfiliaciones();
            DataTable dt = C.CargaDatos(ddlGrupo.SelectedValue);
            GridView1.DataSource = dt;
            GridView1.DataBind();
        }
        protected void btnEliminarGrp_Click(object sender, EventArgs e)
        {
            Catalogos.CatAfiliaciones C = new Catalogos.CatAfiliaciones();
            // EliminarGrupo runs only when ExisteAfiliacionEnGrupo finds no members. The group
            // list is then rebound without the deleted ID.
            bool Existe=  C.ExisteAfiliacionEnGrupo(ddlGrupo.Text); 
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
