/*
 * Web page that looks up a terminal on a remote host and renames it. Consultar builds a query with
 * Reglas, sends it through Enviar and shows the name read from the reply; when a name comes back,
 * it fills ddlTerminalName from CatTerminales and reveals panel1. Modificar sends a change for the
 * looked-up terminal and logs it on a "00" response. Otherwise it stores the raw reply in
 * Session["ERROR"] and redirects to Error.aspx. Both need Session["USER"], set at login.
 */
namespace Terminales
{
    using Seltatix;
    using System;
    using System.Data;
    using System.Linq;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Terminales.Catalogos;

    public class ActualizarTerm : Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head;
        protected System.Web.UI.HtmlControls.HtmlForm form;
        protected Label lblUsuario;
        protected RequiredFieldValidator Validator1;
        protected TextBox txtTerminal;
        protected DropDownList ddlNodo;
        protected Button btnConsultar;
        protected Label lblExiste;
        protected Panel panel1;
        protected Label lblTerminalID;
        protected Label lblTerminalName;
        protected DropDownList ddlTerminalName;
        protected Label lblRespuesta;
        protected Button btnModificar;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect with no second argument ends the request, so no handler runs without a
            // logged-in user.
            if (base.Session["USER"] == null) base.Response.Redirect("./Default.aspx");
        }

        protected void btnModificar_Click(object sender, EventArgs e)
        {
            Reglas reglas = new Reglas();
            // Uses lblTerminalID, copied at the last lookup, rather than txtTerminal, so editing
            // the text box after querying does not change which terminal is modified.
            string mensaje = reglas.ReglaModificarPTD(this.lblTerminalID.Text, this.ddlTerminalName.SelectedItem.Text, this.ddlNodo.SelectedValue, base.Session["USER"].ToString());
            Enviar enviar = new Enviar();
            string xmlMensaje = enviar.EnviarModificacionBase24(mensaje, this.ddlNodo.SelectedValue);
            // LeerRespuestaTandem gives "100" for an unreadable reply, so that case also takes the
            // error branch.
            if (enviar.LeerRespuestaTandem(xmlMensaje).Equals("00"))
            {
                this.lblRespuesta.Visible = true;
                this.btnModificar.Enabled = false;
                this.ddlTerminalName.Enabled = false;
                CatTerminales terminales = new CatTerminales();
                // Logs the old name shown by the lookup next to the newly chosen one.
                terminales.GuardarLog(this.lblTerminalID.Text, this.lblTerminalName.Text, this.ddlTerminalName.SelectedItem.Text, this.ddlNodo.SelectedValue, base.Session["USER"].ToString());
            }
            else
            {
                // Turns each null character into " 0" so it shows in the error text.
                xmlMensaje = xmlMensaje.Replace("\0", " 0");
                base.Session["ERROR"] = "  Respuesta del Tandem: " + xmlMensaje;
                base.Response.Redirect("Error.aspx");
            }
        }

        protected void btnConsultar_Click(object sender, EventArgs e)
        {
            // Clears what a previous lookup or change left hidden, shown or disabled.
            this.lblRespuesta.Visible = false;
            this.btnModificar.Enabled = true;
            this.ddlTerminalName.Enabled = true;
            this.lblRespuesta.Visible = false;
            this.lblExiste.Visible = false;
            this.panel1.Visible = false;
            Reglas reglas = new Reglas();
            string mensaje = reglas.ReglaConsultaPTD(this.txtTerminal.Text, this.ddlNodo.SelectedValue, base.Session["USER"].ToString());
            Enviar enviar = new Enviar();
            string xmlMensaje = enviar.EnviarConsultaBase24(mensaje, this.ddlNodo.SelectedValue);
            this.lblTerminalID.Text = this.txtTerminal.Text;
            try
            {
                this.lblTerminalName.Text = enviar.LeerRespuestaPTD(xmlMensaje);
            }
            catch (Exception exception)
            {
                xmlMensaje = xmlMensaje.Replace("\0", " 0");
                base.Session["ERROR"] = (exception.InnerException ?? exception) + "  Respuesta del Tandem: " + xmlMensaje;
                base.Response.Redirect("Error.aspx");
            }
            // An empty name means the reply carried no usable VAL, whether the terminal is unknown
            // or the reply failed to parse.
            if (this.lblTerminalName.Text != string.Empty)
            {
                CatTerminales terminales = new CatTerminales();
                DataTable datasource = terminales.CargaTerminales();
                this.ddlTerminalName.DataSource = datasource;
                this.ddlTerminalName.DataValueField = "id";
                // The modification sends the selected item's text, so the "seccion" value, not
                // "id", becomes the new name.
                this.ddlTerminalName.DataTextField = "seccion";
                this.ddlTerminalName.DataBind();
                this.panel1.Visible = true;
            }
            else
            {
                this.lblExiste.Visible = true;
            }
        }
    }
}
