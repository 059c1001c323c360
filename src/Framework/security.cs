using System;
using System.Collections;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web;

/// <summary>
/// Summary Description	: Sign-in and rights of the signed-in user. Rights come from the user's roles
///                       (sy_usr_rol) in sy_rol_acc; the two built-in accounts hold every right.
/// </summary>
public class security
{
    public static readonly string[] BuiltInAccounts = { "e51e0327224a2eb9", "650a333596bbf348" };

    public string SessionExpiryURL
    {
        get { return VirtualPathUtility.ToAbsolute("~/Login.aspx"); }
    }

    /// <summary>
    /// Only new hashes use this count, because each stored value carries its own.
    /// </summary>
    public const int HashIterations = 100000;

    /// <summary>One-way and salted: PBKDF2 (HMAC-SHA256) of the text with a new random salt, as
    /// pbkdf2$iterations$salt$hash (Base64). Sign-in checks the typed text against the stored value with verify.</summary>
    public static string encrypt(string text)
    {
        // A fresh 16-byte salt on each call makes two hashes of the same text differ, so stored
        // values must be checked with verify and never compared as strings.
        byte[] salt = new byte[16];
        using (RandomNumberGenerator rng = RandomNumberGenerator.Create()) { rng.GetBytes(salt); }
        return "pbkdf2$" + HashIterations + "$" + Convert.ToBase64String(salt) + "$" + Convert.ToBase64String(Derive(text, salt, HashIterations));
    }

    private static byte[] Derive(string text, byte[] salt, int iterations)
    {
        using (Rfc2898DeriveBytes kdf = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(text ?? ""), salt, iterations, HashAlgorithmName.SHA256))
        {
            return kdf.GetBytes(32);
        }
    }

    /// <summary>The older, unsalted form that the seed and earlier databases hold: the SHA-256 of the text, as hex.</summary>
    private static string Sha256Hex(string text)
    {
        // The 32-byte digest becomes 64 lowercase hex characters. Because verify compares bytes
        // exactly, older stored values match only in lowercase.
        byte[] hash = SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(text ?? ""));
        StringBuilder sb = new StringBuilder();
        foreach (byte b in hash) { sb.Append(b.ToString("x2")); }
        return sb.ToString();
    }

    /// <summary>Whether the text is the password stored as encrypt(text), or in the older form (Sha256Hex).</summary>
    public static bool verify(string text, string stored)
    {
        string[] parts = (stored ?? "").Split('$');
        byte[] expected, actual;
        // Only a value with exactly four $-separated parts that begins with pbkdf2 is read as the
        // salted form. Anything else, null and empty included, is compared as the older hex
        // digest, and an empty stored value never matches a 64-character digest.
        if (parts.Length == 4 && parts[0] == "pbkdf2")
        {
            expected = Convert.FromBase64String(parts[3]);
            // The iteration count comes from the stored value, so hashes made under an earlier
            // HashIterations still verify. A non-numeric count or bad Base64 throws instead of
            // returning false.
            actual = Derive(text, Convert.FromBase64String(parts[2]), Int32.Parse(parts[1]));
        }
        else
        {
            expected = Encoding.ASCII.GetBytes(stored ?? "");
            actual = Encoding.ASCII.GetBytes(Sha256Hex(text));
        }
        // Starting from the length difference means values of unequal length never match. The loop
        // visits every common byte instead of stopping at the first mismatch, so the time taken
        // does not show where the values first differ.
        int diff = expected.Length ^ actual.Length;
        for (int i = 0; i < expected.Length && i < actual.Length; i++) { diff |= expected[i] ^ actual[i]; }
        return diff == 0;
    }

    private string UserRowId
    {
        // With no session value this is empty, which matches no built-in account and no sy_usr_rol
        // row.
        get { object o = HttpContext.Current.Session["user_afrowid"]; return o == null ? "" : o.ToString(); }
    }

    private bool IsBuiltIn
    {
        get { return Array.IndexOf(BuiltInAccounts, UserRowId) >= 0; }
    }

    /// <summary>The user's rights rows (sy_rol_acc) that match the condition.</summary>
    private DataTable GetRights(string condition)
    {
        HDDatabase hdd = new HDDatabase();
        return hdd.GetDataTable("select a.* from sy_rol_acc a inner join sy_usr_rol r on r.role_id = a.role_id where r.user_id = "
            + HDDatabase.Quote(UserRowId) + " and " + condition);
    }

    private static bool AnyTrue(DataTable rights, string column)
    {
        foreach (DataRow dr in rights.Rows)
        {
            // DBNull counts as no right, and a right granted by any one of the user's roles is
            // enough.
            if (dr[column] != DBNull.Value && Convert.ToBoolean(dr[column])) { return true; }
        }
        return false;
    }

    public bool checkObjectMenuAccess(string menuId)
    {
        if (IsBuiltIn) { return true; }
        return AnyTrue(GetRights("a.menu_id = " + HDDatabase.Quote(menuId)), "can_view");
    }

    /// <summary>The user may open the record when a role may view the page set and, with the custodian
    /// filter "own", when the user owns the record.</summary>
    public bool checkRecordAccess(string pk, string pagesetId)
    {
        if (IsBuiltIn) { return true; }
        if (!AnyTrue(GetRights("a.pageset_id = " + HDDatabase.Quote(pagesetId)), "can_view")) { return false; }
        HDDatabase hdd = new HDDatabase();
        // Any custodian filter other than "own", including an empty one, skips the ownership test.
        if (hdd.GetColumnValue("select custodian_filter from sy_usr where af_row_id = " + HDDatabase.Quote(UserRowId)) != "own") { return true; }
        string table = hdd.GetColumnValue("select g.page_table_name from sy_pgs s inner join sy_pgs_mem m on m.pageset_id = s.af_row_id "
            + "inner join sy_pg g on g.page_id = m.page_id where s.pageset_id = " + HDDatabase.Quote(pagesetId) + " order by m.page_seq");
        // If no table is found for the page set, access is denied. Otherwise the record's owner_id
        // must equal the signed-in user's af_row_id.
        return table != "" && hdd.GetColumnValue("select owner_id from " + table + " where af_row_id = " + HDDatabase.Quote(pk)) == UserRowId;
    }

    public void getPagesetRights(string pagesetId, ref bool edit, ref bool preEdit, ref bool delete)
    {
        if (IsBuiltIn) { edit = preEdit = delete = true; return; }
        DataTable rights = GetRights("a.pageset_id = " + HDDatabase.Quote(pagesetId));
        edit = AnyTrue(rights, "can_edit");
        preEdit = AnyTrue(rights, "can_preedit");
        delete = AnyTrue(rights, "can_delete");
    }

    /// <summary>A right named by its sy_rol_acc column (for example change_owner) on the page set.</summary>
    public bool getRightsForMRUObjects(string pagesetId, string right)
    {
        if (IsBuiltIn) { return true; }
        DataTable rights = GetRights("a.pageset_id = " + HDDatabase.Quote(pagesetId));
        // A right name that is not a column of sy_rol_acc yields false instead of a missing-column
        // exception.
        return rights.Columns.Contains(right) && AnyTrue(rights, right);
    }

    public void logMenuClick(string menuId)
    {
        HDDatabase hdd = new HDDatabase();
        hdd.ExecuteNonQuery("insert into sy_mnu_log (user_id, menu_id, clicked_at) values (" + HDDatabase.Quote(UserRowId) + ", "
            + HDDatabase.Quote(menuId) + ", " + HDDatabase.Quote(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")) + ")");
    }

    /// <summary>The application variables that ReplaceVariables substitutes.</summary>
    public void loadAppVariables(ref Hashtable hashApp)
    {
        hashApp["{!userid}"] = HttpContext.Current.Session["userid"] == null ? "" : HttpContext.Current.Session["userid"].ToString();
        hashApp["{!user_afrowid}"] = UserRowId;
        hashApp["{!today}"] = DateTime.Today.ToString("yyyy-MM-dd");
    }
}
