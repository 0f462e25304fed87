<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.Menu" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Terminales</title></head>
<body>
<form id="form1" runat="server">
    <asp:Image ID="Image1" runat="server" AlternateText="Terminales" />
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:Label ID="lblRol" runat="server" /></p>
    <ul>
        <li><a href="ConsultaTerm.aspx">Consulta de terminales</a></li>
        <li><a href="ActualizarTerm.aspx">Actualizar terminal</a></li>
        <li><a href="ConsultaCat.aspx">Catálogo de terminales</a></li>
        <li><a href="ConsultaLog.aspx">Log de cambios</a></li>
        <li><a href="Usuarios.aspx">Usuarios</a></li>
        <li><a href="Default.aspx">Salir</a></li>
    </ul>
</form>
</body>
</html>
