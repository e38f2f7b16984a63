/*
 * Runs a throwaway pure-ftpd for the tests. The constructor makes a temporary folder holding the
 * user's root, registers the JobConst user in a PureDB file with pure-pw, starts the server and
 * polls until port 2121 accepts. Dispose stops the server and deletes the folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using Brivovo.Renmevio.Excel.BLL.ExcelTemplate;

namespace Brivovo.Renmevio.Excel.BLL.Tests
{
    /// <summary>
    /// Debian's pure-ftpd on 127.0.0.1:2121 (the port the office settings name) with the virtual
    /// user that JobConst names, whose root holds ledger/ and ledger/bak/; stopped when disposed.
    /// </summary>
    public sealed class FtpServer : IDisposable
    {
        private readonly Process _server;

        public FtpServer()
        {
            // The GUID keeps each instance's files apart, but the port is fixed, so only one
            // instance can listen at a time.
            Folder = Path.Combine(Path.GetTempPath(), "brivovo-ftp-" + Guid.NewGuid().ToString("N"));
            Root = Path.Combine(Folder, "root");
            Directory.CreateDirectory(Path.Combine(Root, "ledger", "bak"));
            // The virtual user runs as nobody, so the root must be writable by everyone.
            Run("chmod", "-R 777 " + Root, null);
            // pure-pw reads the password twice from standard input; -m builds the pdb file that
            // the server reads.
            Run("pure-pw", string.Format("useradd {0} -u nobody -g nogroup -d {1} -f {2}/passwd -m -F {2}/pdb", JobConst.ftpUserID, Root, Folder),
                JobConst.ftpPassword + "\n" + JobConst.ftpPassword + "\n");
            _server = Process.Start(new ProcessStartInfo("pure-ftpd", string.Format("-S 127.0.0.1,2121 -l puredb:{0}/pdb -p 30000:30019 -P 127.0.0.1 -E", Folder)) { UseShellExecute = false });
            // Up to 50 tries 100 ms apart, about 5 seconds; the first connection that succeeds
            // ends the constructor.
            for (var i = 0; i < 50; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", 2121))
                        return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new InvalidOperationException("pure-ftpd did not start");
        }

        public string Folder { get; private set; }

        /// <summary>
        /// The FTP user's root folder.
        /// </summary>
        public string Root { get; private set; }

        public string Uri(string path)
        {
            return "ftp://127.0.0.1:2121/" + path;
        }

        private static void Run(string command, string arguments, string input)
        {
            // Standard output is redirected and read to the end before WaitForExit, so the child
            // cannot stall on a full pipe.
            using (var process = Process.Start(new ProcessStartInfo(command, arguments) { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true }))
            {
                // A null input writes nothing; closing the stream gives the child end of input.
                process.StandardInput.Write(input ?? string.Empty);
                process.StandardInput.Close();
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException(command + " failed");
            }
        }

        public void Dispose()
        {
            // Kill throws on a process that has already exited, hence the check.
            if (!_server.HasExited)
                _server.Kill();
            _server.WaitForExit();
            // The folder is deleted only after the server has exited.
            Directory.Delete(Folder, true);
        }
    }
}
