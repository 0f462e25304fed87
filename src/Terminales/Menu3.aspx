<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.Menu3" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Preautorizador</title></head>
<body>
<form id="form1" runat="server">
    <asp:Image ID="Image1" runat="server" AlternateText="Preautorizador" />
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:Label ID="lblRol" runat="server" /></p>
    <ul>
        <li><a href="Preautorizador/GruposGiros.aspx">Grupos de giros</a></li>
        <li><a href="Preautorizador/GruposAfiliaciones.aspx">Grupos de afiliaciones</a></li>
        <li><a href="Preautorizador/GruposModos.aspx">Grupos de modos de entrada</a></li>
        <li><a href="Preautorizador/GrupoPais.aspx">Grupos de países</a></li>
        <li><a href="Preautorizador/GrupoEstado.aspx">Grupos de estados</a></li>
        <li><a href="Preautorizador/GrupoServiceCode.aspx">Grupos de service codes</a></li>
        <li><a href="Preautorizador/Filtros.aspx">Reglas por tarjeta</a></li>
        <li><a href="Preautorizador/Prefijo.aspx">Reglas por prefijo</a></li>
        <li><a href="Preautorizador/ConsultaLog.aspx">Log de reglas</a></li>
        <li><a href="Preautorizador/Usuarios.aspx">Usuarios</a></li>
        <li><a href="Default.aspx">Salir</a></li>
    </ul>
</form>
</body>
</html>
