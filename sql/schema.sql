-- Database of the PBX configurator: every table and column the program's SQL names, and only the
-- rows its code takes for granted.

CREATE TABLE Departments (id int NOT NULL PRIMARY KEY, Description nvarchar(100) NULL);
CREATE TABLE RightGroups (Id int IDENTITY(1,1) PRIMARY KEY, DepartmentId int NOT NULL, RouteMask int NOT NULL DEFAULT 0, Description nvarchar(100) NULL);

CREATE TABLE Users (UserId int IDENTITY(1,1) PRIMARY KEY, PhoneNumber nvarchar(50) NULL, Name nvarchar(100) NULL,
	Login nvarchar(50) NULL, Password nvarchar(50) NULL, CodecClassId int NOT NULL DEFAULT 0, RightId int NOT NULL DEFAULT 0,
	Internal bit NOT NULL DEFAULT 1, MinJittBuf int NOT NULL DEFAULT 0, MobileNumber nvarchar(50) NULL, EMail nvarchar(100) NULL,
	Forward nvarchar(50) NULL, DisableExtCall bit NOT NULL DEFAULT 0, SecondRing bit NOT NULL DEFAULT 0,
	GroupSoftPh bit NOT NULL DEFAULT 0, GroupLine bit NOT NULL DEFAULT 1, GroupMob bit NOT NULL DEFAULT 0, CallBack bit NOT NULL DEFAULT 0,
	IndProfSoftPhBeg int NOT NULL DEFAULT 0, IndProfLineBeg int NOT NULL DEFAULT 0, IndProfMobBeg int NOT NULL DEFAULT 0,
	IndProfVoiceMail int NOT NULL DEFAULT 20, PttMode int NOT NULL DEFAULT 0);
CREATE TABLE UsersGateways (UserId int NOT NULL, Expires datetime NULL);

CREATE TABLE CodecClass (Id int IDENTITY(1,1) PRIMARY KEY, ClassName nvarchar(50) NULL,
	Codec1 int NOT NULL DEFAULT 0, Codec2 int NOT NULL DEFAULT 0, Codec3 int NOT NULL DEFAULT 0, Codec4 int NOT NULL DEFAULT 0,
	Frame1 int NOT NULL DEFAULT 0, Frame2 int NOT NULL DEFAULT 0, Frame3 int NOT NULL DEFAULT 0, Frame4 int NOT NULL DEFAULT 0);

CREATE TABLE IntGateways (Id int IDENTITY(1,1) PRIMARY KEY, GwName nvarchar(50) NULL, Dns nvarchar(100) NULL, ipPort int NOT NULL DEFAULT 0,
	Login nvarchar(50) NULL, Password nvarchar(50) NULL, CodecClassId int NOT NULL DEFAULT 0, Proto int NOT NULL DEFAULT 1,
	fastStart int NOT NULL DEFAULT 0, NoNatProxy bit NOT NULL DEFAULT 0, MinJittBuf int NOT NULL DEFAULT 0, RightId int NOT NULL);
CREATE TABLE Lines (Id int IDENTITY(1,1) PRIMARY KEY, GwId int NOT NULL, PortNumber nvarchar(50) NULL, Description nvarchar(100) NULL, UserId int NULL);

CREATE TABLE ExtGateways (Id int IDENTITY(1,1) PRIMARY KEY, GwName nvarchar(50) NULL, Dns nvarchar(100) NULL, ipPort int NOT NULL DEFAULT 0,
	CodecClassId int NOT NULL DEFAULT 0, Proto int NOT NULL DEFAULT 1, fastStart int NOT NULL DEFAULT 0, NoNatProxy bit NOT NULL DEFAULT 0,
	MinJittBuf int NOT NULL DEFAULT 0, DepartmentId int NOT NULL, AniTransId int NOT NULL DEFAULT 0);
CREATE TABLE ExtRoutes (Id int IDENTITY(1,1) PRIMARY KEY, RightId int NOT NULL, Prefix nvarchar(50) NULL, GwId int NOT NULL,
	Priority int NOT NULL DEFAULT 0, ReplacePrefix nvarchar(50) NULL);

CREATE TABLE RequestRoutes (Id int NOT NULL PRIMARY KEY, Description nvarchar(100) NULL);
CREATE TABLE Routes (Id int IDENTITY(1,1) PRIMARY KEY, Prefix nvarchar(50) NULL, Length int NOT NULL DEFAULT 0, CutPref bit NOT NULL DEFAULT 0,
	DepartmentId int NOT NULL, Mask int NOT NULL DEFAULT 0, RequestId int NOT NULL, ReplacePref nvarchar(50) NULL);
CREATE TABLE events (routes int NOT NULL DEFAULT 0);

CREATE TABLE GroupPhones (Id int IDENTITY(1,1) PRIMARY KEY, PhoneNumber nvarchar(50) NULL, DepartmentId int NOT NULL, ContinueRing bit NOT NULL DEFAULT 0);
CREATE TABLE GroupRoutes (Id int IDENTITY(1,1) PRIMARY KEY, PhoneId int NOT NULL, UserId int NOT NULL, FirstGroupRing int NOT NULL DEFAULT 0, LastGroupRing int NOT NULL DEFAULT 36);

CREATE TABLE ConfPttPhones (Id int IDENTITY(1,1) PRIMARY KEY, ConfPhoneNumber nvarchar(50) NULL, DisplayInfo nvarchar(100) NULL,
	MaxConfTime int NOT NULL DEFAULT 0, GwId int NOT NULL, DepartmentId int NOT NULL);
CREATE TABLE ConfPttRoutes (Id int IDENTITY(1,1) PRIMARY KEY, PhoneId int NOT NULL, UserId int NOT NULL);

CREATE TABLE InterceptGroup (Id int IDENTITY(1,1) PRIMARY KEY, GroupName nvarchar(100) NULL, DepartmentId int NOT NULL);
CREATE TABLE Intercept (GroupId int NOT NULL, Phone nvarchar(50) NULL, DepartmentId int NOT NULL);

CREATE TABLE AniTransform (Id int IDENTITY(1,1) PRIMARY KEY, Description nvarchar(100) NULL, DepartmentId int NOT NULL);
CREATE TABLE AniRules (Id int IDENTITY(1,1) PRIMARY KEY, AniTrId int NOT NULL, Prefix nvarchar(50) NULL, Len int NOT NULL DEFAULT 0, TransformRule nvarchar(100) NULL);

CREATE TABLE WavFiles (Id int IDENTITY(1,1) PRIMARY KEY, Phone nvarchar(50) NULL, WavFileName nvarchar(255) NULL, Forward nvarchar(50) NULL, DepartmentId int NOT NULL);
CREATE TABLE IntRoutes (Id int IDENTITY(1,1) PRIMARY KEY, Prefix nvarchar(50) NULL, GwId int NOT NULL, ReplacePrefix nvarchar(50) NULL, DepartmentId int NOT NULL);

CREATE TABLE InPhones (Id int IDENTITY(1,1) PRIMARY KEY, Phone nvarchar(50) NULL, GwName nvarchar(50) NULL);
CREATE TABLE InCallRoute (Id int IDENTITY(1,1) PRIMARY KEY, PhoneId int NOT NULL, ANI nvarchar(50) NULL, UserId int NOT NULL DEFAULT 0,
	CallBack bit NOT NULL DEFAULT 0, Forward nvarchar(50) NULL, TimeProfileId int NOT NULL DEFAULT 1);
-- Read by position (TimeProfile.cs): id, the seven weekday codes (0 working, 1 short, 2 day off),
-- the begin/end minutes of working, off, short and holiday days, the name and the holiday flag.
CREATE TABLE InCallRouteTimeProfiles (id int IDENTITY(1,1) PRIMARY KEY,
	Day1 int NOT NULL, Day2 int NOT NULL, Day3 int NOT NULL, Day4 int NOT NULL, Day5 int NOT NULL, Day6 int NOT NULL, Day7 int NOT NULL,
	TimetWork int NOT NULL, Time2Work int NOT NULL, OfficeTimeWork int NOT NULL, OfficeTime2Work int NOT NULL,
	ShortTimeWork int NOT NULL, ShortTime2Work int NOT NULL, HolidayTimeWork int NOT NULL, HolidayTime2Work int NOT NULL,
	profile_name nvarchar(100) NULL, work_on_holy bit NOT NULL DEFAULT 0);
-- DepartmentId -1 holds the common calendar.
CREATE TABLE InCallRouteCalendar (id int IDENTITY(1,1) PRIMARY KEY, Day int NOT NULL, Month int NOT NULL, Type int NOT NULL, DepartmentId int NOT NULL);

CREATE TABLE CallDataRecords (Id int IDENTITY(1,1) PRIMARY KEY, LegId int NULL, InitLegId int NULL, SqlData datetime NOT NULL, DataTime datetime NULL,
	UserId int NULL, DepartmentId int NULL, DisplayName nvarchar(100) NULL, Phone nvarchar(50) NULL, Ani nvarchar(50) NULL,
	Called nvarchar(50) NULL, Calling nvarchar(50) NULL, Incoming bit NULL, CallBack bit NULL, GwName nvarchar(50) NULL,
	IPaddr nvarchar(50) NULL, IPport int NULL, InitUserId int NULL, InitDisplayName nvarchar(100) NULL, InitPhone nvarchar(50) NULL,
	InitAni nvarchar(50) NULL, Duration int NULL, PayUserID int NULL, Codec nvarchar(50) NULL, Fax bit NULL,
	TrmtPack int NULL, TrmtOctet int NULL, RecvPack int NULL, RecvOctet int NULL, UserData nvarchar(255) NULL);

-- The department the main window works with (MainForm.InitDepart).
INSERT INTO Departments (id, Description) VALUES (1, N'Подразделение 1');
-- The hidden subscriber 0.
SET IDENTITY_INSERT Users ON;
INSERT INTO Users (UserId, PhoneNumber, Name, Login, Password, CodecClassId, RightId) VALUES (0, '', '', '', '', 0, 0);
SET IDENTITY_INSERT Users OFF;
-- Profile 1: the base profile of routes without a time profile of their own (EditInRoute).
SET IDENTITY_INSERT InCallRouteTimeProfiles ON;
INSERT INTO InCallRouteTimeProfiles (id, Day1, Day2, Day3, Day4, Day5, Day6, Day7, TimetWork, Time2Work, OfficeTimeWork, OfficeTime2Work,
	ShortTimeWork, ShortTime2Work, HolidayTimeWork, HolidayTime2Work, profile_name, work_on_holy)
	VALUES (1, 0, 0, 0, 0, 0, 0, 0, 540, 1080, 540, 1080, 540, 1080, 540, 1080, N'Новый профиль', 0);
SET IDENTITY_INSERT InCallRouteTimeProfiles OFF;
-- The counter that every route save and delete increments.
INSERT INTO events (routes) VALUES (0);
-- The call types a route of the numbering plan leads to (EditRoute's "Тип вызова").
INSERT INTO RequestRoutes (Id, Description) VALUES (1, N'Внутренний абонент');
INSERT INTO RequestRoutes (Id, Description) VALUES (2, N'Внешний вызов');
INSERT INTO RequestRoutes (Id, Description) VALUES (3, N'Групповой вызов');
INSERT INTO RequestRoutes (Id, Description) VALUES (4, N'PTT группа');
INSERT INTO RequestRoutes (Id, Description) VALUES (5, N'Перехват вызова');
INSERT INTO RequestRoutes (Id, Description) VALUES (6, N'Голосовое приветствие');
INSERT INTO RequestRoutes (Id, Description) VALUES (7, N'Внутренний маршрут');
