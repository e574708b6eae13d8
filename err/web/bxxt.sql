-- bxxt.sql: the database of the property-repair site (物业报修系统).
-- Run inside the target database: install.aspx runs it through osql as bxxt.sql, installDB as db.sql.
-- Tables, the three views, the 91 stored procedures that cc/ and the pages call, then the seed.
-- Flags: bravenor_err.key2 = handled (已处理), key3 = replied (已回复); froum.Answered = the managers answered.
-- Every @Result OUTPUT is set on every path: 1 = done, 0 = refused (a name that exists, a wrong password, no such row).
-- Communities, provinces and cities are also kept as text in other rows (bbs_user, bravenor_file, ...):
-- the procedures that rename them change those copies too.

CREATE TABLE bbs_user (
	id int IDENTITY(1,1) PRIMARY KEY,
	name nvarchar(50) NOT NULL,
	password nvarchar(50) NOT NULL,
	sex int NOT NULL DEFAULT 0,
	email nvarchar(50),
	bravenor_truename nvarchar(50),
	bravenor_schoolid nvarchar(50),
	bravenor_schoolname nvarchar(50),
	bravenor_dorm nvarchar(50),
	bravenor_add1 nvarchar(50),
	bravenor_add2 nvarchar(50),
	info ntext,
	lastip nvarchar(50),
	lasttime datetime,
	jointime datetime DEFAULT getdate()
)
GO

CREATE TABLE bbs_reply (
	id int IDENTITY(1,1) PRIMARY KEY,
	name nvarchar(50),
	content ntext,
	addtime datetime DEFAULT getdate()
)
GO

-- Residents on file (the managers enter them); addtime is written by the code as text.
CREATE TABLE bravenor_file (
	id int IDENTITY(1,1) PRIMARY KEY,
	bravenor_truename nvarchar(50),
	bravenor_schoolname nvarchar(50),
	bravenor_schoolid nvarchar(50),
	bravenor_dorm nvarchar(50),
	bravenor_add1 nvarchar(50),
	bravenor_add2 nvarchar(50),
	bravenor_contact nvarchar(50),
	sex int NOT NULL DEFAULT 0,
	addtime nvarchar(50),
	master nvarchar(50)
)
GO

-- Repair requests; Donly is the community (bravenor_Only2.id).
CREATE TABLE bravenor_err (
	id bigint IDENTITY(1,1) PRIMARY KEY,
	name nvarchar(50),
	truename nvarchar(50),
	dorm nvarchar(50),
	err nvarchar(500),
	other ntext,
	addtime datetime DEFAULT getdate(),
	booking nvarchar(50),
	Donly int NOT NULL DEFAULT 0,
	Title nvarchar(150),
	answer ntext,
	key2 bit NOT NULL DEFAULT 0,
	key3 bit NOT NULL DEFAULT 0
)
GO

-- Replies to repair requests.
CREATE TABLE Bravenor_Comment (
	CommentID int IDENTITY(1,1) PRIMARY KEY,
	Username nvarchar(50),
	Err_ID bigint NOT NULL DEFAULT 0,
	Content ntext,
	AddTime datetime DEFAULT getdate()
)
GO

-- Fault kinds: big classes, and small classes under them (pid).
CREATE TABLE bravenor_err_type (
	id int IDENTITY(1,1) PRIMARY KEY,
	type nvarchar(50) NOT NULL
)
GO

CREATE TABLE bravenor_err_type1 (
	id int IDENTITY(1,1) PRIMARY KEY,
	type1 nvarchar(50) NOT NULL,
	pid int NOT NULL DEFAULT 0
)
GO

CREATE TABLE bravenor_news_type (
	id int IDENTITY(1,1) PRIMARY KEY,
	type nvarchar(50) NOT NULL
)
GO

CREATE TABLE bravenor_news (
	id bigint IDENTITY(1,1) PRIMARY KEY,
	type nvarchar(50),
	title nvarchar(50),
	content ntext,
	counter int NOT NULL DEFAULT 0,
	addtime datetime DEFAULT getdate(),
	typeid int NOT NULL DEFAULT 0,
	addman nvarchar(50)
)
GO

-- Dining rooms (Flag 1) and companies (Flag 2).
CREATE TABLE Bravenor_Diningroom (
	ID bigint IDENTITY(1,1) PRIMARY KEY,
	Name nvarchar(200) NOT NULL,
	Deatail ntext,
	Flag int NOT NULL DEFAULT 0,
	LinkMan nvarchar(50),
	Phone nvarchar(50),
	QQ nvarchar(20),
	Email nvarchar(100),
	Job nvarchar(50),
	Mobile nvarchar(13),
	AddTime datetime DEFAULT getdate()
)
GO

-- Provinces and their cities.
CREATE TABLE bravenor_addone (
	id int IDENTITY(1,1) PRIMARY KEY,
	addone nvarchar(50) NOT NULL
)
GO

CREATE TABLE bravenor_addtwo (
	id_addtwo int IDENTITY(1,1) PRIMARY KEY,
	addtwo nvarchar(50) NOT NULL,
	id_addone int NOT NULL DEFAULT 0
)
GO

-- Sections of a community (warrants: School + Subjects).
CREATE TABLE bravenor_Only (
	id int IDENTITY(1,1) PRIMARY KEY,
	School nvarchar(50) NOT NULL,
	Subjects nvarchar(50) NOT NULL
)
GO

-- Communities (社区), with their province and city as text.
CREATE TABLE bravenor_Only2 (
	id int IDENTITY(1,1) PRIMARY KEY,
	Province nvarchar(50),
	City nvarchar(50),
	School nvarchar(50) NOT NULL,
	Remarks nvarchar(100)
)
GO

-- Back-office accounts; power is the menu's comma-separated 0/1 flags.
CREATE TABLE bravenor_admin (
	id int IDENTITY(1,1) PRIMARY KEY,
	username nvarchar(50) NOT NULL,
	password nvarchar(50) NOT NULL,
	adminClass nvarchar(50),
	power nvarchar(50),
	addtime datetime DEFAULT getdate(),
	truename nvarchar(50),
	schoolname nvarchar(50),
	Subjects nvarchar(50) DEFAULT '',
	Donly int NOT NULL DEFAULT 0
)
GO

-- Messages from residents to the managers.
CREATE TABLE froum (
	id int IDENTITY(1,1) PRIMARY KEY,
	TureName nvarchar(50),
	Content nvarchar(2000),
	SchoolID nvarchar(50),
	School nvarchar(50),
	Subject nvarchar(50),
	Answer nvarchar(2000),
	Answered bit NOT NULL DEFAULT 0,
	AddTime datetime DEFAULT getdate()
)
GO

-- Views

-- A repair request as the lists show it, with its newest reply in FeedBack.
CREATE VIEW view_err AS
SELECT id, name, truename, dorm, err, booking, Title,
	ISNULL((SELECT TOP 1 (N'<BR> 最新回复：' + Username + '| ' + cast(AddTime as char)) FROM Bravenor_Comment WHERE Err_ID = bravenor_err.id ORDER BY AddTime DESC), '') AS FeedBack,
	key2, key3, addtime, Donly
FROM bravenor_err
GO

CREATE VIEW view_bbs_user AS
SELECT name, bravenor_schoolname, CASE sex WHEN 1 THEN N'女' ELSE N'男' END AS sex, bravenor_truename,
	lastip, lasttime, jointime, bravenor_schoolid, bravenor_dorm
FROM bbs_user
GO

-- Repair statistics: requests per person (c).
CREATE VIEW view_print AS
SELECT ISNULL(u.bravenor_schoolname, '') AS bravenor_schoolname, e.dorm, e.name, COUNT(e.id) AS c
FROM bravenor_err e LEFT JOIN bbs_user u ON u.name = e.name
GROUP BY u.bravenor_schoolname, e.dorm, e.name
GO

-- Residents (bbs_user)

CREATE PROCEDURE sp_Register
	@name nvarchar(50),
	@password nvarchar(50),
	@sex int,
	@email nvarchar(50),
	@bravenor_truename nvarchar(50),
	@bravenor_schoolid nvarchar(50),
	@bravenor_schoolname nvarchar(50),
	@bravenor_dorm nvarchar(50),
	@bravenor_add1 nvarchar(50),
	@bravenor_add2 nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF NOT EXISTS (SELECT id FROM bbs_user WHERE name = @name)
	BEGIN
		INSERT INTO bbs_user (name, password, sex, email, bravenor_truename, bravenor_schoolid, bravenor_schoolname, bravenor_dorm, bravenor_add1, bravenor_add2, info)
		VALUES (@name, @password, @sex, @email, @bravenor_truename, @bravenor_schoolid, @bravenor_schoolname, @bravenor_dorm, @bravenor_add1, @bravenor_add2, '');
		SET @Result = 1;
	END
END
GO

-- @Result 1: a resident already uses this e-mail.
CREATE PROCEDURE sp_CheckEmail
	@Email nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF EXISTS (SELECT id FROM bbs_user WHERE email = @Email)
		SET @Result = 1;
END
GO

CREATE PROCEDURE sp_GetUserInfo
	@name nvarchar(50)
AS
BEGIN
	SELECT * FROM bbs_user WHERE name = @name;
END
GO

-- @Result 0: another resident has this ID number.
CREATE PROCEDURE sp_UpdatePersonDetail
	@name nvarchar(50),
	@bravenor_truename nvarchar(50),
	@bravenor_schoolid nvarchar(50),
	@bravenor_schoolname nvarchar(50),
	@bravenor_dorm nvarchar(50),
	@bravenor_add1 nvarchar(50),
	@bravenor_add2 nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF EXISTS (SELECT id FROM bbs_user WHERE name = @name)
	BEGIN
		IF NOT EXISTS (SELECT id FROM bbs_user WHERE bravenor_schoolid = @bravenor_schoolid AND bravenor_schoolid <> '' AND name <> @name)
		BEGIN
			UPDATE bbs_user SET bravenor_truename = @bravenor_truename, bravenor_schoolid = @bravenor_schoolid,
				bravenor_schoolname = @bravenor_schoolname, bravenor_dorm = @bravenor_dorm,
				bravenor_add1 = @bravenor_add1, bravenor_add2 = @bravenor_add2
			WHERE name = @name;
			SET @Result = 1;
		END
	END
END
GO

CREATE PROCEDURE sp_GetDorm
	@name nvarchar(50),
	@bravenor_dorm nvarchar(50) OUTPUT
AS
BEGIN
	SET @bravenor_dorm = '';
	SELECT @bravenor_dorm = bravenor_dorm FROM bbs_user WHERE name = @name;
END
GO

-- @Result 0: wrong user name or password.
CREATE PROCEDURE sp_ChangeDorm
	@UserName nvarchar(100),
	@Pwd nvarchar(50),
	@NewDorm nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF EXISTS (SELECT id FROM bbs_user WHERE name = @UserName AND password = @Pwd)
	BEGIN
		UPDATE bbs_user SET bravenor_dorm = @NewDorm WHERE name = @UserName;
		SET @Result = 1;
	END
END
GO

CREATE PROCEDURE sp_selectview_bbs_user
AS
BEGIN
	SELECT * FROM view_bbs_user ORDER BY name;
END
GO

-- Residents on file (bravenor_file)

-- @Result 1: this ID number is on file.
CREATE PROCEDURE sp_CheckSchoolID
	@SchoolID nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF EXISTS (SELECT id FROM bravenor_file WHERE bravenor_schoolid = @SchoolID)
		SET @Result = 1;
END
GO

-- The residents of a community ('' = all). No column holds a section for residents, so @bravenor_special is not used.
CREATE PROCEDURE sp_GetAllUser
	@bravenor_schoolname nvarchar(50),
	@bravenor_special nvarchar(50)
AS
BEGIN
	IF @bravenor_schoolname = ''
		SELECT * FROM bravenor_file ORDER BY id;
	ELSE
		SELECT * FROM bravenor_file WHERE bravenor_schoolname = @bravenor_schoolname ORDER BY id;
END
GO

CREATE PROCEDURE sp_DelAuser
	@id int
AS
BEGIN
	DELETE FROM bravenor_file WHERE id = @id;
END
GO

CREATE PROCEDURE sp_GetSpecial
	@schoolid nvarchar(50)
AS
BEGIN
	SELECT * FROM bravenor_file WHERE bravenor_schoolid = @schoolid;
END
GO

-- Search by name, ID number and community (each a part of the text; '' matches all).
CREATE PROCEDURE sp_GetDormForChoice
	@bravenor_truename nvarchar(50),
	@bravenor_schoolid nvarchar(50),
	@bravenor_schoolname nvarchar(50)
AS
BEGIN
	SELECT * FROM bravenor_file
	WHERE bravenor_truename LIKE '%' + ISNULL(@bravenor_truename, '') + '%'
		AND bravenor_schoolid LIKE '%' + ISNULL(@bravenor_schoolid, '') + '%'
		AND bravenor_schoolname LIKE '%' + ISNULL(@bravenor_schoolname, '') + '%'
	ORDER BY id;
END
GO

-- Repair requests (bravenor_err)

CREATE PROCEDURE Sp_AddAErr
	@name nvarchar(50),
	@truename nvarchar(50),
	@dorm nvarchar(50),
	@err nvarchar(500),
	@other ntext,
	@addtime datetime,
	@booking nvarchar(50),
	@Donly int,
	@Title nvarchar(150)
AS
BEGIN
	INSERT INTO bravenor_err (name, truename, dorm, err, other, addtime, booking, Donly, Title)
	VALUES (@name, @truename, @dorm, @err, @other, @addtime, @booking, @Donly, @Title);
END
GO

CREATE PROCEDURE sp_UpdateARecodDetail
	@id bigint,
	@err nvarchar(500),
	@other ntext,
	@booking nvarchar(50),
	@Title nvarchar(150)
AS
BEGIN
	UPDATE bravenor_err SET err = @err, other = @other, booking = @booking, Title = @Title WHERE id = @id;
END
GO

-- Deletes the request with its replies.
CREATE PROCEDURE sp_DelRecord
	@ID bigint
AS
BEGIN
	DELETE FROM Bravenor_Comment WHERE Err_ID = @ID;
	DELETE FROM bravenor_err WHERE id = @ID;
END
GO

CREATE PROCEDURE sp_UpdateBravenor_err
	@id bigint,
	@err nvarchar(500),
	@other ntext,
	@answer ntext,
	@key2 bit,
	@key3 bit
AS
BEGIN
	UPDATE bravenor_err SET err = @err, other = @other, answer = @answer, key2 = @key2, key3 = @key3 WHERE id = @id;
END
GO

CREATE PROCEDURE sp_GetAllReplyRecord
AS
BEGIN
	SELECT * FROM view_err WHERE key3 = 1 ORDER BY addtime DESC;
END
GO

CREATE PROCEDURE sp_selectBravenor_errByK3
AS
BEGIN
	SELECT * FROM view_err WHERE key3 = 0 ORDER BY addtime DESC;
END
GO

CREATE PROCEDURE sp_GetAllMindedRecord
AS
BEGIN
	SELECT * FROM view_err WHERE key2 = 1 ORDER BY addtime DESC;
END
GO

CREATE PROCEDURE sp_GetAllNotMindRecord
AS
BEGIN
	SELECT * FROM view_err WHERE key2 = 0 ORDER BY addtime DESC;
END
GO

CREATE PROCEDURE sp_GetAllRecordForAdmin
AS
BEGIN
	SELECT * FROM view_err ORDER BY addtime DESC;
END
GO

CREATE PROCEDURE sp_GetRecordForChoice
	@QueryStr nvarchar(200)
AS
BEGIN
	SELECT * FROM view_err
	WHERE name LIKE '%' + @QueryStr + '%' OR truename LIKE '%' + @QueryStr + '%' OR dorm LIKE '%' + @QueryStr + '%'
		OR Title LIKE '%' + @QueryStr + '%' OR err LIKE '%' + @QueryStr + '%'
	ORDER BY addtime DESC;
END
GO

CREATE PROCEDURE sp_GetArea
	@Donly bigint
AS
BEGIN
	SELECT * FROM view_err WHERE Donly = @Donly ORDER BY addtime DESC;
END
GO

-- The requests of one community, @Key 所有报修 (all) / 已处理 / 未处理 / 已回复 / 未回复, sorted by @Choice (booking, dorm; else addtime).
CREATE PROCEDURE sp_GetAllRecord
	@Donly int,
	@Choice nvarchar(30),
	@Key nvarchar(20)
AS
BEGIN
	IF @Choice = 'booking'
		SELECT * FROM view_err WHERE Donly = @Donly
			AND (@Key = N'所有报修' OR (@Key = N'已处理' AND key2 = 1) OR (@Key = N'未处理' AND key2 = 0) OR (@Key = N'已回复' AND key3 = 1) OR (@Key = N'未回复' AND key3 = 0))
		ORDER BY booking, addtime DESC;
	ELSE IF @Choice = 'dorm'
		SELECT * FROM view_err WHERE Donly = @Donly
			AND (@Key = N'所有报修' OR (@Key = N'已处理' AND key2 = 1) OR (@Key = N'未处理' AND key2 = 0) OR (@Key = N'已回复' AND key3 = 1) OR (@Key = N'未回复' AND key3 = 0))
		ORDER BY dorm, addtime DESC;
	ELSE
		SELECT * FROM view_err WHERE Donly = @Donly
			AND (@Key = N'所有报修' OR (@Key = N'已处理' AND key2 = 1) OR (@Key = N'未处理' AND key2 = 0) OR (@Key = N'已回复' AND key3 = 1) OR (@Key = N'未回复' AND key3 = 0))
		ORDER BY addtime DESC;
END
GO

-- The same over all communities.
CREATE PROCEDURE sp_GetAllRecordForAdminOrder
	@Choice nvarchar(30),
	@Key nvarchar(20)
AS
BEGIN
	IF @Choice = 'booking'
		SELECT * FROM view_err
		WHERE @Key = N'所有报修' OR (@Key = N'已处理' AND key2 = 1) OR (@Key = N'未处理' AND key2 = 0) OR (@Key = N'已回复' AND key3 = 1) OR (@Key = N'未回复' AND key3 = 0)
		ORDER BY booking, addtime DESC;
	ELSE IF @Choice = 'dorm'
		SELECT * FROM view_err
		WHERE @Key = N'所有报修' OR (@Key = N'已处理' AND key2 = 1) OR (@Key = N'未处理' AND key2 = 0) OR (@Key = N'已回复' AND key3 = 1) OR (@Key = N'未回复' AND key3 = 0)
		ORDER BY dorm, addtime DESC;
	ELSE
		SELECT * FROM view_err
		WHERE @Key = N'所有报修' OR (@Key = N'已处理' AND key2 = 1) OR (@Key = N'未处理' AND key2 = 0) OR (@Key = N'已回复' AND key3 = 1) OR (@Key = N'未回复' AND key3 = 0)
		ORDER BY addtime DESC;
END
GO

-- One person's requests (print page).
CREATE PROCEDURE sp_selectjays_errByName
	@name nvarchar(50)
AS
BEGIN
	SELECT * FROM view_err WHERE name = @name ORDER BY addtime DESC;
END
GO

CREATE PROCEDURE sp_GetAllPrintRecord
AS
BEGIN
	SELECT bravenor_schoolname, dorm, name, c FROM view_print ORDER BY bravenor_schoolname, dorm, name;
END
GO

CREATE PROCEDURE sp_GetRecordForDorm
	@QueryStr nvarchar(30)
AS
BEGIN
	SELECT bravenor_schoolname, dorm, name, c FROM view_print WHERE dorm LIKE '%' + @QueryStr + '%' ORDER BY bravenor_schoolname, dorm, name;
END
GO

CREATE PROCEDURE sp_selectViewPint
	@name nvarchar(50)
AS
BEGIN
	SELECT bravenor_schoolname, dorm, name, c FROM view_print WHERE name = @name;
END
GO

-- Replies (Bravenor_Comment)

CREATE PROCEDURE sp_AddComment
	@Username nvarchar(50),
	@Err_ID bigint,
	@Content ntext
AS
BEGIN
	INSERT INTO Bravenor_Comment (Username, Err_ID, Content) VALUES (@Username, @Err_ID, @Content);
END
GO

-- The requests of one community that have replies.
CREATE PROCEDURE sp_GetErr_ID
	@Donly int
AS
BEGIN
	SELECT DISTINCT Err_ID FROM Bravenor_Comment WHERE Err_ID IN (SELECT id FROM bravenor_err WHERE Donly = @Donly);
END
GO

-- Fault kinds

CREATE PROCEDURE sp_GetBigClass
AS
BEGIN
	SELECT id, type FROM bravenor_err_type ORDER BY id;
END
GO

CREATE PROCEDURE sp_AddBigClass
	@NewType nvarchar(50)
AS
BEGIN
	IF NOT EXISTS (SELECT id FROM bravenor_err_type WHERE type = @NewType)
		INSERT INTO bravenor_err_type (type) VALUES (@NewType);
END
GO

CREATE PROCEDURE sp_UpdateBigClass
	@id int,
	@NewType nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF NOT EXISTS (SELECT id FROM bravenor_err_type WHERE type = @NewType AND id <> @id)
	BEGIN
		UPDATE bravenor_err_type SET type = @NewType WHERE id = @id;
		SET @Result = 1;
	END
END
GO

-- Deletes the big class with its small classes.
CREATE PROCEDURE sp_DelBigClass
	@id int
AS
BEGIN
	DELETE FROM bravenor_err_type1 WHERE pid = @id;
	DELETE FROM bravenor_err_type WHERE id = @id;
END
GO

-- The small classes of big class @id.
CREATE PROCEDURE sp_GetSmallClass
	@id int
AS
BEGIN
	SELECT id, type1, pid FROM bravenor_err_type1 WHERE pid = @id ORDER BY id;
END
GO

CREATE PROCEDURE sp_AddSmallClass
	@BigClassID int,
	@NewType nvarchar(50)
AS
BEGIN
	IF NOT EXISTS (SELECT id FROM bravenor_err_type1 WHERE type1 = @NewType)
		INSERT INTO bravenor_err_type1 (type1, pid) VALUES (@NewType, @BigClassID);
END
GO

CREATE PROCEDURE sp_UpdateSmallClass
	@id int,
	@NewType nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF NOT EXISTS (SELECT id FROM bravenor_err_type1 WHERE type1 = @NewType AND id <> @id)
	BEGIN
		UPDATE bravenor_err_type1 SET type1 = @NewType WHERE id = @id;
		SET @Result = 1;
	END
END
GO

CREATE PROCEDURE sp_DelSmallClass
	@id int
AS
BEGIN
	DELETE FROM bravenor_err_type1 WHERE id = @id;
END
GO

-- News and news types

CREATE PROCEDURE sp_LastestAnnouncement
AS
BEGIN
	SELECT TOP 10 * FROM bravenor_news ORDER BY id DESC;
END
GO

CREATE PROCEDURE sp_GetAHydroPowerDeatails
	@id bigint
AS
BEGIN
	SELECT * FROM bravenor_news WHERE id = @id;
END
GO

CREATE PROCEDURE sp_GetAllNewsType
AS
BEGIN
	SELECT id, type FROM bravenor_news_type ORDER BY id;
END
GO

CREATE PROCEDURE sp_selectBravenor_news_type
AS
BEGIN
	SELECT id, type FROM bravenor_news_type ORDER BY id;
END
GO

CREATE PROCEDURE sp_GetALLLetterAnnounce
AS
BEGIN
	SELECT * FROM bravenor_news WHERE type = N'通知公告' ORDER BY id DESC;
END
GO

CREATE PROCEDURE sp_GetAllLost
AS
BEGIN
	SELECT * FROM bravenor_news WHERE type = N'失物招领' ORDER BY id DESC;
END
GO

CREATE PROCEDURE sp_GetAllHydroPower
AS
BEGIN
	SELECT * FROM bravenor_news WHERE type = N'水电通知' ORDER BY id DESC;
END
GO

CREATE PROCEDURE sp_SelectBravenor_newsByType
	@type nvarchar(50)
AS
BEGIN
	SELECT * FROM bravenor_news WHERE type = @type ORDER BY id DESC;
END
GO

CREATE PROCEDURE sp_Addjays_news_type
	@type nvarchar(50)
AS
BEGIN
	IF NOT EXISTS (SELECT id FROM bravenor_news_type WHERE type = @type)
		INSERT INTO bravenor_news_type (type) VALUES (@type);
END
GO

CREATE PROCEDURE sp_AddAnnounce
	@type nvarchar(50),
	@title nvarchar(50),
	@content ntext,
	@counter int,
	@addman nvarchar(50)
AS
BEGIN
	DECLARE @typeid int;
	SET @typeid = 0;
	SELECT @typeid = id FROM bravenor_news_type WHERE type = @type;
	INSERT INTO bravenor_news (type, title, content, counter, typeid, addman) VALUES (@type, @title, @content, ISNULL(@counter, 0), @typeid, @addman);
END
GO

CREATE PROCEDURE sp_selectBravenor_news
AS
BEGIN
	SELECT id, type, title, counter, addtime, typeid, addman FROM bravenor_news ORDER BY id DESC;
END
GO

CREATE PROCEDURE sp_DelAnnounce
	@id bigint
AS
BEGIN
	DELETE FROM bravenor_news WHERE id = @id;
END
GO

CREATE PROCEDURE sp_deleteBravenor_news
	@id bigint
AS
BEGIN
	DELETE FROM bravenor_news WHERE id = @id;
END
GO

CREATE PROCEDURE sp_UpdateANews
	@id bigint,
	@type nvarchar(50),
	@title nvarchar(50),
	@content ntext
AS
BEGIN
	DECLARE @typeid int;
	SELECT @typeid = typeid FROM bravenor_news WHERE id = @id;
	SELECT @typeid = id FROM bravenor_news_type WHERE type = @type;
	UPDATE bravenor_news SET type = @type, title = @title, content = @content, typeid = @typeid WHERE id = @id;
END
GO

-- Dining rooms and companies (Bravenor_Diningroom)

-- @Result 0: a dining room / company of this name exists.
CREATE PROCEDURE sp_AddDiningroom
	@Name nvarchar(200),
	@Deatail ntext,
	@Flag int,
	@LinkMan nvarchar(50),
	@Phone nvarchar(50),
	@QQ char(20),
	@Email nvarchar(100),
	@Job nvarchar(50),
	@Mobile nvarchar(13),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF NOT EXISTS (SELECT ID FROM Bravenor_Diningroom WHERE Name = @Name AND Flag = @Flag)
	BEGIN
		INSERT INTO Bravenor_Diningroom (Name, Deatail, Flag, LinkMan, Phone, QQ, Email, Job, Mobile)
		VALUES (@Name, @Deatail, @Flag, @LinkMan, @Phone, @QQ, @Email, @Job, @Mobile);
		SET @Result = 1;
	END
END
GO

-- @Result 0: no such row, or another one of the same kind has this name.
CREATE PROCEDURE sp_EditDinigroom
	@ID bigint,
	@Name nvarchar(200),
	@Deatail ntext,
	@LinkMan nvarchar(50),
	@Phone nvarchar(50),
	@QQ char(20),
	@Email nvarchar(100),
	@Job nvarchar(50),
	@Mobile nvarchar(13),
	@Result bit OUTPUT
AS
BEGIN
	DECLARE @Flag int;
	SET @Result = 0;
	SELECT @Flag = Flag FROM Bravenor_Diningroom WHERE ID = @ID;
	IF EXISTS (SELECT ID FROM Bravenor_Diningroom WHERE ID = @ID)
	BEGIN
		IF NOT EXISTS (SELECT ID FROM Bravenor_Diningroom WHERE Name = @Name AND Flag = @Flag AND ID <> @ID)
		BEGIN
			UPDATE Bravenor_Diningroom SET Name = @Name, Deatail = @Deatail, LinkMan = @LinkMan, Phone = @Phone,
				QQ = @QQ, Email = @Email, Job = @Job, Mobile = @Mobile
			WHERE ID = @ID;
			SET @Result = 1;
		END
	END
END
GO

-- Flag 1 dining rooms, 2 companies; @KeyWord a part of the name ('' = all).
CREATE PROCEDURE sp_GetCompany
	@KeyWord nvarchar(500),
	@Flag int
AS
BEGIN
	SELECT * FROM Bravenor_Diningroom WHERE Flag = @Flag AND Name LIKE '%' + ISNULL(@KeyWord, '') + '%' ORDER BY ID DESC;
END
GO

-- Provinces and cities

CREATE PROCEDURE sp_BindProvince
AS
BEGIN
	SELECT id, addone FROM bravenor_addone ORDER BY id;
END
GO

-- The cities of a province, by its name.
CREATE PROCEDURE sp_BindCity
	@Province nvarchar(50)
AS
BEGIN
	DECLARE @pid int;
	SET @pid = 0;
	SELECT @pid = id FROM bravenor_addone WHERE addone = @Province;
	SELECT id_addtwo, addtwo, id_addone FROM bravenor_addtwo WHERE id_addone = @pid ORDER BY id_addtwo;
END
GO

CREATE PROCEDURE sp_AddAProvince
	@NewProvince nvarchar(50)
AS
BEGIN
	IF NOT EXISTS (SELECT id FROM bravenor_addone WHERE addone = @NewProvince)
		INSERT INTO bravenor_addone (addone) VALUES (@NewProvince);
END
GO

-- Renames a province, and the copies of its name in communities and residents.
CREATE PROCEDURE sp_UpdateProvice
	@id int,
	@Newprovince nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	DECLARE @old nvarchar(50);
	SET @Result = 0;
	SELECT @old = addone FROM bravenor_addone WHERE id = @id;
	IF EXISTS (SELECT id FROM bravenor_addone WHERE id = @id)
	BEGIN
		IF NOT EXISTS (SELECT id FROM bravenor_addone WHERE addone = @Newprovince AND id <> @id)
		BEGIN
			UPDATE bravenor_addone SET addone = @Newprovince WHERE id = @id;
			UPDATE bravenor_Only2 SET Province = @Newprovince WHERE Province = @old;
			UPDATE bbs_user SET bravenor_add1 = @Newprovince WHERE bravenor_add1 = @old;
			UPDATE bravenor_file SET bravenor_add1 = @Newprovince WHERE bravenor_add1 = @old;
			SET @Result = 1;
		END
	END
END
GO

-- Deletes the province with its cities.
CREATE PROCEDURE sp_DelProvice
	@id int
AS
BEGIN
	DELETE FROM bravenor_addtwo WHERE id_addone = @id;
	DELETE FROM bravenor_addone WHERE id = @id;
END
GO

CREATE PROCEDURE sp_AddACity
	@ProvinceID int,
	@NewCity nvarchar(50)
AS
BEGIN
	IF NOT EXISTS (SELECT id_addtwo FROM bravenor_addtwo WHERE addtwo = @NewCity)
		INSERT INTO bravenor_addtwo (addtwo, id_addone) VALUES (@NewCity, @ProvinceID);
END
GO

-- Renames city @id of province @Proid, and the copies of its name; @Result 0: another city has the name.
CREATE PROCEDURE sp_UpdateCity
	@id int,
	@Proid int,
	@NewCityName nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	DECLARE @old nvarchar(50);
	SET @Result = 0;
	SELECT @old = addtwo FROM bravenor_addtwo WHERE id_addtwo = @id AND id_addone = @Proid;
	IF EXISTS (SELECT id_addtwo FROM bravenor_addtwo WHERE id_addtwo = @id AND id_addone = @Proid)
	BEGIN
		IF NOT EXISTS (SELECT id_addtwo FROM bravenor_addtwo WHERE addtwo = @NewCityName AND id_addtwo <> @id)
		BEGIN
			UPDATE bravenor_addtwo SET addtwo = @NewCityName WHERE id_addtwo = @id;
			UPDATE bravenor_Only2 SET City = @NewCityName WHERE City = @old;
			UPDATE bbs_user SET bravenor_add2 = @NewCityName WHERE bravenor_add2 = @old;
			UPDATE bravenor_file SET bravenor_add2 = @NewCityName WHERE bravenor_add2 = @old;
			SET @Result = 1;
		END
	END
END
GO

CREATE PROCEDURE sp_DelCity
	@id int
AS
BEGIN
	DELETE FROM bravenor_addtwo WHERE id_addtwo = @id;
END
GO

-- Communities (bravenor_Only2)

CREATE PROCEDURE sp_GetCollege
AS
BEGIN
	SELECT id, School, Remarks, Province, City FROM bravenor_Only2 ORDER BY id;
END
GO

-- @Result 0: the name is taken.
CREATE PROCEDURE sp_AddCollege
	@Province nvarchar(50),
	@City nvarchar(50),
	@School nvarchar(50),
	@Remarks nvarchar(100),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF NOT EXISTS (SELECT id FROM bravenor_Only2 WHERE School = @School)
	BEGIN
		INSERT INTO bravenor_Only2 (Province, City, School, Remarks) VALUES (@Province, @City, @School, @Remarks);
		SET @Result = 1;
	END
END
GO

CREATE PROCEDURE sp_DelCollege
	@id int
AS
BEGIN
	DELETE FROM bravenor_Only2 WHERE id = @id;
END
GO

-- Changes a community, and the copies of its name; @Result 0: no such community, or the new name is taken.
CREATE PROCEDURE sp_UpdateCollege
	@id int,
	@Province nvarchar(50),
	@City nvarchar(50),
	@NewSchoolName nvarchar(50),
	@Remarks nvarchar(100),
	@Result bit OUTPUT
AS
BEGIN
	DECLARE @old nvarchar(50);
	SET @Result = 0;
	SELECT @old = School FROM bravenor_Only2 WHERE id = @id;
	IF EXISTS (SELECT id FROM bravenor_Only2 WHERE id = @id)
	BEGIN
		IF NOT EXISTS (SELECT id FROM bravenor_Only2 WHERE School = @NewSchoolName AND id <> @id)
		BEGIN
			UPDATE bravenor_Only2 SET Province = @Province, City = @City, School = @NewSchoolName, Remarks = @Remarks WHERE id = @id;
			UPDATE bbs_user SET bravenor_schoolname = @NewSchoolName WHERE bravenor_schoolname = @old;
			UPDATE bravenor_file SET bravenor_schoolname = @NewSchoolName WHERE bravenor_schoolname = @old;
			UPDATE bravenor_admin SET schoolname = @NewSchoolName WHERE schoolname = @old;
			UPDATE bravenor_Only SET School = @NewSchoolName WHERE School = @old;
			UPDATE froum SET School = @NewSchoolName WHERE School = @old;
			SET @Result = 1;
		END
	END
END
GO

CREATE PROCEDURE sp_GetCollegeForProvice
	@Province nvarchar(50)
AS
BEGIN
	SELECT id, School, Remarks, Province, City FROM bravenor_Only2 WHERE Province = @Province ORDER BY id;
END
GO

CREATE PROCEDURE sp_GetCollegeForChoice
	@Province nvarchar(50),
	@City nvarchar(50)
AS
BEGIN
	SELECT id, School, Remarks, Province, City FROM bravenor_Only2 WHERE Province = @Province AND City = @City ORDER BY id;
END
GO

CREATE PROCEDURE sp_selectBravenor_Only2
AS
BEGIN
	SELECT id, School, Remarks, Province, City FROM bravenor_Only2 ORDER BY id;
END
GO

-- Sections (bravenor_Only)

-- The section row of a community and section name.
CREATE PROCEDURE sp_GetAdminID
	@School nvarchar(50),
	@Subjects nvarchar(50)
AS
BEGIN
	SELECT id, School, Subjects FROM bravenor_Only WHERE School = @School AND Subjects = @Subjects;
END
GO

CREATE PROCEDURE sp_selectBravenor_OnlyBySchool
	@School nvarchar(50)
AS
BEGIN
	SELECT id, School, Subjects FROM bravenor_Only WHERE School = @School ORDER BY id;
END
GO

CREATE PROCEDURE sp_GetAllWarrant
AS
BEGIN
	SELECT id, School, Subjects FROM bravenor_Only ORDER BY School, id;
END
GO

CREATE PROCEDURE sp_DelWarrant
	@id int
AS
BEGIN
	DELETE FROM bravenor_Only WHERE id = @id;
END
GO

-- @Result 0: the community has this section already.
CREATE PROCEDURE sp_AddWarrant
	@School nvarchar(50),
	@Subjects nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF NOT EXISTS (SELECT id FROM bravenor_Only WHERE School = @School AND Subjects = @Subjects)
	BEGIN
		INSERT INTO bravenor_Only (School, Subjects) VALUES (@School, @Subjects);
		SET @Result = 1;
	END
END
GO

CREATE PROCEDURE sp_UpdateWarrant
	@id int,
	@School nvarchar(50),
	@Subjects nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF EXISTS (SELECT id FROM bravenor_Only WHERE id = @id)
	BEGIN
		IF NOT EXISTS (SELECT id FROM bravenor_Only WHERE School = @School AND Subjects = @Subjects AND id <> @id)
		BEGIN
			UPDATE bravenor_Only SET School = @School, Subjects = @Subjects WHERE id = @id;
			SET @Result = 1;
		END
	END
END
GO

-- Back-office accounts (bravenor_admin)

-- @Result 1 with the account's truename, id and power when user name and password (MD5) match.
CREATE PROCEDURE sp_AdminLogin
	@UserName nvarchar(50),
	@truename nvarchar(50) OUTPUT,
	@id int OUTPUT,
	@Power nvarchar(50) OUTPUT,
	@Pwd nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	SET @truename = '';
	SET @id = 0;
	SET @Power = '';
	IF EXISTS (SELECT id FROM bravenor_admin WHERE username = @UserName AND password = @Pwd)
	BEGIN
		SELECT @truename = truename FROM bravenor_admin WHERE username = @UserName AND password = @Pwd;
		SELECT @id = id FROM bravenor_admin WHERE username = @UserName AND password = @Pwd;
		SELECT @Power = power FROM bravenor_admin WHERE username = @UserName AND password = @Pwd;
		SET @Result = 1;
	END
END
GO

CREATE PROCEDURE sp_GetAllAdmin
AS
BEGIN
	SELECT id, username, adminClass, power, addtime, truename, schoolname, Subjects, Donly FROM bravenor_admin ORDER BY id;
END
GO

CREATE PROCEDURE sp_DelAdmin
	@id int
AS
BEGIN
	DELETE FROM bravenor_admin WHERE id = @id;
END
GO

-- @Result 0: another account has this user name.
CREATE PROCEDURE sp_ChangeAdminUserName
	@id int,
	@username nvarchar(50),
	@Result bit OUTPUT
AS
BEGIN
	SET @Result = 0;
	IF EXISTS (SELECT id FROM bravenor_admin WHERE id = @id)
	BEGIN
		IF NOT EXISTS (SELECT id FROM bravenor_admin WHERE username = @username AND id <> @id)
		BEGIN
			UPDATE bravenor_admin SET username = @username WHERE id = @id;
			SET @Result = 1;
		END
	END
END
GO

CREATE PROCEDURE sp_ChangeAdminPwd
	@id int,
	@NewUserPwd nvarchar(50)
AS
BEGIN
	UPDATE bravenor_admin SET password = @NewUserPwd WHERE id = @id;
END
GO

CREATE PROCEDURE sp_ChangeAdminPwdByUid
	@username nvarchar(50),
	@NewUserPwd nvarchar(50)
AS
BEGIN
	UPDATE bravenor_admin SET password = @NewUserPwd WHERE username = @username;
END
GO

-- Messages to the managers (froum)

CREATE PROCEDURE sp_AddLeaveWord
	@TureName nvarchar(50),
	@Content nvarchar(2000),
	@SchoolID nvarchar(50),
	@School nvarchar(50),
	@Subject nvarchar(50)
AS
BEGIN
	INSERT INTO froum (TureName, Content, SchoolID, School, Subject, Answer) VALUES (@TureName, @Content, @SchoolID, @School, @Subject, '');
END
GO

CREATE PROCEDURE sp_GetLeaveWordForChoice
	@SchoolID nvarchar(50),
	@School nvarchar(50)
AS
BEGIN
	SELECT * FROM froum WHERE SchoolID = @SchoolID OR School = @School ORDER BY id DESC;
END
GO

CREATE PROCEDURE sp_DelALeaveWord
	@id int
AS
BEGIN
	DELETE FROM froum WHERE id = @id;
END
GO

CREATE PROCEDURE sp_GetALeaveWord
	@ID int
AS
BEGIN
	SELECT * FROM froum WHERE id = @ID;
END
GO

CREATE PROCEDURE sp_UpdateLeaveWord
	@id int,
	@Content nvarchar(2000)
AS
BEGIN
	UPDATE froum SET Content = @Content WHERE id = @id;
END
GO

CREATE PROCEDURE sp_GetAllLeaveWord
AS
BEGIN
	SELECT * FROM froum ORDER BY id DESC;
END
GO

CREATE PROCEDURE sp_GetLeaveWordForSpecial
	@School nvarchar(50),
	@Subject nvarchar(50)
AS
BEGIN
	SELECT * FROM froum WHERE School = @School AND Subject = @Subject ORDER BY id DESC;
END
GO

CREATE PROCEDURE sp_ReplyLeaveWord
	@id int,
	@Answer nvarchar(2000)
AS
BEGIN
	UPDATE froum SET Answer = @Answer, Answered = 1 WHERE id = @id;
END
GO

-- Seed: the admin account (password 123), 福建 / 福州市 with one community, news types with one news item each, fault kinds.

INSERT INTO bravenor_admin (username, password, adminClass, power, truename, schoolname, Subjects, Donly)
VALUES ('admin', '202CB962AC59075B964B07152D234B70', N'管理员', '1,1,1,1,1,1,1,1,1,1,1', N'管理员', '', '', 0);
GO

INSERT INTO bravenor_addone (addone) VALUES (N'福建');
GO

INSERT INTO bravenor_addtwo (addtwo, id_addone) SELECT N'福州市', id FROM bravenor_addone WHERE addone = N'福建';
GO

INSERT INTO bravenor_Only2 (Province, City, School, Remarks) VALUES (N'福建', N'福州市', N'鼓楼社区', '');
GO

INSERT INTO bravenor_news_type (type) VALUES (N'通知公告');
INSERT INTO bravenor_news_type (type) VALUES (N'水电通知');
INSERT INTO bravenor_news_type (type) VALUES (N'失物招领');
GO

INSERT INTO bravenor_news (type, title, content, counter, typeid, addman) SELECT type, N'欢迎使用物业报修系统', N'居民登录后可以在线报修、查看维修进度，并给物业管理员留言。', 0, id, N'管理员' FROM bravenor_news_type WHERE type = N'通知公告';
INSERT INTO bravenor_news (type, title, content, counter, typeid, addman) SELECT type, N'停水通知', N'本周六上午8点至12点检修供水管道，届时停水，请提前储水。', 0, id, N'管理员' FROM bravenor_news_type WHERE type = N'水电通知';
INSERT INTO bravenor_news (type, title, content, counter, typeid, addman) SELECT type, N'拾到钥匙一串', N'在小区大门口拾到钥匙一串，请失主到物业办公室认领。', 0, id, N'管理员' FROM bravenor_news_type WHERE type = N'失物招领';
GO

INSERT INTO bravenor_err_type (type) VALUES (N'水电');
INSERT INTO bravenor_err_type (type) VALUES (N'门窗');
INSERT INTO bravenor_err_type (type) VALUES (N'公共设施');
GO

INSERT INTO bravenor_err_type1 (type1, pid) SELECT N'水管漏水', id FROM bravenor_err_type WHERE type = N'水电';
INSERT INTO bravenor_err_type1 (type1, pid) SELECT N'电路故障', id FROM bravenor_err_type WHERE type = N'水电';
INSERT INTO bravenor_err_type1 (type1, pid) SELECT N'门锁损坏', id FROM bravenor_err_type WHERE type = N'门窗';
INSERT INTO bravenor_err_type1 (type1, pid) SELECT N'窗户破损', id FROM bravenor_err_type WHERE type = N'门窗';
INSERT INTO bravenor_err_type1 (type1, pid) SELECT N'电梯故障', id FROM bravenor_err_type WHERE type = N'公共设施';
INSERT INTO bravenor_err_type1 (type1, pid) SELECT N'路灯不亮', id FROM bravenor_err_type WHERE type = N'公共设施';
GO
