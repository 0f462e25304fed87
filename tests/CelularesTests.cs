/*
 * Runs the black-list pages through Navegador sessions logged in to application 2. The tests
 * create lists of cellphones, cards and prefixes, block, unblock and delete entries, and check the
 * grids, the message labels and the day's log page. A page is always loaded with Get before a
 * Post. The list is picked by posting ddlLista back, with ddlLista as the event target, before
 * Aplicar is pressed. List names come from Navegador.Unico and numbers from Celular.
 */
using Xunit;

public class CelularesTests
{
    /// <summary>
    /// Creates a list and returns the navigator for chaining. For types other than Celulares it
    /// first posts ddlTipo back so the page switches type, which relies on Celulares being the
    /// page's initial type. When archivo is given, its text is uploaded as a file named lista.txt.
    /// </summary>
    static Navegador NuevaLista(Navegador n, string nombre, string tipo, string archivo = null)
    {
        n.Get("ListaNegra.aspx");
        if (tipo != "Celulares")
            n.Post(new() { ["ddlTipo"] = tipo }, "ddlTipo");
        return n.Post(new() { ["txtNombreLista"] = nombre, ["ddlTipo"] = tipo, ["btnAgregar"] = "Agregar" },
            archivo: archivo == null ? null : "lista.txt", contenido: archivo);
    }

    /// <summary>
    /// Picks today in both calendars, as the start and end of the range, and presses Consultar.
    /// Each postback carries ddlTipo, so the chosen type survives it.
    /// </summary>
    static List<string[]> LogDeHoy(Navegador n, string tipo)
    {
        var campos = new Dictionary<string, string> { ["ddlTipo"] = tipo };
        n.Get("Celulares/ConsultaLog.aspx").Dia("Calendar1", DateTime.Today, campos).Dia("Calendar2", DateTime.Today, campos);
        return n.Post(new(campos) { ["Button1"] = "Consultar" }).Filas("GridView1");
    }

    /// <summary>
    /// "55" followed by eight digits (Next excludes its upper bound), giving ten characters such as
    /// 5512345678.
    /// </summary>
    static string Celular() => "55" + Random.Shared.Next(10000000, 99999999);

    [Fact]
    public void CargaUnaListaDeCelularesDesdeArchivo()
    {
        var n = new Navegador().Login(2);
        string lista = Navegador.Unico("LN"), libre = Celular(), bloqueado = Celular(), otro = Celular();
        NuevaLista(n, lista, "Celulares", libre + "\n" + bloqueado + "|B\n" + otro + " X\n55123\n");
        Assert.Contains("carga de: 3 celulares", n.Texto("lblError"));
        Assert.Contains("Error de formato: 55123 linea:4", n.Texto("txtError"));
        Assert.Contains(new[] { "", lista, "Celulares" }, n.Filas("GridView1"));

        n.Get("BloqueoCel.aspx").Post(new() { ["txtCelular"] = libre.Substring(0, 10) }, "ddlLista");
        var celulares = n.Post(new() { ["txtCelular"] = libre, ["Button2"] = "Buscar" }).Filas("GridView1");
        // The plain line is loaded as Desbloqueo, while the "|B" line is loaded as Bloqueo
        // (checked below).
        Assert.Contains(celulares, f => f[2] == lista && f[3] == libre && f[5] == "Desbloqueo");
        celulares = n.Post(new() { ["txtCelular"] = bloqueado, ["Button2"] = "Buscar" }).Filas("GridView1");
        Assert.Contains(celulares, f => f[3] == bloqueado && f[5] == "Bloqueo");
        // Log row for the upload: list name, type, uploaded file name and count of loaded numbers.
        Assert.Contains(LogDeHoy(n, "Lista Negra"), f => f[0] == lista && f[1] == "Celulares" && f[2] == "lista.txt" && f[3] == "3");

        // Un celular que ya está en una lista no entra en otra.
        NuevaLista(n, Navegador.Unico("LN"), "Celulares", libre + "\n");
        Assert.Contains("ya existe en la lista: " + lista, n.Texto("txtError"));
        NuevaLista(n, Navegador.Unico("LN"), "Celulares", Celular() + "\n");
        Assert.Contains("total de: 1 celulares", n.Texto("lblStatus"));
    }

    [Fact]
    public void ValidaElNombreDeLaListaYSoloEliminaListasVacias()
    {
        var n = new Navegador().Login(2);
        // An empty name is refused; the same name twice in Tarjetas is refused, but the same name
        // under Prefijos is accepted with no message.
        NuevaLista(n, "", "Tarjetas");
        Assert.Contains("capturar el nombre", n.Texto("lblError"));
        string lista = Navegador.Unico("LT");
        NuevaLista(n, lista, "Tarjetas");
        NuevaLista(n, lista, "Tarjetas");
        Assert.Contains("ya existe", n.Texto("lblError"));
        NuevaLista(n, lista, "Prefijos");
        Assert.Null(n.Texto("lblError"));
        string otra = Navegador.Unico("LT");
        NuevaLista(n, otra, "Tarjetas");

        n.Get("BloqueoTarjeta.aspx");
        // Valor gives the option value of the ddlLista entry whose text is the list name.
        string id = n.Valor("ddlLista", lista);
        n.Post(new() { ["ddlLista"] = id }, "ddlLista");
        // Blocking a card gives the list an element, so the first deletion attempt below must be
        // refused.
        n.Post(new() { ["ddlLista"] = id, ["txtTarjeta"] = "4000123412341234", ["ddlAccion"] = "Bloqueo", ["Button1"] = "Aplicar" });

        // Reloads the Tarjetas lists and builds the delete checkbox name for this list's row. Grid
        // rows are named from ctl02 on, so row 0 gives "GridView1$ctl02$chke" and row 9 gives
        // ctl11.
        Func<string> casilla = () =>
        {
            n.Get("ListaNegra.aspx").Post(new() { ["ddlTipo"] = "Tarjetas" }, "ddlTipo");
            int fila = n.Filas("GridView1").FindIndex(f => f[1] == lista);
            return "GridView1$ctl" + (fila + 2).ToString("00") + "$chke";
        };
        Func<string> eliminar = () =>
        {
            string check = casilla();
            // Ticks the checkbox and posts it as the event target, which is what starts the
            // deletion.
            n.Post(new() { ["ddlTipo"] = "Tarjetas", [check] = "on" }, check);
            return n.Texto("lblError");
        };
        Assert.Contains("tiene elementos asociados", eliminar());
        n.Get("BloqueoTarjeta.aspx").Post(new() { ["ddlLista"] = id }, "ddlLista");
        n.Post(new() { ["ddlLista"] = id, ["txtTarjeta"] = "4000123412341234", ["ddlAccion"] = "Desbloqueo", ["Button1"] = "Aplicar" });

        // Una casilla marcada no elimina la lista cuando se pulsa otro botón.
        string marcada = casilla();
        // The box is ticked but Agregar is the button posted, and the list must survive.
        n.Post(new() { ["ddlTipo"] = "Tarjetas", [marcada] = "on", ["btnAgregar"] = "Agregar" });
        Assert.Contains(n.Filas("GridView1"), f => f[1] == lista);
        Assert.Null(eliminar());
        Assert.DoesNotContain(n.Filas("GridView1"), f => f[1] == lista);

        // La lista del mismo nombre en Prefijos sigue, y una lista nueva no repite el id de otra.
        n.Post(new() { ["ddlTipo"] = "Prefijos" }, "ddlTipo");
        Assert.Contains(n.Filas("GridView1"), f => f[1] == lista);
        string nueva = Navegador.Unico("LT");
        NuevaLista(n, nueva, "Tarjetas");
        n.Get("BloqueoTarjeta.aspx");
        // Two lists created one after the other must get different option values in ddlLista.
        Assert.NotEqual(n.Valor("ddlLista", otra), n.Valor("ddlLista", nueva));
    }

    [Fact]
    public void BloqueaCambiaYEliminaUnCelular()
    {
        var n = new Navegador().Login(2);
        string lista = Navegador.Unico("LN"), cel = Celular();
        NuevaLista(n, lista, "Celulares");
        n.Get("BloqueoCel.aspx");
        string id = n.Valor("ddlLista", lista);
        // Each post copies alta with new(alta), so the fields added for one post do not leak into
        // the next.
        var alta = new Dictionary<string, string> { ["ddlLista"] = id, ["ddlFiid"] = "TELCEL", ["ddlAccion"] = "Bloqueo", ["txtCelular"] = cel };
        n.Post(new(alta), "ddlLista");
        n.Post(new(alta) { ["Button1"] = "Aplicar" });
        Assert.Equal(new[] { "", "", lista, cel, "Bloqueo" }, n.Filas("GridView1").Single());
        Assert.Null(n.Texto("lblValidaCel"));

        // A second alta of the same number in the same list is refused with the list's name.
        n.Post(new(alta) { ["Button1"] = "Aplicar" });
        Assert.Contains("ya pertenece a la lista: " + lista, n.Texto("lblValidaCel"));
        n.Post(new(alta) { ["txtCelular"] = "55123", ["Button1"] = "Aplicar" });
        Assert.Contains("invalido", n.Texto("lblValidaCel"));

        // The chkb box of the first row switches the number to Desbloqueo; the row stays in the
        // grid.
        n.Post(new(alta) { ["GridView1$ctl02$chkb"] = "on" }, "GridView1$ctl02$chkb");
        Assert.Equal("Desbloqueo", n.Filas("GridView1").Single()[4]);
        Assert.Contains(LogDeHoy(n, "Celulares"), f => f[0] == lista && f[1] == cel && f[2] == "Bloqueo");

        n.Get("BloqueoCel.aspx").Post(new(alta), "ddlLista");
        // The chke box removes the row; the alta that follows must then succeed again.
        n.Post(new(alta) { ["GridView1$ctl02$chke"] = "on" }, "GridView1$ctl02$chke");
        Assert.Empty(n.Filas("GridView1"));
        // Eliminado de la lista (y de BASE24), puede volver a darse de alta.
        n.Post(new(alta) { ["Button1"] = "Aplicar" });
        Assert.Single(n.Filas("GridView1"));

        // Eliminar un celular que no está en la lista no lo deja en la de BASE24.
        string otro = Celular();
        // Eliminar on a number that is not in the list must not leave it blocked: the alta right
        // after passes with no message and the grid holds two rows.
        n.Post(new(alta) { ["txtCelular"] = otro, ["ddlAccion"] = "Eliminar", ["Button1"] = "Aplicar" });
        n.Post(new(alta) { ["txtCelular"] = otro, ["Button1"] = "Aplicar" });
        Assert.Null(n.Texto("lblValidaCel"));
        Assert.Equal(2, n.Filas("GridView1").Count);
    }

    [Theory]
    [InlineData("BloqueoTarjeta.aspx", "Tarjetas", "txtTarjeta", "4000999988887777")]
    [InlineData("Celulares/BloqueoPrefijo.aspx", "Prefijos", "txtPrefijo", "400099")]
    public void BloqueaYDesbloqueaTarjetasYPrefijos(string pagina, string tipo, string campo, string valor)
    {
        // For cards and prefixes, unblocking with Aplicar removes the row from the grid, and the
        // day's log holds Bloqueo and then Desbloqueo for the value.
        var n = new Navegador().Login(2);
        string lista = Navegador.Unico("L");
        NuevaLista(n, lista, tipo);
        n.Get(pagina);
        string id = n.Valor("ddlLista", lista);
        var datos = new Dictionary<string, string> { ["ddlLista"] = id, [campo] = valor, ["ddlAccion"] = "Bloqueo" };
        n.Post(new(datos), "ddlLista");
        n.Post(new(datos) { ["Button1"] = "Aplicar" });
        Assert.Equal(new[] { lista, valor, "Bloqueo" }, n.Filas("GridView1").Single());
        n.Post(new(datos) { ["ddlAccion"] = "Desbloqueo", ["Button1"] = "Aplicar" });
        Assert.Empty(n.Filas("GridView1"));
        var log = LogDeHoy(n, tipo).Where(f => f[0] == lista).Select(f => f[1] + " " + f[2]);
        Assert.Equal(new[] { valor + " Bloqueo", valor + " Desbloqueo" }, log);
    }

    [Theory]
    [InlineData("BloqueoCel.aspx", "Celulares", "txtCelular")]
    [InlineData("BloqueoTarjeta.aspx", "Tarjetas", "txtTarjeta")]
    [InlineData("Celulares/BloqueoPrefijo.aspx", "Prefijos", "txtPrefijo")]
    public void UnUsuarioDeConsultaNoBloquea(string pagina, string tipo, string campo)
    {
        // A Consulta-role user is sent to Menu.aspx, both when opening the page and when
        // submitting the admin's form data with its own session. The admin's grid staying empty
        // shows nothing was blocked.
        var admin = new Navegador().Login(2);
        string u = Navegador.Unico("c"), lista = Navegador.Unico("L");
        Usuarios.Crear(admin, "Celulares/Usuarios.aspx", u, "clave", "Consulta");
        var n = new Navegador().Login(2, u, "clave");
        Assert.Equal(Navegador.Sitio + "Menu.aspx", n.Get(pagina).Url);

        // Tampoco repitiendo el formulario de la página.
        NuevaLista(admin, lista, tipo).Get(pagina);
        var datos = new Dictionary<string, string> { ["ddlLista"] = admin.Valor("ddlLista", lista), ["ddlFiid"] = "TELCEL", ["ddlAccion"] = "Bloqueo" };
        Assert.Equal(Navegador.Sitio + "Menu.aspx", n.PostDe(admin, new(datos) { [campo] = Celular(), ["Button1"] = "Aplicar" }).Url);
        Assert.Empty(admin.Post(new(datos), "ddlLista").Filas("GridView1"));
    }
}
