"""TransDoc.aspx: a transaction document is entered, saved, reopened and updated."""
import re
from conftest import ORDER_URL, save_order, text


def lines_of(site, number):
    return site.sql("select l.item, l.amount, l.owner_id from t_order_line l join t_order o on l.order_id = o.af_row_id "
                    "where o.order_no = ? order by l.item", number)


def test_new_document_shows_master_lines_and_buttons(orders):
    page = orders.session().get(ORDER_URL)
    for name in ("p_order_order_no", "p_order_customer", "p_order_line_item_1", "p_order_line_amount_2",
                 "p_order_tax_amount", "p_order_grand_total", "btnSaveTop", "btnSaveNewTop", "btnResetTop",
                 "btnSave", "btnSaveNew", "btnReset"):
        assert 'name="ctl00$ContentPlaceHolder3$%s"' % name in page.text
    assert "btnUpdate" not in page.text


def test_save_inserts_master_and_filled_lines(orders):
    browser = orders.session()
    browser.get("Default.aspx")
    page = save_order(browser, "SO-100", [("Bolt", "100"), ("Nut", "50")])
    assert page.url.endswith("/Default.aspx")
    (pk, owner), = orders.sql("select af_row_id, owner_id from t_order where order_no = 'SO-100'")
    assert re.fullmatch("[0-9a-f]{16}", pk) and owner == "650a333596bbf348"
    assert lines_of(orders, "SO-100") == [("Bolt", 100, owner), ("Nut", 50, owner)]


def test_save_and_next_gives_a_blank_document(orders):
    page = save_order(orders.session(), "SO-101", [("Washer", "5")], "btnSaveNew")
    assert page.url.endswith(ORDER_URL) and 'value="SO-101"' not in page.text
    assert lines_of(orders, "SO-101")[0][:2] == ("Washer", 5)


def test_edit_updates_master_and_deletes_cleared_line(orders):
    browser = orders.session()
    save_order(browser, "SO-102", [("Bolt", "100"), ("Nut", "50")])
    pk = orders.sql("select af_row_id from t_order where order_no = 'SO-102'")[0][0]
    page = browser.get(ORDER_URL + "&PK=" + pk)
    assert 'value="SO-102"' in page.text and 'value="Bolt"' in page.text and 'value="Nut"' in page.text
    assert "btnUpdate" in page.text and "btnSaveNew" not in page.text
    browser.submit(page, {"p_order_customer": "Acme Ltd", "p_order_line_amount_1": "120",
                          "p_order_line_item_2": "", "p_order_line_amount_2": ""}, "btnUpdate")
    assert orders.sql("select customer from t_order where af_row_id = ?", pk) == [("Acme Ltd",)]
    assert [line[:2] for line in lines_of(orders, "SO-102")] == [("Bolt", 120)]


def test_required_field_or_wrong_type_saves_nothing(orders):
    browser = orders.session()
    page = save_order(browser, "", [("Bolt", "100")])
    assert "Order No is required." in text(page) and "Data Insert not successful" in text(page)
    page = save_order(browser, "SO-103", [("Bolt", "lots")])
    assert "Amount (line 1) must be a valid decimal." in text(page)
    assert orders.sql("select count(*) from t_order where order_no in ('', 'SO-103')") == [(0,)]


def test_document_without_lines_saves_and_updates_without_a_menu(orders):
    orders.script("""CREATE TABLE t_note (af_row_id TEXT PRIMARY KEY, title TEXT, owner_id TEXT, created_by TEXT, created_at TEXT);
        INSERT INTO sy_obj VALUES ('o000000000000201', 'obj_note', 't_note', '');
        INSERT INTO sy_obj_att (af_row_id, object_id, attrib_id, attrib_seq, data_type, display_type, is_key) VALUES
         ('oa00000000000201', 'o000000000000201', 'title', 1, 'varchar', 'TB', 1);
        INSERT INTO sy_pg VALUES ('pg00000000000201', 'p_note', 'Note', 't_note', 'obj_note', '');
        INSERT INTO sy_pg_ctr (af_row_id, page_id, control_id, control_label, control_html, control_attrib_id, control_seq, is_required,
         bind_id, input_mask_format) VALUES ('pc00000000000201', 'pg00000000000201', 'title', 'Title', 'TB', 'title', 1, 1, '', '');
        INSERT INTO sy_pgs VALUES ('s000000000000201', 'ps_note', 'Notes', '');
        INSERT INTO sy_pgs_mem VALUES ('sm00000000000201', 's000000000000201', 'p_note', 1);""")
    browser = orders.session()
    browser.submit(browser.get("TransDoc.aspx?pgs_id=ps_note"), {"p_note_title": "First"}, "btnSave")
    (pk,), = orders.sql("select af_row_id from t_note where title = 'First'")
    page = browser.get("TransDoc.aspx?pgs_id=ps_note&PK=" + pk)
    assert 'value="First"' in page.text
    browser.submit(page, {"p_note_title": "Second"}, "btnUpdate")
    assert orders.sql("select af_row_id, title from t_note") == [(pk, "Second")]
