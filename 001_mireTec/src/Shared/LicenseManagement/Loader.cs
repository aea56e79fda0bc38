using System;
using System.Linq;
using System.Reflection;
using System.IO;
using mireTec.Shared.LicenseManagement;
using ZalsaVel.Utility;

namespace mireTec.Shared.LicenseManagement
{
    /// <summary>
    /// Loads an encrypted assembly into memory and creates an instance of the IUpdate implementation it contains.
    /// </summary>
    public class Loader
    {
        /// <summary>
        /// Matches implemented interfaces by full name, and returns an instance of the first type
        /// that implements IUpdate, or null if no type does.
        /// </summary>
        public static IUpdate CreateInstance(string fileName, byte[] key)
        {
            //read and decrypt given file
            Assembly assembly = OpenEncryptedAssembly(fileName, key) as Assembly;

            //check if assembly contains the instance of the IUpdate interface
            return (from a in (from type in assembly.GetTypes() 
                               select new { type, foundTypes = type.FindInterfaces(delegate(Type searchType, Object criteria) 
                               { return searchType.ToString() == criteria.ToString(); }, typeof(IUpdate).FullName) }) where a.foundTypes.Length > 0 select a)
                               .Select(x => (IUpdate)assembly.CreateInstance(x.type.FullName)).FirstOrDefault();
            
        }


        /// <summary>
        /// Returns null when the file does not exist or decryption yields null.
        /// </summary>
        private static Assembly OpenEncryptedAssembly(string fileName, byte[] key)
        {
            Assembly assembly = null;
            if (File.Exists(fileName)) //Check to see if the file exists.
            {
                byte[] byteAssembly = ReadAssembly(fileName);
                //call static methods for instant encryption and decryption
                Crypto<System.Security.Cryptography.RijndaelManaged>.SetKey(key == null ? AssemblyDex.Key : key);
                // Crypto is used through static members, so the IV is reset before every
                // decryption rather than left as an earlier call set it.
                Crypto<System.Security.Cryptography.RijndaelManaged>.ResetIV();
                byte[] btDecrypted; 
                //decrypt bytes
                btDecrypted = Crypto<System.Security.Cryptography.RijndaelManaged>.DecryptBytes(byteAssembly);


                // Only a non-null decryption result is loaded; otherwise the assembly stays null.
                if (btDecrypted != null)
                    assembly = Assembly.Load(btDecrypted); //load decrypted assembly
            }

            return assembly;
        }

        //Reads an assembly from file.
        private static byte[] ReadAssembly(string fileName)
        {
            byte[] assemblyBytes = null;
            if (File.Exists(fileName)) //Check to see if the file exists.
            {
                using (FileStream fStream = new FileStream(fileName, FileMode.Open))
                {
                    FileInfo fInfo = new FileInfo(fileName);
                    //read entire file into byte[]
                    assemblyBytes = new Byte[fInfo.Length];
                    fStream.Read(assemblyBytes, 0, (int)fInfo.Length); 
                }
            }
            // Null when the file does not exist.
            return assemblyBytes; //returns Byte[] containing the assembly's file info.
        }

   
    }
}
