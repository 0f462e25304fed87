namespace Preautorizador
{
    public partial class GruposGiros
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblUsuario;
        protected global::System.Web.UI.WebControls.TextBox txtGrupo;
        protected global::System.Web.UI.WebControls.Button btnAlta;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupo;
        protected global::System.Web.UI.WebControls.Button btnEliminarGrp;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.DropDownList ddlLista;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label lblValida;
        protected global::System.Web.UI.WebControls.Label lblResultado;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.TextBox txtLog;
    }
}
