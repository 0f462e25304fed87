<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.ListaNegra" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Listas negras</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="Menu2.aspx">Menú</a></p>
    <h2>Listas negras</h2>
    <p>Nombre de la lista: <asp:TextBox ID="txtNombreLista" runat="server" MaxLength="50" /></p>
    <p>Tipo:
        <asp:DropDownList ID="ddlTipo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlTipo_SelectedIndexChanged">
            <asp:ListItem>Celulares</asp:ListItem>
            <asp:ListItem>Tarjetas</asp:ListItem>
            <asp:ListItem>Prefijos</asp:ListItem>
        </asp:DropDownList></p>
    <p><asp:Label ID="lblCarga" runat="server" Text="Archivo de celulares:" /> <asp:FileUpload ID="fuLista" runat="server" /></p>
    <asp:Button ID="btnAgregar" runat="server" Text="Agregar" OnClick="btnAgregar_Click" />
    <p><asp:Label ID="lblError" runat="server" ForeColor="Red" /></p>
    <asp:TextBox ID="txtError" runat="server" TextMode="MultiLine" Rows="6" Columns="80" Visible="false" />
    <p><asp:Label ID="lblStatus" runat="server" /></p>
    <asp:TextBox ID="txtLog" runat="server" Visible="false" />
    <asp:GridView ID="GridView1" runat="server">
        <Columns>
            <asp:TemplateField HeaderText="Eliminar">
                <ItemTemplate><asp:CheckBox ID="chke" runat="server" AutoPostBack="true" /></ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </asp:GridView>
</form>
</body>
</html>
