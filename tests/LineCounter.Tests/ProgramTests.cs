/*
 * Runs the LineCounter program as a separate dotnet process on temporary folders of generated
 * files and checks its exact standard output. Run passes the arguments, requires exit code zero
 * and normalizes line endings, while NewFolder and Write build the input tree.
 */
namespace LineCounter.Tests
{
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

    public class ProgramTests
    {
        // Program keeps its counts in static fields, so each run is a process of its own, as its users start it.
        static string Run(params string[] args)
        {
            var start = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "LineCounter.dll"));
            foreach (var arg in args) start.ArgumentList.Add(arg);
            using var process = Process.Start(start)!;
            // Reading all output before waiting keeps the child from blocking on a full pipe.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal(0, process.ExitCode);
            // Expected strings use only "\n", so Windows line endings are turned into that form.
            return output.Replace("\r\n", "\n");
        }

        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            return dir;
        }

        static void Write(string path, int lines) =>
            File.WriteAllLines(path, Enumerable.Repeat("x", lines));

        [Fact]
        public void CountsListedExtensionsInFoldersAndGivenFiles()
        {
            string dir = NewFolder();
            string cpp = Path.Combine(dir, "sub", "a.cpp");
            Write(cpp, 3);
            Write(Path.Combine(dir, "sub", "b.h"), 1005);
            Write(Path.Combine(dir, "notes.txt"), 7);

            // The cpp file is found in the folder and also given directly, so it counts twice (3 +
            // 3 = 6), and the txt file is ignored: 1005 + 6 = 1011.
            Assert.Equal("h: 1,005\ncpp: 6\nTotal: 1,011\n", Run(dir, cpp));
        }

        [Fact]
        public void AddsExtensionGivenWithDashE()
        {
            string dir = NewFolder();
            Write(Path.Combine(dir, "sub", "x.py"), 2);

            Assert.Equal("Adding .py to extensions\npy: 2\nTotal: 2\n", Run("-e.py", dir));
            Write(Path.Combine(dir, "y.h"), 1);
            // The second run no longer reports the py file, so an extension added with -e lasts
            // only for that run.
            Assert.Equal("Adding .h to extensions\nh: 1\nTotal: 1\n", Run("-e.h", dir));
        }
    }
}
