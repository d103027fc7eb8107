using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
namespace Wave_Remaker
{

    public partial class Form1 : Form
    {
        private void Form1_Load(object sender, EventArgs e)
        {
            // All three paths come from the current directory at start-up; SavePicture sets the
            // current directory back to AppPath after each dialog.
            AppPath = Environment.CurrentDirectory;
            SavePath = Environment.CurrentDirectory;
            WorkPath = AppPath;

            // Every dump, tree and temporary path is built under AppPath\Bada\, so this folder has
            // to exist before any job starts.
            if (!Directory.Exists(AppPath + "\\Bada\\")) { Directory.CreateDirectory(AppPath + "\\Bada\\"); }
           
            
            menuStrip1.Show();
            menuStrip2.Show();
            menuStrip4.Show();
            menuStrip5.Show();

            Color back = Color.FromArgb(240, 240, 240);
            pictureBox1.BackColor = back;
        }

        private void StartDump(byte[] bufferffs, String FileName, String Donor, bool Wave3)
        {
            DumpArgument arg = null;

            // An empty Donor sends the job to backgroundWorker1 and the path becomes
            // AppPath\Bada\FileName; any other donor uses backgroundWorker5, so a main dump and a
            // donor dump can run side by side.
            if (Donor == "")
            {
                // A call while the worker is busy only asks it to cancel; this job is not queued,
                // so the user has to start it again once the worker stops.
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    arg = new DumpArgument();
                    arg.dumpfs = true;
                    arg.buffer = bufferffs;
                    arg.wave3 = Wave3;
                    // Donor is joined with no separator, so it has to end with its own backslash
                    // to act as a folder: Donor "d\" and FileName "fs" give AppPath\Bada\d\fs.
                    arg.path = AppPath + "\\Bada\\" + Donor + FileName;
                    backgroundWorker1.RunWorkerAsync(arg);
                }
            }
            else
            {
                if (backgroundWorker5.IsBusy)
                {
                    backgroundWorker5.CancelAsync();
                }
                else
                {
                    arg = new DumpArgument();
                    arg.dumpfs = true;
                    arg.buffer = bufferffs;
                    arg.wave3 = Wave3;
                    arg.path = AppPath + "\\Bada\\" + Donor + FileName;
                    backgroundWorker5.RunWorkerAsync(arg);
                }
            }
        }


        /// <summary>
        /// The reader is passed to the worker, which closes it when the file turns out to be
        /// compressed.
        /// </summary>
        private void StartDumprc2(BinaryReader br, String FileNamerc2)
        {
            DumpArgument arg = null;

            if (backgroundWorker3.IsBusy)
            {
                backgroundWorker3.CancelAsync();
            }
            else
            {
                arg = new DumpArgument();
                arg.dumprc2 = true;
                arg.br = br;
                arg.path = AppPath + "\\Bada\\" + FileNamerc2;
                backgroundWorker3.RunWorkerAsync(arg);
            }
        }

        private void StartDumpRc1(byte[] bufferrc1, String FileName, String Donor, bool Wave3)
        {
            DumpArgument arg = null;

            if (Donor == "")
            {
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    arg = new DumpArgument();
                    arg.dumprc1 = true;
                    arg.buffer = bufferrc1;
                    arg.wave3 = Wave3;
                    arg.path = AppPath + "\\Bada\\" + Donor + FileName;
                    backgroundWorker1.RunWorkerAsync(arg);
                }
            }
            else
            {
                if (backgroundWorker5.IsBusy)
                {
                    backgroundWorker5.CancelAsync();
                }
                else
                {
                    arg = new DumpArgument();
                    arg.dumprc1 = true;
                    arg.buffer = bufferrc1;
                    arg.wave3 = Wave3;
                    arg.path = AppPath + "\\Bada\\" + Donor + FileName;
                    backgroundWorker5.RunWorkerAsync(arg);
                }
            }
        }
        private void StartDumpOrg(byte[] bufferrc1, String FileNamerc1, String Donor)
        {
            DumpArgument arg = null;

            if (Donor == "")
            {
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    arg = new DumpArgument();
                    arg.dumporg = true;
                    arg.buffer = bufferrc1;
                    arg.path = AppPath + "\\Bada\\" + Donor + FileNamerc1;
                    backgroundWorker1.RunWorkerAsync(arg);
                }
            }
            else
            {
                if (backgroundWorker5.IsBusy)
                {
                    backgroundWorker5.CancelAsync();
                }
                else
                {
                    arg = new DumpArgument();
                    arg.dumporg = true;
                    arg.buffer = bufferrc1;
                    arg.path = AppPath + "\\Bada\\" + Donor + FileNamerc1;
                    backgroundWorker5.RunWorkerAsync(arg);
                }
            }
        }

         
        private void StartDumpCsc(byte[] buffercsc, String FileNamecsc, String Donor, bool Wave3)
        {
            DumpArgument arg = null;

            if (Donor == "")
            {
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    arg = new DumpArgument();
                    arg.dumpcsc = true;
                    arg.buffer = buffercsc;
                    arg.wave3 = Wave3;
                    arg.path = AppPath + "\\Bada\\" + Donor + FileNamecsc;
                    backgroundWorker1.RunWorkerAsync(arg);
                }
            }
             else
             {
                 if (backgroundWorker5.IsBusy)
                 {
                     backgroundWorker5.CancelAsync();
                 }
                 else
                 {
                     arg = new DumpArgument();
                     arg.dumpcsc = true;
                     arg.buffer = buffercsc;
                     arg.wave3 = Wave3;
                     arg.path = AppPath + "\\Bada\\" + Donor + FileNamecsc;
                     backgroundWorker5.RunWorkerAsync(arg);
                 }
             }
        }


        private void StartDumpSmt(byte[] buffersmt, String FileNamesmt, String Donor)
        {
            DumpArgument arg = null;

            if (Donor == "")
            {
                if (backgroundWorker1.IsBusy)
                {
                    backgroundWorker1.CancelAsync();
                }
                else
                {
                    arg = new DumpArgument();
                    arg.dumpsmt = true;
                    arg.buffer = buffersmt;
                    arg.path = AppPath + "\\Bada\\" + Donor + FileNamesmt;
                    backgroundWorker1.RunWorkerAsync(arg);
                }
            }
            else
            {
                if (backgroundWorker5.IsBusy)
                {
                    backgroundWorker5.CancelAsync();
                }
                else
                {
                    arg = new DumpArgument();
                    arg.dumpsmt = true;
                    arg.buffer = buffersmt;
                    arg.path = AppPath + "\\Bada\\" + Donor + FileNamesmt;
                    backgroundWorker5.RunWorkerAsync(arg);
                }
            }
        }


        /// <summary>
        /// The save runs on backgroundWorker2 and is shared with the other Save starters, so only
        /// one save can run at a time.
        /// </summary>
        private void StartSaveApp(String SaveFileName, TreeView treeView)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker2.IsBusy)
            {
                backgroundWorker2.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                // Only the first root node is handed to the save, and the tree needs at least one
                // root or Nodes[0] throws.
                arg.TopNode = treeView.Nodes[0];
                arg.saveapp = true;
                backgroundWorker2.RunWorkerAsync(arg);
            }
        }

        private void StartSaveOrg(String SaveFileName, TreeView treeView)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker2.IsBusy)
            {
                backgroundWorker2.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                arg.TopNode = treeView.Nodes[0];
                arg.saveorg = true;
                backgroundWorker2.RunWorkerAsync(arg);
            }
        }

        private void StartSaveNonComprCsc(String SaveFileName, TreeView treeView)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker2.IsBusy)
            {
                backgroundWorker2.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                arg.TopNode = treeView.Nodes[0];
                arg.savenoncomprcsc = true;
                backgroundWorker2.RunWorkerAsync(arg);
            }
        }
        private void StartSaveNonComprRC1(String SaveFileName, TreeView treeView)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker2.IsBusy)
            {
                backgroundWorker2.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                arg.TopNode = treeView.Nodes[0];
                arg.savenoncomprrc1 = true;
                backgroundWorker2.RunWorkerAsync(arg);
            }
        }
        /// <summary>
        /// The image, decrypt, encrypt, decompress, sign and folder jobs all share
        /// backgroundWorker4, so only one of them can run at a time.
        /// </summary>
        private void Start_IMG_Compress(String OpenFileName, String SaveFileName)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker4.IsBusy)
            {
                backgroundWorker4.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                arg.path = OpenFileName;
                arg.imgCompress = true;
                backgroundWorker4.RunWorkerAsync(arg);
            }
        }

        private void Start_Decrypt(String OpenFileName, String SaveFileName)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker4.IsBusy)
            {
                backgroundWorker4.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                arg.path = OpenFileName;
                arg.decrypt = true;
                // The checkbox is read here on the UI thread and carried in the argument, because
                // DoWork runs on a pool thread and must not touch controls.
                arg.wave3 = checkBox1.Checked;
                backgroundWorker4.RunWorkerAsync(arg);
            }
        }
        private void Start_Encrypt(String OpenFileName, String SaveFileName)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker4.IsBusy)
            {
                backgroundWorker4.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                arg.path = OpenFileName;
                arg.encrypt = true;
                arg.wave3 = checkBox1.Checked;
                backgroundWorker4.RunWorkerAsync(arg);
            }
        }

        private void Start_Decrypt_Decompress(String OpenFileName, String SaveFileName)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker4.IsBusy)
            {
                backgroundWorker4.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                arg.path = OpenFileName;
                arg.decrypt_decompress = true;
                backgroundWorker4.RunWorkerAsync(arg);
            }
        }
        private void Start_Decompress(String OpenFileName, String SaveFileName)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker4.IsBusy)
            {
                backgroundWorker4.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                arg.path = OpenFileName;
                arg.decompress = true;
                backgroundWorker4.RunWorkerAsync(arg);
            }
        }
        private void Start_Sign(String OpenFileName)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker4.IsBusy)
            {
                backgroundWorker4.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.path = OpenFileName;
                arg.sign = true;
                backgroundWorker4.RunWorkerAsync(arg);
            }
        }

        private void Start_Save_Image(String OpenFileName, String SaveFileName)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker4.IsBusy)
            {
                backgroundWorker4.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFileName;
                arg.path = OpenFileName;
                arg.save_images = true;
                backgroundWorker4.RunWorkerAsync(arg);
            }
        }

        private void Start_Folder_Decode(String OpenFolderName, String SaveFolderName)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker4.IsBusy)
            {
                backgroundWorker4.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFolderName;
                arg.path = OpenFolderName;
                arg.decode_folder = true;

                // The first checked button wins. With none checked, ext keeps whatever value
                // DumpArgumentSave starts it with.
                if (radioButton1.Checked) { arg.ext = ".bmp"; }
                else if (radioButton2.Checked) { arg.ext = ".png"; }
                else if (radioButton3.Checked) { arg.ext = ".jpg"; }

                backgroundWorker4.RunWorkerAsync(arg);
            }
        }
        private void Start_Folder_Encode(String OpenFolderName, String SaveFolderName)
        {
            DumpArgumentSave arg = null;

            if (backgroundWorker4.IsBusy)
            {
                backgroundWorker4.CancelAsync();
            }
            else
            {
                arg = new DumpArgumentSave();
                arg.SaveFileName = SaveFolderName;
                arg.path = OpenFolderName;
                arg.encode_folder = true;

                if (radioButton4.Checked) { arg.ext = ".bmp"; }
                else if (radioButton5.Checked) { arg.ext = ".png"; }
                else if (radioButton6.Checked) { arg.ext = ".jpg"; }

                backgroundWorker4.RunWorkerAsync(arg);
            }
        }
        /// <summary>
        /// Runs on a pool thread. The flags are tested in this order and the first set one wins; an
        /// exception thrown here reaches the completed handler as e.Error and is shown by
        /// WorkerFailed.
        /// </summary>
        private void backgroundWorker1_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DumpArgument arg = null;
            BackgroundWorker worker = null;
            worker = sender as BackgroundWorker;
            arg = e.Argument as DumpArgument;

            
            if (arg.dumpfs == true)
            {
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_FS(arg.buffer, arg.path,  arg.wave3, worker);
            }
            else if (arg.dumprc1 == true)
            {
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_RC1(arg.buffer, arg.path, arg.wave3, worker);
            }
            else if (arg.dumporg == true)
            {
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_ORG(arg.buffer, arg.path, worker);
            }
            else if (arg.dumpcsc == true)
            {
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_CSC(arg.buffer, arg.path, arg.wave3, worker);
            }
            else if (arg.dumpsmt == true)
            {
                worker.ReportProgress(0, "Dump running...");
                Module1.Disassembly_SMT(arg.buffer, arg.path, worker);
            }
            
        }
        private void backgroundWorker1_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // The value must lie within the bar's Minimum and Maximum, or the assignment throws
            // ArgumentOutOfRangeException.
            toolStripProgressBar2.Value = e.ProgressPercentage;
            // UserState is cast to string, so anything reported with a non-string state would
            // throw here.
            if (e.UserState != null) toolStripStatusLabel1.Text = (string)e.UserState;
        }
        private void backgroundWorker1_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (WorkerFailed(e)) return;
            TreeNode Node2 = null;
            treeView6.BeginUpdate();
            treeView6.Nodes.Clear();

            // The root is built from the FileName field, not from the dump's own path, so the
            // field must still name the folder that was dumped.
            Node2 = new TreeNode(FileName, 0, 0);
            Node2.NodeFont = new Font("Arial", 8, FontStyle.Bold);
            Node2.Tag = AppPath + "\\Bada\\" + FileName;
            treeView6.Nodes.Add(Node2);
            // With Sorted set, children come out in order by text, so LastNode is the
            // alphabetically last folder; "System" is opened only when it sorts last.
            treeView6.Sorted = true;

            // The tree is filled between BeginUpdate and EndUpdate, so it is drawn once instead of
            // once for every node added.
            Module1.FillFolder(AppPath + "\\Bada\\" + FileName, Node2, contextMenuStrip1);

            treeView6.EndUpdate();
            Node2.Expand();
            if (Node2.LastNode != null && Node2.LastNode.Text == "System")
            {
                Node2.LastNode.Expand();
            }
            treeView6.SelectedNode = Node2;
            treeView6.Focus();

            toolStripStatusLabel1.Text = "Dump completed...";

        }

        // a worker that threw says so, instead of going on as if it had completed
        private bool WorkerFailed(System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (e.Error == null)
                return false;
            toolStripProgressBar2.Value = 0;
            toolStripStatusLabel1.Text = "Error...";
            MessageBox.Show(e.Error.Message, "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return true;
        }

        private void backgroundWorker2_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            // The status text is sent before the flag is checked, so it appears even when no flag
            // is set.
            DumpArgumentSave arg = null;
            BackgroundWorker worker = null;
           
            worker = sender as BackgroundWorker;
            arg = e.Argument as DumpArgumentSave;
            worker.ReportProgress(0, "Save running...");
            if (arg.saveapp == true)
            {
                Module1.SaveApp(arg.SaveFileName, arg.TopNode, worker);
            }
            else if (arg.saveorg == true)
            {
                Module1.SaveOrg(arg.SaveFileName, arg.TopNode, worker);
            }
            else if (arg.savenoncomprcsc == true)
            {
                Module1.SaveNonComprCsc(arg.SaveFileName, arg.TopNode, worker);
            }
            else if (arg.savenoncomprrc1 == true)
            {
                Module1.SaveNonComprRC1(arg.SaveFileName, arg.TopNode, worker);
            }
        }

        private void backgroundWorker2_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            toolStripProgressBar2.Value = e.ProgressPercentage;
            if (e.UserState != null) toolStripStatusLabel1.Text = (string)e.UserState;
        }

        private void backgroundWorker2_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (WorkerFailed(e)) return;
            // The bar is reset only on success; on error WorkerFailed has already reset it.
            toolStripProgressBar2.Value = 0;
            toolStripStatusLabel1.Text = "Save completed...";
  
        }
       

        private void backgroundWorker3_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            
            DumpArgument arg = null ;
           
            BackgroundWorker worker = null;
            byte[] data = null;
            byte[] newdata = null;
            string fileoutput = null;
            BinaryWriter Fout = null;
            BinaryReader newbr = null;
            Stream file = null ;
       
            worker = sender as BackgroundWorker;
            arg = e.Argument as DumpArgument;
            worker.ReportProgress(0, "Dump running...");
            

            // The first four bytes decide the route. A zero word means the stream is already plain
            // and goes straight to Disassembly_RC2, four bytes in from the start; any other value
            // means the file has to be decompressed first.
            if (arg.br.ReadInt32() == 0)
            {
                Module1.Disassembly_RC2(arg.br, arg.path, worker);
            }
            else  {
                // ReadInt32 above moved the reader four bytes on, so rewind before taking the
                // whole file, or Decompress would get a buffer missing its head.
                arg.br.BaseStream.Seek(0, SeekOrigin.Begin);
                // The length is cast to Int32, so only files under 2 GB can be read into one array
                // here.
                data = arg.br.ReadBytes((Int32)arg.br.BaseStream.Length);

                newdata = Module1.Decompress(data, 0, Module1.PayloadLength(arg.br));

                // The decompressed copy goes into the output folder as temp.rc2, and only that
                // copy is disassembled. A file of that name left there beforehand is overwritten
                // by File.Create.
                fileoutput = arg.path + "\\" + "temp.rc2";

                Fout = new BinaryWriter(File.Create(fileoutput));
                Fout.BaseStream.Write(newdata, 0, newdata.Length);
                Fout.Close();
                // Closing the caller's stream here means the reader handed in through StartDumprc2
                // can't be used again after a compressed dump.
                arg.br.BaseStream.Close();
                file = File.OpenRead(fileoutput);
                newbr = new BinaryReader(file);
              
                    Module1.Disassembly_RC2(newbr, arg.path, worker);
                    File.Delete(fileoutput);
            }
            // Puts the progress bar back to zero; no status text is sent with it, so the last
            // message stays in place.
            worker.ReportProgress(0);
            
        }

        private void backgroundWorker4_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            toolStripProgressBar2.Value = e.ProgressPercentage;
            if (e.UserState != null) toolStripStatusLabel1.Text = (string)e.UserState;
        }

        private void backgroundWorker4_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (WorkerFailed(e)) return;
            toolStripProgressBar2.Value = 0;
            toolStripStatusLabel1.Text = "Completed...";
        }

        private void backgroundWorker4_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            DumpArgumentSave arg = null;
            BackgroundWorker worker = null;
            worker = sender as BackgroundWorker;
            arg = e.Argument as DumpArgumentSave;

            // Flags are tested in this order and only the first one set is run.
            if (arg.decrypt == true)
            {
                worker.ReportProgress(0, "Decrypt running...");
                // Wave3 files are worked on with the fixed pair 96, 1024; other files use 0 and
                // the payload length read from the file.
                if (arg.wave3)
                {
                    Module1.Decrypt(arg.path, arg.SaveFileName,96, 1024);
                }
                else {
                    Module1.Decrypt(arg.path, arg.SaveFileName, 0, Module1.PayloadLength(arg.path));
                }
            }

            else if (arg.imgCompress == true)
            {
                worker.ReportProgress(0, "Img convert running...");
                Module1.PictureToIMG(arg.path, arg.SaveFileName, worker);
            }

            else if (arg.encrypt == true)
            {
                worker.ReportProgress(0, "Encrypt running...");
                if (arg.wave3)
                {
                    Module1.Encrypt(arg.path, arg.SaveFileName, 96, 1024);
                }
                else {
                    Module1.Encrypt(arg.path, arg.SaveFileName, 0, Module1.PayloadLength(arg.path));
                }
            }
            else if (arg.decrypt_decompress == true)
            {
                worker.ReportProgress(0, "Decrypt and Decompress running...");
                Module1.DecryptDecompress(arg.path, arg.SaveFileName, worker);
            }
            else if (arg.decompress == true)
            {
                worker.ReportProgress(0, "Decompress running...");
                Module1.DecompressFile(arg.path, arg.SaveFileName, worker);
            }
            else if (arg.sign == true)
            {
                worker.ReportProgress(0, "Sign running...");
                Module1.ModRC2Checksum(arg.path);
            }
            else if (arg.save_images == true)
            {
                worker.ReportProgress(0, "Save image running...");
                Module1.IMGToPicture(arg.path, arg.SaveFileName, worker);

            }
            else if (arg.decode_folder == true)
            {
                worker.ReportProgress(0, "Decode folder running...");
                Module1.DecodeFolder(arg.path, arg.SaveFileName,arg.ext , worker);
            }
            else if (arg.encode_folder == true)
            {
                worker.ReportProgress(0, "Encode folder running...");
                Module1.EncodeFolder(arg.path, arg.SaveFileName,arg.ext, worker);
            }
            else if (arg.imgConvert == true)
            {
                worker.ReportProgress(0, "Encode image running...");
                Module1.ReplacePicture(arg.path, arg.SaveFileName, arg.ext);
            }
        }
        
        private void backgroundWorker3_ProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            toolStripProgressBar2.Value = e.ProgressPercentage;
            if (e.UserState != null) toolStripStatusLabel1.Text = (string)e.UserState;
        }

        private void backgroundWorker3_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            if (WorkerFailed(e)) return;
            TreeNode Node = null;
            treeView2.BeginUpdate();
            treeView2.Nodes.Clear();

            Node = new TreeNode("FW", 0, 0);
            // The root is always labelled "FW", and its Tag takes the FileNamerc2 field, which
            // must still match the folder that was dumped.
            Node.Tag = AppPath + "\\Bada\\" + FileNamerc2;
            treeView2.Nodes.Add(Node);
            treeView2.Sorted = true;

            Module1.FillFolderRC2(AppPath + "\\Bada\\" + FileNamerc2, Node);

            treeView2.EndUpdate();
            Node.Expand();
            
            toolStripProgressBar2.Value = 0;
            toolStripStatusLabel1.Text = "Dump completed...";

        }


      
        private void SavePicture(PictureBox pictureBox)
        {
            SaveFileDialog saveFileDialog = null;
            string SaveFileName = null, ext;
            Bitmap newimage;
            FileInfo fi = null;

            newimage = null;

            saveFileDialog = new SaveFileDialog();
            saveFileDialog.InitialDirectory = WorkPath;
            saveFileDialog.Filter = "BMP files (*.bmp)|*.bmp|PNG files (*.png)|*.png|JPG files (*.jpg)|*.jpg|All files (*.*)|*.*";
            saveFileDialog.Title = "Save picture as .bmp .png .jpg  files";

            if (saveFileDialog.ShowDialog() != DialogResult.OK)
            {
                // A file dialog can leave the process's current directory in the folder the user
                // browsed to, so it is reset to AppPath whether or not the user confirmed.
                Environment.CurrentDirectory = AppPath;
            }
            else
            {
                Environment.CurrentDirectory = AppPath;
                SaveFileName = saveFileDialog.FileName;
                fi = new FileInfo(saveFileDialog.FileName);
                WorkPath = fi.DirectoryName;
                // The extension is lower-cased, so ".PNG" counts as ".png". Choosing "All files"
                // with any other extension ends in the error message and nothing is written.
                ext = Path.GetExtension(SaveFileName).ToLower();

                if (ext == ".bmp")
                {
                    // The image is copied into a new Bitmap and that copy is saved and disposed;
                    // the picture box keeps its own image.
                    newimage = new Bitmap(pictureBox.Image);
                    newimage.Save(SaveFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                    newimage.Dispose();
                }
                else if (ext == ".png")
                {
                    newimage = new Bitmap(pictureBox.Image);
                    newimage.Save(SaveFileName, System.Drawing.Imaging.ImageFormat.Png);
                    newimage.Dispose();
                }
                else if (ext == ".jpg")
                {
                    newimage = new Bitmap(pictureBox.Image);
                    newimage.Save(SaveFileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                    newimage.Dispose();
                }
                else
                {
                    MessageBox.Show("Extension is not correct", "ERROR",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }

        /// <summary>
        /// Reads a zero-terminated run of bytes from offset, mapping each byte straight to one
        /// char: bytes 41 42 00 give "AB". If the first byte is zero the result is null rather than
        /// an empty string. With no zero before the end of buff, the index throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string GetString(byte[] buff, int offset)
        {
            string Stringa = null;
            char c;
            while (true) { c = (char)buff[offset]; if (c == 0) { break; } Stringa = Stringa + c; offset++; }
            return Stringa;
        }
        private void NodeMouseClick(TreeNodeMouseClickEventArgs e, TreeView treeView, bool donor)
        {
            string ext = null;
            ImageUtils.Item item = null;
            ProcessStartInfo StartInfo;
            string path, pathimg, pathqmg = null;
            string filename = null;
            ImageUtils.HighlightColors HighlightColors = null;

            treeView.SelectedNode = e.Node;

            // All three views are hidden first, so only the one chosen by the branch below is
            // shown; a root node (level 0) leaves them all hidden.
            richTextBox1.Visible = false;
            pictureBox1.Visible = false;
            dataGridView1.Visible = false;

            if (e.Node.Level == 0){
            }
            else if (e.Node.ImageIndex == 2){
                richTextBox1.Visible = false;
                pictureBox1.Visible = true;
                dataGridView1.Visible = false;
                // Nodes with image index 2 carry an ImageUtils.Item in Tag; every other node
                // carries a file path string.
                item = e.Node.Tag as ImageUtils.Item;
                toolStripStatusLabel1.Text = "Open Image " + Convert.ToString(item.item_ID);
                // Only items wider and taller than one pixel are drawn: method 2 as raw 16 or 32
                // bit data, methods 3 and 5 through DrawQMG. Anything else clears the picture.
                if (item.item_bit_format == 16 && item.item_compression_method == 2 && item.item_height > 1 && item.item_width > 1)
                    Module1.Draw16bppBIN(item.item_height, item.item_width, item.data, pictureBox1);
                else if (item.item_bit_format == 32 && item.item_compression_method == 2 && item.item_height > 1 && item.item_width > 1)
                    Module1.Draw32bppBIN(item.item_height, item.item_width, item.data, pictureBox1);
                else if ((item.item_compression_method == 3 || item.item_compression_method == 5) && item.item_height > 1 && item.item_width > 1)
                {
                    // If DrawQMG reports failure, the picture is cleared so an earlier image is
                    // not left on screen.
                    if (!Module1.DrawQMG(item.data, pictureBox1))
                    {
                        pictureBox1.Image = null;
                        pictureBox1.Invalidate();
                    }
                }
                else
                {
                    pictureBox1.Image = null;
                    pictureBox1.Invalidate();
                }
            }
            else
            {
                // The extension is lower-cased, so matching ignores case; an extension not listed
                // below leaves all views hidden.
                ext = Path.GetExtension((String)e.Node.Tag).ToLower();
                if (ext == ".txt" || ext == ".profile" || ext == ".reg" || ext == ".sig" || ext == ".conf" || ext == ".ini" || ext == ".xml" || ext == ".js" || ext == ".html" || ext == ".htm" || ext == ".css" || ext == ".cfg" || ext == ".store")
                {
                    richTextBox1.Visible = true;
                    pictureBox1.Visible = false;
                    dataGridView1.Visible = false;
                    // The Tag path is kept on the text box so later code can find which file is
                    // shown.
                    richTextBox1.LoadFile((String)e.Node.Tag, RichTextBoxStreamType.PlainText);
                    richTextBox1.Tag = e.Node.Tag;
                    HighlightColors = new ImageUtils.HighlightColors();
                    HighlightColors.HighlightRTF(richTextBox1);
                }
                else if (ext == ".jpg" || ext == ".png" || ext == ".bmp")
                {
                    richTextBox1.Visible = false;
                    pictureBox1.Visible = true;
                    dataGridView1.Visible = false;
                    pictureBox1.Load((String)e.Node.Tag);
                }
                else if (ext == ".rsr")
                {
                    richTextBox1.Visible = false;
                    pictureBox1.Visible = false;
                    dataGridView1.Visible = true;
                    path = ((String)e.Node.Tag);
                    dataGridView1.ContextMenuStrip = contextMenuStrip4;
                    Module1.OpenRSR(path, dataGridView1);
                }
                else if (ext == ".rbm" && donor == false)
                {
                    richTextBox1.Visible = false;
                    pictureBox1.Visible = false;
                    dataGridView1.Visible = false;

                    // PathRBM holds the .rbm last opened from the main tree.
                    PathRBM = (String)e.Node.Tag;
                    Module1.openRBM(PathRBM, treeView7, contextMenuStrip5);

                }
                else if (ext == ".img")
                {
                    richTextBox1.Visible = false;
                    pictureBox1.Visible = true;
                    dataGridView1.Visible = false;

                    pathimg = ((String)e.Node.Tag);

                    Module1.DrawIMG(File.ReadAllBytes(pathimg), pictureBox1);
                }
                else if (ext == ".qmg")
                {
                    richTextBox1.Visible = false;
                    pictureBox1.Visible = true;
                    dataGridView1.Visible = false;
                    pathqmg = ((String)e.Node.Tag);

                    Module1.DrawQMG(File.ReadAllBytes(pathqmg), pictureBox1);
                }
                else if (ext == ".wav" || ext == ".swf")
                {
                    filename = (string)e.Node.Tag;
                    StartInfo = new ProcessStartInfo();
                    StartInfo.Verb = "open";
                    StartInfo.FileName = filename;
                    StartInfo.UseShellExecute = true;
                    // Process.Start can return null when the shell hands the file to a program
                    // that is already running; Dispose only frees the handle and leaves the
                    // program open.
                    Process P = Process.Start(StartInfo);
                    if (P != null) P.Dispose();
                }
            }
        }

        private void KeyUp(KeyEventArgs e,TreeView treeView, bool donor)
        {
            string deletenode=null;
            TreeNodeMouseClickEventArgs i;
            TreeNodeMouseClickEventArgs j = null;
            // With nothing selected no key does anything, which keeps the Tag reads below from
            // running against a null node.
            if (treeView.SelectedNode == null)
                return;
            if (e.KeyCode == Keys.Delete)
            {
                if (DialogResult.No == MessageBox.Show("Delete?", "Delete",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question))
                {
                }
                else
                {
                    deletenode = ((String)treeView.SelectedNode.Tag);
                    // The node is removed only when its path still exists as a file or a folder; a
                    // folder goes with everything in it.
                    if (File.Exists(deletenode))
                    {
                        File.Delete(deletenode);
                        treeView.SelectedNode.Remove();
                    }
                    else if (Directory.Exists(deletenode))
                    {
                        Directory.Delete(deletenode, true);
                        treeView.SelectedNode.Remove();
                    }
                }
            }

            if (e.KeyCode == Keys.Return)
            {
                if (treeView.SelectedNode.IsExpanded)
                {
                    treeView.SelectedNode.Collapse();
                }
                else {
                    treeView.SelectedNode.Expand();
                }
                // Return toggles the node and then reuses the click handler so the view matches
                // the node; that handler reads only e.Node, so the coordinates are filler.
                j = new TreeNodeMouseClickEventArgs(treeView.SelectedNode, MouseButtons.Left, 1, treeView.SelectedNode.TreeView.Right, treeView.SelectedNode.TreeView.Bottom);

                NodeMouseClick(j, treeView, donor);
            }

            // By key-up the tree has already moved the selection, so the view follows the newly
            // selected node.
            if (e.KeyCode == Keys.Up | e.KeyCode == Keys.Down)
            {
                i = new TreeNodeMouseClickEventArgs(treeView.SelectedNode, MouseButtons.Left, 1, treeView.SelectedNode.TreeView.Right, treeView.SelectedNode.TreeView.Bottom);
                NodeMouseClick(i, treeView, donor);
            }
        }
    }
}
