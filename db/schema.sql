-- MaxBlox schema (SQLite). Every table and column the screens' SQL reads or writes.
-- Flags the code reads as booleans are BIT; af_row_id is the 16-hex-digit row key.

-- users, roles and rights
CREATE TABLE sy_usr (af_row_id TEXT PRIMARY KEY, user_id TEXT NOT NULL, password TEXT, first_name TEXT, mid_initial TEXT,
  last_name TEXT, email_id TEXT, country TEXT, locale TEXT, time_zone TEXT, currency_id TEXT, theme TEXT, title TEXT,
  reporting_to TEXT, custodian_filter TEXT, home_page_menu TEXT, hint_question TEXT, hint_answer TEXT,
  default_dashboard TEXT, active BIT, owner_id TEXT, created_by TEXT, created_at TEXT, modified_by TEXT, modified_at TEXT);
CREATE TABLE sy_rol (af_row_id TEXT PRIMARY KEY, role_id TEXT NOT NULL, role_desc TEXT);
CREATE TABLE sy_usr_rol (af_row_id TEXT PRIMARY KEY, user_id TEXT, role_id TEXT, owner_id TEXT,
  created_by TEXT, created_at TEXT, modified_by TEXT, modified_at TEXT);
-- rights of a role on a menu and its page set (the plainest rights table)
CREATE TABLE sy_rol_acc (af_row_id TEXT PRIMARY KEY, role_id TEXT, menu_id TEXT, pageset_id TEXT,
  can_view BIT, can_edit BIT, can_preedit BIT, can_delete BIT, change_owner BIT);
CREATE TABLE sy_mnu_log (af_row_id INTEGER PRIMARY KEY AUTOINCREMENT, user_id TEXT, menu_id TEXT, clicked_at TEXT);
CREATE TABLE sy_audit (af_row_id INTEGER PRIMARY KEY AUTOINCREMENT, table_name TEXT, record_id TEXT, old_values TEXT,
  modified_by TEXT, modified_at TEXT);

-- lists and settings
CREATE TABLE sy_timezone (timezone_id TEXT PRIMARY KEY, name TEXT);
CREATE TABLE sy_country (code TEXT PRIMARY KEY, name TEXT);
CREATE TABLE sy_currency (c_code TEXT PRIMARY KEY, c_name TEXT);
CREATE TABLE sy_org_structure (af_row_id TEXT PRIMARY KEY, title TEXT, reporting_title TEXT);
CREATE TABLE sy_acr (af_row_id TEXT PRIMARY KEY, acr_id INTEGER, acr_name TEXT);
CREATE TABLE sy_acr_mem (af_row_id TEXT PRIMARY KEY, acr_id TEXT, mem_id TEXT, mem_name TEXT, mem_value1 TEXT, mem_seq INTEGER);
CREATE TABLE sy_mnu (af_row_id TEXT PRIMARY KEY, menu_id TEXT, menu_name TEXT, pageset_id TEXT, pageset_url TEXT, menu_seq INTEGER, owner_id TEXT);
CREATE TABLE sy_bnd (af_row_id TEXT PRIMARY KEY, bind_id TEXT, bind_name TEXT, bind_sql TEXT, is_security_applied BIT);
CREATE TABLE sy_locales (locale_id TEXT PRIMARY KEY, locale_name TEXT, is_default BIT, is_neutral BIT);
CREATE TABLE ngcompanyuser (user_id TEXT PRIMARY KEY, company_id TEXT);
CREATE TABLE sy_dashboard_master (af_row_id TEXT PRIMARY KEY, Name TEXT, active BIT);
CREATE TABLE sy_var (af_row_id TEXT PRIMARY KEY, sy_var_name TEXT, sy_var_type TEXT, sy_var_value TEXT, sy_var_defaultvalue TEXT);

-- page metadata: objects (tables), their attributes, pages, controls and page sets
CREATE TABLE sy_obj (af_row_id TEXT PRIMARY KEY, object_id TEXT, object_table TEXT, is_child TEXT);
CREATE TABLE sy_obj_att (af_row_id TEXT PRIMARY KEY, object_id TEXT, attrib_id TEXT, attrib_seq INTEGER,
  data_type TEXT, display_type TEXT, is_key BIT);
CREATE TABLE sy_obj_mas_detail (af_row_id TEXT PRIMARY KEY, master_obj TEXT, object_id TEXT, detail_pageset_id TEXT, sort_by TEXT);
CREATE TABLE sy_pg (af_row_id TEXT PRIMARY KEY, page_id TEXT, page_name TEXT, page_table_name TEXT, object_id TEXT, page_desc TEXT);
CREATE TABLE sy_pg_ctr (af_row_id TEXT PRIMARY KEY, page_id TEXT, control_id TEXT, control_label TEXT, control_html TEXT,
  control_attrib_id TEXT, control_seq INTEGER, is_required BIT, bind_id TEXT, input_mask_format TEXT);
CREATE TABLE sy_pg_act (af_row_id TEXT PRIMARY KEY, page_id TEXT, action_label TEXT, action_url TEXT, action_seq INTEGER);
CREATE TABLE sy_pgs (af_row_id TEXT PRIMARY KEY, pageset_id TEXT, pageset_name TEXT, pageset_icon TEXT);
CREATE TABLE sy_pgs_mem (af_row_id TEXT PRIMARY KEY, pageset_id TEXT, page_id TEXT, page_seq INTEGER);
CREATE TABLE sy_trans_doc_grand_total (af_row_id TEXT PRIMARY KEY, page_id TEXT, grand_total_attrib_id TEXT,
  associated_child_attrib_id TEXT, active BIT);
CREATE TABLE sy_tax_fields (af_row_id TEXT PRIMARY KEY, master_page_id TEXT, percentage_field TEXT, master_field TEXT,
  child_field TEXT, taxable_field TEXT);
