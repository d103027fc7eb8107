/*
 * Loads firmware images and dump folders into the form's tree views and shows their contents. A
 * dropped or opened file is routed to a dump routine by a type tag read near the end of the file.
 * If no tag is found, the file's extension decides. Dumps are written under AppPath\Bada\ plus an
 * optional Donor prefix and the file name, and trees are then filled from those folders by
 * Module1.FillFolder. RC2 data has its own tree (treeView2), where a same-sized picture can
 * replace an image entry as 16-bit pixels and the folder can be rebuilt into an .rc2 file. Most of
 * this state is shared through fields (FileName, FileNamerc2, AppPath, WorkPath, SavePath) and
 * through Tag values on trees and picture boxes, which hold file or folder paths.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace Wave_Remaker
{
    public partial class Form1 : Form
    {
        //====================================================
        // Replace TreeView
        //====================================================
        void DragDrop(DragEventArgs e, TreeView _treeView, bool copy, string Donor)
        {
            // global_marker starts as five spaces so the Substring(0, 5) checks below work even
            // when no marker is read; an empty extension means no type tag was read, so the
            // extension-based branches decide instead.
            string FilePath = null, Ext = null, global_marker = "     ", extension = "";
            TreeNode m_DragNode = null;
            byte[] Buffer = null;
            bool pf_signature = false;

            if (e.Data.GetDataPresent(DataFormats.FileDrop) == false)
                return;

            // If the drag carried a TreeNode rather than file paths, m_DragNode is set and
            // FilePath stays null, which leads to the node-copy branch further down.
            m_DragNode = e.Data.GetData(DataFormats.FileDrop) as TreeNode;
            if (m_DragNode == null)
            {
                // Only the first dropped path is used; any further paths in the same drop are
                // ignored.
                string[] TempDir = e.Data.GetData(DataFormats.FileDrop) as string[];
                FilePath = TempDir[0];

                // A dropped folder is opened as a dump rather than parsed. When isDumpFolder
                // returns 2 it goes to the RC2 tab and treeView2, otherwise to the tree this
                // handler was called for; nothing below runs for folders.
                if (Directory.Exists(FilePath))
                {
                    if (Module1.isDumpFolder(FilePath) == 2)
                    {
                        tabControl1.SelectedIndex = 1;
                        OpenDump(treeView2, FilePath);
                    }
                    else
                    {
                        OpenDump(_treeView, FilePath);
                    }
                    return;
                }

                string expectFileType = Path.GetExtension(FilePath);
                Buffer = File.ReadAllBytes(FilePath);
                if (Buffer == null)
                {
                    Environment.CurrentDirectory = AppPath;
                    return;
                }

                // Only these extensions carry the trailer that is read here. The marker is read
                // 1012 bytes before the end and the type tag 980 bytes before it; for a
                // 10,000-byte file those offsets are 8988 and 9020.
                if (expectFileType == ".app" || expectFileType == ".pfs" || expectFileType == ".ffs" || expectFileType == ".rc1" ||
                    expectFileType == ".csc" || expectFileType == ".rc2")
                {
                    global_marker = GetString(Buffer, Buffer.Length - 1012);
                    extension = GetString(Buffer, Buffer.Length - 980);
                }

                // pf_signature is true when the marker is exactly S8600 or starts with S7230 or
                // S5750. It is only passed on to the dump routines.
                if (global_marker == "S8600" || global_marker.Substring(0, 5) == "S7230" || global_marker.Substring(0, 5) == "S5750")
                    pf_signature = true;
            }


            // The embedded type tag, not the file extension, picks the dump routine. For example,
            // a .pfs file whose tag reads rc1 goes to StartDumpRc1. Files without a tag (.org,
            // .smt, .rbm, .qmg, .bin) fall through to the extension checks.
            if (extension == "rc2")
            {
                tabControl1.SelectedIndex = 1;
                // The whole drop event is handed to the RC2 handler, which reads the dropped path
                // again from e and applies its own overwrite prompt.
                treeView2_DragDrop(treeView2, e);
            }
            else if (extension == "ffs" || extension == "app" || extension == "pfs")
            {
                FileName = Path.GetFileNameWithoutExtension(FilePath);

                // The target folder is emptied by deleting and recreating it, so no files from an
                // earlier dump of the same name remain. Donor is joined directly to FileName with
                // no separator.
                if (Directory.Exists(AppPath + "\\Bada\\" + Donor + FileName) == false)
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                else
                {
                    Directory.Delete(AppPath + "\\Bada\\" + Donor + FileName, true);
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                }

                // StartDump gets the bytes already read above, not the path.
                StartDump(Buffer, FileName, Donor, pf_signature);
            }
            else if (extension == "rc1")
            {
                FileName = Path.GetFileNameWithoutExtension(FilePath);

                // Same clear-and-recreate of the target folder as for app/ffs/pfs, so the rc1 dump
                // starts from an empty folder.
                if (Directory.Exists(AppPath + "\\Bada\\" + Donor + FileName) == false)
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                else
                {
                    Directory.Delete(AppPath + "\\Bada\\" + Donor + FileName, true);
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                }

                StartDumpRc1(Buffer, FileName, Donor, pf_signature);
            }
            //=============================================
            // CSC
            //==============================================
            else if (extension == "csc")
            {
                FileName = Path.GetFileNameWithoutExtension(FilePath);

                // Same clear-and-recreate of the target folder before the csc dump.
                if (Directory.Exists(AppPath + "\\Bada\\" + Donor + FileName) == false)
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                else
                {
                    Directory.Delete(AppPath + "\\Bada\\" + Donor + FileName, true);
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                }

                StartDumpCsc(Buffer, FileName, Donor, pf_signature);
            }

            //==============================================
            else if (Path.GetExtension(FilePath) == ".org")
            {
                FileName = Path.GetFileNameWithoutExtension(FilePath);

                // The .org check uses the real extension because .org is not in the trailer list,
                // so extension is still empty here.
                if (Directory.Exists(AppPath + "\\Bada\\" + Donor + FileName) == false)
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                else
                {
                    Directory.Delete(AppPath + "\\Bada\\" + Donor + FileName, true);
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                }

                StartDumpOrg(Buffer, FileName, Donor);
            }
            else if (Path.GetExtension(FilePath) == ".smt" && null == _treeView.SelectedNode)
            {
                FileName = Path.GetFileNameWithoutExtension(FilePath);

                if (Directory.Exists(AppPath + "\\Bada\\" + Donor + FileName) == false)
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                else
                {
                    Directory.Delete(AppPath + "\\Bada\\" + Donor + FileName, true);
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                }

                StartDumpSmt(Buffer, FileName, Donor);
            }
            else if (Path.GetExtension(FilePath) == ".rbm" && null == _treeView.SelectedNode)
            {
                // .rbm follows the same no-selection rule as .smt; with a selection it is copied
                // instead of opened.
                FileName = Path.GetFileNameWithoutExtension(FilePath);

                if (Directory.Exists(AppPath + "\\Bada\\" + Donor + FileName) == false)
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                else
                {
                    Directory.Delete(AppPath + "\\Bada\\" + Donor + FileName, true);
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + Donor + FileName);
                }
                // RBM content is shown in the data grid. PathRBM keeps the source path, and
                // openRBM fills treeView7 using contextMenuStrip5.
                richTextBox1.Visible = false;
                pictureBox1.Visible = false;
                dataGridView1.Visible = true;
                PathRBM = FilePath;
                Module1.openRBM(FilePath, treeView7, contextMenuStrip5);
            }
            else if (FilePath != null && _treeView.GetNodeCount(true) != 0)
            {
                if (_treeView.SelectedNode == null)
                    return;

                string Destination = null;
                if (Directory.Exists(FilePath) == true)
                {
                    DirectoryInfo info = new DirectoryInfo(FilePath);
                    Destination = _treeView.SelectedNode.Tag + @"\" + info.Name;
                    Module1.CopyFolder(FilePath, Destination);
                }
                else
                {
                    FileInfo info = new FileInfo(FilePath);
                    Destination = _treeView.SelectedNode.Tag + @"\" + info.Name;
                    // Overwrite is true, so a file with the same name in the target folder is
                    // replaced.
                    File.Copy(FilePath, Destination, true);
                }

                // restore
                TreeNode m_newTN = null;
                string m_name = null;
                TreeNode m_preSelectTN = _treeView.SelectedNode;

                m_name = _treeView.Nodes[0].Text;
                
                // BeginUpdate/EndUpdate hold redrawing while all nodes are cleared and refilled,
                // so the control repaints only once.
                _treeView.BeginUpdate();
                _treeView.Nodes.Clear();
                
                m_newTN = new TreeNode(m_name, 0, 0);
                m_newTN.NodeFont = new Font("Arial", 8, FontStyle.Bold);
                m_newTN.Tag = AppPath + "\\Bada\\" + Donor + m_name;
                _treeView.Nodes.Add(m_newTN);
                _treeView.Sorted = true;
                Module1.FillFolder(AppPath + "\\Bada\\" + Donor + m_name, m_newTN, contextMenuStrip1);
                
                _treeView.EndUpdate();
                
                // After sorting, a last child named System under the root is expanded as well.
                _treeView.TopNode.Expand();
                if (m_newTN.LastNode.Text == "System")
                    m_newTN.LastNode.Expand();

                // The old selected node object is no longer in the rebuilt tree, so it is found
                // again by comparing Tag paths. The root is checked here and deeper nodes are
                // searched by RecurseNodeExpanderSelector.
                foreach (TreeNode nodeX in _treeView.Nodes)
                {
                    if (Equals(nodeX.Tag, m_preSelectTN.Tag))
                    {
                        _treeView.SelectedNode = nodeX;
                        break;
                    }

                    Module1.RecurseNodeExpanderSelector(nodeX, 0, m_preSelectTN, _treeView);
                }

                // This relies on the search above having set SelectedNode again.
                _treeView.SelectedNode.Expand();
                _treeView.Focus();
            }
            else if (m_DragNode != null && Donor == "")
            {
                if (_treeView.SelectedNode == null)
                    return;

                string destPath = null;
                if (Directory.Exists(m_DragNode.Tag as string) == true)
                {
                    DirectoryInfo info = new DirectoryInfo(m_DragNode.Tag as string);
                    destPath = _treeView.SelectedNode.Tag + @"\" + info.Name;
                    Module1.CopyFolder(m_DragNode.Tag as string, destPath);
                }
                else
                {
                    FileInfo info = new FileInfo(m_DragNode.Tag as string);
                    destPath = _treeView.SelectedNode.Tag + @"\" + info.Name;
                    // Overwrite is true, so a file with the same name in the target folder is
                    // replaced.
                    File.Copy(m_DragNode.Tag as string, destPath, true);
                }

                // restore
                TreeNode m_newTN = null;
                string m_name = null;
                TreeNode m_preSelectTN = _treeView.SelectedNode;

                // Rebuild and reselection work exactly as in the file-copy branch above.
                m_name = _treeView.Nodes[0].Text;
                _treeView.BeginUpdate();
                _treeView.Nodes.Clear();
                
                m_newTN = new TreeNode(m_name, 0, 0);
                m_newTN.NodeFont = new Font("Arial", 8, FontStyle.Bold);
                m_newTN.Tag = AppPath + "\\Bada\\" + Donor + m_name;
                _treeView.Nodes.Add(m_newTN);
                _treeView.Sorted = true;
                Module1.FillFolder(AppPath + "\\Bada\\" + Donor + m_name, m_newTN, contextMenuStrip1);
                
                _treeView.EndUpdate();
                
                _treeView.TopNode.Expand();
                if (m_newTN.LastNode.Text == "System")
                    m_newTN.LastNode.Expand();

                foreach (TreeNode nodeX in _treeView.Nodes)
                {
                    if (Equals(nodeX.Tag, m_preSelectTN.Tag))
                    {
                        _treeView.SelectedNode = nodeX;
                        break;
                    }

                    Module1.RecurseNodeExpanderSelector(nodeX, 0, m_preSelectTN, _treeView);
                }
                _treeView.SelectedNode.Expand();
                _treeView.Focus();
            }
            //////////////////////////////////////////////////////////////////////
            else if (Path.GetExtension(FilePath) == ".qmg")
            {
                Environment.CurrentDirectory = AppPath;
                byte[] TempArray = File.ReadAllBytes(FilePath);
                if (TempArray == null)
                {
                    Environment.CurrentDirectory = AppPath;
                    return;
                }

                // .qmg data is drawn into pictureBox1, which is made the only visible viewer
                // below.
                Module1.DrawQMG(TempArray, pictureBox1);
                toolStripStatusLabel1.Text = System.IO.Path.GetFileName(FilePath);

                richTextBox1.Visible = false;
                pictureBox1.Visible = true;
                dataGridView1.Visible = false;
            }
            else if (Path.GetExtension(FilePath) == ".bin")
            {
                byte[] TempArray = File.ReadAllBytes(FilePath);
                if (TempArray == null)
                {
                    Environment.CurrentDirectory = AppPath;
                    return;
                }

                FileInfo info = new FileInfo(FilePath);
                // The .bin file name carries the image description. It is split on commas, spaces
                // and the letter x, so any x in the name also splits it.
                string[] separators = new string[] { ",", " ", "x" };
                string[] info_elements = info.Name.Split(separators, StringSplitOptions.RemoveEmptyEntries);

                richTextBox1.Visible = false;
                pictureBox1.Visible = true;
                dataGridView1.Visible = false;

                // With fewer than nine name pieces the type is 0 and the data is drawn as QMG.
                // Otherwise piece 8 gives the type, and type 2 takes pieces 3, 4 and 6 as height,
                // width and bits per pixel.
                uint type_bin_files = info_elements.Length > 8 ? UInt32.Parse(info_elements[8]) : 0;
                if (type_bin_files == 2)
                {
                    uint height = UInt32.Parse(info_elements[3]);
                    uint width = UInt32.Parse(info_elements[4]);
                    uint colorformat = UInt32.Parse(info_elements[6]);

                    // An empty or single-pixel size (0 or 1) clears the picture instead of
                    // drawing. For example, pieces giving height 120 and width 160 yield 19200,
                    // which goes on to drawing.
                    if (height * width < 2)
                    {
                        pictureBox1.Image = null;
                        pictureBox1.Invalidate();
                        return;
                    }

                    // Only 16 and 32 bits per pixel are drawn. For any other value the picture is
                    // left as it was, but the status label still shows the file name.
                    if (colorformat == 16)
                        Module1.Draw16bppBIN(height, width, TempArray, pictureBox1);
                    else if (colorformat == 32)
                        Module1.Draw32bppBIN(height, width, TempArray, pictureBox1);
                }
                else
                    Module1.DrawQMG(TempArray, pictureBox1);

                toolStripStatusLabel1.Text = System.IO.Path.GetFileName(FilePath);
            }
        }

        //===========================================
        // Open .APP/.FFS/.PFS/.RC1/.ORG File
        //===========================================        
        private void dumpFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog oDialog = null;
            FileInfo fi = null;
            // As in DragDrop, the five-space marker keeps Substring(0, 5) valid, and an empty
            // extension_check means no type tag was read.
            string extension = null, global_marker = "     ", extension_check = "";

            extension = null;
            byte[] Buffer = null;

            oDialog = new OpenFileDialog();
            oDialog.InitialDirectory = WorkPath;
            oDialog.Filter = "Firmware files (*.app; *.pfs; *.ffs; *.rc1; *.org; *.csc; *.smt)|*.pfs;*.app; *.ffs; *.rc1; *.org; *.csc; *.smt|All files (*.*)|*.*";
            oDialog.Title = "Open .APP, .FFS, .PFS, .RC1, .ORG, .CSC, .SMT files";
            oDialog.FilterIndex = 1;

            if (oDialog.ShowDialog() == DialogResult.OK)
            {
                fi = new FileInfo(oDialog.FileName);
                extension = Path.GetExtension(fi.Name);

                FileName = Path.GetFileNameWithoutExtension(fi.Name);
                Environment.CurrentDirectory = AppPath;

                Buffer = File.ReadAllBytes(fi.FullName);
                if (Buffer == null)
                    return;

                // Unlike DragDrop, the folder is created without a Donor prefix and is not emptied
                // first, so files from an earlier dump of the same name remain.
                Directory.CreateDirectory(AppPath + "\\Bada\\" + FileName);

                // treeView6 is cleared before dumping, so the old tree is gone even if no dump
                // routine matches.
                treeView6.BeginUpdate();
                treeView6.Nodes.Clear();
                treeView6.EndUpdate();

                bool pf_signature = false;
                // .org and .smt have no trailer here, so only their extension routes them. .rc2
                // and .rc1 tags are treated differently from DragDrop: an rc2 tag matches no
                // branch below.
                if (extension == ".app" || extension == ".pfs" || extension == ".ffs" || extension == ".rc1" ||
                    extension == ".csc")
                {
                    global_marker = GetString(Buffer, Buffer.Length - 1012);
                    extension_check = GetString(Buffer, Buffer.Length - 980);
                }

                if (global_marker == "S8600" || global_marker.Substring(0, 5) == "S7230" || global_marker.Substring(0, 5) == "S5750")
                    pf_signature = true;

                // The tag is checked first, so a .org or .smt file is only routed by extension
                // when it has no matching tag.
                if (extension_check == "app" || extension_check == "pfs" || extension_check == "ffs")
                    StartDump(Buffer, FileName, "", pf_signature);
                else if (extension_check == "rc1")
                    StartDumpRc1(Buffer, FileName, "", pf_signature);
                else if (Path.GetExtension(fi.Name) == ".org")
                    StartDumpOrg(Buffer, FileName, "");
                else if (extension_check == "csc")
                    StartDumpCsc(Buffer, FileName, "", pf_signature);
                else if (Path.GetExtension(fi.Name) == ".smt")
                    StartDumpSmt(Buffer, FileName, "");
            }
        }

        //===============================
        private void treeView6_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // Clicks are handled by the shared NodeMouseClick with false as the third argument.
            NodeMouseClick(e, treeView6, false);
        }

        //=================
        // Save firmware
        //=================
        private void saveFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog oDialog = null;
            string SaveFilePath = null;
            FileInfo info_fw_save;

            // Saving needs a loaded dump in treeView6; with an empty tree nothing happens.
            if (treeView6.GetNodeCount(true) == 0)
                return;

            oDialog = new SaveFileDialog();
            oDialog.InitialDirectory = SavePath;

            oDialog.Title = "Save .APP, .FFS, .PFS, files";

            if (oDialog.ShowDialog() == DialogResult.OK)
            {
                Environment.CurrentDirectory = AppPath;
                SaveFilePath = oDialog.FileName;
                info_fw_save = new FileInfo(oDialog.FileName);
                // SavePath remembers the chosen folder as the start directory for the next save
                // dialog.
                SavePath = info_fw_save.DirectoryName;
                // StartSaveApp builds the output from the tree's content and writes it to the
                // chosen path.
                StartSaveApp(SaveFilePath, treeView6);
            }
        }

        //============================================
        // Open dump folder
        //============================================
        void OpenDump(TreeView _treeView, string FolderName)
        {
            TreeNode m_newTN = null;
            // The root node is named after the folder's last path part, and its Tag holds the full
            // folder path used by later copies and rebuilds.
            DirectoryInfo dInfo = new DirectoryInfo(FolderName);

            _treeView.BeginUpdate();
            _treeView.Nodes.Clear();
            
            m_newTN = new TreeNode(dInfo.Name, 0, 0);
            m_newTN.NodeFont = new Font("Arial", 8, FontStyle.Bold);
            m_newTN.Tag = FolderName;
            _treeView.Nodes.Add(m_newTN);
            _treeView.Sorted = true;
            // treeView7 gets contextMenuStrip3 on its nodes; every other tree gets
            // contextMenuStrip1.
            Module1.FillFolder(FolderName, m_newTN, _treeView == treeView7 ? contextMenuStrip3 : contextMenuStrip1);
            
            _treeView.EndUpdate();
            
            m_newTN.Expand();
            // The LastNode null check covers an empty folder, where the root has no children.
            if (m_newTN.LastNode != null && m_newTN.LastNode.Text == "System")
                m_newTN.LastNode.Expand();
            
            // The root is selected so that file drops onto the tree have a target folder straight
            // away.
            _treeView.SelectedNode = m_newTN;
            _treeView.Focus();
        }

        //================================
        //              open dump
        //================================
        private void openDumpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = null;

            folderDlg = new FolderBrowserDialog();
            folderDlg.ShowNewFolderButton = false;
            // The folder dialog starts at whatever the current directory is at the time.
            folderDlg.SelectedPath = Environment.CurrentDirectory;

            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                Environment.CurrentDirectory = AppPath;
                string FolderName = folderDlg.SelectedPath;
                // The chosen folder is always opened in treeView6, whatever its content.
                OpenDump(treeView6, FolderName);
            }
        }

        //================================
        //              close dump
        //================================
        private void closeDumpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            treeView6.BeginUpdate();
            treeView6.Nodes.Clear();
            treeView6.EndUpdate();
            richTextBox1.Clear();
            // richTextBox1.Tag is cleared along with its text, so no file stays linked to the
            // emptied text view.
            richTextBox1.Tag = null;

            // The text view is shown again and the picture view hidden; dataGridView1's visibility
            // is left unchanged.
            richTextBox1.Visible = true;
            pictureBox1.Visible = false;
        }

        //================================
        //              KeyUp
        //================================
        private void treeView6_KeyUp(object sender, KeyEventArgs e)
        {
            // Key presses are handled by the shared KeyUp with false as the third argument.
            KeyUp(e, treeView6, false);
        }
        
        //================================
        //          NodeMouseHover
        //================================
        private void treeView6_NodeMouseHover(object sender, TreeNodeMouseHoverEventArgs e)
        {
        }

        //=====================
        // Open RC2 File
        //=====================
        private void dumpFileRc2ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            OpenFileDialog oDialog = null;
            Stream myStream = null;
            BinaryReader br = null;
            FileInfo info_rc2 = null;

            oDialog = new OpenFileDialog();
            oDialog.InitialDirectory = WorkPath;
            oDialog.Filter = "Firmware files(*.rc2)|*.rc2|All files(*.*)|*.*";
            oDialog.Title = "Open .rc2 files";

            if (oDialog.ShowDialog() == DialogResult.OK)
            {
                FileNamerc2 = oDialog.FileName;
                info_rc2 = new FileInfo(FileNamerc2);
                FileNamerc2 = info_rc2.Name;
                // The last four characters are removed, which drops a dot-plus-three-letter
                // extension: fw.rc2 becomes fw. This name also forms the dump folder and is reused
                // by SaveRC2.
                FileNamerc2 = FileNamerc2.Remove(FileNamerc2.Length - 4, 4);
                Environment.CurrentDirectory = AppPath;

                myStream = oDialog.OpenFile();
                if (myStream == null)
                {
                    myStream.Close();
                    return;
                }

                // The open file stream is wrapped in a BinaryReader and handed to StartDumprc2,
                // which reads the RC2 data from it.
                br = new BinaryReader(myStream);
                // The dump folder is created only if missing; existing files in it are kept.
                if (Directory.Exists(AppPath + "\\Bada\\" + FileNamerc2) == false)
                    Directory.CreateDirectory(AppPath + "\\Bada\\" + FileNamerc2);

                StartDumprc2(br, FileNamerc2);
            }
        }

        /// <summary>
        /// Handles drops on the RC2 tree and is also called from DragDrop for files tagged rc2. A
        /// dump folder (isDumpFolder returning 2) is opened directly, and a .rc2 file is dumped to
        /// AppPath\Bada\ plus its name.
        /// </summary>
        private void treeView2_DragDrop(object sender, DragEventArgs e)
        {
            string FileName_rc2 = null;
            BinaryReader binRead_rc2 = null;
            FileInfo fi_rc2 = null;

            if (e.Data.GetDataPresent(DataFormats.FileDrop) == false)
                return;

            // When a tree is already loaded, the user must confirm replacing it. The default
            // button is Cancel, and on OK the tree is cleared so that the .rc2 check below can
            // pass.
            if (treeView2.GetNodeCount(true) != 0)
            {
                DialogResult fResult = MessageBox.Show("a RC2 File is already loaded,Overwrite ?", "Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                if (fResult == DialogResult.Cancel)
                    return;

                treeView2.BeginUpdate();
                treeView2.Nodes.Clear();
                treeView2.EndUpdate();
            }

            string[] getFileNameArray = e.Data.GetData(DataFormats.FileDrop) as string[];
            FileName_rc2 = getFileNameArray[0];

            if (Directory.Exists(FileName_rc2))
            {
                // Folders not recognised as RC2 dumps (any value other than 2) are ignored.
                if (Module1.isDumpFolder(FileName_rc2) != 2)
                    return;

                OpenDump(treeView2, FileName_rc2);
            }
            else
            {
                // Only .rc2 files are dumped, and only into an empty tree.
                if (treeView2.GetNodeCount(true) == 0 && Path.GetExtension(FileName_rc2) == ".rc2")
                {
                    fi_rc2 = new FileInfo(FileName_rc2);
                    // Replace removes the extension text wherever it appears in the name, so a.rc2
                    // becomes a.
                    FileNamerc2 = fi_rc2.Name.Replace(Path.GetExtension(FileName_rc2), "");
                    // The file is opened with FileMode.Open and the reader is passed to
                    // StartDumprc2 together with the folder name.
                    binRead_rc2 = new BinaryReader(File.Open(FileName_rc2, FileMode.Open));

                    if (Directory.Exists(AppPath + "\\Bada\\" + FileNamerc2) == false)
                        Directory.CreateDirectory(AppPath + "\\Bada\\" + FileNamerc2);

                    StartDumprc2(binRead_rc2, FileNamerc2);
                }
            }
        }

        /// <summary>
        /// Shows a copy cursor only for file drops. The focus call makes the tree active while the
        /// drag passes over it.
        /// </summary>
        private void treeView2_DragOver(object sender, DragEventArgs e)
        {
            treeView2.Focus();
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Shows the clicked image entry in pictureBox4. The width and height come from the entry's
        /// file name.
        /// </summary>
        private void treeView2_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            char[] delimiters = new char[] { '\\' };
            // FullPath is split on backslashes; a single part means the root node, which holds no
            // image and is ignored.
            string[] whole_path = e.Node.FullPath.Split(delimiters);
            if (whole_path.Length == 1)
                return;

            treeView2.SelectedNode = e.Node;
            string path = (string)e.Node.Tag;
            FileInfo info = new FileInfo(path);
            string[] split = new string[] { " ", "x" };
            // The file name is split on spaces and x, with piece 1 taken as width and piece 2 as
            // height. For example, a name img 240x320 gives pieces img, 240 and 320, so width 240
            // and height 320.
            string[] result = info.Name.Split(split, StringSplitOptions.RemoveEmptyEntries);

            int width = Convert.ToInt32(result[1]);
            int height = Convert.ToInt32(result[2]);

            Bitmap bitmap = Module1.ShowTIER_0(width, height, path);

            pictureBox4.Image = bitmap;
            // The Tag keeps the image's path; changeImageToolStripMenuItem_Click needs it set
            // before it will replace anything.
            pictureBox4.Tag = path;
        }

        //=====================
        // Open .RC2 Folder
        //=====================
        private void openDumpRc2ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            TreeNode rootNode = null;
            FolderBrowserDialog folderDlg = null;
            folderDlg = new FolderBrowserDialog();
            folderDlg.ShowNewFolderButton = false;
            folderDlg.SelectedPath = Environment.CurrentDirectory;

            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                Environment.CurrentDirectory = AppPath;
                string inputFileName = folderDlg.SelectedPath;

                treeView2.BeginUpdate();
                treeView2.Nodes.Clear();

                // The root is always labelled FW, and its Tag is the chosen folder; FillFolderRC2
                // adds the entries under it.
                rootNode = new TreeNode("FW", 0, 0);
                rootNode.Tag = inputFileName;
                treeView2.Nodes.Add(rootNode);
                treeView2.Sorted = true;

                Module1.FillFolderRC2(inputFileName, rootNode);
                treeView2.EndUpdate();

                rootNode.Expand();
                treeView2.SelectedNode = rootNode;
                treeView2.Focus();
            }
        }

        //==========================
        // Open Image For Swapping
        //==========================
        private void openImageToolStripMenuItem_Click_1(object sender, EventArgs e)
        {
            OpenFileDialog oDialog = null;
            string FileName = null;
            FileInfo info_fw_save;

            oDialog = new OpenFileDialog();
            oDialog.InitialDirectory = WorkPath;

            oDialog.Filter = "Images files (*.bmp; *.png; *.jpg)|*.bmp;*.png;*.jpg|BMP files (*.bmp)|*.bmp|" +
                                 "PNG files (*.png)|*.png|JPG files (*.jpg)|*.jpg|" +
                                 "All files (*.*)|*.*";
            oDialog.Title = "Open image files";

            if (oDialog.ShowDialog() == DialogResult.OK)
            {
                FileName = oDialog.FileName;
                Environment.CurrentDirectory = AppPath;

                info_fw_save = new FileInfo(oDialog.FileName);
                // WorkPath becomes the image's folder, so later open dialogs start there.
                WorkPath = info_fw_save.DirectoryName;

                pictureBox5.Load(FileName);
                // The Tag holds the replacement image's path, read back by
                // changeImageToolStripMenuItem_Click.
                pictureBox5.Tag = FileName;
            }
        }

        //==========================
        // Change Image
        //==========================
        private void changeImageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Bitmap sourceBitmap;
            BitmapData sourceData;
            byte[] buffer;
            byte[] shortArray;
            int i, j;
            string path = null;
            BinaryWriter binWriter = null;

            // Both a shown RC2 image (pictureBox4.Tag) and a loaded replacement (pictureBox5.Tag)
            // are required.
            if (pictureBox4.Tag == null || pictureBox5.Tag == null)
                return;

            if (treeView2.SelectedNode == null)
                return;

            // get width/heigth
            path = treeView2.SelectedNode.Tag as string;

            FileInfo info = new FileInfo(path);
            string[] split = new string[] { " ", "x" };
            string[] result = info.Name.Split(split, StringSplitOptions.RemoveEmptyEntries);

            // Width and height are read from the entry's file name by the same rule as in
            // treeView2_NodeMouseClick.
            int width = Convert.ToInt32(result[1]);
            int height = Convert.ToInt32(result[2]);


            // get description of new image
            sourceBitmap = new Bitmap(pictureBox5.Tag as string);
            // The replacement must match the entry's size exactly; otherwise nothing is written.
            if (width != sourceBitmap.Width || height != sourceBitmap.Height)
            {
                sourceBitmap.Dispose();
                return;
            }

            Rectangle rectangle = new Rectangle(0, 0, sourceBitmap.Width, sourceBitmap.Height);

            // Locking in the bitmap's own pixel format gives its raw bytes without conversion, so
            // the loops below must match that format.
            sourceData = sourceBitmap.LockBits(rectangle, ImageLockMode.ReadWrite, sourceBitmap.PixelFormat);

            IntPtr pointer = sourceData.Scan0;
            // The buffer covers every row including padding. For example, width 10 at 24 bits per
            // pixel needs 30 bytes per row, the stride rounds up to 32, and with height 5 the
            // buffer is 160 bytes.
            int bytes = Math.Abs(sourceData.Stride) * sourceBitmap.Height;
            buffer = new byte[bytes];
            Marshal.Copy(pointer, buffer, 0, bytes);
            // Only the copied buffer is used after unlocking; sourceData still supplies
            // PixelFormat and Stride below.
            sourceBitmap.UnlockBits(sourceData);
            sourceBitmap.Dispose();

            shortArray = new byte[2];

            // the image is written to the file only once its pixel format is known to be supported
            binWriter = new BinaryWriter(new MemoryStream());

            if (sourceData.PixelFormat == PixelFormat.Format24bppRgb)
            {
                // each row is padded to a multiple of 4 bytes: only its width * 3 bytes are pixels
                for (int y = 0; y < height; y++)
                for (i = y * sourceData.Stride; i < y * sourceData.Stride + width * 3; i = i + 3)
                {
                    // Pixels are stored in memory as blue, green, red.
                    byte B = buffer[i];
                    byte G = buffer[i + 1];
                    byte R = buffer[i + 2];

                    // GetShortRGB packs the three channels into one 16-bit value. BitConverter
                    // writes it in the machine's byte order, so each pixel becomes two bytes and a
                    // 10 by 5 image becomes 100 bytes.
                    short pixelShort = Module1.GetShortRGB(R, G, B);

                    shortArray = BitConverter.GetBytes(pixelShort);
                    binWriter.BaseStream.Write(shortArray, 0, shortArray.Length);
                }
            }
            else if (sourceData.PixelFormat == PixelFormat.Format32bppRgb || sourceData.PixelFormat == PixelFormat.Format32bppArgb)
            {
                // 32-bit rows have no padding, so the whole buffer is walked four bytes at a time;
                // the fourth byte of each pixel is skipped.
                for (j = 0; j < buffer.Length; j = j + 4)
                {
                    byte B = buffer[j];
                    byte G = buffer[j + 1];
                    byte R = buffer[j + 2];

                    short pixelShort = Module1.GetShortRGB(R, G, B);

                    shortArray = BitConverter.GetBytes(pixelShort);
                    binWriter.BaseStream.Write(shortArray, 0, shortArray.Length);
                }
            }
            else
            {
                // For any other pixel format the entry's file is left unchanged.
                MessageBox.Show("Pixel_format not supported", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The entry's file is overwritten with the converted pixels only.
            File.WriteAllBytes(path, ((MemoryStream)binWriter.BaseStream).ToArray());
            binWriter.Close();

            // The picture is drawn again from the rewritten file, so what is shown is what was
            // saved.
            Bitmap bitmap = Module1.ShowTIER_0(width, height, path);

            pictureBox4.Image = bitmap;
            pictureBox4.Tag = path;
        }

        //=======================
        //  Save firmware
        //=======================

        void SaveRC2(int debug)
        {
            SaveFileDialog oDialog = null;
            string SaveFilePath = null, temp_file = null;
            FileInfo info_fw_save;

            info_fw_save = null;
            oDialog = null;
            SaveFilePath = null;

            // Nothing is saved unless an RC2 tree is loaded.
            if (treeView2.GetNodeCount(true) == 0)
                return;

            oDialog = new SaveFileDialog();
            oDialog.InitialDirectory = SavePath;

            oDialog.Filter = "Firmware files (*.rc2)|*.rc2|All files (*.*)|*.*";
            oDialog.Title = "Save .RC2 files";
            oDialog.FilterIndex = 1;

            if (oDialog.ShowDialog() != DialogResult.OK)
                return;

            Environment.CurrentDirectory = AppPath;
            SaveFilePath = oDialog.FileName;
            info_fw_save = new FileInfo(oDialog.FileName);
            SavePath = info_fw_save.DirectoryName;

            // CreateWholeFile gets the output path, the root folder path from the tree, the dump
            // folder built from FileNamerc2 and the debug level.
            Module1.CreateWholeFile(SaveFilePath, treeView2.Nodes[0].Tag as string, (AppPath + "\\Bada\\" + FileNamerc2), debug);

            // When get_PF gives 8600 for the root folder, the file is copied from offset 0 up to
            // get_RC2Size into a .tmp file, which then replaces the saved file.
            if (Module1.get_PF((string)treeView2.Nodes[0].Tag) == 8600)
            {
                temp_file = SaveFilePath + ".tmp";
                Module1.CombineMultipleFiles(SaveFilePath, temp_file, 0, Module1.get_RC2Size(SaveFilePath));
                File.Delete(SaveFilePath);
                File.Move(temp_file, SaveFilePath);
            }

            // The checksum is updated last, so it covers the final content including any trimming
            // above.
            Module1.ModRC2Checksum(SaveFilePath);
        }

        private void debugLToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the RC2 firmware with debug level 0.
            SaveRC2(0);
        }

        private void debugLevel1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Saves the RC2 firmware with debug level 1.
            SaveRC2(1);
        }
    }
}
