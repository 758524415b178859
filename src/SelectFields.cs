/*
 * Shows a checkbox tree of a database, its tables and their columns so a user can pick which
 * columns to use for each table. The picks are kept both in the static TableNameFieldNames list
 * and in the registry. The Load handler builds the tree from the list: stored columns are checked,
 * and the table's other columns, taken from a select * query, are added unchecked. Clicks push
 * check state up to parent nodes. OK flattens the checked nodes into one delimited string, splits
 * it back into table and column pairs, and writes each pair to the registry as Base64 while
 * rebuilding the list. Other callers can read the list back from the registry and turn table names
 * into column lists or select statements, falling back to the database and saving the result when
 * a table is not yet listed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Data;
using System.Windows.Forms;
using ADODB;
using Microsoft.Win32;
using IWshRuntimeLibrary;

using Torvaza.TorvazaWindowsApplication;
namespace Torvaza
{
    /// <summary>
    /// The connection and the table list are static, so every instance and every static caller
    /// share the same cn and TableNameFieldNames.
    /// </summary>
    public class SelectFields : Form
    {
        AutoZoomContrlsOfWindows AZWindows;
        /// <summary>
        /// True while the constructor builds the controls and restores the saved size, so the
        /// Resize handler does not write the size back during setup; false afterwards, so every
        /// later resize is stored.
        /// </summary>
        private bool updateOnResizeYN;

        /// <summary>
        /// One table's selection; FieldName holds its column names joined by commas, for example
        /// "Id,Name".
        /// </summary>
        public struct TableNameFieldName { public string TableName; public string FieldName; }

        /// <summary>
        /// Registry path under HKEY_LOCAL_MACHINE, passed to the window size calls and, with
        /// "SelectedFields\\" appended, used for the stored selections; the readers strip the
        /// "HKEY_LOCAL_MACHINE\\" prefix to open it through Microsoft.Win32.Registry.
        /// </summary>
        public string LdREGRoot;
        TorvazaADODBApplication ldadodbap;

        /// <summary>
        /// Shared by all instances: the connection-taking constructor overwrites it, and Load, the
        /// tree builders and the field lookups all read it.
        /// </summary>
        public static ADODB.Connection cn;
        private string dataName;
        private string serverName;
        private TableNameFieldName TableNameFieldNameCell;
        /// <summary>
        /// Process-wide selection list; the registry readers append to it, and
        /// NodeTextWriteRegAndList clears and refills it.
        /// </summary>
        public static List<TableNameFieldName> TableNameFieldNames;
        /// <summary>
        /// WSH shell object whose RegWrite takes a full registry path string; every registry write
        /// in this class goes through it.
        /// </summary>
        public static WshShell reg;
        public string DataName1 { get { return dataName; } }
        public string ServerName1 { get { return serverName; } }

        
        /// <summary>
        /// Used only for GetTableKeyWord in the node click handler; tree building and field queries
        /// go through ldadodbap.
        /// </summary>
        public TorvazaADODBApplication ado1;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TreeView treeViewSelected;
        private System.Windows.Forms.Button btnExpAll;
        private System.Windows.Forms.Button btnColAll;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.ComboBox cb1;
        public System.Windows.Forms.ImageList tvwimgList;
        private System.Windows.Forms.Button btnCancel;

        /// <summary>
        /// Runs once before first use, so the list and shell object exist even for callers that
        /// never open the form.
        /// </summary>
        static SelectFields()
        {
            TableNameFieldNames = new List<TableNameFieldName>();
            reg = new IWshRuntimeLibrary.WshShellClass();
            cn = null;
        }
        /// <summary>
        /// Prepares the helpers and the registry path only; the controls are not built and cn keeps
        /// whatever value it already holds.
        /// </summary>
        public SelectFields()
        {
            ado1 = new TorvazaADODBApplication();
            AZWindows = new AutoZoomContrlsOfWindows();   
            LdREGRoot = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\SelectFields\\";
            ldadodbap = new TorvazaADODBApplication();
            TableNameFieldNameCell = new TableNameFieldName();
        }
        public SelectFields(ADODB.Connection cn1)
        {
            ado1 = new TorvazaADODBApplication();
            AZWindows = new AutoZoomContrlsOfWindows();
            LdREGRoot = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Jet\\4.0\\Engines\\SelectFields\\";
            ldadodbap = new TorvazaADODBApplication();
            TableNameFieldNameCell = new TableNameFieldName();            

            // Replaces the shared connection for every instance, not just this one.
            cn = cn1;
            dataName = Convert.ToString(cn.Properties["Current Catalog"].Value);
            serverName = Convert.ToString(cn.Properties["Data Source"].Value);
            // Keeps size saving off while the controls are created and the stored size is applied,
            // since setting the size can raise Resize.
            updateOnResizeYN = true;
            InitializeComponent();
            AZWindows.ReadRegWindowsWidthAndHeight(this, LdREGRoot);
            updateOnResizeYN = false;
            // The flag is now false, so this direct call stores the restored size once.
            SelectedFields_Resize(this, EventArgs.Empty);
        }
        private void SelectFields_Load(object sender, EventArgs e)
        {
            // Fills the combo labels first, then builds the tree from the current
            // TableNameFieldNames and the shared connection.
            FillImageComboItems();
            AddOnListCreatDBTree(cn, treeViewSelected);
        }
        private void btnExpAll_Click(object sender, EventArgs e)
        {
            treeViewSelected.ExpandAll();
        }
        private void btnColAll_Click(object sender, EventArgs e)
        {
            treeViewSelected.CollapseAll();
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Serializes the checked nodes under the database node, with '|' after table names. It
            // then rebuilds the list from that text and writes each pair to the registry before
            // closing.
            NodeTextWriteRegAndList(treeViewSelected.Nodes[0], '|', true);
            
            this.Close();
        }

        /// <summary>
        /// Closes without touching TableNameFieldNames or the registry, so the previous selection
        /// stays in effect.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void SelectedFields_Resize(Object sender, EventArgs e)
        {
            if (!updateOnResizeYN)
            {
                AZWindows.WriteRegWindowsWidthAndHeight(this, LdREGRoot);
            }
        }

        /// <summary>
        /// Sets the tree-wide default image to the position of the chosen label, for indexes 0 to
        /// 3, which match the label order set in FillImageComboItems. Nodes that set their own
        /// ImageIndex, such as tables (5) and columns (4 or 10), keep their images.
        /// </summary>
        private void cb1_SelectedIndexChanged(object sender, EventArgs e)
        {
            treeViewSelected.ImageList = tvwimgList;

            if (cb1.SelectedIndex == 0) { treeViewSelected.SelectedImageIndex = 0; treeViewSelected.ImageIndex = 0; }
            else if (cb1.SelectedIndex == 1) { treeViewSelected.SelectedImageIndex = 1; treeViewSelected.ImageIndex = 1; }
            else if (cb1.SelectedIndex == 2) { treeViewSelected.SelectedImageIndex = 2; treeViewSelected.ImageIndex = 2; }
            else if (cb1.SelectedIndex == 3) { treeViewSelected.SelectedImageIndex = 3; treeViewSelected.ImageIndex = 3; }
        }
      

        private void treeViewSelected_NodeMouseClick(Object sender, TreeNodeMouseClickEventArgs e)
        {
            // Database and table nodes (levels 0 and 1) are forced back to checked. So are columns
            // whose text IndexOf finds in what GetTableKeyWord returns for the parent table. Any
            // other column's new state is pushed up to its ancestors.
            Boolean back = e.Node.Level < 2 || ado1.GetTableKeyWord(cn, e.Node.Parent.Text).IndexOf(e.Node.Text) > -1;

            if (back)
            {
                e.Node.Checked = true;
            }
            else 
            {
                ParentWithNoteSelectd(e.Node);
            }
        }
        private void FillImageComboItems()
        {
            
            cb1.Items.Clear();
            // Four labels in index order: SQL Server icon, table icon, folder icon, interface
            // design icon.
            cb1.Items.AddRange(new object[] { "SQL Server图标", " 表图标", " 文件夹图标", "界面设计图标" });
        }

        /// <summary>
        /// Wraps a name as a SQL Server bracketed identifier, doubling any ']' so it cannot end the
        /// bracket early: "a]b" becomes "[a]]b]", and null becomes "[]".
        /// </summary>
        private static string QuoteIdentifier(string name)
        {
            if (name == null) name = "";
            return "[" + name.Replace("]", "]]") + "]";
        }

        /// <summary>
        /// 向树中添加结点
        /// </summary>
        /// <param name="cn">是已经打开的链接串对象名称</param>
        /// <param name="tn">是已经创建的树控件对象名称</param>
        public void AddOnListCreatDBTree(ADODB.Connection cn, TreeView tn)
        {
            TreeNode rootNode;
            TreeNode tnTables;
            String strTables;
            String fieldName;
            String[] fields;
            ADODB.Recordset rs;

            // Starts from an empty tree with the database as the checked root; each listed table
            // becomes a bold, checked child.
            tn.Nodes.Clear();
            tn.ImageList = tvwimgList;
            rootNode = new TreeNode(cn.DefaultDatabase);
            tn.CheckBoxes = true;
            tn.Nodes.Add(rootNode);
            rootNode.Checked = true;
            strTables = "";
            fieldName = "";

            foreach (TableNameFieldName tablenamefieldNameCell in TableNameFieldNames)//取表名
            {
                strTables = tablenamefieldNameCell.TableName;
                tnTables = new TreeNode(strTables);
                rootNode.Nodes.Add(tnTables);
                tnTables.Checked = true;
                tnTables.NodeFont = new Font(tn.Font.FontFamily.Name, 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)134);
                tnTables.ImageIndex = 5;
                tnTables.SelectedImageIndex = 5;

                // Stored columns are added first, checked and in stored order; an empty FieldName
                // splits into one node with empty text.
                fields = tablenamefieldNameCell.FieldName.Split(',');

                TreeNode tn1;
                for (int i = 0; i < fields.Length; i++)
                {
                    tn1 = new TreeNode(fields[i]);
                    tnTables.Nodes.Add(tn1);
                    tn1.Checked = true;
                    tn1.ImageIndex = 4;
                    tn1.SelectedImageIndex = 4;
                }

                // The select * result is read only for its column list, so the table's columns
                // that are not stored are appended after the stored ones, unchecked and with image
                // 10.
                rs = ldadodbap.GetADORecordset(cn, "select * from  " + QuoteIdentifier(strTables));

                TreeNode tn2;
                for (int n = 0; n < rs.Fields.Count; n++)
                {
                    fieldName = rs.Fields[n].Name;
                    // Array.IndexOf matches exactly and is case-sensitive, so a stored name
                    // differing only in case shows up twice.
                    if (Array.IndexOf<string>(fields, fieldName) > -1)
                    {
                        continue;
                    }
                    tn2 = new TreeNode(fieldName);
                    tnTables.Nodes.Add(tn2);
                    tn2.ImageIndex = 10;
                    tn2.SelectedImageIndex = 10;
                }
            }
            // Only the root is expanded, leaving the table nodes collapsed.
            rootNode.Expand();
        }

        /// <summary>
        /// Builds the tree from TableNameFieldNames alone, without querying the database or
        /// clearing existing nodes; column nodes are left unchecked and use the tree's default
        /// image.
        /// </summary>
        public void OnListCreatDBTree(ADODB.Connection cn, TreeView tn)
        {
            TreeNode tnTables;
            String strTables;
            tnTables = new TreeNode(cn.DefaultDatabase);
            tn.CheckBoxes = true;
            tn.Nodes.Add(tnTables);
            tnTables.Checked = true;
            strTables = "";
            foreach (TableNameFieldName tablenamefieldNameCell in TableNameFieldNames)//取表名
            {
                strTables = tablenamefieldNameCell.TableName;

                TreeNode tntable;

                tntable = new TreeNode(strTables);
                tnTables.Nodes.Add(tntable);
                tntable.Checked = true;
                String[] fields;
                fields = tablenamefieldNameCell.FieldName.Split(',');
                TreeNode tn1;
                for (int i = 0; i < fields.Length; i++)
                {
                    strTables = fields[i];
                    tn1 = new TreeNode(strTables);
                    tntable.Nodes.Add(tn1);
                }
            }
            tnTables.Expand();
        }
        public void CreatDBTree(ADODB.Connection cn,TreeView tn)
        {
            String strTables;
            String fieldName;

            Int32 rdb=0;
            ADODB.Recordset rs;
            ADODB.Recordset rsFields;

            TreeNode rootnode;
            rootnode = new TreeNode(cn.DefaultDatabase);
            tn.CheckBoxes = true;
            tn.Nodes.Add(rootnode);
            rootnode.Checked = true;
            strTables = "";
            fieldName = "";

            // Lists every base table and view from information_schema except sysconstraints and
            // syssegments, ordered by name. Each one's columns go unchecked under a checked table
            // node, and existing nodes are not cleared.
            rs = ldadodbap.GetADORecordset(cn, "select table_name as [TableName] from information_schema.tables where (table_type = 'BASE TABLE' or table_type = 'VIEW') and table_name != 'sysconstraints' and table_name != 'syssegments'order by table_name asc");
            if (rs.RecordCount > 0)
            {
                rs.MoveFirst();
                while (!rs.EOF)
                {
                    // Queried with the untrimmed name, while the node text is trimmed.
                    rsFields = ldadodbap.GetADORecordset(cn, "select * from  " + QuoteIdentifier(rs.Fields["TableName"].Value.ToString()));
                    strTables = rs.Fields["TableName"].Value.ToString().Trim();

                    TreeNode tntable;
                    tntable = new TreeNode(strTables);
                    rootnode.Nodes.Add(tntable);
                    tntable.Checked = true;

                    //如果存在该表将其列做成树结点
                    rdb = rsFields.Fields.Count - 1;
                    // rdb counts down, but the index Count - rdb - 1 counts up, so columns keep
                    // their query order: with 3 columns, rdb 2, 1, 0 reads indexes 0, 1, 2.
                    while (rdb >= 0)
                    {
                        fieldName = rsFields.Fields[rsFields.Fields.Count - rdb - 1].Name;

                        TreeNode tntable2;
                        tntable2 = new TreeNode(fieldName);
                        tntable.Nodes.Add(tntable2);
                        rdb -= 1;
                    }
                    rsFields.Close();

                    rs.MoveNext();
                    tntable.Expand();
                }
            }
            rs.Close();
            rootnode.Expand();
        }

        /// <summary>
        /// Checking a node checks its parent; unchecking it clears the parent only when no sibling,
        /// itself included, is still checked. From a column (level 2) the call repeats once for its
        /// table, so the database node follows the tables, and it stops at level 1.
        /// </summary>
        public void ParentWithNoteSelectd(TreeNode tn)
        {
            if (tn.Checked)
            {
                tn.Parent.Checked = true;
            }//当某节点为真时，将父节点设置为真
            else if (SubNodesSelectedNumber(tn) <= 0) 
            {
                tn.Parent.Checked = false; 
            }//当同级节点都不为真时，将父节点设置为假

            if (tn.Level > 1)
            {
                ParentWithNoteSelectd(tn.Parent);//递归处理树选择节点。
            }
        }

        /// <summary>
        /// Counts checked nodes among d's siblings, d included, by walking its parent's children;
        /// the root has no parent and returns 0.
        /// </summary>
        public int SubNodesSelectedNumber(TreeNode d)
        {
            int c = 0;
            if (d.Level == 0) { return c; }
            IEnumerator myEnum = d.Parent.Nodes.GetEnumerator();
            while (myEnum.MoveNext())
            {
                TreeNode dChild = (TreeNode)myEnum.Current;
                if (!(dChild.Checked)) { continue; }
                c += 1;
            }
            return c;
        }
        /// <summary>
        /// 递归方式获取节点下选择状态数
        /// </summary>
        /// <param name="d">带选择节点</param>
        /// <returns></returns>
        public int SubNodesRecursionSelectedNumber(TreeNode d)
        {
            // Also descends: for each sibling with children it recurses on that sibling's first
            // child, which counts that whole child level. With T1 checked (2 checked columns) and
            // T2 unchecked (1 checked column), the result is 1 + 2 + 1 = 4.
            int c = 0;
            Boolean b = d.Level == 0;

            if (b)
            {
                return c;
            }
            
            IEnumerator myEnum = d.Parent.Nodes.GetEnumerator();
            Boolean hasChildren;
            while (myEnum.MoveNext())
            {
                TreeNode dChild = (TreeNode)myEnum.Current;
                if (dChild.Checked)
                {
                    c += 1;
                }

                hasChildren = dChild.Nodes.Count > 0;
                if (hasChildren)
                {
                    c += SubNodesRecursionSelectedNumber(dChild.Nodes[0]);
                }
            }
            
            return c;//返回节点总计数

        }

        /// <summary>
        /// 递归方式将node值转换为字符串
        /// </summary>
        /// <param name="tn">带选择节点</param>
        /// <param name="c">分隔符</param>
        /// <param name="bl">是否只取选择的节点</param>
        /// <returns></returns>
        public static string GetSubNodesTextStringRecursion(TreeNode tn,char c,Boolean bl)
        { 
            int nodesCount=0,i=0; 

            string s="";
            bool selected;

            // A selected child adds its text plus c, except a childless last child, which adds
            // "■". Any child with children then appends its own children's text, with ',' as
            // separator. For table T checked with columns a and c checked, this gives "T|a,c■".
            nodesCount = tn.Nodes.Count;
            s = "";
            i = 0;

            while (i < nodesCount)
            {
                // With bl false every child is taken; with bl true only checked ones, though
                // children of an unchecked node are still visited.
                selected = !bl || tn.Nodes[i].Checked;
                if (selected)
                {
                    if (i == nodesCount - 1 && tn.Nodes[i].Nodes.Count == 0)
                    {
                        s = s + tn.Nodes[i].Text + "■";
                    }
                    else
                    {
                        s = s + tn.Nodes[i].Text + c.ToString();
                    }
                }
                if (tn.Nodes[i].Nodes.Count > 0)
                {
                    s = s + GetSubNodesTextStringRecursion(tn.Nodes[i], ',', bl);
                }
                i += 1;
            }

            // When the last child was skipped, the text ends in ',' instead of "■"; this turns
            // "a," into "a■" so each group still ends with the terminator NodeTextWriteRegAndList
            // splits on.
            if (bl && s.Length > 0 && s.Substring(s.Length - 1, 1) == ",")
            {
                s = s.Remove(s.Length - 1) + "■";
            }
            return s;
        }


        /// <summary>
        /// Writes the list as plain text under a value named by the table itself; RegWrite reads
        /// backslashes in the path as key separators, so a backslash in tableName would split the
        /// name.
        /// </summary>
        public void SaveTableAndFieldsNameToReg_1(string tableName, string filedsName)
        {
            //明码写入注册表中
            object value = filedsName;

            object valueType = "";

            reg.RegWrite(LdREGRoot + "SelectedFields\\" + tableName, ref value, ref valueType);
        }
        public void GetTableNameFieldNamesFromRegToList_1()
        {
            Microsoft.Win32.RegistryKey reg0;
            Microsoft.Win32.RegistryKey reg1;
            String[] s;
            Boolean bl;
            String[] s1;
            Int32 i;
            String s2;
            reg0 = Microsoft.Win32.Registry.LocalMachine;

            // Opens the SelectedFields key, creating it when absent, and appends one pair per
            // value, reading names and data as plain text to match SaveTableAndFieldsNameToReg_1.
            reg1 = reg0.OpenSubKey(LdREGRoot.Replace("HKEY_LOCAL_MACHINE\\", "") + "SelectedFields");
            bl = reg1 == null;
            if (bl)
            {
                reg1 = reg0.CreateSubKey(LdREGRoot.Replace("HKEY_LOCAL_MACHINE\\", "") + "SelectedFields");
            }

            s = reg1.GetValueNames();
            s1 = s;
            for (i = 0; i < s1.Length; i++)
            {
                s2 = s1[i];

                TableNameFieldNameCell.TableName = s2;

                TableNameFieldNameCell.FieldName = reg1.GetValue(s2).ToString();

                // TableNameFieldNameCell is a struct, so Add stores a copy, and reusing the field
                // on the next pass leaves earlier entries unchanged.
                TableNameFieldNames.Add(TableNameFieldNameCell);
            }
        }

        public void SaveTableAndFieldsNameToReg(string tableName, string filedsName)
        {
            object value;
            object valueType;
            // Both the table name (as the value name) and the comma list (as the data) are stored
            // as Base64 of their UTF-8 bytes, for example "ab" becomes "YWI="; Base64 contains no
            // backslash, so any table name stays a single value name.
            byte[] bs = System.Text.Encoding.UTF8.GetBytes(filedsName);
            value = Convert.ToBase64String(bs);

            valueType = "";
            bs = System.Text.Encoding.UTF8.GetBytes(tableName);
            reg.RegWrite(LdREGRoot + "SelectedFields\\" + Convert.ToBase64String(bs), ref value, ref valueType);
        }
        public void GetTableNameFieldNamesFromRegToList()
        {
            Microsoft.Win32.RegistryKey reg0;
            Microsoft.Win32.RegistryKey reg1;
            String[] s;
            Boolean bl;
            String[] s1;
            Int32 i;
            String s2;
            reg0 = Microsoft.Win32.Registry.LocalMachine;

            // Same walk as the _1 reader, but Base64-decodes names and data; an entry that is not
            // valid Base64 makes Convert.FromBase64String throw FormatException. Appends without
            // clearing, so calling it twice lists each pair twice.
            reg1 = reg0.OpenSubKey(LdREGRoot.Replace("HKEY_LOCAL_MACHINE\\", "") + "SelectedFields");
            bl = reg1 == null;
            if (bl)
            {
                reg1 = reg0.CreateSubKey(LdREGRoot.Replace("HKEY_LOCAL_MACHINE\\", "") + "SelectedFields");
            }

            s = reg1.GetValueNames();
            s1 = s;
            for (i = 0; i < s1.Length; i++)
            {
                s2 = s1[i];

                TableNameFieldNameCell.TableName = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(s2));

                TableNameFieldNameCell.FieldName = System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(reg1.GetValue(s2).ToString()));

                TableNameFieldNames.Add(TableNameFieldNameCell);
            }
        }

        public void NodeTextWriteRegAndList(TreeNode tn, char c,Boolean bl)
        {
            String s, s1;
            String[] ss, ss1;
            Int32 i;
            String s11;

            s = "";
            s1 = "";
            // Clears the list, then splits the text on "■". Each group "table|col,col" gives a
            // trimmed table name and column list, which is saved to the registry and added to the
            // list. The empty piece after the last "■" is skipped, and registry values for tables
            // no longer present are left in place.
            TableNameFieldNames.Clear();
            ss = GetSubNodesTextStringRecursion(tn, c, bl).Split('■');
            i = 0;
            while (i < ss.Length)
            {
                s11 = ss[i];

                if (s11 != "")
                {
                    ss1 = s11.Split('|');
                    s = ss1[0].Trim();
                    s1 = ss1[1].Trim();
                    SaveTableAndFieldsNameToReg(s, s1);
                    TableNameFieldNameCell.TableName = s;
                    TableNameFieldNameCell.FieldName = s1;
                    TableNameFieldNames.Add(TableNameFieldNameCell);
                }
                i += 1;
            }
        }
        /// <summary>
        /// 从数据库查询表名所对应的字段
        /// </summary>
        /// <param name="tableName"></param>
        /// <returns>返回以逗号分隔的字段名，例如'One,Two,Three'</returns>
        public string GetFieldsNameOnTableNameFromDB(string tableName)
        {
            String s;
            ADODB.Recordset rs;
            Int32 i;
            tableName = tableName.Trim();
            s = "";
            // Runs select * only to read column names, which are joined with commas before the
            // trailing commas are stripped: columns Id and Name give "Id,Name".
            rs = ldadodbap.GetADORecordset(cn, "select * from  " + QuoteIdentifier(tableName));
            i = 0;
            while (i < rs.Fields.Count)
            {
                s = s + rs.Fields[i].Name + ",";
                i += 1;
            }
            s = s.Trim();
            while (s.Substring(s.Length - 1) == ",")
            {
                s = s.Remove(s.Length - 1);
            }
            return s;
        }

        /// <summary>
        /// 根据List<TableNameFieldName>TableNameFieldNames查询表名所对应的字段，没有时从数据库读取并写入注册表
        /// </summary>
        public string GetFieldsNameOnTableName(string tableName)
        {
            String s;
            tableName = tableName.Trim();
            s = "";
            // Compares exactly against the trimmed name; the first matching entry wins.
            foreach (TableNameFieldName cell in TableNameFieldNames)
            {
                if (cell.TableName == tableName)
                {
                    s = cell.FieldName;
                    break;
                }
            }

            // A missing entry, or one with an empty list, is filled from the database (queried a
            // second time if still empty), appended to the list and saved to the registry, so
            // later lookups skip the query.
            if (s == "")
            {
                TableNameFieldNameCell.TableName = tableName;
                TableNameFieldNameCell.FieldName = GetFieldsNameOnTableNameFromDB(tableName);
                if (TableNameFieldNameCell.FieldName == "")
                {
                    TableNameFieldNameCell.FieldName = GetFieldsNameOnTableNameFromDB(tableName);
                }
                TableNameFieldNames.Add(TableNameFieldNameCell);
                s = TableNameFieldNameCell.FieldName;
                SaveTableAndFieldsNameToReg(tableName, s);
            }
           
            return s;
        }

        public string OnTableFieldNamePackSQLSentence(string tableName)
        {
            String sql;
            String fieldNames = GetFieldsNameOnTableName(tableName);
            // Puts the column list and the table name as given, unquoted, into the statement:
            // Users with Id,Name gives "select Id,Name   FROM       Users  ".
            sql = "select " + fieldNames + "   FROM       " + tableName + "  ";
            return sql;
        }
        public string OnTablesReturnFieldNames(string tableNames)
        {
            String[] tablesname;
            string s, fieldN, fieldNames;
            string[] fieldns;

            fieldNames = "";
            fieldN = "";
            // Splits a comma list of tables, skips empty names and tables with no columns, and
            // qualifies each column with its table: "A,B", with A having x,y and B having z, gives
            // "A.x,A.y,B.z". The lookup trims each name, but the prefix uses it as split.
            tablesname = tableNames.Trim().Split(',');

            for (int j = 0; j < tablesname.Length; j++)
            {
                if (tablesname[j] == "")
                {
                    continue;
                }
                fieldN = GetFieldsNameOnTableName(tablesname[j].Trim());

                if (fieldN == "")
                {
                    continue;
                }
                fieldns = fieldN.Trim().Split(',');
                for (int k = 0; k < fieldns.Length; k++)
                {
                    s = fieldns[k];
                    fieldNames = fieldNames + tablesname[j] + "." + s + ",";
                }
            }

            fieldNames = fieldNames.Trim();
            // Strips trailing commas; the length check keeps an empty result from reaching
            // Substring.
            while (fieldNames.Length > 0 && fieldNames.Substring(fieldNames.Length - 1) == ",")
            {
                fieldNames = fieldNames.Remove(fieldNames.Length - 1);
            }

            return fieldNames;
        }
        public string OnTablesFieldsNamePackSQLSentence(string tableNames)
        {
            // Tables follow FROM exactly as passed, so several tables form a comma join: "select
            // A.x,A.y,B.z   FROM       A,B  ".
            String sql = "select " + OnTablesReturnFieldNames(tableNames) + "   FROM       " + tableNames + "  ";
            return sql;
        }
        protected override void Dispose(bool disposing)
        {
            // The designer container owns tvwimgList, so disposing it releases the image list
            // before the base form is disposed.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the tree, the expand all, collapse all, OK and cancel buttons, the image combo
        /// and the image list from resources. It wires their handlers plus Load and Resize, and
        /// titles the form "Select fields".
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectFields));
            this.treeViewSelected = new System.Windows.Forms.TreeView();
            this.btnExpAll = new System.Windows.Forms.Button();
            this.btnColAll = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.cb1 = new System.Windows.Forms.ComboBox();
            this.tvwimgList = new System.Windows.Forms.ImageList(this.components);
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeViewSelected
            // 
            this.treeViewSelected.AllowDrop = true;
            this.treeViewSelected.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeViewSelected.Location = new System.Drawing.Point(60, 47);
            this.treeViewSelected.Name = "treeViewSelected";
            this.treeViewSelected.Size = new System.Drawing.Size(314, 557);
            this.treeViewSelected.TabIndex = 1;
            this.treeViewSelected.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeViewSelected_NodeMouseClick);
            // 
            // btnExpAll
            // 
            this.btnExpAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnExpAll.Location = new System.Drawing.Point(479, 74);
            this.btnExpAll.Name = "btnExpAll";
            this.btnExpAll.Size = new System.Drawing.Size(82, 24);
            this.btnExpAll.TabIndex = 2;
            this.btnExpAll.Text = "全部展开";
            this.btnExpAll.UseVisualStyleBackColor = true;
            this.btnExpAll.Click += new System.EventHandler(this.btnExpAll_Click);
            // 
            // btnColAll
            // 
            this.btnColAll.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnColAll.Location = new System.Drawing.Point(479, 125);
            this.btnColAll.Name = "btnColAll";
            this.btnColAll.Size = new System.Drawing.Size(82, 26);
            this.btnColAll.TabIndex = 3;
            this.btnColAll.Text = "全部折叠";
            this.btnColAll.UseVisualStyleBackColor = true;
            this.btnColAll.Click += new System.EventHandler(this.btnColAll_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.Location = new System.Drawing.Point(479, 227);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(82, 27);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // cb1
            // 
            this.cb1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cb1.FormattingEnabled = true;
            this.cb1.Location = new System.Drawing.Point(479, 400);
            this.cb1.Name = "cb1";
            this.cb1.Size = new System.Drawing.Size(82, 20);
            this.cb1.TabIndex = 5;
            this.cb1.SelectedIndexChanged += new System.EventHandler(this.cb1_SelectedIndexChanged);
            // 
            // tvwimgList
            // 
            this.tvwimgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("tvwimgList.ImageStream")));
            this.tvwimgList.TransparentColor = System.Drawing.Color.Transparent;
            this.tvwimgList.Images.SetKeyName(0, "Image0");
            this.tvwimgList.Images.SetKeyName(1, "Image1");
            this.tvwimgList.Images.SetKeyName(2, "Image2");
            this.tvwimgList.Images.SetKeyName(3, "Image3");
            this.tvwimgList.Images.SetKeyName(4, "Image4");
            this.tvwimgList.Images.SetKeyName(5, "Image5");
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.Location = new System.Drawing.Point(479, 282);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(81, 26);
            this.btnCancel.TabIndex = 12;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // SelectFields
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(652, 643);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.cb1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnColAll);
            this.Controls.Add(this.btnExpAll);
            this.Controls.Add(this.treeViewSelected);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "SelectFields";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "选择字段";
            this.Load += new System.EventHandler(this.SelectFields_Load);
            this.Resize += new System.EventHandler(this.SelectedFields_Resize);
            this.ResumeLayout(false);

        }
    }
}
