/*
 * Web page for adding and removing card rules. On the first load it fills the filter drop-downs
 * from several catalog classes, and on every load it rebinds the rule grid. Adding a rule builds a
 * message from the form and sends it through Enviar; only when the reply reads "00" is the rule
 * stored through CatFiltros. Removing a grid row follows the same order: send first, then store.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Preautorizador
{
    public partial class Filtros : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing USER session entry makes ToString throw, and the catch redirects to
                // Default.aspx one folder up.
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();
            }
            catch (Exception) {
                Response.Redirect("../Default.aspx");
            }


            Catalogos.CatFiltros cat = new Catalogos.CatFiltros();
            // The grid is rebound on every request, postbacks included, so it shows the table
            // before any click handler runs. The handlers rebind it again after changing the
            // table.
            DataTable dt = cat.CargaDatos();
            GridView1.DataSource = dt;
            GridView1.DataBind();

            // Drop-downs are filled only on the first request. On postbacks their items and
            // selections return from view state, and rebinding here would reset the user's
            // choices.
            if (!Page.IsPostBack)
            {
                Catalogos.CatGiros giros = new Catalogos.CatGiros();
                DataTable dtb = giros.CargaListaGrupo();
                ddlGrupoGiros.DataSource = dtb;
                ddlGrupoGiros.DataValueField = "ID";
                ddlGrupoGiros.DataTextField = "Lista";
                ddlGrupoGiros.DataBind();
                // Each list gets an empty first item with an empty value, so "nothing selected"
                // reads as a zero-length Text, which Button1_Click checks.
                ddlGrupoGiros.Items.Insert(0, new ListItem("", ""));
                dtb = giros.CargaListaGiros();
                ddlGiros.DataSource = dtb;
                ddlGiros.DataValueField = "ID";
                // Giro codes are shown as their own text. The description appears instead as the
                // panel tooltip, set by ddlLista_SelectedIndexChanged.
                ddlGiros.DataTextField = "ID";
                ddlGiros.DataBind();
                ddlGiros.Items.Insert(0, new ListItem("", ""));

                Catalogos.CatAfiliaciones afili = new Catalogos.CatAfiliaciones();
                dtb = afili.CargaListaGrupo();
                ddlGrupoAfiliaciones.DataSource = dtb;
                ddlGrupoAfiliaciones.DataValueField = "ID";
                ddlGrupoAfiliaciones.DataTextField = "Lista";
                ddlGrupoAfiliaciones.DataBind();
                ddlGrupoAfiliaciones.Items.Insert(0, new ListItem("", ""));

                Catalogos.CatModos modos = new Catalogos.CatModos();
                dtb = modos.CargaListaGrupo();
                ddlGrupoModos.DataSource = dtb;
                ddlGrupoModos.DataValueField = "ID";
                ddlGrupoModos.DataTextField = "Lista";
                ddlGrupoModos.DataBind();
                ddlGrupoModos.Items.Insert(0, new ListItem("", ""));

                Catalogos.CatCountry pais = new Catalogos.CatCountry();
                dtb = pais.CargaListaGrupo();
                ddlGrupoPais.DataSource = dtb;
                ddlGrupoPais.DataValueField = "ID";
                ddlGrupoPais.DataTextField = "Lista";
                ddlGrupoPais.DataBind();
                ddlGrupoPais.Items.Insert(0, new ListItem("", ""));
                dtb = pais.CargaListaPaises();
                ddlPais.DataSource = dtb;
                ddlPais.DataValueField = "ID";
                ddlPais.DataTextField = "Lista";
                ddlPais.DataBind();
                ddlPais.Items.Insert(0, new ListItem("", ""));
            }
        }

        /// <summary>
        /// Validates the form, sends a new rule for the card, and records it locally only after the
        /// remote side accepts it. Whatever the outcome, the grid is refreshed and the text boxes
        /// are cleared.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Seltatix.Reglas reglas = new Seltatix.Reglas();
            Seltatix.Enviar enviar = new Seltatix.Enviar();
            Catalogos.CatFiltros cat = new Catalogos.CatFiltros();
            lblValida.Text = "";
            lblResultado.Visible = false;
            string ip = "";
            string blacklist = "";
            bool validainfo = false;

            // A checked box sends "1", and an unchecked one sends the empty string.
            if (rdoBLK.Checked == true)
                blacklist = "1";

            // Times such as "08:30" become "0830".
            string horai = ddlHorai.Text.Replace(":","");
            string horaf = ddlHoraf.Text.Replace(":", "");
            // Each checked mode adds one letter, always in A to E order. Checking chk01 and chk80
            // gives "AD", and checking none gives "".
            string modo = "";
            if (chk01.Checked == true)
            {
                modo = modo + "A";
            }
            if (chk02.Checked == true)
            {
                modo = modo + "B";
            }
            if (chk05.Checked == true)
            {
                modo = modo + "C";
            }
            if (chk80.Checked == true)
            {
                modo = modo + "D";
            }
            if (chk90.Checked == true)
            {
                modo = modo + "E";
            }

            

            // Only the length is checked, so any 16 characters pass.
            if (txtTarjeta.Text.Length == 16)
            {
                string idregla = cat.RegresaIDRegla(txtTarjeta.Text);
                if (validainfo == false)
                {
                    // At least one of three filter kinds must be chosen: a giro or giro group, an
                    // affiliation or affiliation group, or a mode or mode group.
                    if (!ddlGrupoGiros.Text.Length.Equals(0) || !ddlGiros.SelectedValue.Length.Equals(0))
                    {
                        validainfo = true;
                    }
                    if (!ddlGrupoAfiliaciones.Text.Length.Equals(0) || !txtAfiliacion.Text.Length.Equals(0))
                    {
                        validainfo = true;
                    }

                    if (!ddlGrupoModos.Text.Length.Equals(0) || !modo.Length.Equals(0))
                    {
                        validainfo = true;
                    }

                    if (validainfo == true)
                    {
                        String mmi = "";
                        // mmi is kept only when a transaction amount was entered, and it is stored
                        // in front of that amount with a space between them. The message built
                        // below uses ddlMMI.SelectedValue either way.
                        if (txtMontoTrans.Text.Length != 0)
                        {
                            mmi = ddlMMI.Text;
                        }

                        //Envio la regla individual
                        string trama = reglas.ReglaTarjetaIndividual(idregla, txtTarjeta.Text, txtMontoTrans.Text, txtMonto.Text, ddlMMI.SelectedValue, txtAcumuladoD.Text, txtAcumuladoS.Text, txtAcumuladoQ.Text, txtAcumuladoM.Text, txtTransD.Text, txtTransS.Text, txtTransQ.Text, txtTransM.Text, ddlGiros.SelectedValue, txtAfiliacion.Text, ddlGrupoGiros.Text, ddlGrupoAfiliaciones.Text, modo, ddlGrupoModos.Text, horai, horaf, ip, blacklist, Session["USER"].ToString(),txtCode.Text,ddlGrupoCode.Text,ddlPais.SelectedItem.Text,ddlGrupoPais.Text,ddlEstado.SelectedValue,ddlGrupoEstado.Text);
                        // ReglasAdicionales takes the card and the built message and returns the
                        // text that is actually sent.
                        string envio = cat.ReglasAdicionales(txtTarjeta.Text, trama);
                        string respuesta = enviar.EnviarReglaBase24(envio);
                        respuesta = enviar.LeerRespuestaTandem(respuesta);

                        // "00" is the only reply treated as success. Any other code is shown to
                        // the user and nothing is stored.
                        if (respuesta.Equals("00"))
                        {

                            //Guardo los datos en la BD. con id 0000
                            idregla = CalcularIDRegla(idregla);
                            trama = CalcularTrama(trama);
                            cat.AltaRegla(idregla, txtDescripcion.Text, txtTarjeta.Text, mmi + " " + txtMontoTrans.Text, txtMonto.Text, txtAcumuladoD.Text, txtAcumuladoS.Text, txtAcumuladoQ.Text, txtAcumuladoM.Text, txtTransD.Text, txtTransS.Text, txtTransQ.Text, txtTransM.Text, ddlGiros.SelectedValue, txtAfiliacion.Text, ddlGrupoGiros.Text, ddlGrupoAfiliaciones.Text, ddlGrupoModos.Text, modo, horai, horaf, ip, blacklist, Session["USER"].ToString(),txtCode.Text,ddlGrupoCode.Text,ddlPais.Text,ddlGrupoPais.Text,ddlEstado.Text,ddlGrupoEstado.Text, trama);

                            lblResultado.Text = "La regla se agrego con exito.";
                            lblResultado.Visible = true;
                        }
                        else
                        {
                            lblValida.Text = " No se pudo agregar la regla, Error Code: " + respuesta;
                            lblValida.Visible = true;
                        }
                    }
                    else
                    {
                        lblValida.Text = " Debe selecionar un Giro o Grupo de giros, una Afiliacion o Grupo de afiliaciones, o modo indivudal o Grupo de Modos.";
                        lblValida.Visible = true;
                    }

                }
                else
                {
                    lblValida.Text = " La Tarjeta ya tiene asignada una Regla ";
                    lblValida.Visible = true;
                }
            }
            else
            {
                lblValida.Text = " Debe capturar un numero de Tarjeta valido ";
                lblValida.Visible = true;
            }

            DataTable dt = cat.CargaDatos();
            GridView1.DataSource = dt;
            GridView1.DataBind();
            // Clearing runs after every outcome, including validation errors, so the user must
            // re-enter the form.
            ClearTextBoxes(this.Page);

        }

        /// <summary>
        /// Deleting uses the text of the selected row's cells 1 and 3 as the two keys. It deletes
        /// remotely first and, only on a "00" reply, from the local table.
        /// </summary>
        protected void GridView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            Seltatix.Reglas reglas = new Seltatix.Reglas();
            Seltatix.Enviar enviar = new Seltatix.Enviar();
            Catalogos.CatFiltros cat = new Catalogos.CatFiltros();
            lblResultado.Visible = false;
            lblValida.Visible = false;

            string trama = reglas.ReglaEliminarTarjetaIndividual(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[3].Text,Session["USER"].ToString());
            string respuesta = enviar.EnviarReglaBase24(trama);
            respuesta = enviar.LeerRespuestaTandem(respuesta);

            if (respuesta.Equals("00"))
            {
                cat.BajaRegla(GridView1.SelectedRow.Cells[1].Text, GridView1.SelectedRow.Cells[3].Text,Session["USER"].ToString());
                lblResultado.Text = "La Regla se Elimino con exito.";
                lblResultado.Visible = true;
            }
            else
            {
                lblValida.Text = " No se pudo Eliminar la regla, Error Code: " + respuesta;
                lblValida.Visible = true;
            }


            DataTable dt = cat.CargaDatos();
            GridView1.DataSource = dt;
            GridView1.DataBind();

        }

        /// <summary>
        /// Walks the control tree recursively, emptying TextBoxes and unchecking RadioButtons.
        /// Controls of other types, such as the rdoBLK CheckBox and the drop-downs, keep their
        /// values, and the children of a matched control are not visited.
        /// </summary>
        protected void ClearTextBoxes(Control p1)
        {
            foreach (Control c in p1.Controls)
            {
                if (c is TextBox)
                {
                    TextBox t = c as TextBox;
                    if (t != null)
                    {
                        t.Text = string.Empty;
                    }
                }
                else if (c is RadioButton)
                {
                    RadioButton r = c as RadioButton;
                    r.Checked = false;
                }
                else if (c.Controls.Count > 0)
                {
                    ClearTextBoxes(c);
                }
            }
        }

        /// <summary>
        /// Left-pads with zeros up to four characters, so "7" becomes "0007" and "123" becomes
        /// "0123".
        /// </summary>
        private string CalcularIDRegla(String idregla)
        {
            while (idregla.Length != 4)
                idregla = "0" + idregla;
            return idregla;
        }

        /// <summary>
        /// Keeps the message from the first "&lt;Rule" onward and removes every
        /// "&lt;/Profile&gt;&lt;/Message&gt;&lt;/Heading&gt;" sequence, leaving only the rule
        /// element for storage.
        /// </summary>
        private string CalcularTrama(String trama)
        {
            int index = trama.IndexOf("<Rule");
            trama = trama.Substring(index);
            trama = trama.Replace("</Profile></Message></Heading>", "");
            return trama;
        }


        /// <summary>
        /// Once a transaction amount is typed, the other amount box is disabled and greyed out.
        /// </summary>
        protected void txtMontoTrans_TextChanged(object sender, EventArgs e)
        {
            txtMonto.Enabled = false;
            txtMonto.BackColor = System.Drawing.Color.SlateGray;
        }
        /// <summary>
        /// Shows the selected giro's description as the panel tooltip. An empty selection or an
        /// unknown code gives an empty tooltip.
        /// </summary>
        protected void ddlLista_SelectedIndexChanged(object sender, EventArgs e)
        {
            Catalogos.CatGiros cat = new Catalogos.CatGiros();
            Panel1.ToolTip = cat.ObtenerDescripcion(ddlGiros.SelectedValue);
        }
    }
}
