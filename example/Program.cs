/*
 * Runs one operation picked by the first command-line argument and prints what it reads, printing
 * nothing for an unknown choice. The dev, scan and conf cases write through INIFileUtil and then
 * read the same setting back, so the output shows the value after the write, while serv only
 * reads. The db case passes the second argument to db, runs the third through ExeSQL between
 * OpenDB and CloseDB, and prints each row tab-separated.
 */
using System;
using System.Data;
using SYDERO;

namespace SYDERO
{
    /// <summary>
    /// 每个用例打印它读到的值，一行一个
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            switch (args[0])
            {
                case "dev":
                    INIFileUtil.IniWriteSNMPDev(args[1]);
                    Console.WriteLine(INIFileUtil.IniReadSNMPDev());
                    break;
                case "scan":
                    INIFileUtil.IniWriteSNMPDevIfOver(args[1]);
                    Console.WriteLine(INIFileUtil.IniReadSNMPDevIfOver());
                    break;
                case "conf":
                    // The length check lets conf run with only four arguments, and the flag is set
                    // before the write so it already holds for both calls.
                    if (args.Length > 4 && args[4] == "log")
                        INIFileUtil.ifWriteLogOfPingAndSNMP = true;
                    INIFileUtil.IniWriteConfValue(args[1], args[2], args[3]);
                    Console.WriteLine(INIFileUtil.IniReadConfValue(args[1], args[2]));
                    break;
                case "serv":
                    Console.WriteLine(INIFileUtil.IniReadServValue(args[1], args[2]));
                    break;
                case "db":
                    db database = new db(args[1]);
                    database.OpenDB();
                    foreach (DataTable table in database.ExeSQL(args[2]).Tables)
                        foreach (DataRow row in table.Rows)
                            Console.WriteLine(string.Join("\t", row.ItemArray));
                    database.CloseDB();
                    break;
            }
        }
    }
}
