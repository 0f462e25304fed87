<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.ConsultaLog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Log de cambios de terminales</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="Menu.aspx">Menú</a></p>
    <h2>Log de cambios de terminales</h2>
    <table><tr><td>Desde:<asp:Calendar ID="Calendar1" runat="server" /></td>
        <td>Hasta:<asp:Calendar ID="Calendar2" runat="server" /></td></tr></table>
    <asp:Button ID="Button1" runat="server" Text="Consultar" OnClick="Button1_Click" />
    <asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
