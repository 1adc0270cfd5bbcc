/*
 * Runs one of three modes chosen by its arguments. "list" and "global" load an S19 file and print
 * each record, and "global" first converts data records to global addresses. "settle" feeds
 * numbers read line by line from standard input into a window of COUNT readings and reports the
 * statistics and a believability verdict. A handled mode returns 0, and anything else prints a
 * usage line and returns 1.
 */
using System;
using System.Globalization;
using Microsoft.Win32;
using Mimerel.Statics;
using Motorola_S19;

namespace Mimerel
{
    /// <summary>
    /// Start of the program: lists the records of an S19 file, with their addresses logical or global,
    /// and tells when readings from standard input settle, with a beep.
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
                    // Only data records are converted, so the header keeps printing both its
                    // logical and global forms.
                    if (args[0] == "global" && element.Type == S19Record.S19Type.Data)
                        element.ConvertToGlobalScope();
                    Console.WriteLine(element);
                }
                return 0;
            }
            if (args.Length == 3 && args[0] == "settle")
            {
                // The invariant culture makes "10.1" parse with a dot on any machine locale, and
                // the same holds for the limit and every input line.
                int count = int.Parse(args[1], CultureInfo.InvariantCulture);
                BelievableNumber number = new BelievableNumber(count, float.Parse(args[2], CultureInfo.InvariantCulture));
                bool wasReady = false;
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    number.Add(float.Parse(line, CultureInfo.InvariantCulture));
                    // A line is printed only while the window holds exactly COUNT readings. With
                    // COUNT 3 and five readings, the first two inputs print nothing and the last
                    // three each print one line.
                    if (number.NumbersCount == count)
                        Console.WriteLine(String.Format(CultureInfo.InvariantCulture,
                            "Value={0} NormalizedValue={1} MinValue={2} MaxValue={3} StandartDeviation={4} CoefficientOfVariance={5} {6}",
                            number.Value, number.NormalizedValue, number.MinValue, number.MaxValue,
                            number.StandartDeviation, number.CoefficientOfVariance,
                            number.IsNumberReady ? "Believable" : "Not believable"));
                    // The beep marks only the change from not believable to believable, so a run
                    // of believable readings beeps once. It is here that wasReady carries the
                    // previous reading's state.
                    if (number.IsNumberReady && !wasReady)
                        Kernel32.Beep(1000, 200);
                    wasReady = number.IsNumberReady;
                }
                return 0;
            }
            Console.Error.WriteLine("Usage: Mimerel list FILE | global FILE | settle COUNT LIMIT");
            return 1;
        }
    }
}
