using System;
using Motorola_S19;

namespace Mimerel
{
    /// <summary>
    /// Start of the program: lists the records of an S19 file, with their addresses logical or global.
    /// </summary>
    class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length == 2 && (args[0] == "list" || args[0] == "global"))
            {
                S19Record record = new S19Record(args[1]);
                foreach (S19Record.S19Element element in record.Elements)
                {
                    if (args[0] == "global" && element.Type == S19Record.S19Type.Data)
                        element.ConvertToGlobalScope();
                    Console.WriteLine(element);
                }
                return 0;
            }
            Console.Error.WriteLine("Usage: Mimerel list FILE | global FILE");
            return 1;
        }
    }
}
