-- Stand-in for the HelpMate database, which is the vendor's and can't be had: the plainest tables
-- and the eight procedures that HelpMate's dataClass calls, with its parameter names and result
-- columns. Load it into a SQL Server with: sqlcmd -S localhost -E -i HelpMate.sql
CREATE DATABASE HelpMate;
GO
USE HelpMate;
GO

CREATE TABLE Customer (
    RecId INT IDENTITY PRIMARY KEY,
    CustomerName NVARCHAR(100) NOT NULL,
    MacAddress NVARCHAR(50) NULL
);
CREATE TABLE Issue (
    IssueId INT IDENTITY PRIMARY KEY,
    IssueText NVARCHAR(200) NOT NULL
);
CREATE TABLE CallRequest (
    RecId INT IDENTITY PRIMARY KEY,
    IPaddress NVARCHAR(50), MacAddress NVARCHAR(50), UserName NVARCHAR(100), Issue NVARCHAR(200),
    Name NVARCHAR(100), EmailId NVARCHAR(100), MobNo NVARCHAR(30), Address NVARCHAR(500),
    IssueDetail NVARCHAR(MAX),
    CreatedOn DATETIME NOT NULL DEFAULT GETDATE()
);
CREATE TABLE SystemInformation (
    RecId INT IDENTITY PRIMARY KEY,
    IPaddress NVARCHAR(50), Macaddress NVARCHAR(50),
    CreatedOn DATETIME NOT NULL DEFAULT GETDATE()
);
CREATE TABLE SubscribePlan (
    RecId INT IDENTITY PRIMARY KEY,
    CustomerRecId INT NOT NULL REFERENCES Customer(RecId),
    PlanName NVARCHAR(100), ValidTill DATETIME
);
CREATE TABLE LiveMessage (
    RecId INT IDENTITY PRIMARY KEY,
    CustRecId INT NULL,
    Message NVARCHAR(1000) NOT NULL
);
CREATE TABLE LogsCustomerHelpMate (
    RecId INT IDENTITY PRIMARY KEY,
    CustRecId INT, ApplicationName NVARCHAR(100),
    CreatedOn DATETIME NOT NULL DEFAULT GETDATE()
);
GO

INSERT INTO Issue (IssueText) VALUES (N'Slow computer'), (N'Virus or malware'), (N'Internet connection'), (N'Printer'), (N'Other');
GO

CREATE PROCEDURE InsCallRequest
    @IPaddress NVARCHAR(50), @MacAddress NVARCHAR(50), @UserName NVARCHAR(100) = NULL, @Issue NVARCHAR(200),
    @Name NVARCHAR(100) = NULL, @EmailId NVARCHAR(100) = NULL, @MobNo NVARCHAR(30) = NULL,
    @Address NVARCHAR(500) = NULL, @IssueDetail NVARCHAR(MAX)
AS
    INSERT INTO CallRequest (IPaddress, MacAddress, UserName, Issue, Name, EmailId, MobNo, Address, IssueDetail)
    VALUES (@IPaddress, @MacAddress, @UserName, @Issue, @Name, @EmailId, @MobNo, @Address, @IssueDetail);
GO

CREATE PROCEDURE InsSystemInformation @IPaddress NVARCHAR(50), @Macaddress NVARCHAR(50)
AS
    INSERT INTO SystemInformation (IPaddress, Macaddress) VALUES (@IPaddress, @Macaddress);
GO

-- Select Call reads the issue text from the second column.
CREATE PROCEDURE getIssue
AS
    SELECT IssueId, IssueText FROM Issue ORDER BY IssueId;
GO

-- The activation check. This stand-in always refuses: it returns no row, changes nothing and
-- says so in @ResultMsg. A row would carry the columns that HelpMate's start reads.
CREATE PROCEDURE CheckActivationOnLoad
    @IPAddress NVARCHAR(50), @MacAddress NVARCHAR(50), @CustID NVARCHAR(50) = NULL,
    @ActivationKey NVARCHAR(100) = NULL, @ResultMsg NVARCHAR(500) OUTPUT
AS
    SET @ResultMsg = N'This copy of HelpMate is not activated on this machine.';
    SELECT RecId, CustomerName FROM Customer WHERE 1 = 0;
GO

CREATE PROCEDURE getProfileOfCustomer @UserRecId INT = NULL, @Macaddress NVARCHAR(50) = NULL
AS
    SELECT RecId, CustomerName, MacAddress FROM Customer WHERE RecId = @UserRecId;
GO

CREATE PROCEDURE getSubscribePlan @CustomerRecId INT = NULL
AS
    SELECT RecId, PlanName, ValidTill FROM SubscribePlan WHERE CustomerRecId = @CustomerRecId;
GO

CREATE PROCEDURE getLiveMessage @CustRecId INT = NULL, @Macaddress NVARCHAR(50) = NULL
AS
    SELECT RecId, Message FROM LiveMessage WHERE CustRecId IS NULL OR CustRecId = @CustRecId;
GO

CREATE PROCEDURE InsLogsCustomerHelpMate @CustRecId INT, @ApplicationName NVARCHAR(100)
AS
    INSERT INTO LogsCustomerHelpMate (CustRecId, ApplicationName) VALUES (@CustRecId, @ApplicationName);
GO
