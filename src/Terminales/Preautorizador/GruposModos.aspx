<%@ Page Language="C#" AutoEventWireup="true" Inherits="Preautorizador.GruposModos" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Grupos de modos de entrada</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="../Menu3.aspx">Menú</a></p>
    <h2>Grupos de modos de entrada</h2>
    <p>Nuevo grupo: <asp:TextBox ID="txtGrupo" runat="server" MaxLength="50" />
        <asp:Button ID="btnAlta" runat="server" Text="Crear grupo" OnClick="btnAlta_Click" /></p>
    <p>Grupo: <asp:DropDownList ID="ddlGrupo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlGrupo_SelectedIndexChanged" />
        <asp:Button ID="btnEliminarGrp" runat="server" Text="Eliminar grupo" OnClick="btnEliminarGrp_Click" /></p>
    <p>Modo de entrada: <asp:DropDownList ID="ddlLista" runat="server" /></p>
    <asp:Button ID="Button1" runat="server" Text="Agregar al grupo" OnClick="Button1_Click" />
    <p><asp:Label ID="lblValida" runat="server" ForeColor="Red" /> <asp:Label ID="lblResultado" runat="server" /></p>
    <asp:TextBox ID="txtLog" runat="server" Visible="false" />
    <asp:GridView ID="GridView1" runat="server" OnSelectedIndexChanged="GridView1_SelectedIndexChanged">
        <Columns><asp:CommandField ShowSelectButton="true" SelectText="Eliminar" /></Columns>
    </asp:GridView>
</form>
</body>
</html>
