<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.Menu2" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Celulares</title></head>
<body>
<form id="form1" runat="server">
    <asp:Image ID="Image1" runat="server" AlternateText="Celulares" />
    <p><asp:Label ID="lblUsuario" runat="server" /> <asp:Label ID="lblRol" runat="server" /></p>
    <ul>
        <li><a href="ListaNegra.aspx">Listas negras</a></li>
        <li><a href="BloqueoCel.aspx">Bloqueo de celulares</a></li>
        <li><a href="BloqueoTarjeta.aspx">Bloqueo de tarjetas</a></li>
        <li><a href="Celulares/BloqueoPrefijo.aspx">Bloqueo de prefijos</a></li>
        <li><a href="Celulares/ConsultaLog.aspx">Consulta de logs</a></li>
        <li><a href="Celulares/Usuarios.aspx">Usuarios</a></li>
        <li><a href="Default.aspx">Salir</a></li>
    </ul>
</form>
</body>
</html>
