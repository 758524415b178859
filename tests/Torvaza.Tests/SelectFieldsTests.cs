using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using Torvaza.Stubs;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>D6: the field-chooser dialog over an ADO connection to a database of several tables.</summary>
    public class SelectFieldsTests : IDisposable
    {
        const string Db = "h3_fields";
        const string Key = @"SOFTWARE\Microsoft\Jet\4.0\Engines\SelectFields";
        readonly ADODB.Connection cn;

        public SelectFieldsTests()
        {
            SqliteDb.Make(Db, "create table customer(id integer primary key, name text, phone text);"
                + "create table Orders(no integer, cust integer); create view Big as select * from Orders where no > 100;");
            cn = new TorvazaADODBApplication().ADOConnnectionMDF("localhost", Db, "sa", "pw");
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
            SelectFields.TableNameFieldNames.Clear();
        }

        public void Dispose()
        {
            cn.Close();
            File.Delete(StandInData.FileFor(Db));
            Registry.LocalMachine.DeleteSubKeyTree(Key, false);
            SelectFields.TableNameFieldNames.Clear();
        }

        private static string[] Shape(TreeNode root)
        {
            return root.Nodes.Cast<TreeNode>().Select(t => t.Text + ":" + string.Join(",", t.Nodes.Cast<TreeNode>().Select(c => c.Text + (c.Checked ? "+" : "")))).ToArray();
        }

        [Fact] // D6: every table and view of the database in name order (case-insensitive), with its columns
        public void CreatDBTree_ListsTablesAndViews()
        {
            using (var dialog = new SelectFields(cn))
            {
                var tree = new TreeView();
                dialog.CreatDBTree(cn, tree);
                Assert.Equal(Db, tree.Nodes[0].Text);
                Assert.Equal(new[] { "Big:no,cust", "customer:id,name,phone", "Orders:no,cust" }, Shape(tree.Nodes[0]));
            }
        }

        [Fact] // D6: choices made in the dialog (a key column stays chosen) shape the SQL, and are read back from the registry later
        public void Dialog_ChoicesSavedAndReadBack()
        {
            var dialog = new SelectFields(cn);
            Assert.Equal("select customer.id,customer.name,customer.phone,Orders.no,Orders.cust   FROM       customer,Orders  ",
                dialog.OnTablesFieldsNamePackSQLSentence("customer,Orders"));
            string[] shown = null;
            Ui.Run(() => dialog.ShowDialog(), f =>
            {
                if (!(f is SelectFields)) return false;
                TreeView tree = Ui.Get<TreeView>(f, "treeViewSelected");
                shown = Shape(tree.Nodes[0]);
                // a click unchecks each column; the tree's handler checks the key column (sysindexes) again
                foreach (TreeNode column in tree.Nodes[0].Nodes.Cast<TreeNode>().First(t => t.Text == "customer").Nodes.Cast<TreeNode>().Where(c => c.Text == "phone" || c.Text == "id"))
                {
                    column.Checked = false;
                    typeof(TreeView).GetMethod("OnNodeMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(column, MouseButtons.Left, 1, 0, 0) });
                }
                f.Width = 700;
                return Ui.Click(Ui.Get<Button>(f, "btnOK"));
            });
            Assert.Equal(new[] { "customer:id+,name+,phone+", "Orders:no+,cust+" }, shown);
            string chosen = "select customer.id,customer.name,Orders.no,Orders.cust   FROM       customer,Orders  ";
            Assert.Equal(chosen, dialog.OnTablesFieldsNamePackSQLSentence("customer,Orders"));

            SelectFields.TableNameFieldNames.Clear();
            var later = new SelectFields(cn);
            Assert.Equal(700, later.Width);
            later.GetTableNameFieldNamesFromRegToList();
            Assert.Equal(chosen, later.OnTablesFieldsNamePackSQLSentence("customer,Orders"));
        }

        [Fact] // D6: the checked nodes among a table and its sibling tables, with their columns (slip: recursed on the same siblings without end)
        public void SubNodesRecursionSelectedNumber_CountsTablesAndColumns()
        {
            var root = new TreeNode(Db);
            root.Nodes.Add(new TreeNode("customer", new[] { new TreeNode("id") { Checked = true }, new TreeNode("name") }) { Checked = true });
            root.Nodes.Add(new TreeNode("Orders", new[] { new TreeNode("no") { Checked = true }, new TreeNode("cust") { Checked = true } }));
            Assert.Equal(4, new SelectFields().SubNodesRecursionSelectedNumber(root.Nodes[0]));
        }

        [Fact] // D6: the plain-text pair of writer and reader meet as well
        public void PlainTextChoices_SavedAndReadBack()
        {
            new SelectFields().SaveTableAndFieldsNameToReg_1("客户", "编号,名称");
            new SelectFields().GetTableNameFieldNamesFromRegToList_1();
            Assert.Equal(new[] { "客户:编号,名称" }, SelectFields.TableNameFieldNames.Select(t => t.TableName + ":" + t.FieldName));
        }
    }
}
