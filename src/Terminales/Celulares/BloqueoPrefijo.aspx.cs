/*
 * Page that adds phone prefixes to, or removes them from, a chosen list and shows that list's
 * contents, calling CatPrefijos in the same sequence as the card page.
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

namespace Terminales.Celulares
{
    public partial class BloqueoPrefijo : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            CatPrefijos cat = new CatPrefijos();

            // Redirect targets start with ../ because this page sits one folder down in Celulares.
            // Role 3 is sent back to the menu.
            if (Session["USER"] == null) Response.Redirect("../Default.aspx");
            if (Session["ROL"].ToString().Equals("3"))
            {
                Response.Redirect("../Menu.aspx");
            }

            if (!Page.IsPostBack)
            {

                // Lists bind only on the first load so the selection survives postbacks, while the
                // grid reloads by list name on every request.
                DataTable dt = cat.CargaListaPrefijos();
                ddlLista.DataSource = dt;
                ddlLista.DataValueField = "ID";
                ddlLista.DataTextField = "Lista";
                ddlLista.DataBind();
           }


             if (ddlLista.Items.Count != 0)
            {
                DataTable dt2 = cat.CargaPrefijos(ddlLista.SelectedItem.Text);
                GridView1.DataSource = dt2;
                GridView1.DataBind();
            }
         
           }

        
        protected void Button1_Click(object sender, EventArgs e)
        {
            CatPrefijos cat = new CatPrefijos();
            if (!Page.IsValid) return;
            
            // Both actions call EliminarPrefijo first, and only Bloqueo then calls
            // GuardarPrefijos. Both log the action's display text together with the session user.
            if (ddlAccion.SelectedValue.Equals("Bloqueo"))
            {
                cat.EliminarPrefijo(txtPrefijo.Text, ddlLista.SelectedItem.Text);
                cat.GuardarPrefijos(txtPrefijo.Text, ddlLista.SelectedItem.Text, ddlAccion.SelectedItem.Text, Session["USER"].ToString());
                cat.GuardarLog(txtPrefijo.Text, ddlLista.SelectedItem.Text, ddlAccion.SelectedItem.Text, Session["USER"].ToString());
            }
            else
            {
                cat.EliminarPrefijo(txtPrefijo.Text, ddlLista.SelectedItem.Text);
                cat.GuardarLog(txtPrefijo.Text, ddlLista.SelectedItem.Text, ddlAccion.SelectedItem.Text, Session["USER"].ToString());
               
            }
            
            // Rebinding is needed because Page_Load bound the grid before this handler changed the
            // data.
            DataTable dt2 = cat.CargaPrefijos(ddlLista.SelectedItem.Text);
            GridView1.DataSource = dt2;
            GridView1.DataBind();
        }

        protected void ddlLista_SelectedIndexChanged(object sender, EventArgs e)
        {


        }


    }
}
