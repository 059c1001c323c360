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
