/*
 * Shows the message other pages put in Session["ERROR"] before redirecting here, as ActualizarTerm
 * does; the page expects that entry to be set.
 */
namespace Terminales
{
    using System;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    public class Error : Page
    {
        protected HyperLink HyperLink1;
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox txtError;

        protected void Page_Load(object sender, EventArgs e)
        {
            this.txtError.Text = base.Session["ERROR"].ToString();
        }
    }
}
