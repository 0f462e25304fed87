<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.Celulares.Usuarios" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Usuarios</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="../Menu2.aspx">Menú</a></p>
    <h2>Usuarios</h2>
    <p>Usuario: <asp:DropDownList ID="ddlUsuarios" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="Editar" OnClick="Button1_Click" CausesValidation="false" /></p>
    <asp:Panel ID="panel1" runat="server" Visible="false">
        <p>Usuario: <asp:Label ID="lblUser" runat="server" /><asp:TextBox ID="txtUser" runat="server" Visible="false" />
            <asp:Button ID="Button4" runat="server" Text="Nuevo" OnClick="Button4_Click" CausesValidation="false" /></p>
        <p>Nombre: <asp:TextBox ID="txtNombre" runat="server" /></p>
        <p>Clave: <asp:TextBox ID="txtClave" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="txtClave" ErrorMessage="* Capture la clave" ForeColor="Red" ValidationGroup="Clave" />
            <asp:Button ID="Button2" runat="server" Text="Cambiar clave" OnClick="Button2_Click" ValidationGroup="Clave" /></p>
        <p>Confirmar: <asp:TextBox ID="txtConfirmar" runat="server" TextMode="Password" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="txtConfirmar" ErrorMessage="* Confirme la clave" ForeColor="Red" ValidationGroup="Clave" />
            <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtConfirmar" ControlToCompare="txtClave" ErrorMessage="* Las claves no coinciden" ForeColor="Red" ValidationGroup="Clave" /></p>
        <p>Rol:
            <asp:DropDownList ID="ddlRol" runat="server">
                <asp:ListItem>Administrador</asp:ListItem>
                <asp:ListItem>Operador</asp:ListItem>
                <asp:ListItem>Consulta</asp:ListItem>
            </asp:DropDownList></p>
        <asp:Button ID="Button3" runat="server" Text="Guardar" OnClick="Button3_Click" />
        <asp:Label ID="lblAccion" runat="server" Visible="false" />
    </asp:Panel>
    <asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
