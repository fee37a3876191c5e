/*
 * Runs one of three start-up modes chosen from the command-line arguments. Each mode loads options
 * from VALRIDOR_options.xml, constructs an ObbeTec object with true and then saves its console
 * result. The "-gui" mode also builds a VALRIDORConfigForm around that object, "-p" applies inline
 * parameters after loading, and a run with no arguments prints the options first. The process
 * returns -1 on a rejected parameter or unrecognized arguments.
 */
using System;
using ObbeTec;

namespace VALRIDOR_console
{
    class Program
    {
        static int Main(string[] args)
        {
            ObbeTec.ObbeTec gRes;
            // Only an exact single "-gui" argument selects this mode, so "-gui x" falls through
            // and fails the later argument-count check.
            if (args.Length == 1 && args[0] == "-gui")
            {
                // load options
                Console.WriteLine("Loading parameters.");
                ObbeTec.Options.LoadConfig("VALRIDOR_options.xml");
                // run
                gRes = new ObbeTec.ObbeTec(true);
                new ObbeTec.VALRIDORConfigForm(gRes);
                // save output
                gRes.SaveConsoleResult();
            }
            else
            {
                // Needs at least one parameter after "-p", and these are applied in order after
                // LoadConfig.
                if (args.Length >= 2 && args[0] == "-p")
                {
                    // load options
                    Console.WriteLine("Loading parameters.");
                    ObbeTec.Options.LoadConfig("VALRIDOR_options.xml");
                    // read in the VALRIDOR parameters
                    for (int i = 1; i < args.Length; i++)
                    {
                        // The first parameter SetParam rejects ends the program with -1 before any
                        // ObbeTec object is built.
                        if (!ObbeTec.Options.SetParam(args[i]))
                        {
                            Console.WriteLine("Error loading inline VALRIDOR parameter: " + args[i]);
                            return -1;
                        }
                    }
                    gRes = new ObbeTec.ObbeTec(true);
                    gRes.SaveConsoleResult();
                }
                else
                {
                    // Reached by any arguments matching neither mode, for example a lone "-p".
                    if (args.Length >= 1)
                    {
                        Console.WriteLine("Error loading inline VALRIDOR parameters. (args.length = " + args.Length + ")");
                        return -1;
                    }
                    // run with no inline parameters
                    Console.WriteLine("Running without input parameters.");
                    // load options
                    Console.WriteLine("Loading parameters.");
                    // A failed load is only reported, and the run continues.
                    if (!ObbeTec.Options.LoadConfig("VALRIDOR_options.xml"))
                        Console.WriteLine("error loading configuration file, check filename");
                    Console.WriteLine(ObbeTec.Options.toString());
                    // run
                    Console.WriteLine("Running VALRIDOR.");
                    gRes = new ObbeTec.ObbeTec(true);
                    // save output
                    Console.WriteLine("saving output.");
		    gRes.SaveConsoleResult();
                    Console.WriteLine("VALRIDOR ending!");
                }
            }
            // Every mode that completes returns 0.
            return 0;
        }        
    }
}
