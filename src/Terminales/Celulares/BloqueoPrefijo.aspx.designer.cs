namespace Terminales.Celulares
{
    public partial class BloqueoPrefijo
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblUsuario;
        protected global::System.Web.UI.WebControls.TextBox txtPrefijo;
        protected global::System.Web.UI.WebControls.DropDownList ddlLista;
        protected global::System.Web.UI.WebControls.DropDownList ddlAccion;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator Validator1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
