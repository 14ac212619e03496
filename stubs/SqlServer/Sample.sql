-- Sample database of the SQL Server stand-in: the connection "Initial Catalog=Sample" of Config.xml.
CREATE TABLE dbo.Customer (
    CustomerId int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Name nvarchar(50) NOT NULL,
    Code char(10) NULL,
    Email varchar(100) NULL,
    Notes text NULL,
    Remark ntext NULL,
    Initials nchar(3) NULL,
    IsActive bit NOT NULL DEFAULT (1),
    Age tinyint NULL,
    Rank smallint NULL,
    Visits bigint NULL DEFAULT 0,
    Created datetime NOT NULL DEFAULT (getdate()),
    LastSeen smalldatetime NULL
)
GO
CREATE TABLE dbo.Product (
    ProductCode varchar(20) NOT NULL,
    Price money NOT NULL DEFAULT (0),
    Discount smallmoney NULL,
    Weight float NULL,
    Ratio real NULL,
    Amount numeric(18, 2) NULL,
    Tax decimal(9, 4) NULL,
    Photo image NULL,
    Thumbnail varbinary(200) NULL,
    Checksum binary(16) NULL
)
GO
CREATE TABLE dbo.OrderLine (
    OrderId int NOT NULL,
    LineNumber int NOT NULL,
    ProductCode varchar(20) NOT NULL,
    Quantity int NOT NULL DEFAULT (1),
    CONSTRAINT PK_OrderLine PRIMARY KEY CLUSTERED (OrderId, LineNumber)
)
GO
CREATE VIEW dbo.ActiveCustomer AS SELECT CustomerId, Name, Email FROM dbo.Customer
GO
EXEC sp_addextendedproperty N'MS_Description', N'客户', N'user', N'dbo', N'table', N'Customer'
EXEC sp_addextendedproperty N'MS_Description', N'客户名称', N'user', N'dbo', N'table', N'Customer', N'column', N'Name'
EXEC sp_addextendedproperty N'MS_Description', N'订单明细', N'user', N'dbo', N'table', N'OrderLine'
EXEC sp_addextendedproperty N'MS_Description', N'数量', N'user', N'dbo', N'table', N'OrderLine', N'column', N'Quantity'
GO
