/*
 * Maintains groups of service codes, where the code to add is typed into txtSC rather than picked
 * from a list. Page_Load checks the USER session value, and on the first request it binds the
 * group list and the grid for the first group. Adding or removing a code sends a rule built by
 * Seltatix.Reglas through Enviar.EnviarReglaBase24 and reads the reply with LeerRespuestaTandem.
 * Catalogos.CatServiceCode changes only on reply "00".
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
    public class GrupoServiceCode : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected Label lblUsuario;
        protected TextBox txtGrupo;
        protected Button btnAlta;
        protected DropDownList ddlGrupo;
        protected Button btnEliminarGrp;
        protected TextBox txtSC;
        protected Button Button1;
        protected Label lblValida;
        protected Label lblResultado;
        protected GridView GridView1;
        protected TextBox txtLog;

        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // If USER is absent from the session, ToString throws and the catch redirects to
                // ../Default.aspx. The one-argument Redirect ends the request there.
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            }
            catch (Exception)
            {
                Response.Redirect(@"../Default.aspx");
            }
            // Hiding both labels here means a message lives only for the postback whose handler
            // set it.
            lblResultado.Visible = false;
            lblValida.Visible = false;
            if (!Page.IsPostBack)
            {
                Catalogos.CatServiceCode C = new Catalogos.CatServiceCode();
                DataTable dt = C.CargaListaGrupo();
                ddlGrupo.DataSource = dt;
                ddlGrupo.DataValueField = "ID";
                ddlGrupo.DataTextField = "Lista";
                ddlGrupo.DataBind();
                // SelectedValue right after DataBind is the first group's ID, or empty when no
                // group exists.
                dt = C.CargaDatos(ddlGrupo.SelectedValue);
                GridView1.DataSource = dt;
                GridView1.DataBind();
            }  
        }
        protected void btnAlta_Click(object sender, EventArgs e)
        {
            // Only an empty box is caught here; a name of spaces still reaches AltaGrupo.
            if (txtGrupo.Text.Length!=0)
            {
                Catalogos.CatServiceCode C = new Catalogos.CatServiceCode();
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
            Catalogos.CatServiceCode C = new Catalogos.CatServiceCode();
            // Text is the selected group ID, and it is empty only when the list holds no groups.
            if (ddlGrupo.Text.Equals(""))
            {
            lblValida.Text = " Debe Seleccionar un Grupo para Agregar un Service Code.";
            lblValida.Visible = true;
            }
            else
            {
            // txtSC is sent exactly as typed, with no check here, so an empty code still reaches
            // ReglaAltaSC. AltaSC stores the code only on reply "00"; any other reply is shown as
            // the error code.
            string regla = R.ReglaAltaSC(ddlGrupo.Text,txtSC.Text, Session["USER"].ToString());
            String resultado = E.EnviarReglaBase24(regla);
            resultado = E.LeerRespuestaTandem(resultado);
            if (resultado.Equals("00"))
            {
                C.AltaSC(ddlGrupo.Text, txtSC.Text);
                lblResultado.Text = "El Giro se agrego con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text = " No se pudo agregar el giro, Error Code: " + resultado;
                lblValida.Visible = true;
            }
            }
         

        


            // This runs whichever branch was taken, so the grid shows the group's codes after the
            // attempt.
            DataTable dt = C.CargaDatos(ddlGrupo.Text);
            GridView1.DataSource = dt;
            GridView1.DataBind();

        }
        protected void GridView1_SelectedIndexChanged(object sender,EventArgs e)
        {
            Seltatix.Reglas R = new Seltatix.Reglas();
            Seltatix.Enviar E = new Seltatix.Enviar();
            Catalogos.CatServiceCode C = new Catalogos.CatServiceCode();

            lblResultado.Visible = false;
            lblValida.Visible = false;
            
            // Positions 1 and 2 of the selected row are taken as group and code, so they follow
            // the grid's column order. Both ReglaBajaSC and BajaSC receive these same two cells.
            string regla = R.ReglaBajaSC(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[2].Text, Session["USER"].ToString());
            String resultado = E.EnviarReglaBase24(regla);
            resultado = E.LeerRespuestaTandem(resultado);
            
            if (resultado.Equals("00"))
            {
                C.BajaSC(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[2].Text);
                lblResultado.Text = "El giro se Elimino con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text = " No se pudo Eliminar el giro, Error Code: "+resultado;
                lblValida.Visible = true;
            }
            
            // The group is taken from the selected row before DataBind replaces the rows, so the
            // grid stays on the group whose code was removed.
            DataTable dt = C.CargaDatos(GridView1.SelectedRow.Cells[1].Text);
            GridView1.DataSource = dt;
            GridView1.DataBind();

        }
        protected void ddlGrupo_SelectedIndexChanged(object sender, EventArgs e)
        {
            Catalogos.CatServiceCode C = new Catalogos.CatServiceCode();
            DataTable dt = C.CargaDatos(ddlGrupo.SelectedValue);
            GridView1.DataSource = dt;
            GridView1.DataBind();
        }
        protected void btnEliminarGrp_Click(object sender, EventArgs e)
        {
            Catalogos.CatServiceCode C = new Catalogos.CatServiceCode();
            // ExisteSCEnGrupo must report no codes before EliminarGrupo runs. Afterwards the list
            // is rebound so the deleted group no longer appears.
            bool Existe=  C.ExisteSCEnGrupo(ddlGrupo.Text); 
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
