/*
 * Exercises the preauthorizer pages of application 3 through Navegador. Each test logs in with its
 * own cookie session and chains GETs and postbacks, and every Post sends back the form from the
 * page read last, so the order of calls matters. Group tests create a uniquely named group, then
 * add, reject, delete and re-add an item before dropping the group. Rule tests first make a
 * merchant-category group with GrupoDeGiros, then add a rule twice, check validation and a
 * rejection, delete one copy and read the day's audit log through LogDeHoy.
 */
using Xunit;

public class PreautorizadorTests
{
    [Theory]
    [InlineData("GruposGiros.aspx", "ddlLista", "5411", "GridView1")]
    [InlineData("GruposAfiliaciones.aspx", "txtAfiliacion", "123456", "GridView1")]
    [InlineData("GruposModos.aspx", "ddlLista", "05", "GridView1")]
    [InlineData("GrupoPais.aspx", "ddlLista", "484", "GridView1")]
    [InlineData("GrupoEstado.aspx", "ddlLista", "JAL", "Grid1")]
    [InlineData("GrupoServiceCode.aspx", "txtSC", "201", "GridView1")]
    public void AdministraUnGrupo(string pagina, string campo, string item, string grid)
    {
        var n = new Navegador().Login(3).Get("Preautorizador/" + pagina);
        string grupo = Navegador.Unico("G");
        // An empty name is posted first, so the validation message is checked before any group
        // exists.
        n.Post(new() { ["txtGrupo"] = "", ["btnAlta"] = "Crear grupo" });
        Assert.Contains("capturar el nombre del grupo", n.Texto("lblValida"), StringComparison.OrdinalIgnoreCase);
        n.Post(new() { ["txtGrupo"] = grupo, ["btnAlta"] = "Crear grupo" });
        // Opciones returns option values, so the group name must itself be the value of its entry
        // in ddlGrupo.
        Assert.Contains(grupo, n.Opciones("ddlGrupo"));

        // datos holds the group and item for every later postback; new(datos) copies it, so the
        // button added to each post stays out of the shared dictionary.
        var datos = new Dictionary<string, string> { ["ddlGrupo"] = grupo, [campo] = item };
        // Posting with ddlGrupo as __EVENTTARGET acts as its AutoPostBack and loads the chosen
        // group's grid, which starts empty.
        n.Post(new(datos), "ddlGrupo");
        Assert.Empty(n.Filas(grid));
        n.Post(new(datos) { ["Button1"] = "Agregar al grupo" });
        Assert.Contains("se agrego con exito", n.Texto("lblResultado"));
        // Filas skips the header row, and the range 1..3 takes cells 1 and 2 of the only row,
        // which must be the group and the item.
        Assert.Equal(new[] { grupo, item }, n.Filas(grid).Single()[1..3]);

        // BASE24 rechaza el mismo elemento dos veces: nada se guarda.
        n.Post(new(datos) { ["Button1"] = "Agregar al grupo" });
        // The repeated add puts the code in lblValida, and the grid still holds one row.
        Assert.Contains("Error Code: 08", n.Texto("lblValida"));
        Assert.Single(n.Filas(grid));

        n.Post(new(datos) { ["btnEliminarGrp"] = "Eliminar grupo" });
        // A group that still holds an item is refused on delete and stays in the list.
        Assert.Contains("debe estar vacío", n.Texto("lblValida"));
        Assert.Contains(grupo, n.Opciones("ddlGrupo"));

        // Row 0 is selected as a grid event that deletes its item: Grid1 takes the bare index "0",
        // while the GridView pages take "Select$0".
        n.Post(new(datos), grid, grid == "Grid1" ? "0" : "Select$0");
        Assert.Contains("se Elimino con exito", n.Texto("lblResultado"));
        Assert.Empty(n.Filas(grid));
        // Ya fuera de BASE24, se puede volver a agregar.
        n.Post(new(datos) { ["Button1"] = "Agregar al grupo" });
        Assert.Single(n.Filas(grid));
        // The re-added item is removed again so that the group is empty when it is dropped.
        n.Post(new(datos), grid, grid == "Grid1" ? "0" : "Select$0");

        n.Post(new(datos) { ["btnEliminarGrp"] = "Eliminar grupo" });
        Assert.DoesNotContain(grupo, n.Opciones("ddlGrupo"));
    }

    [Fact]
    public void GruposDeDistintoTipoConElMismoNombreSonDistintos()
    {
        var n = new Navegador().Login(3);
        string grupo = Navegador.Unico("G");
        // One name is used on two kinds of group within one session, and both adds must succeed;
        // the value 201 goes to txtAfiliacion on one page and to txtSC on the other.
        foreach (var (pagina, campo) in new[] { ("GruposAfiliaciones.aspx", "txtAfiliacion"), ("GrupoServiceCode.aspx", "txtSC") })
        {
            n.Get("Preautorizador/" + pagina).Post(new() { ["txtGrupo"] = grupo, ["btnAlta"] = "Crear grupo" });
            n.Post(new() { ["ddlGrupo"] = grupo, [campo] = "201", ["Button1"] = "Agregar al grupo" });
            Assert.Contains("se agrego con exito", n.Texto("lblResultado"));
        }
    }

    [Fact]
    public void ElGiroMuestraSuDescripcion()
    {
        var n = new Navegador().Login(3).Get("Preautorizador/GruposGiros.aspx");
        // A ddlLista postback with 5912 makes the page put a description in Panel1's title
        // attribute.
        n.Post(new() { ["ddlLista"] = "5912" }, "ddlLista");
        Assert.Contains("id=\"Panel1\" title=\"Farmacias\"", n.Html);
    }

    [Theory]
    [InlineData("GruposGiros.aspx")]
    [InlineData("GruposAfiliaciones.aspx")]
    [InlineData("GruposModos.aspx")]
    [InlineData("GrupoPais.aspx")]
    [InlineData("GrupoEstado.aspx")]
    [InlineData("GrupoServiceCode.aspx")]
    [InlineData("Filtros.aspx")]
    [InlineData("Prefijo.aspx")]
    [InlineData("ConsultaLog.aspx")]
    [InlineData("Usuarios.aspx")]
    public void SinSesionVuelveAlAcceso(string pagina)
    {
        // A new Navegador has no session cookie, and Url is the address reached after redirects,
        // which must be the login page.
        Assert.Equal(Navegador.Sitio + "Default.aspx", new Navegador().Get("Preautorizador/" + pagina).Url);
    }

    static string GrupoDeGiros(Navegador n)
    {
        string grupo = Navegador.Unico("GG");
        n.Get("Preautorizador/GruposGiros.aspx").Post(new() { ["txtGrupo"] = grupo, ["btnAlta"] = "Crear grupo" });
        return grupo;
    }

    static List<string[]> LogDeHoy(Navegador n, string consulta)
    {
        var campos = new Dictionary<string, string> { ["ddlConsulta"] = consulta };
        // Dia posts a day-select event for each calendar, with the number of days since 2000-01-01
        // as its argument; campos is posted each time so the query type is kept.
        n.Get("Preautorizador/ConsultaLog.aspx").Dia("Calendar1", DateTime.Today, campos).Dia("Calendar2", DateTime.Today, campos);
        return n.Post(new(campos) { ["Button1"] = "Consultar" }).Filas("GridView1");
    }

    [Theory]
    [InlineData("Filtros.aspx", "txtTarjeta", "GridView1", "Tarjeta")]
    [InlineData("Prefijo.aspx", "txtPrefijo", "Grid1", "Prefijo")]
    public void AgregaYEliminaReglas(string pagina, string campo, string grid, string consulta)
    {
        var n = new Navegador().Login(3);
        string grupo = GrupoDeGiros(n);
        // The key starts with 4 and is 16 digits long for txtTarjeta or 6 for txtPrefijo, so the
        // test's rows can be picked out by column 3.
        string llave = campo == "txtTarjeta" ? "4" + Random.Shared.NextInt64(100000000000000, 999999999999999) : "4" + Random.Shared.Next(10000, 99999);
        var regla = new Dictionary<string, string>
        {
            ["txtDescripcion"] = "Supermercados de noche", [campo] = llave, ["ddlMMI"] = "Mayor", ["txtMontoTrans"] = "",
            ["ddlGiros"] = "5411", ["ddlGrupoGiros"] = grupo, ["ddlHorai"] = "22:00", ["ddlHoraf"] = "23:59", ["Button1"] = "Agregar regla"
        };
        n.Get("Preautorizador/" + pagina);
        Assert.Contains(grupo, n.Opciones("ddlGrupoGiros"));
        n.Post(regla);
        Assert.Contains("se agrego con exito", n.Texto("lblResultado"));
        // The page is loaded again and the same rule is posted, so it is stored twice and numbered
        // 0001 and 0002 in column 1.
        n.Get("Preautorizador/" + pagina).Post(regla);
        var reglas = n.Filas(grid).Where(f => f[3] == llave).ToList();
        Assert.Equal(new[] { "0001", "0002" }, reglas.Select(f => f[1]));
        Assert.All(reglas, f => Assert.Equal(new[] { "Supermercados de noche", llave }, f[2..4]));
        // Times are shown without the colon, so 22:00 appears as 2200.
        Assert.Contains(reglas, f => f.Contains("5411") && f.Contains(grupo) && f.Contains("2200") && f.Contains("2359"));

        n.Post(new(regla) { [campo] = "4" });
        Assert.Contains("Debe capturar un numero", n.Texto("lblValida"));
        n.Post(new(regla) { ["ddlGiros"] = "", ["ddlGrupoGiros"] = "" });
        Assert.Contains("Debe selecionar un Giro", n.Texto("lblValida"));

        // Un rechazo de BASE24 muestra su código y no guarda la regla.
        Base24.ConRechazo("portTandem2", "<MESSAGE RESP_CDE=\"05\"/>", () => n.Post(regla));
        // The post runs inside Base24.ConRechazo with a response carrying RESP_CDE 05; the code is
        // shown and the count for the key stays at two.
        Assert.Contains("Error Code: 05", n.Texto("lblValida"));
        Assert.Equal(2, n.Filas(grid).Count(f => f[3] == llave));

        // FindIndex counts data rows only, as Filas drops the header, so it matches the index the
        // grid's select event expects.
        int fila = n.Filas(grid).FindIndex(f => f[3] == llave && f[1] == "0001");
        n.Post(new(), grid, grid == "Grid1" ? fila.ToString() : "Select$" + fila);
        Assert.Contains("se Elimino con exito", n.Texto("lblResultado"));
        Assert.Equal(new[] { "0002" }, n.Filas(grid).Where(f => f[3] == llave).Select(f => f[1]));

        // Log rows for the key are reduced to column 0 plus column 3, giving two adds followed by
        // one delete of rule 0001.
        var log = LogDeHoy(n, consulta).Where(f => f[1] == llave).Select(f => f[0] + " " + f[3]);
        Assert.Equal(new[] { "0001 Alta", "0002 Alta", "0001 Baja" }, log);
        Assert.Contains("href=\"/Preautorizador/Filtros.aspx\"", n.Html);
    }
}
