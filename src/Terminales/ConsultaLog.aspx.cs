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
    public partial class ConsultaLog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (Session["USER"] == null) Response.Redirect("./Default.aspx");
            lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            Catalogos.CatTerminales cat = new Catalogos.CatTerminales();

            // Dates are built as year/month/day with no zero padding, so month 3, day 7 ends in
            // /3/7. An unselected calendar gives DateTime.MinValue, which becomes 1/1/1.
            string fecha1 = Calendar1.SelectedDate.Year + "/" + Calendar1.SelectedDate.Month + "/" + Calendar1.SelectedDate.Day;

            string fecha2 = Calendar2.SelectedDate.Year + "/" + Calendar2.SelectedDate.Month + "/" + Calendar2.SelectedDate.Day;

            DataTable dt = cat.ConsultarLog(fecha1, fecha2);

            GridView1.DataSource = dt;

            GridView1.DataBind();

        }
    }
}
