/*
 * Manages blacklist lists of the type selected in a dropdown, with the grid of lists refreshed on
 * every request. On postbacks raised by a row checkbox, Page_Load deletes the checked lists and
 * warns when a deletion reports code 1. The add button creates the list when its name is new and,
 * if a file was posted, processes the file line by line. Each valid number not already on a list
 * is sent as a rule through Enviar, and the number is saved through CatCelulares only when the
 * reply decodes to "00". Lines that are rejected or fail collect in a text log. After the loop, an
 * upload summary is stored with the count of numbers that succeeded.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using Terminales;
using Seltatix;
using Terminales.Catalogos;

namespace Terminales
{
    public partial class ListaNegra : System.Web.UI.Page
    {
       
        /// <summary>
        /// Page_Load runs on every request before control event handlers, so the deletion pass and
        /// grid rebinding below happen before btnAgregar_Click or ddlTipo_SelectedIndexChanged run.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            CatListas listas = new CatListas();
            if (Session["USER"] == null) Response.Redirect("./Default.aspx");
            lblError.Visible = false;
            lblStatus.Visible = false;
            
            // The upload label and file control are shown only while the type is "Celulares",
            // recomputed from the current dropdown value on each request.
            if (ddlTipo.SelectedValue.Equals("Celulares"))
            {
                lblCarga.Visible = true;
                fuLista.Visible = true;
            }else
            {
                lblCarga.Visible = false;
                fuLista.Visible = false;
            }
            if (!(this.IsPostBack))
            {
                // Carga el label con el nombre de como se logeo el usuario
                lblUsuario.Text = "Usuario:" + Session["USER"].ToString();

                //selecciona todas las listas
                DataTable lista = listas.CargaListas(ddlTipo.SelectedValue);
                GridView1.DataSource = lista;
                GridView1.DataBind();
            }
            else
            {
                // Si la operación es de eliminar
                int code = 0;
                // Deletion runs only for a checked row when the postback was raised by a control
                // whose ID ends in "chke", so clicking another button does not delete lists whose
                // boxes are still ticked; ?? "" covers requests without __EVENTTARGET.
                for (int i = 0; i < GridView1.Rows.Count; i++)
                {
                    // The cast assumes every grid row contains a control named chke; FindControl
                    // returning null would make the Checked test throw.
                    CheckBox check = (CheckBox)GridView1.Rows[i].FindControl("chke");
                    if (check.Checked && (Request.Form["__EVENTTARGET"] ?? "").EndsWith("chke"))
                    {
                        // Obtener el id de la lista y eliminarla siempre y cuando no tenga elementos  
                        String idLista = GridView1.Rows[i].Cells[1].Text;
                        String name = GridView1.Rows[i].Cells[2].Text;
                        // Results are OR-ed together, so a 1 from any row carries through; results
                        // 0, 1 and 0 combine to 1.
                        code |= listas.EliminarLista(idLista,name);
                    }
                }

                if (code == 1)
                {
                    lblError.Text = "* No se puede Eliminar la lista porque tiene elementos asociados";
                    lblError.Visible = true;
                }
                
                //Muestra el grid nuevamente
                DataTable lista = listas.CargaListas(ddlTipo.SelectedValue);
                GridView1.DataSource = lista;
                GridView1.DataBind();
            }

        }

        /// <summary>
        /// Creates a list and, if a file was posted, loads its numbers; the name must be non-empty
        /// and must not already exist for the selected type.
        /// </summary>
        protected void btnAgregar_Click(object sender, EventArgs e)
        {
            CatListas listas = new CatListas();
            lblError.Visible = false;
            txtError.Visible = false;
            string log = "";
            int countGood = 0;
            string number = "";
            // codeR24 holds the last decoded reply, and "00" is the only value treated as success.
            string codeR24 = "00";
                    // Verifica que el nombre de la lista tenga nombre.
                    if (txtNombreLista.Text.Equals(""))
                    {
                        lblError.Text = "* Favor de capturar el nombre de lista negra";
                        lblError.Visible = true;
                    }
                    else
                        // Verifica que el nombre de la lista no exista, de no existir la inserta y sigue con la carga de la lista
                        if (listas.VerificarLista(txtNombreLista.Text, ddlTipo.SelectedValue) == 0)
                        {
                            // The list is saved before the file is read, so it exists even when no
                            // file was posted or every line fails.
                            listas.GuardarLista(txtNombreLista.Text, ddlTipo.SelectedValue, Session["USER"].ToString());
                            // Carga el archivo y lo inserta en la base de datos
                            if (fuLista.HasFile)
                            {
                                //Get a StreamReader class that can be used to read the file
                                Stream myStream = fuLista.PostedFile.InputStream;
                                // The using block disposes the reader and, with it, the uploaded
                                // stream once every line has been read.
                                using (StreamReader sr = new StreamReader(myStream))
                                {
                                    string line = null;
                                    Reglas reglas = new Reglas();
                                    Enviar enviar = new Enviar();
                                    CatCelulares celulares = new CatCelulares();
                                    // Lee linea por linea
                                    Int32 linea = 0;
                                    while ((line = sr.ReadLine()) != null)
                                    {
                                        // linea counts from 1 and is reported in format-error
                                        // messages so users can find the bad line in their file.
                                        linea++;
                                        // ValidaCel returns a valid line unchanged and pads an
                                        // invalid 10- or 12-character line to 13 or 15 characters,
                                        // so it lands in the format-error branch below; lines of
                                        // any other length also end there.
                                        line = ValidaCel(line);
                                        // A 10-character line is a bare number, registered with
                                        // action "Desbloqueo" and a single rule exchange.
                                        if (line.Length == 10)
                                        {
                                            //Verifica que el celular o el prefijo no exista, en base de datos, si existe regresa la lista, de no existir, 
                                            number = listas.ExisteCelular(line);
                                            if (number.Length == 0)
                                            {
                                                //Da de alta el número para hacerle la excepción
                                                String reglaAlta = reglas.ReglaAltaCelular(line, txtNombreLista.Text, Session["USER"].ToString());
                                                // The raw reply from EnviarReglaBase24 is passed
                                                // through LeerRespuestaTandem to get the response
                                                // code checked below.
                                                codeR24 = enviar.EnviarReglaBase24(reglaAlta);
                                                codeR24 = enviar.LeerRespuestaTandem(codeR24);
                                                if (codeR24.Equals("00"))
                                                {
                                                    // The number is saved only after the remote side
                                                    // accepted the rule; countGood counts only these
                                                    // saved numbers.
                                                    celulares.GuardarCelulares(line, string.Empty, txtNombreLista.Text, "Desbloqueo", Session["USER"].ToString());
                                                    countGood++;
                                                }
                                                else
                                                    log = log + " Error Base24 Resp Code: " + codeR24 + " \n";
                                            }
                                            else
                                                log = log + " El celular " + line + " ya existe en la lista: " + number + " \n";
                                        }
                                        else if (line.Length == 12)
                                        {
                                            // A 12-character line holds ten digits, one character
                                            // at index 10 that is never checked, and an action
                                            // flag at index 11; "1234567890 B" yields the number
                                            // "1234567890" and flag "B".
                                            string prefijo = line.Substring(0, 10);
                                            //Verifica que el celular o el prefijo no exista, en base de datos, si existe regresa la lista, de no existir, 
                                            number = listas.ExisteCelular(prefijo);
                                            if (number.Length == 0)
                                            {
                                                String reglaAlta = reglas.ReglaAltaCelular(prefijo, txtNombreLista.Text, Session["USER"].ToString());
                                                String accion = "";
                                                // Only an uppercase "B" selects blocking; any other
                                                // final character, including "b", is treated as
                                                // "Desbloqueo".
                                                if (line.Substring(11) == "B")
                                                {
                                                    accion = "Bloqueo";
                                                    //da de alta el numero
                                                    codeR24 = enviar.EnviarReglaBase24(reglaAlta);
                                                    // Blocking needs two exchanges, first adding the
                                                    // number and then sending the block rule, and both
                                                    // must return "00".
                                                    codeR24 = enviar.LeerRespuestaTandem(codeR24);

                                                    if (codeR24.Equals("00"))
                                                    {
                                                        //Da de alta la exepcion
                                                        reglaAlta = reglas.ReglaBloqueoCelular(prefijo, Session["USER"].ToString());
                                                        codeR24 = enviar.EnviarReglaBase24(reglaAlta);
                                                        codeR24 = enviar.LeerRespuestaTandem(codeR24);
                                                        // If the add succeeded but the block rule did not,
                                                        // only the error is logged and no row is saved.
                                                        if (codeR24.Equals("00"))
                                                        {                                                            
                                                            celulares.GuardarCelulares(prefijo, string.Empty, txtNombreLista.Text, accion, Session["USER"].ToString());
                                                            countGood++;
                                                        }
                                                        else
                                                            log = log + "No se pudo bloquear el celular, Error Code: " + codeR24 + " \n";
                                                    }
                                                    else
                                                        log = log + "No se pudo agregar el celular a la lista, Error Code: " + codeR24 + " \n";
                                                }
                                                else
                                                {
                                                    // The non-blocking path sends only the add rule,
                                                    // like the 10-character case, but saves the action
                                                    // computed here.
                                                    accion = "Desbloqueo";
                                                    //da de alta el numero
                                                    codeR24 = enviar.EnviarReglaBase24(reglaAlta);
                                                    codeR24 = enviar.LeerRespuestaTandem(codeR24);

                                                    if (codeR24.Equals("00"))
                                                    {                                                        
                                                        celulares.GuardarCelulares(prefijo, string.Empty, txtNombreLista.Text, accion, Session["USER"].ToString());
                                                        countGood++;
                                                    }
                                                    else
                                                        log = log + "No se pudo agregar el celular a la lista, Error Code: " + codeR24 + " \n";
                                                }
                                            }
                                            else
                                                log = log + " El celular " + prefijo + " ya existe en la lista: " + number + " \n";
                                        }
                                        else
                                            log = log + " Error de formato: " + line + " linea:" + linea + " \n";
                                    }
                                }
                                //Guarda el log de ejecución en base de datos
                                listas.GuardarLog(txtNombreLista.Text, ddlTipo.SelectedItem.Text, fuLista.FileName, countGood.ToString(),Session["USER"].ToString());
                                // An empty log means every line in the file was saved, so only the
                                // success count is shown.
                                if (log.Length == 0)
                                {
                                    lblStatus.Text = "Se realizó la carga en total de: " + countGood + " celulares con exito.";
                                    lblStatus.Visible = true;
                                }
                                else
                                {
                                    // On partial failure, the success count goes in the error
                                    // label and the newline-separated messages go in the error
                                    // text box.
                                    lblError.Text = "Status: carga de: " + countGood + " celulares con exito, se encontraron los siguientes errores:";
                                    lblError.Visible = true;
                                    txtError.Text = log;
                                    txtError.Visible = true;
                                }
                            }
                        }
                        else
                        {
                            // A nonzero result from VerificarLista means the name is taken for
                            // this type, so nothing is created and the file is not read.
                            lblError.Text = "* El nombre de la lista negra ya existe";
                            lblError.Visible = true;
                        }
             
            // Limpia datos
            txtNombreLista.Text = string.Empty;
                
            //Actualiza GridView con datos nuevos
            DataTable lista = listas.CargaListas(ddlTipo.SelectedValue);
            // Rebinding here shows any newly created list; the name box is cleared whatever the
            // outcome.
            GridView1.DataSource = lista;
            GridView1.DataBind();
        }

        /// <summary>
        /// Reloads the grid for the newly selected type; Page_Load has already shown or hidden the
        /// upload controls for that type on this postback.
        /// </summary>
        protected void ddlTipo_SelectedIndexChanged(object sender, EventArgs e)
        {
            CatListas listas = new CatListas();
            DataTable lista = listas.CargaListas(ddlTipo.SelectedValue);
            GridView1.DataSource = lista;
            GridView1.DataBind();
        }
        /// <summary>
        /// valida que los primeros 10 caracteres de la información sean un número telefónico; si no lo son,
        /// agrega espacios al final para que la línea se reporte como error de formato.
        /// </summary>
        /// <param name="idNum"></param>
        /// <returns></returns>
        private string ValidaCel(string idNum)
        {
            Int64 cel = 0;
            string temp;
            // Only 10- and 12-character lines are checked; any other length is returned unchanged
            // and rejected by the caller.
            if (idNum.Length == 10)
            {
                temp = idNum.Substring(0, 10);
                try
                {
                    // NumberStyles.None accepts only the digits 0 to 9, so a sign, space or
                    // decimal point makes Parse throw; ten digits always fit in Int64, so overflow
                    // cannot occur.
                    cel = Int64.Parse(temp, System.Globalization.NumberStyles.None);
                }
                catch
                {
                    // Adding three spaces gives a length of 13, which matches neither accepted
                    // length, so the caller reports a format error.
                    idNum = idNum + "   ";
                }
            }
            else if (idNum.Length == 12)
            {
                // For a 12-character line, only the first ten characters are checked here; the
                // last two are read by the caller.
                temp = idNum.Substring(0, 10);
                try
                {
                    cel = Int64.Parse(temp, System.Globalization.NumberStyles.None);
                }
                catch
                {
                    idNum = idNum + "   ";
                }
            }
            return idNum;
        }
    }
}
