/*
 * Builds three in-memory TableEntity objects for database Shop and a new empty temp folder for
 * generator output. Colume sets every column property in one call, and Shop uses it for each
 * column of each table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using FenmeRex.DataAccess.Components;

namespace FenmeRex.Tests
{
    /// <summary>
    /// Tables as the schema readers give them: one with an identity key, one with a composite key,
    /// and a view; and a fresh save folder for a generator.
    /// </summary>
    public static class TestTables
    {
        /// <summary>
        /// Length and scale arrive as strings, and defaultValue keeps the parenthesised SQL form
        /// such as "(0)" or "(getdate())"; an empty string means no default.
        /// </summary>
        public static TableColume Colume(string code, string name, string type, string length, string scale, bool key, bool identity, bool nullable, string defaultValue)
        {
            return new TableColume { Colume_Code = code, Colume_Name = name, Colume_Type = type, Colume_Length = length, Colume_Scale = scale, Colume_IsKey = key, Colume_Identity = identity, Colume_IsNullAble = nullable, Colume_DefaultValue = defaultValue };
        }

        public static List<TableEntity> Shop()
        {
            // Orders covers an identity key, a numeric column with scale 3 and a default, a
            // nullable text column, and a display name that differs from its code.
            TableEntity orders = new TableEntity { DataBaseCode = "Shop", TableCode = "Orders", TableName = "订单", IsIdentity = true };
            orders.TableColume = new List<TableColume>
            {
                Colume("OrderId", "OrderId", "int", "10", "0", true, true, false, ""),
                Colume("CustomerName", "客户", "nvarchar", "40", "0", false, false, false, ""),
                Colume("Total", "Total", "numeric", "10", "3", false, false, true, "(0)"),
                Colume("Note", "Note", "text", "0", "0", false, false, true, ""),
            };
            // OrderLine has no identity, and its key is composite: OrderId plus LineNumber.
            TableEntity line = new TableEntity { DataBaseCode = "Shop", TableCode = "OrderLine", TableName = "OrderLine" };
            line.TableColume = new List<TableColume>
            {
                Colume("OrderId", "OrderId", "int", "10", "0", true, false, false, ""),
                Colume("LineNumber", "LineNumber", "smallint", "5", "0", true, false, false, ""),
                Colume("Shipped", "Shipped", "datetime", "23", "3", false, false, false, "(getdate())"),
            };
            // The view marks OrderId as identity yet has no key column.
            TableEntity view = new TableEntity { DataBaseCode = "Shop", TableCode = "OpenOrders", TableName = "OpenOrders", IsView = true };
            view.TableColume = new List<TableColume>
            {
                Colume("OrderId", "OrderId", "int", "10", "0", false, true, false, ""),
                Colume("CustomerName", "CustomerName", "nvarchar", "40", "0", false, false, false, ""),
            };
            return new List<TableEntity> { orders, line, view };
        }

        public static string SaveFolder()
        {
            // Guid format "N" gives 32 hex digits with no hyphens, so each call makes a new
            // folder; nothing here deletes it afterwards.
            string folder = Path.Combine(Path.GetTempPath(), "FenmeRex.Tests." + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
