-- Seed rows the code names: built-in accounts, their roles and rights, settings, lists, the users page sets and menu.
-- Passwords are stored in the older unsalted form that security.verify still reads (the SHA-256 of the text, as hex):
-- afadmin/afadmin (super administrator), admin/admin (administrator). Passwords set on the users page are salted (security.encrypt).
INSERT INTO sy_usr (af_row_id, user_id, password, first_name, last_name, email_id, country, locale, time_zone, currency_id,
  theme, title, custodian_filter, active, owner_id, created_by, created_at) VALUES
 ('e51e0327224a2eb9', 'afadmin', '7b6c11fc39f779ebff555a8aeaad1e54335b462707a452ac3f80ce5b4b8f3d92', 'AF', 'Admin',
  'afadmin@localhost', 'US', 'en-US', 'UTC', 'USD', 'Default', 'a1f0000000000001', 'all', 1, 'e51e0327224a2eb9', 'e51e0327224a2eb9', '2026-01-01'),
 ('650a333596bbf348', 'admin', '8c6976e5b5410415bde908bd4dee15dfb167a9c873fc4bb8a81f6f2ab448a918', 'System', 'Administrator',
  'admin@localhost', 'US', 'en-US', 'UTC', 'USD', 'Default', 'a1f0000000000001', 'all', 1, 'e51e0327224a2eb9', 'e51e0327224a2eb9', '2026-01-01');

INSERT INTO sy_rol (af_row_id, role_id, role_desc) VALUES
 ('b0a0000000000001', 'afadmin:accessrights', 'Access rights administration'),
 ('b0a0000000000002', 'administrator', 'Administrator'),
 ('b0a0000000000003', 'user', 'User');
INSERT INTO sy_usr_rol (af_row_id, user_id, role_id, owner_id, created_by, created_at) VALUES
 ('c0a0000000000001', 'e51e0327224a2eb9', 'b0a0000000000001', 'e51e0327224a2eb9', 'e51e0327224a2eb9', '2026-01-01'),
 ('c0a0000000000002', '650a333596bbf348', 'b0a0000000000002', 'e51e0327224a2eb9', 'e51e0327224a2eb9', '2026-01-01');

INSERT INTO sy_timezone VALUES ('UTC', 'UTC'), ('EST', 'Eastern Time'), ('IST', 'India Standard Time'), ('CET', 'Central European Time');
INSERT INTO sy_country VALUES ('US', 'United States'), ('IN', 'India'), ('GB', 'United Kingdom'), ('DE', 'Germany');
INSERT INTO sy_currency VALUES ('USD', 'US Dollar'), ('INR', 'Indian Rupee'), ('GBP', 'Pound Sterling'), ('EUR', 'Euro');
INSERT INTO sy_locales VALUES ('en-US', 'English (United States)', 1, 0), ('en-GB', 'English (United Kingdom)', 0, 0),
 ('de-DE', 'German (Germany)', 0, 0), ('en', 'English', 0, 1);
INSERT INTO sy_org_structure VALUES ('a1f0000000000001', 'Director', ''), ('a1f0000000000002', 'Manager', 'a1f0000000000001'),
 ('a1f0000000000003', 'Clerk', 'a1f0000000000002');
INSERT INTO sy_dashboard_master VALUES ('d0a0000000000001', 'Sales', 1), ('d0a0000000000002', 'Operations', 1);

-- lists and settings (sy_acr): 26 themes, 27 custodian filters, 28 hint questions, settings
INSERT INTO sy_acr VALUES ('acr0000000000026', 26, 'Themes'), ('acr0000000000027', 27, 'Custodian filters'),
 ('acr0000000000028', 28, 'Hint questions'), ('acr0000000000100', 100, 'Settings'),
 ('6b9bb62d272105f1', 101, 'Administrator fields that cannot be changed');
INSERT INTO sy_acr_mem (af_row_id, acr_id, mem_id, mem_name, mem_value1, mem_seq) VALUES
 ('a260000000000001', 'acr0000000000026', 'Default', 'Default', '', 1),
 ('a270000000000001', 'acr0000000000027', 'all', 'All records', '', 1),
 ('a270000000000002', 'acr0000000000027', 'own', 'Own records', '', 2),
 ('a280000000000001', 'acr0000000000028', 'pet', 'Name of your first pet?', '', 1),
 ('a280000000000002', 'acr0000000000028', 'city', 'City you were born in?', '', 2),
 ('9e89a0a2844689f6', 'acr0000000000100', 'show_reset_password', 'Show reset password', 'true', 1),
 ('ddb82473faa8c2c2', 'acr0000000000100', 'company_user_check', 'Check user id against company users', 'false', 2),
 ('a6b0000000000001', '6b9bb62d272105f1', 'user_id', 'User ID', 'false', 1),
 ('a6b0000000000002', '6b9bb62d272105f1', 'role_id', 'User role', 'false', 2),
 ('a6b0000000000003', '6b9bb62d272105f1', 'active', 'Active', 'false', 3);

-- binds: 92 lists users as owners; cc76a8f63812dcc9 is the home page menu list
INSERT INTO sy_bnd VALUES ('b920000000000092', '92', 'Owners', 'select user_id as fld, af_row_id as val from sy_usr where active = 1 order by user_id', 0),
 ('cc76a8f63812dcc9', '93', 'Home page menus', 'select menu_name as fld, af_row_id as val from sy_mnu order by menu_name', 1);

-- the users screen: objects, pages, controls, page sets, menu and rights
INSERT INTO sy_obj VALUES ('o000000000000001', 'obj_usr', 'sy_usr', ''), ('o000000000000002', 'obj_usr_rol', 'sy_usr_rol', '');
INSERT INTO sy_obj_att (af_row_id, object_id, attrib_id, attrib_seq, data_type, display_type, is_key) VALUES
 ('oa00000000000001', 'o000000000000001', 'user_id', 1, 'varchar', 'TB', 1),
 ('oa00000000000002', 'o000000000000002', 'user_id', 1, 'varchar', 'DD', 1);
INSERT INTO sy_pg VALUES ('c835cefdea0d7518', 'p_usr', 'Users', 'sy_usr', 'obj_usr', 'Users of the application: their sign-in, profile and role.'),
 ('c835cefdea0d7519', 'p_usr_rol', 'User roles', 'sy_usr_rol', 'obj_usr_rol', '');
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_id, control_label, control_html, control_attrib_id, control_seq, is_required, bind_id, input_mask_format) VALUES
 ('pc00000000000001', 'c835cefdea0d7518', 'user_id', 'User ID', 'TB', 'user_id', 1, 1, '', ''),
 ('pc00000000000002', 'c835cefdea0d7518', 'first_name', 'First name', 'TB', 'first_name', 2, 1, '', ''),
 ('pc00000000000003', 'c835cefdea0d7518', 'mid_initial', 'Mid initial', 'TB', 'mid_initial', 3, 0, '', ''),
 ('pc00000000000004', 'c835cefdea0d7518', 'last_name', 'Last name', 'TB', 'last_name', 4, 1, '', ''),
 ('pc00000000000005', 'c835cefdea0d7518', 'email_id', 'E-mail', 'TB', 'email_id', 5, 0, '', ''),
 ('pc00000000000006', 'c835cefdea0d7518', 'home_page_menu', 'Home Page Menu', 'DD', 'home_page_menu', 6, 0, '', ''),
 ('pc00000000000007', 'c835cefdea0d7518', 'country', 'Country', 'DD', 'country', 7, 0, '', ''),
 ('pc00000000000008', 'c835cefdea0d7518', 'time_zone', 'Time Zone', 'DD', 'time_zone', 8, 0, '', ''),
 ('pc00000000000009', 'c835cefdea0d7518', 'currency_id', 'Currency', 'DD', 'currency_id', 9, 0, '', ''),
 ('pc00000000000010', 'c835cefdea0d7518', 'locale', 'Locale', 'DD', 'locale', 10, 0, '', ''),
 ('pc00000000000011', 'c835cefdea0d7518', 'hint_question', 'Hint Question', 'DD', 'hint_question', 11, 0, '', ''),
 ('pc00000000000012', 'c835cefdea0d7518', 'hint_answer', 'Hint Answer', 'TB', 'hint_answer', 12, 0, '', ''),
 ('pc00000000000013', 'c835cefdea0d7518', 'title', 'Title', 'DD', 'title', 13, 0, '', ''),
 ('pc00000000000014', 'c835cefdea0d7518', 'reporting_to', 'Reporting To', 'DD', 'reporting_to', 14, 0, '', ''),
 ('pc00000000000015', 'c835cefdea0d7518', 'theme', 'Theme', 'DD', 'theme', 15, 0, '', ''),
 ('pc00000000000016', 'c835cefdea0d7518', 'custodian_filter', 'Custodian Filter', 'DD', 'custodian_filter', 16, 0, '', ''),
 ('pc00000000000017', 'c835cefdea0d7518', 'default_dashboard', 'Default Dashboard', 'DD', 'default_dashboard', 17, 0, '', ''),
 ('pc00000000000018', 'c835cefdea0d7518', 'active', 'Active', 'CB', 'active', 18, 0, '', ''),
 ('pc00000000000019', 'c835cefdea0d7518', 'password', 'Password', 'PW', 'password', 19, 0, '', ''),
 ('pc00000000000020', 'c835cefdea0d7519', 'user_id', 'User', 'DD', 'user_id', 1, 1, '', ''),
 ('pc00000000000021', 'c835cefdea0d7519', 'role_id', 'User role', 'DD', 'role_id', 2, 1, '', '');
INSERT INTO sy_pgs VALUES ('s000000000000001', 'ps_user', 'Users', 'Images/user.gif'), ('s000000000000002', 'ps_user_rol', 'User roles', '');
INSERT INTO sy_pgs_mem VALUES ('sm00000000000001', 's000000000000001', 'p_usr', 1), ('sm00000000000002', 's000000000000002', 'p_usr_rol', 1);
INSERT INTO sy_mnu VALUES ('m000000000000001', 'mn_users', 'Users', 'ps_user', 'UserWizard.aspx', 1, 'e51e0327224a2eb9');
INSERT INTO sy_rol_acc VALUES ('ra00000000000001', 'b0a0000000000002', 'mn_users', 'ps_user', 1, 1, 1, 1, 1);
