/*
 * Tests application 1's terminal pages: lookups on ConsultaTerm.aspx, a rename on
 * ActualizarTerm.aspx checked afterwards in ConsultaLog.aspx, a rejected rename that ends on
 * Error.aspx, and the catalog grid.
 */
using Xunit;

public class TerminalesTests
{
    /// <summary>
    /// Builds the terminal and node fields shared by every post; callers copy them with new(...)
    /// and add their button.
    /// </summary>
    static Dictionary<string, string> Consulta(string terminal) => new() { ["txtTerminal"] = terminal, ["ddlNodo"] = "PROSA" };

    [Fact]
    public void ConsultaUnaTerminalConocidaYUnaDesconocida()
    {
        var n = new Navegador().Login(1).Get("ConsultaTerm.aspx");
        n.Post(new(Consulta("10000001")) { ["Button1"] = "Consultar" });
        Assert.Equal("10000001", n.Texto("lblTerminalID"));
        Assert.Equal("OXXO SUC 101 MONTERREY NL", n.Texto("lblTerminalName"));
        // Texto returns null when no element with that id is in the HTML, so a found terminal
        // shows no lblExiste.
        Assert.Null(n.Texto("lblExiste"));

        n.Post(new(Consulta("99999999")) { ["Button1"] = "Consultar" });
        Assert.Contains("no existe", n.Texto("lblExiste"));
        Assert.Null(n.Texto("lblTerminalName"));
    }

    [Fact]
    public void RenombraUnaTerminalYQuedaEnElLog()
    {
        var n = new Navegador().Login(1).Get("ActualizarTerm.aspx");
        n.Post(new(Consulta("10000003")) { ["btnConsultar"] = "Consultar" });
        string anterior = n.Texto("lblTerminalName");
        Assert.Contains("SUPERMERCADO NORTE PUE", n.Html);
        // The new name switches between two values, so it differs from the current name on every
        // run, and clave is the matching option value.
        string nuevo = anterior == "SUPERMERCADO NORTE PUE" ? "FARMACIA GDL CENTRO JAL" : "SUPERMERCADO NORTE PUE";
        string clave = nuevo == "SUPERMERCADO NORTE PUE" ? "05" : "03";
        n.Post(new(Consulta("10000003")) { ["ddlTerminalName"] = clave, ["btnModificar"] = "Modificar" });
        Assert.Contains("éxito", n.Texto("lblRespuesta"));

        n.Get("ConsultaTerm.aspx").Post(new(Consulta("10000003")) { ["Button1"] = "Consultar" });
        Assert.Equal(nuevo, n.Texto("lblTerminalName"));

        var hoy = new Dictionary<string, string>();
        n.Get("ConsultaLog.aspx").Dia("Calendar1", DateTime.Today, hoy).Dia("Calendar2", DateTime.Today, hoy);
        n.Post(new() { ["Button1"] = "Consultar" });
        // The log row must hold the terminal, the old name and the new name, with admin in column
        // 4.
        Assert.Contains(n.Filas("GridView1"), f => f[0] == "10000003" && f[1] == anterior && f[2] == nuevo && f[4] == "admin");

        // Un periodo que no incluye hoy no lo muestra.
        n.Dia("Calendar1", DateTime.Today.AddDays(-3), hoy).Dia("Calendar2", DateTime.Today.AddDays(-2), hoy);
        // With the range moved to three and two days ago, today's change drops out.
        n.Post(new() { ["Button1"] = "Consultar" });
        Assert.DoesNotContain(n.Filas("GridView1"), f => f[0] == "10000003");
    }

    [Fact]
    public void UnRechazoDeBase24LlevaAError()
    {
        var n = new Navegador().Login(1).Get("ActualizarTerm.aspx");
        n.Post(new(Consulta("10000001")) { ["btnConsultar"] = "Consultar" });
        // The rename runs inside Base24.ConRechazo with a response carrying RESP_CDE 05. The
        // redirect is followed to Error.aspx, whose HTML shows that response HTML-encoded.
        Base24.ConRechazo("portTandem", "<MESSAGE RESP_CDE=\"05\"/>", () =>
            n.Post(new(Consulta("10000001")) { ["ddlTerminalName"] = "01", ["btnModificar"] = "Modificar" }));
        Assert.EndsWith("/Error.aspx", n.Url);
        Assert.Contains("Respuesta del Tandem: &lt;MESSAGE RESP_CDE=&quot;05&quot;/&gt;", n.Html);
    }

    [Fact]
    public void MuestraElCatalogo()
    {
        var n = new Navegador().Login(1).Get("ConsultaCat.aspx");
        // Rows are compared as whole arrays, so the catalog row must have exactly these two cells.
        Assert.Contains(new[] { "04", "GASOLINERA PERIFERICO CDMX" }, n.Filas("GridView1"));
    }
}
