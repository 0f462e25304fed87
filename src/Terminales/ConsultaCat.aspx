<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.ConsultaCat" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Catálogo de terminales</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="Menu.aspx">Menú</a></p>
    <h2>Catálogo de terminales</h2>
    <asp:GridView ID="GridView1" runat="server" />
</form>
</body>
</html>
