<%@ Page Language="C#" MasterPageFile="~masterurl/custom.master" Inherits="Microsoft.SharePoint.WebPartPages.WebPartPage, Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<%-- Stand-in for the home page that SharePoint 2010 gives a new web. --%>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">Home</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
<h1>Home</h1>
<ul>
<li><a href="_layouts/ManageFeatures.aspx">Site features</a></li>
<li><a href="_layouts/Evsarex.Sharepoint.Publishing/ChangeMasterPage.aspx">Master page</a></li>
<li><a href="_layouts/Evsarex.Sharepoint.Publishing/ChangeWelcomePage.aspx">Welcome page</a></li>
<li><a href="_layouts/Evsarex.Sharepoint.Publishing/Navigation.aspx">Navigation</a></li>
</ul>
</asp:Content>
