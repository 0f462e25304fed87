/*
 * Runs one user-management scenario against the user page of each of the three applications. It
 * creates a user through Crear, edits its name and role, and changes its password. It then logs in
 * with the old and the new password, and checks that the non-administrator is sent back to its
 * menu.
 */
using Xunit;

// La administración de usuarios es la misma en las tres aplicaciones, cada una sobre la suya.
public class Usuarios
{
    /// <summary>
    /// Opens the editor on the first listed user, switches to a blank entry with Nuevo and saves.
    /// Each post sends back the form state left by the response before it.
    /// </summary>
    internal static void Crear(Navegador n, string pagina, string usuario, string clave, string rol)
    {
        n.Get(pagina);
        string elegido = n.Opciones("ddlUsuarios")[0];
        n.Post(new() { ["ddlUsuarios"] = elegido, ["Button1"] = "Editar" });
        n.Post(new() { ["Button4"] = "Nuevo", ["ddlRol"] = "Administrador" });
        n.Post(new() { ["txtUser"] = usuario, ["txtNombre"] = "Nombre " + usuario, ["txtClave"] = clave, ["txtConfirmar"] = clave, ["ddlRol"] = rol, ["Button3"] = "Guardar" });
        Assert.Contains("se registró con exito", n.Texto("lblAccion"));
    }

    [Theory]
    [InlineData(1, "Usuarios.aspx", "GridView1", "Menu.aspx")]
    [InlineData(2, "Celulares/Usuarios.aspx", "GridView1", "Menu2.aspx")]
    [InlineData(3, "Preautorizador/Usuarios.aspx", "Grid1", "Menu3.aspx")]
    public void CrearEditarYCambiarClave(int app, string pagina, string grid, string menu)
    {
        var n = new Navegador().Login(app);
        var u = Navegador.Unico("u");
        Crear(n, pagina, u, "primera", "Operador");
        n.Get(pagina);
        Assert.Contains(n.Filas(grid), f => f.Contains(u) && f.Contains("Operador"));

        // The user's name is its ddlUsuarios value, so editing loads it into lblUser and the role
        // list.
        n.Post(new() { ["ddlUsuarios"] = u, ["Button1"] = "Editar" });
        Assert.Equal(u, n.Texto("lblUser"));
        Assert.Equal("Operador", n.Elegido("ddlRol"));
        n.Post(new() { ["txtNombre"] = "Otro nombre", ["ddlRol"] = "Consulta", ["Button3"] = "Guardar" });
        Assert.Contains(n.Filas(grid), f => f.Contains(u) && f.Contains("Otro nombre") && f.Contains("Consulta"));

        n.Post(new() { ["txtNombre"] = "Otro nombre", ["txtClave"] = "segunda", ["txtConfirmar"] = "segunda", ["ddlRol"] = "Consulta", ["Button2"] = "Cambiar clave" });
        Assert.Contains("cambio de clave", n.Texto("lblAccion"));
        // The old password leaves Login on Default.aspx. The new one reaches the application's
        // menu, where lblRol shows the changed role.
        Assert.EndsWith("/Default.aspx", new Navegador().Login(app, u, "primera").Url);
        var nuevo = new Navegador().Login(app, u, "segunda");
        Assert.EndsWith("/" + menu, nuevo.Url);
        Assert.Equal("Consulta", nuevo.Texto("lblRol"));

        // Quien no es administrador vuelve al menú de su aplicación.
        Assert.EndsWith("/" + menu, nuevo.Get(pagina).Url);
    }
}
