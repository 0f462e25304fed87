namespace Terminales
{
	public partial class ConsultaTerm
	{
		protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.Label lblUsuario;
		protected global::System.Web.UI.WebControls.TextBox txtTerminal;
		protected global::System.Web.UI.WebControls.DropDownList ddlNodo;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator Validator1;
		protected global::System.Web.UI.WebControls.Button Button1;
		protected global::System.Web.UI.WebControls.Panel panel1;
		protected global::System.Web.UI.WebControls.Label lblTerminalID;
		protected global::System.Web.UI.WebControls.Label lblTerminalName;
		protected global::System.Web.UI.WebControls.Label lblExiste;
	}
}
