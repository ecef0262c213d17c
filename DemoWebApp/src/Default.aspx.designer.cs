namespace DemoWebApp
{
    public partial class Default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::AjaxControlToolkit.ToolkitScriptManager ScriptManager1;

        protected global::System.Web.UI.WebControls.Label versionLabel;

        protected global::AutoCompleteControl.AutoCompleteControl suggestor1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.Repeater dataRepeater;

        protected global::System.Web.UI.WebControls.Label selectedValsLabel;

        protected global::System.Web.UI.WebControls.Label newlyAddedValsLabel;

        protected global::System.Web.UI.WebControls.Label timerLabel;
    }
}
