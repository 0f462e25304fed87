<%@ Page Language="C#" AutoEventWireup="true" Inherits="Terminales.Error" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Error</title></head>
<body>
<form id="form1" runat="server">
    <h2>Error</h2>
    <asp:TextBox ID="txtError" runat="server" TextMode="MultiLine" Rows="6" Columns="80" ReadOnly="true" />
    <p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="Menu.aspx" Text="Regresar" /></p>
</form>
</body>
</html>
