using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Windows.Forms;
using System.Diagnostics;

namespace QuameNo.DO
{
   /// <summary>
   /// Grants a user full control over a folder. FolderName and User must be set before
   /// AddDirectorySecurity is called.
   /// </summary>
   class DirSecurity
    {
        #region Members and Accessors
        private string foldername;
        public string FolderName
        {
            set { foldername = value; }
            get { return foldername; }
        }

        private FileSystemRights rights;
       
        public FileSystemRights Rights
        {
            set { rights = value; }
            get { return rights; }
        }

       
        private string user;

        public string User
        {
            set { user = value; }
            get { return user; }
        }
        #endregion Members and Accessors

        #region Add Directory Security
        //Add Directory Security
        /// <summary>
        /// Add full control security to the folder address by the class and
        /// with user provided by the class. 
        /// </summary>
        public void AddDirectorySecurity()
        {
            try
            {
                // Create a new DirectoryInfo object.
                DirectoryInfo dInfo = new DirectoryInfo(foldername);

                // Get a DirectorySecurity object that represents the
                // current security settings.
                Trace.WriteLine("In AddDirectory Security for " + foldername + " GetAccessControl" );
                // The rule is added to this in-memory copy, and the folder only changes when
                // SetAccessControl writes it back. The inherit flags, with no propagation flags,
                // extend the rule to the folder, its subfolders and its files.
                DirectorySecurity dSecurity = dInfo.GetAccessControl();

                // Add the FileSystemAccessRule to the security settings.
                dSecurity.AddAccessRule(new FileSystemAccessRule(user,
                                                                FileSystemRights.FullControl,
                                                                InheritanceFlags.ContainerInherit | InheritanceFlags.ObjectInherit,
                                                                PropagationFlags.None,
                                                                AccessControlType.Allow));

                // Set the new access settings.
            
                dInfo.SetAccessControl(dSecurity);
                Trace.WriteLine("In AddDirectory Security for " + foldername + " after SetAccessControl" );
            }
            catch (Exception ex)
            {
                // Every failure ends here and is only shown to the user, so the caller cannot tell
                // whether the rule was applied.
                MessageBox.Show("Already set or unable to set folder security " + ex.ToString());
            }

        }
        #endregion Add Directory Security
    }
}
