"""Starts the site (tools/site.sh) on free loopback ports with a fresh database, and signs in over HTTP."""
import os, re, shutil, socket, sqlite3, subprocess, tempfile, time, html
import pytest, requests

ROOT = os.path.dirname(os.path.dirname(os.path.abspath(__file__)))


def free_port():
    with socket.socket() as s:
        s.bind(("127.0.0.1", 0))
        return s.getsockname()[1]


class Site:
    def __init__(self, url, db):
        self.url, self.db = url, db

    def sql(self, query, *args):
        with sqlite3.connect(self.db) as con:
            return con.execute(query, args).fetchall()

    def script(self, text):
        with sqlite3.connect(self.db) as con:
            con.executescript(text)

    def session(self, user="admin", password="admin"):
        s = Browser(self.url)
        r = s.submit(s.get("Login.aspx"), {"txtUserId": user, "txtPassword": password}, "btnSignIn")
        assert "Invalid user id" not in r.text
        return s


class Browser(requests.Session):
    """A requests session that posts ASP.NET forms back with their hidden fields and inputs."""

    def __init__(self, base):
        super().__init__()
        self.base = base

    def request(self, method, url, *a, **kw):
        if not url.startswith("http"):
            url = self.base + url
        return super().request(method, url, *a, **kw)

    @staticmethod
    def fields(page):
        """The values the browser would post: inputs, checked boxes and selected options."""
        data = {}
        for tag in re.findall(r"<input[^>]*>", page):
            name = re.search(r'name="([^"]*)"', tag)
            if not name:
                continue
            kind = (re.search(r'type="([^"]*)"', tag) or [None, "text"])[1].lower()
            if kind in ("submit", "button", "image") or (kind == "checkbox" and "checked" not in tag):
                continue
            value = re.search(r'value="([^"]*)"', tag)
            data[html.unescape(name[1])] = html.unescape(value[1]) if value else ("on" if kind == "checkbox" else "")
        for name, body in re.findall(r'<select[^>]*name="([^"]*)"[^>]*>(.*?)</select>', page, re.S):
            options = re.findall(r'<option([^>]*)value="([^"]*)"', body)
            chosen = [v for attrs, v in options if "selected" in attrs] or [v for _, v in options[:1]]
            if chosen:
                data[html.unescape(name)] = html.unescape(chosen[0])
        return data

    def submit(self, response, values, button=None, target=None):
        """Posts the page's form with the values changed (keys may be control ids' endings) as that button."""
        page = response.text
        data = self.fields(page)
        for key, value in values.items():
            name = next((n for n in data if n == key or n.endswith("$" + key)), key)
            data[name] = value
        if button:
            name = next((n for n in re.findall(r'name="([^"]*)"', page) if n == button or n.endswith("$" + button)), button)
            if re.search(r'<input type="image" name="%s"' % re.escape(name), page):
                data[name + ".x"] = data[name + ".y"] = "1"
            else:
                data[name] = "x"
        if target:
            data["__EVENTTARGET"] = next((n for n in re.findall(r'name="([^"]*)"', page) if n.endswith("$" + target)), target)
        action = html.unescape(re.search(r'<form[^>]*action="([^"]*)"', page)[1])
        url = requests.compat.urljoin(response.url, action)
        return self.post(url, data=data)


@pytest.fixture(scope="session")
def site():
    data = tempfile.mkdtemp(prefix="maxblox-data-")
    run = tempfile.mkdtemp(prefix="maxblox-run-")
    db = os.path.join(data, "maxblox.db")
    with open(os.path.join(ROOT, "db", "schema.sql")) as a, open(os.path.join(ROOT, "db", "seed.sql")) as b:
        sqlite3.connect(db).executescript(a.read() + b.read())
    port = free_port()
    env = dict(os.environ, PORT=str(port), FCGI_PORT=str(free_port()), RUN_DIR=run, MAXBLOX_DATA=data)
    subprocess.run([os.path.join(ROOT, "tools", "site.sh"), "start"], env=env, check=True)
    url = "http://127.0.0.1:%d/" % port
    deadline = time.time() + 120
    while True:
        try:
            if requests.get(url + "Login.aspx", timeout=30).status_code == 200:
                break
        except requests.RequestException:
            pass
        if time.time() > deadline:
            raise RuntimeError("the site did not start")
        time.sleep(1)
    yield Site(url, db)
    subprocess.run([os.path.join(ROOT, "tools", "site.sh"), "stop"], env=env)
    shutil.rmtree(run, ignore_errors=True)
    shutil.rmtree(data, ignore_errors=True)


@pytest.fixture(scope="session")
def orders(site):
    """The tests' document type: orders with their lines, 10% tax and a grand total (tests/data/order.sql)."""
    with open(os.path.join(ROOT, "tests", "data", "order.sql")) as f:
        site.script(f.read())
    return site


ORDER_URL = "TransDoc.aspx?pgs_id=ps_order&mn=mn_orders"


def text(response):
    """The page's text without tags."""
    return html.unescape(re.sub(r"<[^>]*>", " ", response.text))


def save_order(browser, number, lines, button="btnSave"):
    """Types an order with its lines [(item, amount), ...] on a new document and saves it."""
    values = {"p_order_order_no": number, "p_order_customer": "Acme", "p_order_tax_pct": "10"}
    for n, (item, amount) in enumerate(lines, 1):
        values["p_order_line_item_%d" % n] = item
        values["p_order_line_amount_%d" % n] = amount
    return browser.submit(browser.get(ORDER_URL), values, button)
