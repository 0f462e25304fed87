<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.Celulares.ConsultaLog" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Consulta de logs</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="../Menu2.aspx">Menú</a></p>
    <h2>Consulta de logs</h2>
    <table><tr><td>Desde:<asp:Calendar ID="Calendar1" runat="server" /></td>
        <td>Hasta:<asp:Calendar ID="Calendar2" runat="server" /></td></tr></table>
    <p>Tipo:
        <asp:DropDownList ID="ddlTipo" runat="server">
            <asp:ListItem>Lista Negra</asp:ListItem>
            <asp:ListItem>Celulares</asp:ListItem>
            <asp:ListItem>Tarjetas</asp:ListItem>
            <asp:ListItem>Prefijos</asp:ListItem>
        </asp:DropDownList></p>
    <asp:Button ID="Button1" runat="server" Text="Consultar" OnClick="Button1_Click" />
    <asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
