/*
 * Console entry point that registers code-page encodings, requires exactly one input path, then
 * runs the CobolTranslator set, clear and parse steps on it in order before CodeGenerator and
 * Ftext.
 */
using System;
using System.Text;
namespace cobtoc01
{
	class Program
	{
		static void Main(string[] args)
		{
			// Registration comes first so that later code can get legacy code-page encodings,
			// which .NET Core lacks by default.
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
			Console.WriteLine("cobtojava (Ver 1.0)");
			
			// Any other argument count prints usage and exits without translating.
			if (args.Length != 1){
				Console.WriteLine("cobtojava USAGE: input file");
				return;
			}
			CobolTranslator.InputFile = args[0];
			CobolTranslator.dd_set(args[0]);
			CobolTranslator.pd_set(args[0]);
			CobolTranslator.ary_clear();
			CobolTranslator.open_read_parse();
			CodeGenerator.perform_func_set();

            // Pg_name is read only after the parse steps above.
            CobolTranslator.Ftext(CobolTranslator.Pg_name, "w01");
		}
	}
}
