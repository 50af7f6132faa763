<%@ Assembly Name="Evsarex.Sharepoint.Publishing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=76ac3abf0faf5e48" %>
<%@ Page Language="C#" Inherits="Evsarex.Sharepoint.Publishing.Navigation" MasterPageFile="~/_layouts/application.master" %>
<%@ Register Tagprefix="SharePoint" Namespace="Microsoft.SharePoint.WebControls" Assembly="Microsoft.SharePoint, Version=14.0.0.0, Culture=neutral, PublicKeyToken=71e9bce111e9429c" %>
<%@ Register Tagprefix="ajax" Namespace="System.Web.UI" Assembly="System.Web.Extensions, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35" %>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">
    <asp:Literal ID="litNavigation" runat="server" Text="<%$Resources:FenbeVo,navigation%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitleInTitleArea" runat="server">
    <asp:Literal ID="litNavigation1" runat="server" Text="<%$Resources:FenbeVo,navigation%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
    <h3><asp:Literal ID="litNavigation2" runat="server" Text="<%$Resources:FenbeVo,navigationTitle%>" /></h3>
    <p><asp:Literal ID="litNavDescription" runat="server" Text="<%$Resources:FenbeVo,navDescription%>" /></p>
    <asp:CheckBox ID="chBxInheritParent" runat="server" AutoPostBack="true" OnCheckedChanged="InheritParentNavigation" Text="Display the same navigation items as the parent site" />
    <ajax:UpdatePanel ID="UpdatePanel1" runat="server">
        <ContentTemplate>
            <asp:LinkButton ID="lnkGoUp" runat="server" OnClick="GoUp"><asp:Literal ID="litUp" runat="server" Text="<%$Resources:FenbeVo,up%>" /></asp:LinkButton> |
            <asp:LinkButton ID="lnkGoDown" runat="server" OnClick="GoDown"><asp:Literal ID="litDown" runat="server" Text="<%$Resources:FenbeVo,down%>" /></asp:LinkButton> |
            <asp:LinkButton ID="lnkDelete" runat="server" OnClick="DeleteNode"><asp:Literal ID="litDelete" runat="server" Text="<%$Resources:FenbeVo,delete%>" /></asp:LinkButton> |
            <asp:LinkButton ID="lnkEdit" runat="server" OnClick="EditNode"><asp:Literal ID="litEdit" runat="server" Text="<%$Resources:FenbeVo,edit%>" /></asp:LinkButton> |
            <a href="javascript:void(0)" onclick="document.getElementById('<%= AddTitlePanel.ClientID %>').style.display = 'block';"><asp:Literal ID="litAddNewTitle" runat="server" Text="<%$Resources:FenbeVo,addNewTitle%>" /></a>
            <asp:Image ID="error" runat="server" Visible="false" AlternateText="!" ImageUrl="/_layouts/images/error.png" />
            <div id="AddTitlePanel" runat="server" style="display:none">
                <asp:Literal ID="litTitle" runat="server" Text="<%$Resources:FenbeVo,titel%>" />
                <asp:TextBox ID="tbxTitle" runat="server" /><br />
                <asp:Literal ID="litUrl" runat="server" Text="<%$Resources:FenbeVo,url%>" />
                <asp:TextBox ID="tbxUrl" runat="server" Width="300" />
                <input type="button" id="inptbrowse" runat="server" value="<%$Resources:FenbeVo,browse%>"
                    onclick="SP.UI.ModalDialog.showModalDialog({ url: 'UrlPicker.aspx', dialogReturnValueCallback: function (result, value) { if (result == SP.UI.DialogResult.OK) document.getElementById('ctl00_PlaceHolderMain_tbxUrl').value = value; } });" /><br />
                <asp:CheckBox ID="chBxExternalLink" runat="server" Text="External link" />
                <asp:CheckBox ID="chBxNewWindow" runat="server" Text="Open in new window" /><br />
                <asp:Literal ID="litUser" runat="server" Text="<%$Resources:FenbeVo,user%>" />
                <SharePoint:PeopleEditor ID="pEditGroup" runat="server" /><br />
                <asp:Button ID="btnAddTitle" runat="server" CommandArgument="add" OnClick="AddTitle" Text="<%$Resources:FenbeVo,ok%>" />
                <asp:Button ID="btnCancel" runat="server" OnClick="Cancel" Text="<%$Resources:FenbeVo,cancel%>" />
            </div>
            <asp:TreeView ID="trvTopNav" runat="server" ShowLines="true" SelectedNodeStyle-Font-Bold="true" />
        </ContentTemplate>
    </ajax:UpdatePanel>
</asp:Content>
