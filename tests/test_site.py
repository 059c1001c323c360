"""The site starts, a user signs in and sees the menu; a page asked for without a session goes to sign-in."""
from conftest import Browser, text


def test_sign_in_shows_the_menu(site):
    page = site.session("admin", "admin").get("Default.aspx")
    assert "Welcome, admin" in page.text and 'href="DisplayGrid.aspx?mn=mn_users&amp;pgs_id=ps_user"' in page.text


def test_wrong_or_empty_sign_in_is_refused(site):
    browser = Browser(site.url)
    for user, password in (("admin", "wrong"), ("", "")):
        page = browser.submit(browser.get("Login.aspx"), {"txtUserId": user, "txtPassword": password}, "btnSignIn")
        assert "Invalid user id or password." in text(page)
    assert "Login.aspx" in browser.get("Default.aspx").url


def test_inactive_user_cannot_sign_in(site):
    site.sql("insert into sy_usr (af_row_id, user_id, password, active) values ('f00000000000dead', 'gone', ?, 0)",
             "8c6976e5b5410415bde908bd4dee15dfb167a9c873fc4bb8a81f6f2ab448a918")
    browser = Browser(site.url)
    page = browser.submit(browser.get("Login.aspx"), {"txtUserId": "gone", "txtPassword": "admin"}, "btnSignIn")
    assert "Invalid user id or password." in text(page)


def test_screens_without_a_session_go_to_sign_in(site):
    for url in ("TransDoc.aspx?pgs_id=ps_order&mn=mn_orders", "UserWizard.aspx?pgs_id=ps_user&mn=mn_users",
                "DisplayGrid.aspx?mn=mn_users&pgs_id=ps_user"):
        assert Browser(site.url).get(url).url.endswith("/Login.aspx")
