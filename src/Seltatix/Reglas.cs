/*
 * Builds XML request strings for terminal lookups and changes, for adding or removing items in
 * named groups, for fixed-profile entries keyed by a phone number, and for card or prefix profiles
 * made of rule conditions. Every message shares one shell: an XML declaration, a Heading, and a
 * Message element. The Message element is stamped with the current date as yyMMdd and the time as
 * HHmmss, and carries a Proc_cde action, a fixed Seq_Num of 0001 and a User element naming the
 * caller. The first six public methods write that shell inline, and the rest go through ReglaGrupo
 * or ReglaPerfil, which take it from Mensaje. Group names carry a type prefix that Condiciones
 * repeats when a rule refers to a group, so both sides must match.
 */
using System;

namespace Seltatix
{
    /// <summary>
    /// Has no fields, and each method returns a new string, so one instance can build any number of
    /// messages.
    /// </summary>
    public class Reglas
    {
        /// <summary>
        /// Builds an Inq request whose only content is terminalID in the PTDS1.TERM_ID key field.
        /// It has no Rec section, unlike ReglaModificarPTD.
        /// </summary>
        public String ReglaConsultaPTD(String terminalID, String nodo, String usuario)
        {
            string regla = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            try
            {

                regla += "<Heading>";
                // Time uses a 24-hour clock, so 9:05:03 PM gives 210503.
                string time = DateTime.Now.ToString("HHmmss");

                // Day and month are padded to two digits by hand, so day 7 becomes 07 and month 3
                // becomes 03. Mensaje repeats this same logic.
                string day = DateTime.Now.Day.ToString();
                if (day.Length == 1)
                    day = "0" + day;
                string month = DateTime.Now.Month.ToString();
                if (month.Length == 1)
                    month = "0" + month;
                // Substring(2, 2) keeps the last two digits of a four-digit year. Month 3, day 7
                // then gives those two digits followed by 0307.
                string date = DateTime.Now.Year.ToString().Substring(2, 2) + month + day;

                // Seq_Num is 0001 and type is Rqst in every message this class builds.
                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Inq\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\">";
                // User Id is always 1, and the caller's name goes in the Term attribute.
                regla += "<User Id=\"1\" Term=\"" + usuario + "\"/>";
                regla += "<App Val=\"PTDS1\"/>";
                regla += "<Rec_key>";
                regla += "<Field Val=\"" + terminalID + "\" Name=\"PTDS1.TERM_ID\"/>";
                regla += "</Rec_key></Message></Heading>";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return regla;
        }
        /// <summary>
        /// Builds a Change request. terminalID goes in Rec_key to select the record, and
        /// terminalName goes in Rec as the PTDS1.TERM_NAM_LOC field value.
        /// </summary>
        public String ReglaModificarPTD(String terminalID, String terminalName, String nodo, String usuario)
        {
            string regla = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            try
            {
                regla += "<Heading>";
                string time = DateTime.Now.ToString("HHmmss");

                string day = DateTime.Now.Day.ToString();
                if (day.Length == 1)
                    day = "0" + day;
                string month = DateTime.Now.Month.ToString();
                if (month.Length == 1)
                    month = "0" + month;
                string date = DateTime.Now.Year.ToString().Substring(2, 2) + month + day;

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Change\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\">";
                regla += "<User Id=\"1\" Term=\"" + usuario + "\"/>";
                regla += "<App Val=\"PTDS1\"/>";
                regla += "<Rec_key>";
                // Rec_key closes here, before Rec opens, so the key and the record body are
                // sibling elements inside Message.
                regla += "<Field Val=\"" + terminalID + "\" Name=\"PTDS1.TERM_ID\"/></Rec_key>";
                regla += "<Rec>";
                regla += "<Field Val=\"" + terminalName + "\" Name=\"PTDS1.TERM_NAM_LOC\"/></Rec>";
                regla += "</Message></Heading>";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return regla;
        }

        /// <summary>
        /// Adds celular to the group named CEL_ plus lista. The output has the same elements as
        /// ReglaGrupo("Add", "CEL_" + lista, celular, usuario); only the shell is written inline
        /// here.
        /// </summary>
        public String ReglaAltaCelular(String celular, String lista, String usuario)
        {

            string regla = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            try
            {

                regla += "<Heading>";
                string time = DateTime.Now.ToString("HHmmss");

                string day = DateTime.Now.Day.ToString();
                if (day.Length == 1)
                    day = "0" + day;
                string month = DateTime.Now.Month.ToString();
                if (month.Length == 1)
                    month = "0" + month;
                string date = DateTime.Now.Year.ToString().Substring(2, 2) + month + day;

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Add\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\">";
                regla += "<User Id=\"1\" Term=\"" + usuario + "\"/>";
                regla += "<FIID Val=\"LIVP\" />";
                regla += "<App Val=\"PGRP\"/>";
                // lista is expected without the prefix because CEL_ is added here. A name that is
                // already prefixed would come out as CEL_CEL_...
                regla += "<PGrp Val=\"CEL_" + lista +"\"/>";
                regla += "<Item Val=\"" + celular + "\"/>";
                regla += "</Message></Heading>";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return regla;
        }


        /// <summary>
        /// Identical to ReglaAltaCelular apart from Proc_cde Delete, so any change to the group
        /// naming must be made in both methods.
        /// </summary>
        public String ReglaBajaCelular(String celular, String lista, String usuario)
        {

            string regla = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            try
            {

                regla += "<Heading>";
                string time = DateTime.Now.ToString("HHmmss");

                string day = DateTime.Now.Day.ToString();
                if (day.Length == 1)
                    day = "0" + day;
                string month = DateTime.Now.Month.ToString();
                if (month.Length == 1)
                    month = "0" + month;
                string date = DateTime.Now.Year.ToString().Substring(2, 2) + month + day;

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Delete\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\">";
                regla += "<User Id=\"1\" Term=\"" + usuario + "\"/>";
                regla += "<FIID Val=\"LIVP\" />";
                regla += "<App Val=\"PGRP\"/>";
                regla += "<PGrp Val=\"CEL_" + lista +"\"/>";
                regla += "<Item Val=\"" + celular + "\"/>";
                regla += "</Message></Heading>";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return regla;
        }


        /// <summary>
        /// Adds an entry under the PACR application with the fixed Prod_ID 01, profile L001 and
        /// rule 0001, whose query holds only the phone number in LIVP_PHONE_NUM. The profile and
        /// rule ids are literals here, whereas the card and prefix methods take them as parameters.
        /// </summary>
        public String ReglaBloqueoCelular(String celular, String usuario)
        {

            string regla = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            try
            {

                regla += "<Heading>";
                string time = DateTime.Now.ToString("HHmmss");

                string day = DateTime.Now.Day.ToString();
                if (day.Length == 1)
                    day = "0" + day;
                string month = DateTime.Now.Month.ToString();
                if (month.Length == 1)
                    month = "0" + month;
                string date = DateTime.Now.Year.ToString().Substring(2, 2) + month + day;

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Add\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\">";
                regla += "<User Id=\"1\" Term=\"" + usuario + "\"/>";
                regla += "<App Val=\"PACR\"/>";
                regla += "<Prod_ID Val=\"01\"/>";
                regla += "<FIID Val=\"LIVP\" />";
                regla += "<Profile Val=\"L001\">";
                regla += "<Rule Val=\"0001\">";
                regla += "<Query>";
                regla += "<LIVP_PHONE_NUM Val=\"" + celular + "\"/>";                
                regla += "</Query></Rule></Profile></Message></Heading>";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return regla;
        }


        /// <summary>
        /// Mirrors ReglaBloqueoCelular with Proc_cde Delete. The Query with the phone number is
        /// still sent, whereas ReglaEliminarTarjetaIndividual deletes with an empty Rule element.
        /// </summary>
        public String ReglaDesBloqueoCelular(String celular, String usuario)
        {

            string regla = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            try
            {

                regla += "<Heading>";
                string time = DateTime.Now.ToString("HHmmss");

                string day = DateTime.Now.Day.ToString();
                if (day.Length == 1)
                    day = "0" + day;
                string month = DateTime.Now.Month.ToString();
                if (month.Length == 1)
                    month = "0" + month;
                string date = DateTime.Now.Year.ToString().Substring(2, 2) + month + day;

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Delete\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\">";
                regla += "<User Id=\"1\" Term=\"" + usuario + "\"/>";
                regla += "<App Val=\"PACR\"/>";
                regla += "<Prod_ID Val=\"01\"/>";
                regla += "<FIID Val=\"LIVP\" />";
                regla += "<Profile Val=\"L001\">";
                regla += "<Rule Val=\"0001\">";
                regla += "<Query>";
                regla += "<LIVP_PHONE_NUM Val=\"" + celular + "\"/>";
                regla += "</Query></Rule></Profile></Message></Heading>";
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return regla;
        }
        /// <summary>
        /// Each Alta/Baja pair below differs only in Proc_cde (Add or Delete) and the group prefix:
        /// GIR_ here, then AFI_, MOD_, PAI_, EST_ and SC_. Condiciones adds the same prefix when a
        /// rule refers to a group, so grupo "A" stored here as GIR_A appears in a rule as MCC_GRP
        /// Val="GIR_A".
        /// </summary>
        public String ReglaAltaGiro(String grupo, String giro, String usuario)
        {
            return ReglaGrupo("Add", "GIR_" + grupo, giro, usuario);
        }

        public String ReglaBajaGiro(String grupo, String giro, String usuario)
        {
            return ReglaGrupo("Delete", "GIR_" + grupo, giro, usuario);
        }

        /// <summary>
        /// AFI_ groups are the ones that RETL_GRP conditions name in Condiciones.
        /// </summary>
        public String ReglaAltaAfiliacion(String grupo, String afiliacion, String usuario)
        {
            return ReglaGrupo("Add", "AFI_" + grupo, afiliacion, usuario);
        }

        public String ReglaBajaAfiliacion(String grupo, String afiliacion, String usuario)
        {
            return ReglaGrupo("Delete", "AFI_" + grupo, afiliacion, usuario);
        }

        /// <summary>
        /// MOD_ groups are the ones that ENTRY_MDE_GRP conditions name.
        /// </summary>
        public String ReglaAltaModo(String grupo, String modo, String usuario)
        {
            return ReglaGrupo("Add", "MOD_" + grupo, modo, usuario);
        }

        public String ReglaBajaModo(String grupo, String modo, String usuario)
        {
            return ReglaGrupo("Delete", "MOD_" + grupo, modo, usuario);
        }

        /// <summary>
        /// PAI_ groups are the ones that CNTRY_GRP conditions name.
        /// </summary>
        public String ReglaAltaPais(String grupo, String pais, String usuario)
        {
            return ReglaGrupo("Add", "PAI_" + grupo, pais, usuario);
        }

        public String ReglaBajaPais(String grupo, String pais, String usuario)
        {
            return ReglaGrupo("Delete", "PAI_" + grupo, pais, usuario);
        }

        /// <summary>
        /// EST_ groups are the ones that STATE_GRP conditions name.
        /// </summary>
        public String ReglaAltaEstado(String grupo, String estado, String usuario)
        {
            return ReglaGrupo("Add", "EST_" + grupo, estado, usuario);
        }

        public String ReglaBajaEstado(String grupo, String estado, String usuario)
        {
            return ReglaGrupo("Delete", "EST_" + grupo, estado, usuario);
        }

        /// <summary>
        /// SC_ groups are the ones that SVC_CDE_GRP conditions name.
        /// </summary>
        public String ReglaAltaSC(String grupo, String sc, String usuario)
        {
            return ReglaGrupo("Add", "SC_" + grupo, sc, usuario);
        }

        public String ReglaBajaSC(String grupo, String sc, String usuario)
        {
            return ReglaGrupo("Delete", "SC_" + grupo, sc, usuario);
        }

        /// <summary>
        /// Adds one rule to a profile named by the card number itself, with no prefix. The rule
        /// body comes from Condiciones, so any condition argument left empty is omitted, and ip and
        /// blacklist are written as IP and BLK_LST.
        /// </summary>
        public String ReglaTarjetaIndividual(String idregla, String tarjeta, String montoTrans, String monto, String mmi, String acumuladoD, String acumuladoS, String acumuladoQ, String acumuladoM, String transD, String transS, String transQ, String transM, String giro, String afiliacion, String grupoGiros, String grupoAfiliaciones, String modo, String grupoModos, String horai, String horaf, String ip, String blacklist, String usuario, String code, String grupoCode, String pais, String grupoPais, String estado, String grupoEstado)
        {
            return ReglaPerfil("Add", tarjeta, usuario, Condiciones(idregla, montoTrans, monto, mmi, acumuladoD, acumuladoS, acumuladoQ, acumuladoM, transD, transS, transQ, transM, giro, afiliacion, grupoGiros, grupoAfiliaciones, modo, grupoModos, horai, horaf, ip, blacklist, code, grupoCode, pais, grupoPais, estado, grupoEstado));
        }

        /// <summary>
        /// Works like ReglaTarjetaIndividual, except the profile is PRE_ plus prefijo. bloqueo and
        /// estadoBloqueo fill the ip and blacklist slots of Condiciones, so they are written as IP
        /// and BLK_LST elements.
        /// </summary>
        public String ReglaPrefijo(String idregla, String prefijo, String montoTrans, String monto, String mmi, String acumuladoD, String acumuladoS, String acumuladoQ, String acumuladoM, String transD, String transS, String transQ, String transM, String giro, String afiliacion, String grupoGiros, String grupoAfiliaciones, String modo, String grupoModos, String horai, String horaf, String bloqueo, String estadoBloqueo, String usuario, String code, String grupoCode, String pais, String grupoPais, String estado, String grupoEstado)
        {
            return ReglaPerfil("Add", "PRE_" + prefijo, usuario, Condiciones(idregla, montoTrans, monto, mmi, acumuladoD, acumuladoS, acumuladoQ, acumuladoM, transD, transS, transQ, transM, giro, afiliacion, grupoGiros, grupoAfiliaciones, modo, grupoModos, horai, horaf, bloqueo, estadoBloqueo, code, grupoCode, pais, grupoPais, estado, grupoEstado));
        }

        /// <summary>
        /// Deletes rule idregla from the card's profile with an empty Rule element and no Query.
        /// idregla is padded as in Condiciones, so "7" names rule 0007, the same id the add
        /// produced.
        /// </summary>
        public String ReglaEliminarTarjetaIndividual(String idregla, String tarjeta, String usuario)
        {
            return ReglaPerfil("Delete", tarjeta, usuario, "<Rule Val=\"" + idregla.PadLeft(4, '0') + "\"></Rule>");
        }

        /// <summary>
        /// The profile name must be PRE_ plus prefijo, exactly as ReglaPrefijo builds it, for the
        /// delete to name the same profile.
        /// </summary>
        public String ReglaEliminarPrefijo(String idregla, String prefijo, String usuario)
        {
            return ReglaPerfil("Delete", "PRE_" + prefijo, usuario, "<Rule Val=\"" + idregla.PadLeft(4, '0') + "\"></Rule>");
        }

        /// <summary>
        /// Shared body for every group add or remove. Mensaje supplies the open Message tag and
        /// User, followed by the fixed FIID and PGRP application, the group name exactly as given
        /// (the caller has already applied the prefix) and a single item. It then closes Message
        /// and Heading, which Mensaje leaves open.
        /// </summary>
        private String ReglaGrupo(String accion, String grupo, String item, String usuario)
        {
            string regla = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            regla += "<Heading>";
            regla += Mensaje(accion, usuario);
            regla += "<FIID Val=\"LIVP\" />";
            regla += "<App Val=\"PGRP\"/>";
            regla += "<PGrp Val=\"" + grupo + "\"/>";
            regla += "<Item Val=\"" + item + "\"/>";
            regla += "</Message></Heading>";
            return regla;
        }

        /// <summary>
        /// Wraps a prebuilt rule fragment in a PACR profile message. reglas is inserted verbatim
        /// between the Profile tags, so it must be a complete Rule element, either from Condiciones
        /// or the empty one used for deletes.
        /// </summary>
        private String ReglaPerfil(String accion, String perfil, String usuario, String reglas)
        {
            string regla = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            regla += "<Heading>";
            regla += Mensaje(accion, usuario);
            regla += "<App Val=\"PACR\"/>";
            regla += "<Prod_ID Val=\"01\"/>";
            regla += "<FIID Val=\"LIVP\" />";
            regla += "<Profile Val=\"" + perfil + "\">";
            regla += reglas;
            regla += "</Profile></Message></Heading>";
            return regla;
        }

        /// <summary>
        /// Returns only the opening Message tag plus User and leaves Message unclosed. ReglaGrupo
        /// and ReglaPerfil each close it with &lt;/Message&gt;&lt;/Heading&gt;, so any new caller
        /// must do the same.
        /// </summary>
        private String Mensaje(String accion, String usuario)
        {
            string time = DateTime.Now.ToString("HHmmss");
            string day = DateTime.Now.Day.ToString();
            if (day.Length == 1)
                day = "0" + day;
            string month = DateTime.Now.Month.ToString();
            if (month.Length == 1)
                month = "0" + month;
            string date = DateTime.Now.Year.ToString().Substring(2, 2) + month + day;

            string regla = "<Message Date=\"" + date + "\" Proc_cde=\"" + accion + "\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\">";
            regla += "<User Id=\"1\" Term=\"" + usuario + "\"/>";
            return regla;
        }

        private String Condiciones(String idregla, String montoTrans, String monto, String mmi, String acumuladoD, String acumuladoS, String acumuladoQ, String acumuladoM, String transD, String transS, String transQ, String transM, String giro, String afiliacion, String grupoGiros, String grupoAfiliaciones, String modo, String grupoModos, String horai, String horaf, String ip, String blacklist, String code, String grupoCode, String pais, String grupoPais, String estado, String grupoEstado)
        {
            // PadLeft only lengthens, so "7" becomes "0007" while "12345" stays five digits. A
            // null idregla throws.
            string regla = "<Rule Val=\"" + idregla.PadLeft(4, '0') + "\">";
            regla += "<Query>";
            // TRAN_AMT is the only condition with two attributes, so it is built here rather than
            // by Condicion. It appears only when montoTrans is non-empty, and mmi is then written
            // as Oper even if empty. montoTrans must not be null, because .Length is read
            // directly.
            if (montoTrans.Length != 0)
                regla += "<TRAN_AMT Val=\"" + montoTrans + "\" Oper=\"" + mmi + "\"/>";
            // Condicion drops null or empty values, so only the filled-in criteria appear, and
            // their order in the Query is fixed by the order of these lines.
            regla += Condicion("AMT_LMT", monto);
            regla += Condicion("ACUM_AMT_D", acumuladoD);
            regla += Condicion("ACUM_AMT_S", acumuladoS);
            regla += Condicion("ACUM_AMT_Q", acumuladoQ);
            regla += Condicion("ACUM_AMT_M", acumuladoM);
            regla += Condicion("TRAN_CNT_D", transD);
            regla += Condicion("TRAN_CNT_S", transS);
            regla += Condicion("TRAN_CNT_Q", transQ);
            regla += Condicion("TRAN_CNT_M", transM);
            regla += Condicion("MCC", giro);
            regla += Condicion("RETL_ID", afiliacion);
            // Group arguments are tested with .Length before Condicion sees them, so they must be
            // non-null. An empty name yields "" and the element is dropped; otherwise the matching
            // ReglaAlta prefix is added, so grupoGiros "X" gives <MCC_GRP Val="GIR_X"/>.
            regla += Condicion("MCC_GRP", grupoGiros.Length == 0 ? "" : "GIR_" + grupoGiros);
            regla += Condicion("RETL_GRP", grupoAfiliaciones.Length == 0 ? "" : "AFI_" + grupoAfiliaciones);
            regla += Condicion("ENTRY_MDE", modo);
            regla += Condicion("ENTRY_MDE_GRP", grupoModos.Length == 0 ? "" : "MOD_" + grupoModos);
            regla += Condicion("HOUR_FROM", horai);
            regla += Condicion("HOUR_TO", horaf);
            regla += Condicion("IP", ip);
            regla += Condicion("BLK_LST", blacklist);
            regla += Condicion("SVC_CDE", code);
            regla += Condicion("SVC_CDE_GRP", grupoCode.Length == 0 ? "" : "SC_" + grupoCode);
            regla += Condicion("CNTRY_CDE", pais);
            regla += Condicion("CNTRY_GRP", grupoPais.Length == 0 ? "" : "PAI_" + grupoPais);
            regla += Condicion("STATE_CDE", estado);
            regla += Condicion("STATE_GRP", grupoEstado.Length == 0 ? "" : "EST_" + grupoEstado);
            regla += "</Query></Rule>";
            return regla;
        }

        /// <summary>
        /// Returns a self-closing element named campo with the value in Val, or an empty string
        /// when valor is null or empty. campo is used as the tag name unchanged.
        /// </summary>
        private String Condicion(String campo, String valor)
        {
            if (valor == null || valor.Length == 0)
                return "";
            return "<" + campo + " Val=\"" + valor + "\"/>";
        }
    }
}
