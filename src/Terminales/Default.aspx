<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales._Default" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Acceso</title></head>
<body>
<form id="form1" runat="server">
    <h2>Acceso</h2>
    <p>Usuario: <asp:TextBox ID="txtUsuario" runat="server" /></p>
    <p>Clave: <asp:TextBox ID="txtClave" runat="server" TextMode="Password" /></p>
    <p>Aplicación:
        <asp:DropDownList ID="ddlAplicacion" runat="server">
            <asp:ListItem Value="1">Terminales</asp:ListItem>
            <asp:ListItem Value="2">Celulares</asp:ListItem>
            <asp:ListItem Value="3">Preautorizador</asp:ListItem>
        </asp:DropDownList></p>
    <asp:Button ID="Button1" runat="server" Text="Entrar" OnClick="Button1_Click" />
    <asp:Label ID="lblValidator" runat="server" ForeColor="Red" Text="* Usuario o clave incorrectos" />
</form>
</body>
</html>
