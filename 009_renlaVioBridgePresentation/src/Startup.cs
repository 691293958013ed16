/*
 * Entry point: when started with "/restart" and a process id, it first waits for that process to
 * end, then passes all arguments to the single-instance wrapper.
 */
namespace renlaVio.Bridge.Presentation
{
    using System;
    using System.Diagnostics;
    using System.Linq;

    public class Startup
    {
        [STAThread]
        public static void Main(string[] args)
        {
            if (args != null && args.Length > 0)
            {
                var switchKey = args.FirstOrDefault();
                if (switchKey == "/restart")
                {
                    try
                    {
                        // Waits at most 5000 ms; a missing or non-numeric id, or a process already
                        // gone, throws and is ignored so startup goes on.
                        Process.GetProcessById(Convert.ToInt32(args[1])).WaitForExit(5000);
                    }
                    catch
                    {
                    }
                }
            }

            var app = new SingleInstanceApplicationWrapper();
            app.Run(args);
        }
    }
}
