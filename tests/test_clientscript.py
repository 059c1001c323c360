"""TransDoc.aspx's client script, run by Debian's chromium (tests/browser/transdoc.mjs, playwright-core)."""
import json, os, subprocess
from conftest import ROOT


def run(site, scenario):
    out = subprocess.run(["node", os.path.join(ROOT, "tests", "browser", "transdoc.mjs"), site.url, scenario],
                         capture_output=True, text=True, timeout=120, check=True)
    return json.loads(out.stdout.strip().splitlines()[-1])


def test_lines_update_tax_and_grand_total(orders):
    shown = run(orders, "totals")
    assert (shown["p_order_line_tax_1"], shown["p_order_line_tax_2"]) == ("10.00", "5.05")
    assert (shown["p_order_tax_amount"], shown["p_order_grand_total"]) == ("15.05", "150.50")
    assert shown["p_order_line_amount_1"] == "" and shown["totalAfterReset"] == "0.00"


def test_empty_required_field_stops_the_post(orders):
    shown = run(orders, "required")
    assert shown["dialogs"] == ["Please enter the required fields: Order No, Customer"]
    assert shown["posts"] == 0


def test_save_posts_once_through_disable_this(orders):
    shown = run(orders, "save")
    assert "TransDoc.aspx" not in shown["url"] and shown["posts"] == 1
    assert orders.sql("select tax_amount, grand_total from t_order where order_no = 'WEB-save'") == [(15.05, 150.5)]
    assert orders.sql("select count(*) from t_order_line l join t_order o on o.af_row_id = l.order_id "
                      "where o.order_no = 'WEB-save'") == [(2,)]
