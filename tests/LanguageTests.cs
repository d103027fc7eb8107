/*
 * Exercises the language-string table editor on a small two-language file. Rsr builds the file,
 * Open dumps it once per form and shows it in dataGridView1, and Column flattens a grid column for
 * comparison; edits are saved into the dumped file and read again through Open.
 */
using System.IO;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace Wave_Remaker.Tests
{
    public class LanguageTests
    {
        // language count, string count, language IDs, string names, then the texts of each language
        static byte[] Rsr()
        {
            MemoryStream ms = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(ms);
            // Two languages and three strings, so the eleven strings below are two IDs, three
            // names and two groups of three texts.
            bw.Write(2); bw.Write(3);
            foreach (string s in new[] { "en", "fr", "IDS_A", "IDS_B", "IDS_C", "One", "Two", "Three", "Un", "Deux", "Trois" })
            {
                byte[] b = Encoding.UTF8.GetBytes(s);
                // Each string is a two-byte byte count followed by its UTF-8 bytes, e.g. IDS_A as
                // 5 then five bytes.
                bw.Write((ushort)b.Length); bw.Write(b);
            }
            return ms.ToArray();
        }

        static DataGridView Open(Form1 form)
        {
            TreeView tree = Ui.Get<TreeView>(form, "treeView6");
            // Dumping only when the tree is empty means a second Open reads the file already saved
            // to the dump instead of a fresh copy.
            if (tree.Nodes.Count == 0) Ui.Dump(form, "lang.rsr", Rsr());
            Ui.ClickNode(form, "treeView6", Ui.Find(tree, "lang.rsr"));
            return Ui.Get<DataGridView>(form, "dataGridView1");
        }

        static string Column(DataGridView grid, int c)
        {
            string s = grid.Columns[c].Name + ":";
            // Gives the header name then each value with a trailing comma, e.g. en:One,Two,Three,.
            for (int r = 0; r < grid.RowCount; r++) s += grid[c, r].Value + ",";
            return s;
        }

        [Fact]
        public void EditedTableSavesAndReopens()
        {
            Form1 form = Ui.NewForm();
            DataGridView grid = Open(form);
            Assert.True(grid.Visible);
            Assert.Equal(new[] { "0:IDS_A,IDS_B,IDS_C,", "en:One,Two,Three,", "fr:Un,Deux,Trois," }, new[] { Column(grid, 0), Column(grid, 1), Column(grid, 2) });
            grid[2, 1].Value = "Deux é";
            Ui.Click(form, "saveChangesToolStripMenuItem", "OK");
            grid = Open(form);
            Assert.Equal("fr:Un,Deux é,Trois,", Column(grid, 2));
        }

        [Fact]
        public void AddAndDeleteLanguagesAndStrings()
        {
            Form1 form = Ui.NewForm();
            DataGridView grid = Open(form);
            Ui.Click(form, "addLanguageToolStripMenuItem", "de");
            Ui.Click(form, "addIDSToolStripMenuItem");
            // Deletion acts on the current cell's column or row: column 1 is en and row 1 is
            // IDS_B; the added string and language are expected to read back as 0.
            grid.CurrentCell = grid[1, 0];
            Ui.Click(form, "deleteItLanguageToolStripMenuItem", "OK");
            grid.CurrentCell = grid[0, 1];
            Ui.Click(form, "deleteItIDSToolStripMenuItem", "OK");
            Ui.Click(form, "saveChangesToolStripMenuItem", "OK");
            grid = Open(form);
            Assert.Equal(3, grid.ColumnCount);
            Assert.Equal("0:IDS_A,IDS_C,0,", Column(grid, 0));
            Assert.Equal("fr:Un,Trois,0,", Column(grid, 1));
            Assert.Equal("de:0,0,0,", Column(grid, 2));
        }

        [Fact]
        public void LanguageExportsToTxtAndImportsBack()
        {
            Form1 form = Ui.NewForm();
            DataGridView grid = Open(form);
            grid.CurrentCell = grid[1, 0];
            System.Drawing.Rectangle cell = grid.GetCellDisplayRectangle(2, 1, false);
            // The exported language is fr, as the later import into column 1 shows, so the right
            // click on the fr cell picks it over the current en cell.
            Ui.Call(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, cell.X + 2, cell.Y + 2, 0));
            Ui.Click(form, "exportLanguageTotxtToolStripMenuItem", Ui.Dir + "/fr.txt");
            grid.CurrentCell = grid[1, 0];
            Ui.Click(form, "importLanguageFromtxtToolStripMenuItem", Ui.Dir + "/fr.txt");
            Assert.Equal("fr:Un,Deux,Trois,", Column(grid, 1));

            // The text format holds a language ID, a string count, then each name followed by its
            // text between ~< and >~.
            File.WriteAllText(Ui.Dir + "/short.txt", "[Language ID]\nit\n\n[Count Strings]\n1\n\nIDS_A\n~<Uno>~\n");
            grid.CurrentCell = grid[2, 0];
            // This file lists one string for a three-string table; after the message the column
            // keeps Un.
            Ui.Click(form, "importLanguageFromtxtToolStripMenuItem", Ui.Dir + "/short.txt", "OK");
            Assert.Equal("Un", grid[2, 0].Value);
        }

        [Fact]
        public void CsvExportsAndImports()
        {
            Form1 form = Ui.NewForm();
            DataGridView grid = Open(form);
            Directory.CreateDirectory(Ui.Dir + "/tab");
            Ui.Click(form, "exportAllAsCSVTabToolStripMenuItem", Ui.Dir + "/tab");
            // The tab export writes lang.csv into the chosen folder: a 0 header cell and the
            // language IDs, then one row per string.
            Assert.Equal("0\ten\tfr\nIDS_A\tOne\tUn\nIDS_B\tTwo\tDeux\nIDS_C\tThree\tTrois\n", File.ReadAllText(Ui.Dir + "/tab/lang.csv").Replace("\r", ""));
            Ui.Click(form, "exportAllAsCSVToolStripMenuItem", Ui.Dir);
            string csv = File.ReadAllText(Ui.Dir + "/lang.csv");
            Assert.StartsWith("0;en;fr", csv);

            // Replacing fr with es changes only the header, so the replaced table is expected to
            // have an es column.
            File.WriteAllText(Ui.Dir + "/new.csv", csv.Replace("One", "Eins").Replace("fr", "es"));
            Ui.Click(form, "replaceAllByCSVToolStripMenuItem", Ui.Dir + "/new.csv", "OK");
            Assert.Equal(new[] { "en:Eins,Two,Three,", "es:Un,Deux,Trois," }, new[] { Column(grid, 1), Column(grid, 2) });

            File.WriteAllText(Ui.Dir + "/de.csv", "0;de\nIDS_A;Eins\nIDS_B;Zwei\nIDS_C;Drei\n");
            Ui.Click(form, "addImportedCSVToolStripMenuItem", Ui.Dir + "/de.csv", "OK");
            Assert.Equal("de:Eins,Zwei,Drei,", Column(grid, 3));

            File.WriteAllText(Ui.Dir + "/en.csv", "0;en\nIDS_A;A\nIDS_B;B\nIDS_C;C\n");
            grid.CurrentCell = grid[1, 0];
            Ui.Click(form, "importLangageFromCSVToolStripMenuItem", Ui.Dir + "/en.csv");
            Assert.Equal("en:A,B,C,", Column(grid, 1));

            // A file whose header cell is X instead of 0 is refused, leaving four columns.
            File.WriteAllText(Ui.Dir + "/bad.csv", "X;en\nIDS_A;A\n");
            Ui.Click(form, "addImportedCSVToolStripMenuItem", Ui.Dir + "/bad.csv", "OK");
            Assert.Equal(4, grid.ColumnCount);
        }
    }
}
