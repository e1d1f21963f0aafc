-- The game's data, read through SQLiteDB: the tables and columns that the scripts read, plain rows.
CREATE TABLE n(i INTEGER);
WITH RECURSIVE c(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM c WHERE i < 96) INSERT INTO n SELECT i FROM c;

CREATE TABLE body(id INTEGER PRIMARY KEY, name TEXT, health INTEGER, def INTEGER, weight INTEGER, maxEn INTEGER, regEn TEXT, opMemory INTEGER, orLimit INTEGER, lockonRange INTEGER, lockonTime TEXT, detail TEXT, detailEn TEXT, ability TEXT, abilityEn TEXT);
INSERT INTO body SELECT i, printf('Body %02d', i), 4000 + i * 100, 10, 400 + i * 5, 150, '1.2', 1, 100, 500, '1.0', printf('Body %02d', i), printf('Body %02d', i), '', '' FROM n WHERE i <= 23;

CREATE TABLE leg(id INTEGER PRIMARY KEY, name TEXT, health INTEGER, def INTEGER, maxWeight INTEGER, normalRun INTEGER, cornering TEXT, acceleration TEXT, detail TEXT, detailEn TEXT, ability TEXT, abilityEn TEXT);
INSERT INTO leg SELECT i, printf('Leg %02d', i), 3000 + i * 100, 10, 1500 + i * 20, 200, '1.1', '1.1', printf('Leg %02d', i), printf('Leg %02d', i), '', '' FROM n WHERE i <= 23;

CREATE TABLE back(id INTEGER PRIMARY KEY, name TEXT, health INTEGER, def INTEGER, weight INTEGER, boostPower INTEGER, boostCoe TEXT, boostUsage TEXT, boostTime TEXT, assistCoe TEXT, detail TEXT, detailEn TEXT, ability TEXT, abilityEn TEXT);
INSERT INTO back SELECT i, printf('Back %02d', i), 2000 + i * 100, 10, 300, 120, '330', '2.0', '3.0', '1.0', printf('Back %02d', i), printf('Back %02d', i), '', '' FROM n WHERE i <= 23;

CREATE TABLE weapon(no INTEGER PRIMARY KEY, name TEXT, type INTEGER, weight INTEGER, atkPower INTEGER, reload TEXT, enUsage TEXT, bulletSpeed INTEGER, bulletSize TEXT, bombDist TEXT, bladeTime TEXT, detail TEXT, detailEn TEXT);
INSERT INTO weapon SELECT i, printf('Weapon %02d', i), (i - 1) / 9 % 7 + 1, CASE WHEN i > 72 THEN 700 ELSE 200 END, 1000, '2.0', '10', 250, '1.0', '0', '0', printf('Weapon %02d', i), printf('Weapon %02d', i) FROM n WHERE i <= 90;

CREATE TABLE subunit(no INTEGER PRIMARY KEY, name TEXT, type INTEGER, useSlot INTEGER, weight INTEGER, atkPower INTEGER, reload TEXT, NofA INTEGER, param2 TEXT, param3 TEXT, param4 TEXT, detail TEXT, detailEn TEXT);
INSERT INTO subunit SELECT i, printf('Assist %02d', i), CASE WHEN i < 20 THEN 10 WHEN i < 29 THEN 20 WHEN i < 38 THEN 30 ELSE 40 END, 1, 100, 1000, '3.0', 3, '50', '100', '10', printf('Assist %02d', i), printf('Assist %02d', i) FROM n WHERE i <= 46;

CREATE TABLE option(id INTEGER PRIMARY KEY, name TEXT, detail TEXT, detailEn TEXT);
INSERT INTO option SELECT i, printf('Option %02d', i), printf('Option %02d', i), printf('Option %02d', i) FROM n WHERE i <= 28;

CREATE TABLE course(id INTEGER PRIMARY KEY, lap INTEGER);
INSERT INTO course SELECT i, 3 FROM n WHERE i <= 12;

CREATE TABLE single(id INTEGER PRIMARY KEY, name TEXT, rank INTEGER, unlockLv INTEGER, require INTEGER, prize INTEGER, exp INTEGER, difficulty INTEGER, map INTEGER, param1 TEXT, drop1 TEXT, drop2 TEXT, drop3 TEXT, drop4 TEXT, drop5 TEXT, rdrop TEXT, detail TEXT, detailEn TEXT);
INSERT INTO single SELECT i, printf('Mission %02d', i), (i - 1) / 8 + 1, (i - 1) % 8 + 1, 0, 1000 + i * 100, 100 + i * 10, (i - 1) / 8 + 1, (i - 1) % 12 + 1, '180',
	printf('b%02d', (i - 1) % 23 + 1), printf('l%02d', (i - 1) % 23 + 1), printf('k%02d', (i - 1) % 23 + 1), printf('w%02d', (i - 1) % 72 + 1), printf('s%02d', (i - 1) % 42 + 1), 'jkr',
	printf('Mission %02d', i), printf('Mission %02d', i) FROM n WHERE i <= 73;

CREATE TABLE mail(id INTEGER PRIMARY KEY, mailFrom TEXT, sendLv INTEGER, require INTEGER, present TEXT, mes TEXT, title TEXT);
INSERT INTO mail SELECT i, 'B.A.S.C.', i, 0, CASE WHEN i % 3 = 0 THEN printf('Present %02d', i) ELSE '' END, printf('Mail %02d', i), printf('Mail %02d', i) FROM n WHERE i <= 39;

CREATE TABLE message(id INTEGER PRIMARY KEY, mes TEXT, mesEn TEXT);
INSERT INTO message SELECT i, printf('Message %02d', i), printf('Message %02d', i) FROM n;

DROP TABLE n;
