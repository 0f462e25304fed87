<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.BloqueoCel" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Bloqueo de celulares</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="Menu2.aspx">Menú</a></p>
    <h2>Bloqueo de celulares</h2>
    <p>Celular: <asp:TextBox ID="txtCelular" runat="server" MaxLength="10" />
        <asp:Button ID="Button2" runat="server" Text="Buscar" OnClick="Button2_Click" CausesValidation="false" /></p>
    <p>Lista: <asp:DropDownList ID="ddlLista" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLista_SelectedIndexChanged" /></p>
    <p>Compañía:
        <asp:DropDownList ID="ddlFiid" runat="server">
            <asp:ListItem>TELCEL</asp:ListItem>
            <asp:ListItem>IUSACELL</asp:ListItem>
            <asp:ListItem>UNEFON</asp:ListItem>
            <asp:ListItem>MOVISTAR</asp:ListItem>
            <asp:ListItem>NEXTEL</asp:ListItem>
        </asp:DropDownList></p>
    <p>Acción:
        <asp:DropDownList ID="ddlAccion" runat="server">
            <asp:ListItem>Bloqueo</asp:ListItem>
            <asp:ListItem>Desbloqueo</asp:ListItem>
            <asp:ListItem>Eliminar</asp:ListItem>
        </asp:DropDownList></p>
    <asp:RequiredFieldValidator ID="Validator1" runat="server" ControlToValidate="txtCelular" ErrorMessage="* Capture el celular" ForeColor="Red" />
    <asp:Button ID="Button1" runat="server" Text="Aplicar" OnClick="Button1_Click" />
    <p><asp:Label ID="lblValidaCel" runat="server" ForeColor="Red" Text="* El celular ya existe en la lista con esa acción" /></p>
    <asp:GridView ID="GridView1" runat="server" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
        <Columns>
            <asp:TemplateField HeaderText="Cambiar status">
                <ItemTemplate><asp:CheckBox ID="chkb" runat="server" AutoPostBack="true" /></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Eliminar">
                <ItemTemplate><asp:CheckBox ID="chke" runat="server" AutoPostBack="true" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
