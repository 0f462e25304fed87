<%@ Control Language="C#" AutoEventWireup="true" Inherits="Preautorizador.Menu" %>
<%@ Register TagPrefix="oem" Namespace="OboutInc.EasyMenu_Pro" Assembly="Obout" %>
<oem:EasyMenu ID="EasymenuMain" runat="server">
    <oem:MenuItem ID="item1" runat="server" InnerHtml="Inicio" Url="~/Menu3.aspx" />
    <oem:MenuSeparator ID="mainMenuSeparator1" runat="server" InnerHtml="|" />
    <oem:MenuItem ID="item2" runat="server" InnerHtml="Log de reglas" Url="~/Preautorizador/ConsultaLog.aspx" />
    <oem:MenuSeparator ID="mainMenuSeparator2" runat="server" InnerHtml="|" />
    <oem:MenuItem ID="item3" runat="server" InnerHtml="Usuarios" Url="~/Preautorizador/Usuarios.aspx" />
    <oem:MenuSeparator ID="mainMenuSeparator3" runat="server" InnerHtml="|" />
    <oem:MenuItem ID="item4" runat="server" InnerHtml="Salir" Url="~/Default.aspx" />
</oem:EasyMenu>
<oem:EasyMenu ID="Easymenu1" runat="server">
    <oem:MenuItem ID="menuItem11" runat="server" InnerHtml="Grupos de giros" Url="~/Preautorizador/GruposGiros.aspx" />
    <oem:MenuItem ID="menuItem12" runat="server" InnerHtml="Grupos de afiliaciones" Url="~/Preautorizador/GruposAfiliaciones.aspx" />
    <oem:MenuItem ID="menuItem13" runat="server" InnerHtml="Grupos de modos" Url="~/Preautorizador/GruposModos.aspx" />
</oem:EasyMenu>
<oem:EasyMenu ID="Easymenu2" runat="server">
    <oem:MenuItem ID="menuItem21" runat="server" InnerHtml="Grupos de países" Url="~/Preautorizador/GrupoPais.aspx" />
    <oem:MenuItem ID="menuItem22" runat="server" InnerHtml="Grupos de estados" Url="~/Preautorizador/GrupoEstado.aspx" />
</oem:EasyMenu>
<oem:EasyMenu ID="Easymenu3" runat="server">
    <oem:MenuItem ID="menuItem31" runat="server" InnerHtml="Grupos de service codes" Url="~/Preautorizador/GrupoServiceCode.aspx" />
    <oem:MenuItem ID="menuItem32" runat="server" InnerHtml="Reglas por tarjeta" Url="~/Preautorizador/Filtros.aspx" />
    <oem:MenuItem ID="menuItem33" runat="server" InnerHtml="Reglas por prefijo" Url="~/Preautorizador/Prefijo.aspx" />
</oem:EasyMenu>
