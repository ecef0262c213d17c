// Stand-in for AjaxControlToolkit's watermark client behaviour (see Toolkit.cs): an empty textbox
// without focus shows the watermark text with the watermark CSS class.
Type.registerNamespace('AjaxControlToolkit');

AjaxControlToolkit.TextBoxWatermarkBehavior = function (element) {
    AjaxControlToolkit.TextBoxWatermarkBehavior.initializeBase(this, [element]);
    this._watermarkText = '';
    this._watermarkCssClass = '';
    this._className = '';
    this._shown = false;
};

AjaxControlToolkit.TextBoxWatermarkBehavior.prototype = {
    initialize: function () {
        AjaxControlToolkit.TextBoxWatermarkBehavior.callBaseMethod(this, 'initialize');
        var element = this.get_element();
        this._className = element.className;
        this._onFocus = Function.createDelegate(this, this._hideWatermark);
        this._onBlur = Function.createDelegate(this, this._showWatermark);
        element.addEventListener('focus', this._onFocus, false);
        element.addEventListener('blur', this._onBlur, false);
        // A postback sends the watermark as the textbox's text, and a re-rendered textbox shows it.
        if (element.value === this._watermarkText) {
            element.value = '';
        }
        if (document.activeElement !== element) {
            this._showWatermark();
        }
    },

    dispose: function () {
        var element = this.get_element();
        if (element && this._onFocus) {
            this._hideWatermark();
            element.removeEventListener('focus', this._onFocus, false);
            element.removeEventListener('blur', this._onBlur, false);
        }
        AjaxControlToolkit.TextBoxWatermarkBehavior.callBaseMethod(this, 'dispose');
    },

    _showWatermark: function () {
        var element = this.get_element();
        if (element.value === '' && this._watermarkText) {
            element.value = this._watermarkText;
            element.className = (this._className + ' ' + this._watermarkCssClass).trim();
            this._shown = true;
        }
    },

    _hideWatermark: function () {
        var element = this.get_element();
        if (this._shown) {
            element.value = '';
            element.className = this._className;
            this._shown = false;
        }
    },

    get_watermarkText: function () { return this._watermarkText; },
    set_watermarkText: function (value) { this._watermarkText = value; },
    get_watermarkCssClass: function () { return this._watermarkCssClass; },
    set_watermarkCssClass: function (value) { this._watermarkCssClass = value; }
};

AjaxControlToolkit.TextBoxWatermarkBehavior.registerClass('AjaxControlToolkit.TextBoxWatermarkBehavior', Sys.UI.Behavior);

if (Sys.Application.notifyScriptLoaded) { Sys.Application.notifyScriptLoaded(); }
