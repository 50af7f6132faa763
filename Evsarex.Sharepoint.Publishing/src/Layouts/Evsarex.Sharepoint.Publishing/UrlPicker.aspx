<%@ Assembly Name="Evsarex.Sharepoint.Publishing, Version=1.0.0.0, Culture=neutral, PublicKeyToken=76ac3abf0faf5e48" %>
<%@ Page Language="C#" Inherits="Evsarex.Sharepoint.Publishing.UrlPicker" MasterPageFile="~/_layouts/application.master" %>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitle" runat="server">
    <asp:Literal ID="litUrlPicker" runat="server" Text="<%$Resources:FenbeVo,urlPicker%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderPageTitleInTitleArea" runat="server">
    <asp:Literal ID="litUrlPicker1" runat="server" Text="<%$Resources:FenbeVo,urlPicker%>" />
</asp:Content>
<asp:Content ContentPlaceHolderID="PlaceHolderMain" runat="server">
    <table>
        <tr>
            <td valign="top">
                <asp:Panel ID="pnlLeft" runat="server">
                    <asp:TreeView ID="trvLeft" runat="server" OnSelectedNodeChanged="ListSelected" SelectedNodeStyle-Font-Bold="true" />
                </asp:Panel>
            </td>
            <td valign="top">
                <asp:Panel ID="pnlMain" runat="server">
                    <asp:TreeView ID="trvMain" runat="server" OnSelectedNodeChanged="NodeSelected" SelectedNodeStyle-Font-Bold="true" />
                </asp:Panel>
            </td>
        </tr>
    </table>
    <asp:Literal ID="litUrl" runat="server" Text="<%$Resources:FenbeVo,url%>" />
    <asp:TextBox ID="tbxUrl" runat="server" Width="300" />
    <asp:Button ID="btnOk" runat="server" Text="<%$Resources:FenbeVo,ok%>" OnClick="Ok" />
    <asp:Button ID="btnCancel" runat="server" Text="<%$Resources:FenbeVo,cancel%>" OnClick="Cancel" />
</asp:Content>
