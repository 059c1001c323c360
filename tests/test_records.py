"""Records are listed, viewed, edited, copied and deleted within the user's rights; page actions."""
import re
from conftest import ORDER_URL, save_order, text

GRID = "DisplayGrid.aspx?mn=mn_orders&pgs_id=ps_order"


def order_pk(site, number):
    return site.sql("select af_row_id from t_order where order_no = ?", number)[0][0]


def test_list_links_to_the_menu_page(orders):
    browser = orders.session()
    save_order(browser, "SO-200", [("Bolt", "1")])
    page = browser.get(GRID)
    pk = order_pk(orders, "SO-200")
    link = "TransDoc.aspx?pgs_id=ps_order&amp;mn=mn_orders"
    for suffix in ("&amp;PK=%s&amp;VMODE=1" % pk, "&amp;PK=%s\"" % pk, "&amp;PK=%s&amp;CPY=0" % pk):
        assert link + suffix in page.text
    assert 'href="%s"' % link in page.text and "SO-200" in text(page)


def test_view_is_read_only_with_rights_buttons(orders):
    browser = orders.session()
    save_order(browser, "SO-201", [("Bolt", "1")])
    page = browser.get(ORDER_URL + "&PK=%s&VMODE=1" % order_pk(orders, "SO-201"))
    assert re.search(r'value="SO-201" readonly', page.text)
    assert all(b in page.text for b in ("btnEditTop", "btnCpyTop", "btnDelTop")) and "btnSave" not in page.text


def test_edit_button_opens_the_editable_document(orders):
    browser = orders.session()
    save_order(browser, "SO-202", [("Bolt", "1")])
    pk = order_pk(orders, "SO-202")
    page = browser.submit(browser.get(ORDER_URL + "&PK=%s&VMODE=1" % pk), {}, "btnEditTop")
    assert page.url.endswith("/transdoc.aspx?pgs_id=ps_order&mn=mn_orders&pk=" + pk)
    assert 'value="SO-202" name' in page.text and "btnUpdateTop" in page.text


def test_copy_saves_a_new_record_with_its_lines(orders):
    browser = orders.session()
    save_order(browser, "SO-203", [("Bolt", "7"), ("Nut", "3")])
    pk = order_pk(orders, "SO-203")
    page = browser.submit(browser.get(ORDER_URL + "&PK=%s&VMODE=1" % pk), {}, "btnCpyTop")
    assert page.url.endswith("&CPY=0") and 'value="Bolt"' in page.text
    browser.submit(page, {"p_order_order_no": "SO-204"}, "btnSave")
    new = order_pk(orders, "SO-204")
    assert new != pk and orders.sql("select count(*) from t_order where order_no = 'SO-203'") == [(1,)]
    assert orders.sql("select item, amount from t_order_line where order_id = ? order by item", new) == [("Bolt", 7), ("Nut", 3)]
    assert orders.sql("select count(*) from t_order_line where order_id = ?", pk) == [(2,)]


def test_delete_removes_record_and_lines_and_lists_again(orders):
    browser = orders.session()
    save_order(browser, "SO-205", [("Bolt", "1")])
    pk = order_pk(orders, "SO-205")
    browser.get(GRID)
    view = browser.get(ORDER_URL + "&PK=%s&VMODE=1" % pk)
    assert "Child records will also be deleted." in view.text
    page = browser.submit(view, {}, "btnDelTop")
    assert page.url.endswith(GRID) and "SO-205" not in text(page)
    assert orders.sql("select count(*) from t_order_line where order_id = ?", pk) == [(0,)]


def test_rights_refuse_a_user_without_the_menu_or_record(orders):
    orders.script("""insert into sy_usr (af_row_id, user_id, password, active, custodian_filter) values
        ('f000000000000001', 'clerk', '8c6976e5b5410415bde908bd4dee15dfb167a9c873fc4bb8a81f6f2ab448a918', 1, 'own');
        insert into sy_usr_rol (af_row_id, user_id, role_id) values ('f000000000000002', 'f000000000000001', 'b0a0000000000003');""")
    save_order(orders.session(), "SO-206", [("Bolt", "1")])
    clerk = orders.session("clerk", "admin")
    for url in ("UserWizard.aspx?pgs_id=ps_user&mn=mn_users", "DisplayGrid.aspx?mn=mn_users&pgs_id=ps_user",
                ORDER_URL + "&PK=" + order_pk(orders, "SO-206")):
        page = text(clerk.get(url))
        assert "You do not have sufficient access permission." in page and "SO-206" not in page
    assert "Users" not in text(clerk.get("Default.aspx")).replace("Welcome", "")
    save_order(clerk, "SO-207", [("Nut", "2")])
    assert "SO-207" in text(clerk.get(GRID)) and "SO-206" not in text(clerk.get(GRID))


def test_page_actions_list_their_targets_for_the_record(orders):
    orders.sql("insert into sy_pg_act values ('pa00000000000001', 'pg00000000000101', 'Print order', 'Print.aspx?x=1', 1)")
    browser = orders.session()
    save_order(browser, "SO-208", [("Bolt", "1")])
    pk = order_pk(orders, "SO-208")
    page = browser.get(ORDER_URL + "&PK=%s&VMODE=1" % pk)
    orders.sql("delete from sy_pg_act")
    assert 'id="img_action_header"' in page.text
    assert re.search(r'<div id="div_img_action_header"[^>]*display:none.*?href="Print.aspx\?x=1&amp;PK=%s">Print order' % pk, page.text)
