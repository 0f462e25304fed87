/*
 * Checks logging in: each of applications 1 to 3 opens its own menu showing admin's name and role,
 * a wrong password stays on Default.aspx with a message, a user created in application 3 is
 * refused by application 1, and each listed page requested without a session lands on
 * Default.aspx.
 */
using Xunit;

public class LoginTests
{
    [Theory]
    [InlineData(1, "Menu.aspx")]
    [InlineData(2, "Menu2.aspx")]
    [InlineData(3, "Menu3.aspx")]
    public void CadaAplicacionEntraASuMenu(int app, string menu)
    {
        var n = new Navegador().Login(app);
        Assert.EndsWith("/" + menu, n.Url);
        Assert.Equal("Usuario:admin", n.Texto("lblUsuario"));
        Assert.Equal("Administrador", n.Texto("lblRol"));
    }

    [Fact]
    public void ClaveIncorrectaMuestraElMensaje()
    {
        var n = new Navegador().Login(1, "admin", "otra");
        Assert.EndsWith("/Default.aspx", n.Url);
        Assert.Contains("Usuario o clave incorrectos", n.Texto("lblValidator"));
    }

    [Fact]
    public void ElUsuarioDeUnaAplicacionNoEntraAOtra()
    {
        var n = new Navegador().Login(3);
        var u = Navegador.Unico("u");
        Usuarios.Crear(n, "Preautorizador/Usuarios.aspx", u, "clave1", "Operador");
        // The same user and password succeed in application 3 and fail in application 1, so users
        // are kept per application.
        Assert.EndsWith("/Menu3.aspx", new Navegador().Login(3, u, "clave1").Url);
        Assert.EndsWith("/Default.aspx", new Navegador().Login(1, u, "clave1").Url);
    }

    [Theory]
    [InlineData("Menu.aspx")]
    [InlineData("Menu2.aspx")]
    [InlineData("Usuarios.aspx")]
    [InlineData("ConsultaTerm.aspx")]
    [InlineData("ActualizarTerm.aspx")]
    [InlineData("ConsultaCat.aspx")]
    [InlineData("ConsultaLog.aspx")]
    [InlineData("ListaNegra.aspx")]
    [InlineData("BloqueoCel.aspx")]
    [InlineData("BloqueoTarjeta.aspx")]
    [InlineData("Celulares/BloqueoPrefijo.aspx")]
    [InlineData("Celulares/ConsultaLog.aspx")]
    [InlineData("Celulares/Usuarios.aspx")]
    public void SinSesionVuelveAlAcceso(string pagina)
    {
        // A fresh Navegador has no login, so each of these pages must redirect to the login page.
        Assert.Equal(Navegador.Sitio + "Default.aspx", new Navegador().Get(pagina).Url);
    }
}
