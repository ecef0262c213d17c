<%@ Page Language="C#" ValidateRequest="false" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<%@ Register Assembly="AutoCompleteControl" Namespace="AutoCompleteControl" TagPrefix="acc" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%-- Test page: the control's calls that the demo page does not make. Title casing and the dirty-word
     filter are switched on by ?title=1 and ?filter=1. --%>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        multi.EnableTitleCasing = Request.QueryString["title"] == "1";
        multi.EnableDirtyWordFilter = Request.QueryString["filter"] == "1";
        global::AutoCompleteControl.AutoCompleteControl.DirtyWords = new List<global::AutoCompleteControl.Word> { new global::AutoCompleteControl.Word("darn"), new global::AutoCompleteControl.Word("HECK") };
        multi.LastUsedWordList = new List<global::AutoCompleteControl.Word> { new global::AutoCompleteControl.Word(1, "Edward Norton"), new global::AutoCompleteControl.Word(2, "Brad Pitt") };
    }

    private static string Try<T>(Func<List<T>> read)
    {
        try { return string.Join(",", read()); }
        catch (Exception ex) { return ex.Message; }
    }

    protected void reportButton_Click(object sender, EventArgs e)
    {
        report.Text = HttpUtility.HtmlEncode(string.Join("|", new[] {
            "values=" + string.Join(",", multi.Values), "strings=" + Try(() => multi.ValuesAsString),
            "ints=" + Try(() => multi.ValuesAsInt), "longs=" + Try(() => multi.ValuesAsLong),
            "added=" + string.Join(",", multi.AddedValues), "selected=" + multi.SelectedItem }));
    }

    protected void updateButton_Click(object sender, EventArgs e)
    {
        multi.LastUsedWordList = new List<global::AutoCompleteControl.Word> { new global::AutoCompleteControl.Word(7, "Al Pacino") };
        multi.UpdateControl();
    }

    protected void resetButton_Click(object sender, EventArgs e)
    {
        multi.ResetControl();
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Rules</title></head>
<body>
    <form id="form1" runat="server">
        <ajaxToolkit:ToolkitScriptManager ID="ScriptManager1" runat="server" />
        <script type="text/javascript">
            function picked(word) { document.getElementById('log').innerHTML += '+' + word; }
            function deleted(word) { document.getElementById('log').innerHTML += '-' + word; }
        </script>
        <div id="log"></div>
        <acc:AutoCompleteControl ID="multi" runat="server" ServicePath="/Service.asmx" ServiceMethod="GetWordSuggestions"
            ShowLastUsedWords="true" Insertable="true" MinimumPrefixLength="2" CompletionInterval="100"
            CustomJavascriptFunctionOnItemSelected="picked" CustomJavascriptFunctionOnItemDeleted="deleted" />
        <acc:AutoCompleteControl ID="single" runat="server" ServicePath="/Service.asmx" ServiceMethod="GetWordSuggestions"
            Multiple="false" MinimumPrefixLength="2" CompletionInterval="100" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:Label ID="report" runat="server" />
                <asp:Button ID="reportButton" runat="server" Text="Report" OnClick="reportButton_Click" />
                <asp:Button ID="updateButton" runat="server" Text="Update" OnClick="updateButton_Click" />
                <asp:Button ID="resetButton" runat="server" Text="Reset" OnClick="resetButton_Click" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
</body>
</html>
