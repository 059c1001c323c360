// MaxBlox page functions: the lookup window, the page tooltip and the reset-password panel.

// The element whose id is the given one or ends with "_" + it (ids given without their naming-container prefix).
function mbElement(doc, id) {
    return doc.getElementById(id) || doc.querySelector('[id$="_' + id + '"]');
}

// Opens the lookup window listing a bind's rows; picking one fills the hidden (key) and text (shown) fields.
function openlookupwindow(hiddenId, textId, bindId, pk, pgsId) {
    var url = 'Lookup.aspx?hid=' + encodeURIComponent(hiddenId) + '&tid=' + encodeURIComponent(textId) +
        '&bind=' + encodeURIComponent(bindId) + '&pk=' + encodeURIComponent(pk) + '&pgs_id=' + encodeURIComponent(pgsId);
    window.open(url, 'lookup', 'width=420,height=480,scrollbars=yes,resizable=yes');
    return false;
}

// Called by the lookup window.
function mbLookupPicked(hiddenId, textId, value, text) {
    var hidden = mbElement(document, hiddenId), box = mbElement(document, textId);
    if (hidden) hidden.value = value;
    if (box) box.value = text;
}

function showHideTooltipDIV() {
    var div = document.getElementById('div_page_tooltip');
    if (div) div.style.display = div.style.display === 'none' ? 'block' : 'none';
}

// Clears the reset-password status when a new password is typed.
function resetRPText() {
    var status = mbElement(document, 'rp_status');
    if (status) status.innerHTML = '';
}
