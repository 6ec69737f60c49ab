/*
 * Parses the command line into Options and runs one deploy or undeploy request, turning the
 * outcome into the process exit code.
 */
using System;
using CommandLine;

namespace Deploy
{
    internal enum Mode
    {
        deploy = 0,
        undeploy
    }

    internal class Program
    {
        static int Main(string[] args)
        {
            // Exit code is 0 on success and 1 on argument errors or any exception, whose message
            // chain is printed one line each.
            return Parser.Default.ParseArguments<Options>(args).MapResult(opts =>
            {
                try
                {
                    Action.DoRequest(opts);
                    return 0;
                }
                catch (Exception ex)
                {
                    foreach (string message in ex.Messages())
                        Console.WriteLine(message);
                    return 1;
                }
            }, errors => 1);
        }

        internal static void Info(string message)
        {
            Console.WriteLine(message);
        }
    }
}
