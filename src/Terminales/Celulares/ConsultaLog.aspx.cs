/*
 * Shows audit log rows for a date range chosen on two calendars, but only to a session with a
 * logged-in user. When the type dropdown reads "Lista Negra", the button queries CatListas; for
 * any other type it queries CatCelulares, passing the dropdown text as a third argument. Either
 * result is bound to the same grid.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Terminales.Catalogos;


namespace Terminales.Celulares
{
    public partial class ConsultaLog : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // Redirect ends the response by default, so the label line below runs only when a user
            // is in the session.
            if (Session["USER"] == null) Response.Redirect("../Default.aspx");
            lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
        }
        protected void Button1_Click(object sender, EventArgs e)
        {

            // The choice is made on the visible text of the selected item, not its value.
            if (ddlTipo.SelectedItem.Text.Equals("Lista Negra"))
            {
                CatListas log = new CatListas();
                // Dates are joined as year/month/day without padding, so month 3 and day 7 give
                // ".../3/7"; a calendar with no selection reports DateTime.MinValue, giving
                // "1/1/1".
                string fechaini = Calendar1.SelectedDate.Year + "/" + Calendar1.SelectedDate.Month + "/" + Calendar1.SelectedDate.Day;
                string fechafin = Calendar2.SelectedDate.Year + "/" + Calendar2.SelectedDate.Month + "/" + Calendar2.SelectedDate.Day;
                DataTable list = log.ConsultarLog(fechaini, fechafin, ddlTipo.SelectedItem.Text);
                GridView1.DataSource = list;
                GridView1.DataBind();
            }
            else
            {
                CatCelulares log = new CatCelulares();
                string fechaini = Calendar1.SelectedDate.Year + "/" + Calendar1.SelectedDate.Month + "/" + Calendar1.SelectedDate.Day;
                string fechafin = Calendar2.SelectedDate.Year + "/" + Calendar2.SelectedDate.Month + "/" + Calendar2.SelectedDate.Day;
                DataTable list = log.ConsultarLog(fechaini, fechafin, ddlTipo.SelectedItem.Text); 
                GridView1.DataSource = list;
                GridView1.DataBind();           
            }
        }
    }
}
