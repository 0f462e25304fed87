/*
 * Shows log records between two dates picked on two calendars. A request with no session user is
 * sent to ../Default.aspx. The search button queries CatFiltros when the dropdown reads "Tarjeta"
 * and CatBin otherwise, and binds the returned table to the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Catalogos;
using System.Data;

namespace Preautorizador
{
    public partial class ConsultaLog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // If Session["USER"] is absent, ToString throws. The catch then redirects to
                // ../Default.aspx.
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            }
            catch (Exception exc)
            {

                Response.Redirect("../Default.aspx");
            }

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            if (ddlConsulta.Text.Equals("Tarjeta"))
            {
                CatFiltros cat = new CatFiltros();
                // Dates are built as year/month/day without zero padding. For example, month 3 and
                // day 5 give "Y/3/5". A calendar with no selection returns DateTime.MinValue,
                // which gives "1/1/1".
                string fA = Calendar1.SelectedDate.Year + "/" + Calendar1.SelectedDate.Month + "/" + Calendar1.SelectedDate.Day;
                string fF = Calendar2.SelectedDate.Year + "/" + Calendar2.SelectedDate.Month + "/" + Calendar2.SelectedDate.Day;
                DataTable dt = cat.ConsultarLog(fA, fF);
                GridView1.DataSource = dt;
                GridView1.DataBind();

            }
            else
            {
                CatBin cat = new CatBin();
                string fA = Calendar1.SelectedDate.Year + "/" + Calendar1.SelectedDate.Month + "/" + Calendar1.SelectedDate.Day;
                string fF = Calendar2.SelectedDate.Year + "/" + Calendar2.SelectedDate.Month + "/" + Calendar2.SelectedDate.Day;
                DataTable dt = cat.ConsultarLog(fA, fF);
                GridView1.DataSource = dt;
                GridView1.DataBind();

            }
        }
    }
}
