-- The SPS database that Compare ellipses GIMS/SPS reads through the Jet stand-in, made with:
-- sqlite3 '<SPS_DB_PATH>' < stubs/gimapi32/sps.sql
-- Its beams are those of gims.sql; the orientation of DCKN differs from its GIMS ellipse.
CREATE TABLE notice(ntc_id INT PRIMARY KEY, adm TEXT, ntf_rsn TEXT, sat_name TEXT, long_nom SINGLE);
CREATE TABLE geo(ntc_id INT);
CREATE TABLE s_beam(ntc_id INT, emi_rcp TEXT, beam_name TEXT, beamlet INT, bore_long SINGLE, bore_lat SINGLE, maj_axis SINGLE,
    min_axis SINGLE, orient SINGLE, rot_acc SINGLE, pnt_acc SINGLE, pattern TEXT, gain SINGLE, gain_x SINGLE, pattern_id INT);
CREATE TABLE ant_type(pattern_id INT, apl_name TEXT);

INSERT INTO notice VALUES(117500026, 'PNG', 'N', 'PACIFISAT-6', 150.5);
INSERT INTO notice VALUES(112500125, 'D', 'N', 'TESTSAT-125', 12.5);
INSERT INTO geo VALUES(117500026);
INSERT INTO geo VALUES(112500125);
INSERT INTO s_beam VALUES(117500026, 'E', 'SEA_KU', 0, 147, -6.5, 3.1, 2.4, 35, 1, 0.1, 'APEREC015V01', 38, NULL, 1);
INSERT INTO s_beam VALUES(112500125, 'E', 'DCKN', 0, 10, 50, 2, 1.5, 25, 1, 0.1, 'APEREC015V01', 41, NULL, 1);
INSERT INTO ant_type VALUES(1, 'APEREC015V01');
