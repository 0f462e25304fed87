// Stand-in for the commercial Obout Grid (Obout.Grid.Grid), which is not on NuGet.
// Only what the site uses: shows its DataSource (a DataTable) after DataBind, with a
// "Seleccionar" link on each row that posts back and raises Select, whose
// GridRecordEventArgs.Record["column name"] holds the chosen row's values.
using System;
using System.Collections;
using System.Data;
using System.Web;
using System.Web.UI;

namespace Obout.Grid
{
    public class GridRecordEventArgs : EventArgs
    {
        public Hashtable Record = new Hashtable();
    }

    public delegate void GridRecordEventHandler(object sender, GridRecordEventArgs e);

    public class Grid : Control, IPostBackEventHandler
    {
        public event GridRecordEventHandler Select;

        public object DataSource { get; set; }

        private string[] Columnas
        {
            get { return (string[])(ViewState["Columnas"] ?? new string[0]); }
        }

        private ArrayList Filas
        {
            get { return (ArrayList)(ViewState["Filas"] ?? new ArrayList()); }
        }

        public override void DataBind()
        {
            DataTable tabla = (DataTable)DataSource;
            string[] columnas = new string[tabla.Columns.Count];
            for (int i = 0; i < columnas.Length; i++)
                columnas[i] = tabla.Columns[i].ColumnName;
            ArrayList filas = new ArrayList();
            foreach (DataRow row in tabla.Rows)
            {
                string[] valores = new string[columnas.Length];
                for (int i = 0; i < columnas.Length; i++)
                    valores[i] = row[i].ToString();
                filas.Add(valores);
            }
            ViewState["Columnas"] = columnas;
            ViewState["Filas"] = filas;
        }

        public void RaisePostBackEvent(string eventArgument)
        {
            string[] valores = (string[])Filas[int.Parse(eventArgument)];
            GridRecordEventArgs e = new GridRecordEventArgs();
            for (int i = 0; i < Columnas.Length; i++)
                e.Record[Columnas[i]] = valores[i];
            if (Select != null)
                Select(this, e);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            writer.Write("<table id=\"" + ClientID + "\" border=\"1\"><tr>");
            if (Select != null)
                writer.Write("<th></th>");
            foreach (string columna in Columnas)
                writer.Write("<th>" + HttpUtility.HtmlEncode(columna) + "</th>");
            writer.Write("</tr>");
            for (int i = 0; i < Filas.Count; i++)
            {
                writer.Write("<tr>");
                if (Select != null)
                    writer.Write("<td><a href=\"javascript:" + Page.ClientScript.GetPostBackEventReference(this, i.ToString()) + "\">Seleccionar</a></td>");
                foreach (string valor in (string[])Filas[i])
                    writer.Write("<td>" + HttpUtility.HtmlEncode(valor) + "</td>");
                writer.Write("</tr>");
            }
            writer.Write("</table>");
        }
    }
}
