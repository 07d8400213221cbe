create table ST_Users
(
	ST_UserID integer primary key,
	ST_ID integer generated always as (ST_UserID),
	ST_Name text not null,
	ST_Pass text not null,
	ST_Type text not null
);
create table ST_CourseInfo
(
	ST_CourseID integer primary key,
	ST_CourseName text not null,
	ST_IsDeleted integer not null default 0
);
create table ST_QuestionInfo
(
	ST_QuestionID integer primary key,
	ST_QuestionDes text not null,
	ST_Answer1 text not null,
	ST_Answer2 text not null,
	ST_Answer3 text not null,
	ST_Answer4 text not null,
	ST_RightAnswer text not null,
	ST_CourseID integer not null,
	ST_IsDeleted integer not null default 0
);
