using System;

namespace Seltatix
{
    public class Reglas
    {
        public String ReglaConsultaPTD(String terminalID, String nodo, String usuario)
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

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Inq\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\"/>";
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

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Change\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\"/>";
                regla += "<User Id=\"1\" Term=\"" + usuario + "\"/>";
                regla += "<App Val=\"PTDS1\"/>";
                regla += "<Rec_key>";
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

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Add\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\"/>";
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

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Delete\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\"/>";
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

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Add\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\"/>";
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

                regla += "<Message Date=\"" + date + "\" Proc_cde=\"Delete\" Seq_Num=\"0001\" Time=\"" + time + "\" type=\"Rqst\"/>";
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
    }
}
