using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Imaging;

namespace Wave_Remaker
{
    public partial class Form1 : Form
    {
        string AppPath;
        string WorkPath;
        string SavePath; 
        string FileName;
        string FileNamerc2;
        string FileNameRsr;
        string PathRBM;
        Point screenOffset;

        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
            this.statusStrip1 = new StatusStrip();
            this.toolStripStatusLabel2 = new ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new ToolStripStatusLabel();
            this.toolStripProgressBar2 = new ToolStripProgressBar();
            this.tabControl1 = new TabControl();
            this.tabPage2 = new TabPage();
            this.tabPage1 = new TabPage();
            this.tabPage6 = new TabPage();
            this.imageList1 = new ImageList(this.components);
            this.backgroundWorker1 = new BackgroundWorker();
            this.backgroundWorker2 = new BackgroundWorker();
            this.backgroundWorker3 = new BackgroundWorker();
            this.backgroundWorker4 = new BackgroundWorker();
            this.backgroundWorker5 = new BackgroundWorker();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem = new ToolStripMenuItem();
            this.browseToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.deleteToolStripMenuItem1 = new ToolStripMenuItem();
            this.contextMenuStrip3 = new ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new ToolStripMenuItem();
            this.cutToolStripMenuItem = new ToolStripMenuItem();
            this.pasteToolStripMenuItem = new ToolStripMenuItem();
            this.deleteToolStripMenuItem2 = new ToolStripMenuItem();
            this.contextMenuStrip4 = new ContextMenuStrip(this.components);
            this.deleteItLanguageToolStripMenuItem = new ToolStripMenuItem();
            this.deleteItIDSToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.addLanguageToolStripMenuItem = new ToolStripMenuItem();
            this.addIDSToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.exportLanguageTotxtToolStripMenuItem = new ToolStripMenuItem();
            this.importLanguageFromtxtToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.exportAllAsCSVToolStripMenuItem = new ToolStripMenuItem();
            this.exportAllAsCSVTabToolStripMenuItem = new ToolStripMenuItem();
            this.addImportedCSVToolStripMenuItem = new ToolStripMenuItem();
            this.replaceAllByCSVToolStripMenuItem = new ToolStripMenuItem();
            this.importLangageFromCSVToolStripMenuItem = new ToolStripMenuItem();
            this.contextMenuStrip5 = new ContextMenuStrip(this.components);
            this.extractToolStripMenuItem = new ToolStripMenuItem();
            this.extractAllToolStripMenuItem = new ToolStripMenuItem();
            this.extractAsPNGToolStripMenuItem = new ToolStripMenuItem();
            this.extractAllAsPNGToolStripMenuItem = new ToolStripMenuItem();
            this.replacePictureToolStripMenuItem = new ToolStripMenuItem();
            this.splitContainer8 = new SplitContainer();
            this.treeView6 = new TreeView();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.dumpFileToolStripMenuItem = new ToolStripMenuItem();
            this.openDumpToolStripMenuItem = new ToolStripMenuItem();
            this.closeDumpToolStripMenuItem = new ToolStripMenuItem();
            this.saveFileToolStripMenuItem = new ToolStripMenuItem();
            this.saveCscToolStripMenuItem = new ToolStripMenuItem();
            this.saveAsNonCompressedrc1ToolStripMenuItem = new ToolStripMenuItem();
            this.toolStripTextBox1 = new ToolStripTextBox();
            this.splitContainer9 = new SplitContainer();
            this.treeView7 = new TreeView();
            this.menuStrip4 = new MenuStrip();
            this.fileToolStripMenuItem3 = new ToolStripMenuItem();
            this.dumpFileToolStripMenuItem3 = new ToolStripMenuItem();
            this.openDumpToolStripMenuItem3 = new ToolStripMenuItem();
            this.closeDumpToolStripMenuItem3 = new ToolStripMenuItem();
            this.toolStripTextBox3 = new ToolStripTextBox();
            this.menuStrip5 = new MenuStrip();
            this.fileToolStripMenuItem4 = new ToolStripMenuItem();
            this.saveChangesToolStripMenuItem = new ToolStripMenuItem();
            this.saveAsORGToolStripMenuItem = new ToolStripMenuItem();
            this.richTextBox1 = new RichTextBox();
            this.pictureBox1 = new PictureBox();
            this.dataGridView1 = new DataGridView();
            this.menuStrip2 = new MenuStrip();
            this.fileToolStripMenuItem1 = new ToolStripMenuItem();
            this.dumpFileToolStripMenuItem1 = new ToolStripMenuItem();
            this.openDumpToolStripMenuItem1 = new ToolStripMenuItem();
            this.closeDumpToolStripMenuItem2 = new ToolStripMenuItem();
            this.imageToolStripMenuItem = new ToolStripMenuItem();
            this.openImageToolStripMenuItem = new ToolStripMenuItem();
            this.changeImageToolStripMenuItem = new ToolStripMenuItem();
            this.saveFileAsToolStripMenuItem = new ToolStripMenuItem();
            this.debugLToolStripMenuItem = new ToolStripMenuItem();
            this.debugLevel1ToolStripMenuItem = new ToolStripMenuItem();
            this.debugLevel2ToolStripMenuItem = new ToolStripMenuItem();
            this.splitContainer2 = new SplitContainer();
            this.treeView2 = new TreeView();
            this.splitContainer5 = new SplitContainer();
            this.pictureBox4 = new PictureBox();
            this.pictureBox5 = new PictureBox();
            this.groupBox1 = new GroupBox();
            this.button1 = new Button();
            this.button10 = new Button();
            this.checkBox1 = new CheckBox();
            this.groupBox2 = new GroupBox();
            this.button4 = new Button();
            this.button15 = new Button();
            this.groupBox3 = new GroupBox();
            this.button11 = new Button();
            this.groupBox4 = new GroupBox();
            this.button5 = new Button();
            this.button7 = new Button();
            this.button2 = new Button();
            this.groupBox5 = new GroupBox();
            this.button8 = new Button();
            this.radioButton1 = new RadioButton();
            this.radioButton2 = new RadioButton();
            this.radioButton3 = new RadioButton();
            this.groupBox6 = new GroupBox();
            this.button6 = new Button();
            this.radioButton4 = new RadioButton();
            this.radioButton5 = new RadioButton();
            this.radioButton6 = new RadioButton();
            this.groupBox7 = new GroupBox();
            this.button9 = new Button();
            this.SuspendLayout();
            // imageList1
            for (int i = 0; i < 3; i++)
                this.imageList1.Images.Add(new Bitmap(16, 16));
            // backgroundWorker1..5
            this.backgroundWorker1.WorkerReportsProgress = true;
            this.backgroundWorker1.WorkerSupportsCancellation = true;
            this.backgroundWorker1.DoWork += new DoWorkEventHandler(this.backgroundWorker1_DoWork);
            this.backgroundWorker1.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker1_ProgressChanged);
            this.backgroundWorker1.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker1_RunWorkerCompleted);
            this.backgroundWorker2.WorkerReportsProgress = true;
            this.backgroundWorker2.WorkerSupportsCancellation = true;
            this.backgroundWorker2.DoWork += new DoWorkEventHandler(this.backgroundWorker2_DoWork);
            this.backgroundWorker2.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker2_ProgressChanged);
            this.backgroundWorker2.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker2_RunWorkerCompleted);
            this.backgroundWorker3.WorkerReportsProgress = true;
            this.backgroundWorker3.WorkerSupportsCancellation = true;
            this.backgroundWorker3.DoWork += new DoWorkEventHandler(this.backgroundWorker3_DoWork);
            this.backgroundWorker3.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker3_ProgressChanged);
            this.backgroundWorker3.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker3_RunWorkerCompleted);
            this.backgroundWorker4.WorkerReportsProgress = true;
            this.backgroundWorker4.WorkerSupportsCancellation = true;
            this.backgroundWorker4.DoWork += new DoWorkEventHandler(this.backgroundWorker4_DoWork);
            this.backgroundWorker4.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker4_ProgressChanged);
            this.backgroundWorker4.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker4_RunWorkerCompleted);
            this.backgroundWorker5.WorkerReportsProgress = true;
            this.backgroundWorker5.WorkerSupportsCancellation = true;
            this.backgroundWorker5.DoWork += new DoWorkEventHandler(this.backgroundWorker5_DoWork);
            this.backgroundWorker5.ProgressChanged += new ProgressChangedEventHandler(this.backgroundWorker5_ProgressChanged);
            this.backgroundWorker5.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.backgroundWorker5_RunWorkerCompleted);
            // contextMenuStrip1
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
            this.deleteToolStripMenuItem,
            this.browseToolStripMenuItem});
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new EventHandler(this.deleteToolStripMenuItem_Click);
            this.browseToolStripMenuItem.Text = "Browse";
            this.browseToolStripMenuItem.Click += new EventHandler(this.browseToolStripMenuItem_Click);
            // contextMenuStrip2
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] {
            this.deleteToolStripMenuItem1});
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new EventHandler(this.deleteToolStripMenuItem1_Click);
            // contextMenuStrip3
            this.contextMenuStrip3.Items.AddRange(new ToolStripItem[] {
            this.copyToolStripMenuItem,
            this.cutToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.deleteToolStripMenuItem2});
            this.contextMenuStrip3.Opening += new CancelEventHandler(this.contextMenuStrip3_Opening);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new EventHandler(this.copyToolStripMenuItem_Click);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new EventHandler(this.cutToolStripMenuItem_Click);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new EventHandler(this.pasteToolStripMenuItem_Click);
            this.deleteToolStripMenuItem2.Text = "Delete";
            this.deleteToolStripMenuItem2.Click += new EventHandler(this.deleteToolStripMenuItem2_Click);
            // contextMenuStrip4
            this.contextMenuStrip4.Items.AddRange(new ToolStripItem[] {
            this.deleteItLanguageToolStripMenuItem,
            this.deleteItIDSToolStripMenuItem,
            this.toolStripSeparator1,
            this.addLanguageToolStripMenuItem,
            this.addIDSToolStripMenuItem,
            this.toolStripSeparator2,
            this.exportLanguageTotxtToolStripMenuItem,
            this.importLanguageFromtxtToolStripMenuItem,
            this.toolStripSeparator3,
            this.exportAllAsCSVToolStripMenuItem,
            this.exportAllAsCSVTabToolStripMenuItem,
            this.addImportedCSVToolStripMenuItem,
            this.replaceAllByCSVToolStripMenuItem,
            this.importLangageFromCSVToolStripMenuItem});
            this.deleteItLanguageToolStripMenuItem.Text = "Delete language";
            this.deleteItLanguageToolStripMenuItem.Click += new EventHandler(this.deleteItLanguageToolStripMenuItem_Click);
            this.deleteItIDSToolStripMenuItem.Text = "Delete IDS";
            this.deleteItIDSToolStripMenuItem.Click += new EventHandler(this.deleteItIDSToolStripMenuItem_Click);
            this.addLanguageToolStripMenuItem.Text = "Add language";
            this.addLanguageToolStripMenuItem.Click += new EventHandler(this.addLanguageToolStripMenuItem_Click);
            this.addIDSToolStripMenuItem.Text = "Add IDS";
            this.addIDSToolStripMenuItem.Click += new EventHandler(this.addIDSToolStripMenuItem_Click);
            this.exportLanguageTotxtToolStripMenuItem.Text = "Export language to .txt";
            this.exportLanguageTotxtToolStripMenuItem.Click += new EventHandler(this.exportLanguageTotxtToolStripMenuItem_Click);
            this.importLanguageFromtxtToolStripMenuItem.Text = "Import language from .txt";
            this.importLanguageFromtxtToolStripMenuItem.Click += new EventHandler(this.importLanguageFromtxtToolStripMenuItem_Click);
            this.exportAllAsCSVToolStripMenuItem.Text = "Export all as CSV (;)";
            this.exportAllAsCSVToolStripMenuItem.Click += new EventHandler(this.exportAllAsCSVToolStripMenuItem_Click);
            this.exportAllAsCSVTabToolStripMenuItem.Text = "Export all as CSV (tab)";
            this.exportAllAsCSVTabToolStripMenuItem.Click += new EventHandler(this.exportAllAsCSVTabToolStripMenuItem_Click);
            this.addImportedCSVToolStripMenuItem.Text = "Add imported CSV";
            this.addImportedCSVToolStripMenuItem.Click += new EventHandler(this.addImportedCSVToolStripMenuItem_Click);
            this.replaceAllByCSVToolStripMenuItem.Text = "Replace all by CSV";
            this.replaceAllByCSVToolStripMenuItem.Click += new EventHandler(this.replaceAllByCSVToolStripMenuItem_Click);
            this.importLangageFromCSVToolStripMenuItem.Text = "Import language from CSV";
            this.importLangageFromCSVToolStripMenuItem.Click += new EventHandler(this.importLangageFromCSVToolStripMenuItem_Click);
            // contextMenuStrip5
            this.contextMenuStrip5.Items.AddRange(new ToolStripItem[] {
            this.extractToolStripMenuItem,
            this.extractAllToolStripMenuItem,
            this.extractAsPNGToolStripMenuItem,
            this.extractAllAsPNGToolStripMenuItem,
            this.replacePictureToolStripMenuItem});
            this.extractToolStripMenuItem.Text = "Extract";
            this.extractToolStripMenuItem.Click += new EventHandler(this.extractToolStripMenuItem_Click);
            this.extractAllToolStripMenuItem.Text = "Extract all";
            this.extractAllToolStripMenuItem.Click += new EventHandler(this.extractAllToolStripMenuItem_Click);
            this.extractAsPNGToolStripMenuItem.Text = "Extract as PNG";
            this.extractAsPNGToolStripMenuItem.Click += new EventHandler(this.extractAsPNGToolStripMenuItem_Click);
            this.extractAllAsPNGToolStripMenuItem.Text = "Extract all as PNG";
            this.extractAllAsPNGToolStripMenuItem.Click += new EventHandler(this.extractAllAsPNGToolStripMenuItem_Click);
            this.replacePictureToolStripMenuItem.Text = "Replace picture";
            this.replacePictureToolStripMenuItem.Click += new EventHandler(this.replacePictureToolStripMenuItem_Click);
            // statusStrip1
            this.statusStrip1.Items.AddRange(new ToolStripItem[] {
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel1,
            this.toolStripProgressBar2});
            this.toolStripStatusLabel1.Spring = true;
            this.toolStripStatusLabel1.Text = "Ready";
            this.toolStripStatusLabel1.TextAlign = ContentAlignment.MiddleLeft;
            this.toolStripProgressBar2.Size = new Size(200, 16);
            // tabControl1
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage6);
            this.tabControl1.Dock = DockStyle.Fill;
            // tabPage2
            this.tabPage2.Controls.Add(this.splitContainer8);
            this.tabPage2.Size = new Size(992, 651);
            this.tabPage2.Text = "Firmware";
            // splitContainer8
            this.splitContainer8.Dock = DockStyle.Fill;
            this.splitContainer8.Panel1.Controls.Add(this.treeView6);
            this.splitContainer8.Panel1.Controls.Add(this.menuStrip1);
            this.splitContainer8.Panel2.Controls.Add(this.splitContainer9);
            // treeView6
            this.treeView6.AllowDrop = true;
            this.treeView6.ContextMenuStrip = this.contextMenuStrip2;
            this.treeView6.Dock = DockStyle.Fill;
            this.treeView6.HideSelection = false;
            this.treeView6.ImageList = this.imageList1;
            this.treeView6.DragDrop += new DragEventHandler(this.treeView6_DragDrop);
            this.treeView6.DragOver += new DragEventHandler(this.treeView6_DragOver);
            this.treeView6.KeyUp += new KeyEventHandler(this.treeView6_KeyUp);
            this.treeView6.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView6_NodeMouseClick);
            this.treeView6.NodeMouseHover += new TreeNodeMouseHoverEventHandler(this.treeView6_NodeMouseHover);
            // menuStrip1
            this.toolStripTextBox1.ReadOnly = true;
            this.toolStripTextBox1.Text = "Firmware";
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.toolStripTextBox1});
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.dumpFileToolStripMenuItem,
            this.openDumpToolStripMenuItem,
            this.closeDumpToolStripMenuItem,
            this.saveFileToolStripMenuItem,
            this.saveCscToolStripMenuItem,
            this.saveAsNonCompressedrc1ToolStripMenuItem});
            this.fileToolStripMenuItem.Text = "File";
            this.dumpFileToolStripMenuItem.Text = "Dump file";
            this.dumpFileToolStripMenuItem.Click += new EventHandler(this.dumpFileToolStripMenuItem_Click);
            this.openDumpToolStripMenuItem.Text = "Open dump";
            this.openDumpToolStripMenuItem.Click += new EventHandler(this.openDumpToolStripMenuItem_Click);
            this.closeDumpToolStripMenuItem.Text = "Close dump";
            this.closeDumpToolStripMenuItem.Click += new EventHandler(this.closeDumpToolStripMenuItem_Click);
            this.saveFileToolStripMenuItem.Text = "Save file (.app .ffs .pfs)";
            this.saveFileToolStripMenuItem.Click += new EventHandler(this.saveFileToolStripMenuItem_Click);
            this.saveCscToolStripMenuItem.Text = "Save .csc";
            this.saveCscToolStripMenuItem.Click += new EventHandler(this.saveCscToolStripMenuItem_Click);
            this.saveAsNonCompressedrc1ToolStripMenuItem.Text = "Save as non compressed .rc1";
            this.saveAsNonCompressedrc1ToolStripMenuItem.Click += new EventHandler(this.saveAsNonCompressedrc1ToolStripMenuItem_Click);
            // splitContainer9
            this.splitContainer9.Dock = DockStyle.Fill;
            this.splitContainer9.Panel1.Controls.Add(this.treeView7);
            this.splitContainer9.Panel1.Controls.Add(this.menuStrip4);
            this.splitContainer9.Panel2.Controls.AddRange(new Control[] {
            this.richTextBox1, this.pictureBox1, this.dataGridView1, this.menuStrip5});
            // treeView7
            this.treeView7.AllowDrop = true;
            this.treeView7.Dock = DockStyle.Fill;
            this.treeView7.HideSelection = false;
            this.treeView7.ImageList = this.imageList1;
            this.treeView7.DragDrop += new DragEventHandler(this.treeView7_DragDrop);
            this.treeView7.DragOver += new DragEventHandler(this.treeView7_DragOver);
            this.treeView7.ItemDrag += new ItemDragEventHandler(this.treeView7_ItemDrag);
            this.treeView7.QueryContinueDrag += new QueryContinueDragEventHandler(this.treeView7_QueryContinueDrag);
            this.treeView7.KeyUp += new KeyEventHandler(this.treeView7_KeyUp);
            this.treeView7.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView7_NodeMouseClick);
            this.treeView7.NodeMouseHover += new TreeNodeMouseHoverEventHandler(this.treeView7_NodeMouseHover);
            // menuStrip4
            this.toolStripTextBox3.ReadOnly = true;
            this.toolStripTextBox3.Text = "Donor";
            this.menuStrip4.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem3,
            this.toolStripTextBox3});
            this.fileToolStripMenuItem3.DropDownItems.AddRange(new ToolStripItem[] {
            this.dumpFileToolStripMenuItem3,
            this.openDumpToolStripMenuItem3,
            this.closeDumpToolStripMenuItem3});
            this.fileToolStripMenuItem3.Text = "File";
            this.dumpFileToolStripMenuItem3.Text = "Dump file";
            this.dumpFileToolStripMenuItem3.Click += new EventHandler(this.dumpFileToolStripMenuItem3_Click);
            this.openDumpToolStripMenuItem3.Text = "Open dump";
            this.openDumpToolStripMenuItem3.Click += new EventHandler(this.openDumpToolStripMenuItem3_Click);
            this.closeDumpToolStripMenuItem3.Text = "Close dump";
            this.closeDumpToolStripMenuItem3.Click += new EventHandler(this.closeDumpToolStripMenuItem3_Click);
            // menuStrip5
            this.menuStrip5.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem4});
            this.fileToolStripMenuItem4.DropDownItems.AddRange(new ToolStripItem[] {
            this.saveChangesToolStripMenuItem,
            this.saveAsORGToolStripMenuItem});
            this.fileToolStripMenuItem4.Text = "File";
            this.saveChangesToolStripMenuItem.Text = "Save changes";
            this.saveChangesToolStripMenuItem.Click += new EventHandler(this.saveChangesToolStripMenuItem_Click);
            this.saveAsORGToolStripMenuItem.Text = "Save as .org";
            this.saveAsORGToolStripMenuItem.Click += new EventHandler(this.saveAsORGToolStripMenuItem_Click);
            // richTextBox1
            this.richTextBox1.ContextMenuStrip = this.contextMenuStrip3;
            this.richTextBox1.Dock = DockStyle.Fill;
            this.richTextBox1.WordWrap = false;
            this.richTextBox1.VisibleChanged += new EventHandler(this.richTextBox1_VisibleChanged);
            // pictureBox1
            this.pictureBox1.Dock = DockStyle.Fill;
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.Visible = false;
            this.pictureBox1.VisibleChanged += new EventHandler(this.pictureBox1_VisibleChanged);
            // dataGridView1
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.ContextMenuStrip = this.contextMenuStrip4;
            this.dataGridView1.Dock = DockStyle.Fill;
            this.dataGridView1.Visible = false;
            this.dataGridView1.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGridView1_CellDoubleClick);
            this.dataGridView1.CellMouseDown += new DataGridViewCellMouseEventHandler(this.dataGridView1_CellMouseDown);
            this.dataGridView1.VisibleChanged += new EventHandler(this.dataGridView1_VisibleChanged);
            // tabPage1
            this.tabPage1.Controls.Add(this.splitContainer2);
            this.tabPage1.Controls.Add(this.menuStrip2);
            this.tabPage1.Size = new Size(992, 651);
            this.tabPage1.Text = "RC2";
            // menuStrip2
            this.menuStrip2.Items.AddRange(new ToolStripItem[] {
            this.fileToolStripMenuItem1,
            this.imageToolStripMenuItem,
            this.saveFileAsToolStripMenuItem});
            this.fileToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
            this.dumpFileToolStripMenuItem1,
            this.openDumpToolStripMenuItem1,
            this.closeDumpToolStripMenuItem2});
            this.fileToolStripMenuItem1.Text = "File";
            this.dumpFileToolStripMenuItem1.Text = "Dump file";
            this.dumpFileToolStripMenuItem1.Click += new EventHandler(this.dumpFileRc2ToolStripMenuItem1_Click);
            this.openDumpToolStripMenuItem1.Text = "Open dump";
            this.openDumpToolStripMenuItem1.Click += new EventHandler(this.openDumpRc2ToolStripMenuItem1_Click);
            this.closeDumpToolStripMenuItem2.Text = "Close dump";
            this.closeDumpToolStripMenuItem2.Click += new EventHandler(this.closeDumpRc2ToolStripMenuItem2_Click);
            this.imageToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.openImageToolStripMenuItem,
            this.changeImageToolStripMenuItem});
            this.imageToolStripMenuItem.Text = "Image";
            this.openImageToolStripMenuItem.Text = "Open image";
            this.openImageToolStripMenuItem.Click += new EventHandler(this.openImageToolStripMenuItem_Click_1);
            this.changeImageToolStripMenuItem.Text = "Change image";
            this.changeImageToolStripMenuItem.Click += new EventHandler(this.changeImageToolStripMenuItem_Click);
            this.saveFileAsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
            this.debugLToolStripMenuItem,
            this.debugLevel1ToolStripMenuItem,
            this.debugLevel2ToolStripMenuItem});
            this.saveFileAsToolStripMenuItem.Text = "Save file as";
            this.debugLToolStripMenuItem.Text = "Debug level Low";
            this.debugLToolStripMenuItem.Click += new EventHandler(this.debugLToolStripMenuItem_Click);
            this.debugLevel1ToolStripMenuItem.Text = "Debug level Mid";
            this.debugLevel1ToolStripMenuItem.Click += new EventHandler(this.debugLevel1ToolStripMenuItem_Click);
            this.debugLevel2ToolStripMenuItem.Text = "Debug level High";
            this.debugLevel2ToolStripMenuItem.Click += new EventHandler(this.debugLevel2ToolStripMenuItem_Click);
            // splitContainer2
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Panel1.Controls.Add(this.treeView2);
            this.splitContainer2.Panel2.Controls.Add(this.splitContainer5);
            // treeView2
            this.treeView2.AllowDrop = true;
            this.treeView2.Dock = DockStyle.Fill;
            this.treeView2.HideSelection = false;
            this.treeView2.ImageList = this.imageList1;
            this.treeView2.DragDrop += new DragEventHandler(this.treeView2_DragDrop);
            this.treeView2.DragOver += new DragEventHandler(this.treeView2_DragOver);
            this.treeView2.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.treeView2_NodeMouseClick);
            // splitContainer5
            this.splitContainer5.Dock = DockStyle.Fill;
            this.splitContainer5.Panel1.Controls.Add(this.pictureBox4);
            this.splitContainer5.Panel2.Controls.Add(this.pictureBox5);
            this.pictureBox4.Dock = DockStyle.Fill;
            this.pictureBox4.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox5.Dock = DockStyle.Fill;
            this.pictureBox5.SizeMode = PictureBoxSizeMode.CenterImage;
            // tabPage6
            this.tabPage6.Controls.AddRange(new Control[] {
            this.groupBox1, this.groupBox2, this.groupBox3, this.groupBox4, this.groupBox5, this.groupBox6, this.groupBox7});
            this.tabPage6.Text = "Tools";
            // groupBox1
            this.groupBox1.Controls.AddRange(new Control[] {
            this.button1, this.button10, this.checkBox1});
            this.groupBox1.Location = new Point(12, 12);
            this.groupBox1.Size = new Size(300, 110);
            this.groupBox1.Text = "Encryption";
            this.button1.Location = new Point(15, 25);
            this.button1.Size = new Size(130, 30);
            this.button1.Text = "Decrypt";
            this.button1.Click += new EventHandler(this.button1_Click);
            this.button10.Location = new Point(155, 25);
            this.button10.Size = new Size(130, 30);
            this.button10.Text = "Encrypt";
            this.button10.Click += new EventHandler(this.button10_Click);
            this.checkBox1.Location = new Point(15, 70);
            this.checkBox1.Size = new Size(130, 24);
            this.checkBox1.Text = "Wave 3";
            // groupBox2
            this.groupBox2.Controls.Add(this.button4);
            this.groupBox2.Controls.Add(this.button15);
            this.groupBox2.Location = new Point(330, 12);
            this.groupBox2.Size = new Size(300, 110);
            this.groupBox2.Text = "Compression";
            this.button4.Location = new Point(15, 25);
            this.button4.Size = new Size(270, 30);
            this.button4.Text = "Decrypt and decompress";
            this.button4.Click += new EventHandler(this.button4_Click_1);
            this.button15.Location = new Point(15, 65);
            this.button15.Size = new Size(270, 30);
            this.button15.Text = "Decompress";
            this.button15.Click += new EventHandler(this.button15_Click);
            // groupBox3
            this.groupBox3.Controls.Add(this.button11);
            this.groupBox3.Location = new Point(648, 12);
            this.groupBox3.Size = new Size(300, 110);
            this.groupBox3.Text = "Signature";
            this.button11.Location = new Point(15, 25);
            this.button11.Size = new Size(270, 30);
            this.button11.Text = "Sign";
            this.button11.Click += new EventHandler(this.button11_Click);
            // groupBox4
            this.groupBox4.Controls.AddRange(new Control[] {
            this.button5, this.button7, this.button2});
            this.groupBox4.Location = new Point(12, 134);
            this.groupBox4.Size = new Size(300, 150);
            this.groupBox4.Text = "Pictures";
            this.button5.Location = new Point(15, 25);
            this.button5.Size = new Size(270, 30);
            this.button5.Text = "Picture to .img";
            this.button5.Click += new EventHandler(this.button5_Click_1);
            this.button7.Location = new Point(15, 65);
            this.button7.Size = new Size(270, 30);
            this.button7.Text = ".img to picture";
            this.button7.Click += new EventHandler(this.button7_Click);
            this.button2.Location = new Point(15, 105);
            this.button2.Size = new Size(270, 30);
            this.button2.Text = "View picture file";
            this.button2.Click += new EventHandler(this.button2_Click);
            // groupBox5
            this.groupBox5.Controls.AddRange(new Control[] {
            this.button8, this.radioButton1, this.radioButton2, this.radioButton3});
            this.groupBox5.Location = new Point(330, 134);
            this.groupBox5.Size = new Size(300, 150);
            this.groupBox5.Text = "Decode folder (.img to picture)";
            this.button8.Location = new Point(15, 25);
            this.button8.Size = new Size(270, 30);
            this.button8.Text = "Decode folder";
            this.button8.Click += new EventHandler(this.button8_Click);
            this.radioButton1.Checked = true;
            this.radioButton1.Location = new Point(15, 70);
            this.radioButton1.Size = new Size(80, 24);
            this.radioButton1.Text = "bmp";
            this.radioButton2.Location = new Point(105, 70);
            this.radioButton2.Size = new Size(80, 24);
            this.radioButton2.Text = "png";
            this.radioButton3.Location = new Point(195, 70);
            this.radioButton3.Size = new Size(80, 24);
            this.radioButton3.Text = "jpg";
            // groupBox6
            this.groupBox6.Controls.AddRange(new Control[] {
            this.button6, this.radioButton4, this.radioButton5, this.radioButton6});
            this.groupBox6.Location = new Point(648, 134);
            this.groupBox6.Size = new Size(300, 150);
            this.groupBox6.Text = "Encode folder (picture to .img)";
            this.button6.Location = new Point(15, 25);
            this.button6.Size = new Size(270, 30);
            this.button6.Text = "Encode folder";
            this.button6.Click += new EventHandler(this.button6_Click);
            this.radioButton4.Checked = true;
            this.radioButton4.Location = new Point(15, 70);
            this.radioButton4.Size = new Size(80, 24);
            this.radioButton4.Text = "bmp";
            this.radioButton5.Location = new Point(105, 70);
            this.radioButton5.Size = new Size(80, 24);
            this.radioButton5.Text = "png";
            this.radioButton6.Location = new Point(195, 70);
            this.radioButton6.Size = new Size(80, 24);
            this.radioButton6.Text = "jpg";
            // groupBox7
            this.groupBox7.Controls.Add(this.button9);
            this.groupBox7.Location = new Point(12, 296);
            this.groupBox7.Size = new Size(300, 70);
            this.groupBox7.Text = "Slide show";
            this.button9.Location = new Point(15, 25);
            this.button9.Size = new Size(270, 30);
            this.button9.Text = "Play";
            this.button9.Click += new EventHandler(this.button9_Click);
            // Form1
            this.ClientSize = new Size(1000, 700);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.statusStrip1);
            this.Text = "Wave Remaker";
            this.Load += new EventHandler(this.Form1_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
            this.splitContainer8.SplitterDistance = 260;
            this.splitContainer9.SplitterDistance = 260;
            this.splitContainer2.SplitterDistance = 260;
            this.splitContainer5.SplitterDistance = 362;
        }

        private void dumpFileToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            OpenFileDialog oDialog = new OpenFileDialog();
            oDialog.InitialDirectory = WorkPath;
            oDialog.Filter = "Firmware files (*.app; *.pfs; *.ffs; *.rc1; *.org; *.csc; *.smt)|*.pfs;*.app; *.ffs; *.rc1; *.org; *.csc; *.smt|All files (*.*)|*.*";
            oDialog.Title = "Open donor .APP, .FFS, .PFS, .RC1, .ORG, .CSC, .SMT files";

            if (oDialog.ShowDialog() == DialogResult.OK)
            {
                Environment.CurrentDirectory = AppPath;
                DragDrop(new DragEventArgs(new DataObject(DataFormats.FileDrop, new string[] { oDialog.FileName }), 0, 0, 0,
                    DragDropEffects.Copy, DragDropEffects.Copy), treeView7, false, "Donor\\");
            }
        }

        private void openDumpToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderDlg = new FolderBrowserDialog();
            folderDlg.ShowNewFolderButton = false;

            if (folderDlg.ShowDialog() == DialogResult.OK)
            {
                Environment.CurrentDirectory = AppPath;
                OpenDump(treeView7, folderDlg.SelectedPath);
            }
        }

        private void closeDumpToolStripMenuItem3_Click(object sender, EventArgs e)
        {
            treeView7.BeginUpdate();
            treeView7.Nodes.Clear();
            treeView7.EndUpdate();
        }

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.TabControl tabControl1;
        private System.ComponentModel.BackgroundWorker backgroundWorker1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar2;
        private System.Windows.Forms.ImageList imageList1;
        private System.ComponentModel.BackgroundWorker backgroundWorker2;
        private System.Windows.Forms.SplitContainer splitContainer3;
        private System.Windows.Forms.SplitContainer splitContainer4;
        private System.ComponentModel.BackgroundWorker backgroundWorker3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TreeView treeView2;
        private System.Windows.Forms.SplitContainer splitContainer5;
        private System.Windows.Forms.MenuStrip menuStrip2;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem dumpFileToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem openDumpToolStripMenuItem1;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.ToolStripMenuItem imageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem changeImageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveFileAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugLToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugLevel1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem debugLevel2ToolStripMenuItem;
        private System.ComponentModel.BackgroundWorker backgroundWorker4;
        private System.Windows.Forms.ToolStripMenuItem closeDumpToolStripMenuItem2;
        private System.Windows.Forms.TreeView treeView5;
        private System.Windows.Forms.SplitContainer splitContainer10;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip2;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.SplitContainer splitContainer8;
        private System.Windows.Forms.TreeView treeView6;
        private System.Windows.Forms.SplitContainer splitContainer9;
        private System.Windows.Forms.TreeView treeView7;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dumpFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openDumpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem closeDumpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox1;
        private System.Windows.Forms.MenuStrip menuStrip4;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem dumpFileToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem openDumpToolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem closeDumpToolStripMenuItem3;
        private System.Windows.Forms.ToolStripTextBox toolStripTextBox3;
        private System.Windows.Forms.MenuStrip menuStrip5;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem saveAsORGToolStripMenuItem;
        private System.Windows.Forms.RichTextBox richTextBox1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.DataGridView dataGridView1;
        private System.ComponentModel.BackgroundWorker backgroundWorker5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip3;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip4;
        private System.Windows.Forms.ToolStripMenuItem deleteItLanguageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveChangesToolStripMenuItem;
        private System.Windows.Forms.TabPage tabPage6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button button11;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.Button button10;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.ToolStripMenuItem saveCscToolStripMenuItem;
        private System.Windows.Forms.Button button15;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.ToolStripMenuItem deleteItIDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportLanguageTotxtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importLanguageFromtxtToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveAsNonCompressedrc1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem2;
        private System.Windows.Forms.Button button5;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Button button6;
        private System.Windows.Forms.Button button8;
        private System.Windows.Forms.Button button7;
        private System.Windows.Forms.Button button9;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.ToolStripMenuItem addLanguageToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem addIDSToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip5;
        private System.Windows.Forms.ToolStripMenuItem extractToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem extractAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replacePictureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem extractAsPNGToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem extractAllAsPNGToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem browseToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportAllAsCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem addImportedCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem replaceAllByCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importLangageFromCSVToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportAllAsCSVTabToolStripMenuItem;

    }
}
