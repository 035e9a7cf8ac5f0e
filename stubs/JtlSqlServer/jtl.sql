-- The tables of JTL-Wawi's database that RechnungsChecker reads, with a little sample data.
ATTACH DATABASE ':memory:' AS dbo;
CREATE TABLE dbo.tVorlage (kVorlage INTEGER PRIMARY KEY, cName NVARCHAR(255) NOT NULL, nTyp INTEGER NOT NULL);
CREATE TABLE dbo.tRechnung (kRechnung INTEGER PRIMARY KEY, cRechnungsNr NVARCHAR(50) NOT NULL, dErstellt DATETIME NOT NULL, dGeaendert DATETIME NOT NULL);
CREATE TABLE dbo.tgutschrift (kGutschrift INTEGER PRIMARY KEY, cGutschriftNr NVARCHAR(50) NOT NULL, dErstellt DATETIME NOT NULL, dGeaendert DATETIME NOT NULL);
INSERT INTO dbo.tVorlage (kVorlage, cName, nTyp) VALUES (1, 'Rechnung Standard', 1), (2, 'Rechnungskorrektur Standard', 2), (3, 'Rechnung ohne Logo', 1);
INSERT INTO dbo.tRechnung (kRechnung, cRechnungsNr, dErstellt, dGeaendert) VALUES
  (1, 'RE2024-1001', '2024-01-05 10:00:00', '2024-01-05 10:00:00'),
  (2, 'RE2024-1002', '2024-01-09 11:30:00', '2024-01-20 09:00:00'),
  (3, 'RE2024-1004', '2024-01-17 15:45:00', '2024-01-17 15:45:00');
INSERT INTO dbo.tgutschrift (kGutschrift, cGutschriftNr, dErstellt, dGeaendert) VALUES
  (1, 'GU2024-501', '2024-01-12 08:15:00', '2024-01-12 08:15:00');
