namespace Terminales
{
	public partial class BloqueoCel
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.Label lblUsuario;
		protected global::System.Web.UI.WebControls.TextBox txtCelular;
		protected global::System.Web.UI.WebControls.Button Button2;
		protected global::System.Web.UI.WebControls.DropDownList ddlLista;
		protected global::System.Web.UI.WebControls.DropDownList ddlFiid;
		protected global::System.Web.UI.WebControls.DropDownList ddlAccion;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator Validator1;
		protected global::System.Web.UI.WebControls.Button Button1;
		protected global::System.Web.UI.WebControls.Label lblValidaCel;
		protected global::System.Web.UI.WebControls.GridView GridView1;
	}
}
