namespace LineCounter
{
using System;
using System.Collections.Generic;
using System.IO;

    internal class Program
    {
        static List<string> CodeExtensions = new List<string>() { ".h", ".hpp", ".cpp", ".c", ".cu", ".ch", ".inl" }; 
        static Dictionary<string, int> mLines = new Dictionary<string, int>();

        static int Parse(string path) 
        {
            FileAttributes attr = File.GetAttributes(path);

            //detect whether its a directory or file
            if ((attr & FileAttributes.Directory) == FileAttributes.Directory)
            {
                // Parse the directory
                foreach(string underLyingFile in Directory.GetFiles(path))
                {
                    Parse(underLyingFile);
                }

                foreach (string underLyingDirectory in Directory.GetDirectories(path))
                {
                    Parse(underLyingDirectory);
                }
            }
            else
            {
                // Parse the file passed to it
                string extension = Path.GetExtension(path);
                if(CodeExtensions.Contains(extension))
                {
                    var lines = File.ReadAllLines(path);
                    mLines[extension] += lines.Length;
                }
            }

            return 0;
        }

        static string ThousandSeparator(int val)
        {
            string thousandRemainders = "";
            while (val >= 1000)
            {
                thousandRemainders = "," + (val % 1000).ToString("000") + thousandRemainders;
                val /= 1000;
            }
            return val.ToString() + thousandRemainders;
        }

        static void Main(string[] args)
        {
            List<string> directories = new List<string>();

            foreach(string arg in args)
            {
                if (arg.IndexOf("-e") == 0)
                {
                    var extension = arg.Substring(2);
                    Console.WriteLine("Adding " + extension + " to extensions");
                    CodeExtensions.Add(extension);
                    continue;
                }

                directories.Add(arg);
            }

            foreach (var extension in CodeExtensions)
            {
                mLines[extension] = 0;
            }

            foreach (string dir in directories)
            {
                Parse(dir);
            }

            {
                int totalLines = 0;

                foreach (var pair in mLines)
                {
                    if (pair.Value > 0)
                    {
                        Console.WriteLine(pair.Key.Substring(1) + ": " + ThousandSeparator(pair.Value));
                    }

                    totalLines += pair.Value;
                }

                Console.WriteLine("Total: " + ThousandSeparator(totalLines));
            }          
        }
    }
}
