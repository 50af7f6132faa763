<%@ Page Language="C#" MasterPageFile="~masterurl/default.master" Inherits="Microsoft.SharePoint.WebPartPages.WebPartPage, Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<%-- Stand-in for SharePoint 2010's basic page. --%>
<%@ Register Tagprefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server"><SharePoint:FieldValue FieldName="Title" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server"><h1><SharePoint:FieldValue FieldName="Title" runat="server" /></h1></asp:Content>
