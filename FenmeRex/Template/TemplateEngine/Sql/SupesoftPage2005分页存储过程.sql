/******************************************************************************
 * SupesoftPage: one page of a table's rows, for SQL Server 2005.
 *   @TableName  the table or view
 *   @Fields     the columns to return
 *   @OrderBy    the order, such as 'OrderId DESC'
 *   @Where      the condition, such as 'Total > 10'
 *   @PageIndex  the page, from 1
 *   @PageSize   the rows on a page
 * EXEC SupesoftPage 'Orders', '*', 'OrderId DESC', '1 = 1', 2, 20
 ******************************************************************************/
IF EXISTS (SELECT * FROM sysobjects WHERE id = OBJECT_ID(N'[dbo].[SupesoftPage]') AND OBJECTPROPERTY(id, N'IsProcedure') = 1)
DROP PROCEDURE [dbo].[SupesoftPage]
GO
CREATE PROCEDURE [dbo].[SupesoftPage]
@TableName nvarchar(255),
@Fields nvarchar(1000) = '*',
@OrderBy nvarchar(255),
@Where nvarchar(2000) = '1 = 1',
@PageIndex int = 1,
@PageSize int = 20
AS
SET NOCOUNT ON
DECLARE @sql nvarchar(4000), @First int, @Last int
IF @PageIndex < 1 SET @PageIndex = 1
SET @First = (@PageIndex - 1) * @PageSize + 1
SET @Last = @PageIndex * @PageSize
SET @sql = 'SELECT * FROM (SELECT ROW_NUMBER() OVER (ORDER BY ' + @OrderBy + ') AS RowNumber, ' + @Fields
    + ' FROM ' + @TableName + ' WHERE ' + @Where + ') AS Page WHERE RowNumber BETWEEN @First AND @Last ORDER BY RowNumber'
EXEC sp_executesql @sql, N'@First int, @Last int', @First, @Last
GO
