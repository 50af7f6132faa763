<%@ Page Language="C#" MasterPageFile="~masterurl/custom.master" Inherits="Microsoft.SharePoint.WebPartPages.WebPartPage, Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<%@ Register Tagprefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<%@ Register Tagprefix="WebPartPages" Namespace="Microsoft.SharePoint.WebPartPages" Assembly="Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<%@ Register Tagprefix="EvsarexSearch" Namespace="Evsarex.Sharepoint.Publishing.WebParts.SearchBox" Assembly="Evsarex.Sharepoint.Publishing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=76ac3abf0faf5e48" %>
<%@ Register Tagprefix="EvsarexResult" Namespace="Evsarex.Sharepoint.Publishing.WebParts.SearchResult" Assembly="Evsarex.Sharepoint.Publishing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=76ac3abf0faf5e48" %>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server"><SharePoint:FieldValue FieldName="Title" runat="server" /></asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
    <h1><SharePoint:FieldValue FieldName="Title" runat="server" /></h1>
    <WebPartPages:WebPartZone ID="SearchZone" runat="server">
        <ZoneTemplate>
            <EvsarexSearch:SearchBox ID="SearchBoxPart" runat="server" ScopeOption="~sitecollection/" />
            <EvsarexResult:SearchResult ID="SearchResultPart" runat="server" />
        </ZoneTemplate>
    </WebPartPages:WebPartZone>
</asp:Content>
