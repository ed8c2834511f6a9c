/*
 * Creates the folders the program works in under the current directory and writes the category
 * text file into one of them. loadCreatDir must run before loadCreatTxt, because File.Create does
 * not create a missing categories folder.
 */
using System;
using System.IO;
using System.Windows;

namespace WeiDian.method
{
    public  class CreatDirectory
    {
        static string txtfilename = "categories.txt";
        /// <summary>
        /// Computed once, when the class is first used, from the current directory at that moment;
        /// a later change of working directory does not move this path.
        /// </summary>
        static string txtfilepath = Directory.GetCurrentDirectory() + @"\categories\" + txtfilename;
        /// <summary>
        /// 生成分类文件
        /// </summary>
        public static void loadCreatTxt(string contents)
        {
            if (!File.Exists(txtfilepath))
            {
                // Dispose closes the handle returned by File.Create, so the following WriteAllText
                // can open the same file.
                File.Create(txtfilepath).Dispose();
            }
            // Null or empty contents leave an existing file as it was, and a newly created one
            // empty.
            if (!string.IsNullOrEmpty(contents))
            {
                File.WriteAllText(txtfilepath, contents);
            }
        }
        /// <summary>
        /// 生成文件夹
        /// </summary>
        public static void loadCreatDir()
        {
            string categories = Directory.GetCurrentDirectory() + @"\categories";//分类文件
            string download = Directory.GetCurrentDirectory() + @"\download";//图片下载文件
            string goods = Directory.GetCurrentDirectory() + @"\goods";//下载缓存
            string temp = Directory.GetCurrentDirectory() + @"\temp";//临时文件
            string users = Directory.GetCurrentDirectory() + @"\users";//账号文件
            string wkeStorage = Directory.GetCurrentDirectory() + @"\wkeStorage";
            // Subfolder of temp named by the current date as eight digits (year, month, day), so
            // each day gets its own folder.
            string temppath = Directory.GetCurrentDirectory() + @"\temp\" + System.DateTime.Now.ToString("yyyyMMdd");//日期文件文件

            creatDir(categories);
            creatDir(download);
            creatDir(goods);
            creatDir(temp);
            creatDir(users);
            creatDir(wkeStorage);
            creatDir(temppath);
        }
        public static void creatDir(string path)
        {
            // Directory.CreateDirectory also creates any missing parent folders, which is why the
            // dated temp folder would be made even if temp were absent.
            if (!Directory.Exists(path))
            {
                // 文件夹不存在，则创建该文件夹
                Directory.CreateDirectory(path);
            }
        }
    }
}
