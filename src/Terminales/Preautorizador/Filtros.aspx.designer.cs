namespace Preautorizador
{
    public partial class Filtros
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblUsuario;
        protected global::System.Web.UI.WebControls.TextBox txtDescripcion;
        protected global::System.Web.UI.WebControls.TextBox txtTarjeta;
        protected global::System.Web.UI.WebControls.Image Image2;
        protected global::System.Web.UI.WebControls.DropDownList ddlMMI;
        protected global::System.Web.UI.WebControls.TextBox txtMontoTrans;
        protected global::System.Web.UI.WebControls.TextBox txtMonto;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected global::System.Web.UI.WebControls.TextBox txtAcumuladoD;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected global::System.Web.UI.WebControls.TextBox txtTransD;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator3;
        protected global::System.Web.UI.WebControls.TextBox txtAcumuladoS;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator4;
        protected global::System.Web.UI.WebControls.TextBox txtTransS;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator5;
        protected global::System.Web.UI.WebControls.TextBox txtAcumuladoQ;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator6;
        protected global::System.Web.UI.WebControls.TextBox txtTransQ;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator7;
        protected global::System.Web.UI.WebControls.TextBox txtAcumuladoM;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator8;
        protected global::System.Web.UI.WebControls.TextBox txtTransM;
        protected global::System.Web.UI.WebControls.CompareValidator CompareValidator9;
        protected global::System.Web.UI.WebControls.Image Image4;
        protected global::System.Web.UI.WebControls.Panel Panel1;
        protected global::System.Web.UI.WebControls.DropDownList ddlGiros;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupoGiros;
        protected global::System.Web.UI.WebControls.TextBox txtAfiliacion;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupoAfiliaciones;
        protected global::System.Web.UI.WebControls.TextBox txtCode;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupoCode;
        protected global::System.Web.UI.WebControls.DropDownList ddlPais;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupoPais;
        protected global::System.Web.UI.WebControls.DropDownList ddlEstado;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupoEstado;
        protected global::System.Web.UI.WebControls.RadioButton chk01;
        protected global::System.Web.UI.WebControls.RadioButton chk02;
        protected global::System.Web.UI.WebControls.RadioButton chk05;
        protected global::System.Web.UI.WebControls.RadioButton chk80;
        protected global::System.Web.UI.WebControls.RadioButton chk90;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupoModos;
        protected global::System.Web.UI.WebControls.DropDownList ddlPaisEX;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupoPaisEX;
        protected global::System.Web.UI.WebControls.DropDownList ddlEstadoEX;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupoEstadoEX;
        protected global::System.Web.UI.WebControls.TextBox txtCodeEX;
        protected global::System.Web.UI.WebControls.DropDownList ddlGrupoCodeEX;
        protected global::System.Web.UI.WebControls.DropDownList ddlHorai;
        protected global::System.Web.UI.WebControls.DropDownList ddlHoraf;
        protected global::System.Web.UI.WebControls.Image Image6;
        protected global::System.Web.UI.WebControls.CheckBox rdoBLK;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Label lblValida;
        protected global::System.Web.UI.WebControls.Label lblResultado;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
