// Stand-in for AjaxControlToolkit, which no registry here serves. Written from how this project calls
// it: only the members the control and the demo page use. The extenders are System.Web.Extensions
// ExtenderControls whose client behaviours live in AutoCompleteBehavior.js and
// TextBoxWatermarkBehavior.js beside this file.
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI;

[assembly: WebResource("AjaxControlToolkit.AutoCompleteBehavior.js", "text/javascript")]
[assembly: WebResource("AjaxControlToolkit.TextBoxWatermarkBehavior.js", "text/javascript")]

namespace AjaxControlToolkit
{
    /// <summary>The page's script manager; the extenders register through any ScriptManager.</summary>
    public class ToolkitScriptManager : ScriptManager
    {
    }

    /// <summary>
    /// Common part of the extenders: the behaviour's client id and the Enabled switch. A disabled
    /// extender registers and renders nothing.
    /// </summary>
    public abstract class ToolkitExtender : ExtenderControl
    {
        public string BehaviorID { get; set; }

        public bool Enabled { get; set; } = true;

        protected abstract string ClientType { get; }

        protected abstract void Describe(ScriptBehaviorDescriptor descriptor);

        protected override void OnPreRender(System.EventArgs e)
        {
            if (Enabled)
            {
                base.OnPreRender(e);
            }
        }

        protected override void Render(HtmlTextWriter writer)
        {
            if (Enabled)
            {
                base.Render(writer);
            }
        }

        protected override IEnumerable<ScriptDescriptor> GetScriptDescriptors(Control targetControl)
        {
            ScriptBehaviorDescriptor descriptor = new ScriptBehaviorDescriptor("AjaxControlToolkit." + ClientType, targetControl.ClientID);
            descriptor.ID = string.IsNullOrEmpty(BehaviorID) ? ClientID : BehaviorID;
            Describe(descriptor);
            return new ScriptDescriptor[] { descriptor };
        }

        protected override IEnumerable<ScriptReference> GetScriptReferences()
        {
            return new[] { new ScriptReference("AjaxControlToolkit." + ClientType + ".js", GetType().Assembly.FullName) };
        }

        protected static void AddEvent(ScriptBehaviorDescriptor descriptor, string name, string handler)
        {
            if (!string.IsNullOrEmpty(handler))
            {
                descriptor.AddEvent(name, handler);
            }
        }
    }

    /// <summary>
    /// Suggests completions for the current word of a textbox from a script service method
    /// (prefixText, count[, contextKey]).
    /// </summary>
    public class AutoCompleteExtender : ToolkitExtender
    {
        public string ServicePath { get; set; }
        public string ServiceMethod { get; set; }
        public string ContextKey { get; set; }
        public bool UseContextKey { get; set; }
        public string DelimiterCharacters { get; set; }
        public bool EnableCaching { get; set; }
        public bool FirstRowSelected { get; set; }
        public bool ShowOnlyCurrentWordInCompletionListItem { get; set; }
        public string CompletionListCssClass { get; set; }
        public string CompletionListItemCssClass { get; set; }
        public string CompletionListHighlightedItemCssClass { get; set; }
        /// <summary>
        /// This stub offers no OnClientShowing or OnClientHiding event and no Animations property,
        /// which the toolkit's AutoCompleteExtender does have, so markup that sets them will not
        /// parse against this stub.
        /// </summary>
        public string OnClientPopulating { get; set; }
        public string OnClientPopulated { get; set; }
        public string OnClientShown { get; set; }
        public string OnClientHidden { get; set; }
        public string OnClientItemOver { get; set; }
        public string OnClientItemOut { get; set; }
        public string OnClientItemSelected { get; set; }

        public int MinimumPrefixLength { get; set; } = 3;
        public int CompletionInterval { get; set; } = 1000;
        public int CompletionSetCount { get; set; } = 10;

        /// <summary>Packs an item's display text and value into one string that the behaviour reads back.</summary>
        public static string CreateAutoCompleteItem(string text, string value)
        {
            return new JavaScriptSerializer().Serialize(new { First = text, Second = value });
        }

        protected override string ClientType
        {
            get { return "AutoCompleteBehavior"; }
        }

        protected override void Describe(ScriptBehaviorDescriptor descriptor)
        {
            descriptor.AddProperty("servicePath", string.IsNullOrEmpty(ServicePath) ? Page.Request.FilePath : ResolveClientUrl(ServicePath));
            descriptor.AddProperty("serviceMethod", ServiceMethod);
            descriptor.AddProperty("contextKey", UseContextKey ? ContextKey : null);
            descriptor.AddProperty("useContextKey", UseContextKey);
            descriptor.AddProperty("minimumPrefixLength", MinimumPrefixLength);
            descriptor.AddProperty("completionInterval", CompletionInterval);
            descriptor.AddProperty("completionSetCount", CompletionSetCount);
            descriptor.AddProperty("delimiterCharacters", DelimiterCharacters ?? string.Empty);
            descriptor.AddProperty("enableCaching", EnableCaching);
            descriptor.AddProperty("firstRowSelected", FirstRowSelected);
            descriptor.AddProperty("showOnlyCurrentWord", ShowOnlyCurrentWordInCompletionListItem);
            descriptor.AddProperty("listCssClass", CompletionListCssClass ?? string.Empty);
            descriptor.AddProperty("itemCssClass", CompletionListItemCssClass ?? string.Empty);
            descriptor.AddProperty("highlightedItemCssClass", CompletionListHighlightedItemCssClass ?? string.Empty);
            AddEvent(descriptor, "populating", OnClientPopulating);
            AddEvent(descriptor, "populated", OnClientPopulated);
            AddEvent(descriptor, "shown", OnClientShown);
            AddEvent(descriptor, "hidden", OnClientHidden);
            AddEvent(descriptor, "itemOver", OnClientItemOver);
            AddEvent(descriptor, "itemOut", OnClientItemOut);
            AddEvent(descriptor, "itemSelected", OnClientItemSelected);
        }
    }

    /// <summary>Shows a watermark text in an empty textbox that has no focus.</summary>
    public class TextBoxWatermarkExtender : ToolkitExtender
    {
        public string WatermarkText { get; set; }
        public string WatermarkCssClass { get; set; }

        protected override string ClientType
        {
            get { return "TextBoxWatermarkBehavior"; }
        }

        protected override void Describe(ScriptBehaviorDescriptor descriptor)
        {
            descriptor.AddProperty("watermarkText", WatermarkText ?? string.Empty);
            descriptor.AddProperty("watermarkCssClass", WatermarkCssClass ?? string.Empty);
        }
    }
}
