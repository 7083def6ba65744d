-- Stand-in seed data: just enough to try every applet (README.md). Dates the applets compare with today count from the day
-- the database is made (spaced as when written, on 2026-12-10); dates that need only lie far in the past are fixed.
-- Account 101 moves out (Maple Ave: a metered water service, a refuse service with quantity and garbage items, a
-- sewer service with a field); 102 has a pending move-out with open and resolved requests; 103 has a pending move-out
-- on administrative hold; 104, 105 and 106 hit a move-out exception (the to-do list). Addresses 20 (with services
-- and alerts; Willow Lettings owns it, so a tenant may move in) and 21 (none) are in the area to move to.
INSERT INTO ADDRESS (ADDRESSKEY, HOUSENUMBER, STREET, SUFFIX, SUBDESIGNATION, CITY, STATE, ZIP) VALUES
	(1, '0', 'System', NULL, NULL, 'Springfield', 'IL', '62701'),
	(10, '120', 'Maple Ave', NULL, NULL, 'Springfield', 'IL', '62701'),
	(11, '44', 'Oak St', NULL, NULL, 'Springfield', 'IL', '62702'),
	(12, '7', 'Birch Ln', NULL, NULL, 'Springfield', 'IL', '62703'),
	(13, '310', 'Cedar Rd', NULL, NULL, 'Springfield', 'IL', '62704'),
	(14, '58', 'Elm Ct', NULL, NULL, 'Springfield', 'IL', '62704'),
	(15, '9', 'Poplar St', NULL, 'Apt 2', 'Springfield', 'IL', '62702'),
	(20, '15', 'Willow Way', NULL, NULL, 'Springfield', 'IL', '62703'),
	(21, '402', 'Aspen Dr', NULL, 'Unit 4', 'Springfield', 'IL', '62704');

INSERT INTO IDENTITY (IDENTITYKEY, FULLNAME) VALUES
	(1, 'System'), (201, 'Jane Carter'), (202, 'Luis Moreno'), (203, 'Priya Shah'), (204, 'Tom Becker'), (205, 'Ana Silva'),
	(206, 'Grace Lee'), (210, 'Helen Ortiz'), (211, 'Willow Lettings');

INSERT INTO EMPLOYEE (EMPLOYEEID, NAME) VALUES (1, 'Billing Clerk'), (7, 'Dana Fields');

INSERT INTO ACCOUNT (ACCOUNTKEY, ACCOUNTNUMBER, NAME, ADDRESSKEY, ACCOUNTSTATUS, OCCUPANT, MOVEINDATE, MOVEOUTDATE, MOVEOUTSTATUS, MOVEOUTEXCEPTION,
		MOVEOUTHOLDREASON, MOVEOUTHOLDCODE, MOVEOUTHOLDDATE, MOVEOUTHOLDBY, IDENTITYKEY, CUSTOMER, BUSINESSTYPE, HASFINALBILL) VALUES
	(1, '0000000', 'System account', 1, 'A', 'OWNER', NULL, NULL, 0, NULL, NULL, NULL, NULL, NULL, 1, 'System', NULL, 0),
	(101, '1001001', 'Jane Carter', 10, 'A', 'TENANT', '2019-03-01', NULL, 0, NULL, NULL, NULL, NULL, NULL, 201, 'Jane Carter', 'RES', 0),
	(102, '1001002', 'Luis Moreno', 11, 'A', 'OWNER', '2015-06-15', date('now', 'localtime', '+36 days'), 1, NULL, NULL, NULL, NULL, NULL, 202, 'Luis Moreno', 'RES', 0),
	(103, '1001003', 'Priya Shah', 12, 'A', 'TENANT', '2020-09-01', date('now', 'localtime', '+41 days'), 1, 2, 'Meter access dispute', 'MAD', date('now', 'localtime', '-9 days'), 7, 203, 'Priya Shah', 'RES', 0),
	(104, '1001004', 'Tom Becker', 13, 'A', 'TENANT', '2018-02-01', date('now', 'localtime', '-10 days'), 3, 1, NULL, NULL, NULL, NULL, 204, 'Tom Becker', 'RES', 0),
	(105, '1001005', 'Ana Silva', 14, 'A', 'OWNER', '2017-05-01', date('now', 'localtime', '-15 days'), 3, 2, 'Unpaid deposit review', 'UDR', date('now', 'localtime', '-14 days'), 7, 205, 'Ana Silva', 'RES', 0),
	(106, '1001006', 'Grace Lee', 15, 'A', 'TENANT', '2021-04-01', date('now', 'localtime', '-8 days'), 3, 3, NULL, NULL, NULL, NULL, 206, 'Grace Lee', 'RES', 0),
	(110, '1001010', 'Helen Ortiz', 20, 'F', 'OWNER', '2012-01-10', '2026-10-31', 2, NULL, NULL, NULL, NULL, NULL, 210, 'Helen Ortiz', 'RES', 1),
	(111, '1001011', 'Willow Lettings', 20, 'A', 'OWNER', '2026-11-01', NULL, 0, NULL, NULL, NULL, NULL, NULL, 211, 'Willow Lettings', 'RES', 0);

INSERT INTO CONTACT (CONTACTKEY, IDENTITYKEY, CONTACTTYPE, ADDRESSLINE1, ADDRESSLINE2, CITY, STATE, POSTALCODE, COUNTRY, DAYPHONE, EVENINGPHONE,
		MOBILENUMBER, EMAILADDRESS, SEASONALADDRESSLINE1, SEASONALCITY, SEASONALSTATE, SEASONALPOSTALCODE, SEASONALDAYPHONE, SEASONALEFFECTIVEFROM, SEASONALEFFECTIVETO) VALUES
	(301, 201, 'PRIMARY', '120 Maple Ave', NULL, 'Springfield', 'IL', '62701', 'USA', '217-555-0101', '217-555-0111', '217-555-0121', 'jane.carter@example.com', NULL, NULL, NULL, NULL, NULL, NULL, NULL),
	(302, 202, 'PRIMARY', '44 Oak St', NULL, 'Springfield', 'IL', '62702', 'USA', '217-555-0102', '217-555-0112', NULL, 'luis.moreno@example.com', '12 Gulf Blvd', 'Naples', 'FL', '34102', '239-555-0102', date('now', 'localtime', '+26 days'), date('now', 'localtime', '+111 days')),
	(303, 203, 'PRIMARY', '7 Birch Ln', NULL, 'Springfield', 'IL', '62703', 'USA', '217-555-0103', NULL, NULL, 'priya.shah@example.com', NULL, NULL, NULL, NULL, NULL, NULL, NULL),
	(304, 204, 'PRIMARY', '310 Cedar Rd', NULL, 'Springfield', 'IL', '62704', 'USA', '217-555-0104', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
	(305, 205, 'PRIMARY', '58 Elm Ct', NULL, 'Springfield', 'IL', '62704', 'USA', '217-555-0105', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
	(306, 206, 'PRIMARY', '9 Poplar St', 'Apt 2', 'Springfield', 'IL', '62702', 'USA', '217-555-0106', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL),
	(310, 210, 'PRIMARY', '15 Willow Way', NULL, 'Springfield', 'IL', '62703', 'USA', '217-555-0110', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL);

INSERT INTO ACCOUNTCONTACT (ACCOUNTCONTACTKEY, ACCOUNTKEY, CONTACTKEY) VALUES
	(401, 101, 301), (402, 102, 302), (403, 103, 303), (404, 104, 304), (405, 105, 305), (406, 106, 306), (410, 110, 310);

-- Knowledge base: text entries and a web address.
INSERT INTO KNOWLEDGEBASE (KNOWLEDGEBASEKEY, TITLE, TYPE, ATTACHEDDATA, TEXT) VALUES
	(501, 'Moving out', 0, NULL, 'When you move out, we read your meter on the move-out date and send the final bill to the forwarding address you give us.'),
	(502, 'Staying in the area', 0, NULL, 'If you are moving within our service area, we can start service at your new address on your move-in date.'),
	(503, 'Service area map', 1, 'http://www.example.com/service-area', NULL),
	(504, 'Refuse collection', 0, NULL, 'Carts are collected weekly. Extra carts are billed per cart each month.'),
	(505, 'Changing a move-out', 0, NULL, 'A new move-out date reschedules the final meter read and the stop of each service.'),
	(506, 'Cancelling a move-out', 0, NULL, 'Cancelling a move-out cancels the pending stop requests; services continue as before.'),
	(507, 'Sewer billing', 0, NULL, 'Sewer is billed on your winter average water use.');

-- Service fields: the sewer billing basis, chosen with radio options.
INSERT INTO SERVICEFIELD (SERVICEFIELDKEY, MOVEINPROMPT, MOVEOUTNOTES) VALUES
	(1, NULL, NULL),
	(601, 'How is sewer billed?', 'Sewer stops with the water service.');

INSERT INTO SERVICEFIELDRBOPTION (SERVICEFIELDRBOPTIONKEY, SERVICEFIELDKEY, OPTIONTEXT, VALUE, ISDEFAULT, DISPLAYORDER) VALUES
	(611, 601, 'Winter average', 1, 1, 1),
	(612, 601, 'Metered', 2, 0, 2);

-- Service options: AVAILABILITY 1 provided, 2 optional; ASSETTYPE 1 meter, 4 refuse, 5 recycling.
INSERT INTO SERVICEOPTIONS (SERVICEOPTIONSKEY, SERVICE, AVAILABILITY, ASSETTYPE, TITLEBARCOLOR, MOVEINNOTES, MOVEOUTNOTES, MOVEINREQUESTTEXT, MOVEOUTREQUESTTEXT,
		MOVEOUTREQUESTTYPE, MOVEOUTWOACTIVITY, MOVEINREQUESTTYPE, MOVEINWOACTIVITY, MOVEINKNOWLEDGEBASE, MOVEOUTKNOWLEDGEBASE, ISMOVEOUTREQUESTDIFFERENTFROMMOVEIN,
		MOVEINSRWOCONDITIONFORMULA, MOVEOUTSRWOCONDITIONFORMULA, SERVICEFIELD1, SERVICEFIELD2, SERVICEFIELD3) VALUES
	(701, 'Water', 1, 1, 1, 'Water starts with a meter read on your move-in date.', 'We read the water meter on your move-out date.',
		'Start water: read meter', 'Final water meter read', 10, NULL, 11, NULL, 501, 501, 1, NULL, 2, 1, 1, 1),
	(702, 'Refuse', 1, 4, 2, 'Carts are delivered within a week of your move-in date.', 'Leave your carts at the curb on your move-out date.',
		'Deliver refuse carts', 'Collect refuse carts', NULL, 20, NULL, 21, 504, 504, 0, NULL, NULL, 1, 1, 1),
	(703, 'Sewer', 1, 0, 3, NULL, 'Sewer stops with the water service.', NULL, NULL, NULL, NULL, NULL, NULL, 507, 507, 0, NULL, NULL, 601, 1, 1),
	(704, 'Recycling', 2, 5, 0, 'Recycling carts are collected every other week.', 'Leave your recycling cart at the curb.',
		'Deliver recycling cart', 'Collect recycling cart', NULL, 30, NULL, 31, 504, 504, 0, NULL, NULL, 1, 1, 1),
	(705, 'Yard waste', 2, 0, 0, 'Yard waste is collected April to November.', NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, NULL, 0, NULL, NULL, 1, 1, 1);

INSERT INTO ADDRESSSERVICE (ADDRESSSERVICEKEY, ADDRESSKEY, SERVICEOPTIONSKEY, MOVEININSTRUCTIONS, SERVICEFIELD1VALUE) VALUES
	(801, 10, 701, NULL, NULL), (802, 10, 702, NULL, NULL), (803, 10, 703, NULL, 1),
	(811, 11, 701, NULL, NULL), (812, 11, 702, NULL, NULL),
	(821, 12, 701, NULL, NULL),
	(831, 13, 701, NULL, NULL), (841, 14, 701, NULL, NULL), (851, 15, 701, NULL, NULL),
	(861, 20, 701, 'The meter is in the basement; leave access on the move-in date.', NULL),
	(862, 20, 702, 'Carts are kept at the side of the garage.', NULL),
	(863, 20, 704, NULL, NULL),
	(864, 20, 705, NULL, NULL);

INSERT INTO ADDRESSSERVICEPOSITION (ADDRESSSERVICEPOSITIONKEY, ADDRESSSERVICEKEY, POSITION, ASSETTYPE, ADDRESSKEY, CONSUMPTIONPERCENTAGE, ISSUBTRACTIVE) VALUES
	(871, 801, 1, 1, 10, 100, 0), (872, 811, 1, 1, 11, 100, 0), (873, 821, 1, 1, 12, 100, 0), (874, 861, 1, 1, 20, 100, 0);

INSERT INTO ACCOUNTSERVICE (ACCOUNTSERVICEKEY, ACCOUNTKEY, ADDRESSSERVICEKEY, SERVICEOPTIONSKEY, STARTDATETIME, STOPDATETIME, SERVICEFIELD1VALUE) VALUES
	(901, 101, 801, 701, '2019-03-01', NULL, NULL),
	(902, 101, 802, 702, '2019-03-01', NULL, NULL),
	(903, 101, 803, 703, '2019-03-01', NULL, 1),
	(911, 102, 811, 701, '2015-06-15', date('now', 'localtime', '+36 days'), NULL),
	(912, 102, 812, 702, '2015-06-15', date('now', 'localtime', '+36 days'), NULL),
	(921, 103, 821, 701, '2020-09-01', date('now', 'localtime', '+41 days'), NULL),
	(931, 104, 831, 701, '2018-02-01', NULL, NULL),
	(941, 105, 841, 701, '2017-05-01', NULL, NULL),
	(951, 106, 851, 701, '2021-04-01', NULL, NULL),
	(961, 110, 861, 701, '2012-01-10', '2026-10-31', NULL);

INSERT INTO ACCOUNTSERVICEPOSITION (ACCOUNTSERVICEPOSITIONKEY, ACCOUNTSERVICEKEY, POSITION, ASSETTYPE, ADDRESSKEY, CONSUMPTIONPERCENTAGE, ISSUBTRACTIVE) VALUES
	(971, 901, 1, 1, 10, 100, 0), (972, 911, 1, 1, 11, 100, 0), (973, 921, 1, 1, 12, 100, 0);

INSERT INTO ASSET (ASSETKEY, ADDRESSKEY, POSITION, ASSETTYPE, DESCRIPTION, CANESTIMATE) VALUES
	(1001, 10, 1, 1, 'Water meter M-1001', 1), (1002, 11, 1, 1, 'Water meter M-1002', 1), (1003, 12, 1, 1, 'Water meter M-1003', 0),
	(1004, 20, 1, 1, 'Water meter M-1004', 1);

INSERT INTO READING (READINGKEY, ADDRESSKEY, POSITION, READINGDATE, VALUE, ISMOVEOUT) VALUES
	(1101, 10, 1, '2026-11-15', 48210, 0), (1102, 11, 1, '2026-11-15', 91544, 0);

-- Quantity and garbage fields of the refuse and recycling options: PROMPTTYPE 0 text links, 1 radio buttons, 2 numeric.
INSERT INTO QUANTITYFIELD (QUANTITYFIELDKEY, SERVICEOPTIONSKEY, PROMPTTYPE, MOVEINPROMPT, MOVEOUTNOTES, MINIMUMQUANTITY, MAXIMUMQUANTITY, ISSHOWMINMAXRANGE,
		INCREMENTLINKTEXT, DECREMENTLINKTEXT, POSTINCREMENTLINKTEXT, TOTALFIELDTEXT, DISPLAYORDER) VALUES
	(1201, 702, 0, 'Choose your refuse carts', 'Carts stay with the address.', 1, 3, 1, 'Add a cart', 'Remove a cart', 'added', 'Total carts', 1),
	(1202, 704, 1, 'Choose your recycling cart', NULL, 1, 1, 0, 'Add', 'Remove', 'added', NULL, 1);

INSERT INTO QUANTITYITEM (QUANTITYITEMKEY, QUANTITYFIELDKEY, TITLE, RADIOBUTTONTEXT, NUMERICFIELDTEXT, INCREMENTLINKTEXT, POSTINCREMENTLINKTEXT,
		MINIMUMQUANTITY, MAXIMUMQUANTITY, ISDEFAULT, DISPLAYORDER) VALUES
	(1211, 1201, '64 gallon cart', '64 gallon cart', '64 gallon carts', 'Add a 64 gallon cart', 'more 64 gallon carts', 0, 2, 1, 1),
	(1212, 1201, '96 gallon cart', '96 gallon cart', '96 gallon carts', 'Add a 96 gallon cart', 'more 96 gallon carts', 0, 1, 0, 2),
	(1221, 1202, 'Recycling cart', 'Recycling cart', 'Recycling carts', 'Add a recycling cart', 'more recycling carts', 0, 1, 1, 1);

INSERT INTO GARBAGEFIELD (GARBAGEFIELDKEY, SERVICEOPTIONSKEY, PROMPTTYPE, MOVEINPROMPT, MOVEOUTNOTES, PICKUPTEXT, MINIMUMQUANTITY, MAXIMUMQUANTITY, ISSHOWMINMAXRANGE,
		INCREMENTLINKTEXT, DECREMENTLINKTEXT, POSTINCREMENTLINKTEXT, TOTALFIELDTEXT, DISPLAYORDER) VALUES
	(1301, 702, 2, 'Bulk item pickups per year', 'Unused pickups do not carry over.', 'Pickup day: [DAY]', 0, 4, 1, 'Add a pickup', 'Remove a pickup', 'added', 'Total pickups', 1);

INSERT INTO GARBAGEITEM (GARBAGEITEMKEY, GARBAGEFIELDKEY, DESCRIPTION, RADIOBUTTONTEXT, NUMERICFIELDTEXT, INCREMENTLINKTEXT, POSTINCREMENTLINKTEXT,
		MINIMUMQUANTITY, MAXIMUMQUANTITY, ISDEFAULT, DISPLAYORDER) VALUES
	(1311, 1301, 'Bulk item pickup', 'Bulk item pickup', 'Bulk pickups', 'Add a pickup', 'more pickups', 0, 4, 1, 1);

INSERT INTO ACCOUNTQUANTITYFIELD (ACCOUNTQUANTITYFIELDKEY, ACCOUNTSERVICEKEY, QUANTITYFIELDKEY, QUANTITYITEMKEY, QUANTITY) VALUES
	(1401, 902, 1201, 1211, 1), (1402, 912, 1201, 1212, 1);

INSERT INTO ACCOUNTGARBAGEFIELD (ACCOUNTGARBAGEFIELDKEY, ACCOUNTSERVICEKEY, GARBAGEFIELDKEY, GARBAGEITEMKEY, QUANTITY) VALUES
	(1451, 902, 1301, 1311, 2);

-- Help links. HELPLINE for MOVEOUT: 0 move-out help, 1 instructions, 2 staying in area, 3 yes (field move-out help),
-- 6 provided services, 7 optional services, 8 confirm contact, 10 account preferences, 12 modify contact,
-- 13 modify services, 14 cancel services. MOVEIN: 0 add occupant prompt.
INSERT INTO HELP (HELPKEY, KIND, OWNERKEY, HELPLINE, HELPLINKTEXT, KNOWLEDGEBASEKEY, DISPLAYORDER) VALUES
	(1501, 'MOVEOUT', NULL, 0, 'What happens when I move out?', 501, 1),
	(1502, 'MOVEOUT', NULL, 2, 'Our service area', 503, 1),
	(1503, 'MOVEOUT', NULL, 2, 'Moving within the area', 502, 2),
	(1504, 'MOVEOUT', NULL, 1, 'Move-out instructions', 501, 1),
	(1505, 'MOVEOUT', NULL, 6, 'About provided services', 504, 1),
	(1506, 'MOVEOUT', NULL, 7, 'About optional services', 504, 1),
	(1507, 'MOVEOUT', NULL, 8, 'Why confirm my contact details?', 501, 1),
	(1508, 'MOVEOUT', NULL, 12, 'Changing contact details', 505, 1),
	(1509, 'MOVEOUT', NULL, 13, 'How a new date changes your services', 505, 1),
	(1510, 'MOVEOUT', NULL, 14, 'What cancelling does', 506, 1),
	(1511, 'MOVEOUT', NULL, 10, 'Account preferences', 501, 1),
	(1521, 'MOVEIN', NULL, 0, 'Owner or tenant?', 502, 1),
	(1531, 'SERVICEFIELD', 601, NULL, 'How sewer is billed', 507, 1),
	(1532, 'SERVICEFIELDMOVEOUT', 601, 3, 'Sewer at move-out', 507, 1),
	(1533, 'SERVICEFIELDRBOPTION', 611, NULL, 'Winter average', 507, 1),
	(1541, 'QUANTITYFIELD', 1201, NULL, 'Cart sizes', 504, 1),
	(1542, 'QUANTITYFIELDMOVEOUT', 1201, 3, 'Carts at move-out', 504, 1),
	(1543, 'QUANTITYITEM', 1211, NULL, 'The 64 gallon cart', 504, 1),
	(1551, 'GARBAGEFIELD', 1301, NULL, 'Bulk pickups', 504, 1),
	(1552, 'GARBAGEFIELDMOVEOUT', 1301, 3, 'Bulk pickups at move-out', 504, 1),
	(1553, 'GARBAGEITEM', 1311, NULL, 'What counts as a bulk item', 504, 1);

INSERT INTO MOVEOUTSETUP (MOVEOUTSETUPKEY, MOVEOUTDATEPROMPT, STAYINAREAPROMPT, STAYINAREADEFAULT, MOVETOADDRESSPROMPT, CREATEACCOUNTPROMPT, CREATEACCOUNTDEFAULT,
		MOVEINDATEPROMPT, COPYCONTACTSPROMPT, COPYCONTACTSDEFAULT, FORWARDINGINFORMATIONPROMPT, DIRECTDEBITPROMPT, CONFIRMATIONMESSAGE,
		SHOWMOVEINADDRESSALERTS, SHOWCONFIRMCONTACTINFORMATIONSECTION, NEWSERVICEFLAG, MOVEOUTSERVICEINSTRUCTIONFLAG,
		MOVEOUTINSTRUCTIONSSECTIONORDER, NEWACCOUNTSERVICESSECTIONORDER, FORWARDINGINFORMATIONSECTIONORDER, FOWARDINGCONTACTSECTIONORDER,
		CONFIRMCONTACTSECTIONORDER, ACCOUNTPREFERENCESSECTIONORDER, MODIFYMOVEOUTCONTACTSECTIONORDER, MODIFYSERVICESSECTIONORDER,
		MODIFYMAXINTERVALFORNEWREQUESTS, MODIFYCONFIRMATIONMESSAGE, CANCELCONFIRMCONTACTSECTIONORDER, CANCELSERVICESSECTIONORDER, CANCELCONFIRMATIONMESSAGE) VALUES
	(1, 'Move-out date', 'Is the customer staying in the service area?', 0, 'Where is the customer moving to?',
		'Start service at [ADDRESS] for the customer?', 1, 'Move-in date', 'Copy the contacts to the new account?', 1,
		'Where should the final bill go?', 'Pay the new account by direct debit?', 'The move-out has been scheduled.',
		1, 1, 1, 1, 1, 2, 3, 4, 5, 6, 1, 2, 30, 'The move-out has been changed.', 1, 2, 'The move-out has been cancelled.');

INSERT INTO MOVEINSETUP (MOVEINSETUPKEY, MOVEINDATEPROMPT, OCCUPANTPROMPT, SECONDOWNERMESSAGE, SECONDTENANTMESSAGE, TENANTNOOWNERMESSAGE) VALUES
	(1, 'Move-in date', 'Will the customer be the owner or a tenant?', 'There is already an owner account at this address.',
		'There is already a tenant account at this address.', 'There is no owner account at this address for the tenant.');

INSERT INTO ADDRESSALERT (ADDRESSALERTKEY, ADDRESSKEY, TEXT, EFFECTIVEDATE, EXPIREDATE) VALUES
	(1601, 20, 'Dog on premises: call ahead before a meter read.', '2024-01-01', NULL),
	(1602, 20, 'Meter is inside the basement.', '2023-06-01', NULL),
	(1603, 20, 'Road work on Willow Way.', '2025-03-01', '2025-05-01');

-- Requests of the pending move-outs: 102's water stop is open (service request, scheduled in the past) and its old cart delivery done
-- (work order completed); its refuse cart collection is open (work order). 103's final read is open.
INSERT INTO SERVICEREQUEST (SERVICEREQUESTNUMBER, ACCOUNTKEY, ADDRESSKEY, ASSETKEY, ACCOUNTSERVICEKEY, REQUESTTYPEKEY, KIND, DESCRIPTION, ASSIGNEDTO, STATUS,
		SCHEDULEDSTARTDATETIME, RESOLVEDDATETIME, ISRESOLVED) VALUES
	(5001, 102, 11, 1002, 911, 10, 'STOP', 'Final water meter read', 'Meter crew 2', 'OPEN', date('now', 'localtime', '-9 days'), NULL, 0),
	(5002, 102, 11, 1002, 911, 10, 'STOP', 'Meter read for billing review', 'Meter crew 1', 'RESOLVED', '2026-06-10', '2026-06-10', 1),
	(5003, 103, 12, 1003, 921, 10, 'STOP', 'Final water meter read', 'Meter crew 2', 'OPEN', date('now', 'localtime', '+41 days'), NULL, 0);

INSERT INTO WORKORDER (WORKORDERNUMBER, ACCOUNTKEY, ADDRESSKEY, ASSETKEY, ACCOUNTSERVICEKEY, ACTIVITYDEFINITIONKEY, KIND, DESCRIPTION, ASSIGNEDTO, STATUS,
		SCHEDULEDDATETIME, COMPLETEDDATETIME, ISCOMPLETED) VALUES
	(6001, 102, 11, NULL, 912, 20, 'STOP', 'Collect refuse carts', 'Sanitation route 1', 'OPEN', date('now', 'localtime', '+36 days'), NULL, 0),
	(6002, 102, 11, NULL, 912, 20, 'STOP', 'Swap damaged cart', 'Sanitation route 1', 'RESOLVED', '2025-09-02', '2025-09-03', 1);

INSERT INTO SENDBILLTO (SENDBILLTOKEY, ACCOUNTKEY, CONTACTKEY, SENDTOLINE1, SENDTOLINE2, ADDRESSLINE1, ADDRESSLINE2, CITY, STATE, POSTALCODE, COUNTRY, ISCURRENT) VALUES
	(1701, 102, 302, 'Luis Moreno', NULL, 'PO Box 881', NULL, 'Springfield', 'IL', '62705', 'USA', 1);

INSERT INTO ACCOUNTDIRECTDEBIT (ACCOUNTDIRECTDEBITKEY, ACCOUNTKEY, TRANSMITDATE, BANKROUTINGNUMBER, BANKACCOUNTNUMBER, ACCOUNTHOLDER, CYCLEDAY) VALUES
	(1801, 101, '2026-11-20', '071000013', '000123456789', 'Jane Carter', 15);

INSERT INTO DIRECTDEBITSETUP (DIRECTDEBITSETUPKEY, DIRECTDEBITCYCLE1DAY, DIRECTDEBITCYCLE2DAY, DIRECTDEBITCYCLE3DAY, DIRECTDEBITCYCLE4DAY) VALUES (1, 1, 8, 15, 22);

INSERT INTO DONATIONSETUP (DONATIONSETUPKEY, DONATIONAMOUNT) VALUES (1, 2.00);

INSERT INTO FEATURESWITCH (SWITCHTYPE, ISACTIVATED) VALUES (1, 1);

INSERT INTO LINEITEMSETUP (LINEITEMSETUPKEY, DESCRIPTION, ISINITIALDEPOSIT, DEFAULTQUANTITY, RATE, UNITOFMEASURE) VALUES
	(1901, 'Residential service deposit', 1, 1, 75.00, 'each');

INSERT INTO SOLIDWASTEROUTE (ROUTEKEY, ISSUNDAY, ISMONDAY, ISTUESDAY, ISWEDNESDAY, ISTHURSDAY, ISFRIDAY, ISSATURDAY) VALUES (1, 0, 0, 1, 0, 0, 0, 0);

INSERT INTO SOLIDWASTEROUTEADDRESS (SOLIDWASTEROUTEADDRESSKEY, ADDRESSKEY, ROUTEKEY) VALUES (1, 10, 1), (2, 20, 1), (3, 11, 1);
