<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.ConsultaTerm" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Consulta de terminales</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="Menu.aspx">Menú</a></p>
    <h2>Consulta de terminales</h2>
    <p>Terminal: <asp:TextBox ID="txtTerminal" runat="server" MaxLength="16" />
        <asp:RequiredFieldValidator ID="Validator1" runat="server" ControlToValidate="txtTerminal" ErrorMessage="* Capture la terminal" ForeColor="Red" /></p>
    <p>Nodo:
        <asp:DropDownList ID="ddlNodo" runat="server">
            <asp:ListItem>PROSA</asp:ListItem>
            <asp:ListItem>PROSA2</asp:ListItem>
        </asp:DropDownList></p>
    <asp:Button ID="Button1" runat="server" Text="Consultar" OnClick="Button1_Click" />
    <asp:Label ID="lblExiste" runat="server" ForeColor="Red" Text="* La terminal no existe en BASE24" Visible="false" />
    <asp:Panel ID="panel1" runat="server" Visible="false">
        <p>Terminal ID: <asp:Label ID="lblTerminalID" runat="server" /></p>
        <p>Nombre: <asp:Label ID="lblTerminalName" runat="server" /></p>
    </asp:Panel>
</form>
</body>
</html>
