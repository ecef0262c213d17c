// Stand-in for AjaxControlToolkit's autocomplete client behaviour (see Toolkit.cs): after a pause in
// typing it asks the script service for the current word's completions and lists them under the
// textbox, to be picked by mouse or by the arrow keys and Enter.
Type.registerNamespace('AjaxControlToolkit');

AjaxControlToolkit.AutoCompleteItemEventArgs = function (item, text, value) {
    AjaxControlToolkit.AutoCompleteItemEventArgs.initializeBase(this);
    this._item = item;
    this._text = text;
    this._value = value;
};
AjaxControlToolkit.AutoCompleteItemEventArgs.prototype = {
    get_item: function () { return this._item; },
    get_text: function () { return this._text; },
    get_value: function () { return this._value; }
};
AjaxControlToolkit.AutoCompleteItemEventArgs.registerClass('AjaxControlToolkit.AutoCompleteItemEventArgs', Sys.EventArgs);

AjaxControlToolkit.AutoCompleteBehavior = function (element) {
    AjaxControlToolkit.AutoCompleteBehavior.initializeBase(this, [element]);
    this._servicePath = null;
    this._serviceMethod = null;
    this._contextKey = null;
    this._useContextKey = false;
    this._minimumPrefixLength = 3;
    this._completionInterval = 1000;
    this._completionSetCount = 10;
    this._delimiterCharacters = '';
    this._enableCaching = false;
    this._firstRowSelected = false;
    this._showOnlyCurrentWord = false;
    this._listCssClass = '';
    this._itemCssClass = '';
    this._highlightedItemCssClass = '';
    this._cache = {};
    this._items = [];
    this._selectedIndex = -1;
    this._timer = null;
    this._list = null;
};

AjaxControlToolkit.AutoCompleteBehavior.prototype = {
    initialize: function () {
        AjaxControlToolkit.AutoCompleteBehavior.callBaseMethod(this, 'initialize');
        var element = this.get_element();
        var list = this._list = document.createElement('ul');
        list.className = this._listCssClass;
        list.style.cssText = 'display:none; position:absolute; z-index:1000; list-style:none; margin:0; padding:0;';
        document.body.appendChild(list);
        this._handlers = { input: Function.createDelegate(this, this._onInput), keydown: Function.createDelegate(this, this._onKeyDown), blur: Function.createDelegate(this, this._onBlur) };
        for (var name in this._handlers) {
            element.addEventListener(name, this._handlers[name], false);
        }
        list.addEventListener('mousedown', Function.createDelegate(this, this._onListMouseDown), false);
        list.addEventListener('mouseover', Function.createDelegate(this, this._onListMouseOver), false);
        list.addEventListener('mouseout', Function.createDelegate(this, this._onListMouseOut), false);
    },

    dispose: function () {
        var element = this.get_element();
        window.clearTimeout(this._timer);
        if (this._handlers && element) {
            for (var name in this._handlers) {
                element.removeEventListener(name, this._handlers[name], false);
            }
        }
        if (this._list && this._list.parentNode) {
            this._list.parentNode.removeChild(this._list);
        }
        this._list = this._handlers = null;
        AjaxControlToolkit.AutoCompleteBehavior.callBaseMethod(this, 'dispose');
    },

    // Text before the current word (up to and with the last delimiter) and the current word.
    _split: function () {
        var text = this.get_element().value, last = -1;
        for (var i = 0; i < this._delimiterCharacters.length; i++) {
            last = Math.max(last, text.lastIndexOf(this._delimiterCharacters.charAt(i)));
        }
        return { before: text.substring(0, last + 1), word: text.substring(last + 1).trim() };
    },

    _onInput: function () {
        window.clearTimeout(this._timer);
        this._timer = window.setTimeout(Function.createDelegate(this, this._onTimer), this._completionInterval);
    },

    _onTimer: function () {
        var prefix = this._split().word;
        if (prefix.length < this._minimumPrefixLength) {
            this._hide();
            return;
        }
        if (this._enableCaching && this._cache[prefix]) {
            this._show(this._cache[prefix]);
            return;
        }
        var args = new Sys.CancelEventArgs();
        this._raise('populating', args);
        if (args.get_cancel()) {
            return;
        }
        var params = { prefixText: prefix, count: this._completionSetCount };
        if (this._useContextKey) {
            params.contextKey = this._contextKey;
        }
        Sys.Net.WebServiceProxy.invoke(this._servicePath, this._serviceMethod, false, params,
            Function.createDelegate(this, this._onSucceeded), Function.createDelegate(this, this._onFailed), prefix);
    },

    _onSucceeded: function (result, prefix) {
        if (this._enableCaching) {
            this._cache[prefix] = result || [];
        }
        this._raise('populated', Sys.EventArgs.Empty);
        if (this._split().word === prefix) {
            this._show(result || []);
        }
    },

    _onFailed: function () {
        this._raise('populated', Sys.EventArgs.Empty);
        this._hide();
    },

    _show: function (result) {
        var list = this._list, before = this._split().before;
        list.innerHTML = '';
        this._items = [];
        for (var i = 0; i < result.length; i++) {
            var item = this._parse(result[i]);
            var li = document.createElement('li');
            li.className = this._itemCssClass;
            li.appendChild(document.createTextNode(this._showOnlyCurrentWord ? item.text : before + item.text));
            li._index = i;
            list.appendChild(li);
            this._items.push(item);
        }
        if (!this._items.length) {
            this._hide();
            return;
        }
        this._highlight(this._firstRowSelected ? 0 : -1);
        var box = this.get_element().getBoundingClientRect();
        list.style.left = (box.left + window.pageXOffset) + 'px';
        list.style.top = (box.bottom + window.pageYOffset) + 'px';
        list.style.minWidth = box.width + 'px';
        var wasHidden = list.style.display === 'none';
        list.style.display = 'block';
        if (wasHidden) {
            this._raise('shown', Sys.EventArgs.Empty);
        }
    },

    _onBlur: function () {
        window.clearTimeout(this._timer);
        if (this._isOpen()) {
            this._hide();
        }
    },

    // The list is closed, or stays closed: 'hidden' is raised each time.
    _hide: function () {
        window.clearTimeout(this._timer);
        if (this._list) {
            this._list.style.display = 'none';
        }
        this._selectedIndex = -1;
        this._raise('hidden', Sys.EventArgs.Empty);
    },

    _isOpen: function () {
        return this._list.style.display !== 'none' && this._items.length > 0;
    },

    // An item made by CreateAutoCompleteItem is {"First": text, "Second": value}; any other string is both.
    _parse: function (entry) {
        try {
            var pair = Sys.Serialization.JavaScriptSerializer.deserialize(entry);
            if (pair && typeof pair.First !== 'undefined') {
                return { text: pair.First, value: pair.Second };
            }
        } catch (e) {
        }
        return { text: entry, value: entry };
    },

    _highlight: function (index) {
        var nodes = this._list.childNodes;
        for (var i = 0; i < nodes.length; i++) {
            nodes[i].className = i === index ? this._highlightedItemCssClass : this._itemCssClass;
        }
        this._selectedIndex = index;
    },

    _itemArgs: function (li) {
        var item = this._items[li._index];
        return new AjaxControlToolkit.AutoCompleteItemEventArgs(li, item.text, item.value);
    },

    _select: function (index) {
        var args = this._itemArgs(this._list.childNodes[index]);
        this.get_element().value = this._split().before + args.get_text();
        this._hide();
        this._raise('itemSelected', args);
    },

    _onKeyDown: function (e) {
        if (!this._isOpen()) {
            return;
        }
        var count = this._items.length;
        if (e.keyCode === 40 || e.keyCode === 38) {
            var index = this._selectedIndex + (e.keyCode === 40 ? 1 : -1);
            this._highlight(index < 0 ? count - 1 : index % count);
            e.preventDefault();
        } else if (e.keyCode === 13 && this._selectedIndex >= 0) {
            e.preventDefault();
            this._select(this._selectedIndex);
        } else if (e.keyCode === 27) {
            this._hide();
            e.preventDefault();
        }
    },

    _itemOf: function (e) {
        var node = e.target;
        while (node && node.parentNode !== this._list) {
            node = node.parentNode;
        }
        return node;
    },

    _onListMouseDown: function (e) {
        var li = this._itemOf(e);
        if (li) {
            e.preventDefault();
            this._select(li._index);
        }
    },

    _onListMouseOver: function (e) {
        var li = this._itemOf(e);
        if (li) {
            this._highlight(li._index);
            this._raise('itemOver', this._itemArgs(li));
        }
    },

    _onListMouseOut: function (e) {
        var li = this._itemOf(e);
        if (li) {
            this._raise('itemOut', this._itemArgs(li));
        }
    },

    _raise: function (name, args) {
        var handler = this.get_events().getHandler(name);
        if (handler) {
            handler(this, args);
        }
    }
};

// The properties' get_/set_ accessors and the events' add_/remove_ ones, which $create calls.
(function (names, events) {
    var proto = AjaxControlToolkit.AutoCompleteBehavior.prototype;
    names.forEach(function (name) {
        proto['get_' + name] = function () { return this['_' + name]; };
        proto['set_' + name] = function (value) { this['_' + name] = value; };
    });
    events.forEach(function (name) {
        proto['add_' + name] = function (handler) { this.get_events().addHandler(name, handler); };
        proto['remove_' + name] = function (handler) { this.get_events().removeHandler(name, handler); };
    });
})(['servicePath', 'serviceMethod', 'contextKey', 'useContextKey', 'minimumPrefixLength', 'completionInterval',
    'completionSetCount', 'delimiterCharacters', 'enableCaching', 'firstRowSelected', 'showOnlyCurrentWord',
    'listCssClass', 'itemCssClass', 'highlightedItemCssClass'],
    ['populating', 'populated', 'shown', 'hidden', 'itemOver', 'itemOut', 'itemSelected']);

AjaxControlToolkit.AutoCompleteBehavior.registerClass('AjaxControlToolkit.AutoCompleteBehavior', Sys.UI.Behavior);

if (Sys.Application.notifyScriptLoaded) { Sys.Application.notifyScriptLoaded(); }
