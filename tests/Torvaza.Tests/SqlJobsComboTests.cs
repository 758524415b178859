using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Torvaza.Tests
{
    /// <summary>
    /// D3 combo-box writes (TorvazaDataBaseApplication.cs:1016, 1048, 1088) go to SqlConnection in the
    /// class's own SqlClient form, as its reads do; they log in with integrated security, so they
    /// need the Kerberos ticket that stubs/SqlServer/kerberos/setup.sh gets.
    /// </summary>
    public class SqlJobsComboTests
    {
        const string Db = "sqljobs";
        readonly TorvazaDataBaseApplication app = new TorvazaDataBaseApplication();

        public SqlJobsComboTests()
        {
            SqlStandIn.Exec(Db, "drop table if exists 地类; create table 地类(名称 nvarchar(20), 说明 nvarchar(50));"
                + "insert into 地类 values('旱地', null), ('水田', '水稻')");
        }

        [Fact] // FieldFillComboBox adds the first column's values to what the box holds; a rejected query is shown and adds nothing
        public void FieldFillComboBox_追加与出错()
        {
            var box = new ComboBox();
            box.Items.Add("原有");
            app.FieldFillComboBox(SqlStandIn.Server, Db, "地类", "名称", box);
            Assert.Equal(new object[] { "原有", "旱地", "水田" }, box.Items.Cast<object>());
            // Slip: the failed query's null table was read and threw NullReferenceException.
            var shown = SqlStandIn.Dialogs(() => app.FieldFillComboBox(SqlStandIn.Server, Db, "地类", "无此列", box));
            Assert.Contains("no such column: 无此列", Assert.Single(shown));
            Assert.Equal(3, box.Items.Count);
            bool[] results = { true, true };
            Assert.Equal(3, SqlStandIn.Dialogs(() =>
            {
                results[0] = app.RefreshComboBox(SqlStandIn.Server, Db, "地类", "无此列", new ComboBox { Text = "园地" });
                results[1] = app.RefreshComboBoxAndTextBox(SqlStandIn.Server, Db, "地类", "无此列", "说明", new ComboBox { Text = "园地" }, new TextBox { Text = "果树" });
            }).Count);
            Assert.Equal(new[] { false, false }, results);
        }

        [Theory] // DeleteComboBoxTextAndTextBoxFromDB: the Delete key deletes the row (T-SQL's DELETE without FROM) and refills the box; the text box is cleared for any key
        [InlineData(Keys.Delete, new[] { "旱地" }, new[] { "旱地" }, "")]
        [InlineData(Keys.Enter, new[] { "旱地", "水田" }, new string[0], "水田")]
        public void DeleteComboBoxTextAndTextBoxFromDB_按键(Keys key, string[] rows, string[] items, string text)
        {
            var box = new ComboBox { Text = "水田" };
            var textBox = new TextBox { Text = "水稻" };
            Assert.Empty(SqlStandIn.Dialogs(() => app.DeleteComboBoxTextAndTextBoxFromDB(SqlStandIn.Server, Db, "地类", "名称", box, textBox, new KeyEventArgs(key))));
            Assert.Equal(rows, SqlStandIn.Rows(Db, "select 名称 from 地类 order by rowid"));
            Assert.Equal(items, box.Items.Cast<string>());
            Assert.Equal(text, box.Text);
            Assert.Equal("", textBox.Text);
        }

        [Theory] // :1048 a new name is inserted and the box refilled; a known one is not
        [InlineData("园地", true, new[] { "旱地", "水田", "园地" })]
        [InlineData("旱地", false, new[] { "旱地", "水田" })]
        public void RefreshComboBox_新名称写入(string text, bool added, string[] rows)
        {
            var box = new ComboBox { Text = text };
            bool result = !added;
            Assert.Empty(SqlStandIn.Dialogs(() => result = app.RefreshComboBox(SqlStandIn.Server, Db, "地类", "名称", box)));
            Assert.Equal(added, result);
            Assert.Equal(rows, SqlStandIn.Rows(Db, "select 名称 from 地类 order by rowid"));
            Assert.Equal(added ? rows : new string[0], box.Items.Cast<string>());
            Assert.Equal(text, box.Text);
        }

        [Fact] // :1088 the text box's content is written to the title's row
        public void RefreshComboBoxAndTextBox_内容写入()
        {
            var box = new ComboBox { Text = "旱地" };
            var results = new bool[2];
            Assert.Empty(SqlStandIn.Dialogs(() =>
            {
                results[0] = app.RefreshComboBoxAndTextBox(SqlStandIn.Server, Db, "地类", "名称", "说明", box, new TextBox { Text = "小麦" });
                results[1] = app.RefreshComboBoxAndTextBox(SqlStandIn.Server, Db, "地类", "名称", "说明", box, new TextBox { Text = "小麦" });
            }));
            Assert.Equal(new[] { true, false }, results);
            Assert.Equal(new[] { "旱地|小麦", "水田|水稻" }, SqlStandIn.Rows(Db, "select 名称, 说明 from 地类 order by rowid"));
        }
    }
}
