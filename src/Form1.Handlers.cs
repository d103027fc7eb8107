/*
 * Event handlers for the main form's buttons, menus, tree views, grid and text box. The file
 * buttons chain an open dialog and a save dialog, store the chosen folders in WorkPath and
 * SavePath, put the process working directory back to AppPath, and pass both paths to a Start_*
 * method. treeView6 and treeView7 take part in drag and drop between each other. A background
 * worker runs one of several Module1 dump routines and then rebuilds treeView7 from the dumped
 * folder. dataGridView1 holds a language table that can be edited, exported to text and imported
 * back, while richTextBox1 and pictureBox1 share one save menu item.
 */
namespace Wave_Remaker
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Security;
    using System.Windows.Forms;

    public partial class Form1
    {
        private void debugLevel2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Passes 2 as SaveRC2's argument; what that level changes is decided inside SaveRC2.
            this.SaveRC2(2);
        }

        /// <summary>
        /// Deletes the file or folder whose path is stored in the selected treeView6 node's Tag,
        /// then removes the node.
        /// </summary>
        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Delete?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            // Only a Yes answer gets past this check, because the message box offers just Yes and
            // No.
            if (result != DialogResult.No)
            {
                // The Tag holds a full path. If it names neither an existing file nor an existing
                // directory, nothing is deleted and the node stays in the tree.
                string path = (string) this.treeView6.SelectedNode.Tag;
                if (File.Exists(path))
                {
                    File.Delete(path);
                    this.treeView6.SelectedNode.Remove();
                }
                else if (Directory.Exists(path))
                {
                    // The true argument makes the delete recursive, so the folder goes with all of
                    // its subfolders and files.
                    Directory.Delete(path, true);
                    this.treeView6.SelectedNode.Remove();
                }
            }
        }

        private void closeDumpRc2ToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // BeginUpdate and EndUpdate stop the tree from repainting while its nodes are cleared.
            this.treeView2.BeginUpdate();
            this.treeView2.Nodes.Clear();
            this.treeView2.EndUpdate();
        }

        /// <summary>
        /// Asks for an input file and then an output file, and runs Start_Decrypt on the pair.
        /// Unlike the other open/save buttons, it does not copy the chosen folders into WorkPath or
        /// SavePath.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog4;
            OpenFileDialog dialog3 = null;
            dialog4 = null;
            dialog3 = new OpenFileDialog();
            dialog3.InitialDirectory = this.WorkPath;
            if (dialog3.ShowDialog() != DialogResult.OK)
            {
                // File dialogs can change the process working directory, so it is set back to
                // AppPath on every exit path, including cancel.
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            dialog4 = new SaveFileDialog();
            dialog4.InitialDirectory = this.SavePath;
            if (dialog4.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            this.Start_Decrypt(dialog3.FileName, dialog4.FileName);
        }

        private void saveAsORGToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = null;
            FileInfo info;
            string fileName = null;

            // GetNodeCount(true) counts nodes in all subtrees. Zero means treeView6 is empty and
            // there is nothing to save, so no dialog is shown.
            if (this.treeView6.GetNodeCount(true) == 0)
            {
                return;
            }
            info = null;
            dialog = new SaveFileDialog();
            dialog.InitialDirectory = this.SavePath;
            dialog.Title = "Save .org files";
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Environment.CurrentDirectory = this.AppPath;
            fileName = dialog.FileName;
            info = new FileInfo(dialog.FileName);
            // Remembering the folder makes the next save dialog open there.
            this.SavePath = info.DirectoryName;
            // The whole treeView6 tree is passed as the source of the files to pack.
            this.StartSaveOrg(fileName, this.treeView6);
        }

        /// <summary>
        /// Does the same as deleteToolStripMenuItem_Click: after confirmation, it deletes the path
        /// in the selected treeView6 node's Tag and removes that node.
        /// </summary>
        private void deleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("Delete?", "Delete", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result != DialogResult.No)
            {
                string path = (string) this.treeView6.SelectedNode.Tag;
                if (File.Exists(path))
                {
                    File.Delete(path);
                    this.treeView6.SelectedNode.Remove();
                }
                else if (Directory.Exists(path))
                {
                    Directory.Delete(path, true);
                    this.treeView6.SelectedNode.Remove();
                }
            }
        }

        /// <summary>
        /// Open/save pair for Start_Decrypt_Decompress. Each confirmed dialog updates WorkPath or
        /// SavePath to that file's folder before the work starts.
        /// </summary>
        private void button4_Click_1(object sender, EventArgs e)
        {
            SaveFileDialog dialog4;
            OpenFileDialog dialog3 = null;
            FileInfo file;

            dialog4 = null;
            dialog3 = new OpenFileDialog();
            dialog3.InitialDirectory = this.WorkPath;
            if (dialog3.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }
            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog3.FileName);
            this.WorkPath = file.DirectoryName;
            dialog4 = new SaveFileDialog();
            dialog4.InitialDirectory = this.SavePath;
            if (dialog4.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog4.FileName);
            this.SavePath = file.DirectoryName;
            this.Start_Decrypt_Decompress(dialog3.FileName, dialog4.FileName);
        }

        /// <summary>
        /// Open/save pair for Start_Encrypt. It follows the same path and working-directory
        /// handling as the other button handlers.
        /// </summary>
        private void button10_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog4;
            OpenFileDialog dialog3 = null;
            FileInfo file;

            dialog4 = null;
            dialog3 = new OpenFileDialog();
            dialog3.InitialDirectory = this.WorkPath;
            if (dialog3.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }
            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog3.FileName);
            this.WorkPath = file.DirectoryName;
            dialog4 = new SaveFileDialog();
            dialog4.InitialDirectory = this.SavePath;
            if (dialog4.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog4.FileName);
            this.SavePath = file.DirectoryName;
            this.Start_Encrypt(dialog3.FileName, dialog4.FileName);
        }

        /// <summary>
        /// Needs only an input file. It records the file's folder in WorkPath and hands the file to
        /// Start_Sign.
        /// </summary>
        private void button11_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog3 = null;
            FileInfo file;

            dialog3 = new OpenFileDialog();
            dialog3.InitialDirectory = this.WorkPath;
            if (dialog3.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog3.FileName);
            this.WorkPath = file.DirectoryName;
            this.Start_Sign(dialog3.FileName);
        }

        private void treeView6_DragDrop(object sender, DragEventArgs e)
        {
            // KeyState 8 is the Ctrl flag. Comparing with == makes the flag true only when Ctrl is
            // the sole reported key or button state at the drop.
            DragDrop(e, treeView6, e.KeyState == 8, "");
        }

        /// <summary>
        /// Runs again and again while something is dragged over treeView6. It sets the allowed
        /// effect and moves the selection to the node under the cursor.
        /// </summary>
        private void treeView6_DragOver(object sender, DragEventArgs e)
        {
            TreeNode nodeAt = null;
            this.treeView6.Focus();
            Point pt;
            // File lists and plain strings are accepted as copies. For any other data format the
            // effect is left as it was.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else if (e.Data.GetDataPresent(DataFormats.StringFormat))
            {
                e.Effect = DragDropEffects.Copy;
            }

            pt = new Point(e.X, e.Y);
            // Drag coordinates are in screen space, so they are converted to client coordinates
            // before the node lookup.
            pt = this.treeView6.PointToClient(pt);
            nodeAt = this.treeView6.GetNodeAt(pt);
            // Only a node whose ImageIndex is 0 becomes selected. Over any other node, or over
            // empty space, the selection is cleared.
            if ((nodeAt != null) && (0 == nodeAt.ImageIndex))
            {
                this.treeView6.SelectedNode = nodeAt;
            }
            else
            {
                this.treeView6.SelectedNode = null;
            }
        }

        private void treeView7_DragDrop(object sender, DragEventArgs e)
        {
            // Same handling as the treeView6 drop, except that the Donor\ subfolder string is
            // passed in place of the empty one.
            this.DragDrop(e, this.treeView7, e.KeyState == 8, @"Donor\");
        }

        private void treeView7_DragOver(object sender, DragEventArgs e)
        {

            TreeNode nodeAt = null;
            this.treeView7.Focus();
            // treeView7 accepts only the file-drop format. Anything else gets
            // DragDropEffects.None.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            Point pt = new Point(e.X, e.Y);
            pt = this.treeView7.PointToClient(pt);
            nodeAt = this.treeView7.GetNodeAt(pt);
            // Unlike treeView6, the previous selection is kept when the cursor is not over a node
            // with ImageIndex 0.
            if ((nodeAt != null) && (0 == nodeAt.ImageIndex))
            {
                this.treeView7.SelectedNode = nodeAt;
            }
        }

        /// <summary>
        /// Worker thread body. It reads the DumpArgument flags in a fixed order: filesystem, rc1,
        /// org, csc, then smt. Only the first flag that is set runs its Module1 disassembly
        /// routine. If no flag is set, the worker finishes without doing anything.
        /// </summary>
        private void backgroundWorker5_DoWork(object sender, DoWorkEventArgs e)
        {
            DumpArgument argument;
            BackgroundWorker worker = null;
            worker = sender as BackgroundWorker;
            argument = e.Argument as DumpArgument;
            if (argument.dumpfs)
            {
                // ReportProgress throws unless the worker has WorkerReportsProgress enabled. The
                // worker is also passed on so the disassembly routine can report its own progress.
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_FS(argument.buffer, argument.path, argument.wave3, worker);
            }
            else if (argument.dumprc1)
            {
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_RC1(argument.buffer, argument.path, argument.wave3, worker);
            }
            else if (argument.dumporg)
            {
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_ORG(argument.buffer, argument.path, worker);
            }
            else if (argument.dumpcsc)
            {
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_CSC(argument.buffer, argument.path, argument.wave3, worker);
            }
            else if (argument.dumpsmt)
            {
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_SMT(argument.buffer, argument.path, worker);
            }
        }

        /// <summary>
        /// Progress events are raised back on the thread that started the worker, so the status
        /// strip controls can be updated directly here.
        /// </summary>
        private void backgroundWorker5_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // The percentage must lie within the progress bar's Minimum to Maximum range, or
            // setting Value throws.
            this.toolStripProgressBar2.Value = e.ProgressPercentage;
            // The user state, when present, is expected to be a string and becomes the status
            // text.
            if (e.UserState != null) this.toolStripStatusLabel1.Text = (string) e.UserState;
        }

        private void backgroundWorker5_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // WorkerFailed decides whether the dump went wrong; if so, the tree is left as it was.
            if (this.WorkerFailed(e)) return;
            TreeNode node = null;
            this.treeView7.BeginUpdate();
            this.treeView7.Nodes.Clear();
            node = new TreeNode(this.FileName, 0, 0);
            node.NodeFont = new Font("Arial", 8F, FontStyle.Bold);
            // The root node's Tag holds the dump folder path AppPath\Bada\Donor\FileName.
            // FillFolder fills the tree from that same folder and attaches contextMenuStrip3 to
            // the nodes it creates.
            node.Tag = this.AppPath + "\\Bada\\" + "Donor\\" + this.FileName;
            this.treeView7.Nodes.Add(node);
            // Sorted is switched on before the folder is read, so the child nodes end up in
            // alphabetical order.
            this.treeView7.Sorted = true;
            Module1.FillFolder(this.AppPath + "\\Bada\\" + "Donor\\" + this.FileName, node, this.contextMenuStrip3);
            this.treeView7.EndUpdate();
            node.Expand();
            // After sorting, LastNode is the child whose name sorts last. With children Apps,
            // Media and System, System is last and gets expanded. If a child named Temp were also
            // present, System would not be expanded.
            if (node.LastNode != null && node.LastNode.Text == "System")
            {
                node.LastNode.Expand();
            }
            this.treeView7.SelectedNode = node;
            this.treeView7.Focus();
            this.toolStripStatusLabel1.Text = "Dump completed...";
        }

        private void treeView7_KeyUp(object sender, KeyEventArgs e)
        {
            // Key handling is shared with other trees through KeyUp. The true argument selects
            // treeView7's behavior in that method.
            this.KeyUp(e, this.treeView7, true);
        }

        private void treeView7_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Clicks are passed to the shared NodeMouseClick with the same true flag.
            this.NodeMouseClick(e, this.treeView7, true);
        }

        private void treeView7_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
        }

        /// <summary>
        /// Selects every cell in the current column, so the user can see what will go, then removes
        /// the column on OK. Cancel is the default button.
        /// </summary>
        private void deleteItLanguageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int columnIndex = this.dataGridView1.CurrentCell.ColumnIndex;
            for (int j = 0; j < this.dataGridView1.RowCount; j++)
            {
                this.dataGridView1.Rows[j].Cells[columnIndex].Selected = true;
            }
            if (DialogResult.OK == MessageBox.Show("Are you sure?", "Delete language",
                             MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                this.dataGridView1.Columns.RemoveAt(columnIndex);
            }
        }

        /// <summary>
        /// CellMouseDown fires for any mouse button. This makes a right-click move the current
        /// cell, so context menu actions work on the cell that was clicked.
        /// </summary>
        private void dataGridView1_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A row or column index of -1 means a header was clicked, and the header has no cell
            // to select.
            if (e.RowIndex < 0 || e.ColumnIndex < 0)
            {
                return;
            }
            this.dataGridView1.CurrentCell.Selected = false;
            this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex].Selected = true;
            this.dataGridView1.CurrentCell = this.dataGridView1.Rows[e.RowIndex].Cells[e.ColumnIndex];
        }

        private void saveChangesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Which save runs depends on the visible viewer. The grid is written through
            // Module1.SaveRSR. The text box is written as plain text to the path in its Tag. With
            // no Tag, the text is not saved.
            if (this.dataGridView1.Visible)
            {
                if (DialogResult.OK != MessageBox.Show("Are you sure?", "Save changes",
                                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    return;
                }
                Module1.SaveRSR(this.dataGridView1);
            }
            else if (this.richTextBox1.Visible && this.richTextBox1.Tag != null)
            {
                if (DialogResult.OK != MessageBox.Show("Are you sure?", "Save changes",
                                            MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
                {
                    return;
                }
                this.richTextBox1.SaveFile((string) this.richTextBox1.Tag, RichTextBoxStreamType.PlainText);
            }
            // This check is separate from the branches above, so a visible image is saved as well.
            // It is saved without a confirmation prompt.
            if (this.pictureBox1.Visible && this.pictureBox1.Image != null)
            {
                this.SavePicture(this.pictureBox1);
            }
        }

        private void saveCscToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same flow as the .org save, but the treeView6 contents are written as an
            // uncompressed .csc through StartSaveNonComprCsc.
            SaveFileDialog dialog = null;
            FileInfo info;
            string fileName = null;

            if (this.treeView6.GetNodeCount(true) == 0)
            {
                return;
            }
            info = null;
            dialog = new SaveFileDialog();
            dialog.InitialDirectory = this.SavePath;
            dialog.Title = "Save .csc files";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                fileName = dialog.FileName;
                info = new FileInfo(dialog.FileName);
                this.SavePath = info.DirectoryName;
                this.StartSaveNonComprCsc(fileName, this.treeView6);
            }
        }

        private void treeView7_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeNode item = null;
            item = (TreeNode) e.Item;
            // The dragged TreeNode itself is stored under the FileDrop format, not a list of
            // paths. This also makes the DragOver handlers accept it as a copy.
            this.treeView7.DoDragDrop(new DataObject(DataFormats.FileDrop, item), DragDropEffects.Copy);
        }

        /// <summary>
        /// Called repeatedly during a treeView7 drag. The drag is cancelled as soon as any of the
        /// conditions below fails.
        /// </summary>
        private void treeView7_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            Form form;
            TreeView view = null;
            form = null;
            view = (TreeView) sender;
            if (view != null)
            {
                form = view.FindForm();
                Point mousePosition = Control.MousePosition;
                Rectangle desktopBounds = form.DesktopBounds;
                // The cursor, shifted by screenOffset, must stay inside a strip of the form. It
                // starts at the form's left edge and is as wide as the two splitter distances
                // added together. For example, a left edge at 100 with distances 200 and 300
                // allows X from 100 to 600. The cursor must also lie between the form's top and
                // bottom. treeView6 must have root nodes, and the dragged selection must not be a
                // root node.
                if (((mousePosition.X - screenOffset.X) >= desktopBounds.Left)
                    && ((Control.MousePosition.X - screenOffset.X) <= (desktopBounds.Left + this.splitContainer8.SplitterDistance + this.splitContainer9.SplitterDistance))
                    && ((Control.MousePosition.Y - screenOffset.Y) >= desktopBounds.Top)
                    && ((Control.MousePosition.Y - screenOffset.Y) <= desktopBounds.Bottom)
                    && this.treeView6.Nodes.Count != 0 && this.treeView7.SelectedNode.Parent != null)
                {
                    return;
                }

                e.Action = DragAction.Cancel;
            }
        }

        /// <summary>
        /// Open/save pair for Start_Decompress. Both folders are remembered in WorkPath and
        /// SavePath.
        /// </summary>
        private void button15_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog4;
            OpenFileDialog dialog3 = null;
            FileInfo file;

            dialog4 = null;
            dialog3 = new OpenFileDialog();
            dialog3.InitialDirectory = this.WorkPath;
            if (dialog3.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog3.FileName);
            this.WorkPath = file.DirectoryName;
            dialog4 = new SaveFileDialog();
            dialog4.InitialDirectory = this.SavePath;
            if (dialog4.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog4.FileName);
            this.SavePath = file.DirectoryName;
            this.Start_Decompress(dialog3.FileName, dialog4.FileName);
        }

        /// <summary>
        /// Highlights the whole current row and removes it on OK. Cancel is the default button.
        /// </summary>
        private void deleteItIDSToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int i;
            int rowIndex = this.dataGridView1.CurrentCell.RowIndex;
            for (i = 0; i < this.dataGridView1.ColumnCount; i++)
            {
                this.dataGridView1.Rows[rowIndex].Cells[i].Selected = true;
            }
            if (DialogResult.OK == MessageBox.Show("Are you sure?", "Delete language",
                             MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                this.dataGridView1.Rows.RemoveAt(rowIndex);
            }
        }

        /// <summary>
        /// Appends a row, labels it with its index, and sets every column in it to "0". For
        /// example, the row at index 3 gets the header text "3".
        /// </summary>
        private void addIDSToolStripMenuItem_Click(object sender, EventArgs e)
        {

            this.dataGridView1.Rows.Add();
            this.dataGridView1.Rows[this.dataGridView1.RowCount - 1].HeaderCell.Value = Convert.ToString(this.dataGridView1.RowCount - 1);
            for (int j = 0; j < this.dataGridView1.ColumnCount; j++)
            {
                this.dataGridView1[j, this.dataGridView1.RowCount - 1].Value = "0";
            }
        }

        /// <summary>
        /// Asks the LanguageID dialog for an ID. An ID equal to an existing column Name
        /// (case-sensitive) is refused with an error. Otherwise a column is added whose Name and
        /// header are both the ID.
        /// </summary>
        private void addLanguageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string name;
            LanguageID languageDialog = null;
            name = null;
            languageDialog = new LanguageID();
            if (languageDialog.ShowDialog() == DialogResult.OK)
            {
                name = languageDialog.TBX1;
                for (int i = 0; i < this.dataGridView1.ColumnCount; i++)
                {
                    if (this.dataGridView1.Columns[i].Name == name)
                    {
                        MessageBox.Show("This ID is already", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand,
                                        MessageBoxDefaultButton.Button1);
                        return;
                    }
                }
                this.dataGridView1.Columns.Add(name, name);
                // Existing rows get "0" in the new last column, so no cell is left empty.
                for (int row = 0; row < this.dataGridView1.RowCount; row++)
                {
                    this.dataGridView1[this.dataGridView1.ColumnCount - 1, row].Value = "0";
                }
            }
        }

        private void dataGridView1_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // BeginEdit(true) puts the double-clicked cell into edit mode with its whole text
            // selected.
            this.dataGridView1.BeginEdit(true);
        }

        /// <summary>
        /// Writes the current column to a text file. The file starts with a [Language ID] block,
        /// then a [Count Strings] block with the row count. Each row follows as three lines: the
        /// text in column 0, the value wrapped in ~&lt; and &gt;~, and a blank line. The import
        /// handler reads this same layout back.
        /// </summary>
        private void exportLanguageTotxtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TextWriter writer;
            SaveFileDialog dialog = null;
            int rowIndex;
            int currentCellIndex;
            string langID,
                   strName,
                   strValueDGV11,
                   filename;
            FileInfo info = null;

            filename = null;
            langID = null;
            writer = null;
            strName = null;
            strValueDGV11 = null;
            dialog = new SaveFileDialog();
            dialog.InitialDirectory = this.SavePath;
            dialog.Title = "Export .language";
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Environment.CurrentDirectory = this.AppPath;
            info = new FileInfo(dialog.FileName);
            this.SavePath = info.DirectoryName;
            filename = dialog.FileName;
            currentCellIndex = this.dataGridView1.CurrentCell.ColumnIndex;
            langID = this.dataGridView1.Columns[currentCellIndex].Name;
            writer = new StreamWriter(File.Create(filename));
            writer.WriteLine("[Language ID]");
            writer.WriteLine(langID);
            writer.WriteLine();
            writer.WriteLine("[Count Strings]");
            writer.WriteLine(this.dataGridView1.RowCount);
            writer.WriteLine();
            for (rowIndex = 0; rowIndex < this.dataGridView1.RowCount; rowIndex++)
            {
                // The "as string" cast turns a non-string or empty cell into null, which is
                // written as an empty line. An empty value is written as ~<>~.
                strName = this.dataGridView1.Rows[rowIndex].Cells[0].Value as string;
                writer.WriteLine(strName);
                strValueDGV11 = this.dataGridView1.Rows[rowIndex].Cells[currentCellIndex].Value as string;
                writer.WriteLine("~<" + strValueDGV11 + ">~");
                writer.WriteLine();
            }
            writer.Close();
        }

        private void importLanguageFromtxtToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TextReader reader;
            OpenFileDialog dialog = null;
            int currentCellIndex;
            string[] splitStringStrArray;
            int i;
            string[] separators;
            string content,
                   strValue;
            string[] splittedStr;
            string filename;
            FileInfo info;

            filename = null;
            info = null;
            reader = null;
            strValue = null;
            content = null;
            splitStringStrArray = null;
            separators = null;
            splittedStr = null;
            dialog = new OpenFileDialog();
            dialog.InitialDirectory = this.WorkPath;
            dialog.Filter = "Txt files(*.txt)|*.txt";
            dialog.Title = "Open .txt files";
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            filename = dialog.FileName;
            Environment.CurrentDirectory = this.AppPath;
            info = new FileInfo(dialog.FileName);
            this.WorkPath = info.DirectoryName;
            reader = new StringReader(File.ReadAllText(filename));
            reader.ReadLine();
            strValue = reader.ReadLine();
            reader.ReadLine();
            reader.ReadLine();
            uint capacity = uint.Parse(reader.ReadLine(), System.Globalization.NumberStyles.Integer);
            currentCellIndex = this.dataGridView1.CurrentCell.ColumnIndex;
            reader.ReadLine();
            // The ID is stored as the column's Name; HeaderText is not changed. This happens
            // before the row-count check, so the new Name remains even if the import is then
            // rejected.
            this.dataGridView1.Columns[currentCellIndex].Name = strValue;
            content = reader.ReadToEnd();
            separators = new string[] { "~<", ">~" };
            // Splitting on both markers gives 2n+1 pieces for n rows, with values at the odd
            // indices. For example, 2 rows give 5 pieces: 5 >> 1 is 2, and the values sit at
            // indices 1 and 3. A value that itself contains ~< or >~ adds pieces, and the count
            // check fails.
            splittedStr = content.Split(separators, StringSplitOptions.None);
            if ((splittedStr.Length >> 1) != this.dataGridView1.Rows.Count)
            {
                MessageBox.Show("Error rows count.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                reader.Close();
                return;
            }
            // The loop is limited by both the count in the file and the grid's row count. Only
            // values are written back; the names in column 0 are left unchanged.
            for (i = 0; i < capacity && i < this.dataGridView1.Rows.Count; i++)
            {
                this.dataGridView1.Rows[i].Cells[currentCellIndex].Value = splittedStr[(i << 1) + 1];
            }
            reader.Close();
        }

        /// <summary>
        /// Same flow as the .org save, but the tree is written as an uncompressed .rc1 through
        /// StartSaveNonComprRC1.
        /// </summary>
        private void saveAsNonCompressedrc1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = null;
            FileInfo info;
            string fileName = null;

            if (this.treeView6.GetNodeCount(true) == 0)
            {
                return;
            }
            info = null;
            dialog = new SaveFileDialog();
            dialog.InitialDirectory = this.SavePath;
            dialog.Title = "Save .rc1 files";
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            Environment.CurrentDirectory = this.AppPath;
            fileName = dialog.FileName;
            info = new FileInfo(dialog.FileName);
            this.SavePath = info.DirectoryName;
            this.StartSaveNonComprRC1(fileName, this.treeView6);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Clipboard.SetText throws on an empty string. contextMenuStrip3_Opening enables this
            // item only when text is selected.
            Clipboard.SetText(this.richTextBox1.SelectedText);
        }

        private void deleteToolStripMenuItem2_Click(object sender, EventArgs e)
        {
            // Replacing the selection with an empty string removes it and records an undoable edit
            // in the box.
            this.richTextBox1.SelectedText = "";
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Pasting replaces the current selection, or inserts at the caret when nothing is
            // selected.
            this.richTextBox1.SelectedText = Clipboard.GetText(TextDataFormat.Text);
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Clipboard.SetText(this.richTextBox1.SelectedText);
            this.richTextBox1.SelectedText = "";
        }

        /// <summary>
        /// Each time the menu opens, every edit item is disabled first, then items are enabled
        /// again from the current state. Paste needs text on the clipboard or a selection. Copy,
        /// cut and delete need a selection.
        /// </summary>
        private void contextMenuStrip3_Opening(object sender, CancelEventArgs e)
        {
            this.copyToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Enabled = false;
            this.deleteToolStripMenuItem2.Enabled = false;
            this.cutToolStripMenuItem.Enabled = false;
            if (Clipboard.ContainsText(TextDataFormat.Text))
            {
                this.pasteToolStripMenuItem.Enabled = true;
            }
            if (this.richTextBox1.SelectionLength > 0)
            {
                this.copyToolStripMenuItem.Enabled = true;
                this.pasteToolStripMenuItem.Enabled = true;
                this.deleteToolStripMenuItem2.Enabled = true;
                this.cutToolStripMenuItem.Enabled = true;
            }
        }

        /// <summary>
        /// The three VisibleChanged handlers keep the shared save item's text in line with the
        /// viewer now shown, which is the viewer saveChangesToolStripMenuItem_Click acts on.
        /// </summary>
        private void dataGridView1_VisibleChanged(object sender, EventArgs e)
        {
            if (this.dataGridView1.Visible)
            {
                this.saveChangesToolStripMenuItem.Name = "saveChangesToolStripMenuItem";
                this.saveChangesToolStripMenuItem.Size = new Size(152, 22);
                this.saveChangesToolStripMenuItem.Text = "Save changes";
            }
        }

        private void pictureBox1_VisibleChanged(object sender, EventArgs e)
        {
            if (this.pictureBox1.Visible)
            {
                this.saveChangesToolStripMenuItem.Name = "saveChangesToolStripMenuItem";
                this.saveChangesToolStripMenuItem.Size = new Size(152, 22);
                // With the picture shown, the item's text describes an image save, matching the
                // SavePicture call in the save handler.
                this.saveChangesToolStripMenuItem.Text = "Save image as (.bmp, .png, .jpeg)";
            }
        }

        private void richTextBox1_VisibleChanged(object sender, EventArgs e)
        {
            if (this.richTextBox1.Visible)
            {
                this.saveChangesToolStripMenuItem.Name = "saveChangesToolStripMenuItem";
                this.saveChangesToolStripMenuItem.Size = new Size(152, 22);
                this.saveChangesToolStripMenuItem.Text = "Save changes";
            }
        }

        /// <summary>
        /// Converts an image file to .img with Start_IMG_Compress. The file filters limit the
        /// choices to common image formats for input and .img for output.
        /// </summary>
        private void button5_Click_1(object sender, EventArgs e)
        {
            SaveFileDialog dialog4;
            OpenFileDialog dialog3 = null;
            FileInfo file;
            string savingFileName;

            dialog4 = null;
            savingFileName = null;
            dialog3 = new OpenFileDialog();
            dialog3.InitialDirectory = this.WorkPath;
            dialog3.Filter = "Images files (*.bmp; *.png; *.jpg)|*.bmp;*.png;*.jpg|BMP files (*.bmp)|*.bmp|PNG files (*.png)|*.png|JPG files (*.jpg)|*.jpg|All files (*.*)|*.*";
            if (dialog3.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog3.FileName);
            this.WorkPath = file.DirectoryName;
            dialog4 = new SaveFileDialog();
            dialog4.InitialDirectory = this.SavePath;
            dialog4.Filter = "IMG files (*.img)|*.img|All files (*.*)|*.*";
            dialog4.Title = "Save as .img";
            if (dialog4.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog4.FileName);
            this.SavePath = file.DirectoryName;
            // The .img extension is added only when the chosen name has none. For example, "logo"
            // becomes "logo.img", while "logo.bin" is kept as is.
            if (string.IsNullOrEmpty(Path.GetExtension(dialog4.FileName)))
            {
                savingFileName = dialog4.FileName + ".img";
            }
            else
            {
                savingFileName = dialog4.FileName;
            }
            this.Start_IMG_Compress(dialog3.FileName, savingFileName);
        }

        /// <summary>
        /// Turns an .img file back into a picture with Start_Save_Image. Unlike the compress
        /// button, the save name is passed on unchanged, with no extension added.
        /// </summary>
        private void button7_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog4;
            OpenFileDialog dialog3 = null;
            FileInfo file;

            dialog4 = null;
            dialog3 = new OpenFileDialog();
            dialog3.InitialDirectory = this.WorkPath;
            dialog3.Filter = "IMG files (*.img)|*.img|All files (*.*)|*.*";
            if (dialog3.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog3.FileName);
            this.WorkPath = file.DirectoryName;
            dialog4 = new SaveFileDialog();
            dialog4.InitialDirectory = this.SavePath;
            dialog4.Filter = "BMP files (*.bmp)|*.bmp|PNG files (*.png)|*.png|JPG files (*.jpg)|*.jpg|All files (*.*)|*.*";
            if (dialog4.ShowDialog() != DialogResult.OK)
            {
                Environment.CurrentDirectory = this.AppPath;
                return;
            }

            Environment.CurrentDirectory = this.AppPath;
            file = new FileInfo(dialog4.FileName);
            this.SavePath = file.DirectoryName;

            this.Start_Save_Image(dialog3.FileName, dialog4.FileName);
        }
    }
}
