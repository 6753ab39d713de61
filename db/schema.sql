-- The tables that the procedures in src/ read and write. Written for SQLite, which stands in
-- for SQL Server: dates and times are stored as text 'yyyy-MM-dd HH:mm:ss', and the empty date
-- as '1753-01-01 00:00:00'.

-- Users.
CREATE TABLE NMUSU10 (
   UseCod     nvarchar(20) NOT NULL PRIMARY KEY,
   UseNom     nchar(30),
   UseApePat  nchar(20),
   UseApeMat  nchar(20)
);

-- Organisation: each collaborator (OrgCUseCod) under a boss (OrgJUseCod).
CREATE TABLE ACTORGA10 (
   OrgCUseCod nvarchar(20) NOT NULL PRIMARY KEY,
   OrgJUseCod nvarchar(20),
   OrgCNomC   nvarchar(100)
);

-- Clients.
CREATE TABLE FATCLI10 (
   FATCLICod  nvarchar(20) NOT NULL PRIMARY KEY,
   FATCLINom  nvarchar(100)
);

-- Works.
CREATE TABLE ACMTRAB10 (
   TrabCod    nchar(5) NOT NULL PRIMARY KEY,
   TrabDes    nvarchar(100)
);

-- Work types.
CREATE TABLE ACMTTRA10 (
   TTraCod    nchar(5) NOT NULL PRIMARY KEY,
   TTraDes    nvarchar(100)
);

-- Activity types, by work.
CREATE TABLE ACMTTAC10 (
   TrabCod    nchar(5) NOT NULL,
   TActCod    nchar(2) NOT NULL,
   TActDes    nvarchar(100),
   PRIMARY KEY (TrabCod, TActCod)
);

-- Tasks. CActPrio: 1 Alta, 2 Media, 3 Baja.
CREATE TABLE ACMACTI10 (
   CActCod      nchar(16) NOT NULL PRIMARY KEY,
   CActDes      nvarchar(1200),
   ActSupUseCod nvarchar(20) NOT NULL,
   ActReqUseCod nvarchar(20),
   TrabCod      nchar(5),
   FATCLICod    nvarchar(20),
   TTraCod      nchar(5),
   CActFchIni   datetime,
   CActFchFin   datetime,
   CActFchRepr  datetime,
   CActPorAva   smallint,
   CActPrio     smallint,
   CActComExt   nvarchar(1000),
   TareClie     nvarchar(100)
);

-- Responsible people of a task.
CREATE TABLE ACTRESP10 (
   CActCod    nchar(16) NOT NULL,
   ResUseCod  nvarchar(20) NOT NULL,
   PRIMARY KEY (CActCod, ResUseCod)
);

-- Activities: the time a user spent on a task on one day.
CREATE TABLE ACTACTI10 (
   CActCod    nchar(16) NOT NULL,
   ActNro     int NOT NULL,
   UseCod     nvarchar(20) NOT NULL,
   ActFch     datetime NOT NULL,
   ActHorIni  datetime NOT NULL,
   ActHorFin  datetime NOT NULL,
   ActDes     nvarchar(1000) NOT NULL,
   TrabCod_ST nchar(5) NOT NULL,
   TActCod_ST nchar(2),
   PRIMARY KEY (CActCod, ActNro)
);

-- Uploaded files.
CREATE TABLE ACMARC10 (
   ArcID      nvarchar(100) NOT NULL PRIMARY KEY,
   ArcNom     nvarchar(2000) NOT NULL,
   ArcTip     nvarchar(10) NOT NULL,
   ArcFch     datetime NOT NULL
);

-- Audit entries.
CREATE TABLE ACTAACT10 (
   AActID     nvarchar(100) NOT NULL PRIMARY KEY,
   AActFch    datetime NOT NULL,
   AActUsu    nvarchar(20) NOT NULL,
   AActUsuNom nvarchar(100) NOT NULL,
   AActPgmNom nvarchar(100) NOT NULL,
   AActPgmDes nvarchar(200) NOT NULL,
   AActDes    nvarchar(2000) NOT NULL
);
