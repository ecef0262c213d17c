/*
 * Renders an ASP.NET server control that wraps a text box with AjaxControlToolkit autocomplete and
 * watermark extenders inside a conditional UpdatePanel, and keeps the chosen items in hidden
 * fields whose ids are handed to a client object. On Init it builds the child tree and configures
 * the extenders. On Load it parses the posted '#'-separated hidden-field string into Values,
 * AddedValues and SelectedItem, then empties the fields. On PreRender it renders any last-used
 * words as list items, reseeds the hidden field with their ids, embeds the script and stylesheet
 * resources and registers a startup script that constructs the client object. Two invisible
 * buttons posted from the client raise ItemSelected and ItemDeleted on the server.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security.Permissions;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Globalization;
using System.Web.UI.HtmlControls;

namespace AutoCompleteControl
{
    [ToolboxData("<{0}:AutoCompleteControl runat=\"server\"> </{0}:AutoCompleteControl>")]
    [AspNetHostingPermission(SecurityAction.Demand, Level = AspNetHostingPermissionLevel.Minimal)]
    [AspNetHostingPermission(SecurityAction.InheritanceDemand, Level = AspNetHostingPermissionLevel.Minimal)]
    public class AutoCompleteControl : System.Web.UI.WebControls.WebControl
    {
        #region private members

        /// <summary>
        /// The outermost refreshable region. OnInit makes it Conditional with ChildrenAsTriggers
        /// off, so on an asynchronous postback it re-renders when UpdateControl calls Update on it.
        /// </summary>
        private readonly UpdatePanel controlUpdatePanel = new UpdatePanel();
        private readonly PlaceHolder suggestControlPlaceHolder = new PlaceHolder();
        private readonly Panel controlContainerPanel = new Panel();
        private readonly Literal scriptsLiteral = new Literal();
        private readonly Panel suggestorPanel = new Panel();
        private Label slt = new Label();
        /// <summary>
        /// Carries the selection between client and server as '#'-separated entries. An entry
        /// starting with '?' is treated as a newly added word and any other entry as a picked
        /// value, e.g. "#12#?paris#". ValueList reads and empties it on Load, and GetLastUsedList
        /// reseeds it with word ids on PreRender.
        /// </summary>
        private readonly HiddenField valuesHiddenField = new HiddenField();
        /// <summary>
        /// The server only clears or resets this value and passes its client id to the client
        /// object.
        /// </summary>
        private readonly HiddenField newValuesHiddenField = new HiddenField();
        private readonly Panel boxPanel = new Panel();
        private readonly Panel ulContainerPanel = new Panel();
        /// <summary>
        /// Holds the selected-item list; liLiteral inside it receives the &lt;li&gt; markup built
        /// by GetLastUsedList.
        /// </summary>
        private readonly HtmlGenericControl myUl = new HtmlGenericControl("ul");
        private readonly Literal liLiteral = new Literal();
        private readonly Panel toolBoxPanel = new Panel();
        private readonly Panel suggestBoxPanel = new Panel();
        private readonly TextBox keyWordTextBox = new TextBox();
        private readonly AjaxControlToolkit.TextBoxWatermarkExtender keyWordTextBox_TextBoxWatermarkExtender = new AjaxControlToolkit.TextBoxWatermarkExtender();
        private readonly AjaxControlToolkit.AutoCompleteExtender keyWordTextBox_AutoCompleteExtender = new AjaxControlToolkit.AutoCompleteExtender();
        private readonly Panel addExtraItemPanel = new Panel();
        private readonly Label addTxtLabel = new Label { Text = "press Enter now to add" };
        /// <summary>
        /// Hidden submit buttons. A click on the first raises ItemSelected and a click on the
        /// second raises ItemDeleted. Their client ids are passed to the client object together
        /// with flags telling whether any handler is attached.
        /// </summary>
        private readonly Button postBackButton = new Button();
        private readonly Button revPostBackButton = new Button();
        private readonly Literal keyboardLiteral = new Literal();
        private readonly Literal clearLiteral1 = new Literal();
        private readonly Literal clearLiteral2 = new Literal();
        private readonly Literal clearLiteral3 = new Literal();
        private readonly Panel buttonsPanel = new Panel();
        /// <summary>
        /// Backing fields for the public properties below. They are plain fields, so a value set
        /// from code lasts for the current request only, while values declared in markup are
        /// applied again each time the control is built.
        /// </summary>
        private string _selecteditem;
        private List<string> _addedvalues;
        private List<object> _values;
        private bool _enabledirtywordfilter;
        private string _loadingimageurl;
        private List<Word> _lastusedwordlist;
        private bool _insertable;
        private bool _multiple;
        private bool _enabletitlecasing;
        private bool _showlastusedwords;
        private string _customjavafunctiononitemselected;
        private string _customjavafunctiononitemdeleted;
        private string _selecteditemcssclass;
        private string _selecteditemondeletecssclass;
        private string _selecteditemboxcssclass = "";

        /// <summary>
        /// The number of words rendered by GetLastUsedList. Java sends it to the client only when
        /// ShowLastUsedWords is on.
        /// </summary>
        private int LastUsedWordCount { get; set; }

        /// <summary>
        /// Static, so one list is shared by every instance in the application domain.
        /// CheckForDirtyWords calls Select on it directly, so it must be non-null whenever the
        /// filter runs on a postback that contains a '?' entry.
        /// </summary>
        public static List<Word> DirtyWords { get; set; }
        private bool HaveDirtyWord { get; set; }

        #endregion

        #region public properties

        /// <summary>
        /// Set by ValueList during Load and by ResetControl. For a picked item it is the same
        /// string that goes into Values, except that it is not trimmed.
        /// </summary>
        [Browsable(false)]
        public string SelectedItem
        {
            get
            {
                // Each property accessor in this class calls EnsureChildControls first, so reading
                // or setting a property from markup or early page code triggers child creation
                // before the field or extender is touched.
                EnsureChildControls();
                return _selecteditem;
            }
            private set
            {
                EnsureChildControls();
                _selecteditem = value;
            }
        }

        /// <summary>
        /// Words typed as new items in the posted request, after ValueList trims them, lower-cases
        /// them and optionally title-cases them. They are not deduplicated. The getter creates the
        /// list lazily, so reading it never yields null.
        /// </summary>
        [Browsable(false)]
        public List<string> AddedValues
        {
            get
            {
                EnsureChildControls();
                return _addedvalues ?? (_addedvalues = new List<string>());
            }
            internal set
            {
                EnsureChildControls();
                _addedvalues = value;
            }
        }

        /// <summary>
        /// Picked entries from the posted selection, each a trimmed string boxed as object, with
        /// duplicates removed. The list stays empty until ValueList runs in this control's Load, so
        /// code that reads it earlier in the request sees an empty list.
        /// </summary>
        [Browsable(false)]
        public List<object> Values
        {
            get
            {
                EnsureChildControls();
                return _values ?? (_values = new List<object>());
            }
            internal set
            {
                EnsureChildControls();
                _values = value;
            }
        }

        /// <summary>
        /// Parses the string form of each element. With Values ["12", "7"] it returns [12, 7]. A
        /// single element such as "abc", or one outside int range, makes the whole call throw the
        /// generic Exception below instead of a FormatException or OverflowException.
        /// </summary>
        [Browsable(false)]
        public List<int> ValuesAsInt
        {
            get
            {
                EnsureChildControls();
                try
                {
                    return Values.ConvertAll(t => int.Parse(t.ToString()));
                }
                catch
                {
                    throw new Exception("Could not parse Values (List<object>) element(s) to int.");
                }
            }
        }

        /// <summary>
        /// Same parsing as ValuesAsInt, with long range.
        /// </summary>
        [Browsable(false)]
        public List<long> ValuesAsLong
        {
            get
            {
                EnsureChildControls();
                try
                {
                    return Values.ConvertAll(t => long.Parse(t.ToString()));
                }
                catch
                {
                    throw new Exception("Could not parse Values (List<object>) element(s) to long.");
                }
            }
        }

        /// <summary>
        /// Elements that ValueList stored are already strings, so for them this just produces a new
        /// list of the same text.
        /// </summary>
        [Browsable(false)]
        public List<string> ValuesAsString
        {
            get
            {
                EnsureChildControls();
                return Values.ConvertAll(t => t.ToString());
            }
        }

        /// <summary>
        /// Takes effect in ValueList only when at least one posted entry begins with '?'. Picked
        /// values pass through unfiltered.
        /// </summary>
        [Bindable(true)]
        [DefaultValue("false")]
        [Category("Behavior")]
        [Description("If enabled, control filters all words that user newly added. DirtyWords property has to be set for source of dirty words. ")]
        public bool EnableDirtyWordFilter
        {
            get
            {
                EnsureChildControls();
                return _enabledirtywordfilter;
            }
            set
            {
                EnsureChildControls();
                _enabledirtywordfilter = value;
            }
        }

        /// <summary>
        /// Stored on the watermark extender. SetTextsOfControl enables that extender on PreRender
        /// only when this text is non-empty.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("The watermark text to display on the textbox.")]
        public string WatermarkText
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_TextBoxWatermarkExtender.WatermarkText;
            }
            set
            {
                EnsureChildControls();
                keyWordTextBox_TextBoxWatermarkExtender.WatermarkText = value;
            }
        }

        /// <summary>
        /// Setting null, empty or whitespace restores the default prompt, so this setter never
        /// leaves the label blank.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [Category("Appearance")]
        [DefaultValue("press Enter now to add")]
        [Description("The text to display in add new item description box.")]
        public string AddNewItemDesriptionText
        {
            get
            {
                EnsureChildControls();
                return addTxtLabel.Text;
            }
            set
            {
                EnsureChildControls();
                addTxtLabel.Text = string.IsNullOrWhiteSpace(value) ? "press Enter now to add" : value;
            }
        }

        /// <summary>
        /// When this is empty, Java falls back to the embedded loader gif resource. Otherwise the
        /// value goes through ResolveUrl, so an app-relative "~/" path works.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("The ImageUrl of Ajax loading effect image displayed in textbox when user tries to insert a new item.")]
        public string LoadingImageUrl
        {
            get
            {
                EnsureChildControls();
                return _loadingimageurl;
            }
            set
            {
                EnsureChildControls();
                _loadingimageurl = value;
            }
        }

        /// <summary>
        /// The setter writes both the box panel and the text box. The getter is private and reads
        /// the panel, and ConfigureAllControls copies that width back onto the text box during
        /// Load.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("120px")]
        [Category("Appearance")]
        [Description("Sets the width of the textbox of the control.")]
        public Unit TotalWidth
        {
            private get
            {
                EnsureChildControls();
                return suggestBoxPanel.Width;
            }
            set
            {
                EnsureChildControls();
                suggestBoxPanel.Width = value;
                keyWordTextBox.Width = value;
            }
        }

        /// <summary>
        /// The page fills this with Word items to show as already chosen. PreRender renders them
        /// when ShowLastUsedWords is true and discards them otherwise.
        /// </summary>
        [Browsable(false)]
        public List<Word> LastUsedWordList
        {
            get
            {
                EnsureChildControls();
                if (_lastusedwordlist == null)
                {
                    _lastusedwordlist = new List<Word>();
                    return _lastusedwordlist;
                }
                else
                {
                    return _lastusedwordlist;
                }
            }
            set
            {
                EnsureChildControls();
                _lastusedwordlist = value;
            }
        }

        /// <summary>
        /// Decides in SetJavaFunction whether the add-item hooks are attached to the extender, and
        /// is sent to the client as '1' or '0'.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("false")]
        [Category("Behavior")]
        [Description("AutoComplete Control can insert newly added words that not exist in your datasource.")]
        public bool Insertable
        {
            get
            {
                EnsureChildControls();
                return _insertable;
            }
            set
            {
                EnsureChildControls();
                _insertable = value;
            }
        }

        /// <summary>
        /// Chooses which client callback handles a picked item, SetSelectedValue or
        /// SetSelectedSingleValue, and is sent to the client as a flag. The backing field starts
        /// false.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("true")]
        [Category("Behavior")]
        [Description("If true, Multiple suggest item can be selected.")]
        public bool Multiple
        {
            get
            {
                EnsureChildControls();
                return _multiple;
            }
            set
            {
                EnsureChildControls();
                _multiple = value;
            }
        }

        /// <summary>
        /// Forwarded to the autocomplete extender. ConfigureAutoCompleteExtender turns on
        /// UseContextKey, so this key is sent with each completion request.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("0")]
        [Category("Behavior")]
        [Description("Contextkey for autocomplete control.")]
        public string ContextKey
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_AutoCompleteExtender.ContextKey;
            }
            set
            {
                EnsureChildControls();
                keyWordTextBox_AutoCompleteExtender.ContextKey = value;
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("2")]
        [Category("Behavior")]
        [Description("Minimum prefix length for control.")]
        public int MinimumPrefixLength
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_AutoCompleteExtender.MinimumPrefixLength;
            }
            set
            {
                EnsureChildControls();
                keyWordTextBox_AutoCompleteExtender.MinimumPrefixLength = value;
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("1000")]
        [Category("Behavior")]
        [Description("Completion interval as milisecond.")]
        public int CompletionInterval
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_AutoCompleteExtender.CompletionInterval;
            }
            set
            {
                EnsureChildControls();
                keyWordTextBox_AutoCompleteExtender.CompletionInterval = value;
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("false")]
        [Category("Behavior")]
        [Description("If true, control automatically makes uppercase newly added words.")]
        public bool EnableTitleCasing
        {
            get
            {
                EnsureChildControls();
                return _enabletitlecasing;
            }
            set
            {
                EnsureChildControls();
                _enabletitlecasing = value;
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("false")]
        [Category("Behavior")]
        [Description("Shows last used words list on the control.")]
        public bool ShowLastUsedWords
        {
            get
            {
                EnsureChildControls();
                return _showlastusedwords;
            }
            set
            {
                EnsureChildControls();
                // Turning this on also turns Multiple on. Turning it off leaves Multiple as it is.
                // A later assignment of Multiple = false is not blocked.
                if (!Multiple && value)
                {
                    Multiple = true;
                }
                _showlastusedwords = value;
            }
        }

        /// <summary>
        /// Only the function name is stored. Java passes it to the client as a quoted string, or as
        /// '-1' when it is empty.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Behavior")]
        [Description("Custom java function's name, it will be fired on item selected. ex: SayHi")]
        public string CustomJavascriptFunctionOnItemSelected
        {
            get
            {
                EnsureChildControls();
                return _customjavafunctiononitemselected;
            }
            set
            {
                EnsureChildControls();
                _customjavafunctiononitemselected = value;
            }
        }

        /// <summary>
        /// Handled like CustomJavascriptFunctionOnItemSelected: a name, or '-1' when empty.
        /// </summary>
        [Bindable(true)]
        [DefaultValue("")]
        [Category("Behavior")]
        [Description("Name of the javascript function that will be fired after item deleted. ex: SayBye")]
        [Browsable(true)]
        public string CustomJavascriptFunctionOnItemDeleted
        {
            get
            {
                EnsureChildControls();
                return _customjavafunctiononitemdeleted;
            }
            set
            {
                EnsureChildControls();
                _customjavafunctiononitemdeleted = value;
            }
        }

        /// <summary>
        /// ServiceMethod and ServicePath are forwarded to the autocomplete extender, which calls
        /// that web method for suggestions.
        /// </summary>
        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Behavior")]
        [Description("Sets the Service Method for control.")]
        public string ServiceMethod
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_AutoCompleteExtender.ServiceMethod;
            }
            set
            {
                EnsureChildControls();
                keyWordTextBox_AutoCompleteExtender.ServiceMethod = value;
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Behavior")]
        [Description("Sets the Service Path for control.")]
        public string ServicePath
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_AutoCompleteExtender.ServicePath;
            }
            set
            {
                EnsureChildControls();
                keyWordTextBox_AutoCompleteExtender.ServicePath = value;
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("10")]
        [Category("Behavior")]
        [Description("Sets how many item shown.")]
        public int CompletionSetCount
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_AutoCompleteExtender.CompletionSetCount;
            }
            set
            {
                EnsureChildControls();
                keyWordTextBox_AutoCompleteExtender.CompletionSetCount = value;
            }
        }

        [Bindable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Css class of ul container of selected items.")]
        public string SelectedItemBoxCssClass
        {
            get
            {
                EnsureChildControls();
                return _selecteditemboxcssclass;
            }
            set
            {
                EnsureChildControls();
                _selecteditemboxcssclass = value;
                // The value is written straight onto the list element's class attribute as well as
                // the field, so a change made after OnInit still reaches the rendered <ul>.
                myUl.Attributes.Add("class", _selecteditemboxcssclass);
            }
        }

        [Bindable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Css class of an item which in selected box.")]
        public string SelectedItemCssClass
        {
            get
            {
                EnsureChildControls();
                return _selecteditemcssclass;
            }
            set
            {
                EnsureChildControls();
                _selecteditemcssclass = value;
            }
        }

        [Bindable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Css class of an item (on pressed backspace once).")]
        public string SelectedItemOnDeleteCssClass
        {
            get
            {
                EnsureChildControls();
                return _selecteditemondeletecssclass;
            }
            set
            {
                EnsureChildControls();
                // A blank value copies SelectedItemCssClass as it stands at this moment, so the
                // result depends on assignment order. With SelectedItemCssClass already "sel",
                // setting this to "" gives "sel"; if this is set first, it copies whatever that
                // field held then.
                _selecteditemondeletecssclass = string.IsNullOrWhiteSpace(value) ? _selecteditemcssclass : value;
            }
        }

        [Bindable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Completion list box Css class.")]
        public string ListCssClass
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_AutoCompleteExtender.CompletionListCssClass;
            }

            set
            {
                EnsureChildControls();
                keyWordTextBox_AutoCompleteExtender.CompletionListCssClass = value;
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Completion list item Css class.")]
        public string ListItemCssClass
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_AutoCompleteExtender.CompletionListItemCssClass;
            }

            set
            {
                EnsureChildControls();
                keyWordTextBox_AutoCompleteExtender.CompletionListItemCssClass = value;
            }
        }

        [Bindable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Completion list highlighted item Css class.")]
        public string HighlightedItemCssClass
        {
            get
            {
                EnsureChildControls();
                return keyWordTextBox_AutoCompleteExtender.CompletionListHighlightedItemCssClass;
            }

            set
            {
                EnsureChildControls();
                keyWordTextBox_AutoCompleteExtender.CompletionListHighlightedItemCssClass = value;
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Watermark text css class.")]
        public string WatermarkClass
        {
            // This private getter is read only by ConfigureAutoCompleteExtender, which writes the
            // value back to the same extender property.
            private get
            {
                EnsureChildControls();
                return keyWordTextBox_TextBoxWatermarkExtender.WatermarkCssClass;
            }

            set
            {
                EnsureChildControls();
                keyWordTextBox_TextBoxWatermarkExtender.WatermarkCssClass = value;
            }
        }

        [Bindable(true)]
        [Browsable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        [Description("Textbox css class.")]
        public string TextBoxCssClass
        {
            // This private getter is read only by ConfigureAutoCompleteExtender, which assigns the
            // value back to the text box.
            private get
            {
                EnsureChildControls();
                return keyWordTextBox.CssClass;
            }

            set
            {
                EnsureChildControls();
                keyWordTextBox.CssClass = value;
            }
        }


        #endregion

        #region events

        [Category("Action")]
        [Description("Raised when the user selects an item.")]
        public event EventHandler ItemSelected;

        protected virtual void ItemSelectedEvent(EventArgs e)
        {
            // Copying the delegate to a local before the null test means a handler removed between
            // the test and the call cannot cause a NullReferenceException.
            EventHandler handler = ItemSelected;
            if (handler != null)
                handler(this, e);
        }

        [Category("Action")]
        [Description("Raised when the user deletes an item.")]
        public event EventHandler ItemDeleted;

        protected virtual void ItemDeletedEvent(EventArgs e)
        {
            EventHandler handler = ItemDeleted;
            if (handler != null)
                handler(this, e);
        }

        #endregion

        #region private methods

        /// <summary>
        /// Parses valuesHiddenField as posted. Example: "#12#?new york#7#12#" splits into 12, ?new
        /// york, 7 and 12. With the filter off, "?new york" loses its mark, is trimmed and
        /// lower-cased into AddedValues ("New York" with title casing), the other entries become
        /// Values 12 and 7 after Distinct, and SelectedItem becomes "12". Both branches empty the
        /// hidden fields afterwards.
        /// </summary>
        private void ValueList()
        {
            List<object> newValues = new List<object>();
            List<string> addedvalues = new List<string>();
            string values = valuesHiddenField.Value;
            string[] data = values.Split(new[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
            string[] entries = (from x in data where x.Length != 0 select x).ToArray();
            if (entries.Length != 0)
            {

                // The filter runs only if a typed entry exists. It returns the surviving entries
                // in their posted order.
                if (entries.Count(c => c.StartsWith("?")) != 0 && EnableDirtyWordFilter)
                {
                    entries = CheckForDirtyWords(entries);
                }

                foreach (string str in entries)
                {
                    if (str.Length > 0 && !string.IsNullOrEmpty(str))
                    {
                        if (str.StartsWith("?"))
                        {
                            // Remove drops just the leading '?'. Because the text is lower-cased
                            // before ToTitleCase, every word gets an initial capital under the
                            // current UI culture, including words the user typed in capitals.
                            string item = str.Remove(0, 1).Trim().ToLower();
                            if (EnableTitleCasing)
                            {
                                item = System.Globalization.CultureInfo.CurrentUICulture.TextInfo.ToTitleCase(item);
                            }
                            addedvalues.Add(item);
                        }
                        else
                        {
                            newValues.Add(str.Trim());
                        }
                    }
                }

                // SelectedItem is taken from the last entry after filtering, so a rejected typed
                // word is never reported as selected, and it is empty when the filter rejected every
                // entry. Replace removes every '?', not only the leading one.
                _selecteditem = entries.DefaultIfEmpty(string.Empty).Last().Replace("?", "");

                AddedValues = addedvalues.Count == 0 ? new List<string>() : addedvalues;

                // Distinct compares the boxed strings by value, so a picked id posted twice
                // appears once. AddedValues is not deduplicated.
                Values = newValues.Count == 0 ? new List<object>() : newValues.Distinct().ToList();

                // Once cleared, the fields render empty unless GetLastUsedList reseeds
                // valuesHiddenField on PreRender.
                valuesHiddenField.Value = string.Empty;
                newValuesHiddenField.Value = string.Empty;

            }
            else
            {
                // An empty string, or one made only of '#' such as the "#" that ResetControl
                // writes, lands here and resets all three results.
                AddedValues = new List<string>();
                Values = new List<object>();

                valuesHiddenField.Value = string.Empty;
                newValuesHiddenField.Value = string.Empty;

                _selecteditem = string.Empty;
            }
        }

        /// <summary>
        /// Returns, in their posted order, every non-'?' entry unchanged and each '?' entry whose
        /// text contains no dirty word. Matching is a case-insensitive substring test, so a dirty
        /// word inside a longer word also rejects it.
        /// </summary>
        private string[] CheckForDirtyWords(IEnumerable<string> arr)
        {
            List<string> passedEntries = new List<string>();

            string[] typedEntries = (from a in arr where a.StartsWith("?") select a).ToArray();
            // Except works as a set operation, so duplicate picked values collapse here.
            // passedEntries only marks which entries pass; the result below keeps arr's order and
            // repeats.
            string[] pickedEntries = arr.Except(typedEntries).ToArray();

            passedEntries.AddRange(pickedEntries);

            // DirtyWords must be non-null here, since Select is called on it directly.
            string[] dirtyWordTexts = DirtyWords.Select(s => s.Text).ToArray();

            bool checkifitisdirtyword = false;
            string censoredWord;
            foreach (string typed in typedEntries)
            {
                checkifitisdirtyword = false;
                censoredWord = typed;
                foreach (string dirtyWord in dirtyWordTexts)
                {
                    // Substring(1) skips the '?' mark before the test. Example: the dirty word
                    // "bad" rejects "?Badge" because "badge" contains "bad", while "?nice" passes.
                    if (typed.ToLower().Substring(1).Contains(dirtyWord.ToLower()))
                    {
                        checkifitisdirtyword = true;
                        censoredWord = censoredWord.Replace(dirtyWord.ToLower(), dirtyWord.Substring(0, 1) + "****" + dirtyWord.Substring(dirtyWord.Length - 1, 1));
                    }
                }

                // censoredWord is added only when no dirty word matched. In that case no Replace
                // ran, so the text added is the typed entry unchanged, which lets the final Where
                // match it against arr.
                if (checkifitisdirtyword == false)
                {
                    passedEntries.Add(censoredWord);
                }
            }

            // The flag tested here is the one left by the last typed entry processed.
            if (checkifitisdirtyword)
            {
                HaveDirtyWord = true;
            }

            return arr.Where(passedEntries.Contains).ToArray();
        }

        /// <summary>
        /// Called from OnLoad. Its only step is ValueList.
        /// </summary>
        private void GetAndClearValues()
        {
            ValueList();
        }

        #endregion

        #region public methods
        /// <summary>
        /// Re-renders the last-used items when there are any and the feature is on, re-registers
        /// the client setup, and calls Update on the conditional UpdatePanel, which otherwise is
        /// not refreshed by the hidden buttons' postbacks. PreRender repeats the list and script
        /// steps later in the same request.
        /// </summary>
        public void UpdateControl()
        {
            if (LastUsedWordList.Count > 0 && ShowLastUsedWords)
            {
                GetLastUsedList();
            }

            SetJavaFunction();

            controlUpdatePanel.Update();
        }

        /// <summary>
        /// Clears the text box, both lists and SelectedItem, and sets both hidden fields to "#",
        /// which ValueList reads as no entries. It then refreshes the panel and registers a
        /// separately keyed script that focuses the text box.
        /// </summary>
        public void ResetControl()
        {
            keyWordTextBox.Text = string.Empty;
            AddedValues = new List<string>();
            Values = new List<object>();

            valuesHiddenField.Value = "#";
            newValuesHiddenField.Value = "#";

            SelectedItem = string.Empty;

            UpdateControl();
            ScriptManager.RegisterClientScriptBlock(suggestorPanel, typeof(Panel), UniqueID + "_focus", string.Format("document.getElementById(\"{0}\").focus();", keyWordTextBox.ClientID), true);
        }


        #endregion

        #region private methods

        // embed css
        private void EmbedCssFiles()
        {
            // The link is found in the header by its fixed ID, so with several of these controls
            // on one page only the first one adds the stylesheet. Inserting it at index 0 places
            // it before the page's own header links, which can then override its rules.
            // Page.Header is null unless the page's head element has runat="server".
            HtmlLink link = new HtmlLink
            {
                ID = "SampleControlCss",
                Href = Page.ClientScript.GetWebResourceUrl(GetType(), "AutoCompleteControl.styles.css")
            };
            link.Attributes.Add("rel", "stylesheet");
            link.Attributes.Add("type", "text/css");

            bool isAlreadyRegistered = false;

            foreach (Control itemCtrl in Page.Header.Controls)
            {
                if (itemCtrl.ID != link.ID) continue;
                isAlreadyRegistered = true;
                break;
            }

            if (!isAlreadyRegistered)
                Page.Header.Controls.AddAt(0, link);
        }

        // embed js
        private void EmbedJavaScriptFiles()
        {
            // RegisterClientScriptResource emits one include per page for a given type and
            // resource name, so several instances share it.
            ClientScriptManager clientScriptManager = Page.ClientScript;
            clientScriptManager.RegisterClientScriptResource(typeof(AutoCompleteControl), "AutoCompleteControl.jscripts.js");
        }

        // calls the java function for control
        private void Java()
        {
            // Builds the startup script that creates the client object ctrl_<ClientID>, the name
            // that every client hook string in this class refers to. The arguments are positional,
            // so their order here decides what the aCControl constructor receives. Values go
            // inside single quotes, and booleans are sent as '1' or '0'.
            StringBuilder java = new StringBuilder();

            // loading icon
            string iconUrl = string.IsNullOrEmpty(this.LoadingImageUrl) ? Page.ClientScript.GetWebResourceUrl(this.GetType(), "AutoCompleteControl.suggest_loader.gif") : ResolveUrl(this.LoadingImageUrl);

            java.AppendFormat("var ctrl_{0} = new aCControl(\n", ClientID);
            java.AppendFormat("'ctrl_{0}', \n", ClientID);
            java.AppendFormat("'{0}', \n", keyWordTextBox.ClientID);
            java.AppendFormat("'{0}', \n", valuesHiddenField.ClientID);
            java.AppendFormat("'{0}', \n", newValuesHiddenField.ClientID);
            java.AppendFormat("'{0}', \n", addExtraItemPanel.ClientID);
            java.AppendFormat("'{0}', \n", myUl.ClientID);
            java.AppendFormat("'{0}', \n", SelectedItemBoxCssClass);
            java.AppendFormat("'{0}', \n", SelectedItemCssClass);
            java.AppendFormat("'{0}', \n", SelectedItemOnDeleteCssClass);
            java.AppendFormat("'url({0})', \n", iconUrl);
            // The flag is '1' only if a server handler is subscribed when the script is built, so
            // handlers must be attached before PreRender.
            java.Append(ItemSelected == null ? "'0', \n" : "'1', \n");
            java.AppendFormat("'{0}', \n", postBackButton.ClientID);
            java.Append(ItemDeleted == null ? "'0', \n" : "'1', \n");
            java.AppendFormat("'{0}', \n", revPostBackButton.ClientID);
            java.Append(Multiple ? "'1', \n" : "'0', \n");
            java.Append(Insertable ? "'1', \n" : "'0', \n");
            java.AppendFormat("'{0}', \n", string.IsNullOrEmpty(CustomJavascriptFunctionOnItemSelected) ? "-1" : CustomJavascriptFunctionOnItemSelected);
            java.AppendFormat("'{0}', \n", string.IsNullOrEmpty(CustomJavascriptFunctionOnItemDeleted) ? "-1" : CustomJavascriptFunctionOnItemDeleted);
            // Sends the count of rendered last-used items, or 0 when ShowLastUsedWords is off.
            java.AppendFormat("'{0}' \n", ShowLastUsedWords ? LastUsedWordCount : 0);
            java.Append(");");

            // The key is UniqueID, so each control instance registers its own script.
            if (!Page.ClientScript.IsClientScriptBlockRegistered(GetType(), UniqueID))
            {
                Page.ClientScript.RegisterStartupScript(GetType(), UniqueID, java.ToString(), true);
            }
        }

        // calls the java function according to property settings
        private void SetJavaFunction()
        {
            // Registers the client object, then wires client callbacks on the extender and text
            // box by name. A picked item goes to SetSelectedValue or SetSelectedSingleValue
            // depending on Multiple, focus calls SetUp, and Insertable adds the hooks for the
            // add-item prompt.
            StringBuilder java = new StringBuilder();

            // default java function
            Java();

            // extended functions

            keyWordTextBox_AutoCompleteExtender.OnClientItemSelected = string.Format(Multiple ? "ctrl_{0}.SetSelectedValue" : "ctrl_{0}.SetSelectedSingleValue", ClientID);

            if (Insertable)
            {
                ShowHideAddButtonFunctions();
            }
            else
            {
                // Only the hidden and shown hooks are cleared here. ItemOver, Populated and
                // ItemOut keep whatever was assigned earlier, so Populated stays HideImage from
                // Init.
                keyWordTextBox_AutoCompleteExtender.OnClientHidden = "";
                keyWordTextBox_AutoCompleteExtender.OnClientShown = "";
            }

            keyWordTextBox.Attributes.Add("onfocus", string.Format("ctrl_{0}.SetUp(this);", ClientID));

            OptimizeJava(java);

            if (!Page.ClientScript.IsClientScriptBlockRegistered(suggestorPanel.GetType(), UniqueID))
            {
                ScriptManager.RegisterClientScriptBlock(suggestorPanel, typeof(Panel), UniqueID, java.ToString(), true);
            }

            // Gives the watermark extender the predictable behavior id ctrl_<ClientID>_wext,
            // distinct from the autocomplete extender's bid_<ClientID>.
            keyWordTextBox_TextBoxWatermarkExtender.BehaviorID = string.Format("ctrl_{0}_wext", ClientID);
        }

        /// <summary>
        /// Removes every space-newline-space sequence from the builder and leaves other whitespace
        /// in place.
        /// </summary>
        private static void OptimizeJava(StringBuilder sb)
        {
            sb.Replace(" \n ", string.Empty);
        }

        /// <summary>
        /// Clicking the add prompt passes the text box's current value to addItemToNewItems. When
        /// Insertable, the completion list's shown, populated, item-over and item-out events call
        /// HideAddKey and its hidden event calls ShowAddKey. This replaces the OnClientPopulated
        /// hook that ConfigureAutoCompleteExtender set to HideImage during Init.
        /// </summary>
        private void ShowHideAddButtonFunctions()
        {
            string addItemString = string.Format("ctrl_{0}.addItemToNewItems(document.getElementById('{1}').value);", ClientID, keyWordTextBox.ClientID);
            addExtraItemPanel.Attributes.Add("onclick", addItemString);

            if (Insertable)
            {
                keyWordTextBox_AutoCompleteExtender.OnClientHidden = string.Format("ctrl_{0}.ShowAddKey", ClientID);
                keyWordTextBox_AutoCompleteExtender.OnClientShown = string.Format("ctrl_{0}.HideAddKey", ClientID);
                keyWordTextBox_AutoCompleteExtender.OnClientItemOver = string.Format("ctrl_{0}.HideAddKey", ClientID);
                keyWordTextBox_AutoCompleteExtender.OnClientPopulated = string.Format("ctrl_{0}.HideAddKey", ClientID);
                keyWordTextBox_AutoCompleteExtender.OnClientItemOut = string.Format("ctrl_{0}.HideAddKey", ClientID);
            }
            else
            {
                keyWordTextBox_AutoCompleteExtender.OnClientHidden = "";
                keyWordTextBox_AutoCompleteExtender.OnClientShown = "";
                keyWordTextBox_AutoCompleteExtender.OnClientItemOver = "";
                keyWordTextBox_AutoCompleteExtender.OnClientPopulated = "";
                keyWordTextBox_AutoCompleteExtender.OnClientItemOut = "";
            }
        }

        /// <summary>
        /// Renders each Word as an &lt;li&gt; with id ctrl_&lt;ClientID&gt;_&lt;WordId&gt; and a
        /// delete link that calls deleteItem, HTML-encoding the text. It also rebuilds
        /// valuesHiddenField in the format ValueList parses: words with ids 3 and 9 give "#3#9#",
        /// so they come back as Values 3 and 9 on the next postback unless the client changes the
        /// field.
        /// </summary>
        private void GetLastUsedList()
        {
            try
            {
                LastUsedWordCount = LastUsedWordList.Count;
                liLiteral.Text = string.Empty;
                valuesHiddenField.Value = string.Empty;
                newValuesHiddenField.Value = string.Empty;
                if (LastUsedWordCount > 0)
                {
                    foreach (Word word in LastUsedWordList)
                    {
                        liLiteral.Text += string.Format("<li id=\"ctrl_{0}_{1}\" class=\"{3}\"><a href='javascript:;' onclick=\"ctrl_{0}.deleteItem('ctrl_{0}_{1}'); return false; \">{2} <span style='float:right; display:block;'> X </span> </a></li>", ClientID, word.WordId, HttpUtility.HtmlEncode(word.Text), SelectedItemCssClass);
                        // The leading '#' is written only before the first id, and each id is then
                        // followed by '#'.
                        if (string.IsNullOrEmpty(valuesHiddenField.Value))
                        {
                            valuesHiddenField.Value = "#";
                        }
                        valuesHiddenField.Value += string.Format("{0}#", word.WordId);
                    }
                }
            }
            catch (Exception e)
            {
                // On any failure the count, the list and the markup are reset before the method
                // rethrows with the cause as the inner exception.
                LastUsedWordCount = 0;
                LastUsedWordList = new List<Word>();
                liLiteral.Text = string.Empty;
                throw new Exception("Error in LastUsedWord list process.", e);
            }
        }

        private void HideLastUsedWordList()
        {
            // Replaces the page-supplied LastUsedWordList with an empty list and clears the
            // rendered items, so nothing from that list reaches the client.
            LastUsedWordCount = 0;
            LastUsedWordList = new List<Word>();
            liLiteral.Text = string.Empty;
        }

        // Configures control
        private void ConfigureAutoCompleteExtender()
        {
            // Runs during OnInit, after properties declared in markup have been applied. Those
            // properties already write to the extenders, so the property-backed lines here read
            // and write the same settings.
            keyWordTextBox_AutoCompleteExtender.MinimumPrefixLength = MinimumPrefixLength;
            keyWordTextBox_AutoCompleteExtender.ContextKey = ContextKey;
            keyWordTextBox_AutoCompleteExtender.CompletionSetCount = CompletionSetCount;
            keyWordTextBox_TextBoxWatermarkExtender.WatermarkText = WatermarkText;
            keyWordTextBox_AutoCompleteExtender.ServiceMethod = ServiceMethod;
            keyWordTextBox_AutoCompleteExtender.ServicePath = ServicePath;
            keyWordTextBox_AutoCompleteExtender.CompletionSetCount = CompletionSetCount;
            keyWordTextBox_AutoCompleteExtender.CompletionInterval = CompletionInterval;

            // BehaviorID and the ShowImage and HideImage hooks use the ctrl_<ClientID> naming of
            // the startup script's object, so the loading icon shows while suggestions are being
            // fetched.
            keyWordTextBox_AutoCompleteExtender.BehaviorID = string.Format("bid_{0}", ClientID);
            keyWordTextBox_AutoCompleteExtender.OnClientPopulating = string.Format("ctrl_{0}.ShowImage", ClientID);
            keyWordTextBox_AutoCompleteExtender.OnClientPopulated = string.Format("ctrl_{0}.HideImage", ClientID);
            // TargetControlID takes the text box's server ID, not its ClientID. The text box and
            // extenders sit under the same naming container, since the panels between them are not
            // naming containers.
            keyWordTextBox_AutoCompleteExtender.TargetControlID = keyWordTextBox.ID;

            keyWordTextBox_AutoCompleteExtender.CompletionListCssClass = ListCssClass;
            keyWordTextBox_AutoCompleteExtender.CompletionListItemCssClass = ListItemCssClass;
            keyWordTextBox_AutoCompleteExtender.CompletionListHighlightedItemCssClass = HighlightedItemCssClass;
            keyWordTextBox.CssClass = TextBoxCssClass;
            keyWordTextBox_TextBoxWatermarkExtender.WatermarkCssClass = WatermarkClass;


            // These settings are fixed whatever the page sets: the first suggestion is
            // preselected, ContextKey is sent, a comma separates several words in the box, and
            // completion results are cached on the client.
            keyWordTextBox_AutoCompleteExtender.FirstRowSelected = true;
            keyWordTextBox_AutoCompleteExtender.UseContextKey = true;
            keyWordTextBox_AutoCompleteExtender.ShowOnlyCurrentWordInCompletionListItem = true;
            keyWordTextBox_AutoCompleteExtender.DelimiterCharacters = ",";
            keyWordTextBox_AutoCompleteExtender.EnableCaching = true;
        }

        private void SetTextsOfControl()
        {
            // Runs on PreRender, after OnInit set Enabled to true, so the extender is turned off
            // when WatermarkText is empty.
            keyWordTextBox_TextBoxWatermarkExtender.Enabled = !string.IsNullOrEmpty(WatermarkText);
        }

        /// <summary>
        /// Runs in the postback event phase, after OnLoad has parsed the hidden field, so
        /// ItemSelected handlers see the new Values, AddedValues and SelectedItem. The text box is
        /// refocused only when the watermark extender is enabled.
        /// </summary>
        private void postBackButton_Click(object sender, EventArgs e)
        {
            ItemSelectedEvent(EventArgs.Empty);
            if (keyWordTextBox_TextBoxWatermarkExtender.Enabled)
            {
                keyWordTextBox.Focus();
            }
        }

        /// <summary>
        /// Mirrors postBackButton_Click for ItemDeleted, with the same parsed state and the same
        /// focus rule.
        /// </summary>
        private void revPostBackButton_Click(object sender, EventArgs e)
        {
            ItemDeletedEvent(EventArgs.Empty);
            if (keyWordTextBox_TextBoxWatermarkExtender.Enabled)
            {
                keyWordTextBox.Focus();
            }
        }
        #endregion

        #region protected methods

        /// <summary>
        /// Order matters here. The last-used list is rendered before SetJavaFunction so that
        /// LastUsedWordCount is current when Java writes it into the script.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            SetTextsOfControl();

            if (ShowLastUsedWords)
            {
                GetLastUsedList();
            }
            else
            {
                HideLastUsedWordList();
            }

            EmbedJavaScriptFiles();
            EmbedCssFiles();

            SetJavaFunction();
        }

        /// <summary>
        /// Posted hidden-field values are loaded before Load, so ValueList sees what the client
        /// sent. The page's own Load event is raised before this child's OnLoad, so page code there
        /// still sees empty lists.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            GetAndClearValues();

            ConfigureAllControls();
        }

        /// <summary>
        /// Copies TotalWidth from the box panel to the text box. The width is Unit.Empty when the
        /// property was never set.
        /// </summary>
        private void ConfigureAllControls()
        {
            keyWordTextBox.Width = TotalWidth;
        }

        /// <summary>
        /// Builds the whole child tree once per request. Child IDs are prefixed with this control's
        /// ClientID, so two instances on a page do not collide.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            Page.RegisterRequiresControlState(this);

            // Controls.Clear removes anything added before Init, so all children come from the Add
            // calls below.
            Controls.Clear();
            CreateChildControls();

            suggestControlPlaceHolder.ID = ClientID + "aCControlPlaceHolder";
            // These zero-height clear:both spans end the floated content in each container.
            clearLiteral1.Text = clearLiteral2.Text = clearLiteral3.Text = "<span style='clear:both; display:block; height:0px;'></span>";
            controlUpdatePanel.ID = ClientID + "acControlUpdatePanel";
            // With Conditional mode and ChildrenAsTriggers off, postbacks from the hidden buttons
            // inside the panel do not by themselves refresh it; UpdateControl's call to Update
            // does.
            controlUpdatePanel.UpdateMode = UpdatePanelUpdateMode.Conditional;
            controlUpdatePanel.ChildrenAsTriggers = false;
            suggestorPanel.ID = ClientID + "aCControlPanel";
            suggestorPanel.CssClass = "acc_cbox";
            // slt is reassigned here, so its field cannot be readonly, and this new label is the
            // one added to suggestorPanel.
            slt = new Label { ID = ClientID + "slt" };
            valuesHiddenField.ID = ClientID + "valuesHiddenField";
            newValuesHiddenField.ID = ClientID + "newValuesHiddenField";

            ulContainerPanel.ID = ClientID + "ulContainerPanel";
            ulContainerPanel.Attributes.Add("style", "float:none;display: block; margin: 0px; padding: 0px;");
            myUl.ID = ClientID + "myUl";
            myUl.Attributes.Add("class", SelectedItemBoxCssClass);
            myUl.Attributes.Add("style", "list-style: none; padding: 0px; float: none; display: block; margin: 0px;");

            toolBoxPanel.ID = ClientID + "toolBoxPanel";
            toolBoxPanel.Attributes.Add("style", "float:none; display:block;");
            keyWordTextBox.ID = ClientID + "keyWordTextBox";
            // Turns off the browser's own form autocomplete on the text box, leaving the
            // extender's list as the source of suggestions.
            keyWordTextBox.Attributes.Add("autocomplete", "off");
            keyWordTextBox.Attributes.Add("style", "padding: 2px 20px 2px 2px; border:none; margin:0px;");
            keyWordTextBox_TextBoxWatermarkExtender.ID = ClientID + "keyWordTextBox_TextBoxWatermarkExtender1";
            keyWordTextBox_TextBoxWatermarkExtender.Enabled = true;
            keyWordTextBox_TextBoxWatermarkExtender.TargetControlID = keyWordTextBox.ID;
            keyWordTextBox_AutoCompleteExtender.ID = ClientID + "keyWordTextBox_AutoCompleteExtender1";

            addExtraItemPanel.ID = ClientID + "addExtraItemPanel";
            addExtraItemPanel.CssClass = "acc_exstraItemContainer";
            // The add prompt is rendered with display:none, so it starts hidden.
            addExtraItemPanel.Style.Add("display", "none");
            addTxtLabel.ID = ClientID + "addTxtLabel";

            postBackButton.ID = ClientID + "postBackButton";
            // Both buttons are 1px, absolutely positioned and hidden, so they take no layout space
            // but remain in the form. Their Click handlers are attached on each request before
            // postback events are raised.
            postBackButton.UseSubmitBehavior = true;
            postBackButton.Click += postBackButton_Click;
            postBackButton.Width = Unit.Parse("1px");
            postBackButton.Height = Unit.Parse("1px");
            postBackButton.Attributes.Add("style", "position: absolute; visibility: hidden;");

            revPostBackButton.ID = ClientID + "revPostBackButton";
            revPostBackButton.Click += revPostBackButton_Click;
            revPostBackButton.Width = Unit.Parse("1px");
            revPostBackButton.Height = Unit.Parse("1px");
            revPostBackButton.Attributes.Add("style", "position: absolute; visibility: hidden;");


            buttonsPanel.ID = ClientID + "buttonsPanel";

            suggestBoxPanel.ID = ClientID + "suggestBoxPanel";
            suggestBoxPanel.Attributes.Add("style", "float:none; display:block;");

            ConfigureAutoCompleteExtender();

            // Resulting tree: controlContainerPanel, then the UpdatePanel, then the placeholder
            // holding the scripts literal, suggestorPanel and the keyboard literal. suggestorPanel
            // holds both hidden fields, slt, boxPanel, the button panel and a clearing span.
            // boxPanel holds the <ul> container, toolBoxPanel (text box panel, both extenders, add
            // prompt) and a clearing span.
            suggestControlPlaceHolder.Controls.Add(scriptsLiteral);
            suggestControlPlaceHolder.Controls.Add(suggestorPanel);


            suggestControlPlaceHolder.Controls.Add(keyboardLiteral);


            suggestorPanel.Controls.Add(valuesHiddenField);
            suggestorPanel.Controls.Add(newValuesHiddenField);

            suggestorPanel.Controls.Add(slt);
            suggestorPanel.Controls.Add(boxPanel);

            buttonsPanel.Controls.Add(postBackButton);
            buttonsPanel.Controls.Add(revPostBackButton);
            buttonsPanel.Controls.Add(clearLiteral1);

            suggestorPanel.Controls.Add(buttonsPanel);

            suggestorPanel.Controls.Add(clearLiteral2);

            suggestBoxPanel.Controls.Add(keyWordTextBox);


            boxPanel.Controls.Add(ulContainerPanel);
            boxPanel.Controls.Add(toolBoxPanel);

            boxPanel.Controls.Add(clearLiteral3);

            ulContainerPanel.Controls.Add(myUl);
            myUl.Controls.Add(liLiteral);

            toolBoxPanel.Controls.Add(suggestBoxPanel);

            toolBoxPanel.Controls.Add(keyWordTextBox_AutoCompleteExtender);
            toolBoxPanel.Controls.Add(keyWordTextBox_TextBoxWatermarkExtender);

            toolBoxPanel.Controls.Add(addExtraItemPanel);
            addExtraItemPanel.Controls.Add(addTxtLabel);
            controlUpdatePanel.ContentTemplateContainer.Controls.Add(suggestControlPlaceHolder);
            controlContainerPanel.Controls.Add(controlUpdatePanel);
            Controls.Add(controlContainerPanel);
        }
        #endregion
    }
}
