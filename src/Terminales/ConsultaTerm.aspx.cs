/*
 * Looks up one terminal by ID on the selected node and shows its name, or a not-found message when
 * the reply yields no name. A reply that cannot be read sends the user to Error.aspx, with the
 * exception and the raw reply stored in the session.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Terminales;
using MySql.Data;

namespace Terminales
{
	public partial class ConsultaTerm : System.Web.UI.Page
    {
		protected void Page_Load(object sender, EventArgs e)
		{
            // The redirect ends the request when there is no user, so the label line runs only
            // with a session user.
            if (Session["USER"] == null) Response.Redirect("./Default.aspx");
            lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
		}

		protected void Button1_Click(object sender, EventArgs e)
		{
            lblExiste.Visible = false;
            panel1.Visible = false;
		
				Seltatix.Reglas rs=new Seltatix.Reglas();
				
                string regla = rs.ReglaConsultaPTD(txtTerminal.Text, ddlNodo.SelectedValue, Session["USER"].ToString());
                Seltatix.Enviar es = new Seltatix.Enviar();
            string resp = es.EnviarConsultaBase24(regla, ddlNodo.SelectedValue);
                
                try
                {
                    lblTerminalID.Text = HttpUtility.HtmlEncode(txtTerminal.Text);
                    lblTerminalName.Text = HttpUtility.HtmlEncode(es.LeerRespuestaPTD(resp));
                    if (lblTerminalName.Text.Length == 0) lblExiste.Visible = true;
                    else panel1.Visible= true;
                }
                catch(Exception exce)
                {
                    // NUL characters in the reply are replaced so the stored error text stays
                    // readable.
                    resp = resp.Replace("\0", " 0");
                    Session["ERROR"] = (exce.InnerException ?? exce) + "  Respuesta del Tandem: " + resp;
                    Response.Redirect("Error.aspx");
                    
                }

		}

	}
}
