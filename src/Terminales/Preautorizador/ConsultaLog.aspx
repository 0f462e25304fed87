<%@ Page Language="C#" AutoEventWireup="true" Inherits="Preautorizador.ConsultaLog" %>
<%@ Register TagPrefix="uc" TagName="Menu" Src="Menu.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Log de reglas</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /></p>
    <uc:Menu ID="Menu1" runat="server" />
    <h2>Log de reglas</h2>
    <table><tr><td>Desde:<asp:Calendar ID="Calendar1" runat="server" /></td>
        <td>Hasta:<asp:Calendar ID="Calendar2" runat="server" /></td></tr></table>
    <p>Consulta:
        <asp:DropDownList ID="ddlConsulta" runat="server">
            <asp:ListItem>Tarjeta</asp:ListItem>
            <asp:ListItem>Prefijo</asp:ListItem>
        </asp:DropDownList></p>
    <asp:Button ID="Button1" runat="server" Text="Consultar" OnClick="Button1_Click" />
    <asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
