/*
 * Runs the built cobtoc01.dll through dotnet in a fresh temporary folder, then collects what it
 * printed and the dd.java it wrote. Of builds the standard in.txt and Start runs it, while
 * AssertStops checks a translation that fails. Tests match against Code, the trimmed lines, so
 * template indentation and line endings do not matter.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using Xunit;

namespace cobtoc01.Tests
{
   // cobtojava を別プロセスで実行し、表示と dd.java を受け取る
   public class Translation
   {
      /// <summary>
      /// These are the data-item and file lines shared by every test built with Of. Tests rely on
      /// what they declare, such as ws_s being alphanumeric and mstfile being keyed by mst_key.
      /// </summary>
      public const String Data =
         "^+prog\n" +
         "^_ws_a 77|9(4)|0|0|+|0|0|4|0|20\n" +
         "^_ws_b 77|9(4)|0|0|+|0|0|4|0|20\n" +
         "^_ws_c 77|9(4)|0|0|+|0|0|4|0|20\n" +
         "^_ws_i 77|9(4)|0|0|+|0|0|4|0|20\n" +
         "^_ws_d 77|9(4)v99|0|0|+|0|0|6|2|40\n" +
         "^_ws_l 77|9(12)|0|0|+|0|0|12|0|30\n" +
         "^_ws_bd 77|9(20)v99|0|0|+|0|0|22|2|50\n" +
         "^_ws_eof 77|9|0|0|+|0|0|1|0|20\n" +
         "^_ws_s 77|x(10)|0|0|+|0|0|10|0|10\n" +
         "^_ws_name 77|x(10)|0|0|+|0|0|10|0|10\n" +
         "^_tbl 01|x(20)|0|5|+|5|0|20|0|10\n" +
         "^_tbl_key 05|9(4)|0|0|tbl|5|0|4|0|20\n" +
         "^_mtx 01|9(4)|0|5|+|5:2|0|4|0|20\n" +
         "^_in_rec 01|x(80)|0|0|+|0|0|80|0|10\n" +
         "^_out_rec 01|x(80)|0|0|+|0|0|80|0|10\n" +
         "^_mst_rec 01|x(80)|0|0|+|0|0|80|0|10\n" +
         "^_mst_key 05|x(8)|0|0|mst_rec|0|0|8|0|10\n" +
         "^*infile in_rec\n" +
         "^*outfile out_rec\n" +
         "^*mstfile mst_rec\n" +
         "^?mstfile mst_key\n" +
         "^/idx tbl:0\n" +
         "^!tbl_key tbl:a\n";

      /// <summary>
      /// The constructor line and the end-of-main marker are where tests expect procedure code and
      /// trailing calls to appear.
      /// </summary>
      public const String Template =
         "public class dd {\n" +
         "   public static void main(String[] args) {\n" +
         "      dd_(); //Constructor\n" +
         "   } //end main\n" +
         "}\n";

      public String Output;   // 画面に出た文
      public String Java;     // dd.java (なければ null)
      public String Code;     // dd.java の各行を前後の空白を除いて \n でつないだもの

      static Translation()
      {
         // Shift_JIS is not built into .NET Core's encodings; without this provider,
         // GetEncoding("Shift_JIS") throws.
         Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
      }

      // 手続き部の行 (1 行 1 文) を標準のデータ項目とテンプレートで変換する
      public static Translation Of(params String[] procedure)
      {
         String folder = NewFolder();
         // The procedure lines follow a procedure division header, and the template follows a
         // ^java~= line. The file is written in Shift_JIS, the same encoding dd.java is read back
         // in.
         File.WriteAllText(Path.Combine(folder, "in.txt"), Data + "procedure division\n" + String.Join("\n", procedure) + "\n^java~=\n" + Template,
            Encoding.GetEncoding("Shift_JIS"));
         return Start(folder, "in.txt");
      }

      // 変換できない文: その表示が出て、dd.java は書かれない
      public static void AssertStops(String message, params String[] procedure)
      {
         Translation t = Of(procedure);
         Assert.Contains(message, t.Output);
         Assert.Null(t.Java);
      }

      public static String NewFolder()
      {
         // A GUID in the name gives each run its own folder, so parallel tests never share in.txt
         // or dd.java.
         String folder = Path.Combine(Path.GetTempPath(), "cobtoc01-" + Guid.NewGuid().ToString("N"));
         Directory.CreateDirectory(folder);
         return folder;
      }

      public static Translation Start(String folder, params String[] args)
      {
         ProcessStartInfo info = new ProcessStartInfo("dotnet");
         // cobtoc01.dll must sit beside the test assembly. The arguments are added one by one, so
         // each reaches the program unsplit.
         info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "cobtoc01.dll"));
         foreach (String arg in args)
         {
            info.ArgumentList.Add(arg);
         }
         // This working folder makes the relative in.txt, and the dd.java read back below, resolve
         // inside the temporary folder.
         info.WorkingDirectory = folder;
         info.RedirectStandardOutput = true;
         info.StandardOutputEncoding = Encoding.UTF8;
         Translation t = new Translation();
         using (Process p = Process.Start(info))
         {
            // Reading all the output before WaitForExit keeps a full pipe from stalling the child
            // process.
            t.Output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
         }
         String java = Path.Combine(folder, "dd.java");
         // A missing dd.java leaves Java and Code null, which is how AssertStops and StartTests
         // detect a stopped translation.
         if (File.Exists(java))
         {
            t.Java = File.ReadAllText(java, Encoding.GetEncoding("Shift_JIS"));
            String[] lines = t.Java.Replace("\r", "").Split('\n');
            for (int i = 0; i < lines.Length; i++)
            {
               lines[i] = lines[i].Trim();
            }
            t.Code = String.Join("\n", lines);
         }
         Directory.Delete(folder, true);
         return t;
      }
   }
}
