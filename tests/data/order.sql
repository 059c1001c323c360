-- A document type: orders (master t_order) with their lines (t_order_line), tax and grand total.
CREATE TABLE t_order (af_row_id TEXT PRIMARY KEY, order_no TEXT, customer TEXT, order_date TEXT, tax_pct NUMERIC,
  tax_amount NUMERIC, grand_total NUMERIC, owner_id TEXT, created_by TEXT, created_at TEXT);
CREATE TABLE t_order_line (af_row_id TEXT PRIMARY KEY, order_id TEXT, item TEXT, qty INTEGER, amount NUMERIC, tax NUMERIC,
  owner_id TEXT, created_by TEXT, created_at TEXT);
INSERT INTO sy_obj VALUES ('o000000000000101', 'obj_order', 't_order', ''), ('o000000000000102', 'obj_order_line', 't_order_line', '');
INSERT INTO sy_obj_att (af_row_id, object_id, attrib_id, attrib_seq, data_type, display_type, is_key) VALUES
 ('oa00000000000101', 'o000000000000101', 'order_no', 1, 'varchar', 'TB', 1),
 ('oa00000000000102', 'o000000000000101', 'customer', 2, 'varchar', 'TB', 0),
 ('oa00000000000103', 'o000000000000101', 'order_date', 3, 'date', 'TB', 0),
 ('oa00000000000104', 'o000000000000101', 'tax_pct', 4, 'decimal', 'TB', 0),
 ('oa00000000000105', 'o000000000000101', 'tax_amount', 5, 'decimal', 'TB', 0),
 ('oa00000000000106', 'o000000000000101', 'grand_total', 6, 'decimal', 'TB', 0),
 ('oa00000000000111', 'o000000000000102', 'order_id', 1, 'varchar', 'HF', 1),
 ('oa00000000000112', 'o000000000000102', 'item', 2, 'varchar', 'TB', 0),
 ('oa00000000000113', 'o000000000000102', 'qty', 3, 'int', 'TB', 0),
 ('oa00000000000114', 'o000000000000102', 'amount', 4, 'decimal', 'TB', 0),
 ('oa00000000000115', 'o000000000000102', 'tax', 5, 'decimal', 'TB', 0);
INSERT INTO sy_pg VALUES ('pg00000000000101', 'p_order', 'Order', 't_order', 'obj_order', ''),
 ('pg00000000000102', 'p_order_line', 'Order lines', 't_order_line', 'obj_order_line', '');
INSERT INTO sy_pg_ctr (af_row_id, page_id, control_id, control_label, control_html, control_attrib_id, control_seq, is_required, bind_id, input_mask_format) VALUES
 ('pc00000000000101', 'pg00000000000101', 'order_no', 'Order No', 'TB', 'order_no', 1, 1, '', ''),
 ('pc00000000000102', 'pg00000000000101', 'customer', 'Customer', 'TB', 'customer', 2, 1, '', ''),
 ('pc00000000000103', 'pg00000000000101', 'order_date', 'Order Date', 'TB', 'order_date', 3, 0, '', ''),
 ('pc00000000000104', 'pg00000000000101', 'tax_pct', 'Tax %', 'TB', 'tax_pct', 4, 0, '', ''),
 ('pc00000000000105', 'pg00000000000101', 'tax_amount', 'Tax', 'TB', 'tax_amount', 5, 0, '', ''),
 ('pc00000000000106', 'pg00000000000101', 'grand_total', 'Grand Total', 'TB', 'grand_total', 6, 0, '', ''),
 ('pc00000000000112', 'pg00000000000102', 'item', 'Item', 'TB', 'item', 1, 0, '', ''),
 ('pc00000000000113', 'pg00000000000102', 'qty', 'Qty', 'TB', 'qty', 2, 0, '', ''),
 ('pc00000000000114', 'pg00000000000102', 'amount', 'Amount', 'TB', 'amount', 3, 0, '', ''),
 ('pc00000000000115', 'pg00000000000102', 'tax', 'Tax', 'TB', 'tax', 4, 0, '', '');
INSERT INTO sy_pgs VALUES ('s000000000000101', 'ps_order', 'Orders', ''), ('s000000000000102', 'ps_order_line', 'Order lines', '');
INSERT INTO sy_pgs_mem VALUES ('sm00000000000101', 's000000000000101', 'p_order', 1), ('sm00000000000102', 's000000000000102', 'p_order_line', 1);
INSERT INTO sy_obj_mas_detail VALUES ('md00000000000101', 'obj_order', 'obj_order_line', 'ps_order_line', 'item');
INSERT INTO sy_tax_fields VALUES ('tx00000000000101', 'pg00000000000101', 'tax_pct', 'tax_amount', 'tax', 'amount');
INSERT INTO sy_trans_doc_grand_total VALUES ('gt00000000000101', 'pg00000000000101', 'grand_total', 'amount', 1);
INSERT INTO sy_mnu VALUES ('m000000000000101', 'mn_orders', 'Orders', 'ps_order', 'TransDoc.aspx', 2, 'e51e0327224a2eb9');
INSERT INTO sy_rol_acc VALUES ('ra00000000000101', 'b0a0000000000003', 'mn_orders', 'ps_order', 1, 1, 1, 1, 0);
