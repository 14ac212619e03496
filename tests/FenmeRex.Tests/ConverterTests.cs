/*
 * Builds one table with an identity key and one column of each of 23 SQL types, then runs both
 * framework generators over it. Each generator writes to its own new folder, and the dialogs they
 * open are answered with the namespace "Types". The test then reads the entity, the stored
 * procedure script, the Access provider and the edit page back as text and searches them for exact
 * fragments. Any change in spacing or default literals in a template fails the test.
 */
using System.Collections.Generic;
using System.IO;
using FenmeRex.DataAccess.Components;
using Xunit;

namespace FenmeRex.Tests
{
    /// <summary>
    /// The type rules of both code generators: each SQL type's .NET type and default in the
    /// entity, its SQL type and default in the stored procedure, float's OleDb type in the Access
    /// provider, and the fixed lengths of text and ntext in the edit page.
    /// </summary>
    public class ConverterTests
    {
        // code, SQL type, length, scale, .NET field, stored procedure parameter
        private static readonly string[][] Types =
        {
            new[] { "Flag", "bit", "1", "0", "Boolean _Flag = false;", "@Flag bit = 0" },
            new[] { "Whole", "int", "10", "0", "Int32 _Whole = 0;", "@Whole int = 0" },
            new[] { "Small", "smallint", "5", "0", "Int16 _Small = 0;", "@Small smallint = 0" },
            new[] { "Tiny", "tinyint", "3", "0", "Byte _Tiny = 0;", "@Tiny tinyint = 0" },
            new[] { "Big", "bigint", "19", "0", "Int64 _Big = 0;", "@Big bigint = 0" },
            new[] { "Amount", "numeric", "18", "2", "Double _Amount = 0.00f;", "@Amount numeric (18,2) = 0" },
            new[] { "Count", "numeric", "10", "0", "Decimal _Count = 0;", "@Count numeric (10,0) = 0" },
            new[] { "Tax", "decimal", "9", "4", "Double _Tax = 0.0000f;", "@Tax numeric (9,4) = 0" },
            new[] { "Price", "money", "19", "4", "Double _Price = 0.0000f;", "@Price money = 0" },
            new[] { "Fee", "smallmoney", "10", "4", "Double _Fee = 0.0000f;", "@Fee smallmoney = 0" },
            new[] { "Weight", "float", "53", "0", "Double _Weight = 0;", "@Weight float = 0" },
            new[] { "Ratio", "real", "24", "0", "Single _Ratio = 0;", "@Ratio real = 0" },
            new[] { "Created", "datetime", "23", "3", "DateTime _Created = DateTime.Now;", "@Created datetime = getdate" },
            new[] { "Seen", "smalldatetime", "16", "0", "DateTime _Seen = DateTime.Now;", "@Seen smalldatetime = getdate" },
            new[] { "Code", "char", "10", "0", "String _Code = \"\";", "@Code char(10) = ''" },
            new[] { "Email", "varchar", "100", "0", "String _Email = \"\";", "@Email varchar(100) = ''" },
            new[] { "Notes", "text", "0", "0", "String _Notes = \"\";", "@Notes text = ''" },
            new[] { "Initials", "nchar", "3", "0", "String _Initials = \"\";", "@Initials nchar(3) = ''" },
            new[] { "Name", "nvarchar", "50", "0", "String _Name = \"\";", "@Name nvarchar(50) = ''" },
            new[] { "Remark", "ntext", "0", "0", "String _Remark = \"\";", "@Remark ntext = ''" },
            new[] { "Sum", "binary", "16", "0", "Byte[] _Sum = null;", "@Sum binary(16) = null" },
            new[] { "Thumb", "varbinary", "200", "0", "Byte[] _Thumb = null;", "@Thumb varbinary(200) = null" },
            new[] { "Photo", "image", "0", "0", "Byte[] _Photo = null;", "@Photo image = null" },
        };

        public ConverterTests()
        {
            ProgramFolder.Enter();
        }

        [Fact]
        public void BothGeneratorsMapEverySqlType()
        {
            TableEntity table = new TableEntity { TableCode = "AllTypes", TableName = "AllTypes", IsIdentity = true };
            // The Id column is the only key and identity column, which matches IsIdentity on the
            // table. It is also the only column that is not nullable. Every typed column has an
            // empty default.
            table.TableColume.Add(TestTables.Colume("Id", "Id", "int", "10", "0", true, true, false, ""));
            // The code is used as both code and name, so every field and parameter in the output
            // is named after the code.
            foreach (string[] type in Types)
                table.TableColume.Add(TestTables.Colume(type[0], type[0], type[1], type[2], type[3], false, false, true, ""));
            List<TableEntity> tables = new List<TableEntity> { table };

            // The generators and the template names are paired by index: generator g is run with
            // templates[g].
            IBuildFile[] generators = { new DDBuildFrameWork(), new DDBuildFrameWorkTemplateEngine() };
            string[] templates = { "Build FrameWork Code (Chinese)", "Build FrameWork Code (Chinese) TemplateEngine" };
            for (int g = 0; g < generators.Length; g++)
            {
                // Each generator gets a fresh folder, so the second one's files can't be confused
                // with the first one's.
                string save = TestTables.SaveFolder();
                using (DialogAnswers answers = new DialogAnswers("Types"))
                {
                    // BuildFile returns true only if it wrote everything; the files read below
                    // depend on it.
                    Assert.True(generators[g].BuildFile(tables, "Shop", templates[g], save));
                }
                string entity = File.ReadAllText(Path.Combine(save, "FrameWork/Components/AllTypesEntity.cs"));
                string sql = File.ReadAllText(Path.Combine(save, "Sql/StoreProcedure.sql"));
                foreach (string[] type in Types)
                {
                    // The "private " prefix ties the match to a field declaration. The scale sets
                    // the default's literal: numeric(18,2) gives "Double _Amount = 0.00f" and
                    // decimal(9,4) gives "0.0000f". With scale 0, numeric(10,0) becomes Decimal
                    // with a plain 0.
                    Assert.Contains("private " + type[4], entity);
                    // Procedure parameters show further rules. decimal is written as "numeric
                    // (9,4)", with a space before the parenthesis, while char and varchar lengths
                    // follow the type directly. Dates default to getdate, binary types to null,
                    // and text, ntext and image carry no length.
                    Assert.Contains(type[5], sql);
                }
                // Only float is checked in the Access provider, where it must become
                // OleDbType.Double.
                Assert.Contains("command.Parameters.Add(\"@Weight\", OleDbType.Double)", File.ReadAllText(Path.Combine(save, "FrameWork/Data/AccessDataProvider.cs")));
                string manager = File.ReadAllText(Path.Combine(save, "FrameWork.Web/AllTypes/Manager.aspx.cs"));
                // text has length 0 in the table, so the page uses 2147483647 (2^31−1), the
                // largest character count of a SQL Server text value.
                Assert.Contains("Notes_Value = (string)Common.sink(Notes_Input.UniqueID, MethodType.Post, 2147483647, 0, DataType.Str);", manager);
                // ntext gets 1073741823 (2^30−1), the largest character count of ntext, which is
                // half of text's because each character takes two bytes.
                Assert.Contains("Remark_Value = (string)Common.sink(Remark_Input.UniqueID, MethodType.Post, 1073741823, 0, DataType.Str);", manager);
            }
        }
    }
}
