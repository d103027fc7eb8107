/*
 * Bundles path, file-name and extension strings, references to a tree node and a data grid, and a
 * set of boolean switches into one private object nested in Form1, so they travel together as a
 * single value.
 */
using System.Windows.Forms;

namespace Wave_Remaker
{
    public partial class Form1
    {
        /// <summary>
        /// With only public fields and no constructor, a new instance starts with null strings and
        /// references and every flag false until the caller assigns them.
        /// </summary>
        private class DumpArgumentSave
        {
            public string path;
            public string SaveFileName;
            public TreeNode TopNode;
            public string ext;
            public DataGridView data_grid;
            public bool saveapp;
            public bool saveorg;
            public bool savenoncomprcsc;
            public bool savenoncomprrc1;
            public bool imgCompress;
            public bool imgConvert;
            public bool decompress;
            public bool decrypt;
            public bool encrypt;
            public bool decrypt_decompress;
            public bool sign;
            public bool save_images;
            public bool decode_folder;
            public bool encode_folder;
            public bool play_folder;
            public bool view_rbm;
            public bool wave3;
        }
    }
}
