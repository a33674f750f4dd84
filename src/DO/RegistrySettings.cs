/*
 * Both helpers open the given subkey, act on one value and close the key in a finally block. A
 * missing subkey is reported by the return value, null or false, rather than by an exception.
 */
using Microsoft.Win32;


#region RegistrySettings (Win32 API Registry functions)

namespace QuameNo.DO
{
    /// <summary>
    /// Reads and writes values under HKEY_LOCAL_MACHINE.
    /// </summary>
    class RegistrySettings
    {
         public string readfromRDB(string Subkey, string keyname)
         {
                   RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(Subkey);
                   if (RegKey == null)
                       return null;

                   try
                   {
                    // Returns null when the value is absent. If the value is stored as a type
                    // other than string, the cast throws, and that exception reaches the caller
                    // after the key is closed.
                    return (string)RegKey.GetValue(keyname);
                   }
                   finally
                   {
                       RegKey.Close();
                }
         }
         public bool writeWordToRDB(string Subkey, string keyname, uint AValue)
         {
             // Returns false if the key isn't there
             RegistryKey RegKey = Registry.LocalMachine.OpenSubKey(Subkey, true);
             if (RegKey == null)
                 return false;

             {
                 try
                 {
                     // AValue is stored as a REG_DWORD. Any exception from SetValue makes the
                     // method return false instead of throwing.
                     RegKey.SetValue(keyname, AValue, RegistryValueKind.DWord);
                     return true;
                 }
                 catch
                 {
                     return false;
                 }
                 finally
                 {
                     RegKey.Close();
                 }
            
            }
        }
    }
 }
#endregion
