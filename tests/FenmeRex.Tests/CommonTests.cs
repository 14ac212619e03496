/*
 * Checks that a new Common loads the configuration both for itself and for its static lookup
 * tables. It expects three database types, with the factory name for each, and a connection to the
 * Sample catalog. It also expects the three templates in a fixed order, each with a generator
 * class name and a folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace FenmeRex.Tests
{
    public class CommonTests
    {
        public CommonTests()
        {
            ProgramFolder.Enter();
        }

        [Fact]
        public void StartListsTheDataBaseTypesConnectionsAndTemplatesOfConfig()
        {
            Common common = new Common();
            List<string> dataBases = common.GetDataBaseList();
            // GetDataBaseList gives no order the test relies on, so the list is sorted before it
            // is compared.
            dataBases.Sort();
            Assert.Equal(new[] { "Access", "MsSql2000", "MsSql2005" }, dataBases);
            Assert.Equal("MsSql2005DataBaseFactory", Common.DataBaseList["MsSql2005"]);
            Assert.Contains(common.GetConnList(), c => c.Contains("Initial Catalog=Sample"));
            // This list is compared unsorted, so GetTemplateList must return the templates in
            // exactly this order.
            Assert.Equal(new[] { "Build FrameWork Code (Chinese)", "Build FrameWork Code (Chinese) TemplateEngine", "HTML database document" }, common.GetTemplateList());
            foreach (string name in common.GetTemplateList())
            {
                // The form creates each generator by the typeName of its template.
                object build = Activator.CreateInstance("FenmeRex", "FenmeRex." + Common.TemplatetypeNameList[name]).Unwrap();
                // Each template's typeName, prefixed with the FenmeRex namespace, must name a
                // class in the FenmeRex assembly that implements IBuildFile.
                Assert.IsAssignableFrom<IBuildFile>(build);
                // Template folders are relative to the base directory. The template name is the
                // assertion message, so a failure tells which template has no folder.
                Assert.True(Directory.Exists(AppDomain.CurrentDomain.BaseDirectory + Common.TemplateList[name]), name);
            }
        }
    }
}
