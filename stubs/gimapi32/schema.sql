-- The schema of a GIMS database, as gmDBCreate writes it: sqlite3 FILE < stubs/gimapi32/schema.sql makes an empty one.
CREATE TABLE IF NOT EXISTS notice(ntc_id INT PRIMARY KEY, adm TEXT, ntf_rsn TEXT, sat_name TEXT, long_nom SINGLE);
CREATE TABLE IF NOT EXISTS diagram(ntc_id INT, beam_name TEXT, emi_rcp TEXT, co_cross TEXT, area_no TEXT, area_name TEXT,
    diag_type TEXT, method TEXT, data_size INT, data_block BLOB);
CREATE TABLE IF NOT EXISTS ngso_diagram(ntc_id INT, beam_name TEXT, emi_rcp TEXT, diag_no TEXT, seq_no TEXT, diag_type TEXT,
    data_size INT, data_block BLOB);
