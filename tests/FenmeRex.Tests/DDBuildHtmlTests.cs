/*
 * Runs DDBuildHtml over TestTables.Shop() in namespace Shop without answering any dialog. It then
 * checks the three pages: index.htm titled with the namespace, left.htm linking each table and
 * view to its anchor in Table.htm, and Table.htm with a heading and one row per column.
 */
using System.IO;
using Xunit;

namespace FenmeRex.Tests
{
    public class DDBuildHtmlTests
    {
        public DDBuildHtmlTests()
        {
            ProgramFolder.Enter();
        }

        [Fact]
        public void GoWithHtmlDocumentWritesIndexLeftAndTablePages()
        {
            string save = TestTables.SaveFolder();
            Assert.True(new DDBuildHtml().BuildFile(TestTables.Shop(), "Shop", "HTML database document", save));

            Assert.Contains("<title>Shop</title>", File.ReadAllText(Path.Combine(save, "index.htm")));
            string left = File.ReadAllText(Path.Combine(save, "left.htm"));
            Assert.Contains("<h3>Shop</h3>", left);
            // The link text is the code; a description, when there is one, follows the link.
            Assert.Contains("<a href=\"Table.htm#Orders\" target=\"main\">Orders</a> 订单", left);
            Assert.Contains("<a href=\"Table.htm#OpenOrders\" target=\"main\">OpenOrders</a>", left);

            string table = File.ReadAllText(Path.Combine(save, "Table.htm"));
            Assert.Contains("<a name=\"OrderLine\"></a>OrderLine OrderLine</h3>", table);
            // A heading shows the code, then the name, which falls back to the code. Views add
            // "(View)".
            Assert.Contains("<a name=\"OpenOrders\"></a>OpenOrders OpenOrders (View)</h3>", table);
            // The cells are code, name, type, length and scale, then a √ for each of key, identity
            // and nullable, then the default. This is Orders.OrderId: a key and identity column
            // that is not nullable.
            Assert.Contains("<tr><td>OrderId</td><td>OrderId</td><td>int</td><td>10</td><td>0</td><td>√</td><td>√</td><td></td><td></td></tr>", table);
            Assert.Contains("<tr><td>Total</td><td>Total</td><td>numeric</td><td>10</td><td>3</td><td></td><td></td><td>√</td><td>(0)</td></tr>", table);
            // Defaults are shown as the database stores them, in parentheses, so getdate() becomes
            // (getdate()).
            Assert.Contains("<tr><td>Shipped</td><td>Shipped</td><td>datetime</td><td>23</td><td>3</td><td></td><td></td><td></td><td>(getdate())</td></tr>", table);
        }
    }
}
