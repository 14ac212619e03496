using System.IO;
using Xunit;

namespace FenmeRex.Tests
{
    public class DDBuildFrameWorkTemplateEngineTests
    {
        public DDBuildFrameWorkTemplateEngineTests()
        {
            ProgramFolder.Enter();
        }

        private static string Build(DialogAnswers answers)
        {
            string save = TestTables.SaveFolder();
            Assert.True(new DDBuildFrameWorkTemplateEngine().BuildFile(TestTables.Shop(), "Shop", "Build FrameWork Code (Chinese) TemplateEngine", save));
            Assert.Empty(answers.Captions);
            return save;
        }

        [Fact]
        public void GoWithTemplateEngineWritesTheFilesAndOffersTheLastNamespace()
        {
            string save;
            using (DialogAnswers answers = new DialogAnswers("Shop"))
            {
                save = Build(answers);
            }

            string sql = File.ReadAllText(Path.Combine(save, "Sql/StoreProcedure.sql"));
            Assert.Contains("CREATE PROCEDURE [dbo].[Orders_Add]\n@CustomerName nvarchar(40) = '',\n@Total numeric (10,3) = 0,\n@Note text = ''\nAS", sql);
            Assert.Contains("WHERE [OrderId] = @OrderId AND [LineNumber] = @LineNumber", sql);
            Assert.DoesNotContain("OpenOrders", sql);
            Assert.Contains("CREATE PROCEDURE [dbo].[SuperPaging]", File.ReadAllText(Path.Combine(save, "Sql/SuperPaging2000分页存储过程.Sql")));
            Assert.Contains("CREATE PROCEDURE [dbo].[SupesoftPage]", File.ReadAllText(Path.Combine(save, "Sql/SupesoftPage2005分页存储过程.sql")));

            Assert.Contains("private Double _Total = 0.000f;", File.ReadAllText(Path.Combine(save, "FrameWork/Components/OrdersEntity.cs")));
            Assert.True(File.Exists(Path.Combine(save, "FrameWork/Components/OpenOrdersEntity.cs")));
            string provider = File.ReadAllText(Path.Combine(save, "FrameWork/Data/DataProvider.cs"));
            Assert.Contains("public abstract Int32 AddOrders(OrdersEntity entity);", provider);
            Assert.Contains("public abstract OrderLineEntity GetOrderLine(Int32 OrderId, Int16 LineNumber);", provider);
            Assert.Contains("entity.CustomerName = Convert.ToString(dr[\"CustomerName\"]).Trim();", provider);
            Assert.DoesNotContain("AddOpenOrders", provider);
            Assert.Contains("SqlDbType.NVarChar", File.ReadAllText(Path.Combine(save, "FrameWork/Data/SqlDataProvider.cs")));
            Assert.Contains("OleDbType.VarWChar", File.ReadAllText(Path.Combine(save, "FrameWork/Data/AccessDataProvider.cs")));
            Assert.Contains("public class BusinessFacadeShop", File.ReadAllText(Path.Combine(save, "FrameWork/BusinessFacadeShop.cs")));

            string web = Path.Combine(save, "FrameWork.Web");
            Assert.True(File.Exists(Path.Combine(web, "Orders/web.config")));
            Assert.Contains("title=\"请输入客户~40:\"", File.ReadAllText(Path.Combine(web, "Orders/Default.aspx")));
            Assert.Contains("sb.AppendFormat(\" AND CustomerName like '%{0}%' \", Common.inSQL(CustomerName_Value));", File.ReadAllText(Path.Combine(web, "Orders/Default.aspx.cs")));
            Assert.Contains("title=\"请输入客户~40:!\"", File.ReadAllText(Path.Combine(web, "Orders/Manager.aspx")));
            Assert.Contains("        Int32 IDX = (Int32)Common.sink(\"IDX\", MethodType.Get, 10, 0, DataType.Int);", File.ReadAllText(Path.Combine(web, "Orders/Manager.aspx.cs")));
            Assert.True(File.Exists(Path.Combine(web, "OpenOrders/Default.aspx.cs")));
            Assert.False(File.Exists(Path.Combine(web, "OpenOrders/Manager.aspx")));

            using (DialogAnswers answers = new DialogAnswers("Shop2"))
            {
                save = Build(answers);
                Assert.Equal(new[] { "Shop" }, answers.Offered);
            }
            Assert.True(File.Exists(Path.Combine(save, "FrameWork/BusinessFacadeShop2.cs")));
        }

        [Fact]
        public void FailedGoIsReportedAndKeepsTheLastNamespace()
        {
            using (DialogAnswers answers = new DialogAnswers("Kept"))
            {
                Build(answers);
            }
            string notAFolder = Path.GetTempFileName();
            using (DialogAnswers answers = new DialogAnswers("Lost"))
            {
                Assert.False(new DDBuildFrameWorkTemplateEngine().BuildFile(TestTables.Shop(), "Shop", "Build FrameWork Code (Chinese) TemplateEngine", notAFolder));
                Assert.Equal(new[] { "Alert" }, answers.Captions);
            }
            using (DialogAnswers answers = new DialogAnswers("Kept"))
            {
                Build(answers);
                Assert.Equal(new[] { "Kept" }, answers.Offered);
            }
        }
    }
}
