-- barcodedb: the three tables DownLoadPrintDll's DownLoad job reads.
-- Dates are written as 'yyyy-MM-dd HH:mm:ss'.

CREATE TABLE tblBarcodeMasterTemplate (
    MasterTemplateID integer PRIMARY KEY,
    TemplateName varchar(100),
    VersionID varchar(20),
    ProductCode varchar(50),
    UpcType varchar(20),
    BartenderFile image,
    CreateUser varchar(50),
    CreateDate datetime,
    ValidDate datetime,
    InValidDate datetime,
    Isvalid int
);

CREATE TABLE tblBarcodeTemplateDetails (
    TemplateDetailsID integer PRIMARY KEY,
    TemplateName varchar(100),
    VersionID varchar(20),
    UpcType varchar(20),
    Model varchar(100),
    TemplateAssocDataID bigint,
    ModelValue varchar(200),
    Isvalid int
);

CREATE TABLE tblBarcodeTemplAssocData (
    TemplateAssocDataID integer PRIMARY KEY,
    RelationTable varchar(100),
    RelationData varchar(100),
    RelationName varchar(100),
    UpcType varchar(20),
    IsStoredProcedure int,
    Isvalid int
);
