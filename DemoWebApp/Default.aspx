<%@ Page Language="C#" AutoEventWireup="true" CodeBehind="src/Default.aspx.cs" Inherits="DemoWebApp.Default" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Assembly="AutoCompleteControl" Namespace="AutoCompleteControl" TagPrefix="acc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>AutoCompleteControl demo</title>
    <style>
        .acc_list { background: #fff; border: 1px solid #999; font: 13px sans-serif; }
        .acc_listItem, .acc_listItemHighlighted { padding: 2px 4px; cursor: pointer; }
        .acc_listItemHighlighted { background: #36c; color: #fff; }
        .acc_cbox ul li.acc_itemOnDelete { background: #f7d4d4; }
        .acc_watermark { color: #999; }
    </style>
</head>
<body>
    <form id="form1" runat="server">
        <ajaxToolkit:ToolkitScriptManager ID="ScriptManager1" runat="server" />
        <h1><asp:Label ID="versionLabel" runat="server" /></h1>
        <acc:AutoCompleteControl ID="suggestor1" runat="server" ServicePath="Service.asmx" ServiceMethod="GetWordSuggestions"
            ShowLastUsedWords="true" Insertable="true" WatermarkText="type a name" TotalWidth="240px"
            MinimumPrefixLength="2" CompletionInterval="300" CompletionSetCount="10"
            ListCssClass="acc_list" ListItemCssClass="acc_listItem" HighlightedItemCssClass="acc_listItemHighlighted"
            SelectedItemCssClass="acc_item" SelectedItemOnDeleteCssClass="acc_itemOnDelete" WatermarkClass="acc_watermark"
            OnItemSelected="suggestor1_ItemSelected" OnItemDeleted="suggestor1_ItemDeleted" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server" UpdateMode="Conditional">
            <ContentTemplate>
                <h2>Words</h2>
                <asp:Repeater ID="dataRepeater" runat="server">
                    <ItemTemplate><div class="word"><%# Server.HtmlEncode((string)Eval("Text")) %></div></ItemTemplate>
                </asp:Repeater>
                <p>Selected values: <asp:Label ID="selectedValsLabel" runat="server" /></p>
                <p>Newly added values: <asp:Label ID="newlyAddedValsLabel" runat="server" /></p>
                <p>Time: <asp:Label ID="timerLabel" runat="server" /></p>
                <asp:Button ID="getValuesButton" runat="server" Text="Get values" OnClick="getValuesButton_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
