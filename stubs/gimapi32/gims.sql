-- A GIMS database for the gimapi32.dll stand-in, made with:
-- cat stubs/gimapi32/schema.sql stubs/gimapi32/gims.sql | sqlite3 FILE
-- It serves as the reference database (GIMS_REFDB, and c:\projects\gimsdb_update\grefdb.mdb for gmSetBuffer),
-- as the private test database chosen in the browse dialog, and as <GIMS_DB_PATH>/<GIMS_DB_NAME>.
INSERT INTO notice VALUES(117500026, 'PNG', 'N', 'PACIFISAT-6', 150.5);
INSERT INTO diagram VALUES(117500026, 'SEA_KU', 'E', 'C', '0', '', 'CO', 'CO', 0, 'ELLIPSE -6.5 147 2.4 3.1 35 1 0.1 0 APEREC015V01
BORESIGHT 38 -6.5 147
CONTOUR 35 -4 144 -9 144 -9 150 -4 150');
INSERT INTO diagram VALUES(117500026, 'SEA_KU', 'E', 'C', '0', '', 'GSO', 'CO', 0, 'GSO 140 38 160 30');
INSERT INTO diagram VALUES(117500026, 'SEA_KU', 'E', 'C', '1', 'PNG MAINLAND', 'SA', '', 0, 'REGION PNG MAINLAND');
INSERT INTO diagram VALUES(117500026, 'SEA_KU', 'E', 'C', '2', 'PNG ISLANDS', 'SA', '', 0, 'REGION PNG ISLANDS');

INSERT INTO notice VALUES(112500125, 'D', 'N', 'TESTSAT-125', 12.5);
INSERT INTO diagram VALUES(112500125, 'DCKN', 'E', 'C', '0', '', 'CO', 'CO', 0, 'ELLIPSE 50 10 1.5 2 20 1 0.1 0 APEREC015V01
BORESIGHT 41 50 10
BORESIGHT 39 52 14
CONTOUR 36 48 8 48 12 52 12 52 8
CONTOUR 33 46 6 46 16 54 16 54 6
CONTOUR 30 44 4 44 18 56 18 56 4');

INSERT INTO notice VALUES(121061802, 'SUI', 'N', 'SUISAT-12E', 12);
INSERT INTO diagram VALUES(121061802, 'DOWN', 'E', 'C', '1', 'SUI', 'ES', '', 0, 'POINT 0 32
POINT 1 29
POINT 2 24.5
POINT 10 7
POINT 48 -10');

INSERT INTO notice VALUES(119520001, 'F', 'A', 'NGSO-TEST', 0);
INSERT INTO ngso_diagram VALUES(119520001, 'UP', 'E', '1', '1', 'ESPAT', 0, 'ESPAT 1');
INSERT INTO ngso_diagram VALUES(119520001, 'UP', 'E', '2', '1', 'AGEA', 0, 'AGEA 2');
INSERT INTO ngso_diagram VALUES(119520001, 'DOWN', 'R', '3', '1', 'ESPAT', 0, 'ESPAT 3');
INSERT INTO ngso_diagram VALUES(119520001, 'DOWN', 'R', '4', '1', 'ESPAT', 0, 'ESPAT 4');

UPDATE diagram SET data_block = CAST(data_block AS BLOB), data_size = length(CAST(data_block AS BLOB));
UPDATE ngso_diagram SET data_block = CAST(data_block AS BLOB), data_size = length(CAST(data_block AS BLOB));
