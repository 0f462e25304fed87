/*
 * Lets a logged-in user manage phone numbers in lists: add a number to the list chosen in ddlLista
 * with a lock, unlock or remove action, act on checked grid rows, or look up one number. Each
 * change is first sent as a rule built by Seltatix.Reglas through Seltatix.Enviar, and the reply
 * is read back. Only a reply of "00" lets the code go on to the next rule or to the CatCelulares
 * storage calls. Page_Load processes the grid checkboxes on every postback before any button
 * handler runs, then rebinds the grid from the selected list. Failures leave their message in
 * lblValidaCel.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Terminales;
using MySql.Data;
using System.Data.SqlClient;
using MySql.Data.MySqlClient;

namespace Terminales
{
	public partial class BloqueoCel : System.Web.UI.Page
	{
		/// <summary>
		/// Runs on every request before the button click handlers. On first load it fills the list
		/// dropdown, on postbacks it applies the actions of the checked grid rows, and in both
		/// cases it ends by rebinding the grid to the selected list.
		/// </summary>
		protected void Page_Load(object sender, EventArgs e)
		{
            CatCelulares cc = new CatCelulares();
            Seltatix.Reglas rs=new Seltatix.Reglas();
            Seltatix.Enviar es=new Seltatix.Enviar();

            // Hidden at the start of every request, so a message shows only when something in this
            // request makes it visible again.
            lblValidaCel.Visible = false;

            string regla = "";
            string resp = "";

            // Response.Redirect with one argument ends the request, so the code below runs only
            // for a session with a user. Users whose role is "3" are sent to the menu instead of
            // this page.
            if (Session["USER"] == null) Response.Redirect("./Default.aspx");
            if (Session["ROL"].ToString().Equals("3"))	Response.Redirect("./Menu.aspx");

            if (!IsPostBack)
            {
                DataTable dtLista;
                // The dropdown shows the Lista column and posts back the ID column, but the rest
                // of the page names a list by its shown text, not by the ID.
                dtLista = cc.CargaListaCelulares();


                ddlLista.DataSource = dtLista;
                ddlLista.DataValueField = "ID";
                ddlLista.DataTextField = "Lista";
                ddlLista.DataBind();

            }
            else
            {
                // These rows are the ones rendered last time and rebuilt from view state, so
                // Cells[3] holds the number and Cells[4] the action text as they were shown. A row
                // can have both boxes checked, and the chkb part then runs before the chke part.
                for (int j = 0; j < GridView1.Rows.Count; j++)
                {
                    System.Web.UI.WebControls.CheckBox chkb = (System.Web.UI.WebControls.CheckBox)GridView1.Rows[j].FindControl("chkb");
                    if (chkb.Checked)
                    {
                        string celular = GridView1.Rows[j].Cells[3].Text;
                        string accion = GridView1.Rows[j].Cells[4].Text;

                        // An action cell of "Bloqueo" sends the lock rule, and any other text,
                        // including an empty cell, sends the unlock rule. Either way the stored
                        // status changes only after a "00" reply, using the action text from the
                        // cell.
                        if (accion.Equals("Bloqueo"))
                        {
                            regla = rs.ReglaBloqueoCelular(celular, Session["USER"].ToString());
                            // Each rule goes out through EnviarReglaBase24 and the raw reply is
                            // passed to LeerRespuestaTandem. The code treats "00" as success and
                            // shows any other value as the error code.
                            resp = es.EnviarReglaBase24(regla);
                            resp = es.LeerRespuestaTandem(resp);
                            if (resp.Equals("00"))
                            {
                                cc.CambiarStatus(celular, accion, Session["USER"].ToString());
                                
                            }
                            else
                            {
                                // A later failing row overwrites this text, so after several
                                // failures only the last one is shown.
                                lblValidaCel.Text = " No se pudo bloquear el Celular, Error Code: " + resp;
                                lblValidaCel.Visible = true;
                            }
                        }
                        else
                        {
                            regla = rs.ReglaDesBloqueoCelular(celular, Session["USER"].ToString());
                            resp = es.EnviarReglaBase24(regla);
                            resp = es.LeerRespuestaTandem(resp);
                            if (resp.Equals("00"))
                            {
                                cc.CambiarStatus(celular, accion, Session["USER"].ToString());
                            }
                            else
                            {
                                lblValidaCel.Text = " No se pudo bloquear el Celular, Error Code: " + resp;
                                lblValidaCel.Visible = true;
                            }
                        
                        }
                    }

                    // Removal takes two rules in order: unlock first, then the removal rule for
                    // the list selected in ddlLista, but only if the unlock answered "00". The
                    // local entry is deleted only when both succeed, so a failed second step
                    // leaves the number unlocked but still stored.
                    System.Web.UI.WebControls.CheckBox chke = (System.Web.UI.WebControls.CheckBox)GridView1.Rows[j].FindControl("chke");
                    if (chke.Checked)
                    {
                        string celular = GridView1.Rows[j].Cells[3].Text;
                        regla = rs.ReglaDesBloqueoCelular(celular, Session["USER"].ToString());
                        resp = es.EnviarReglaBase24(regla);
                        resp = es.LeerRespuestaTandem(resp);
                        if (resp.Equals("00"))
                        {
                            regla = rs.ReglaBajaCelular(celular, ddlLista.SelectedItem.Text, Session["USER"].ToString());
                            resp = es.EnviarReglaBase24(regla);
                            resp = es.LeerRespuestaTandem(resp);
                            if (resp.Equals("00"))
                            {
                                cc.EliminarCelular(celular, ddlLista.SelectedItem.Text);
                            }
                            else
                            {
                                lblValidaCel.Text = " No se pudo eliminar el Celular de la lista, Error Code: " + resp;
                                lblValidaCel.Visible = true;
                            }
                        }
                        else
                        {
                            lblValidaCel.Text = " No se pudo desbloquear el Celular, Error Code: " + resp;
                            lblValidaCel.Visible = true;
                        }                                           
                    }
                }

                

            }
            // SelectedItem is null when the dropdown has no items, so the grid is bound only when
            // at least one list exists. Binding rebuilds the rows, so boxes checked in this post
            // are not carried into the next one.
            if (ddlLista.Items.Count != 0)
            {
                DataTable dtBloqueoCel;
                dtBloqueoCel = cc.CargaCelulares(ddlLista.SelectedItem.Text);
                GridView1.DataSource = dtBloqueoCel;
                GridView1.DataBind();
            }			
		}
		
		/// <summary>
		/// Adds or changes one typed number. The number must pass ValidaCel, ExisteCelular must
		/// return empty, and VerificaCelular must return 0 before any rule is sent. The grid is
		/// rebound to the selected list at the end whatever the outcome.
		/// </summary>
		protected void Button1_Click(object sender, EventArgs e)
		{
            CatCelulares cc = new CatCelulares();
            string usuario = "";
            string fiid = ValidaFIID(ddlFiid.SelectedItem.Text);            
            DataTable dtBloqueoCel;
            int valor=0;

            valor = ValidaCel(txtCelular.Text);
            if (valor == 1) // celular valido
            {
                // A non-empty result is taken as the list the number already belongs to, and that
                // list is shown in the message.
                usuario = cc.ExisteCelular(txtCelular.Text); // si está dado de alta en alguna lista

                if (usuario.Length == 0) // celular no está dado de alta en ninguna lista
                {
                    valor = cc.VerificaCelular(txtCelular.Text, ddlLista.SelectedItem.Text, ddlAccion.SelectedItem.Text); //verificando
                                                //si ya existe en la misma lista                                                                                                                                                                                             
                    if (valor == 0)  // celular no existe en la lista o no existe de alta en Base24                                                                                                                                                                                                                                                               
                    {
                        Seltatix.Reglas rs = new Seltatix.Reglas();
                        Seltatix.Enviar es = new Seltatix.Enviar();
                        string regla = "";
                        string resp = "";

                        // The branch is chosen by the action's SelectedValue, while the storage
                        // and log calls record its SelectedItem.Text. "Bloqueo" and "Desbloqueo"
                        // both add the number to the list first and then send the lock or unlock
                        // rule. Any other value sends the removal rule first and then the unlock
                        // rule.
                        if (ddlAccion.SelectedValue.Equals("Bloqueo")) //Si la operación es bloqueo
                        {
                            regla = rs.ReglaAltaCelular(txtCelular.Text, ddlLista.SelectedItem.Text, Session["USER"].ToString());
                            resp = es.EnviarReglaBase24(regla);
                            resp = es.LeerRespuestaTandem(resp);
                            if (resp.Equals("00"))
                            {
                                regla = rs.ReglaBloqueoCelular(txtCelular.Text, Session["USER"].ToString());
                                resp = es.EnviarReglaBase24(regla);
                                resp = es.LeerRespuestaTandem(resp);
                                if (resp.Equals("00"))
                                {
                                    // EliminarCelular runs before GuardarCelulares for this number
                                    // and list, and the log entry is written last. None of these
                                    // run unless both rules answered "00".
                                    cc.EliminarCelular(txtCelular.Text, ddlLista.SelectedItem.Text);

                                    cc.GuardarCelulares(txtCelular.Text, ddlFiid.SelectedItem.Text, ddlLista.SelectedItem.Text,
                                            ddlAccion.SelectedItem.Text, Session["USER"].ToString());

                                    cc.GuardarLog(txtCelular.Text, ddlFiid.SelectedItem.Text, ddlLista.SelectedItem.Text,
                                            ddlAccion.SelectedItem.Text, Session["USER"].ToString());
                                }
                                else
                                {
                                    lblValidaCel.Text = " No se pudo bloquear el Celular, Error Code: " + resp;
                                    lblValidaCel.Visible = true;
                                }
                            }
                            else
                            {
                                lblValidaCel.Text = " No se pudo Agregar el Celular a la lista, Error Code: " + resp;
                                lblValidaCel.Visible = true;
                            }
                        }
                        else
                            if (ddlAccion.SelectedValue.Equals("Desbloqueo")) // si la accion es desbolqueo
                            {
                                regla = rs.ReglaAltaCelular(txtCelular.Text, ddlLista.SelectedItem.Text, Session["USER"].ToString());
                                resp = es.EnviarReglaBase24(regla);
                                resp = es.LeerRespuestaTandem(resp);
                                if (resp.Equals("00"))
                                {
                                    regla = rs.ReglaDesBloqueoCelular(txtCelular.Text, Session["USER"].ToString());
                                    resp = es.EnviarReglaBase24(regla);
                                    resp = es.LeerRespuestaTandem(resp);
                                    if (resp.Equals("00"))
                                    {
                                        cc.EliminarCelular(txtCelular.Text, ddlLista.SelectedItem.Text);
                                        cc.GuardarCelulares(txtCelular.Text, ddlFiid.SelectedItem.Text, ddlLista.SelectedItem.Text,
                                            ddlAccion.SelectedItem.Text, Session["USER"].ToString());

                                        cc.GuardarLog(txtCelular.Text, ddlFiid.SelectedItem.Text, ddlLista.SelectedItem.Text,
                                            ddlAccion.SelectedItem.Text, Session["USER"].ToString());
                                    }
                                    else
                                    {
                                        lblValidaCel.Text = " No se pudo Desbloquear el Celular, Error Code: " + resp;
                                        lblValidaCel.Visible = true;
                                    }
                                }
                                else
                                {
                                    lblValidaCel.Text = " No se pudo Agregar el Celular a la lista, Error Code: " + resp;
                                    lblValidaCel.Visible = true;
                                }
                            }
                            else
                            {
                                // Unlike the two other actions, the removal path only deletes the
                                // stored entry and writes the log; it saves no new row.
                                regla = rs.ReglaBajaCelular(txtCelular.Text, ddlLista.SelectedItem.Text, Session["USER"].ToString());
                                resp = es.EnviarReglaBase24(regla);
                                resp = es.LeerRespuestaTandem(resp);
                                if (resp.Equals("00"))
                                {                                    
                                    regla = rs.ReglaDesBloqueoCelular(txtCelular.Text, Session["USER"].ToString());
                                    resp = es.EnviarReglaBase24(regla);
                                    resp = es.LeerRespuestaTandem(resp);
                                    if (resp.Equals("00"))
                                    {
                                        cc.EliminarCelular(txtCelular.Text, ddlLista.SelectedItem.Text);
                                        cc.GuardarLog(txtCelular.Text, ddlFiid.SelectedItem.Text, ddlLista.SelectedItem.Text,
                                            ddlAccion.SelectedItem.Text, Session["USER"].ToString());
                                    }
                                    else
                                    {
                                        lblValidaCel.Text = " No se pudo Eliminar el Celular, Error Code: " + resp;
                                        lblValidaCel.Visible = true;
                                    }
                                }
                                else
                                {
                                    lblValidaCel.Text = " No se pudo Eliminar el Celular a la lista, Error Code: " + resp;
                                    lblValidaCel.Visible = true;
                                }

                            }
                    }
                    else
                    {
                        // The label is shown with whatever text it already holds, because this
                        // path sets none.
                        lblValidaCel.Visible = true;
                    }
                }
                else
                {
                    lblValidaCel.Text = "El Celular ya pertenece a la lista: " + usuario;
                    lblValidaCel.Visible = true;
                }
            }
            else
            {
                lblValidaCel.Text = "El Celular es invalido!";
                lblValidaCel.Visible = true;
            }

            // Runs after every outcome, including invalid input, so the grid reflects any change
            // just made to the selected list.
            dtBloqueoCel = cc.CargaCelulares(ddlLista.SelectedItem.Text);
            GridView1.DataSource = dtBloqueoCel;
            GridView1.DataBind();
		}
		
		

		/// <summary>
		/// Left empty. A new list selection still shows because Page_Load rebinds the grid from
		/// ddlLista.SelectedItem on each postback.
		/// </summary>
		protected void ddlLista_SelectedIndexChanged(object sender, EventArgs e)
        {   
            
                
		}

        /// <summary>
        /// Looks up the typed number and binds the grid to that result. This handler runs after
        /// Page_Load's rebinding, so the lookup result is what gets rendered.
        /// </summary>
        protected void Button2_Click(object sender, EventArgs e)
        {
            CatCelulares cc = new CatCelulares();
            DataTable dtBloqueoCel;
            dtBloqueoCel = cc.ConsultaCelular(txtCelular.Text);
            GridView1.DataSource = dtBloqueoCel;
            GridView1.DataBind();
        }

        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Maps the chosen carrier name to a code, and three of the five names share the same code.
        /// Any other text gives an empty string, including a name in different case, because the
        /// switch compares exactly.
        /// </summary>
        private string ValidaFIID(string valor)
        {
            string fiid = "";
            switch (valor)
            {
                case "TELCEL":
                    fiid = "CELE";
                    break;
                case "IUSACELL":
                    fiid = "PTOD";
                    break;
                case "UNEFON":
                    fiid = "PTOD";
                    break;
                case "MOVISTAR":
                    fiid = "PTOD";
                    break;
                case "NEXTEL":
                    fiid = "PRET";
                    break;
                
            }
            return fiid;
        }

        /// <summary>
        /// Returns 1 for exactly ten characters that are all digits, and 0 otherwise.
        /// NumberStyles.None rejects signs, spaces and separators, and ten digits always fit in a
        /// long. Example: "0123456789" gives 1, "012 456789" gives 0 from the parse, and a
        /// nine-digit string gives 0 from the length check.
        /// </summary>
        private int ValidaCel(string idNum)
        {
           long auxId = 0;
           //Verificar si es un numero
           
           if (idNum.Length == 10)
           {
               try
               {
                   auxId = Int64.Parse(idNum, System.Globalization.NumberStyles.None);
               }
               catch
               {
                   return 0;
               }

           }
           else
                   return 0;

           return 1;
        }

	}
}
