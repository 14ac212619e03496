/*
 * Reads the schema of ShopDatabase through DBHelp.GetDataBaseTable twice. One read uses the
 * MsSql2005 factory and the other the MsSql2000 factory, each by the name configured in
 * Common.DataBaseList. Both must give the same tables, columns, names and defaults. They differ
 * only in whether the view is marked as having an identity column. The class fixture means xUnit
 * builds one ShopDatabase, runs Script once, and shares it across all tests of the class.
 */
using System.Collections.Generic;
using System.Linq;
using FenmeRex.DataAccess;
using FenmeRex.DataAccess.Components;
using Xunit;

namespace FenmeRex.Tests
{
    public class ShopDatabase : SqlServerStandIn
    {
        /// <summary>
        /// The script mixes the schema forms the readers must handle: "dbo." and "[dbo].[...]"
        /// names, a named and an unnamed primary key, a unique constraint and GO batch separators.
        /// It also adds extended properties in both named and positional form. Only MS_Description
        /// supplies names; the MS_Caption property must be ignored.
        /// </summary>
        public const string Script = @"
CREATE TABLE dbo.Orders (
    OrderId int IDENTITY(1,1) NOT NULL,
    CustomerName nvarchar(40) NOT NULL,
    Total numeric(10, 3) NULL DEFAULT (0),
    Note text NULL,
    CONSTRAINT PK_Orders PRIMARY KEY (OrderId),
    CONSTRAINT UQ_Orders_CustomerName UNIQUE (CustomerName)
)
CREATE TABLE [dbo].[OrderLine] (
    OrderId int NOT NULL,
    LineNumber smallint NOT NULL,
    Shipped datetime NOT NULL DEFAULT getdate(),
    PRIMARY KEY NONCLUSTERED (OrderId, LineNumber)
)
GO
CREATE VIEW OpenOrders AS SELECT OrderId, CustomerName FROM Orders
GO
EXEC sp_addextendedproperty @name = N'MS_Description', @value = N'订单', @level0type = N'user', @level0name = N'dbo', @level1type = N'table', @level1name = N'Orders'
EXEC sp_addextendedproperty 'MS_Description', '客户', 'user', 'dbo', 'table', 'Orders', 'column', 'CustomerName'
EXEC sp_addextendedproperty 'MS_Caption', 'Customer', 'user', 'dbo', 'table', 'Orders', 'column', 'CustomerName'
";

        public ShopDatabase() : base(Script)
        {
        }
    }

    public class DataBaseTests : IClassFixture<ShopDatabase>
    {
        private readonly ShopDatabase _Server;

        public DataBaseTests(ShopDatabase server)
        {
            ProgramFolder.Enter();
            _Server = server;
        }

        private List<TableEntity> Connect(string dataBaseType, out string dataBaseCode)
        {
            // The factory is picked by the name configured for the type. The database code comes
            // back through the out parameter.
            return new DBHelp().GetDataBaseTable(_Server.ConnectionString, Common.DataBaseList[dataBaseType].ToString(), out dataBaseCode);
        }

        private static void AssertColume(TableColume colume, string code, string name, string type, string length, string scale, bool key, bool identity, bool nullable, string defaultValue)
        {
            // Comparing whole arrays makes a failure show every field of the column at once. The
            // order is code, name, type, length, scale, key, identity, nullable and default.
            Assert.Equal(new object[] { code, name, type, length, scale, key, identity, nullable, defaultValue },
                new object[] { colume.Colume_Code, colume.Colume_Name, colume.Colume_Type, colume.Colume_Length, colume.Colume_Scale, colume.Colume_IsKey, colume.Colume_Identity, colume.Colume_IsNullAble, colume.Colume_DefaultValue });
        }

        /// <summary>
        /// Tables by name, then views; what both readers read alike.
        /// </summary>
        private static void AssertTables(List<TableEntity> tables)
        {
            // Tables come first in name order, then views, so "OrderLine" sorts before "Orders".
            Assert.Equal(new[] { "OrderLine", "Orders", "OpenOrders" }, tables.Select(t => t.TableCode));
            Assert.All(tables, t => Assert.Equal("Shop", t.DataBaseCode));

            TableEntity line = tables[0];
            // OrderLine has no description, so its name is its code. It has no identity column, so
            // IsIdentity is false.
            Assert.Equal(new object[] { "OrderLine", false, false }, new object[] { line.TableName, line.IsIdentity, line.IsView });
            AssertColume(line.TableColume[0], "OrderId", "OrderId", "int", "10", "0", true, false, false, "");
            AssertColume(line.TableColume[1], "LineNumber", "LineNumber", "smallint", "5", "0", true, false, false, "");
            // A datetime reads as length 23 and scale 3. The default comes back as SQL Server
            // stores it, "(getdate())", although the script wrote getdate().
            AssertColume(line.TableColume[2], "Shipped", "Shipped", "datetime", "23", "3", false, false, false, "(getdate())");

            TableEntity orders = tables[1];
            // The table's name comes from its MS_Description, and the identity column OrderId
            // makes IsIdentity true.
            Assert.Equal(new object[] { "订单", true, false }, new object[] { orders.TableName, orders.IsIdentity, orders.IsView });
            AssertColume(orders.TableColume[0], "OrderId", "OrderId", "int", "10", "0", true, true, false, "");
            // The column's name is its MS_Description. The MS_Caption "Customer" on the same
            // column is not used.
            AssertColume(orders.TableColume[1], "CustomerName", "客户", "nvarchar", "40", "0", false, false, false, "");
            // The numeric precision is read as the length, so numeric(10,3) gives "10" and "3".
            // The default reads as "(0)".
            AssertColume(orders.TableColume[2], "Total", "Total", "numeric", "10", "3", false, false, true, "(0)");
            Assert.Equal("text", orders.TableColume[3].Colume_Type);

            // Views: precisions as lengths.
            TableEntity view = tables[2];
            Assert.Equal(new object[] { "OpenOrders", true }, new object[] { view.TableName, view.IsView });
            // In the view, OrderId is not a key but keeps its identity flag, and it has no
            // default.
            AssertColume(view.TableColume[0], "OrderId", "OrderId", "int", "10", "0", false, true, false, "");
            // Descriptions are not carried into the view, so the view's CustomerName is named by
            // its code.
            AssertColume(view.TableColume[1], "CustomerName", "CustomerName", "nvarchar", "40", "0", false, false, false, "");
        }

        [Fact]
        public void ConnectMsSql2005ReadsTablesAndViews()
        {
            string dataBaseCode;
            List<TableEntity> tables = Connect("MsSql2005", out dataBaseCode);
            // The returned database code is also the DataBaseCode of every table.
            Assert.Equal("Shop", dataBaseCode);
            AssertTables(tables);
            // No identity mark on the view itself.
            Assert.False(tables[2].IsIdentity);
        }

        [Fact]
        public void ConnectMsSql2000ReadsTablesAndViews()
        {
            string dataBaseCode;
            List<TableEntity> tables = Connect("MsSql2000", out dataBaseCode);
            Assert.Equal("Shop", dataBaseCode);
            AssertTables(tables);
            // An identity column marks the view.
            Assert.True(tables[2].IsIdentity);
        }
    }
}
