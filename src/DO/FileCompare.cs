using System.IO;
using System.Windows.Forms;

namespace QuameNo.DO
{
    class FileCompare
    {
        public bool FileComparison(long file1, string file2)
        {
            //compare the assemblu version against the version in file
            //file1 = assembly,
            //file2 = file that we want
            long file1Byte;
            long file2Byte;
            FileStream fileStream2 = new FileStream(file2, FileMode.Open, FileAccess.Read);
            byte[] version = System.Text.Encoding.ASCII.GetBytes(file1.ToString());
            int i = 0;

            //Determine if the same file was found.
            do
            {
                file1Byte = i < version.Length ? version[i++] : -1;
                file2Byte = fileStream2.ReadByte();
            } while ((file1Byte == file2Byte) && (file1Byte != -1));

            MessageBox.Show("File 1 " + file1Byte.ToString() + " File 2 " + file2Byte.ToString());
            fileStream2.Close();

             return ((file1Byte - file2Byte) == 0);
        }
    }
}
