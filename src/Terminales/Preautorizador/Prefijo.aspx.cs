/*
 * Page for adding prefix rules and deleting them. Page_Load sends users without a session user
 * back to the start page, always rebinds the rule grid from CatBin, and fills the criteria
 * drop-downs from the catalog classes only on the first request. The add button builds a rule
 * message from the form with Seltatix.Reglas, extends it through CatBin and sends it to Base24
 * with Seltatix.Enviar. The rule is stored through CatBin.AltaRegla only when the reply code is
 * "00". Selecting a grid record sends a delete message and calls BajaRegla on the same "00"
 * condition. Both handlers finish by rebinding the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Catalogos;

namespace Preautorizador
{
    public class Prefijo : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblUsuario;
        protected System.Web.UI.WebControls.TextBox txtDescripcion;
        protected System.Web.UI.WebControls.TextBox txtPrefijo;
        protected System.Web.UI.WebControls.Image Image2;
        /// <summary>
        /// Its selected value goes into the rule message, but it is stored only when txtMontoTrans
        /// holds an amount.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlMMI;
        protected System.Web.UI.WebControls.TextBox txtMontoTrans;
        protected System.Web.UI.WebControls.TextBox txtMonto;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator1;
        protected System.Web.UI.WebControls.TextBox txtAcumuladoD;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator2;
        protected System.Web.UI.WebControls.TextBox txtTransD;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator3;
        protected System.Web.UI.WebControls.TextBox txtAcumuladoS;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator4;
        protected System.Web.UI.WebControls.TextBox txtTransS;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator5;
        protected System.Web.UI.WebControls.TextBox txtAcumuladoQ;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator6;
        protected System.Web.UI.WebControls.TextBox txtTransQ;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator7;
        protected System.Web.UI.WebControls.TextBox txtAcumuladoM;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator8;
        protected System.Web.UI.WebControls.TextBox txtTransM;
        protected System.Web.UI.WebControls.CompareValidator CompareValidator9;
        protected System.Web.UI.WebControls.Image Image4;
        protected System.Web.UI.WebControls.Panel Panel1;
        protected System.Web.UI.WebControls.DropDownList ddlGiros;
        protected System.Web.UI.WebControls.DropDownList ddlGrupoGiros;
        protected System.Web.UI.WebControls.TextBox txtAfiliacion;
        protected System.Web.UI.WebControls.DropDownList ddlGrupoAfiliaciones;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.DropDownList ddlGrupoCode;
        protected System.Web.UI.WebControls.DropDownList ddlPais;
        protected System.Web.UI.WebControls.DropDownList ddlGrupoPais;
        protected System.Web.UI.WebControls.DropDownList ddlEstado;
        protected System.Web.UI.WebControls.DropDownList ddlGrupoEstado;
        /// <summary>
        /// Each of chk01 to chk90 that is checked adds one mode letter in Button1_Click.
        /// </summary>
        protected System.Web.UI.WebControls.RadioButton chk01;
        protected System.Web.UI.WebControls.RadioButton chk02;
        protected System.Web.UI.WebControls.RadioButton chk05;
        protected System.Web.UI.WebControls.RadioButton chk80;
        protected System.Web.UI.WebControls.RadioButton chk90;
        /// <summary>
        /// Bound to the group names from CatModos.CargaListaGrupo.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList ddlGrupoModos;
        protected System.Web.UI.WebControls.DropDownList ddlPaisEX;
        protected System.Web.UI.WebControls.DropDownList ddlGrupoPaisEX;
        protected System.Web.UI.WebControls.DropDownList ddlEstadoEX;
        protected System.Web.UI.WebControls.DropDownList ddlGrupoEstadoEX;
        protected System.Web.UI.WebControls.TextBox txtCodeEX;
        protected System.Web.UI.WebControls.DropDownList ddlGrupoCodeEX;
        protected System.Web.UI.WebControls.DropDownList ddlHorai;
        protected System.Web.UI.WebControls.DropDownList ddlHoraf;
        protected System.Web.UI.WebControls.Image Image6;
        /// <summary>
        /// This is a CheckBox; when checked, Button1_Click sets estado to "1".
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox rdoBLK;
        protected System.Web.UI.WebControls.Button Button1;
        /// <summary>
        /// lblValida carries validation and remote error text, and lblResultado carries success
        /// text.
        /// </summary>
        protected System.Web.UI.WebControls.Label lblValida;
        protected System.Web.UI.WebControls.Label lblResultado;
        /// <summary>
        /// Its records are read by the field names "ID Regla" and "Prefijo" in
        /// GridView1_SelectedIndexChanged.
        /// </summary>
        protected Obout.Grid.Grid Grid1;

         
            protected void Page_Load(object sender, System.EventArgs e) {
                try {
                    // If the session has no USER, ToString throws and the catch redirects.
                    // Response.Redirect(string) ends the response, so the code below runs only for
                    // a signed-in user.
                    this.lblUsuario.Text = "Usuario:" + this.Session["USER"].ToString();
                } catch (Exception) {
                    this.Response.Redirect("../Default.aspx");
                }
                
                // Rebinding on every request, postbacks included, shows the stored rules before
                // any click handler runs. The handlers rebind again after their changes.
                CatBin cdatos = new CatBin();
                System.Data.DataTable dt = cdatos.CargaDatos();
                this.Grid1.DataSource = dt;
                this.Grid1.DataBind();

                // Lists are filled only on the first request. On postback, view state keeps their
                // items and selections, which rebinding would reset.
                if (!this.Page.IsPostBack) {
                    CatGiros cGiro = new CatGiros();
                    System.Data.DataTable dtGiro = cGiro.CargaListaGrupo();
                    this.ddlGrupoGiros.DataSource = dtGiro;
                    this.ddlGrupoGiros.DataValueField = "ID";
                    this.ddlGrupoGiros.DataTextField = "Lista";
                    this.ddlGrupoGiros.DataBind();
                    // The blank item is inserted after DataBind, because DataBind replaces the
                    // items. "No selection" then reads as "", which Button1_Click tests with
                    // Length > 0.
                    this.ddlGrupoGiros.Items.Insert(0, new ListItem("", ""));
                    
                    dtGiro = cGiro.CargaListaGiros();
                    this.ddlGiros.DataSource = dtGiro;
                    this.ddlGiros.DataValueField = "ID";
                    // Unlike the other lists, this one shows the code itself as text instead of
                    // the Lista column.
                    this.ddlGiros.DataTextField = "ID";
                    this.ddlGiros.DataBind();
                    this.ddlGiros.Items.Insert(0, new ListItem("", ""));

                    CatAfiliaciones cAfili = new CatAfiliaciones();
                    System.Data.DataTable dtAfili = cAfili.CargaListaGrupo();
                    this.ddlGrupoAfiliaciones.DataSource = dtAfili;
                    this.ddlGrupoAfiliaciones.DataValueField = "ID";
                    this.ddlGrupoAfiliaciones.DataTextField = "Lista";
                    this.ddlGrupoAfiliaciones.DataBind();
                    this.ddlGrupoAfiliaciones.Items.Insert(0, new ListItem("", ""));

                    CatModos cModos = new CatModos();
                    System.Data.DataTable dtModos = cModos.CargaListaGrupo();
                    this.ddlGrupoModos.DataSource = dtModos;
                    this.ddlGrupoModos.DataValueField = "ID";
                    this.ddlGrupoModos.DataTextField = "Lista";
                    this.ddlGrupoModos.DataBind();
                    this.ddlGrupoModos.Items.Insert(0, new ListItem("", ""));

                    CatServiceCode cCode = new CatServiceCode();
                    System.Data.DataTable dtCode = cCode.CargaListaGrupo();
                    this.ddlGrupoCode.DataSource = dtCode;
                    this.ddlGrupoCode.DataValueField = "ID";
                    this.ddlGrupoCode.DataTextField = "Lista";
                    this.ddlGrupoCode.DataBind();
                    this.ddlGrupoCode.Items.Insert(0, new ListItem("", ""));

                    CatCountry cPaises = new CatCountry();
                    System.Data.DataTable dtPais = cPaises.CargaListaGrupo();
                    this.ddlGrupoPais.DataSource = dtPais;
                    this.ddlGrupoPais.DataValueField = "ID";
                    this.ddlGrupoPais.DataTextField = "Lista";
                    this.ddlGrupoPais.DataBind();
                    this.ddlGrupoPais.Items.Insert(0, new ListItem("", ""));
                    
                    dtPais = cPaises.CargaListaPaises();
                    this.ddlPais.DataSource = dtPais;
                    this.ddlPais.DataValueField = "ID";
                    this.ddlPais.DataTextField = "Lista";
                    this.ddlPais.DataBind();
                    this.ddlPais.Items.Insert(0, new ListItem("", ""));

                    CatEstado cEstados = new CatEstado();
                    System.Data.DataTable dtEstados = cEstados.CargaListaGrupo();
                    this.ddlGrupoEstado.DataSource = dtEstados;
                    this.ddlGrupoEstado.DataValueField = "ID";
                    this.ddlGrupoEstado.DataTextField = "Lista";
                    this.ddlGrupoEstado.DataBind();
                    this.ddlGrupoEstado.Items.Insert(0, new ListItem("", ""));

                    dtEstados = cEstados.CargaListaEstados();
                    this.ddlEstado.DataSource = dtEstados;
                    this.ddlEstado.DataValueField = "ID";
                    this.ddlEstado.DataTextField = "Lista";
                    this.ddlEstado.DataBind();
                    this.ddlEstado.Items.Insert(0, new ListItem("", ""));

                }
            }

            /// <summary>
            /// Validates the form, builds the rule, sends it to Base24, and stores it only after a
            /// "00" reply. Every outcome ends with a grid refresh and a cleared form.
            /// </summary>
            protected void Button1_Click(object sender, System.EventArgs e)
            {
                
                Seltatix.Reglas REprefijo=new Seltatix.Reglas();
                Seltatix.Enviar Env=new Seltatix.Enviar();
                CatBin cbin = new CatBin();
                

                
                lblValida.Text = "";
                lblResultado.Visible = false;
                string bloqueo = "";
                string estado = "";
                bool esta = false;


                if (rdoBLK.Checked == true)
                {
                    // Unchecked leaves estado empty. bloqueo is never changed here, so it is
                    // passed as "" to both the message and the stored record.
                    estado = "1";
                }

                // DropDownList.Text is the selected value, so "08:30" becomes "0830".
                string horai = ddlHorai.Text.Replace(":","");

                string horaf = ddlHoraf.Text.Replace(":", "");
                
                // Letters are appended in the fixed order A to E, so checking chk01 and chk05
                // gives "AC".
                string modo = "";
                if (chk01.Checked == true)
                {
                    modo += "A";
                }
                
                if (chk02.Checked == true)
                {
                    modo += "B";
                }

                if (chk05.Checked == true)
                {
                    modo += "C";
                }

                if (chk80.Checked == true)
                {
                    modo += "D";
                }

                if (chk90.Checked == true)
                {
                    modo += "E";
                }



                // A prefix needs at least two characters. Anything shorter goes straight to the
                // message at the else branch.
                if (txtPrefijo.Text.Length >= 2)
                {
                    string idregla = cbin.RegresaIDRegla(txtPrefijo.Text);
                    if (esta == false)
                    {
                        // At least one criterion from the three pairs is required: a giro or giro
                        // group, an afiliación or its group, or a mode or mode group. Untouched
                        // lists sit on their blank first item and count as empty.
                        if (ddlGrupoGiros.Text.Length > 0 || ddlGiros.SelectedValue.Length > 0)
                        {
                            esta = true;
                        }
                       
                        if (ddlGrupoAfiliaciones.Text.Length > 0 || txtAfiliacion.Text.Length > 0)
                        {
                            esta = true;
                        }

                        if (ddlGrupoModos.Text.Length > 0 || modo.Length > 0)
                        {
                            esta = true;
                        }

                        if (esta == true)
                        {
                            // The message is built from every form field, with the id returned by
                            // RegresaIDRegla for this prefix.
                            string regla = REprefijo.ReglaPrefijo(idregla, txtPrefijo.Text, txtMontoTrans.Text,
                                                                  txtMonto.Text, ddlMMI.SelectedValue, txtAcumuladoD.Text,
                                                                  txtAcumuladoS.Text,
                                                                  txtAcumuladoQ.Text, txtAcumuladoM.Text, txtTransD.Text,
                                                                  txtTransS.Text, txtTransQ.Text,
                                                                  txtTransM.Text, ddlGiros.SelectedValue,
                                                                  txtAfiliacion.Text,
                                                                  ddlGrupoGiros.Text, ddlGrupoAfiliaciones.Text, modo,
                                                                  ddlGrupoModos.Text, horai, horaf, bloqueo, estado,
                                                                  Session["USER"].ToString(), txtCode.Text,
                                                                  ddlGrupoCode.Text, ddlPais.SelectedValue,
                                                                  ddlGrupoPais.Text, ddlEstado.SelectedValue, ddlGrupoEstado.Text);

                            // The extended text is what goes to Base24, while the unextended rule
                            // is what gets trimmed and stored.
                            string regla2 = cbin.ReglasAdicionales(txtPrefijo.Text, regla);

                            //validacion en Base24
                            string trama = Env.EnviarReglaBase24(regla2);

                            string data = Env.LeerRespuestaTandem(trama);

                            // Only reply code "00" stores the rule. Any other code is shown to the
                            // user and nothing is written.
                            if (data.Equals("00")) //valida respuesta en reglas de base24
                            {
                                //Calcularl el idregla
                                string mmi = "";
                                // The padded id and the trimmed rule are computed only after
                                // acceptance, so the message sent used the unpadded id.
                                idregla = CalcularIDRegla(idregla);
                                regla = CalcularTrama(regla);

                                // The MMI value is kept only when an amount was entered. The
                                // stored field is mmi + " " + amount, so with both empty it holds
                                // a single space.
                                if (txtMontoTrans.Text.Length > 0)
                                {
                                    mmi = ddlMMI.Text;
                                }

                                cbin.AltaRegla(idregla, txtDescripcion.Text, txtPrefijo.Text, mmi + " " + txtMontoTrans.Text,
                                              txtMonto.Text, txtAcumuladoD.Text, txtAcumuladoS.Text, txtAcumuladoQ.Text,
                                              txtAcumuladoM.Text, txtTransD.Text,
                                              txtTransS.Text, txtTransQ.Text,
                                              txtTransM.Text, ddlGiros.SelectedValue, txtAfiliacion.Text, ddlGrupoGiros.Text,
                                              ddlGrupoAfiliaciones.Text, ddlGrupoModos.Text, modo, horai,
                                              horaf, bloqueo, estado, Session["USER"].ToString(),
                                              txtCode.Text, ddlGrupoCode.Text, ddlPais.Text,
                                              ddlGrupoPais.Text, ddlEstado.Text, ddlGrupoEstado.Text, regla);

                                lblResultado.Text = "La regla se agrego con exito.";
                                lblResultado.Visible = true;
                            }
                            else
                            {
                                lblValida.Text = " No se pudo agregar la regla, Error Code: " + data;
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
                        lblValida.Text = " El Prefijo ya tiene asignada una Regla ";
                        lblValida.Visible = true;
                    }
                }
                else
                {
                    lblValida.Text = " Debe capturar un numero de Prefijo valido ";
                    lblValida.Visible = true;
                }

                // Runs on every path, including rejections, so the grid is refreshed and the user
                // must re-enter all inputs after an error.
                System.Data.DataTable dt = cbin.CargaDatos();
                this.Grid1.DataSource = dt;
                this.Grid1.DataBind();
                this.ClearTextBoxes(this.Page);


            }

            /// <summary>
            /// Deletes the rule of the selected grid record remotely first, then locally, using the
            /// record's id and prefix along with the session user.
            /// </summary>
            protected void GridView1_SelectedIndexChanged(object sender, Obout.Grid.GridRecordEventArgs e)
            {
                Seltatix.Reglas REprefijo = new Seltatix.Reglas();
                Seltatix.Enviar Env = new Seltatix.Enviar();
                CatBin cbin = new CatBin();
                
                lblResultado.Visible = false;
                lblValida.Visible = false;

                string trama = REprefijo.ReglaEliminarPrefijo(e.Record["ID Regla"].ToString(), e.Record["Prefijo"].ToString(),
                                                       Session["USER"].ToString());
                                
                string mensaje=Env.EnviarReglaBase24(trama);

                mensaje = Env.LeerRespuestaTandem(mensaje);
                // Local removal happens only on a remote "00", so a rejected delete leaves the
                // stored rule in place. Any other code is shown as an error.
                if (mensaje.Equals("00"))
                {
                    cbin.BajaRegla(e.Record["ID Regla"].ToString(), e.Record["Prefijo"].ToString(), Session["USER"].ToString());
                    lblResultado.Text = "La Regla se Elimino con exito.";
                    lblResultado.Visible = true;
              
                }
                else
                {
                    lblValida.Text = " No se pudo Eliminar la regla, Error Code: " + mensaje;
                    lblValida.Visible = true;
                }

                // Unlike Button1_Click, this handler does not clear the form.
                System.Data.DataTable dt = cbin.CargaDatos();
                this.Grid1.DataSource = dt;
                this.Grid1.DataBind();

            }

                  /// <summary>
                  /// Walks the control tree depth-first, emptying text boxes, clearing list
                  /// selections and unchecking radio buttons.
                  /// </summary>
                  protected void ClearTextBoxes(Control p1)
                    {
                        
                        foreach(Control ctrl in p1.Controls)
                        {
                            if (ctrl is TextBox)
                            {
                                TextBox tb = ctrl as TextBox;
                                if (tb != null)
                                {
                                    tb.Text = string.Empty;
                                }
                            }

                            else
                                if (ctrl is DropDownList)
                                {
                                    DropDownList tb = ctrl as DropDownList;
                                    // SelectedIndex -1 clears the selection, so the list shows its
                                    // first item again, which is the blank one inserted in
                                    // Page_Load.
                                    tb.SelectedIndex = -1;
                                }
                                 else
                                     if (ctrl is RadioButton)
                                     {
                                         // A plain CheckBox such as rdoBLK is not a RadioButton
                                         // and has no child controls, so it keeps its checked
                                         // state.
                                         RadioButton tb = ctrl as RadioButton;
                                         tb.Checked = false;
                                     }
                                     else
                                        if (ctrl.Controls.Count > 0)
                                        {
                                            // Recursion is reached only by controls matching none
                                            // of the types above, such as the form or Panel1, and
                                            // only when they have children.
                                            ClearTextBoxes(ctrl);
                                        }
                            
                        }

                    }


            /// <summary>
            /// Left-pads with zeros to four characters: "7" becomes "0007" and "123" becomes
            /// "0123".
            /// </summary>
            private string CalcularIDRegla(string idregla)
            {

                while (idregla.Length != 4)
                {
                    idregla = "0" + idregla;
                }

                return idregla;
            }
            /// <summary>
            /// Keeps the text from the first "&lt;Rule" onward and removes the closing wrapper
            /// tags, leaving the rule element alone. If "&lt;Rule" is absent, IndexOf returns -1
            /// and Substring throws.
            /// </summary>
            private string CalcularTrama(string trama)
            {
                int pos = trama.IndexOf("<Rule");
                trama = trama.Substring(pos);
                trama = trama.Replace("</Profile></Message></Heading>", "");
                return trama;
            }
           


            protected void txtMontoTrans_TextChanged(object sender, EventArgs e)
            {
                // Nothing in this class re-enables txtMonto, and ClearTextBoxes does not touch
                // Enabled, so the field stays disabled.
                txtMonto.Enabled = false;
                txtMonto.BackColor = System.Drawing.Color.SlateGray;
            }

            protected void ddlLista_SelectedIndexChanged(object sender, EventArgs e)
            {
                CatGiros Cgo = new CatGiros();
                // Shows the selected giro's description as Panel1's tooltip. The blank first item
                // passes "".
                Panel1.ToolTip = Cgo.ObtenerDescripcion(ddlGiros.SelectedValue);


            }

    }
}
