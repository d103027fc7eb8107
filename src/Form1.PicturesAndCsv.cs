/*
 * Event handlers for one Windows Forms window, covering three jobs: running folder decode/encode
 * jobs, exporting or replacing the picture entries listed under the first node of treeView7, and
 * moving the text table in dataGridView1 to and from separator-delimited files. Every handler that
 * opens a dialog sets Environment.CurrentDirectory back to AppPath afterwards, and most file
 * pickers start in WorkPath and store the chosen file's folder back into it. Picture entries are
 * ImageUtils.Item objects kept in each child node's Tag; their data bytes are written out raw, or
 * drawn into pictureBox1 and saved from there as PNG. The table format has a header line of column
 * names and then one line per row, with the row ID in the first field. A newline inside a cell is
 * stored as the two characters backslash and n, so each row stays on one line.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;
using System.Resources;
using System.Drawing;
using System.Diagnostics;

namespace Wave_Remaker
{
	public partial class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Asks for the folder to decode and then for an output folder. Cancelling either dialog
		/// returns before Start_Folder_Decode runs.
		/// </summary>
		private void button8_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fbd_dec, fbd_out=null;

			fbd_dec=new FolderBrowserDialog();
			fbd_dec.ShowNewFolderButton=false;

			if(fbd_dec.ShowDialog()!=DialogResult.OK) return;

			// Sets the working directory back to AppPath between the two dialogs and after the
			// second one, so later relative paths resolve from the application folder.
			Environment.CurrentDirectory=AppPath;
			fbd_out=new FolderBrowserDialog();
			fbd_out.ShowNewFolderButton=true;
			if(fbd_out.ShowDialog()!=DialogResult.OK) return;

			Environment.CurrentDirectory=AppPath;
			
			Start_Folder_Decode(fbd_dec.SelectedPath, fbd_out.SelectedPath);
		}
		
		/// <summary>
		/// Same two-dialog sequence as the decode button, but both paths go to Start_Folder_Encode.
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			FolderBrowserDialog fbd_enc, fbd_out=null;

			fbd_enc=new FolderBrowserDialog();
			fbd_enc.ShowNewFolderButton=false;

			if(fbd_enc.ShowDialog()!=DialogResult.OK) return;

			Environment.CurrentDirectory=AppPath;
			fbd_out=new FolderBrowserDialog();
			fbd_out.ShowNewFolderButton=true;
			if(fbd_out.ShowDialog()!=DialogResult.OK) return;

			Environment.CurrentDirectory=AppPath;
			
			Start_Folder_Encode(fbd_enc.SelectedPath, fbd_out.SelectedPath);
		}
		
		/// <summary>
		/// ShowDialog is modal, so this handler returns only after the PLAY window is closed.
		/// </summary>
		private void button9_Click(object sender, System.EventArgs e)
		{
			PLAY	form_play=null;
			form_play=new PLAY();

			form_play.ShowDialog();
		}

		
		/// <summary>
		/// Reads the chosen file whole and draws it with DrawQMG. It then hides the text and grid
		/// views, shows the picture box and selects the first tab.
		/// </summary>
		private void button2_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog	file=null;
			byte[]	temp=null;
			FileInfo	finfo=null;

			file=new OpenFileDialog();
			file.InitialDirectory=WorkPath;

			if(file.ShowDialog()!=DialogResult.OK) {Environment.CurrentDirectory=AppPath; return;}

			Environment.CurrentDirectory=AppPath;
			finfo=new FileInfo(file.FileName);
			// Stores the file's folder so the next picker opens there.
			WorkPath=finfo.DirectoryName;

			temp=File.ReadAllBytes(file.FileName);
			if(temp==null) {Environment.CurrentDirectory=AppPath; return;}

			Module1.DrawQMG(temp, pictureBox1);
			richTextBox1.Visible=false;
			pictureBox1.Visible=true;
			dataGridView1.Visible=false;
			tabControl1.SelectedIndex=0;
		}

		/// <summary>
		/// Writes the raw data bytes of the selected tree node's ImageUtils.Item to the chosen
		/// file. File.Create replaces any file already at that path.
		/// </summary>
		private void extractToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ImageUtils.Item	image=null;
			BinaryWriter	bw=null;
			SaveFileDialog	save_file=null;
			String	fout=null;

			save_file=new SaveFileDialog();
			if(save_file.ShowDialog()!=DialogResult.OK) {Environment.CurrentDirectory=AppPath; return;}
			Environment.CurrentDirectory=AppPath;
			fout=save_file.FileName;

			image=(ImageUtils.Item)treeView7.SelectedNode.Tag;
			bw=new BinaryWriter(File.Create(fout));
			bw.BaseStream.Write(image.data, 0, image.data.Length);
			bw.Close();
		}

		/// <summary>
		/// Dumps every direct child of the root node as raw bytes into the folder
		/// &lt;chosen&gt;\&lt;root text&gt;\&lt;child text&gt;.bin. Deeper nodes are not visited.
		/// </summary>
		private void extractAllToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ImageUtils.Item	image=null;
			IEnumerator	enumerator=null;
			TreeNode tn=null;
			String	selected_path=null;
			FolderBrowserDialog	folder;

			folder=new FolderBrowserDialog();
			folder.ShowNewFolderButton=true;

			if(folder.ShowDialog()!=DialogResult.OK) return;

			Environment.CurrentDirectory=AppPath;
			selected_path=folder.SelectedPath;

			if(!Directory.Exists(selected_path+@"\"+treeView7.Nodes[0].Text))
			{
				Directory.CreateDirectory(selected_path+@"\"+treeView7.Nodes[0].Text);
			}

			image=null;
			enumerator=treeView7.Nodes[0].Nodes.GetEnumerator();
			while(enumerator.MoveNext())
			{
				tn=(TreeNode)enumerator.Current;

				image=(ImageUtils.Item)tn.Tag;

				BinaryWriter bw=new BinaryWriter(File.Create(selected_path+@"\"+treeView7.Nodes[0].Text+@"\"+tn.Text+".bin"));
				bw.BaseStream.Write(image.data, 0, image.data.Length);
				bw.Close();
			}		   
		}

		/// <summary>
		/// Renders each child node with image index 2 into pictureBox1 and saves whatever is shown
		/// as &lt;chosen&gt;\&lt;root text&gt;\&lt;child text&gt;.png. Children with any other
		/// index are skipped.
		/// </summary>
		private void extractAllAsPNGToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ImageUtils.Item	image=null;
			IEnumerator	enumerator=null;
			TreeNode tn=null;
			String	path=null;
			String	dir_png=null;
			Bitmap	temp=null;
			FolderBrowserDialog	folder;

			folder=new FolderBrowserDialog();
			folder.ShowNewFolderButton=true;

			if(folder.ShowDialog()!=DialogResult.OK) return;

			Environment.CurrentDirectory=AppPath;
			path=folder.SelectedPath;

			if(!Directory.Exists(path+@"\"+treeView7.Nodes[0].Text))
			{
				Directory.CreateDirectory(path+@"\"+treeView7.Nodes[0].Text);
			}

			dir_png=null;
			image=null;
			temp=null;

			enumerator=treeView7.Nodes[0].Nodes.GetEnumerator();

			while(enumerator.MoveNext())
			{
				tn=(TreeNode)enumerator.Current;

				// Hides the box at the start of every pass. A node that cannot be drawn then fails
				// the save test below instead of saving the previous node's picture again.
				pictureBox1.Visible=false;

				if(tn.ImageIndex==2)
				{
					pictureBox1.Visible=true;
					image=tn.Tag as ImageUtils.Item;
					// Picks the decoder from the item's format and compression. For example, 32
					// bits with compression 2 at 100x50 goes to Draw32bppBIN, and compression 3 or
					// 5 goes to DrawQMG. Both sides must exceed 1 pixel, so a 1xN item falls
					// through to the branch that clears the box.
					if(image.item_bit_format==16 && image.item_compression_method==2 && image.item_height>1 && image.item_width>1)
						Module1.Draw16bppBIN(image.item_height, image.item_width, image.data, pictureBox1);
					else if(image.item_bit_format==32 && image.item_compression_method==2 && image.item_height>1 && image.item_width>1)
						Module1.Draw32bppBIN(image.item_height, image.item_width, image.data, pictureBox1);
					else if((image.item_compression_method==3 || image.item_compression_method==5) && image.item_height>1 && image.item_width>1) Module1.DrawQMG(image.data, pictureBox1);
					else{
						pictureBox1.Image=null;
						pictureBox1.Invalidate();
						pictureBox1.Visible=false;
					}

					// Saves only when a branch above left the box visible and holding an image.
					if(pictureBox1.Visible && pictureBox1.Image!=null)
					{
						dir_png=path+@"\"+treeView7.Nodes[0].Text+@"\"+tn.Text+".png";

						// Saves a fresh copy of the displayed image and disposes that copy,
						// leaving pictureBox1.Image in place.
						temp=new Bitmap(pictureBox1.Image);
						temp.Save(Path.GetFullPath(dir_png), System.Drawing.Imaging.ImageFormat.Png);
						temp.Dispose();
					}
				}
			}		   
		}

		/// <summary>
		/// Saves the image currently shown as &lt;chosen&gt;\&lt;root text&gt;\&lt;selected node
		/// text&gt;.png. Nothing happens when the box is hidden or empty.
		/// </summary>
		private void extractAsPNGToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			string	path=null;
			FolderBrowserDialog	folder=null;

			if(pictureBox1.Visible && pictureBox1.Image!=null)
			{
				folder=new FolderBrowserDialog();
				folder.ShowNewFolderButton=true;

				if(folder.ShowDialog()!=DialogResult.OK) return;

				Environment.CurrentDirectory=AppPath;
				path=folder.SelectedPath;

				if(!Directory.Exists(path+@"\"+treeView7.Nodes[0].Text))
				{
					Directory.CreateDirectory(path+@"\"+treeView7.Nodes[0].Text);
				}

				ImageUtils.Item image=(ImageUtils.Item)treeView7.SelectedNode.Tag;

				string	dir_png=path+@"\"+treeView7.Nodes[0].Text+@"\"+treeView7.SelectedNode.Text+".png";

				Bitmap	temp=new Bitmap(pictureBox1.Image);
				temp.Save(Path.GetFullPath(dir_png), System.Drawing.Imaging.ImageFormat.Png);
				temp.Dispose();
			}
		}

		/// <summary>
		/// Replaces the selected entry's picture with a chosen image file and reloads the container
		/// file at PathRBM.
		/// </summary>
		private void replacePictureToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog	odlg=null;
			String	name=null;
			ImageUtils.Item	image;
			IEnumerator	enumerator=null;
			BinaryWriter	bw;
			TreeNode tn=null;
			string	path;

			String path_bin=null;

			image=null;
			bw=null;

			odlg=new OpenFileDialog();
			odlg.InitialDirectory=WorkPath;
			odlg.Filter="Images files (*.bmp; *.png; *.jpg)|*.bmp;*.png;*.jpg|PNG files (*.png)|*.png|BMP files (*.bmp)|*.bmp|JPG files (*.jpg)|*.jpg|All files (*.*)|*.*";
			odlg.Title="Replace picture by .bmp .png .jpg  files";

			if(odlg.ShowDialog()!=DialogResult.OK) return;		//Annulation

			name=odlg.FileName;

			Environment.CurrentDirectory=AppPath;
			toolStripStatusLabel1.Text="Replace image running...";

			// Loads the chosen image into the picture box first and records its path in the box's
			// Tag.
			pictureBox1.Load(name);
			pictureBox1.Tag=name;

			// Writes every child entry to AppPath\bada\<root text> as .bin files. This creates the
			// .bin of the selected node, which is passed to ReplacePicture below.
			path=AppPath+@"\bada\"+treeView7.Nodes[0].Text;

			if(!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			enumerator=treeView7.Nodes[0].Nodes.GetEnumerator();

			while(enumerator.MoveNext())
			{
				tn=(TreeNode)enumerator.Current;

				image=(ImageUtils.Item)tn.Tag;

				bw=new BinaryWriter(File.Create(path+@"\"+tn.Text+".bin"));
				bw.BaseStream.Write(image.data, 0, image.data.Length);
				bw.Close();
			}		   

			FileInfo	finfo=null;

			finfo=new FileInfo(name);
			WorkPath=finfo.DirectoryName;

			// Keeps the selected index, because openRBM repopulates treeView7 and the old node
			// object is no longer in the tree.
			int index=treeView7.SelectedNode.Index;

			path_bin=path+@"\"+treeView7.SelectedNode.Text+".bin";
			// ReplacePicture receives the image path, that entry's .bin and PathRBM. The container
			// is then reopened so the tree shows the result, and the same position is selected
			// again.
			Module1.ReplacePicture(name, path_bin, PathRBM); 
			Module1.openRBM(PathRBM, treeView7, contextMenuStrip5);
			treeView7.SelectedNode=treeView7.Nodes[0].Nodes[index];
			toolStripStatusLabel1.Text="Completed...";
		}

		/// <summary>
		/// Opens the path stored in the selected treeView6 node through the shell's "open" verb, so
		/// the program registered for that path handles it.
		/// </summary>
		private void browseToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ProcessStartInfo psi=null;
			string	path=null;
			path=(string)treeView6.SelectedNode.Tag;
			psi=new ProcessStartInfo();
			psi.Verb="open";
			psi.FileName=path;
			psi.UseShellExecute=true;
			Process psp=Process.Start(psi);
		}

		/// <summary>
		/// Writes the whole grid to &lt;chosen folder&gt;\&lt;name&gt;.csv, where the name is
		/// column 0's Tag without its extension. Only string cell values are written; any other or
		/// empty cell becomes an empty field, and sep is still written before it, so every line has
		/// the same field count.
		/// </summary>
		private void ExportAllAsCSV(System.EventArgs e, string sep)
		{
			int c, n;
			TextWriter	writer;

			FolderBrowserDialog	saver=null;
			string	path;

			string	astr;

			writer=null;
			astr=null;

			saver=new FolderBrowserDialog();
			saver.ShowNewFolderButton=true;
			// The dialog starts in the current directory, which earlier handlers leave set to
			// AppPath.
			saver.SelectedPath=Environment.CurrentDirectory;

			if(saver.ShowDialog()!=DialogResult.OK) return;

			path=saver.SelectedPath;

			Environment.CurrentDirectory=AppPath;

			FileName=dataGridView1.Columns[0].Tag as string;
			FileName=Path.GetFileNameWithoutExtension(FileName);

			path=path+@"\"+FileName+".csv";

			writer=new StreamWriter(File.Create(path));

			// Header line of column names. The import handlers take the separator from the second
			// character, so for columns "0", "EN" and "FR" with ";" the header "0;EN;FR" reads
			// back with ';' as separator.
			for(c=0; c<dataGridView1.ColumnCount; c++) 
			{
				astr=dataGridView1.Columns[c].Name;
				writer.Write((c>0 ? sep : "")+astr);
			}

			writer.WriteLine();
			for(int r=0; r<dataGridView1.RowCount; r++)
			{
				for(c=0; c<dataGridView1.ColumnCount; c++) 
				{
					if(c>0) writer.Write(sep);
					astr=dataGridView1.Rows[r].Cells[c].Value as string;

					if(astr!=null)
					{
						for(n=0; n<astr.Length; n++) 
						{
							// Writes a newline as backslash followed by n, so a multi-line cell
							// stays on one line. The import handlers turn it back.
							if(astr[n]=='\n')	//Texte avec retour chariot
								writer.Write(@"\n");
							else
								writer.Write(astr[n]);
						}
					}
				}

				writer.WriteLine();
			}

			writer.Close();
		}

		/// <summary>
		/// Tab-separated export.
		/// </summary>
		private void exportAllAsCSVTabToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ExportAllAsCSV(e, "\t");
		}

		/// <summary>
		/// Semicolon-separated export.
		/// </summary>
		private void exportAllAsCSVToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			ExportAllAsCSV(e, ";");
		}

		/// <summary>
		/// Appends every language in a CSV file as new columns and fills them by matching each file
		/// line's first field against the grid's first column, row by row.
		/// </summary>
		private void addImportedCSVToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog	odlg=null;
			string	name=null;

			TextReader	reader;
			FileInfo	finfo=null;

			string	line, rows_name;

			char[]	separator;
			int		len;
			sbyte	ratee;
			int		l, c, c2;

			string[] strings;

			reader=null;
			line=null;
			separator=null;
			strings=null;
			rows_name=null;

			odlg=new OpenFileDialog();
			odlg.InitialDirectory=WorkPath;
			odlg.Filter="CSV files(*.csv)|*.csv";
			odlg.Title="Open .csv files";

			if(odlg.ShowDialog()!=DialogResult.OK) return;		//Annulation

			name=odlg.FileName;

			Environment.CurrentDirectory=AppPath;

			finfo=new FileInfo(odlg.FileName);
			WorkPath=finfo.DirectoryName;

			reader=new StringReader(File.ReadAllText(name));
			line=reader.ReadLine();
	
			// The header must have at least two characters and start with '0'. Its second
			// character becomes the separator, so "0;EN;FR" gives ';' and the IDs EN and FR.
			ratee=(sbyte)(line!=null && line.Length>1 ? line[0] : 0);

			if(ratee!='0')
			{
				MessageBox.Show("Doesn't seem to be a language File\nFirst line must be IDs and first ID must be '0'", "ERROR", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); 
			}
			else
			{
				ratee=(sbyte)line[1];
				separator=new char[]{(char)ratee};
				strings=line.Split(separator);

				DialogResult rsp=MessageBox.Show(" "+(strings.Length-1)+" language(s) to import",
					"INFO", MessageBoxButtons.OKCancel, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
				if(rsp==DialogResult.Cancel) goto exit;
	
				// Checks every incoming ID against the existing column names before any column is
				// added, so a duplicate leaves the grid unchanged.
				for(l=1; l<strings.Length; l++)
				{
					for(c=0; c<dataGridView1.ColumnCount; c++) 
					{
						if(String.Compare(strings[l], dataGridView1.Columns[c].Name)==0)
						{
							MessageBox.Show(" ID "+(strings[l])+" already included",
								"ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
							goto exit;
						}
					}
				}

				// Old column count: the first imported language goes to column len, the next to
				// len+1, and so on.
				len=this.dataGridView1.ColumnCount;
				for(l=1; l<strings.Length; l++)
				{
					dataGridView1.Columns.Add(strings[l], strings[l]);
				}

				line=reader.ReadLine();
				if(line==null) goto exit;
				strings=line.Split(separator);
				// Walks grid rows in order. A match fills the row and moves to the next file line.
				// A mismatch offers to fill the row with "--" and keeps the same file line for the
				// next grid row, so file lines must follow grid order.
				for(l=0; l<dataGridView1.RowCount; l++) 
				{
					rows_name=dataGridView1.Rows[l].Cells[0].Value as string;
					if(String.Compare(strings[0], rows_name)==0)
					{
						for(c=0; c<strings.Length-1; c++)
						{
							// Turns the two characters backslash and n back into a real newline.
							dataGridView1[len+c, l].Value=strings[c+1].Replace(@"\n", "\n");
						}
						line=reader.ReadLine();
						if(line==null) break;
						strings=line.Split(separator);
					}
					else
					{
						DialogResult resp=MessageBox.Show(" IDS "+rows_name+" not present\nForce string to \"--\" ?",
							"Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						if(resp==DialogResult.No) goto exit;
						for(c=0; c<strings.Length-1; c++)
						{
							dataGridView1[len+c, l].Value=@"--";
						}
					}
				}

				// File lines still unread after the grid rows run out can be appended as new rows.
				// The loop above leaves l at the row count, and each pass writes into row l and
				// then increments it.
				if(line!=null)
				{
					DialogResult resp2=MessageBox.Show(" there is some more lines \nImport ?", "Question", 
						MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
					if(resp2==DialogResult.OK)
					{
						do 
						{
							dataGridView1.Rows.Add();
							strings=line.Split(separator);
							dataGridView1.Rows[dataGridView1.RowCount-1].HeaderCell.Value=Convert.ToString(dataGridView1.RowCount-1);
							dataGridView1[0, l].Value=strings[0];

							// Older columns of an appended row get "--", and the imported columns
							// get the file's values.
							for(c=1; c<len; c++)
							{
								dataGridView1[c, l].Value=@"--";
							}
							for(c2=0; c2<strings.Length-1; c2++)
							{
								dataGridView1[len+c2, l].Value=strings[c2+1].Replace(@"\n", "\n");
							}
							l=l+1;
							line=reader.ReadLine();
						}
						while(line!=null);
					}
				}
			}

		exit:
			reader.Close();
		}
		
		/// <summary>
		/// Imports a single-language CSV into the column of the current cell, matching rows the
		/// same way as the multi-language import.
		/// </summary>
		private void importLangageFromCSVToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog	odlg=null;
			string	name=null;

			TextReader	reader;
			FileInfo	finfo=null;

			string	line, rows_name;

			char[]	separator;
			int		len;
			sbyte	ratee;
			int		c, l;

			DialogResult resp;

			string[] strings;

			reader=null;
			line=null;
			separator=null;
			strings=null;

			odlg=new OpenFileDialog();
			odlg.InitialDirectory=WorkPath;
			odlg.Filter="CSV files(*.csv)|*.csv";
			odlg.Title="Open .csv files";

			if(odlg.ShowDialog()!=DialogResult.OK) return;		//Annulation

			name=odlg.FileName;

			Environment.CurrentDirectory=AppPath;

			finfo=new FileInfo(odlg.FileName);
			WorkPath=finfo.DirectoryName;

			reader=new StringReader(File.ReadAllText(name));
			line=reader.ReadLine();
	
			ratee=(sbyte)(line!=null && line.Length>1 ? line[0] : 0);
			if(ratee!='0')
			{
				MessageBox.Show("Doesn't seem to be a language File\nFirst line must be IDs and first ID must be '0'", "ERROR", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); 
			}
			else
			{
				ratee=(sbyte)line[1];
				separator=new char[]{(char)ratee};
				strings=line.Split(separator);

				// The header must have exactly two fields: the '0' ID and one language.
				if(strings.Length!=2) 
					MessageBox.Show("More than 1 language in File", "ERROR", 
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); 
				else
				{
					// The target column is the one holding the current cell.
					len=dataGridView1.CurrentCell.ColumnIndex; 
					if(String.Compare(strings[1], dataGridView1.Columns[len].Name)!=0)
					{
						resp=MessageBox.Show(" ID source ("+strings[1]+") different from target ("+dataGridView1.Columns[len].Name+")\n overwrite ID?",
							"INFO", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						// Yes renames the target column after checking that no column already has
						// the incoming ID. No keeps the old name but still imports. Cancel stops.
						if(resp==DialogResult.Yes)
						{
							for(l=0; l<dataGridView1.ColumnCount; l++) 
							{
								if(String.Compare(strings[1], dataGridView1.Columns[l].Name)==0)
								{
									MessageBox.Show(" ID "+(strings[1])+" already included",
										"ERROR", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
									goto exit;
								}
							}

							dataGridView1.Columns[len].Name=strings[1];
						}
						else if(resp==DialogResult.Cancel) goto exit;
					}

					line=reader.ReadLine();
					if(line==null) goto exit;
					strings=line.Split(separator);

					// A matched row takes the file value and moves to the next line. An unmatched
					// row can be forced to "--" while the same file line waits for the next row.
					for(l=0; l<dataGridView1.RowCount; l++) 
					{
						rows_name=dataGridView1.Rows[l].Cells[0].Value as string;
						if(String.Compare(strings[0], rows_name)==0)
						{
							dataGridView1[len, l].Value=strings[1].Replace(@"\n", "\n");
							line=reader.ReadLine();
							if(line==null) break;
							strings=line.Split(separator);
						}
						else
						{
							resp=MessageBox.Show(" IDS "+rows_name+" not present\nForce string to \"--\" ?",
								"Question", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
							if(resp==DialogResult.No) goto exit;
							dataGridView1[len, l].Value=@"--";
						}
					}

					if(line!=null)
					{
						DialogResult resp2=MessageBox.Show(" there is some more lines \nImport ?", "Question", 
							MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
						if(resp2==DialogResult.OK)
						{
							do 
							{
								this.dataGridView1.Rows.Add();
								strings=line.Split(separator);
								dataGridView1.Rows[dataGridView1.RowCount-1].HeaderCell.Value=Convert.ToString(dataGridView1.RowCount-1);
								// Each extra file line becomes a new row: its ID goes in column 0,
								// "--" goes in every other column, and then the value goes in the
								// target column.
								dataGridView1[0, l].Value=strings[0];

								for(c=1; c<dataGridView1.ColumnCount; c++)
								{
									dataGridView1[c, l].Value=@"--";
								}
								dataGridView1[len, l].Value=strings[1].Replace(@"\n", "\n");

								l=l+1;
								line=reader.ReadLine();
							}
							while(line!=null);
						}
					}
				}
			}

		exit:
			reader.Close();
		}
		
		/// <summary>
		/// Rebuilds the grid from a CSV file after the user confirms the wipe. Every column except
		/// the first, and every row, is removed before the header is checked, so a rejected file
		/// leaves an empty grid.
		/// </summary>
		private void replaceAllByCSVToolStripMenuItem_Click(object sender, System.EventArgs e)
		{
			OpenFileDialog	odlg=null;
			string	name=null;

			TextReader	reader;
			FileInfo	finfo=null;

			string	line;

			char[]	separator;
			int		len;
			sbyte	ratee;
			uint	l, c;

			string[] strings;

			reader=null;
			line=null;
			separator=null;
			strings=null;

			odlg=new OpenFileDialog();
			odlg.InitialDirectory=WorkPath;
			odlg.Filter="CSV files(*.csv)|*.csv";
			odlg.Title="Open .csv files";

			if(odlg.ShowDialog()!=DialogResult.OK) return;		//Annulation

			name=odlg.FileName;

			Environment.CurrentDirectory=AppPath;

			finfo=new FileInfo(odlg.FileName);
			WorkPath=finfo.DirectoryName;

			if(DialogResult.OK!=MessageBox.Show(
				"All languages will be first deleted, \nAre you sure?", 
				"Question", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
				return;

			len=dataGridView1.ColumnCount;
			// Removing index 1 again and again leaves only column 0. With 4 columns, this runs
			// three times.
			for(l=0; l<len-1; l++)
			{
				this.dataGridView1.Columns.RemoveAt(1);
			}

			len=dataGridView1.RowCount;
			// Removing index 0 once per original row empties the grid.
			for(l=0; l<len; l++)
			{
				this.dataGridView1.Rows.RemoveAt(0);
			}

			reader=new StringReader(File.ReadAllText(name));
			line=reader.ReadLine();
	
			ratee=(sbyte)(line!=null && line.Length>1 ? line[0] : 0);
			if(ratee!='0')
			{
				MessageBox.Show("Doesn't seem to be a language File\nFirst line must be IDs and first ID must be '0'", "ERROR", 
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1); 
			}
			else
			{
				ratee=(sbyte)line[1];
				separator=new char[]{(char)ratee};
				strings=line.Split(separator);

				// Index 0 is skipped because the first column is kept and receives each line's ID.
				for(l=1; l<strings.Length; l++)
					dataGridView1.Columns.Add(strings[l], strings[l]);

				// Each line becomes a new row, and all its fields, ID included, are written from
				// column 0 onward. The UInt32 bound only caps the counter; the loop ends when
				// ReadLine returns null.
				for(l=0; l<System.UInt32.MaxValue; l++)
				{	
					line=reader.ReadLine();
					if(line==null) break;

					this.dataGridView1.Rows.Add();
					strings=line.Split(separator);
					dataGridView1.Rows[dataGridView1.RowCount-1].HeaderCell.Value=Convert.ToString(dataGridView1.RowCount-1);
					for(c=0; c<strings.Length; c++)
					{
						dataGridView1[(int)c, (int)l].Value=strings[c].Replace(@"\n", "\n");
					}
				}
			}
			reader.Close();
		}

		/// <summary>
		/// Holds a BinaryReader, a path, a byte buffer and a set of boolean switches in one object.
		/// The fields are public and start at the language defaults of null and false.
		/// </summary>
		private class DumpArgument
		{
			public BinaryReader	br;
			public string	path;
			public byte[]	buffer;
			public bool	dumpfs;
			public bool	dumprc1;
			public bool	dumporg;
			public bool	dumpcsc;
			public bool	dumprc2;
			public bool	dumpsmt;
			public bool	wave3;
			public bool	decrypt_decompress_rc1;
			public bool	decrypt_decompress_bada2;
		}
	}
}
