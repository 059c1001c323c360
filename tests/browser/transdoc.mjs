// Runs TransDoc.aspx's own client script in Debian's chromium: node transdoc.mjs BASE_URL totals|required|save
// Prints a JSON object of what the page showed.
import { chromium } from "playwright-core";

const [base, scenario] = process.argv.slice(2);
const browser = await chromium.launch({
    executablePath: "/usr/bin/chromium",
    args: ["--no-sandbox", "--disable-gpu", "--disable-quic", "--no-first-run", "--disable-background-networking",
           "--disable-component-update", "--disable-sync"],
});
const page = await browser.newPage();
const field = (id) => `[id$="_${id}"]`;
const result = {};
try {
    await page.goto(base + "Login.aspx");
    await page.fill("#txtUserId", "admin");
    await page.fill("#txtPassword", "admin");
    await Promise.all([page.waitForNavigation(), page.click("#btnSignIn")]);
    await page.goto(base + "TransDoc.aspx?pgs_id=ps_order&mn=mn_orders");
    const dialogs = [];
    let posts = 0;
    page.on("request", (request) => { if (request.method() === "POST") posts++; });
    page.on("dialog", async (dialog) => { dialogs.push(dialog.message()); await dialog.dismiss(); });
    const typeOrder = async () => {
        await page.fill(field("p_order_order_no"), "WEB-" + scenario);
        await page.fill(field("p_order_customer"), "Browser Ltd");
        await page.fill(field("p_order_tax_pct"), "10");
        await page.fill(field("p_order_line_item_1"), "Bolt");
        await page.fill(field("p_order_line_amount_1"), "100");
        await page.fill(field("p_order_line_item_2"), "Nut");
        await page.fill(field("p_order_line_amount_2"), "50.5");
    };
    const values = async (...ids) => {
        for (const id of ids) result[id] = await page.inputValue(field(id));
    };
    if (scenario === "totals") {
        await typeOrder();
        await values("p_order_line_tax_1", "p_order_line_tax_2", "p_order_tax_amount", "p_order_grand_total");
        await page.click(field("btnResetTop"));
        await values("p_order_line_amount_1");
        result.totalAfterReset = await page.inputValue(field("p_order_grand_total"));
    } else if (scenario === "required") {
        await page.fill(field("p_order_line_item_1"), "Bolt");
        await page.click(field("btnSaveTop"));
        await page.waitForTimeout(500);
        result.dialogs = dialogs;
        result.posts = posts;
    } else if (scenario === "save") {
        await typeOrder();
        await Promise.all([page.waitForNavigation(), page.click(field("btnSaveTop"))]);
        result.url = page.url();
        result.posts = posts;
        result.message = await page.textContent("body");
    }
} finally {
    await browser.close();
}
console.log(JSON.stringify(result));
