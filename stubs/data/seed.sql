-- Stand-in seed data: just enough for every job in shared/jobs.md.
INSERT INTO ADDRESS (ADDRESSKEY, HOUSENUMBER, STREET, CITY, STATE, ZIP) VALUES
	(1, '0', 'System', 'Springfield', 'IL', '62701'),
	(10, '120', 'Maple Ave', 'Springfield', 'IL', '62701'),
	(11, '44', 'Oak St', 'Springfield', 'IL', '62702'),
	(12, '7', 'Birch Ln', 'Springfield', 'IL', '62703'),
	(13, '310', 'Cedar Rd', 'Springfield', 'IL', '62704'),
	(14, '58', 'Elm Ct', 'Springfield', 'IL', '62704');

INSERT INTO ACCOUNT (ACCOUNTKEY, ACCOUNTNUMBER, NAME, ADDRESSKEY, ACCOUNTSTATUS, OCCUPANT, MOVEINDATE, MOVEOUTDATE, MOVEOUTSTATUS, MOVEOUTEXCEPTION, MOVEOUTHOLDREASON) VALUES
	(1, '0000000', 'System account', 1, 'A', 'O', NULL, NULL, 0, NULL, NULL),
	(101, '1001001', 'Jane Carter', 10, 'A', 'T', '2019-03-01', NULL, 0, NULL, NULL),
	(102, '1001002', 'Luis Moreno', 11, 'A', 'O', '2015-06-15', '2027-01-15', 1, NULL, NULL),
	(103, '1001003', 'Priya Shah', 12, 'A', 'T', '2020-09-01', '2027-01-20', 1, NULL, 'Meter access dispute'),
	(104, '1001004', 'Tom Becker', 13, 'A', 'T', '2018-02-01', '2026-11-30', 3, 1, NULL),
	(105, '1001005', 'Ana Silva', 14, 'A', 'O', '2017-05-01', '2026-11-25', 3, 2, 'Unpaid deposit review');
