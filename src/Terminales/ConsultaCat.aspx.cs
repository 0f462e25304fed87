/*
 * Sends users without a session to the login page, then shows every row from
 * CatTerminales.CargaTerminales in a grid, reloading it on each request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.Linq;


namespace Terminales
{
    public partial class ConsultaCat : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["USER"] == null) Response.Redirect("./Default.aspx");
            lblUsuario.Text = "Usuario:" + Session["USER"].ToString();

            Terminales.Catalogos.CatTerminales cat = new Catalogos.CatTerminales();

            DataTable dt = cat.CargaTerminales();

            GridView1.DataSource = dt;

            GridView1.DataBind();
        }
    }
}
