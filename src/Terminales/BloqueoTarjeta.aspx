<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.BloqueoTarjeta" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Bloqueo de tarjetas</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="Menu2.aspx">Menú</a></p>
    <h2>Bloqueo de tarjetas</h2>
    <p>Lista: <asp:DropDownList ID="ddlLista" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLista_SelectedIndexChanged" /></p>
    <p>Tarjeta: <asp:TextBox ID="txtTarjeta" runat="server" MaxLength="19" />
        <asp:RequiredFieldValidator ID="Validator1" runat="server" ControlToValidate="txtTarjeta" ErrorMessage="* Capture el dato" ForeColor="Red" /></p>
    <p>Acción:
        <asp:DropDownList ID="ddlAccion" runat="server">
            <asp:ListItem>Bloqueo</asp:ListItem>
            <asp:ListItem>Desbloqueo</asp:ListItem>
        </asp:DropDownList></p>
    <asp:Button ID="Button1" runat="server" Text="Aplicar" OnClick="Button1_Click" />
    <asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
