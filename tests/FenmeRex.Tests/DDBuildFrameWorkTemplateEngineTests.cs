/*
 * Runs the TemplateEngine generator over TestTables.Shop() and follows the namespace it remembers
 * between runs. A run that succeeds writes the same framework files as DDBuildFrameWork, plus two
 * paging procedures. The next run's input box then offers the namespace that was last entered. A
 * run that cannot write shows one Alert and leaves the remembered namespace unchanged. The order
 * of the runs inside each test matters, because each run reads what the previous one left.
 */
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
            // Answered input boxes add to Offered, not Captions. An empty Captions list therefore
            // means a successful run showed no message box.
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

            // The two generators differ only in the casing of the pages' web.config name.
            DDBuildFrameWorkTests.AssertFrameWorkFiles(save, "web.config");
            Assert.Contains("CREATE PROCEDURE [dbo].[SuperPaging]", File.ReadAllText(Path.Combine(save, "Sql/SuperPaging2000分页存储过程.Sql")));
            Assert.Contains("CREATE PROCEDURE [dbo].[SupesoftPage]", File.ReadAllText(Path.Combine(save, "Sql/SupesoftPage2005分页存储过程.sql")));

            using (DialogAnswers answers = new DialogAnswers("Shop2"))
            {
                save = Build(answers);
                // The second run's input box offered "Shop", the first run's answer. The new
                // answer "Shop2" then names the facade file checked below.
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
            // GetTempFileName creates a file, so using its path as the save folder makes the
            // writes fail.
            string notAFolder = Path.GetTempFileName();
            using (DialogAnswers answers = new DialogAnswers("Lost"))
            {
                Assert.False(new DDBuildFrameWorkTemplateEngine().BuildFile(TestTables.Shop(), "Shop", "Build FrameWork Code (Chinese) TemplateEngine", notAFolder));
                // The failure is reported through exactly one message box captioned "Alert", and
                // BuildFile returns false.
                Assert.Equal(new[] { "Alert" }, answers.Captions);
            }
            using (DialogAnswers answers = new DialogAnswers("Kept"))
            {
                Build(answers);
                // The box offers "Kept", not "Lost", so an answer given during a failed run is not
                // remembered.
                Assert.Equal(new[] { "Kept" }, answers.Offered);
            }
        }
    }
}
