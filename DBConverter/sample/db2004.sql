-- A small DB-2004 source for the converter, in PostgreSQL (the stand-in for the DB-2004 database, read through ODBC):
-- the 15 tables the converter reads, two plants, three machines, three points, OA, FFT (a Values blob of 800
-- little-endian doubles) and two WV records whose Folder_File is <wave>\W0001.dat (a file of 4-byte floats that
-- the caller writes) and <wave>\W0002.dat (left missing on purpose).
-- Run: psql -q -h 127.0.0.1 -p 5439 -U db2004 -d db2004 -v ON_ERROR_STOP=1 -v wave=/tmp/db2004 -f db2004.sql
-- Table names are unquoted (the converter reads "select * from MasterGroup"), column names are quoted so that they
-- keep the names of the DB-2012 columns.
SET client_min_messages = warning;
DROP TABLE IF EXISTS DatabaseVersion, MasterGroup, MasterPlant, MasterEquipment, MasterPoint, MasterMemoEquipment,
  MasterMemoPoint, MeasuredMemoEquipment, MeasuredMemoPoint, MeasuredDataCtrl, MeasuredDataOA, MeasuredDataWV,
  MeasuredDataFFT, UTLPickupDB, UnitSetting;

CREATE TABLE DatabaseVersion ("Version" text);
CREATE TABLE MasterGroup ("GroupID" integer, "GroupName" text, "PointID" bytea);
CREATE TABLE MasterPlant ("PlantID" integer, "PlantName" text, "Editable" integer);
CREATE TABLE MasterEquipment ("MachineID" integer, "MachineName" text, "MachineNo" text, "PlantID" integer,
  "MachineMemo1 Label" integer, "MachineMemo2 Label" integer, "MachineMemo3 Label" integer,
  "MachineMemo4 Label" integer, "MachineMemo5 Label" integer, "PointIDs" bytea, "Editable" integer);
CREATE TABLE MasterPoint ("PointID" integer, "PointName" text, "PointNo" text, "MachineID" integer, "Direction" text,
  "PointMemo1 Label" integer, "PointMemo2 Label" integer, "PointMemo3 Label" integer,
  "PointMemo4 Label" integer, "PointMemo5 Label" integer, "Editable" integer);
CREATE TABLE MasterMemoEquipment ("MachineMemoLabelID" integer, "MemoLabel" text);
CREATE TABLE MasterMemoPoint ("PointMemoLabelID" integer, "MemoLabel" text);
CREATE TABLE MeasuredMemoEquipment ("MachineMemoID" integer, "MachineID" integer, "DateTime" timestamp,
  "Memo1" text, "Memo2" text, "Memo3" text, "Memo4" text, "Memo5" text, "Memo6" text);
CREATE TABLE MeasuredMemoPoint ("PointMemoID" integer, "PointID" integer, "DateTime" timestamp,
  "Memo1" text, "Memo2" text, "Memo3" text, "Memo4" text, "Memo5" text, "Memo6" text);
CREATE TABLE MeasuredDataCtrl ("DataNo" integer, "DateTime" timestamp, "MeasureKind" text, "DataID" integer,
  "Mode" text, "PlantName" text, "MachineName" text, "MachineNo" text, "PointName" text, "PointNo" text,
  "Direction" text);
CREATE TABLE MeasuredDataOA ("OADataID" integer, "DateTime" timestamp, "PointID" integer, "PickupTypeID" integer,
  "PickupSensitivity" double precision, "UnitSetting" integer, "Range" text, "TimeConst" double precision,
  "Average" text, "AverageTimes" integer, "Remark" text, "SingleMeas" integer, "SingleMode" integer,
  "A_Rms" real, "A_Peak" real, "A_CF" real, "V_Rms" real, "V_Peak" real, "V_CF" real,
  "D_Rms" real, "D_Peak" real, "D_CF" real, "E1_Rms" real, "E1_Peak" real, "E1_CF" real,
  "E2_Rms" real, "E2_Peak" real, "E2_CF" real, "E3_Rms" real, "E3_Peak" real, "E3_CF" real,
  "E4_Rms" real, "E4_Peak" real, "E4_CF" real);
CREATE TABLE MeasuredDataWV ("WVDataID" integer, "DateTime" timestamp, "PointID" integer, "PickupTypeID" integer,
  "PickupSensitivity" double precision, "UnitSetting" integer, "Mode" text, "Sampling" integer,
  "MemSamplingNum" integer, "Range" text, "TimeConst" double precision, "Time" double precision, "Trigger" text,
  "TriggerLevel" integer, "TriggerDelay" integer, "Remark" text, "Folder_File" text);
CREATE TABLE MeasuredDataFFT ("FFTDataID" smallint, "DateTime" timestamp, "PointID" integer, "PickupTypeID" integer,
  "PickupSensitivity" double precision, "UnitSetting" integer, "Mode" text, "Sampling" integer, "Range" text,
  "TimeConst" double precision, "Time" double precision, "Frequency" integer, "Line" integer, "Average" text,
  "AverageTimes" integer, "WindowType" integer, "Trigger" text, "TriggerLevel" integer, "TriggerDelay" integer,
  "Remark" text, "Values" bytea);
CREATE TABLE UTLPickupDB ("PickupTypeID" integer, "PickupName" text);
CREATE TABLE UnitSetting ("UnitSetting" integer);

INSERT INTO DatabaseVersion VALUES ('2004');
-- int32 little-endian point IDs ending with 0
INSERT INTO MasterGroup VALUES (1, 'Route 1', '\x01000000020000000300000000000000');
INSERT INTO MasterPlant VALUES (1, 'Plant A', 0), (2, 'Plant B', 0);
-- PointIDs: 36 int32 little-endian, unused slots 0; Editable NULL as in DB-2004
INSERT INTO MasterEquipment VALUES
  (1, 'Pump 1', 'P-001', 1, 1, 2, 3, 4, 5, decode('0100000002000000' || repeat('00', 136), 'hex'), NULL),
  (2, 'Pump 2', 'P-002', 1, 1, 2, 3, 4, 5, decode(repeat('00', 144), 'hex'), NULL),
  (3, 'Fan 1', 'F-001', 2, 1, 2, 3, 4, 5, decode('03000000' || repeat('00', 140), 'hex'), 0);
INSERT INTO MasterPoint VALUES
  (1, 'Motor DE', '1', 1, 'H', 1, 2, 3, 4, 5, 0),
  (2, 'Motor NDE', '2', 1, 'V', 1, 2, 3, 4, 5, 0),
  (3, 'Bearing', '1', 3, 'A', 1, 2, 3, 4, 5, 0);
INSERT INTO MasterMemoEquipment VALUES (1, 'Noise'), (2, 'Temperature'), (3, 'Leak'), (4, 'Belt'), (5, 'Other');
INSERT INTO MasterMemoPoint VALUES (1, 'Noise'), (2, 'Temperature'), (3, 'Loose'), (4, 'Oil'), (5, 'Other');
INSERT INTO MeasuredMemoEquipment VALUES (1, 1, '2004-05-01 08:30:00', 'quiet', '40', '', '', '', 'checked');
INSERT INTO MeasuredMemoPoint VALUES (1, 1, '2004-05-01 08:30:00', 'normal', '41', '', '', '', 'checked');
INSERT INTO MeasuredDataOA VALUES
  (1, '2004-05-01 08:30:15', 1, 1, 10.0, 0, 'AUTO', 1.0, 'OFF', 1, 'first', NULL, 0,
   1.0, 1.4, 1.4, 2.0, 2.8, 1.4, 30.0, 42.0, 1.4, 0.1, 0.2, 2.0, 0.1, 0.2, 2.0, 0.1, 0.2, 2.0, 0.1, 0.2, 2.0),
  (2, '2004-06-01 08:30:15', 1, 1, 10.0, 0, 'AUTO', 1.0, 'OFF', 1, 'second', 1, 0,
   1.5, 2.1, 1.4, 2.5, 3.5, 1.4, 35.0, 49.0, 1.4, 0.2, 0.4, 2.0, 0.2, 0.4, 2.0, 0.2, 0.4, 2.0, 0.2, 0.4, 2.0);
INSERT INTO MeasuredDataWV VALUES
  (1, '2004-05-01 08:30:20', 1, 1, 10.0, 0, 'A', 1000, 1024, 'AUTO', 1.0, 1024000, 'FREE', 0, 0, 'wave',
   :'wave' || '\W0001.dat'),
  (2, '2004-05-01 08:30:40', 1, 1, 10.0, 0, 'A', 1000, 1024, 'AUTO', 1.0, 1024000, 'FREE', 0, 0, 'no file',
   :'wave' || '\W0002.dat');
-- Values: 800 doubles (Line 1024 / 1.28), little-endian: 1.0 everywhere, 10.0 in bin 100
INSERT INTO MeasuredDataFFT VALUES
  (1, '2004-05-01 08:30:30', 1, 1, 10.0, 0, 'A', 2560, 'AUTO', 1.0, 400000, 1000, 1024, 'OFF', 1, 1, 'FREE', 0, 0,
   'spectrum', decode(repeat('000000000000f03f', 100) || '0000000000002440' || repeat('000000000000f03f', 699), 'hex'));
INSERT INTO UTLPickupDB VALUES (1, 'Accelerometer');
INSERT INTO UnitSetting VALUES (0);
