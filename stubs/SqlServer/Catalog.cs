// SQL Server stand-in: the catalog of a T-SQL script (CREATE TABLE, CREATE VIEW and
// sp_addextendedproperty) kept as SQL Server's catalog tables (sysobjects, syscolumns, systypes,
// sysindexes, sysindexkeys, syscomments, sysproperties, sys.extended_properties) in an in-memory
// SQLite database. A query is run there after the few T-SQL forms that SQLite lacks are rewritten.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    class Catalog
    {
        public class Result
        {
            public List<string> Names = new List<string>();
            public List<object[]> Rows = new List<object[]>();
        }

        class Column
        {
            public string Name, Type, Default;
            public int Length, Prec, Scale = -1;
            public bool Identity, NotNull;
        }

        /// <summary>
        /// The index of a PRIMARY KEY (xtype PK) or UNIQUE (xtype UQ) constraint.
        /// </summary>
        class Index
        {
            public string Name, XType;
            public bool Clustered;
            public List<Column> Columns = new List<Column>();
        }

        class Table
        {
            public int Id;
            public string Name;
            public bool IsView;
            public List<Column> Columns = new List<Column>();
            public List<Index> Indexes = new List<Index>();
        }

        // type name: xtype, byte length, precision, scale (-1: none); a length of 0 takes the
        // declared size, as does a numeric's precision.
        static readonly Dictionary<string, int[]> Types = new Dictionary<string, int[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "bit", new[] { 104, 1, 1, 0 } }, { "tinyint", new[] { 48, 1, 3, 0 } },
            { "smallint", new[] { 52, 2, 5, 0 } }, { "int", new[] { 56, 4, 10, 0 } },
            { "bigint", new[] { 127, 8, 19, 0 } }, { "numeric", new[] { 108, 0, 0, 0 } },
            { "decimal", new[] { 106, 0, 0, 0 } }, { "money", new[] { 60, 8, 19, 4 } },
            { "smallmoney", new[] { 122, 4, 10, 4 } }, { "float", new[] { 62, 8, 53, -1 } },
            { "real", new[] { 59, 4, 24, -1 } }, { "datetime", new[] { 61, 8, 23, 3 } },
            { "smalldatetime", new[] { 58, 4, 16, 0 } }, { "char", new[] { 175, 0, 0, -1 } },
            { "varchar", new[] { 167, 0, 0, -1 } }, { "text", new[] { 35, 16, 0, -1 } },
            { "nchar", new[] { 239, 0, 0, -1 } }, { "nvarchar", new[] { 231, 0, 0, -1 } },
            { "ntext", new[] { 99, 16, 0, -1 } }, { "binary", new[] { 173, 0, 0, -1 } },
            { "varbinary", new[] { 165, 0, 0, -1 } }, { "image", new[] { 34, 16, 0, -1 } },
        };

        static readonly string[] Schema =
        {
            "CREATE TABLE sysobjects (id INTEGER, name TEXT, xtype TEXT, status INTEGER)",
            "CREATE TABLE syscolumns (id INTEGER, name TEXT, colid INTEGER, colorder INTEGER, xtype INTEGER, xusertype INTEGER, length INTEGER, prec INTEGER, scale INTEGER, isnullable INTEGER, cdefault INTEGER, colstat INTEGER)",
            "CREATE TABLE systypes (name TEXT, xtype INTEGER, xusertype INTEGER)",
            "CREATE TABLE sysindexes (id INTEGER, indid INTEGER, name TEXT)",
            "CREATE TABLE sysindexkeys (id INTEGER, indid INTEGER, colid INTEGER, keyno INTEGER)",
            "CREATE TABLE syscomments (id INTEGER, text TEXT)",
            "CREATE TABLE sysproperties (id INTEGER, smallid INTEGER, type INTEGER, name TEXT, value TEXT)",
            "ATTACH DATABASE ':memory:' AS sys",
            "CREATE TABLE sys.extended_properties (class INTEGER, major_id INTEGER, minor_id INTEGER, name TEXT, value TEXT)",
        };

        readonly DbConnection _Connection;
        /// <summary>
        /// Keyed by the last part of a name only, so dbo.T and x.T are one entry here, unlike SQL
        /// Server, which keeps them apart by schema; a repeated CREATE TABLE adds a second set of
        /// rows, where SQL Server raises an error.
        /// </summary>
        readonly Dictionary<string, Table> _Tables = new Dictionary<string, Table>(StringComparer.OrdinalIgnoreCase);
        int _NextId = 1001;

        public Catalog(string script)
        {
            _Connection = DbProviderFactories.GetFactory("Mono.Data.Sqlite").CreateConnection();
            _Connection.ConnectionString = "Data Source=:memory:";
            _Connection.Open();
            foreach (string statement in Schema) Execute(statement);
            foreach (KeyValuePair<string, int[]> type in Types)
                Execute("INSERT INTO systypes VALUES (@p0, @p1, @p1)", type.Key, type.Value[0]);
            new ScriptReader(this, script).Read();
        }

        #region Catalog rows

        void AddTable(Table table)
        {
            table.Id = _NextId++;
            _Tables[table.Name] = table;
            Execute("INSERT INTO sysobjects VALUES (@p0, @p1, @p2, 0)", table.Id, table.Name, table.IsView ? "V" : "U");
            int colid = 0;
            foreach (Column column in table.Columns)
            {
                colid++;
                int[] type = Types[column.Type];
                int cdefault = 0;
                if (column.Default != null)
                {
                    cdefault = _NextId++;
                    // An unnamed default is named DF_table_column here, while SQL Server generates
                    // a name ending in a hexadecimal suffix.
                    Execute("INSERT INTO sysobjects VALUES (@p0, @p1, 'D', 0)", cdefault, "DF_" + table.Name + "_" + column.Name);
                    Execute("INSERT INTO syscomments VALUES (@p0, @p1)", cdefault, column.Default);
                }
                Execute("INSERT INTO syscolumns VALUES (@p0, @p1, @p2, @p2, @p3, @p3, @p4, @p5, @p6, @p7, @p8, @p9)",
                    table.Id, column.Name, colid, type[0], column.Length, column.Prec,
                    column.Scale < 0 ? (object)DBNull.Value : column.Scale, column.NotNull ? 0 : 1, cdefault, column.Identity ? 1 : 0);
            }
            // As in SQL Server, the clustered index is number 1 and the others count from 2.
            int nonclustered = 2;
            // A table with no clustered index gets no sysindexes row of indid 0, unlike SQL
            // Server, which keeps one for the heap.
            foreach (Index index in table.Indexes)
            {
                int indid = index.Clustered ? 1 : nonclustered++, keyno = 0;
                Execute("INSERT INTO sysobjects VALUES (@p0, @p1, @p2, 0)", _NextId++, index.Name, index.XType);
                Execute("INSERT INTO sysindexes VALUES (@p0, @p1, @p2)", table.Id, indid, index.Name);
                foreach (Column column in index.Columns)
                    Execute("INSERT INTO sysindexkeys VALUES (@p0, @p1, @p2, @p3)", table.Id, indid, table.Columns.IndexOf(column) + 1, ++keyno);
            }
        }

        /// <summary>
        /// A description of a table or view, or of one of its columns when column is given.
        /// </summary>
        void AddDescription(string name, string value, string objectName, string column)
        {
            Table table;
            if (!_Tables.TryGetValue(objectName, out table)) throw new FormatException("sp_addextendedproperty: no table or view " + objectName);
            int colid = column == null ? 0 : table.Columns.FindIndex(c => c.Name.Equals(column, StringComparison.OrdinalIgnoreCase)) + 1;
            if (column != null && colid == 0) throw new FormatException("sp_addextendedproperty: no column " + column + " in " + objectName);
            // The same property name added twice to one object gives two rows here, while SQL
            // Server's sp_addextendedproperty raises an error.
            Execute("INSERT INTO sysproperties VALUES (@p0, @p1, @p2, @p3, @p4)", table.Id, colid, column == null ? 3 : 4, name, value);
            Execute("INSERT INTO sys.extended_properties VALUES (1, @p0, @p1, @p2, @p3)", table.Id, colid, name, value);
        }

        void Execute(string sql, params object[] values)
        {
            using (DbCommand command = _Connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = values[i];
                    command.Parameters.Add(parameter);
                }
                command.ExecuteNonQuery();
            }
        }

        #endregion

        #region Queries

        /// <summary>
        /// Runs a T-SQL batch over the catalog; DB_NAME() is the database of the login.
        /// </summary>
        public List<Result> Query(string database, string sql)
        {
            List<Result> results = new List<Result>();
            lock (_Connection)
            {
                using (DbCommand command = _Connection.CreateCommand())
                {
                    // Only the forms Rewrite knows are changed, so the rest must be valid SQLite,
                    // and = compares text case-sensitively, unlike SQL Server under its usual
                    // case-insensitive collation.
                    command.CommandText = Rewrite(sql);
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@db_name";
                    // DB_NAME() yields the login's database, yet every database reads this one
                    // catalog, unlike SQL Server, where each database has its own catalog tables.
                    parameter.Value = database;
                    command.Parameters.Add(parameter);
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        do
                        {
                            if (reader.FieldCount == 0) continue;
                            Result result = new Result();
                            for (int i = 0; i < reader.FieldCount; i++) result.Names.Add(reader.GetName(i));
                            while (reader.Read())
                            {
                                object[] row = new object[reader.FieldCount];
                                reader.GetValues(row);
                                result.Rows.Add(row);
                            }
                            results.Add(result);
                        } while (reader.NextResult());
                    }
                }
            }
            return results;
        }

        /// <summary>
        /// Only IsIdentity, Precision and Scale with arguments free of commas and parentheses are
        /// rewritten, so COLUMNPROPERTY(OBJECT_ID('T'), ...) or another property reaches SQLite,
        /// which has no such function, unlike SQL Server.
        /// </summary>
        static readonly Regex ColumnProperty = new Regex(@"\bCOLUMNPROPERTY\s*\(\s*([^,()]+?)\s*,\s*([^,()]+?)\s*,\s*'(IsIdentity|Precision|Scale)'\s*\)", RegexOptions.IgnoreCase);
        static readonly Regex IsNull = new Regex(@"\bisnull\s*\(", RegexOptions.IgnoreCase);
        static readonly Regex DbName = new Regex(@"\bDB_NAME\s*\(\s*\)", RegexOptions.IgnoreCase);
        static readonly Regex AliasItem = new Regex(@"^\s*(\[[^\]]*\]|\w+)\s*=(?![=<>])(.*)$", RegexOptions.Singleline);

        /// <summary>
        /// Rewrites what SQLite lacks: comments go, COLUMNPROPERTY reads syscolumns, isnull is
        /// ifnull, DB_NAME() is a parameter, and select items written alias = expression become
        /// expression AS alias.
        /// </summary>
        static string Rewrite(string sql)
        {
            sql = StripComments(sql);
            sql = ColumnProperty.Replace(sql, m => string.Format("(SELECT {0} FROM syscolumns cp WHERE cp.id = {1} AND cp.name = {2})",
                m.Groups[3].Value.Equals("IsIdentity", StringComparison.OrdinalIgnoreCase) ? "cp.colstat & 1"
                : m.Groups[3].Value.Equals("Scale", StringComparison.OrdinalIgnoreCase) ? "cp.scale" : "cp.prec",
                m.Groups[1].Value, m.Groups[2].Value));
            sql = IsNull.Replace(sql, "ifnull(");
            sql = DbName.Replace(sql, "@db_name");
            return RewriteSelectLists(sql);
        }

        static string StripComments(string sql)
        {
            StringBuilder text = new StringBuilder();
            for (int i = 0; i < sql.Length; )
            {
                if (sql[i] == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    while (i < sql.Length && sql[i] != '\n') i++;
                    continue;
                }
                int next = SkipQuoted(sql, i);
                text.Append(sql, i, next - i);
                i = next;
            }
            return text.ToString();
        }

        /// <summary>
        /// The index after a quoted string or [name] that starts at i, else i + 1.
        /// </summary>
        static int SkipQuoted(string sql, int i)
        {
            char close = sql[i] == '\'' ? '\'' : sql[i] == '[' ? ']' : sql[i] == '"' ? '"' : '\0';
            if (close == '\0') return i + 1;
            for (i++; i < sql.Length; i++)
            {
                if (sql[i] != close) continue;
                if (close == '\'' && i + 1 < sql.Length && sql[i + 1] == '\'') i++;
                else return i + 1;
            }
            return i;
        }

        static bool IsWordAt(string sql, int i, string word)
        {
            return i + word.Length <= sql.Length
                && string.Compare(sql, i, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) == 0
                && (i == 0 || !(char.IsLetterOrDigit(sql[i - 1]) || sql[i - 1] == '_'))
                && (i + word.Length == sql.Length || !(char.IsLetterOrDigit(sql[i + word.Length]) || sql[i + word.Length] == '_'));
        }

        static string RewriteSelectLists(string sql)
        {
            StringBuilder text = new StringBuilder();
            int i = 0;
            while (i < sql.Length)
            {
                if (!IsWordAt(sql, i, "select"))
                {
                    int next = SkipQuoted(sql, i);
                    text.Append(sql, i, next - i);
                    i = next;
                    continue;
                }
                text.Append(sql, i, 6);
                // The select list runs to FROM, or to the parenthesis that closes a subquery.
                List<string> items = new List<string>();
                int start = i += 6, depth = 0;
                for (; i < sql.Length; )
                {
                    if (depth == 0 && (sql[i] == ',' || sql[i] == ')' || IsWordAt(sql, i, "from")))
                    {
                        items.Add(sql.Substring(start, i - start));
                        if (sql[i] != ',') break;
                        start = ++i;
                        continue;
                    }
                    if (sql[i] == '(') depth++;
                    if (sql[i] == ')') depth--;
                    i = SkipQuoted(sql, i);
                }
                if (i >= sql.Length) items.Add(sql.Substring(start));
                for (int n = 0; n < items.Count; n++)
                {
                    Match alias = AliasItem.Match(items[n]);
                    if (n > 0) text.Append(',');
                    text.Append(alias.Success ? " " + RewriteSelectLists(alias.Groups[2].Value) + " AS " + alias.Groups[1].Value + " " : RewriteSelectLists(items[n]));
                }
            }
            return text.ToString();
        }

        #endregion

        /// <summary>
        /// Reads CREATE TABLE, CREATE VIEW and EXEC sp_addextendedproperty from a T-SQL script and
        /// skips anything else.
        /// </summary>
        class ScriptReader
        {
            static readonly Regex TokenPattern = new Regex(@"\s+|--[^\n]*|/\*.*?\*/|N?'(?:[^']|'')*'|\[[^\]]*\]|""[^""]*""|[\w@#$]+(?:\.\d+)?|.", RegexOptions.Singleline);

            readonly Catalog _Catalog;
            readonly string _Script;
            readonly List<Match> _Tokens = new List<Match>();
            int _Position;

            public ScriptReader(Catalog catalog, string script)
            {
                _Catalog = catalog;
                _Script = script;
                foreach (Match token in TokenPattern.Matches(script))
                    if (!char.IsWhiteSpace(token.Value[0]) && !token.Value.StartsWith("--") && !token.Value.StartsWith("/*")) _Tokens.Add(token);
            }

            public void Read()
            {
                while (_Position < _Tokens.Count)
                {
                    if (Accept("CREATE"))
                    {
                        // Only tables and views enter the catalog; CREATE INDEX, ALTER TABLE and
                        // other statements are skipped token by token, so their objects never
                        // appear as they would in SQL Server.
                        if (Accept("TABLE")) ReadTable();
                        else if (Accept("VIEW")) ReadView();
                    }
                    else if (Accept("EXEC") || Accept("EXECUTE")) ReadExec();
                    else _Position++;
                }
            }

            void ReadTable()
            {
                Table table = new Table { Name = ReadName() };
                Expect("(");
                do
                {
                    // Foreign keys and checks are skipped, so no foreign-key or check objects
                    // reach sysobjects, unlike SQL Server.
                    string constraint = null;
                    if (Accept("CONSTRAINT")) constraint = ReadName();
                    if (Accept("PRIMARY"))
                    {
                        Expect("KEY");
                        // An unnamed key is named PK_table here, and an unnamed UNIQUE UQ_table_n,
                        // while SQL Server generates names ending in a hexadecimal suffix.
                        ReadIndex(table, new Index { Name = constraint ?? "PK_" + table.Name, XType = "PK", Clustered = true });
                    }
                    else if (Accept("UNIQUE")) ReadIndex(table, new Index { Name = constraint ?? "UQ_" + table.Name + "_" + (table.Indexes.Count + 1), XType = "UQ" });
                    else if (constraint != null || Peek("FOREIGN") || Peek("CHECK")) SkipToItemEnd();
                    else table.Columns.Add(ReadColumn(table));
                } while (Accept(","));
                Expect(")");
                _Catalog.AddTable(table);
            }

            /// <summary>
            /// The rest of a table's PRIMARY KEY or UNIQUE constraint: [CLUSTERED | NONCLUSTERED]
            /// (column [ASC | DESC], ...).
            /// </summary>
            void ReadIndex(Table table, Index index)
            {
                if (Accept("CLUSTERED")) index.Clustered = true;
                else if (Accept("NONCLUSTERED")) index.Clustered = false;
                Expect("(");
                do
                {
                    string name = ReadName();
                    Column column = table.Columns.Find(c => c.Name.Equals(name, StringComparison.OrdinalIgnoreCase));
                    if (column == null) throw new FormatException(index.XType + " names no column " + name + " of " + table.Name);
                    if (index.XType == "PK") column.NotNull = true;
                    index.Columns.Add(column);
                    if (!Accept("ASC")) Accept("DESC");
                } while (Accept(","));
                Expect(")");
                table.Indexes.Add(index);
            }

            Column ReadColumn(Table table)
            {
                Column column = new Column { Name = ReadName(), Type = ReadName() };
                int[] type;
                // Types outside the Types table, such as uniqueidentifier or datetime2, stop the
                // read here, though SQL Server accepts them.
                if (!Types.TryGetValue(column.Type, out type)) throw new FormatException("Unknown type " + column.Type + " of " + table.Name + "." + column.Name);
                column.Type = column.Type.ToLowerInvariant();
                int size = column.Type == "numeric" || column.Type == "decimal" ? 18 : 1, scale = 0;
                if (Accept("("))
                {
                    size = Accept("MAX") ? -1 : int.Parse(Next());
                    if (Accept(",")) scale = int.Parse(Next());
                    Expect(")");
                }
                // A size on float is read but ignored, so float(24) keeps precision 53 and length
                // 8 here, unlike SQL Server, which stores float(1) to float(24) as real.
                column.Prec = type[2] == 0 && type[1] == 0 ? size : type[2];
                column.Length = type[1] != 0 ? type[1]
                    : column.Type == "numeric" || column.Type == "decimal" ? (size <= 9 ? 5 : size <= 19 ? 9 : size <= 28 ? 13 : 17)
                    : column.Type.StartsWith("n") && size > 0 ? 2 * size : size;
                column.Scale = type[1] == 0 && type[3] == 0 ? scale : type[3];
                // A column-level UNIQUE adds no index here, unlike SQL Server, which makes a UQ
                // constraint for it.
                while (!Peek(",") && !Peek(")"))
                {
                    if (Accept("IDENTITY"))
                    {
                        column.Identity = column.NotNull = true;
                        if (Peek("(")) SkipGroup();
                    }
                    else if (Accept("NOT")) { Expect("NULL"); column.NotNull = true; }
                    else if (Accept("DEFAULT")) column.Default = ReadDefault();
                    else if (Accept("PRIMARY"))
                    {
                        Expect("KEY");
                        column.NotNull = true;
                        table.Indexes.Add(new Index { Name = "PK_" + table.Name, XType = "PK", Clustered = !Accept("NONCLUSTERED"), Columns = { column } });
                    }
                    else if (Accept("CONSTRAINT")) ReadName();
                    else Next();
                }
                return column;
            }

            /// <summary>
            /// The default as SQL Server keeps it: its expression text in parentheses.
            /// </summary>
            string ReadDefault()
            {
                int start = _Tokens[_Position].Index;
                if (Peek("(")) SkipGroup();
                else
                {
                    if (Peek("-") || Peek("+")) Next();
                    Next();
                    if (Peek("(")) SkipGroup();
                }
                Match last = _Tokens[_Position - 1];
                string text = _Script.Substring(start, last.Index + last.Length - start);
                return text.StartsWith("(") ? text : "(" + text + ")";
            }

            void ReadView()
            {
                // Only a SELECT of plain columns or * from one table is understood, the view's
                // columns copy that table's, and no definition text goes to syscomments, where SQL
                // Server keeps it.
                Table view = new Table { Name = ReadName(), IsView = true };
                Expect("AS");
                Expect("SELECT");
                List<string> names = new List<string>();
                do names.Add(Accept("*") ? "*" : ReadName()); while (Accept(","));
                Expect("FROM");
                string tableName = ReadName();
                Table table;
                if (!_Catalog._Tables.TryGetValue(tableName, out table)) throw new FormatException("View " + view.Name + " reads no table " + tableName);
                foreach (string name in names)
                {
                    foreach (Column column in table.Columns)
                    {
                        if (name != "*" && !column.Name.Equals(name, StringComparison.OrdinalIgnoreCase)) continue;
                        view.Columns.Add(new Column { Name = column.Name, Type = column.Type, Length = column.Length, Prec = column.Prec, Scale = column.Scale, Identity = column.Identity, NotNull = column.NotNull });
                    }
                }
                _Catalog.AddTable(view);
            }

            /// <summary>
            /// EXEC sp_addextendedproperty name, value, level0type, level0name, level1type,
            /// level1name [, level2type, level2name], by position or as @argument = value.
            /// </summary>
            void ReadExec()
            {
                string procedure = ReadName();
                List<string> arguments = new List<string>();
                while (_Position < _Tokens.Count && !Peek("GO") && !Peek(";") && !Peek("CREATE") && !Peek("EXEC") && !Peek("EXECUTE"))
                {
                    if (_Tokens[_Position].Value.StartsWith("@") && _Position + 1 < _Tokens.Count && _Tokens[_Position + 1].Value == "=") _Position += 2;
                    arguments.Add(Unquote(Next()));
                    if (!Accept(",")) break;
                }
                if (!procedure.Equals("sp_addextendedproperty", StringComparison.OrdinalIgnoreCase)) return;
                if (arguments.Count < 6) throw new FormatException("sp_addextendedproperty needs a table or view");
                // Level types are not checked: the sixth argument is taken as the table or view
                // and the eighth as its column whatever types precede them, while SQL Server
                // rejects a wrong type.
                _Catalog.AddDescription(arguments[0], arguments[1], arguments[5], arguments.Count >= 8 ? arguments[7] : null);
            }

            static string Unquote(string token)
            {
                if (token.StartsWith("N'")) token = token.Substring(1);
                if (token.StartsWith("'")) return token.Substring(1, token.Length - 2).Replace("''", "'");
                if (token.StartsWith("[") || token.StartsWith("\"")) return token.Substring(1, token.Length - 2);
                return token;
            }

            /// <summary>
            /// A name, perhaps owner.name, of which the last part counts.
            /// </summary>
            string ReadName()
            {
                string name = Unquote(Next());
                while (Accept(".")) name = Unquote(Next());
                return name;
            }

            void SkipGroup()
            {
                Expect("(");
                for (int depth = 1; depth > 0; )
                {
                    string token = Next();
                    if (token == "(") depth++;
                    if (token == ")") depth--;
                }
            }

            void SkipToItemEnd()
            {
                while (!Peek(",") && !Peek(")"))
                {
                    if (Peek("(")) SkipGroup();
                    else Next();
                }
            }

            string Next()
            {
                if (_Position >= _Tokens.Count) throw new FormatException("The script ends too early");
                return _Tokens[_Position++].Value;
            }

            bool Peek(string value)
            {
                return _Position < _Tokens.Count && _Tokens[_Position].Value.Equals(value, StringComparison.OrdinalIgnoreCase);
            }

            bool Accept(string value)
            {
                if (!Peek(value)) return false;
                _Position++;
                return true;
            }

            void Expect(string value)
            {
                if (!Accept(value)) throw new FormatException("Expected " + value + " at " + (_Position < _Tokens.Count ? _Tokens[_Position].Value : "the end"));
            }
        }
    }
}
