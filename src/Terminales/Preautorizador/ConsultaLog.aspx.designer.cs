namespace Preautorizador
{
    public partial class ConsultaLog
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblUsuario;
        protected global::Preautorizador.Menu Menu1;
        protected global::System.Web.UI.WebControls.Calendar Calendar1;
        protected global::System.Web.UI.WebControls.Calendar Calendar2;
        protected global::System.Web.UI.WebControls.DropDownList ddlConsulta;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
