/******************************************************************************
 * SuperPaging: one page of a table's rows, for SQL Server 2000.
 *   @TableName  the table or view
 *   @KeyField   a column whose values are unique, such as the identity column
 *   @Fields     the columns to return
 *   @OrderBy    the order, such as 'OrderId DESC'
 *   @Where      the condition, such as 'Total > 10'
 *   @PageIndex  the page, from 1
 *   @PageSize   the rows on a page
 * EXEC SuperPaging 'Orders', 'OrderId', '*', 'OrderId DESC', '1 = 1', 2, 20
 ******************************************************************************/
IF EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[dbo].[SuperPaging]') AND OBJECTPROPERTY(id, N'IsProcedure') = 1)
DROP PROCEDURE [dbo].[SuperPaging]
GO
CREATE PROCEDURE [dbo].[SuperPaging]
@TableName nvarchar(255),
@KeyField nvarchar(255),
@Fields nvarchar(1000) = '*',
@OrderBy nvarchar(255),
@Where nvarchar(2000) = '1 = 1',
@PageIndex int = 1,
@PageSize int = 20
AS
SET NOCOUNT ON
DECLARE @sql nvarchar(4000)
IF @PageIndex < 1 SET @PageIndex = 1
-- SQL Server 2000 has no ROW_NUMBER: the rows of the pages before this one are left out by key.
SET @sql = 'SELECT TOP ' + CAST(@PageSize AS varchar(10)) + ' ' + @Fields + ' FROM ' + @TableName
    + ' WHERE (' + @Where + ') AND ' + @KeyField + ' NOT IN (SELECT TOP ' + CAST((@PageIndex - 1) * @PageSize AS varchar(10)) + ' ' + @KeyField
    + ' FROM ' + @TableName + ' WHERE (' + @Where + ') ORDER BY ' + @OrderBy + ')'
    + ' ORDER BY ' + @OrderBy
EXEC sp_executesql @sql
GO
