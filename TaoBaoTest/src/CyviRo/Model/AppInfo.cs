/*
 * Holds a bound login name and password and a category map, and stores them as UTF-8 JSON written
 * with Json.NET. Save sets the file back to Normal before overwriting it and marks it Hidden after
 * writing. Load returns the deserialized file when it exists. Every failure is written to the
 * console rather than thrown: Save reports false, and Load falls back to a new AppInfo with empty
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;
using Newtonsoft.Json;

namespace CyviRo.Model
{
    [Serializable]
    public class AppInfo
    {
        public string BindLoginName = "";
        public string BindLonginPwd = "";
        public Dictionary<string, string> AllCategory = new Dictionary<string, string>();

        public bool Save()
        {
            FileStream fileStream = null;
            try
            {
                string tmpFname = Application.StartupPath + "\\PT_AppInfo.ast";
                // Opening a hidden file with FileMode.Create throws UnauthorizedAccessException,
                // so the Hidden attribute is cleared first. FileMode.Create then truncates any
                // older content.
                if (System.IO.File.Exists(tmpFname)) File.SetAttributes(tmpFname, FileAttributes.Normal);
                fileStream = new FileStream(tmpFname, FileMode.Create);
                StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8);
                writer.Write(JsonConvert.SerializeObject(this));
                writer.Flush();
                fileStream.Close();
                // The attribute is set only after the stream is closed. A save that fails before
                // this point leaves the file Normal.
                File.SetAttributes(tmpFname, FileAttributes.Hidden);
                return true;
            }
            catch (Exception ex)
            {
                // Errors are written to the console and not rethrown; false tells the caller
                // nothing was saved.
                Console.WriteLine(ex.Message);
                if (fileStream != null) fileStream.Close();
                return false;
            }
        }

        /// <summary>
        /// Same steps as Save(), but writes to a path the caller chooses.
        /// </summary>
        public bool Save(string fileName)
        {
            FileStream fileStream = null;
            try
            {
                if (System.IO.File.Exists(fileName)) File.SetAttributes(fileName, FileAttributes.Normal);
                fileStream = new FileStream(fileName, FileMode.Create);
                StreamWriter writer = new StreamWriter(fileStream, Encoding.UTF8);
                writer.Write(JsonConvert.SerializeObject(this));
                writer.Flush();
                fileStream.Close();
                File.SetAttributes(fileName, FileAttributes.Hidden);
                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (fileStream != null) fileStream.Close();
                return false;
            }
        }

        /// <summary>
        /// The candidate list holds one path, and the first file that exists is read. A missing
        /// file and a parse error both end in a fresh AppInfo, so the caller cannot tell them
        /// apart.
        /// </summary>
        public static AppInfo Load()
        {
            FileStream fileStream = null;

            List<string> fns = new List<string>();
            fns.Add(Application.StartupPath + "\\PT_AppInfo.ast");

            try
            {

                foreach (string tmpFname in fns)
                {
                    if (System.IO.File.Exists(tmpFname))
                    {
                        fileStream = new FileStream(tmpFname, FileMode.Open);
                        StreamReader reader = new StreamReader(fileStream, Encoding.UTF8);
                        AppInfo appInfo = JsonConvert.DeserializeObject<AppInfo>(reader.ReadToEnd());
                        fileStream.Close();
                        return appInfo;
                    }
                }
                
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                if (fileStream != null) fileStream.Close();
            }
            return new AppInfo();
        }

        /// <summary>
        /// Same as Load(), reading from the caller's path; any failure also gives a new AppInfo.
        /// </summary>
        public static AppInfo Load(string fileName)
        {
            List<string> fns = new List<string>();
            fns.Add(fileName);
            FileStream fileStream = null;

            try
            {
                foreach (string tmpFname in fns)
                {
                    if (System.IO.File.Exists(tmpFname))
                    {
                        fileStream = new FileStream(tmpFname, FileMode.Open);
                        StreamReader reader = new StreamReader(fileStream, Encoding.UTF8);
                        AppInfo appInfo = JsonConvert.DeserializeObject<AppInfo>(reader.ReadToEnd());
                        fileStream.Close();
                        return appInfo;
                    }
                }
            }
            catch (Exception ex)
            {
                if (fileStream != null) fileStream.Close();
                Console.WriteLine(ex.Message);
            }
            return new AppInfo();
        }
    }
}
