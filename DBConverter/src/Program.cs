using System;

namespace DBConverter
{
    static class Program
    {
        /// <summary>
        /// DBConverter.exe &lt;DSN&gt; &lt;DB-2012 file&gt; converts; DBConverter.exe &lt;DB-2012 file&gt; only updates.
        /// The databases' errors, which DB2004Database and DB2012Database rethrow, end it with their message and 1.
        /// </summary>
        static int Main(string[] args)
        {
            try
            {
                return Run(args);
            }
            catch (Exception error)
            {
                Console.Error.WriteLine(error.Message);
                return 1;
            }
        }

        static int Run(string[] args)
        {
            if (args.Length == 2)
            {
                var tables = new DB2004Database(args[0]).ReadDB();
                var db2012 = new DB2012Database(args[1]);
                db2012.WriteDB(tables);
                if (db2012.ErrorText.Length > 0)
                {
                    Console.Write(db2012.ErrorText);
                }
                if (db2012.CheckUpdateDB())
                {
                    db2012.UpdateDB(false);
                }
                return 0;
            }
            if (args.Length == 1)
            {
                var db2012 = new DB2012Database(args[0]);
                if (db2012.CheckUpdateDB())
                {
                    db2012.UpdateDB(true);
                }
                return 0;
            }
            Console.Error.WriteLine(Properties.Resources.strUsage);
            return 1;
        }
    }
}
