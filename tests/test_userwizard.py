"""UserWizard.aspx: users are added, edited, copied and viewed."""
import re
from conftest import text

WIZARD = "UserWizard.aspx?pgs_id=ps_user&mn=mn_users"
CHROME = "Mozilla/5.0 (X11; Linux x86_64) AppleWebKit/537.36 (KHTML, like Gecko) Chrome/120.0 Safari/537.36"
NEW_USER = {"TB_first_name": "Jane", "TB_last_name": "Roe", "TB_password": "secret", "TB_email_id": "jane@example.org"}


def add_user(browser, user_id, **values):
    return browser.submit(browser.get(WIZARD), dict(NEW_USER, TB_user_id=user_id, **values), "FinishButton")


def user_row(site, user_id):
    return site.sql("select af_row_id, password, active, owner_id, first_name, title from sy_usr where user_id = ?", user_id)[0]


def test_add_fills_lists_and_saves_user_and_role(site):
    browser = site.session()
    page = browser.get(WIZARD)
    fields = browser.fields(page.text)
    for name, value in (("DD_time_zone", "CET"), ("DD_Locale", "en-US"), ("DD_theme", "Default"), ("DD_custodian_filter", "all"),
                        ("DD_hint_question", "city"), ("ownerid", "650a333596bbf348"), ("txt_ownerid", "admin")):
        assert fields[next(k for k in fields if k.endswith("$" + name))] == value
    assert ">United States<" in page.text and ">US Dollar<" in page.text and ">Sales<" in page.text and ">Users<" in page.text
    assert "afadmin:accessrights" not in page.text and "afadmin:accessrights" in site.session("afadmin", "afadmin").get(WIZARD).text
    page = add_user(browser, "jroe", DD_role_id="b0a0000000000003", CB_Active="")
    assert page.url.endswith("DisplayGrid.aspx?mn=mn_users&pgs_id=ps_user")
    pk, password, active, owner, _, _ = user_row(site, "jroe")
    assert re.fullmatch(r"pbkdf2\$100000\$[A-Za-z0-9+/]{22}==\$[A-Za-z0-9+/]{43}=", password) and active == 0
    assert owner == "650a333596bbf348"
    assert site.sql("select role_id from sy_usr_rol where user_id = ?", pk) == [("b0a0000000000003",)]


def test_existing_user_id_is_refused(site):
    page = add_user(site.session(), "admin")
    assert "User already exists." in text(page) and site.sql("select count(*) from sy_usr where user_id = 'admin'") == [(1,)]


def test_edit_fills_fields_and_updates_with_audit(site):
    browser = site.session()
    add_user(browser, "jedit", DD_title="a1f0000000000002")
    pk = user_row(site, "jedit")[0]
    for url in (WIZARD, WIZARD + "&PK=" + pk):
        styles = re.findall(r'style="([^"]*)">Please enter (?:First|Last) name<', browser.get(url, headers={"User-Agent": CHROME}).text)
        assert len(styles) == 2 and all(re.findall(r"display:[^;]*", style) == ["display:none"] for style in styles)
    page = browser.get(WIZARD + "&PK=" + pk)
    fields = {k.split("$")[-1]: v for k, v in browser.fields(page.text).items()}
    assert fields["TB_user_id"] == "jedit" and fields["TB_first_name"] == "Jane" and fields["DD_title"] == "a1f0000000000002"
    assert "Users - Edit" in page.text and 'name="ctl00$ContentPlaceHolder3$User_Wizard$TB_password"' not in page.text
    browser.submit(page, {"TB_first_name": "Janet", "DD_role_id": "b0a0000000000003"}, "FinishButton")
    assert user_row(site, "jedit")[4] == "Janet"
    assert site.sql("select role_id from sy_usr_rol where user_id = ?", pk) == [("b0a0000000000003",)]
    assert site.sql("select count(*) from sy_audit where record_id = ? and old_values like '%first_name=Jane;%'", pk) == [(1,)]
    site.sql("update sy_usr set reporting_to = 'no-such-user' where af_row_id = ?", pk)
    site.sql("delete from sy_usr_rol where user_id = ?", pk)
    page = browser.get(WIZARD + "&PK=" + pk)
    fields = {k.split("$")[-1]: v for k, v in browser.fields(page.text).items()}
    assert fields["DD_reporting_to"] == "" and user_row(site, "jedit")[1] not in page.text
    browser.submit(page, {"DD_role_id": "b0a0000000000002"}, "FinishButton")
    assert site.sql("select role_id from sy_usr_rol where user_id = ?", pk) == [("b0a0000000000002",)]
    site.session("jedit", "secret")
    page = browser.get(WIZARD + "&PK=no-such-user")
    assert page.status_code == 200 and "Users - Edit" in page.text


def test_copy_saves_a_new_user_with_new_keys(site):
    browser = site.session()
    add_user(browser, "jorig")
    pk = user_row(site, "jorig")[0]
    page = browser.get(WIZARD + "&PK=%s&CPY=1" % pk)
    assert "Users - Copy" in page.text and 'value="Jane"' in page.text and "TB_password" in page.text
    browser.submit(page, {"TB_user_id": "jcopy", "TB_password": "pw"}, "FinishButton")
    copy = user_row(site, "jcopy")
    assert copy[0] != pk and copy[4] == "Jane" and user_row(site, "jorig")[0] == pk
    assert site.sql("select count(*) from sy_usr_rol where user_id in (?, ?)", pk, copy[0]) == [(2,)]


def test_view_disables_every_control(site):
    page = site.session().get(WIZARD + "&PK=650a333596bbf348&VMODE=1")
    assert "Users - View" in page.text
    inputs = re.findall(r'<(?:input type="(?:text|checkbox|password)"|select)[^>]*>', page.text)
    assert inputs and all("disabled" in tag for tag in inputs)


def test_title_change_lists_the_users_above(site):
    site.sql("update sy_usr set title = 'a1f0000000000002' where user_id = 'afadmin'")
    browser = site.session()
    page = browser.submit(browser.get(WIZARD), {"DD_title": "a1f0000000000003"}, target="DD_title")
    reporting = re.search(r'<select[^>]*DD_reporting_to.*?</select>', page.text, re.S)[0]
    assert ">afadmin<" in reporting and ">admin<" in reporting
    page = browser.submit(page, {"DD_title": "a1f0000000000002"}, target="DD_title")
    reporting = re.search(r'<select[^>]*DD_reporting_to.*?</select>', page.text, re.S)[0]
    assert ">admin<" in reporting and ">afadmin<" not in reporting


def test_cancel_returns_to_the_users_list(site):
    browser = site.session()
    page = browser.submit(browser.get(WIZARD), {}, "CancelButton")
    assert page.url.endswith("DisplayGrid.aspx?mn=mn_users&pgs_id=ps_user") and "jroe" in text(page)
    assert re.findall(r"<th>([^<]*)</th>", page.text)[1:5] == ["User ID", "First name", "Mid initial", "Last name"]


def test_owner_is_checked_and_picked_from_bind_92(site):
    browser = site.session()
    page = add_user(browser, "jowner", txt_ownerid="nobody")
    assert "Invalid data for Owner :nobody" in text(page) and not site.sql("select 1 from sy_usr where user_id = 'jowner'")
    lookup = browser.get("Lookup.aspx?hid=User_Wizard_ownerid&tid=User_Wizard_txt_ownerid&bind=92&pk=&pgs_id=ps_user")
    assert "mbLookupPicked(&#39;User_Wizard_ownerid&#39;,&#39;User_Wizard_txt_ownerid&#39;,&#39;e51e0327224a2eb9&#39;,&#39;afadmin&#39;)" in lookup.text
    add_user(browser, "jowner", txt_ownerid="afadmin")
    assert user_row(site, "jowner")[3] == "e51e0327224a2eb9"


def test_owner_cannot_change_without_the_right(site):
    site.script("""insert into sy_usr (af_row_id, user_id, password, active, custodian_filter) values
        ('f000000000000011', 'helpdesk', '8c6976e5b5410415bde908bd4dee15dfb167a9c873fc4bb8a81f6f2ab448a918', 1, 'all');
        insert into sy_rol values ('b0a0000000000011', 'helpdesk', '');
        insert into sy_usr_rol (af_row_id, user_id, role_id) values ('f000000000000012', 'f000000000000011', 'b0a0000000000011');
        insert into sy_rol_acc values ('ra00000000000011', 'b0a0000000000011', 'mn_users', 'ps_user', 1, 1, 1, 0, 0);""")
    page = site.session("helpdesk", "admin").get(WIZARD)
    assert re.search(r'<input[^>]*txt_ownerid[^>]*disabled', page.text) and "imgsearch" not in page.text
    assert "imgsearch" in site.session().get(WIZARD).text


def test_settings_masks_admin_lock_company_check_and_header(site):
    browser = site.session()
    add_user(browser, "jpanel")
    page = browser.get(WIZARD + "&PK=" + user_row(site, "jpanel")[0])
    assert "resetPassworddivtrigger" in page.text and "resetPassworddivtrigger" not in browser.get(WIZARD).text
    site.sql("update sy_acr_mem set mem_value1 = 'false' where af_row_id = '9e89a0a2844689f6'")
    assert "resetPassworddivtrigger" not in browser.get(WIZARD + "&PK=" + user_row(site, "jpanel")[0]).text
    assert 'src="Images/user.gif"' in page.text and "Users of the application" in page.text

    site.sql("update sy_pg_ctr set input_mask_format = 'AA-999' where af_row_id = 'pc00000000000001'")
    page = browser.get(WIZARD)
    site.sql("update sy_pg_ctr set input_mask_format = '' where af_row_id = 'pc00000000000001'")
    assert "(AA-999)" in page.text and 'data-mask="AA-999"' in page.text
    assert "Format: AA-999" in text(browser.submit(page, dict(NEW_USER, TB_user_id="bad"), "FinishButton"))
    assert not site.sql("select 1 from sy_usr where user_id = 'bad'")

    page = browser.get(WIZARD + "&PK=650a333596bbf348")
    assert re.search(r'<input[^>]*TB_user_id[^>]*disabled', page.text) and re.search(r'<select[^>]*DD_role_id[^>]*disabled', page.text)

    site.sql("update sy_acr_mem set mem_value1 = 'true' where af_row_id = 'ddb82473faa8c2c2'")
    site.sql("insert into ngcompanyuser values ('taken', 'other company')")
    page = add_user(browser, "taken")
    site.sql("update sy_acr_mem set mem_value1 = 'false' where af_row_id = 'ddb82473faa8c2c2'")
    assert "User already exists." in text(page)
