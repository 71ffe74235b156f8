/*
 * Runs DBConverter.exe under mono as a child process and checks its output text, its exit code and
 * the SQLite file it writes. The conversion test loads a PostgreSQL sample with psql and runs the
 * converter. It reads the result back through Database and DBMeasData, and decodes the written
 * spectrum and wave files as big-endian doubles. The update test runs the converter twice on a
 * DB-2012 file: the first run adds the dataVersion column, and the second must leave the file
 * byte-for-byte unchanged. Each test that needs a database builds its own TestEnv, whose folder
 * holds plant.db and the data files.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

namespace PelriRel.Tests
{
    /// <summary>
    /// DBConverter.exe, run under mono on TestEnv's plant.db. The DB-2004 source is PostgreSQL through the ODBC
    /// data source DB2004 that .ci/run sets up (127.0.0.1:5439, role and database db2004); the test fills it from
    /// DBConverter/sample/db2004.sql.
    /// </summary>
    public class DBConverterTests
    {
        [Fact]
        public void ConvertsDB2004IntoDB2012ThatPelriRelReads()
        {
            using (TestEnv env = new TestEnv())
            {
                // the wave file of WV record 1, 4-byte floats; W0002.dat of record 2 is left missing
                float[] wave = Enumerable.Range(0, 1024).Select(i => (float)Math.Sin(i * 2 * Math.PI / 32)).ToArray();
                // BitConverter writes each float in machine byte order, 4 bytes each, so the 1024
                // samples make a 4096-byte file; the converted wave is later compared with these
                // floats widened to double.
                File.WriteAllBytes(Path.Combine(env.Folder, "W0001.dat"), wave.SelectMany(BitConverter.GetBytes).ToArray());
                string script = Path.Combine(repoRoot(), "DBConverter", "sample", "db2004.sql");
                // ON_ERROR_STOP=1 makes psql exit nonzero at the first failing statement, which
                // run turns into a test failure; the wave variable hands the test folder to the
                // script.
                run("psql", "-q -h 127.0.0.1 -p 5439 -U db2004 -d db2004 -v ON_ERROR_STOP=1 -v wave=" + env.Folder + " -f \"" + script + "\"");

                // a DB-2012 file from before dataVersion, which the conversion adds and stamps 2
                env.Sql("ALTER TABLE MeasuredDataWV DROP COLUMN dataVersion;");
                string target = Database.MasterDBPath;
                // The converter must print the path of the wave file it cannot find, and only that
                // one. The expected text joins folder and name with a backslash.
                string printed = runConverter("DB2004 \"" + target + "\"");
                Assert.Contains(env.Folder + "\\W0002.dat", printed);
                Assert.DoesNotContain("W0001", printed);

                var db = new Database();
                var oa = new List<Database.OAData>();
                var fft = new List<Database.FFTData>();
                var wv = new List<Database.WVData>();
                // All four reads run inside TestEnv.WithMessageBoxes, and what it returns for them
                // must be empty.
                Assert.Empty(TestEnv.WithMessageBoxes(() =>
                {
                    db.ReadDatabase();
                    DBMeasData.ReadOAData(target, "1", oa);
                    DBMeasData.ReadFFTData(target, "1", fft);
                    DBMeasData.ReadWVData(target, "1", wv);
                }));
                Assert.Equal(new[] { "Plant A", "Plant B" }, db.PlantDatas.Select(p => p.Name));
                Assert.Equal(new[] { "Pump 1", "Pump 2" }, db.PlantDatas[0].Child.Select(m => m.Name));
                Assert.Equal(new[] { "Motor DE", "Motor NDE" }, db.PlantDatas[0].Child[0].Child.Select(p => p.Name));
                Assert.Equal("Bearing", db.PlantDatas[1].Child[0].Child.Single().Name);
                Assert.Equal(2, oa.Count);

                // The single FFT record's file decodes to 800 values, with the sample's 10.0 at
                // index 100 and 1.0 at index 101.
                double[] spectrum = readBigEndianDoubles(fft.Single().FolderFile);
                Assert.Equal(800, spectrum.Length);
                Assert.Equal(10.0, spectrum[100]);
                Assert.Equal(1.0, spectrum[101]);

                Assert.Equal(new[] { "A", "A" }, wv.Select(w => w.Mode));
                // Every float of W0001.dat comes back as the same value in the same order, so no
                // sample is rescaled.
                Assert.Equal(wave.Select(f => (double)f), readBigEndianDoubles(wv[0].FolderFile));
                // group_concat joins both rows' values with commas; "2,2" shows the re-added
                // column was stamped 2 on each row.
                Assert.Equal("2,2", env.Sql("SELECT group_concat(dataVersion) FROM MeasuredDataWV;"));
            }
        }

        [Fact]
        public void AMissingDataSourceEndsWithItsMessageAndExit1()
        {
            // The converter must report the ODBC error and exit with 1. It must not let an
            // exception escape, which mono would print as "Unhandled".
            string printed = runConverter("NOSUCHDSN /tmp/none.db", 1);
            Assert.Contains("Data source name not found", printed);
            Assert.DoesNotContain("Unhandled", printed);
        }

        [Fact]
        public void UpdateAddsDataVersionOnceAndMarksTheRows()
        {
            using (TestEnv env = new TestEnv())
            {
                // Dropping the column and adding two rows gives a file from before dataVersion.
                env.Sql("ALTER TABLE MeasuredDataWV DROP COLUMN dataVersion; INSERT INTO MeasuredDataWV (WVDataID, DateTime, PointID, Mode)"
                    + " VALUES (1, '2012/01/01 10:00:00', 1, 'A'), (2, '2012/01/02 10:00:00', 1, 'V');");

                runConverter("\"" + Database.MasterDBPath + "\"");
                Assert.Equal("1", env.Sql("SELECT COUNT(*) FROM pragma_table_info('MeasuredDataWV') WHERE name = 'dataVersion';"));
                Assert.Equal("1,1", env.Sql("SELECT group_concat(dataVersion) FROM MeasuredDataWV;"));

                // Comparing the whole file after a second run shows that the update is not applied
                // again once the column exists.
                byte[] before = File.ReadAllBytes(Path.Combine(env.Folder, "plant.db"));
                runConverter("\"" + Database.MasterDBPath + "\"");
                Assert.Equal(before, File.ReadAllBytes(Path.Combine(env.Folder, "plant.db")));
            }
        }

        /// <summary>
        /// Walks up from the test assembly's folder to the first one holding PelriRel.sln. If no
        /// folder up to the root holds it, Parent becomes null and the next check throws.
        /// </summary>
        static string repoRoot()
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "PelriRel.sln")))
            {
                dir = dir.Parent;
            }
            return dir.FullName;
        }

        /// <summary>
        /// Reverses each 8-byte group in place and then reads it with BitConverter, which gives the
        /// right value on a little-endian machine. Trailing bytes short of 8 are dropped; for
        /// example, 6400 bytes give 800 values.
        /// </summary>
        static double[] readBigEndianDoubles(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            double[] values = new double[bytes.Length / 8];
            for (int i = 0; i < values.Length; i++)
            {
                Array.Reverse(bytes, i * 8, 8);
                values[i] = BitConverter.ToDouble(bytes, i * 8);
            }
            return values;
        }

        static string runConverter(string args, int exitCode = 0)
        {
            return run("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DBConverter.exe") + "\" " + args, exitCode);
        }

        /// <summary>Runs a program to its end with MONO_IOMAP=all; returns what it printed to stdout and stderr.</summary>
        static string run(string program, string args, int exitCode = 0)
        {
            ProcessStartInfo info = new ProcessStartInfo(program, args)
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
            };
            // MONO_IOMAP=all lets mono resolve Windows-style backslash paths and case differences
            // in file names.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            using (Process process = Process.Start(info))
            {
                // Stderr is read asynchronously while stdout is read to its end, so neither pipe
                // can fill up and stall the child process.
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                // A wrong exit code fails the test with the command line and everything it
                // printed.
                Assert.True(process.ExitCode == exitCode, program + " " + args + "\n" + output + error.Result);
                return output + error.Result;
            }
        }
    }
}
