<%@ Page Language="C#" AutoEventWireup="true" Inherits="Preautorizador.Prefijo" %>
<%@ Register TagPrefix="obout" Namespace="Obout.Grid" Assembly="Obout" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><title>Reglas por prefijo</title></head>
<body>
<form id="form1" runat="server">
    <p><asp:Label ID="lblUsuario" runat="server" /> <a href="../Menu3.aspx">Menú</a></p>
    <h2>Reglas por prefijo</h2>
    <table>
        <tr><td>Descripción:</td><td><asp:TextBox ID="txtDescripcion" runat="server" MaxLength="100" /></td></tr>
        <tr><td>Prefijo:</td><td><asp:TextBox ID="txtPrefijo" runat="server" MaxLength="16" />
            <asp:Image ID="Image2" runat="server" AlternateText="?" ToolTip="Prefijo a la que aplica la regla" /></td></tr>
        <tr><td>Monto por transacción:</td><td>
            <asp:DropDownList ID="ddlMMI" runat="server">
                <asp:ListItem>Mayor</asp:ListItem>
                <asp:ListItem>Menor</asp:ListItem>
                <asp:ListItem>Igual</asp:ListItem>
            </asp:DropDownList>
            <asp:TextBox ID="txtMontoTrans" runat="server" AutoPostBack="true" OnTextChanged="txtMontoTrans_TextChanged" /></td></tr>
        <tr><td>Monto límite:</td><td><asp:TextBox ID="txtMonto" runat="server" /> <asp:CompareValidator ID="CompareValidator1" runat="server" ControlToValidate="txtMonto" Operator="DataTypeCheck" Type="Double" ErrorMessage="*" ForeColor="Red" /></td></tr>
        <tr><td>Acumulado diario:</td><td><asp:TextBox ID="txtAcumuladoD" runat="server" /> <asp:CompareValidator ID="CompareValidator2" runat="server" ControlToValidate="txtAcumuladoD" Operator="DataTypeCheck" Type="Double" ErrorMessage="*" ForeColor="Red" />
            Transacciones: <asp:TextBox ID="txtTransD" runat="server" /> <asp:CompareValidator ID="CompareValidator3" runat="server" ControlToValidate="txtTransD" Operator="DataTypeCheck" Type="Integer" ErrorMessage="*" ForeColor="Red" /></td></tr>
        <tr><td>Acumulado semanal:</td><td><asp:TextBox ID="txtAcumuladoS" runat="server" /> <asp:CompareValidator ID="CompareValidator4" runat="server" ControlToValidate="txtAcumuladoS" Operator="DataTypeCheck" Type="Double" ErrorMessage="*" ForeColor="Red" />
            Transacciones: <asp:TextBox ID="txtTransS" runat="server" /> <asp:CompareValidator ID="CompareValidator5" runat="server" ControlToValidate="txtTransS" Operator="DataTypeCheck" Type="Integer" ErrorMessage="*" ForeColor="Red" /></td></tr>
        <tr><td>Acumulado quincenal:</td><td><asp:TextBox ID="txtAcumuladoQ" runat="server" /> <asp:CompareValidator ID="CompareValidator6" runat="server" ControlToValidate="txtAcumuladoQ" Operator="DataTypeCheck" Type="Double" ErrorMessage="*" ForeColor="Red" />
            Transacciones: <asp:TextBox ID="txtTransQ" runat="server" /> <asp:CompareValidator ID="CompareValidator7" runat="server" ControlToValidate="txtTransQ" Operator="DataTypeCheck" Type="Integer" ErrorMessage="*" ForeColor="Red" /></td></tr>
        <tr><td>Acumulado mensual:</td><td><asp:TextBox ID="txtAcumuladoM" runat="server" /> <asp:CompareValidator ID="CompareValidator8" runat="server" ControlToValidate="txtAcumuladoM" Operator="DataTypeCheck" Type="Double" ErrorMessage="*" ForeColor="Red" />
            Transacciones: <asp:TextBox ID="txtTransM" runat="server" /> <asp:CompareValidator ID="CompareValidator9" runat="server" ControlToValidate="txtTransM" Operator="DataTypeCheck" Type="Integer" ErrorMessage="*" ForeColor="Red" /></td></tr>
        <tr><td>Giro:</td><td><asp:Image ID="Image4" runat="server" AlternateText="?" ToolTip="La descripción del giro aparece sobre la lista" />
            <asp:Panel ID="Panel1" runat="server" style="display:inline"><asp:DropDownList ID="ddlGiros" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlLista_SelectedIndexChanged" /></asp:Panel>
            Grupo: <asp:DropDownList ID="ddlGrupoGiros" runat="server" /></td></tr>
        <tr><td>Afiliación:</td><td><asp:TextBox ID="txtAfiliacion" runat="server" MaxLength="20" />
            Grupo: <asp:DropDownList ID="ddlGrupoAfiliaciones" runat="server" /></td></tr>
        <tr><td>Service code:</td><td><asp:TextBox ID="txtCode" runat="server" MaxLength="3" />
            Grupo: <asp:DropDownList ID="ddlGrupoCode" runat="server" /></td></tr>
        <tr><td>País:</td><td><asp:DropDownList ID="ddlPais" runat="server" />
            Grupo: <asp:DropDownList ID="ddlGrupoPais" runat="server" /></td></tr>
        <tr><td>Estado:</td><td><asp:DropDownList ID="ddlEstado" runat="server" />
            Grupo: <asp:DropDownList ID="ddlGrupoEstado" runat="server" /></td></tr>
        <tr><td>Modos de entrada:</td><td>
            <asp:RadioButton ID="chk01" runat="server" Text="01" />
            <asp:RadioButton ID="chk02" runat="server" Text="02" />
            <asp:RadioButton ID="chk05" runat="server" Text="05" />
            <asp:RadioButton ID="chk80" runat="server" Text="80" />
            <asp:RadioButton ID="chk90" runat="server" Text="90" />
            Grupo: <asp:DropDownList ID="ddlGrupoModos" runat="server" /></td></tr>
        <tr><td>Excepto país:</td><td><asp:DropDownList ID="ddlPaisEX" runat="server" />
            Grupo: <asp:DropDownList ID="ddlGrupoPaisEX" runat="server" /></td></tr>
        <tr><td>Excepto estado:</td><td><asp:DropDownList ID="ddlEstadoEX" runat="server" />
            Grupo: <asp:DropDownList ID="ddlGrupoEstadoEX" runat="server" /></td></tr>
        <tr><td>Excepto service code:</td><td><asp:TextBox ID="txtCodeEX" runat="server" MaxLength="3" />
            Grupo: <asp:DropDownList ID="ddlGrupoCodeEX" runat="server" /></td></tr>
        <tr><td>Horario:</td><td>
            <asp:DropDownList ID="ddlHorai" runat="server">
                <asp:ListItem></asp:ListItem>
                <asp:ListItem>00:00</asp:ListItem>
                <asp:ListItem>01:00</asp:ListItem>
                <asp:ListItem>02:00</asp:ListItem>
                <asp:ListItem>03:00</asp:ListItem>
                <asp:ListItem>04:00</asp:ListItem>
                <asp:ListItem>05:00</asp:ListItem>
                <asp:ListItem>06:00</asp:ListItem>
                <asp:ListItem>07:00</asp:ListItem>
                <asp:ListItem>08:00</asp:ListItem>
                <asp:ListItem>09:00</asp:ListItem>
                <asp:ListItem>10:00</asp:ListItem>
                <asp:ListItem>11:00</asp:ListItem>
                <asp:ListItem>12:00</asp:ListItem>
                <asp:ListItem>13:00</asp:ListItem>
                <asp:ListItem>14:00</asp:ListItem>
                <asp:ListItem>15:00</asp:ListItem>
                <asp:ListItem>16:00</asp:ListItem>
                <asp:ListItem>17:00</asp:ListItem>
                <asp:ListItem>18:00</asp:ListItem>
                <asp:ListItem>19:00</asp:ListItem>
                <asp:ListItem>20:00</asp:ListItem>
                <asp:ListItem>21:00</asp:ListItem>
                <asp:ListItem>22:00</asp:ListItem>
                <asp:ListItem>23:00</asp:ListItem>
            </asp:DropDownList> a
            <asp:DropDownList ID="ddlHoraf" runat="server">
                <asp:ListItem></asp:ListItem>
                <asp:ListItem>00:00</asp:ListItem>
                <asp:ListItem>01:00</asp:ListItem>
                <asp:ListItem>02:00</asp:ListItem>
                <asp:ListItem>03:00</asp:ListItem>
                <asp:ListItem>04:00</asp:ListItem>
                <asp:ListItem>05:00</asp:ListItem>
                <asp:ListItem>06:00</asp:ListItem>
                <asp:ListItem>07:00</asp:ListItem>
                <asp:ListItem>08:00</asp:ListItem>
                <asp:ListItem>09:00</asp:ListItem>
                <asp:ListItem>10:00</asp:ListItem>
                <asp:ListItem>11:00</asp:ListItem>
                <asp:ListItem>12:00</asp:ListItem>
                <asp:ListItem>13:00</asp:ListItem>
                <asp:ListItem>14:00</asp:ListItem>
                <asp:ListItem>15:00</asp:ListItem>
                <asp:ListItem>16:00</asp:ListItem>
                <asp:ListItem>17:00</asp:ListItem>
                <asp:ListItem>18:00</asp:ListItem>
                <asp:ListItem>19:00</asp:ListItem>
                <asp:ListItem>20:00</asp:ListItem>
                <asp:ListItem>21:00</asp:ListItem>
                <asp:ListItem>22:00</asp:ListItem>
                <asp:ListItem>23:00</asp:ListItem>
                <asp:ListItem>23:59</asp:ListItem>
            </asp:DropDownList></td></tr>
        <tr><td>Lista negra:</td><td><asp:CheckBox ID="rdoBLK" runat="server" />
            <asp:Image ID="Image6" runat="server" AlternateText="?" ToolTip="Rechazar si está en lista negra" /></td></tr>
    </table>
    <asp:Button ID="Button1" runat="server" Text="Agregar regla" OnClick="Button1_Click" />
    <p><asp:Label ID="lblValida" runat="server" ForeColor="Red" /> <asp:Label ID="lblResultado" runat="server" /></p>
    <obout:Grid ID="Grid1" runat="server" OnSelect="GridView1_SelectedIndexChanged" />
</form>
</body>
</html>
