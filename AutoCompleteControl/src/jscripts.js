// Client half of AutoCompleteControl. The control writes
// var ctrl_<ClientID> = new aCControl(...) with the arguments below and wires the members to the
// textbox, the autocomplete extender's events, the add panel and the items' X links. The extender
// calls its handlers as plain functions, so every member works through 'me', not 'this'.
//
// The values field holds '#'-separated entries: a picked word as its value ('#5#6#'), a typed word
// as '?text'. The items in the ul are the words in the same order.
function aCControl(name, textBoxId, valuesId, newValuesId, addPanelId, ulId, boxCssClass, itemCssClass,
    itemOnDeleteCssClass, loaderImage, postOnSelected, postBackButtonId, postOnDeleted, revPostBackButtonId,
    multiple, insertable, customOnSelected, customOnDeleted, lastUsedCount) {
    var me = this;
    var newItemCount = 0;

    function el(id) {
        return document.getElementById(id);
    }

    function escapeHtml(text) {
        return String(text).replace(/&/g, '&amp;').replace(/</g, '&lt;').replace(/>/g, '&gt;')
            .replace(/"/g, '&quot;').replace(/'/g, '&#39;');
    }

    function entries() {
        return el(valuesId).value.split('#').filter(function (entry) { return entry.length > 0; });
    }

    function setEntries(list) {
        el(valuesId).value = list.length ? '#' + list.join('#') + '#' : '';
        var added = list.filter(function (entry) { return entry.charAt(0) === '?'; });
        el(newValuesId).value = added.length ? '#' + added.join('#') + '#' : '';
    }

    // An item's entry: a typed word keeps it in data-entry; a picked or preloaded one has its
    // value at the end of its id, 'ctrl_<ClientID>_<value>'.
    function entryOf(li) {
        return li.getAttribute('data-entry') || li.id.substring(name.length + 1);
    }

    function items() {
        return el(ulId).getElementsByTagName('li');
    }

    // Writes an item as the control's server side writes the last-used words.
    function addItem(liId, text, entry) {
        var list = entries();
        list.push(entry);
        setEntries(list);
        var li = document.createElement('li');
        li.id = liId;
        li.className = itemCssClass;
        if (entry.charAt(0) === '?') {
            li.setAttribute('data-entry', entry);
        }
        li.innerHTML = '<a href=\'javascript:;\' onclick="' + name + '.deleteItem(\'' + liId + '\'); return false; ">'
            + escapeHtml(text) + ' <span style=\'float:right; display:block;\'> X </span> </a>';
        el(ulId).appendChild(li);
    }

    function callCustom(functionName, text) {
        if (functionName !== '-1' && typeof window[functionName] === 'function') {
            window[functionName](text);
        }
    }

    function postBack(flag, buttonId) {
        if (flag === '1' && el(buttonId)) {
            el(buttonId).click();
        }
    }

    function clear() {
        el(ulId).innerHTML = '';
        setEntries([]);
    }

    function afterAdd(text) {
        el(textBoxId).value = '';
        me.HideAddKey();
        callCustom(customOnSelected, text);
        postBack(postOnSelected, postBackButtonId);
    }

    function unmark() {
        var list = items();
        for (var i = 0; i < list.length; i++) {
            if (list[i].getAttribute('data-marked')) {
                list[i].removeAttribute('data-marked');
                list[i].className = itemCssClass;
            }
        }
    }

    function onKeyDown(e) {
        var textBox = el(textBoxId);
        if (e.keyCode === 13) {
            // Enter never submits the form; the typed text is added on its keyup.
            e.preventDefault();
        } else if (e.keyCode === 8 && textBox.value === '') {
            var list = items();
            if (list.length === 0) {
                return;
            }
            var last = list[list.length - 1];
            if (last.getAttribute('data-marked')) {
                me.deleteItem(last.id);
            } else {
                last.setAttribute('data-marked', '1');
                last.className = itemOnDeleteCssClass || itemCssClass;
            }
        } else {
            unmark();
        }
    }

    // By the Enter's keyup, a word chosen in the list has been picked and the textbox emptied.
    function onKeyUp(e) {
        if (e.keyCode === 13 && insertable === '1') {
            me.addItemToNewItems(el(textBoxId).value);
        }
    }

    // Called on every focus of the textbox; the textbox may be a new one after a re-render.
    me.SetUp = function (textBox) {
        if (!textBox.aCControlReady) {
            textBox.aCControlReady = true;
            textBox.addEventListener('keydown', onKeyDown, false);
            textBox.addEventListener('keyup', onKeyUp, false);
        }
    };

    me.ShowImage = function () {
        var textBox = el(textBoxId);
        textBox.style.backgroundImage = loaderImage;
        textBox.style.backgroundRepeat = 'no-repeat';
        textBox.style.backgroundPosition = 'right center';
    };

    me.HideImage = function () {
        el(textBoxId).style.backgroundImage = 'none';
    };

    me.ShowAddKey = function () {
        me.HideImage();
        if (insertable === '1') {
            el(addPanelId).style.display = el(textBoxId).value.trim() === '' ? 'none' : 'block';
        }
    };

    me.HideAddKey = function () {
        me.HideImage();
        el(addPanelId).style.display = 'none';
    };

    me.SetSelectedValue = function (sender, args) {
        var value = String(args.get_value());
        if (!el(name + '_' + value)) {
            addItem(name + '_' + value, args.get_text(), value);
        }
        afterAdd(args.get_text());
    };

    me.SetSelectedSingleValue = function (sender, args) {
        clear();
        me.SetSelectedValue(sender, args);
    };

    me.addItemToNewItems = function (text) {
        text = String(text).trim();
        if (text === '') {
            return;
        }
        if (multiple !== '1') {
            clear();
        }
        newItemCount++;
        addItem(name + '_new' + newItemCount, text, '?' + text);
        afterAdd(text);
    };

    me.deleteItem = function (liId) {
        var li = el(liId);
        if (!li) {
            return;
        }
        var list = entries();
        var index = list.indexOf(entryOf(li));
        if (index >= 0) {
            list.splice(index, 1);
        }
        setEntries(list);
        var text = li.textContent.replace(/\s*X\s*$/, '').trim();
        li.parentNode.removeChild(li);
        callCustom(customOnDeleted, text);
        postBack(postOnDeleted, revPostBackButtonId);
    };
}
