<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.ActualizarTerm" %>
<!DOCTYPE html>
<html>
<head id="Head" runat="server"><title>Actualizar terminal</title></head>
<body>
<form id="form" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="Menu.aspx">Menú</a></p>
    <h2>Actualizar terminal</h2>
    <p>Terminal: <asp:TextBox ID="txtTerminal" runat="server" MaxLength="16" />
        <asp:RequiredFieldValidator ID="Validator1" runat="server" ControlToValidate="txtTerminal" ErrorMessage="* Capture la terminal" ForeColor="Red" /></p>
    <p>Nodo:
        <asp:DropDownList ID="ddlNodo" runat="server">
            <asp:ListItem>PROSA</asp:ListItem>
            <asp:ListItem>PROSA2</asp:ListItem>
        </asp:DropDownList></p>
    <asp:Button ID="btnConsultar" runat="server" Text="Consultar" OnClick="btnConsultar_Click" />
    <asp:Label ID="lblExiste" runat="server" ForeColor="Red" Text="* La terminal no existe en BASE24" Visible="false" />
    <asp:Panel ID="panel1" runat="server" Visible="false">
        <p>Terminal ID: <asp:Label ID="lblTerminalID" runat="server" /></p>
        <p>Nombre actual: <asp:Label ID="lblTerminalName" runat="server" /></p>
        <p>Nombre nuevo: <asp:DropDownList ID="ddlTerminalName" runat="server" /></p>
        <asp:Button ID="btnModificar" runat="server" Text="Modificar" OnClick="btnModificar_Click" />
        <asp:Label ID="lblRespuesta" runat="server" Text="* La terminal se modificó con éxito" Visible="false" />
    </asp:Panel>
</form>
</body>
</html>
