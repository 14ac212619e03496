/*
 * Runs DDBuildFrameWork over TestTables.Shop() in namespace Shop and checks the generated files.
 * AssertFrameWorkFiles holds the checks and is shared with the TemplateEngine tests. It covers the
 * stored procedures, entities, data providers, facade and web pages for the tables Orders and
 * OrderLine and the view OpenOrders. Tables get every file. The view gets an entity and a list
 * page but no procedures, no provider methods and no edit page.
 */
using System.IO;
using Xunit;

namespace FenmeRex.Tests
{
    public class DDBuildFrameWorkTests
    {
        public DDBuildFrameWorkTests()
        {
            ProgramFolder.Enter();
        }

        [Fact]
        public void GoWithFrameWorkCodeWritesSqlEntitiesProvidersFacadeAndPages()
        {
            string save = TestTables.SaveFolder();
            using (DialogAnswers answers = new DialogAnswers("Shop"))
            {
                Assert.True(new DDBuildFrameWork().BuildFile(TestTables.Shop(), "Shop", "Build FrameWork Code (Chinese)", save));
                // A successful run shows no message box; only the namespace input box is answered.
                Assert.Empty(answers.Captions);
            }

            AssertFrameWorkFiles(save, "Web.Config");
        }

        /// <summary>
        /// The files that both framework generators write for TestTables.Shop() in namespace Shop;
        /// they differ only in the name of the pages' web.config.
        /// </summary>
        internal static void AssertFrameWorkFiles(string save, string webConfig)
        {
            string sql = File.ReadAllText(Path.Combine(save, "Sql/StoreProcedure.sql"));
            // The lines are joined with "\n". Orders_Add omits the identity column OrderId and
            // lists the other columns in table order: numeric(10,3) keeps its precision and scale,
            // and text gets no length.
            Assert.Contains("CREATE PROCEDURE [dbo].[Orders_Add]\n@CustomerName nvarchar(40) = '',\n@Total numeric (10,3) = 0,\n@Note text = ''\nAS", sql);
            // OrderLine.Shipped is a datetime, so its parameter defaults to getdate.
            Assert.Contains("@Shipped datetime = getdate", sql);
            // OrderLine has a two-column key, so each of its key columns appears in the WHERE
            // clause, joined by AND.
            Assert.Contains("WHERE [OrderId] = @OrderId AND [LineNumber] = @LineNumber", sql);
            Assert.DoesNotContain("OpenOrders", sql);

            string entity = File.ReadAllText(Path.Combine(save, "FrameWork/Components/OrdersEntity.cs"));
            Assert.Contains("namespace Shop.Components", entity);
            // numeric(10,3) becomes Double, with three zeros in the default because the scale is
            // 3.
            Assert.Contains("private Double _Total = 0.000f;", entity);
            Assert.True(File.Exists(Path.Combine(save, "FrameWork/Components/OrderLineEntity.cs")));
            Assert.True(File.Exists(Path.Combine(save, "FrameWork/Components/OpenOrdersEntity.cs")));

            string provider = File.ReadAllText(Path.Combine(save, "FrameWork/Data/DataProvider.cs"));
            Assert.Contains("public abstract Int32 AddOrders(OrdersEntity entity);", provider);
            // The Get method takes every key column with its .NET type: int becomes Int32 and
            // smallint becomes Int16.
            Assert.Contains("public abstract OrderLineEntity GetOrderLine(Int32 OrderId, Int16 LineNumber);", provider);
            // String columns are read through Convert.ToString and trimmed.
            Assert.Contains("entity.CustomerName = Convert.ToString(dr[\"CustomerName\"]).Trim();", provider);
            Assert.DoesNotContain("AddOpenOrders", provider);
            // Both providers are checked for nvarchar: SqlDbType.NVarChar here and
            // OleDbType.VarWChar for Access.
            Assert.Contains("SqlDbType.NVarChar", File.ReadAllText(Path.Combine(save, "FrameWork/Data/SqlDataProvider.cs")));
            Assert.Contains("OleDbType.VarWChar", File.ReadAllText(Path.Combine(save, "FrameWork/Data/AccessDataProvider.cs")));
            Assert.Contains("public class BusinessFacadeShop", File.ReadAllText(Path.Combine(save, "FrameWork/BusinessFacadeShop.cs")));

            string web = Path.Combine(save, "FrameWork.Web");
            Assert.Contains("title=\"请输入客户~40:\"", File.ReadAllText(Path.Combine(web, "Orders/Default.aspx")));
            Assert.Contains("sb.AppendFormat(\" AND CustomerName like '%{0}%' \", Common.inSQL(CustomerName_Value));", File.ReadAllText(Path.Combine(web, "Orders/Default.aspx.cs")));
            Assert.Contains("title=\"请输入客户~40:!\"", File.ReadAllText(Path.Combine(web, "Orders/Manager.aspx")));
            // The edit page reads the record index IDX from the query string as an Int with length
            // 10.
            Assert.Contains("Int32 IDX = (Int32)Common.sink(\"IDX\", MethodType.Get, 10, 0, DataType.Int);", File.ReadAllText(Path.Combine(web, "Orders/Manager.aspx.cs")));
            Assert.True(File.Exists(Path.Combine(web, "OpenOrders/" + webConfig)));
            Assert.True(File.Exists(Path.Combine(web, "OpenOrders/Default.aspx.cs")));
            // Views have a list page and a web.config but no edit page.
            Assert.False(File.Exists(Path.Combine(web, "OpenOrders/Manager.aspx")));
        }
    }
}
