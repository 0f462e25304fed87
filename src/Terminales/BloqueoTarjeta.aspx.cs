/*
 * Page that adds card numbers to, or removes them from, a chosen list and shows that list's
 * current cards, reading and writing through CatTarjetas.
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
using Seltatix;

namespace Terminales
{
    public partial class BloqueoTarjeta : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {


            CatTarjetas cat = new CatTarjetas();

            // Users without a session go to the login page, and role 3 is sent to the menu, so
            // only other roles reach the list controls.
            if (Session["USER"] == null) Response.Redirect("./Default.aspx");
            if (Session["ROL"].ToString().Equals("3"))
            {
                Response.Redirect("./Menu.aspx");
            }

            if (!Page.IsPostBack)
            {

                // Lists are bound only on the first load so the user's selection survives
                // postbacks. The grid is reloaded on every request by list name
                // (SelectedItem.Text), not by ID.
                DataTable dt = cat.CargaListaTarjetas();
                ddlLista.DataSource = dt;
                ddlLista.DataValueField = "ID";
                ddlLista.DataTextField = "Lista";
                ddlLista.DataBind();
            }

            if (ddlLista.Items.Count != 0)
            {
                DataTable dt2 = cat.CargaTarjetas(ddlLista.SelectedItem.Text);
                GridView1.DataSource = dt2;
                GridView1.DataBind();
            }

        }


        protected void Button1_Click(object sender, EventArgs e)
        {
            CatTarjetas cat = new CatTarjetas();
            if (!Page.IsValid) return;

            // Both actions delete the card from the list first, and Bloqueo then re-inserts it, so
            // repeating a block leaves one row instead of duplicates. The log stores the action's
            // display text and the session user.
            if (ddlAccion.SelectedValue.Equals("Bloqueo"))
            {
                cat.EliminarTarjeta(txtTarjeta.Text, ddlLista.SelectedItem.Text);
                cat.GuardarTarjetas(txtTarjeta.Text, ddlLista.SelectedItem.Text,ddlAccion.SelectedItem.Text, Session["USER"].ToString());
                cat.GuardarLog(txtTarjeta.Text, ddlLista.SelectedItem.Text, ddlAccion.SelectedItem.Text, Session["USER"].ToString());
            }
            else
            {
                cat.EliminarTarjeta(txtTarjeta.Text, ddlLista.SelectedItem.Text);
                cat.GuardarLog(txtTarjeta.Text, ddlLista.SelectedItem.Text, ddlAccion.SelectedItem.Text, Session["USER"].ToString());
                
            }

            // Page_Load runs before this handler and bound the old rows, so the grid is rebound
            // here to show the change.
            DataTable dt2 = cat.CargaTarjetas(ddlLista.SelectedItem.Text);
            GridView1.DataSource = dt2;
            GridView1.DataBind();
        }

        protected void ddlLista_SelectedIndexChanged(object sender, EventArgs e)
        {


        }


    }
}
