/*
 * Compares the decimal digits of a version number with the bytes of a file. It returns true only
 * when the file holds exactly those ASCII digits and nothing more.
 */
using System.IO;
using System.Windows.Forms;

namespace QuameNo.DO
{
    class FileCompare
    {
        public bool FileComparison(long assemblyVersion, string versionFile)
        {
            //compare the assembly version against the version in file
            long versionByte;
            long fileByte;
            FileStream fileStream = new FileStream(versionFile, FileMode.Open, FileAccess.Read);
            byte[] version = System.Text.Encoding.ASCII.GetBytes(assemblyVersion.ToString());
            int i = 0;

            //Determine if the same file was found.
            do
            {
                // Once the digits run out, versionByte becomes -1, and ReadByte also returns -1 at
                // end of file. For example, version 123 against a file containing 123 ends with -1
                // and -1, giving true, while a file containing 1234 ends with -1 and 52, giving
                // false.
                versionByte = i < version.Length ? version[i++] : -1;
                fileByte = fileStream.ReadByte();
            } while ((versionByte == fileByte) && (versionByte != -1));

            MessageBox.Show("File 1 " + versionByte.ToString() + " File 2 " + fileByte.ToString());
            fileStream.Close();

             return ((versionByte - fileByte) == 0);
        }
    }
}
